// Stand-in for UnityEngine.Object (the Unity engine is not here): names, destruction with Unity's
// "destroyed objects compare equal to null", Instantiate (whole-hierarchy clone) and the Find calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }
        public HideFlags hideFlags;
        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Host.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            // Only a root object is kept across loads; a child is not kept, and says so.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null && go.transform.parent == null) go.keepOnLoad = true;
            else if (go != null) Debug.LogWarning(go.name + " is not a root object, so it is not kept across loads.");
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Only two of Unity's HideFlags values exist here; Unity also has flags such as
    /// HideInInspector, DontSave and HideAndDontSave.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1 }
}
