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
	/// Offset from Target (or the world point itself when there is no Target).
	/// </summary>
	public Vector3 Offset;

	public bool Stopped;

	public bool IsMirror;

	public Collider Collider;

	public Vector3 Point => Target != null ? Target.position + Offset : Offset;

	public static MoveTargetInfo Default = new MoveTargetInfo();

	public MoveTargetInfo()
	{
	}

	public MoveTargetInfo(Transform target, Vector3 offset)
	{
		Target = target;
		Offset = offset;
	}

	/// <summary>
	/// Makes this the target info of the object under parent: its transform and its collider.
	/// </summary>
	public void InitializeWithParent(Transform parent)
	{
		Target = parent;
		Collider = parent.GetComponentInChildren<Collider>();
	}
}
/// <summary>
/// Haptic pulse repeated after loopDelay.
/// </summary>
[Serializable]
public struct LoopImpactInfo
{
	public ImpactFeedback feedback;

	/// <summary>
	/// Wait before each impact; hapticDelay is the wait after it.
	/// </summary>
	public float loopDelay;

	public float hapticDelay;
}
/// <summary>
/// Color and material pair for a mesh.
/// </summary>
[Serializable]
public struct MeshInfo
{
	public Color Color;

	public Material Material;

	public float lengthInMeter;

	public float radius;

	public float startRotationOffset;
}
