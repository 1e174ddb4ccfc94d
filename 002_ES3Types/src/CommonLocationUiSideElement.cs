/*
 * Base side element of the strip: a serialized RectTransform for sizing, plus empty virtual hooks.
 */
using UnityEngine;

public class CommonLocationUiSideElement : MonoBehaviour
{
	public RectTransform Rect
	{
		get
		{
			return this._rect;
		}
	}

	public virtual void Initialize(CommonLocationInfo info)
	{
	}

	protected virtual void OnValidate()
	{
	}

	[SerializeField]
	private RectTransform _rect;
}
