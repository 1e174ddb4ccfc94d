/*
 * Weapon type that adds no members of its own beyond WeaponBase.
 */
using UnityEngine;

public class Punch : WeaponBase
{
}
