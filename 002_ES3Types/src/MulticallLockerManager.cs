using System;
using UnityEngine;
using System.Collections.Generic;

public class MulticallLockerManager : Singleton<MulticallLockerManager>
{
    /// <summary>
    /// One running lock coroutine per key; a key present here means calls are currently blocked.
    /// </summary>
    private Dictionary<string, Coroutine> _currentRunLockers;

    public void TryPlay(MulticallInfo info, Action successCallback) { }
}

public static class MulticallLockerUtils
{
    /// <summary>
    /// Extension so a call site can write info.TryPlay(callback) directly.
    /// </summary>
    public static void TryPlay(this MulticallInfo info, Action successCallback) { }
}
