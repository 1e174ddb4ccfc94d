using UnityEngine;

public class SortingOrder : MonoBehaviour
{
	private void Awake()
	{
	}

	private void OnValidate()
	{
	}

	/// <summary>
	/// Order value applied to whichever renderer is assigned.
	/// </summary>
	[SerializeField]
	private int sortingRender;

	[SerializeField]
	private string sortingRenderName;

	[SerializeField]
	private MeshRenderer mesh;

	[SerializeField]
	private SpriteRenderer spriteRenderer;

	/// <summary>
	/// When true, the transform is adjusted as well as the renderer order.
	/// </summary>
	[SerializeField]
	private bool shouldChangeTransform;
}
