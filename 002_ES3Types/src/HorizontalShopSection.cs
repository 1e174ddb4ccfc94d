using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

using TapticPlugin;

using UnityEngine;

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

	public override int LockedButtonsCount { get; }

	public override int OpenedButtonsCount { get; }

	private List<ShopButtonBase<U, SI>> LockedButtons { get; }

	private List<ShopButtonBase<U, SI>> OpenedButtons { get; }

	public override void UnlockRandom()
	{
	}

	/// <summary>
	/// Runs as a coroutine over the given buttons, so it must be started with StartCoroutine.
	/// </summary>
	private IEnumerator PlaySearchAnimation(List<ShopButtonBase<U, SI>> buttons)
	{
		return null;
	}
}
