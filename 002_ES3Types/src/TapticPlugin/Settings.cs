using UnityEngine;

namespace TapticPlugin
{
    /// <summary>
    /// The device's Android API level, read through the Java bridge.
    /// </summary>
    public static class Settings
    {
        public static int SdkVersion
        {
            get
            {
                using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
                    return version.GetStatic<int>("SDK_INT");
            }
        }

        public static class AndroidApiLevel
        {
            public const int O = 26;
        }
    }
}
