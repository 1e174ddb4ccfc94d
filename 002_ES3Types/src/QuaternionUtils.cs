using UnityEngine;

public static class QuaternionUtils
{
	/// <summary>
	/// Quaternion is a value type, so the source is never modified and callers must use the
	/// returned copy.
	/// </summary>
	public static Quaternion SetX(this Quaternion source, float value)
	{
		source.x = value;
		return source;
	}

	public static Quaternion SetY(this Quaternion source, float value)
	{
		source.y = value;
		return source;
	}

	public static Quaternion SetZ(this Quaternion source, float value)
	{
		source.z = value;
		return source;
	}

	/// <summary>
	/// Setting a single component directly can leave the quaternion non-unit.
	/// </summary>
	public static Quaternion SetW(this Quaternion source, float value)
	{
		source.w = value;
		return source;
	}

	/// <summary>
	/// Keeps only the turn around Y, so a look rotation stays level.
	/// </summary>
	public static Quaternion Y(this Quaternion source)
	{
		return Quaternion.Euler(0f, source.eulerAngles.y, 0f);
	}
}
