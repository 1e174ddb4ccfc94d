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
            // An empty pool creates a new object instead of failing.
            if(this._availableObjects.Count == 0)
                return this.CreateObject();

            // Hands out the last available object without removing it from the list, so repeated
            // calls return the same object.
            return this._availableObjects[this._availableObjects.Count - 1];
        }
    }

    public void Initialize(GameObject targetObject)
    {
    }


    public void ReturnObject(GameObject returnObject)
    {
        // Adds without checking for duplicates, so returning an object twice lists it twice.
        this._availableObjects.Add(returnObject);
        this.SwitchActivity(false, returnObject);
    }

    public void Initialize(int count, bool whenEmpty = true)
    {
        for(int i = 0; i < count; ++i)
            this.CreateObject(whenEmpty);
    }

    private GameObject CreateObject(bool shouldAddInAvailable = true)
    {
        return null;
    }

    private void SwitchActivity(bool isActive, GameObject obj)
    {
    }
}
