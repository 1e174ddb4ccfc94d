/*
 * A coin instance that holds its running tweens so they can be stopped together, and announces its
 * own destruction to subscribers.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyUiObject : MonoBehaviour
{
    public event Action OnCurrencyObjectDestroyed;

    public List<Tweener> CurrentTweeners { get; set; }

    public CurrencyUiObject Create(Transform parent)
    {
        return Instantiate(this, parent);
    }

    public void StopTweener()
    {
        if (CurrentTweeners != null)
        {
            foreach (Tweener tweener in CurrentTweeners)
            {
                tweener?.Kill();
            }
        }
    }

    public void DestroyObject()
    {
        StopTweener();

        Destroy(gameObject);

        // Unity defers the destruction to the end of the frame, so handlers raised here can still
        // read the coin's transform.
        OnCurrencyObjectDestroyed?.Invoke();
    }
}
