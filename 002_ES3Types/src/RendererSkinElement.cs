using System;
using UnityEngine;

#region Enums

/// <summary>
/// Saved or compared skin states depend on this member order; append new states rather than
/// reorder.
/// </summary>
public enum SkinState {
	Locked,
	Unlocked,
	Used
}

public enum SkinGetType {
	MainCurrency,
	PremiumCurrency,
	ChestRoom,
	Days,
	Level,
	Ads,
	PercentProgress,
	None
}

public enum SkinType {
	None,
	FullBody,
	Hat,
	Eyes,
	Mouth,
	Torso,
	Legs,
	Foot,
	Gloves,
	Cape,
	Face,
	Kit,
	GloveRight,
	GloveLeft
}

#endregion

#region Types

/// <summary>
/// One skinnable renderer slot, with the mesh and materials to apply to it.
/// </summary>
[Serializable]
public class RendererSkinElement {
	public SkinType Type;
	public Mesh Mesh;
	public Material[] Materials;
	public SkinnedMeshRenderer SkinnedMeshRenderer;
}

#endregion
