using StansAssets.Foundation.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class DefaultSkinShopButton : HorizontalShopButton<DefaultSkinResourceHandler, RendererSkinInfo>
{
	/// <summary>
	/// A locked skin shows its price and the buy button; one with no price (won otherwise) has neither.
	/// </summary>
	protected override void UpdateButtonLocked()
	{
		base.UpdateButtonLocked();
		_actionButton.gameObject.SetActive(value: IsSold);
		_infoPanel.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Unlocked default skins hide the price entirely and show the button that puts them on.
	/// </summary>
	protected override void UpdateButtonUnlocked(bool isOverride = false)
	{
		_actionButton.gameObject.SetActive(value: true);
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
