/*
 * A serializable pair of a weapon name and its weapon prefab reference.
 */
using UnityEngine;

[System.Serializable]
public class WeaponInfo {
	public string Name;
	public WeaponBase WeaponPrefab;
}
