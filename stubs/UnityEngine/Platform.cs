// Stand-in for the Unity engine: the device as the game sees it (Screen, SystemInfo, Network, QualitySettings, AndroidJavaObject/Class), UnityException and small enums.
using System;

namespace UnityEngine
{
    // A 720x1280 portrait phone at 320 dpi.
    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
        public static float dpi => 320f;
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static string deviceModel => "StandIn Phone";
        public static string deviceName => "StandIn";
        public static string operatingSystem => "Android OS 8.0.0 / API-26 (StandIn)";
        public static string deviceUniqueIdentifier => "00000000000000000000000000000001";
        public static DeviceType deviceType => DeviceType.Handheld;
    }

    public struct NetworkPlayer
    {
        public string ipAddress => "127.0.0.1";
    }

    public static class Network
    {
        public static NetworkPlayer player => new NetworkPlayer();
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class UnityException : Exception
    {
        public UnityException() : base("A Unity Runtime error occurred!") { }
        public UnityException(string message) : base(message) { }
    }

    // No Java here: calls do nothing and answer their type's default; an AndroidJavaObject answer is
    // an empty object of this kind (so chained calls go on), never a callback. The exception is a
    // class the Sdk stand-ins define under its Java name (the purchase plugin): its static fields answer.
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public virtual void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName);
        public T Get<T>(string fieldName) => Answer<T>(fieldName);
        public T GetStatic<T>(string fieldName) => (T)(Type.GetType(className + ", Sdk")?.GetField(fieldName)?.GetValue(null) ?? Answer<T>(fieldName));
        public void Dispose() { }
        static T Answer<T>(string name) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
