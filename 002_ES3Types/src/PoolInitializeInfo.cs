/*
 * Inspector settings for pre-filling a pool, consumed by PoolUtils.Initialize.
 */
using System;
using UnityEngine;

[Serializable]
public struct PoolInitializeInfo
{
    public bool ShouldInitializeFromPool;

    public int PoolInitializeCount;

    public bool InitializeWhenEmpty;

    public GameObject PoolObject;

    /// <summary>
    /// Leaves PoolObject null, so initializing from Default does nothing.
    /// </summary>
    public static PoolInitializeInfo Default = new PoolInitializeInfo
    {
        ShouldInitializeFromPool = false,
        PoolInitializeCount = 0,
        InitializeWhenEmpty = false
    };
}
