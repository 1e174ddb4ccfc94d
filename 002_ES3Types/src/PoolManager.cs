/*
 * Singleton keeping one ObjectsPool per object name key and routing get and return calls to it.
 * Pools are created lazily as children of the manager. The positioning overloads fetch through the
 * plain GetFromPool and then place the object.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class PoolManager : SingletonMonoBehaviour<PoolManager>
{
    private Dictionary<string, ObjectsPool> _objectsPools;

    public GameObject GetFromPool(GameObject targetObject)
    {
        return this.PoolForObject(targetObject).AvailableObject;
    }

    public GameObject GetFromPool(GameObject targetObject, Transform parent)
    {
        GameObject availableObject = this.GetFromPool(targetObject);
        if(availableObject != null)
            availableObject.transform.SetParent(parent);
        return availableObject;
    }

    public GameObject GetFromPool(GameObject targetObject, Vector3 position)
    {
        GameObject availableObject = this.GetFromPool(targetObject);
        if(availableObject != null)
            availableObject.transform.position = position;
        return availableObject;
    }

    /// <summary>
    /// Position and rotation are set before SetParent, which keeps world placement; leaving out the
    /// parent makes the object a root object.
    /// </summary>
    public GameObject GetFromPool(GameObject targetObject, Vector3 position, Quaternion rotation, [Optional]Transform parent)
    {
        GameObject availableObject = this.GetFromPool(targetObject);
        if(availableObject != null)
        {
            availableObject.transform.position = position;
            availableObject.transform.rotation = rotation;
            availableObject.transform.SetParent(parent);
        }
        return availableObject;
    }

    /// <summary>
    /// Uses the same name key as GetFromPool. A key with no pool yet gets a new pool, which then
    /// holds the returned object.
    /// </summary>
    public void ReturnToPool(GameObject returnObject)
    {
        this.PoolForObject(returnObject).ReturnObject(returnObject);
    }

    public void InitializePoolForObject(GameObject targetObject, int count, bool whenEmpty = true)
    {   
        this.PoolForObject(targetObject).Initialize(count, whenEmpty);
    }

    private ObjectsPool PoolForObject(GameObject poolObject)
    {
        // Pooled copies carry their prefab's name, so a copy finds the pool it came from.
        _objectsPools ??= new Dictionary<string, ObjectsPool>();
        string key = poolObject.OriginalName();
        if (!_objectsPools.TryGetValue(key, out ObjectsPool pool))
        {
            // A new pool is named after the key and initialized with the object passed in, which
            // becomes the template for every later copy.
            pool = new GameObject(key + " Pool").AddComponent<ObjectsPool>();
            pool.transform.SetParent(transform);
            pool.Initialize(poolObject);
            _objectsPools[key] = pool;
        }
        return pool;
    }
}
