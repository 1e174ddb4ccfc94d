/*
 * Serializable settings for one multicall: a Key and LockTime for the lock, callbacks to run,
 * enable and disable events and flags. The two shared static instances give ready-made keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

[Serializable]
public class MulticallInfo
{
    public string Key;
    public float LockTime;

    /// <summary>
    /// Run together by Multicall.Action when the lock lets the call through.
    /// </summary>
    public List<Action> Callbacks = new List<Action>();

    public UnityEvent OnEnableAction = new UnityEvent();
    public UnityEvent OnDisableAction = new UnityEvent();
    public bool DisableObject;
    public float MinActivationTimePerSecond;

    public static MulticallInfo Default = new MulticallInfo { Key = nameof(Default) };
    public static MulticallInfo CoinsFinishFlyIteraction = new MulticallInfo { Key = nameof(CoinsFinishFlyIteraction) };

    public void AddCallback(Action callback)
    {
        Callbacks.Add(callback);
    }
}
