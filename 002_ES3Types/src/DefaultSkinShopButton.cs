using StansAssets.Foundation.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class DefaultSkinShopButton : HorizontalShopButton<DefaultSkinResourceHandler, RendererSkinInfo>
{
	/// <summary>
	/// Unlocked default skins hide the price entirely.
	/// </summary>
	protected override void UpdateButtonUnlocked(bool isOverride = false)
	{
		_infoPanel.gameObject.SetActive(value: false);
	}

	protected override void UpdateButtonUsed(bool isOverride = false)
	{
		// Refreshes price only when forced, without touching the buy button, which is hidden next
		// anyway.
		if (isOverride)
		{
			UpdatePrice();
		}
		_actionButton.gameObject.SetActive(value: false);
		_infoPanel.gameObject.SetActive(value: false);
	}
}
