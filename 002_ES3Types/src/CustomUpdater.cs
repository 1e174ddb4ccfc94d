/*
 * Runs registered ICustomUpdate objects from one coroutine. Scaled objects get Time.deltaTime once
 * per new timeSinceLevelLoad value. Unscaled objects get Time.unscaledDeltaTime at every end of
 * frame. The coroutine starts on this component's first Update and runs until it is destroyed.
 * Awake must have built both lists before anything registers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;

public partial class CustomUpdater : SingletonMonoBehaviour<CustomUpdater>
{

    private List<ICustomUpdate> customUnscaledUpdateObjects;
    private List<ICustomUpdate> customUpdateObjects;
    private Coroutine updateCoroutine;
    /// <summary>
    /// The scaled time at which scaled objects last ran. While timeScale is zero, this time stops
    /// advancing, so scaled updates are skipped.
    /// </summary>
    private float lastUpdateTime;

    public CustomUpdate.TimerPool TimerPool { get; } = new CustomUpdate.TimerPool();

    void Awake()
    {
        customUnscaledUpdateObjects = new List<ICustomUpdate>();
        customUpdateObjects = new List<ICustomUpdate>();
    }

    void Update()
    {
        // Starts the loop only once; later frames find the stored coroutine and do nothing.
        if(updateCoroutine == null)
            updateCoroutine = StartCoroutine(CustomUpdate());
    }

    void OnDestroy()
	{
        StopCoroutine(updateCoroutine);
    }

    public void RegisterUnscaled(ICustomUpdate obj)
    {
 
            // Registering an object that is already present is ignored, so each object runs at
            // most once per pass.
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
    /// Each frame runs the scaled objects under the time check, then the unscaled ones at end of
    /// frame.
    /// </summary>
    IEnumerator CustomUpdate()
    {
        while (true)
        {
            if (lastUpdateTime != Time.timeSinceLevelLoad) {
                lastUpdateTime = Time.timeSinceLevelLoad;
                // ForEach walks a copy, so a callback may register or unregister.
                customUpdateObjects.ToList().ForEach(obj => obj.CustomUpdate(Time.deltaTime));
            }
            yield return new WaitForEndOfFrame();
            // Unscaled objects run on every pass, even when the scaled time check skipped the
            // scaled list.
            customUnscaledUpdateObjects.ToList().ForEach(obj => obj.CustomUpdate(Time.unscaledDeltaTime));
        }
    }

}
