/*
 * Holds one connector type string constant, Default, whose value matches its name.
 */
using UnityEngine;

public class WorldObjectConnectorTypes {
	public const string Default = "Default";
}
