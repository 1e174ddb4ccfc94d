using UnityEngine;

namespace TapticPlugin
{
    public class AndroidTapticInvoker : TapticInvokerBase
    {
        private int _sdkVersion;

        private AndroidJavaClass _vibrationEffectClass;
        private AndroidJavaObject _vibrationEffect;


        private int SdkVersion
        {
            get
            {
                if (_sdkVersion == 0)
                    _sdkVersion = Settings.SdkVersion;

                return _sdkVersion;
            }
        }

        private AndroidJavaClass VibrationEffectClass
        {
            get
            {
                if (_vibrationEffectClass == null)
                    _vibrationEffectClass = new AndroidJavaClass("android.os.VibrationEffect");

                return _vibrationEffectClass;
            }
        }


        public override bool IsSupported
        {
            get
            {
                if (SystemInfo.supportsVibration)
                    return true;

                return false;
            }
        }


        public override void Impact(ImpactFeedback feedback)
        {
            Debug.Log("Impact Feedback: " + feedback);

            switch (feedback)
            {
                case ImpactFeedback.Light:
                    Vibrate(AndroidTapticHelper.LightDuration, AndroidTapticHelper.LightAmplitude);
                    break;
                case ImpactFeedback.Medium:
#if UNITY_EDITOR || !UNITY_ANDROID
                    Handheld.Vibrate();
#else
                    if (SdkVersion >= Settings.AndroidApiLevel.O)
                    {
                        Vibrate(AndroidTapticHelper.MediumImpactPattern, AndroidTapticHelper.MediumImpactPatternAmplitude, -1);
                    }
                    else
                    {
                        Vibrate(AndroidTapticHelper.MediumImpactPattern, -1);
                    }
#endif
                    break;
                case ImpactFeedback.Heavy:
#if UNITY_EDITOR || !UNITY_ANDROID
                    Handheld.Vibrate();
#else
                    if (SdkVersion >= Settings.AndroidApiLevel.O)
                    {
                        Vibrate(AndroidTapticHelper.HeavyImpactPattern, AndroidTapticHelper.HeavyImpactPatternAmplitude, -1);
                    }
                    else
                    {
                        Vibrate(AndroidTapticHelper.HeavyImpactPattern, -1);
                    }
#endif
                    break;
                case ImpactFeedback.RigidHeavy:
                    Vibrate(AndroidTapticHelper.HeavyDuration);
                    break;
                case ImpactFeedback.RigidLight:
                    Vibrate(AndroidTapticHelper.LightDuration);
                    break;
                case ImpactFeedback.RigidMedium:
                    Vibrate(AndroidTapticHelper.MediumDuration);
                    break;
            }
        }

        private void Vibrate(long milliseconds)
        {
#if UNITY_EDITOR || !UNITY_ANDROID
            Handheld.Vibrate();
#else
            if (SdkVersion >= Settings.AndroidApiLevel.O)
            {
                _vibrationEffect = VibrationEffectClass.CallStatic<AndroidJavaObject>("createOneShot", milliseconds, -1);

                AndroidTapticHelper.AndroidVibrator.Call("vibrate", _vibrationEffect);
            }
            else
            {
                AndroidTapticHelper.AndroidVibrator.Call("vibrate", milliseconds);
            }
#endif
        }

        private void Vibrate(long milliseconds, int amplitude)
        {
#if UNITY_EDITOR || !UNITY_ANDROID
            Handheld.Vibrate();
#else
            if (SdkVersion >= Settings.AndroidApiLevel.O)
            {
                _vibrationEffect = VibrationEffectClass.CallStatic<AndroidJavaObject>("createOneShot", milliseconds, amplitude);

                AndroidTapticHelper.AndroidVibrator.Call("vibrate", _vibrationEffect);
            }
            else
            {
                AndroidTapticHelper.AndroidVibrator.Call("vibrate", milliseconds);
            }
#endif
        }

        private void Vibrate(long[] pattern, int repeat)
        {
            AndroidTapticHelper.AndroidVibrateMethodArguments[0].l = AndroidJNIHelper.ConvertToJNIArray(pattern);
            AndroidTapticHelper.AndroidVibrateMethodArguments[1].i = repeat;

            AndroidJNI.CallVoidMethod(AndroidTapticHelper.AndroidVibrator.GetRawObject(), AndroidTapticHelper.AndroidVibrateMethodId, AndroidTapticHelper.AndroidVibrateMethodArguments);
            AndroidJNI.DeleteLocalRef(AndroidTapticHelper.AndroidVibrateMethodArguments[0].l);
        }

        private void Vibrate(long[] pattern, int[] amplitudes, int repeat)
        {
            if (SdkVersion >= Settings.AndroidApiLevel.O)
            {
                _vibrationEffect = VibrationEffectClass.CallStatic<AndroidJavaObject>("createWaveform", pattern, amplitudes, repeat);

                AndroidTapticHelper.AndroidVibrator.Call("vibrate", _vibrationEffect);
            }
            else
            {
                Vibrate(pattern, repeat);
            }
        }
    }
}
