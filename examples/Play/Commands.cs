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
    public static class Commands
    {
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
                if (!Execute(line, output)) break;
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>Runs one command; false on `quit`.</summary>
        public static bool Execute(string line, TextWriter output)
        {
            int hash = line.IndexOf('#');
            string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            switch (w[0])
            {
                case "quit": return false;
                case "wait": Host.Run(F(w[1])); break;
                case "click": Host.PressKey(KeyCode.Mouse0); Host.Frame(); Host.ReleaseKey(KeyCode.Mouse0); break;
                case "mouse": Host.MoveMouse(F(w[1]), F(w[2])); break;
                case "key": Host.PressKey(Key(w[1])); Host.Frame(); Host.ReleaseKey(Key(w[1])); break;
                case "hold": Host.PressKey(Key(w[1])); Host.Run(F(w[2])); Host.ReleaseKey(Key(w[1])); break;
                case "press": Press(string.Join(" ", w.Skip(1)), output); break;
                case "slide": Slide(w[1], F(w[2]), output); break;
                case "stick": InControl.InputManager.SetStick(new Vector2(F(w[1]), F(w[2]))); break;
                case "aim": InControl.InputManager.SetAim(new Vector2(F(w[1]), F(w[2]))); break;
                case "pad":
                    InControl.InputManager.Press(w[1]);
                    if (w.Length > 2) Host.Run(F(w[2])); else Host.Frame();
                    InControl.InputManager.Release(w[1]);
                    break;
                case "screen": Screen(output); break;
                default: output.WriteLine("unknown command: " + w[0]); break;
            }
            return true;
        }

        static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

        static GameObject Active(string name)
        {
            return Host.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        static void Press(string name, TextWriter output)
        {
            Button button = Active(name)?.GetComponent<Button>();
            if (button != null) button.Press();
            else GUI.Press(name);
            Host.Frame();
        }

        static void Slide(string name, float value, TextWriter output)
        {
            Slider slider = Active(name)?.GetComponent<Slider>();
            if (slider != null) slider.value = value;
            else output.WriteLine("no slider on " + name);
        }

        static string Where(Component c)
        {
            Vector3 p = c.transform.position;
            return c.name + " (" + p.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
        }

        /// <summary>What a player would see: the scene, then each active text, image (a picture built at run time
        /// by its size; a render texture with its count of lit pixels), sprite, slider, playing sound and GUI label.</summary>
        public static void Screen(TextWriter output)
        {
            output.WriteLine("[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]");
            foreach (GameObject go in Host.SceneObjects().Where(g => g.activeInHierarchy))
                foreach (Component c in go.GetComponents<Component>())
                {
                    string shown = null;
                    if (c is TextMesh tm) shown = "text \"" + tm.text + "\"";
                    else if (c is Text t && t.enabled) shown = "text \"" + t.text + "\"";
                    else if (c is Image i && i.enabled) shown = "image " + (i.sprite == null ? "none" : i.sprite.name != "" ? i.sprite.name : "built " + i.sprite.textureRect.width + "x" + i.sprite.textureRect.height);
                    else if (c is RawImage r && r.enabled && r.texture != null) shown = "raw image " + r.texture.width + "x" + r.texture.height + (r.texture is RenderTexture rt ? ", " + rt.GetPixels32().Count(p => p.r + p.g + p.b > 0) + " pixels lit" : "");
                    else if (c is SpriteRenderer s && s.enabled) shown = "sprite " + (s.sprite != null ? s.sprite.name : "none");
                    else if (c is Slider sl) shown = "slider " + sl.value.ToString("0.##", CultureInfo.InvariantCulture);
                    else if (c is AudioSource a && a.isPlaying) shown = "playing " + a.clip.name;
                    if (shown != null) output.WriteLine("  " + Where(c) + " " + shown);
                }
            foreach (string label in GUI.labels) output.WriteLine("  gui \"" + label + "\"");
        }
    }
}
