// Part of the Unity engine stand-in (the Unity engine is not here): Instantiate's copy of a whole
// hierarchy. Serialized fields are copied as Unity copies them (public or [SerializeField]; arrays,
// lists and [Serializable] classes get their own copies); references to objects and components inside
// the cloned hierarchy are pointed at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // Any other Object is copied with MemberwiseClone, so its arrays, lists and class
                // fields stay shared with the original, unlike Unity, which gives the copy its own
                // serialized data.
                var copy = (Object)memberwise.Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyObjects(source, map, null);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            root.name = source.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            if (!Host.building && root.InScene && root.activeInHierarchy) Host.Activate(root);
            return map[original];
        }

        static GameObject CopyObjects(GameObject src, Dictionary<Object, Object> map, Transform parent)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag };
            var t = (Transform)Activator.CreateInstance(src.transform.GetType(), true);
            CopyFields(src.transform, t, map);
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            go.Attach(t);
            map[src] = go; map[src.transform] = t;
            t.parentT = parent;
            parent?.children.Add(t);
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in src.transform.children) CopyObjects(child.gameObject, map, t);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type type = from.GetType(); type != null && Array.IndexOf(engineBases, type) < 0 && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
                    if (!engine && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map, depth));
                }
        }

        static bool Serializable(Type t)
        {
            // Every struct counts as serializable here, unlike Unity, which copies a custom struct
            // field only when the struct is marked [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object clone) ? clone : o;
                case string _: return value;
                case Array a:
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth), i);
                    return copy;
            }
            Type t = value.GetType();
            if (t.IsValueType || depth > 8) return value;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(Remap(item, map, depth));
                return list;
            }
            // Dictionaries and hash sets carry the [Serializable] mark, so they pass Serializable
            // and are copied through their copy constructor here, unlike Unity, which doesn't
            // serialize them and leaves the clone with its own initial value.
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Dictionary<,>) || t.GetGenericTypeDefinition() == typeof(HashSet<>)))
                return Activator.CreateInstance(t, value);
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.IsSubclassOf(typeof(Delegate))) return value;
            object inner = Activator.CreateInstance(t, true);
            CopyFields(value, inner, map, depth + 1);
            return inner;
        }
    }
}
