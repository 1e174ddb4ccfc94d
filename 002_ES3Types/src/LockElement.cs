/*
 * Serializable pairing of an indicator renderer with two connectors.
 */
using System;
using UnityEngine;

[Serializable]
public struct LockElement
{
	public MeshRenderer Indicator;

	public Connector Connector1;

	public Connector Connector2;
}
