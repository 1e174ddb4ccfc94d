using System;
using UnityEngine;
using System.Collections.Generic;

public class MulticallLockerManager : Singleton<MulticallLockerManager>
{
    /// <summary>
    /// One running lock coroutine per key; a key present here means calls are currently blocked.
    /// </summary>
    private Dictionary<object, Coroutine> _currentRunLockers = new Dictionary<object, Coroutine>();

    public void TryPlay(MulticallInfo info, Action successCallback)
    {
        // An info without a Key (an unset inspector string is empty) locks only itself.
        object key = string.IsNullOrEmpty(info.Key) ? info : (object)info.Key;
        if (_currentRunLockers.ContainsKey(key))
            return;

        _currentRunLockers[key] = DelayManager.Instance.ExecuteInTime(info.LockTime, () => _currentRunLockers.Remove(key));
        successCallback?.Invoke();
    }
}

public static class MulticallLockerUtils
{
    /// <summary>
    /// Extension so a call site can write info.TryPlay(callback) directly.
    /// </summary>
    public static void TryPlay(this MulticallInfo info, Action successCallback) => MulticallLockerManager.Instance.TryPlay(info, successCallback);
}

/// <summary>
/// Runs a MulticallInfo's callbacks through its lock; the transform is where the call comes from.
/// </summary>
public static class Multicall
{
    public static void Action(MulticallInfo info, Transform source) => ActionWithCallback(info, source, null);

    public static void ActionWithCallback(MulticallInfo info, Transform source, Action callback)
    {
        info.TryPlay(() =>
        {
            info.Callbacks.ForEach(x => x?.Invoke());
            callback?.Invoke();
        });
    }
}
