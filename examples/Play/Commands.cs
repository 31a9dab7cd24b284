// The input commands of the start (README.md lists them): each one feeds the engine stand-in's input
// and runs frames of game time.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Reads text commands and turns them into input on Host, GUI and InControl.InputManager; most
    /// commands then run one or more frames so the game sees the input before the next command.
    /// </summary>
    public static class Commands
    {
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            // Stops at end of input, or at the first line for which Execute returns false (quit);
            // the caller saves PlayerPrefs afterwards.
            while ((line = input.ReadLine()) != null)
                if (!Execute(line, output)) break;
        }

        /// <summary>
        /// Parses with the invariant culture, so "0.5" means one half whatever the machine's
        /// locale; a malformed number throws FormatException.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>Runs one command; false on `quit`.</summary>
        public static bool Execute(string line, TextWriter output)
        {
            int hash = line.IndexOf('#');
            // Drops everything from '#' onward, then splits on whitespace with empty entries
            // removed; for example "hold W 0.5  # walk" gives ["hold", "W", "0.5"].
            string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and comment-only lines do nothing and keep the loop reading.
            if (w.Length == 0) return true;
            // Arguments are read by position, so a command with too few words throws
            // IndexOutOfRangeException.
            switch (w[0])
            {
                case "quit": return false;
                case "wait": Host.Run(F(w[1])); break;
                // The frame between press and release lets one frame see the button down.
                case "click": Host.PressKey(KeyCode.Mouse0); Host.Frame(); Host.ReleaseKey(KeyCode.Mouse0); break;
                case "mouse": Host.MoveMouse(F(w[1]), F(w[2])); break;
                // Key names match KeyCode members with case ignored, so "key space" presses
                // KeyCode.Space.
                case "key": Host.PressKey(Key(w[1])); Host.Frame(); Host.ReleaseKey(Key(w[1])); break;
                // The key stays down for the given seconds of game time, then is released.
                case "hold": Host.PressKey(Key(w[1])); Host.Run(F(w[2])); Host.ReleaseKey(Key(w[1])); break;
                // The remaining words are joined again so that object names with spaces work.
                case "press": Press(string.Join(" ", w.Skip(1)), output); break;
                // The first argument is an integer; the rest of the line, rejoined, is the text.
                case "type": GUI.Type(int.Parse(w[1]), string.Join(" ", w.Skip(2))); Host.Frame(); break;
                case "slide": Slide(w[1], F(w[2]), output); break;
                case "stick": InControl.InputManager.SetStick(new Vector2(F(w[1]), F(w[2]))); break;
                case "aim": InControl.InputManager.SetAim(new Vector2(F(w[1]), F(w[2]))); break;
                case "pad":
                    InControl.InputManager.Press(w[1]);
                    // With a duration the pad button is held that long; without one it is held for
                    // a single frame.
                    if (w.Length > 2) Host.Run(F(w[2])); else Host.Frame();
                    InControl.InputManager.Release(w[1]);
                    break;
                case "screen": Screen(output); break;
                // An unknown command is reported and reading continues.
                default: output.WriteLine("unknown command: " + w[0]); break;
            }
            return true;
        }

        static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

        static GameObject Active(string name)
        {
            // Takes the first active object with exactly this name; inactive ones are skipped, and
            // null comes back when none matches.
            return Host.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        static void Press(string name, TextWriter output)
        {
            // A Button on the named object is pressed directly; otherwise the name goes to
            // GUI.Press. Either way one frame runs afterwards.
            Button button = Active(name)?.GetComponent<Button>();
            if (button != null) button.Press();
            else GUI.Press(name);
            Host.Frame();
        }

        static void Slide(string name, float value, TextWriter output)
        {
            Slider slider = Active(name)?.GetComponent<Slider>();
            // Sets the value at once and runs no frame.
            if (slider != null) slider.value = value;
            else output.WriteLine("no slider on " + name);
        }

        /// <summary>
        /// Prints at most two decimals and drops trailing zeros: 2f gives "2", 1.234f gives "1.23".
        /// </summary>
        static string N(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
        static string V(Vector3 v) { return "(" + N(v.x) + ", " + N(v.y) + ", " + N(v.z) + ")"; }
        static string V(Color c) { return "(" + N(c.r) + ", " + N(c.g) + ", " + N(c.b) + ", " + N(c.a) + ")"; }

        static string Where(Component c)
        {
            Vector3 p = c.transform.position;
            // Gives x and y only; Placed adds z, rotation and scale.
            return c.name + " (" + N(p.x) + ", " + N(p.y) + ")";
        }

        /// <summary>How an object stands beyond x and y: its z when not 0, rotation when not none, scale when not 1.</summary>
        static string Placed(Transform t)
        {
            // A z within 0.005 of zero counts as zero and is not printed.
            string placed = Mathf.Abs(t.position.z) < 0.005f ? "" : ", z " + N(t.position.z);
            Vector3 e = t.eulerAngles, k = t.lossyScale;
            // Printed only when more than half a degree from no rotation; each angle is rounded
            // and taken modulo 360, so 359.7 prints as 0.
            if (Quaternion.Angle(t.rotation, Quaternion.identity) >= 0.5f) placed += ", rot (" + string.Join(", ", new[] { e.x, e.y, e.z }.Select(d => Mathf.RoundToInt(d) % 360)) + ")";
            // Uniform scale prints one number, for example (2, 2, 2) as ", scale 2"; otherwise all
            // three components print.
            if ((k - Vector3.one).magnitude >= 0.005f) placed += ", scale " + (k.x == k.y && k.y == k.z ? N(k.x) : V(k));
            return placed;
        }

        /// <summary>A renderer's colour when not white, and "off" when disabled.</summary>
        static string Tint(Color c, bool on = true) { return (c == Color.white ? "" : ", colour " + V(c)) + (on ? "" : ", off"); }

        /// <summary>What a player would see: the scene and the screen's size and mode, then each active text, image (a picture
        /// built at run time by its size; a render texture with its count of lit pixels), sprite, slider, playing sound,
        /// animator and animation where set, and GUI label; the first line of an object tells its z, rotation and scale.</summary>
        public static void Screen(TextWriter output)
        {
            output.WriteLine("[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]");
            output.WriteLine("  screen " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + (UnityEngine.Screen.fullScreen ? " fullscreen" : " window"));
            foreach (GameObject go in Host.SceneObjects().Where(g => g.activeInHierarchy))
            {
                // Computed once per object so it can go on that object's first printed line.
                string placed = Placed(go.transform);
                foreach (Component c in go.GetComponents<Component>())
                {
                    // The first matching branch wins; components of other types, or ones failing
                    // their condition, leave shown null and print nothing.
                    string shown = null;
                    // For a render texture, a pixel counts as lit when its r + g + b is above
                    // zero.
                    if (c is TextMesh tm) shown = "text \"" + tm.text + "\"";
                    else if (c is Text t && t.enabled) shown = "text \"" + t.text + "\"" + Tint(t.color);
                    else if (c is Image i && i.enabled) shown = "image " + (i.sprite == null ? "none" : i.sprite.name != "" ? i.sprite.name : "built " + i.sprite.textureRect.width + "x" + i.sprite.textureRect.height) + Tint(i.color);
                    else if (c is RawImage r && r.enabled && r.texture != null) shown = "raw image " + r.texture.width + "x" + r.texture.height + (r.texture is RenderTexture rt ? ", " + rt.GetPixels32().Count(p => p.r + p.g + p.b > 0) + " pixels lit" : "");
                    else if (c is SpriteRenderer s) shown = "sprite " + (s.sprite != null ? s.sprite.name : "none") + Tint(s.color, s.enabled);
                    else if (c is Slider sl) shown = "slider " + N(sl.value);
                    else if (c is AudioSource a && a.isPlaying) shown = "playing " + a.clip.name + (a.pitch == 1f ? "" : ", pitch " + N(a.pitch));
                    else if (c is Animator an && an.state != null) shown = "animator " + an.state + string.Concat(an.floatsSet.Select(f => ", " + f.Key + " " + N(f.Value)));
                    else if (c is Animation m && (m.clipAsked != null || m.clipsWithSpeed.Any() || m.wrapMode == WrapMode.Loop))
                        shown = "animation " + string.Join(", ", m.clipsWithSpeed.Select(n => n + " speed " + N(m[n].speed)).Prepend(m.clipAsked).Append(m.wrapMode == WrapMode.Loop ? "loop" : null).Where(p => p != null));
                    if (shown == null) continue;
                    output.WriteLine("  " + Where(c) + " " + shown + placed);
                    // Cleared so that later lines of the same object omit the placement.
                    placed = "";
                }
            }
            // GUI labels come after every scene object.
            foreach (string label in GUI.labels) output.WriteLine("  gui \"" + label + "\"");
        }
    }
}
