using UnityEngine;

/// <summary>
/// Holds per-axis speeds and flags; Start does nothing.
/// </summary>
public class RotationScript : MonoBehaviour
{
	public float speedx;

	public float speedy;

	public float speedz;

	public bool X;

	public bool Y;

	public bool Z;

	private void Start()
	{
	}
}
