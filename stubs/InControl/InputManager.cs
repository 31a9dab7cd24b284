// Stand-in for the InControl library (asset-store library, not here): one active device whose
// controls are fed by the host (the start's stick, aim and pad commands). A change made between
// frames shows in the next frame; WasPressed holds for that one frame only (tracked by Time.frameCount).
using System;
using UnityEngine;

namespace InControl
{
    public static class InputManager
    {
        static readonly InputDevice device = new InputDevice();

        public static InputDevice ActiveDevice { get { return device; } }

        // For the host: the left stick (stick X Y) and the right stick (aim X Y), held until changed.
        public static void SetStick(Vector2 value) { device.LeftStick.value = value; }
        public static void SetAim(Vector2 value) { device.RightStick.value = value; }

        // For the host: press or release a button control by name (Action1, Command, LeftTrigger, RightTrigger).
        public static void Press(string controlName) { Control(controlName).Set(true); }
        public static void Release(string controlName) { Control(controlName).Set(false); }

        // For the host: sticks centred and buttons up, as at the start of a run.
        public static void Reset()
        {
            device.LeftStick.value = device.RightStick.value = Vector2.zero;
            foreach (InputControl c in new[] { device.Action1, device.Command, device.LeftTrigger, device.RightTrigger }) c.Clear();
        }

        static InputControl Control(string name)
        {
            switch (name)
            {
                case "Action1": return device.Action1;
                case "Command": return device.Command;
                case "LeftTrigger": return device.LeftTrigger;
                case "RightTrigger": return device.RightTrigger;
            }
            throw new ArgumentException("no InControl button named '" + name + "' (Action1, Command, LeftTrigger, RightTrigger)");
        }
    }

    public class InputDevice
    {
        public readonly InputControl Action1 = new InputControl();
        public readonly InputControl Command = new InputControl();
        public readonly InputControl LeftTrigger = new InputControl();
        public readonly InputControl RightTrigger = new InputControl();
        public readonly TwoAxisInputControl LeftStick = new TwoAxisInputControl();
        public readonly TwoAxisInputControl RightStick = new TwoAxisInputControl();
        public InputControl LeftStickX { get { return InputControl.Axis(LeftStick.value.x); } }
        public InputControl LeftStickY { get { return InputControl.Axis(LeftStick.value.y); } }
    }

    public class InputControl
    {
        float value;
        bool state;
        int changedFrame = -1;

        internal static InputControl Axis(float v) { return new InputControl { value = v, state = v != 0f }; }

        internal void Set(bool pressed)
        {
            value = pressed ? 1f : 0f;
            if (state == pressed) return;
            state = pressed;
            changedFrame = Time.frameCount + 1;
        }
        internal void Clear() { value = 0f; state = false; changedFrame = -1; }

        public bool IsPressed { get { return state; } }
        public bool WasPressed { get { return state && Time.frameCount == changedFrame; } }

        public static implicit operator bool(InputControl control) { return control.state; }
        public static implicit operator float(InputControl control) { return control.value; }
    }

    public class TwoAxisInputControl
    {
        internal Vector2 value;

        public Vector2 Value { get { return value; } }
    }
}
