/*
 * Animates a burst of coins flying from around a spawn root to a target point. Play starts a
 * coroutine that spawns a random number of coins with random gaps, places each at a random offset,
 * scales it in after a delay and drives it toward the target with a tween. When a coin gets close
 * late in its flight it runs the collide interactions (sound, target bounce, haptic impact)
 * through a shared multicall info and destroys itself. Its destroyed event counts landings to fire
 * the first-collide and completion callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CurrencyAnimationController : MonoBehaviour
{
    [SerializeField]
    private Transform spawnCurrencyRoot;
    [SerializeField]
    private Transform targetCurrencyPoint;
    [SerializeField]
    private CurrencyAnimationSettings settings;
    [SerializeField]
    private MulticallInfo collideIteractionMulticallInfo;
    [SerializeField, Enum(typeof(SoundData.Music))]
    private string _collideSound;
    [SerializeField]
    private TapticPlugin.ImpactFeedback _collideTaptic;

    private Tweener scaleTargetTween;
    /// <summary>
    /// Shared by every coin, so a collide sound is queued only once SoundMinDelay has passed since
    /// the previous one.
    /// </summary>
    private float lastSoundRealtime;

    public Transform TargetCurrencyPoint
    {
        get
        {
            return targetCurrencyPoint;
        }

        set
        {
            targetCurrencyPoint = value;
        }
    }

    public CurrencyAnimationSettings Settings => settings;

    /// <summary>
    /// The coins spawn around this point; a caller moves it to where they should come from.
    /// </summary>
    public Transform SpawnCurrencyRoot => spawnCurrencyRoot;

    public void Play(CurrencyAnimationSpawnInfo currencyAnimationSpawnInfo, CurrencyAnimationSettings info, [Optional]Action animationCallback, [Optional]Action firstCollideCallback)
    {
        // Play returns immediately; progress is reported only through the two callbacks, which
        // default to null.
        StartCoroutine(Spawn(currencyAnimationSpawnInfo, info, animationCallback, firstCollideCallback));
    }

    public void BounceTargetPoint(CurrencyAnimationSettings info, [Optional]Transform point)
    {
        if (point == null) point = targetCurrencyPoint;

        // A bounce still running on this point is stopped, so only the new one scales it.
        point.DOKill();
        // From() makes the point jump to TargetPointBounceAmount and ease back to its current
        // scale over half the duration, then it eases to scale 1 over the other half; e.g. amount
        // 1.2, duration 0.4 gives 0.2 s each way.
        scaleTargetTween = point.DOScale(info.TargetPointBounceAmount, info.TargetPointBounceDuration / 2).From().SetEase(Ease.OutSine).OnComplete(() =>
        {
            scaleTargetTween = point.DOScale(1f, info.TargetPointBounceDuration / 2).SetEase(Ease.InSine);
        });
    }

    private IEnumerator Spawn(CurrencyAnimationSpawnInfo currencyAnimationSpawnInfo, CurrencyAnimationSettings info, Action animationCallback, Action firstCollideCallback)
    {
        List<CurrencyUiObject> currencyObjects = new List<CurrencyUiObject>();

        // The count is fixed before spawning, so the completion check compares against exactly the
        // number of coins created.
        int currencyCount = currencyAnimationSpawnInfo.CurrencyCount.IntRandomValue;
        int landedCount = 0;
        for (int i = 0; i < currencyCount; i++)
        {
            // The wait comes before each coin, including the first.
            yield return currencyAnimationSpawnInfo.SpawnDelay.WaitForSecondsByRandomValue();

            CurrencyUiObject currencyObject = (CurrencyUiObject)info.CurrencyBasePrefab.Create(spawnCurrencyRoot);

            // Both tweens start in the same frame, but only the scale-in waits for
            // DelayBeforeShowObject; the coin is already moving while hidden.
            MoveToStartPoint(currencyObject, info);
            PushToTarget(currencyObject, info);

            currencyObjects.Add(currencyObject);

            // The coin removes itself when it lands (on destruction); the first to land plays the
            // first-collide effect, and animationCallback fires once the last one has landed.
            currencyObject.OnCurrencyObjectDestroyed += () =>
            {
                currencyObjects.Remove(currencyObject);

                // landedCount lives in the coroutine and is shared by all coins of this Play call.
                if (++landedCount == 1)
                {
                    for (int j = 0; j < info.FirstCollideCorutineActionNum; j++)
                    {
                        // Only the first repetition carries firstCollideCallback, so it fires
                        // once; if FirstCollideCorutineActionNum is 0 it never fires.
                        if(j == 0)
                        {
                            Multicall.ActionWithCallback(info.FirstCollideMulticallInfo, currencyObject.transform, firstCollideCallback);
                        }
                        else
                        {
                            Multicall.Action(info.FirstCollideMulticallInfo, currencyObject.transform);
                        }
                    }
                }

                // With a count of 0 the loop never runs and animationCallback is never invoked.
                if (landedCount == currencyCount)
                {
                    animationCallback?.Invoke();
                }
            };
        }
    }

    private void MoveToStartPoint(CurrencyUiObject currencyObject, CurrencyAnimationSettings info)
    {
        UnityEngine.Vector2 randomPoint = UnityEngine.Random.insideUnitCircle;

        // Offset relative to spawnCurrencyRoot, the coin's parent; e.g. unit point (0.5, 0) with
        // distance 100 gives local (50, 0, 0).
        currencyObject.transform.localPosition = randomPoint * UnityEngine.Random.Range(info.RandomDistanceMin, info.RandomDistanceMax);

        currencyObject.CancelInvoke();
        currencyObject.gameObject.SetActive(false);
        // Activating after the same delay as the scale tween makes the coin appear as its scale-in
        // starts.
        DOVirtual.DelayedCall(info.DelayBeforeShowObject, () => currencyObject.gameObject.SetActive(true));

        // From() starts the uniform scale at the random value and eases back to the prefab's
        // current x scale over SpawnCurveDuration.
        DOTween.To(() => currencyObject.transform.localScale.x, val => currencyObject.transform.localScale = UnityEngine.Vector3.one * val,
            info.SpawnScaleObjectColor.RandomValue,
            info.SpawnCurveDuration).From().SetEase(info.SpawnScaleCurve).SetDelay(info.DelayBeforeShowObject);
    }

    private void PushToTarget(CurrencyUiObject currencyObject, CurrencyAnimationSettings info)
    {
        // The 0..1 tween value is a lerp factor from the coin's current position each update. At
        // 0.5, half the remaining distance is covered in that step.
        // Held by the coin, so StopTweener ends the flight once it collides.
        currencyObject.CurrentTweeners = new List<Tweener> { DOTween.To(() => 0f, val =>
        {
            // Because the lerp is unclamped, curve values above 1 carry the coin past the target.
            currencyObject.transform.position = UnityEngine.Vector3.LerpUnclamped(currencyObject.transform.position, targetCurrencyPoint.position, val);

            // Requiring val above 0.5 keeps a coin that spawns within the collide distance from
            // landing at once.
            if(Vector3.Distance(currencyObject.transform.position, targetCurrencyPoint.transform.position) < info.DistanceToCollideTarget && val > 0.5f)
            {
                // The info is shared by all coins, so it is emptied on each landing to avoid
                // replaying earlier coins' callbacks.
                collideIteractionMulticallInfo.Callbacks.Clear();

                // Default collide interaction playback
                if (info.UsingDefaultCollideInteraction)
                {
                    // Sound
                    if (lastSoundRealtime + info.SoundMinDelay < Time.realtimeSinceStartup)
                    {
                        collideIteractionMulticallInfo.AddCallback(() =>
                        {
                            MonetizationFramework.SoundManager.SoundManager.Instance.PlaySfx(info.CollideSound);
                            lastSoundRealtime = Time.realtimeSinceStartup;
                        });
                    }

                    // Bounce
                    collideIteractionMulticallInfo.AddCallback(() => BounceTargetPoint(info));

                    // Taptic
                    collideIteractionMulticallInfo.AddCallback(() => TapticPlugin.TapticManager.Instance.Impact(info.CollideTaptic));
                }

                // When default interaction is off, this runs with no added callbacks.
                Multicall.Action(collideIteractionMulticallInfo, currencyObject.transform);
                // This kills the move tween from inside its own update; DestroyObject then raises
                // the event that drives the landing count.
                currencyObject.StopTweener();
                currencyObject.DestroyObject();
            }
        }, 1f, info.MoveCurveDuration)
        .SetEase(info.MoveCurve) };
    }
}
