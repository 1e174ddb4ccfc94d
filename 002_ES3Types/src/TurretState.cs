/*
 * Four turret states: none, looping rotation, rotation and movement.
 */
using UnityEngine;

public enum TurretState {
	None,
	LoopRotate,
	Rotate,
	Move
}
