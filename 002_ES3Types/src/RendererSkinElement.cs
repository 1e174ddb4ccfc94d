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
	None,
	Free,
	Default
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
/// One skinnable renderer slot, with the mesh and materials to apply to it; it sits on the renderer
/// and is switched on when a skin of its Name is set.
/// </summary>
[Serializable]
public class RendererSkinElement : MonoBehaviour {
	public SkinType Type;
	public string Name;
	public Mesh Mesh;
	public Material[] Materials;
	public SkinnedMeshRenderer SkinnedMeshRenderer;

	public void BecomeEnabled() {
		SkinnedMeshRenderer.sharedMesh = Mesh;
		SkinnedMeshRenderer.sharedMaterials = Materials;
		SkinnedMeshRenderer.enabled = true;
	}

	public void BecomeDisabled() {
		SkinnedMeshRenderer.enabled = false;
	}
}

#endregion
