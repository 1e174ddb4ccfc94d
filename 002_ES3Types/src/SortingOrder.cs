/*
 * Pushes a serialized sorting order and an optional sorting layer onto whichever MeshRenderer and
 * SpriteRenderer are assigned. It does this on load and again whenever the values change in the
 * editor.
 */
using UnityEngine;

public class SortingOrder : MonoBehaviour
{
	private void Awake()
	{
		Apply();
	}

	private void OnValidate()
	{
		Apply();
	}

	private void Apply()
	{
		if (mesh != null)
		{
			mesh.sortingOrder = sortingRender;
			// An empty layer name leaves the current layer untouched, and only the order is set.
			if (!string.IsNullOrEmpty(sortingRenderName)) mesh.sortingLayerName = sortingRenderName;
		}
		if (spriteRenderer != null)
		{
			spriteRenderer.sortingOrder = sortingRender;
			if (!string.IsNullOrEmpty(sortingRenderName)) spriteRenderer.sortingLayerName = sortingRenderName;
		}
	}

	[SerializeField]
	private int sortingRender;

	[SerializeField]
	private string sortingRenderName;

	[SerializeField]
	private MeshRenderer mesh;

	[SerializeField]
	private SpriteRenderer spriteRenderer;

	[SerializeField]
	private bool shouldChangeTransform;
}
