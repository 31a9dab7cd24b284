// Stand-in for UnityEngine.Time, Screen, Cursor and Debug (the Unity engine is not here): a frame is
// 1/60 s, of game time scaled by timeScale (unscaledTime counts it whole); Debug prints to standard output.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal const float frameLength = 1f / 60f;
        static double now, unscaledNow;
        static float frameDelta;
        internal static bool inFixedStep;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        public static float time { get { return (float)now; } }
        public static float unscaledTime { get { return (float)unscaledNow; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

        internal static void BeginFrame()
        {
            frameCount++;
            frameDelta = frameLength * timeScale;
            now += frameDelta;
            unscaledNow += frameLength;
        }
        internal static void Reset() { now = 0; unscaledNow = 0; frameCount = 0; frameDelta = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; inFixedStep = false; }
    }

    // The player starts in a 1920x1080 window; SetResolution changes its size and mode.
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
        internal static void Reset() { width = 1920; height = 1080; fullScreen = false; }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}
