using UnityEngine;

/// <summary>
/// A digit key of the fingerprint lock's keypad; the finder scans it for prints.
/// </summary>
public class FingerPrintButton : ClickableGameButton
{
	[SerializeField]
	private int _number;

	public int Number => _number;
}
