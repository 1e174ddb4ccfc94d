// Stand-in for the device side of the engine: Handheld.Vibrate (counted), SystemInfo, and the Android
// Java bridge (AndroidJavaObject/Class, AndroidJNI, jvalue). There is no Java VM here: every bridge call
// is recorded in AndroidJNI.CallLog and answers with defaults (0, false, null strings, zero handles); a
// Java object result is a blank AndroidJavaObject that records the calls made on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Handheld
    {
        static Handheld() { EngineLoop.ResetHook += () => VibrateCount = 0; }
        /// <summary>Stand-in only: how many times Vibrate was called since the last EngineLoop.Reset.</summary>
        public static int VibrateCount { get; private set; }
        public static void Vibrate() => VibrateCount++;
    }

    public static class SystemInfo
    {
        /// <summary>Settable by hosts and tests; the stand-in device is a phone.</summary>
        public static bool supportsVibration { get; set; } = true;
    }

#pragma warning disable CS8981 // the engine's own name
    public struct jvalue
    {
        public int i;
        public IntPtr l;
    }
#pragma warning restore CS8981

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string javaName;

        public AndroidJavaObject(string className, params object[] args) : this(className, true)
        {
            AndroidJNI.Record($"new {className}({AndroidJNI.Args(args)})");
        }
        internal AndroidJavaObject(string javaName, bool proxy) { this.javaName = javaName; }

        public void Call(string methodName, params object[] args) => AndroidJNI.Record($"{javaName}.{methodName}({AndroidJNI.Args(args)})");
        public T Call<T>(string methodName, params object[] args) => Answer<T>($"{javaName}.{methodName}({AndroidJNI.Args(args)})");
        public void CallStatic(string methodName, params object[] args) => AndroidJNI.Record($"{javaName}.{methodName}({AndroidJNI.Args(args)})");
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>($"{javaName}.{methodName}({AndroidJNI.Args(args)})");
        public T GetStatic<T>(string fieldName) => Answer<T>($"{javaName}.{fieldName}");
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }

        private static T Answer<T>(string call)
        {
            AndroidJNI.Record(call);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(call, false);
            return default;
        }

        public override string ToString() => javaName;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false) { AndroidJNI.Record($"class {className}"); }
    }

    public static class AndroidJNI
    {
        static AndroidJNI() { EngineLoop.ResetHook += () => { lock (CallLog) CallLog.Clear(); }; }

        /// <summary>Stand-in only: every Java bridge call, in order, since the last EngineLoop.Reset.</summary>
        public static List<string> CallLog { get; } = new List<string>();

        internal static void Record(string call) { lock (CallLog) CallLog.Add(call); }
        internal static string Args(object[] args) =>
            string.Join(", ", (args ?? new object[0]).Select(a => a is Array arr ? "[" + string.Join(", ", arr.Cast<object>()) + "]" : a?.ToString() ?? "null"));

        public static IntPtr GetMethodID(IntPtr clazz, string name, string sig)
        {
            Record($"GetMethodID({name}, {sig})");
            return IntPtr.Zero;
        }
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) =>
            Record($"CallVoidMethod({string.Join(", ", (args ?? new jvalue[0]).Select(a => a.i))})");
        public static void DeleteLocalRef(IntPtr obj) => Record($"DeleteLocalRef({obj})");
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr ConvertToJNIArray(Array array)
        {
            AndroidJNI.Record($"ConvertToJNIArray([{string.Join(", ", array?.Cast<object>() ?? new object[0])}])");
            return IntPtr.Zero;
        }
    }
}
