/*
 * A lock screen exposing the fingerprint lock controller assigned in the Inspector, read-only.
 */
using UnityEngine;
using UnityEngine.UI;

public class FingerprintLockScreen : LockScreenBase
{
    [SerializeField] private FingerPrintLockController _lockController;

    public FingerPrintLockController LockController => _lockController;
}
