// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUIStyle; the Unity engine is not
// here): nothing is drawn; what OnGUI shows in a frame is recorded as text lines for the host's
// `screen` command, a button reports a click and a toggle flips when the host has pressed its label,
// and a text field hands back the text the host has typed into it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0 }

    public sealed class GUIStyleState
    {
        public Color textColor;
    }

    public sealed class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        static readonly List<string> shown = new List<string>();
        static readonly HashSet<string> pending = new HashSet<string>(), pressed = new HashSet<string>();
        static readonly Dictionary<int, string> typing = new Dictionary<int, string>(), typed = new Dictionary<int, string>();
        static int fields;

        // For the host: what the last OnGUI pass showed, one line an element
        // (labels as their text, "[label]" for a button, "[x] label" or "[ ] label" for a toggle, "|text|" for a text field).
        public static IReadOnlyList<string> labels { get { return shown; } }

        // For the host: clicks the button with this label at the next OnGUI pass.
        public static void Press(string label) { pending.Add(label); }

        // For the host: types the text into the Nth text field (from 1) of the next OnGUI pass.
        public static void Type(int field, string text) { typing[field] = text; }

        internal static void BeginPass()
        {
            shown.Clear();
            pressed.Clear();
            pressed.UnionWith(pending);
            pending.Clear();
            typed.Clear();
            foreach (var t in typing) typed.Add(t.Key, t.Value);
            typing.Clear();
            fields = 0;
        }
        internal static void Show(string line) { shown.Add(line); }
        internal static bool Clicked(string label) { return pressed.Remove(label); }
        internal static string Edited(string text) { return typed.Remove(++fields, out string t) ? t : text; }

        public static void Label(Rect position, string text, GUIStyle style) { Show(text); }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Space(float pixels) { }
        public static void Label(string text) { GUI.Show(text); }
        public static string TextField(string text) { text = GUI.Edited(text); GUI.Show("|" + text + "|"); return text; }
        public static bool Toggle(bool value, string text) { value ^= GUI.Clicked(text); GUI.Show((value ? "[x] " : "[ ] ") + text); return value; }
        public static bool Button(string text) { GUI.Show("[" + text + "]"); return GUI.Clicked(text); }
    }

    public static partial class Host
    {
        static partial void BeginGUI() { GUI.BeginPass(); }
    }
}
