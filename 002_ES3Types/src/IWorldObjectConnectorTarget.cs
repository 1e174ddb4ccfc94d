/*
 * Exposes a world-space position as a Vector3.
 */
using UnityEngine;

public interface IWorldObjectConnectorTarget
{
	Vector3 WorldObjectPosition { get; }
}
