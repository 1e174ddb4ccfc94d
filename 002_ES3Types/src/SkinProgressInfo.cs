using System;
using UnityEngine;

#region Types

/// <summary>
/// Pairs an unlock method with its amount; what Value means depends on Type.
/// </summary>
[Serializable]
public struct SkinProgressInfo {
	public SkinGetType Type;
	public int Value;
}

#endregion
