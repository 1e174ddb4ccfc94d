using UnityEngine;

namespace TapticPlugin
{
    public class DummyTapticInvoker : TapticInvokerBase
    {

        public override bool IsSupported => false;
        
        public override void Impact(ImpactFeedback feedback)
        {
            #if UNITY_EDITOR || !UNITY_IOS && !UNITY_ANDROID
                Handheld.Vibrate();
            #endif
        }
    }
}
