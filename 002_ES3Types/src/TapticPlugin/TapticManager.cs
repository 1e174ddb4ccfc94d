/*
 * Routes haptic requests to a platform invoker chosen in Initialize: the Android one on Android, a
 * dummy elsewhere. It runs repeating impacts as coroutines on DelayManager. Every impact,
 * including each loop tick, first checks CanPlayTaptic, which needs Initialize to have run and the
 * player preference to allow haptics. Loop coroutines are stored per feedback, so StopImpactLoop
 * stops the one started for the same feedback.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TapticPlugin
{
    public class TapticManager : Singleton<TapticManager>
    {
        private TapticInvokerBase currentInvoker;

        private Dictionary<ImpactFeedback, Coroutine> _loopImpacts = new Dictionary<ImpactFeedback, Coroutine>();

        public bool IsTapticEnabled
        {
            get
            {
                // A missing key counts as enabled, so haptics stay on until the player turns them
                // off.
                return !PlayerPrefs.HasKey("Taptic") || PlayerPrefs.GetInt("Taptic") == 1;
            }

            set
            {
                PlayerPrefs.SetInt("Taptic", value ? 1 : 0);
            }
        }

        public bool CanPlayTaptic => currentInvoker != null && IsTapticEnabled;

        public override void Initialize()
        {
            currentInvoker = Application.platform == RuntimePlatform.Android ? new AndroidTapticInvoker() : (TapticInvokerBase)new DummyTapticInvoker();
        }

        public AndroidJavaObject GetAndroidContext()
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }

        public void Vibrate()
        {
            Handheld.Vibrate();
        }

        public void Impact(ImpactFeedback feedback)
        {
            if (CanPlayTaptic)
                currentInvoker.Impact(feedback);
        }

        public void StartImpactLoop(LoopImpactInfo info)
        {
            // All() is true on an empty map or when every stored loop has been stopped, so a start
            // is ignored while any loop is still stored as running.
            if (CanPlayTaptic && _loopImpacts.Values.All(x => x == null))
            {
                _loopImpacts[info.feedback] = DelayManager.Instance.StartCoroutine(ImpactLoop(info));
            }
        }

        public void StopImpactLoop(LoopImpactInfo info)
        {
            if (CanPlayTaptic && _loopImpacts.TryGetValue(info.feedback, out Coroutine loop) && loop != null)
            {
                DelayManager.Instance.StopCoroutine(loop);
                _loopImpacts[info.feedback] = null;
            }
        }

        public void SwitchTapticAvailability()
        {
            IsTapticEnabled = !IsTapticEnabled;
        }

        private System.Collections.IEnumerator ImpactLoop(LoopImpactInfo info)
        {
            while(true)
            {
                // Each tick waits loopDelay, impacts, then waits hapticDelay. With 0.2 and 0.3,
                // the first impact comes at 0.2 s and then one every 0.5 s.
                yield return new WaitForSeconds(info.loopDelay);

                Impact(info.feedback);

                yield return new WaitForSeconds(info.hapticDelay);
            }
        }
    }
}
