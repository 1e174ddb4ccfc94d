/*
 * Side element of the progress strip that shows the given location's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonLocationImageUiElement : CommonLocationUiSideElement
{
	public override void Initialize(CommonLocationInfo info)
	{
		this._locationImage.sprite = info.LocationSprite;
	}

	[SerializeField]
	private Image _locationImage;
}
