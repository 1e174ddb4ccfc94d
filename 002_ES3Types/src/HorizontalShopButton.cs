/*
 * A shop button variant whose selection does not mark the button selected or raise the selection
 * event. When the button is active, selecting it shows the info panel and bottom root instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HorizontalShopButton<U, SI> : ShopButtonBase<U, SI> where U : SkinsResourcesHandler<U>, new()
	where SI : SkinInfo
{
	protected override bool CanSelect => !this._isActive || this._skin.IsCollected ||
	                                     this._skin.IsProgressCompleted(SkinGetType.Ads);

	public override void SelectButton(bool isManualSelect = false)
	{
		if (!this._isActive)
			return;
		if (this._infoPanel != null)
			this._infoPanel.ChangeShowState(true);
		if (this._buttomRoot != null)
			this._buttomRoot.SetActive(true);
	}
}
