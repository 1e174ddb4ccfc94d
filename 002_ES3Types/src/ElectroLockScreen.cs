using MyScripts.Lock;
using MyScripts.Sound;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Takes its skip button behaviour from LockScreenBase.
/// </summary>
public class ElectroLockScreen : LockScreenBase
{
    
}
