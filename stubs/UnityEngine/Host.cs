// Stand-in for the Unity player itself (the Unity engine is not here): it keeps the loaded scene's
// objects, runs the player loop one 1/60 s frame at a time (Awake, OnEnable, Start, FixedUpdate,
// Update, Invoke timers, coroutines, LateUpdate, OnGUI, destruction, scene loads) and loads the scenes
// that the start registers. Nothing here draws; frames don't wait on the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        internal class Timer
        {
            internal readonly MonoBehaviour owner; internal readonly string method; internal float at; internal readonly float rate;
            internal Timer(MonoBehaviour owner, string method, float at, float rate) { this.owner = owner; this.method = method; this.at = at; this.rate = rate; }
        }
        class SceneDef { internal int index; internal string name; internal Action build; }

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<SceneDef> scenes = new List<SceneDef>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static bool building;
        static SceneDef pendingLoad;
        static double fixedTime;
        internal static Scene activeScene;

        /// <summary>Exceptions thrown by scripts; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        public static void AddScene(string name, Action build) { scenes.Add(new SceneDef { index = scenes.Count, name = name, build = build }); }

        /// <summary>Forgets every object, timer, key and pref read so far; the scene list stays.</summary>
        public static void Reset()
        {
            foreach (GameObject go in all.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            all.Clear(); behaviours.Clear(); doomed.Clear(); coroutines.Clear(); invokes.Clear(); exceptions.Clear();
            pendingLoad = null; building = false; fixedTime = 0; activeScene = default(Scene);
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload(); Random.Reset(); Screen.Reset();
            ResetParts();
        }
        static partial void ResetParts();
        static partial void StepPhysics(float dt);
        static partial void BeginGUI();
        static partial void RenderCameras();

        /// <summary>Runs the build with Awake/OnEnable held back, then wakes every new scene object.</summary>
        public static void Build(Action build)
        {
            bool was = building;
            building = true;
            try { build(); } finally { building = was; }
            if (was) return;
            foreach (GameObject go in all.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy) Wake(c);
        }

        /// <summary>Marks an object built in code as a prefab (an asset): it is not in the scene and gets no messages.</summary>
        public static GameObject Prefab(GameObject go) { go.isPrefab = true; return go; }

        public static void LoadScene(string name) { Load(scenes.FirstOrDefault(s => s.name == name), name); }
        public static void LoadScene(int index) { Load(scenes.FirstOrDefault(s => s.index == index), "#" + index); }
        static void Load(SceneDef def, string asked)
        {
            if (def == null) { Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings"); return; }
            pendingLoad = def;
        }
        public static int SceneCount { get { return scenes.Count; } }

        /// <summary>Loads the scene now, as the player does with the first scene of the build.</summary>
        public static void Start(string name)
        {
            LoadScene(name ?? scenes[0].name);
            if (pendingLoad != null) LoadPending();
        }

        static void LoadPending()
        {
            SceneDef def = pendingLoad;
            pendingLoad = null;
            foreach (GameObject go in all.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed && !go.isPrefab) DestroyNow(go);
            all.RemoveAll(go => go.destroyed || !go.InScene);
            activeScene = new Scene(def.name, def.index);
            Console.WriteLine("scene: " + def.name);
            Build(def.build);
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / Time.frameLength);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.BeginFrame();
            RunStarts();
            fixedTime += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Dispatch("FixedUpdate");
                StepPhysics(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            Dispatch("Update");
            RunInvokes();
            RunCoroutines();
            Dispatch("LateUpdate");
            RenderCameras();
            BeginGUI();
            // OnGUI runs once per frame here, unlike Unity, which calls it at least twice a frame,
            // to lay out and to repaint, and again for each input event.
            Dispatch("OnGUI");
            RunDestroys();
            if (pendingLoad != null) LoadPending();
            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        internal static void Register(GameObject go) { all.Add(go); }
        internal static void Added(Component c) { if (c is MonoBehaviour m) behaviours.Add(m); }
        public static IEnumerable<GameObject> SceneObjects() { return all.Where(go => go.InScene).ToArray(); }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.enableCalled && !b.destroyed && c.gameObject.activeInHierarchy) Enable(b);
        }
        internal static void Enable(Behaviour b) { b.enableCalled = true; Send(b, "OnEnable"); }
        internal static void Disable(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Send(b, "OnDisable");
        }
        internal static void Activate(GameObject go)
        {
            if (building || !go.InScene) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is Behaviour b) Disable(b);
            foreach (Coroutine co in coroutines) if (co.owner.gameObject == go) co.done = true;
            foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }
        internal static bool Has(Component c, string name) { return Method(c.GetType(), name) != null; }

        /// <summary>Calls a script's message method by name, as Unity does; an exception is logged and the loop goes on.</summary>
        public static object Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e)
            {
                exceptions.Add(e.InnerException);
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + name + ")");
                Console.WriteLine(e.InnerException.StackTrace);
                return null;
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var ready = behaviours.Where(b => !b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled && b.gameObject.InScene).ToArray();
                if (ready.Length == 0) return;
                foreach (MonoBehaviour b in ready)
                {
                    if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            }
        }

        internal static void Dispatch(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled && Has(b, message)) Send(b, message);
        }

        static void RunInvokes()
        {
            foreach (Timer t in invokes.ToArray())
            {
                if (t.owner.destroyed) { invokes.Remove(t); continue; }
                if (Time.time < t.at || !invokes.Contains(t)) continue;
                if (t.rate < 0f) invokes.Remove(t); else t.at += Mathf.Max(t.rate, Time.frameLength);
                Send(t.owner, t.method);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray()) if (co.Ready()) co.Step();
            coroutines.RemoveAll(co => co.done);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        static void RunDestroys()
        {
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
        }

        /// <summary>
        /// A Transform passed here is ignored without a message (the branch below returns), unlike
        /// Unity, which logs an error that a Transform can't be destroyed.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && go.InScene) Deactivate(go);
                Kill(go);
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Transform) return;
            else if (obj is Component c)
            {
                if (c is Behaviour b) { Disable(b); if (b.awoken) Send(b, "OnDestroy"); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m) behaviours.Remove(m);
            }
            else obj.destroyed = true;
        }
        static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour m) behaviours.Remove(m);
            }
            go.destroyed = true;
            all.Remove(go);
        }
    }
}
