/*
 * Holds Android haptic tables and a cached vibrator. Its static constructor turns the impact
 * tables into one-shot durations and amplitudes scaled by the system haptic intensity. Static
 * field initializers run before the static constructor body, so the pattern arrays and vibrator
 * objects already exist when the derived values are computed. The first use of any member triggers
 * this work, which calls TapticManager.Instance and needs the Unity Android player. The method ID
 * and argument buffer at the end serve the raw JNI pattern vibrate call.
 */
using UnityEngine;

namespace TapticPlugin
{
    public static class AndroidTapticHelper
    {
        static AndroidTapticHelper()
        {
            using (var systemSettingsClass = new AndroidJavaClass("android.provider.Settings$System"))
            {
                var context = TapticManager.Instance.GetAndroidContext();
                // The system haptic intensity setting is read once and scales every derived
                // duration and amplitude below; a device without the setting gets 1, the tables as
                // they are.
                int intensity = systemSettingsClass.CallStatic<int>("getInt", context.Call<AndroidJavaObject>("getContentResolver"), "haptic_feedback_intensity", 1);
                // Index 0 of each pattern is the leading delay, so the first on-time and its
                // amplitude are read from index 1.
                LightDuration = LightImpactPattern[1] * intensity;
                MediumDuration = MediumImpactPattern[1] * intensity;
                HeavyDuration = HeavyImpactPattern[1] * intensity;
                
                // Amplitude percentages are scaled to 0..255 by multiplying by 2.55.
                LightAmplitude = Mathf.RoundToInt(LightImpactPatternAmplitude[1] * 2.55f) * intensity;
                // With intensity 1, medium gives 74 × 2.55 = 188.7, rounded to 189. Intensity 2
                // doubles that to 378 and the duration to 1000.
                MediumAmplitude = Mathf.RoundToInt(MediumImpactPatternAmplitude[1] * 2.55f) * intensity;
                HeavyAmplitude = Mathf.RoundToInt(HeavyImpactPatternAmplitude[1] * 2.55f) * intensity;
            }
        }

        public static long LightDuration;
        public static long MediumDuration;
        public static long HeavyDuration;
        
        public static int LightAmplitude;
        public static int MediumAmplitude;
        public static int HeavyAmplitude;

        /// <summary>
        /// Timing arrays alternate off and on milliseconds, starting with an off time. Each
        /// amplitude array has the same length as its timing array, as a waveform needs, with 0 in
        /// the off slots.
        /// </summary>
        public static readonly long[] LightImpactPattern = new long[] { 0, 250, 250, 250 };
        public static readonly int[] LightImpactPatternAmplitude = new int[] { 0, 25, 0, 1 };

        public static readonly long[] MediumImpactPattern = new long[] { 0, 500, 250, 125 };
        public static readonly int[] MediumImpactPatternAmplitude = new int[] { 0, 74, 0, 27 };

        public static readonly long[] HeavyImpactPattern = new long[] { 0, 800, 250, 500 };
        public static readonly int[] HeavyImpactPatternAmplitude = new int[] { 0, 152, 0, 255 };

        public static readonly long[] SuccessPattern = new long[] { 0, 100, 200, 50 };
        public static readonly int[] SuccessPatternAmplitude = new int[] { 0, 50, 0, 100 };

        public static readonly long[] WarningPattern = new long[] { 0, 50, 120, 50 };
        public static readonly int[] WarningPatternAmplitude = new int[] { 0, 70, 0, 150 };

        public static readonly long[] FailurePattern = new long[] { 0, 50, 100, 50, 50, 50, 100, 50 };
        public static readonly int[] FailurePatternAmplitude = new int[] { 0, 50, 0, 150, 0, 50, 0, 150 };

        public static readonly AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        public static readonly AndroidJavaObject CurrentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        public static readonly AndroidJavaObject AndroidVibrator = CurrentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");
        /// <summary>
        /// JNI method ID of vibrate(long[] pattern, int repeat), as the signature states, looked up
        /// once and reused for every raw call.
        /// </summary>
        public static readonly System.IntPtr AndroidVibrateMethodId = AndroidJNI.GetMethodID(AndroidVibrator.GetRawClass(), "vibrate", "([JI)V");
        /// <summary>
        /// A single two-slot argument buffer shared by all callers: slot 0 takes the pattern array
        /// and slot 1 the repeat index, overwritten on each call.
        /// </summary>
        public static readonly jvalue[] AndroidVibrateMethodArguments = new jvalue[] { new jvalue(), new jvalue() };
    }
}
