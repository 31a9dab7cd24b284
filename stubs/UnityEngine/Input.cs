// Stand-in for UnityEngine.Input (the Unity engine is not here): keyboard and mouse state, fed by the
// start's input commands through Host; the joysticks named in the environment variable JOYSTICKS.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Vector3 mouse, mouseDelta;

        public static bool anyKey { get { return held.Count > 0; } }
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return mouseDelta.x * 0.1f;
                case "Mouse Y": return mouseDelta.y * 0.1f;
            }
            // Any other axis name throws here, including Horizontal and Vertical, which Unity's
            // default input settings do define.
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }
        // Joysticks are devices: their names come from the environment variable JOYSTICKS (comma-separated).
        public static string[] GetJoystickNames()
        {
            return (Environment.GetEnvironmentVariable("JOYSTICKS") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        internal static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        internal static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
        internal static void MoveMouse(Vector3 to) { mouseDelta += to - mouse; mouse = to; }
        internal static void EndFrame() { down.Clear(); up.Clear(); mouseDelta = Vector3.zero; }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); mouse = mouseDelta = Vector3.zero; }
    }

    public static partial class Host
    {
        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void ReleaseKey(KeyCode key) { Input.Release(key); }
        /// <summary>Moves the mouse to a viewport point (0..1 on each axis).</summary>
        public static void MoveMouse(float x, float y) { Input.MoveMouse(new Vector3(x * Screen.width, y * Screen.height, 0f)); }
    }
}
