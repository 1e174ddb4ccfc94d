using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

public class CustomUpdater : SingletonMonoBehaviour<CustomUpdater>
{

    private List<ICustomUpdate> customUnscaledUpdateObjects;
    private List<ICustomUpdate> customUpdateObjects;
    private Coroutine updateCoroutine;
    private float lastUpdateTime;

    void Awake()
    {
        customUnscaledUpdateObjects = new List<ICustomUpdate>();
        customUpdateObjects = new List<ICustomUpdate>();
    }

    /// <summary>
    /// Starts the loop on the first Update, after Awake has created both lists.
    /// </summary>
    void Update()
    {
        if(updateCoroutine == null)
            updateCoroutine = StartCoroutine(CustomUpdate());
    }

    void OnDestroy()
	{
        StopCoroutine(updateCoroutine);
    }

    /// <summary>
    /// Duplicate registrations are ignored; Contains is a linear scan.
    /// </summary>
    public void RegisterUnscaled(ICustomUpdate obj)
    {
 
            if (!customUnscaledUpdateObjects.Contains(obj))
                customUnscaledUpdateObjects.Add(obj);
    }

    public void Register(ICustomUpdate obj)
    {
            if (!customUpdateObjects.Contains(obj))
                customUpdateObjects.Add(obj);
    }

    public void Unregister(ICustomUpdate obj)
    {
 
        customUpdateObjects.Remove(obj);
    }

    public void UnregisterUnscaled(ICustomUpdate obj)
    {
 
        customUnscaledUpdateObjects.Remove(obj);
    }

    /// <summary>
    /// Each frame runs CustomUpdate under the time check, then CustomUnscaledUpdate at end of
    /// frame.
    /// </summary>
    IEnumerator CustomUpdate()
    {
        while (true)
        {
            if (lastUpdateTime != Time.timeSinceLevelLoad) {
                lastUpdateTime = Time.timeSinceLevelLoad;
                // ForEach walks the live list, so registering or unregistering from a callback
                // throws InvalidOperationException.
                customUnscaledUpdateObjects.ForEach(obj => obj.CustomUpdate());
                customUpdateObjects.ForEach(obj => obj.CustomUpdate());
            }
            // Everything below runs after the frame has been rendered.
            yield return new WaitForEndOfFrame();
            lastUpdateTime = Time.timeSinceLevelLoad;
            customUnscaledUpdateObjects.ForEach(obj => obj.CustomUnscaledUpdate());
            customUpdateObjects.ForEach(obj => obj.CustomUnscaledUpdate());
        }
    }

}
