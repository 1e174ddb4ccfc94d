/*
 * Skin reward contract. It exposes used and default flags, active and inactive sprites, skin info,
 * current state and progress records, plus lookups by acquisition type. Collect adds progress,
 * ResetProgressSkin clears it, and Use applies the skin. By default, Use resets incompatible skins
 * and Collect collects once progress is complete.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ISkinReward
{
	bool IsUsed { get; }

	bool IsDefault { get; set; }

	Sprite Sprite { get; }

	Sprite InactiveSprite { get; }

	SkinProgressInfo GetInfo { get; }

	/// <summary>
	/// This skin's own progress, as saved by its handler.
	/// </summary>
	SkinProgressInfo Progress { get; }

	List<SkinProgressInfo> SkinGetInfos { get; }

	SkinInfo SkinInfo { get; }

	SkinState CurrentSkinState { get; }

	SkinProgressInfo GetSkinProgressInfo(SkinGetType type);

	SkinProgressInfo GetSkinInfo(SkinGetType type);

	bool IsProgressCompleted(SkinGetType type);

	void Collect(SkinValue info, bool shouldCollectAfterComplete = true);

	void Collect();

	void ResetProgressSkin();

	void Use(bool shouldResetIncompatible = true);
}
