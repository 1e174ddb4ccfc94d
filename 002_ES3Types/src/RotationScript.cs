using System.Collections;
using UnityEngine;

/// <summary>
/// Spins about each flagged axis at its speed in degrees per second.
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
		StartCoroutine(Rotate());
	}

	private IEnumerator Rotate()
	{
		while (true)
		{
			transform.Rotate(new Vector3(X ? speedx : 0f, Y ? speedy : 0f, Z ? speedz : 0f) * Time.deltaTime);
			yield return null;
		}
	}
}
