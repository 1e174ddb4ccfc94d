using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

using MonetizationFramework.SoundManager;

using TapticPlugin;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop section that can unlock a random locked skin; the generic constraints tie the handler,
/// subsection info, button, reward and skin info to one resource handler type U.
/// </summary>
public class HorizontalShopSection<U, T, SB, SR, SI> : ShopSection<U, T, SB, SR, SI> where U : SkinsResourcesHandler<U>, new() where T : ShopSubsectionBaseInfo<U, SR, SI> where SB : ShopButtonBase<U, SI> where SR : SkinRewardSOBase<U, SI> where SI : SkinInfo
{
	[SerializeField]
	private SearchRandomButtonInfo _searchRandomButtonInfo;
	[SerializeField]
	private ImpactFeedback _findRandomImpact;
	/// <summary>
	/// Stored as a string, but the inspector picks it from the SFX enum names.
	/// </summary>
	[SerializeField, Enum(typeof(SFX))]
	public string _findRandomSound;

	public override int LockedButtonsCount => LockedButtons.Count;

	public override int OpenedButtonsCount => OpenedButtons.Count;

	private List<ShopButtonBase<U, SI>> LockedButtons => _createdButtons.FindAll(x => !x.Skin.IsCollected);

	private List<ShopButtonBase<U, SI>> OpenedButtons => _createdButtons.FindAll(x => x.Skin.IsCollected);

	public override void UnlockRandom()
	{
		List<ShopButtonBase<U, SI>> lockedButtons = LockedButtons;
		if (lockedButtons.Count > 0)
			StartCoroutine(PlaySearchAnimation(lockedButtons));
	}

	/// <summary>
	/// Runs as a coroutine over the given buttons, so it must be started with StartCoroutine.
	/// The selection hops between them, slower each time, and the last one found is unlocked.
	/// The screen takes no tap until then, so the search is paid for and started once.
	/// </summary>
	private IEnumerator PlaySearchAnimation(List<ShopButtonBase<U, SI>> buttons)
	{
		GraphicRaycaster raycaster = GetComponentInParent<GraphicRaycaster>();
		raycaster.enabled = false;
		ShopButtonBase<U, SI> found = buttons[Random.Range(0, buttons.Count)];
		float timeBetweenSwitch = _searchRandomButtonInfo.TimeBetweenSwitch;
		for (int i = 0; i < _searchRandomButtonInfo.SearchesCount; i++)
		{
			found.SwitchSelectionState(false);
			found = buttons[Random.Range(0, buttons.Count)];
			found.SwitchSelectionState(true);
			found.PlayFindAnimation();
			TapticManager.Instance.Impact(_findRandomImpact);
			SoundManager.Instance.PlaySfx(_findRandomSound);
			yield return new WaitForSeconds(timeBetweenSwitch);
			timeBetweenSwitch += _searchRandomButtonInfo.IncreaseTimeDelta;
		}
		found.Skin.Collect();
		raycaster.enabled = true;
		FinishUnlock(found);
	}
}
