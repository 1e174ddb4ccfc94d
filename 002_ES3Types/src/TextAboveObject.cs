/*
 * Plays a selection particle effect on an object that is otherwise hidden. Each play first cancels
 * the earlier run, then emission stops after the info's effect time, and the object deactivates
 * once no particle is left alive.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class TextAboveObject : MonoBehaviour, IFullInititable
{
    [SerializeField]
    private ParticleSystem _selectionEffect;
    
    private Coroutine _disableCoroutine;
    private Coroutine _hideEffectCoroutine;

    public void Initialize()
    {
        SetActive(false);
    }

    public void Dispose()
    {
        if (_disableCoroutine != null)
        {
            StopCoroutine(_disableCoroutine);
        }
        
        if (_hideEffectCoroutine != null)
        {
            StopCoroutine(_hideEffectCoroutine);
        }

        _selectionEffect.Stop();
        _selectionEffect.Clear();
    }

    public void PlaySelectionEffect(CharacterSelectionInfo info)
    {
        // Stops both pending coroutines and clears old particles, so a repeated selection restarts
        // from a clean state.
        Dispose();
        
        SetActive(true);
        _selectionEffect.Play();
        _hideEffectCoroutine = StartCoroutine(HideEffect(info.EffectTime));
    }

    /// <summary>
    /// Stops emitting after the effect time, then hides the object once the last particle is gone.
    /// </summary>
    private IEnumerator HideEffect(float effectTime)
    {
        yield return new WaitForSeconds(effectTime);
        _selectionEffect.Stop();
        // The existing particles may still be alive after emission stops, so hiding waits on
        // IsAlive.
        _disableCoroutine = StartCoroutine(Disable());
    }

    private IEnumerator Disable()
    {
        yield return new WaitWhile(() => _selectionEffect.IsAlive());
        SetActive(false);
    }

    private void SetActive(bool isActive)
    {
        // Deactivating the GameObject also halts this component's running coroutines.
        gameObject.SetActive(isActive);
    }
}
