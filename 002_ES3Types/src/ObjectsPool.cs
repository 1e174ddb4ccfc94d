/*
 * Pools copies of one target object, created as children of the pool. Idle copies wait inactive in
 * a list and are reactivated when handed out. When the list is empty, a fresh active copy is made
 * instead. Initialize(GameObject) must run before any other member, since it sets the target and
 * creates the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsPool : MonoBehaviour
{
    private GameObject _targetObject;

    private List<GameObject> _availableObjects;

    public GameObject AvailableObject
    {
        get
        {
            if(this._availableObjects.Count == 0)
                return this.CreateObject(false);

            // Hands out the last available object and takes it off the list, so each one is
            // handed out once until it is returned.
            GameObject availableObject = this._availableObjects[this._availableObjects.Count - 1];
            this._availableObjects.RemoveAt(this._availableObjects.Count - 1);
            this.SwitchActivity(true, availableObject);
            return availableObject;
        }
    }

    public void Initialize(GameObject targetObject)
    {
        this._targetObject = targetObject;
        this._availableObjects = new List<GameObject>();
    }


    /// <summary>
    /// A returned object is deactivated but keeps whatever parent it was given while in use.
    /// </summary>
    public void ReturnObject(GameObject returnObject)
    {
        this._availableObjects.Add(returnObject);
        this.SwitchActivity(false, returnObject);
    }

    public void Initialize(int count, bool whenEmpty = true)
    {
        for(int i = 0; i < count; ++i)
            this.CreateObject(whenEmpty);
    }

    /// <summary>
    /// Copies take the target's name, which PoolManager keys pools by. A copy added to the list
    /// starts inactive; otherwise it starts active for immediate use.
    /// </summary>
    private GameObject CreateObject(bool shouldAddInAvailable = true)
    {
        GameObject newObject = Instantiate(this._targetObject, this.transform);
        newObject.name = this._targetObject.name;
        if(shouldAddInAvailable)
            this._availableObjects.Add(newObject);
        this.SwitchActivity(!shouldAddInAvailable, newObject);
        return newObject;
    }

    private void SwitchActivity(bool isActive, GameObject obj)
    {
        obj.SetActive(isActive);
    }
}
