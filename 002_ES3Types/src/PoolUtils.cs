/*
 * Extension shortcuts forwarding pooling calls to the PoolManager singleton.
 */
using UnityEngine;

public static class PoolUtils
{
    public static GameObject GetFromPool(this GameObject gameObject)
    {
        return PoolManager.Instance.GetFromPool(gameObject);
    }

    public static void ReturnToPool(this GameObject gameObject)
    {
        PoolManager.Instance.ReturnToPool(gameObject);
    }

    /// <summary>
    /// A null PoolObject skips initialization; otherwise the count and InitializeWhenEmpty flag
    /// pass through unchanged.
    /// </summary>
    public static void Initialize(this PoolInitializeInfo info)
    {
        if(info.PoolObject != null)
            PoolManager.Instance.InitializePoolForObject(info.PoolObject, info.PoolInitializeCount, info.InitializeWhenEmpty);
    }
}
