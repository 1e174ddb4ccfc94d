using System;
using TapticPlugin;
using UnityEngine;

/// <summary>
/// Settings for moving toward a target; OnReachedTarget runs on arrival.
/// </summary>
[Serializable]
public class MoveTargetInfo
{
	public System.Action OnReachedTarget;

	public Transform Target;

	/// <summary>
	/// Distance band kept from the target, between min and max.
	/// </summary>
	public float MinDistanceToTarget;

	public float MaxDistanceToTarget;

	public float MaxSpeed;

	[HideInInspector]
	public bool IsOnlyLook;

	[HideInInspector]
	public bool IsCharacter;

	/// <summary>
	/// Makes this info point at its owner, so others can move toward the character.
	/// </summary>
	public void InitializeWithParent(Transform parent)
	{
		Target = parent;
		IsCharacter = true;
	}
}
/// <summary>
/// Haptic pulse repeated after Delay.
/// </summary>
[Serializable]
public struct LoopImpactInfo
{
	public ImpactFeedback ImpactFeedback;

	public float Delay;
}
/// <summary>
/// Color and material pair for a mesh.
/// </summary>
[Serializable]
public struct MeshInfo
{
	public Color Color;

	public Material Material;
}
