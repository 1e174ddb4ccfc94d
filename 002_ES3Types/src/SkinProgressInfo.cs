using System;
using UnityEngine;

#region Types

/// <summary>
/// Pairs an unlock method with its amount; what Value means depends on SkinGetType.
/// </summary>
[Serializable]
public class SkinProgressInfo {
	public SkinGetType SkinGetType;
	public float Value;

	public SkinProgressInfo() {
	}

	public SkinProgressInfo(int value, SkinGetType type) {
		Value = value;
		SkinGetType = type;
	}

	/// <summary>
	/// Progress of the same type adds up; progress of another type replaces it.
	/// </summary>
	public static SkinProgressInfo operator +(SkinProgressInfo a, SkinProgressInfo b) {
		return new SkinProgressInfo { SkinGetType = b.SkinGetType, Value = a != null && a.SkinGetType == b.SkinGetType ? a.Value + b.Value : b.Value };
	}
}

#endregion
