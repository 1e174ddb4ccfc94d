/*
 * A lock screen exposing the electro lock controller assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElectroLockScreen : LockScreenBase
{
    [SerializeField] private ElectroLockController _lockController;

    public ElectroLockController LockController => _lockController;
}
