using UnityEngine;

/// <summary>
/// One end of an electro lock's wire; tapping two ends of one wire connects it.
/// </summary>
public class Connector : ClickableGameButton
{
	[SerializeField]
	private ConnectorType _type;

	public ConnectorType Type => _type;
}
