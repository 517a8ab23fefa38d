// Stand-in for the engine's Time, Application, Debug and device settings (UnityEngine).
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// Each frame lasts exactly one over targetFrameRate, or 1/60 second when it is unset;
        /// Unity's deltaTime measures the real time between frames.
        /// </summary>
        internal static float frameDeltaTime => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f;
        /// <summary>Inside FixedUpdate this is the fixed step, as in the engine.</summary>
        public static float deltaTime => Engine.inFixedStep ? fixedDeltaTime : frameDeltaTime;
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM }

    public class AsyncOperation { }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;
        public static string bundleIdentifier { get; internal set; } = "";
        public static int loadedLevel => Engine.loadedLevel;

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            // The returned operation has no progress or isDone, unlike Unity's.
            return new AsyncOperation();
        }

        public static void Quit() => Engine.quit = true;

        public static void OpenURL(string url) => Engine.Print("url " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log " + System.Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public static class SystemInfo
    {
        public static bool supportsAccelerometer { get; internal set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; }
    }
}
