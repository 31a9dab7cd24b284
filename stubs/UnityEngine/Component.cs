// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (the Unity engine is not here):
// the component side of GameObject, enabled flags, coroutines and Invoke timers run by Host's loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started, enableCalled;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                if (value) Host.Enable(this); else Host.Disable(this);
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Host.coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Host.Send(this, methodName)); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine co in Host.coroutines) if (co.owner == this && co.Runs(routine)) co.done = true; }
        /// <summary>
        /// This stops any running coroutine of this script whose method matches the name, even one
        /// started with an IEnumerator, unlike Unity, where the string overload stops only
        /// coroutines that were started by name.
        /// </summary>
        public void StopCoroutine(string methodName) { foreach (Coroutine co in Host.coroutines) if (co.owner == this && co.method == methodName) co.done = true; }

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Timer(this, methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Timer(this, methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { Host.invokes.RemoveAll(t => t.owner == this); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(t => t.owner == this && t.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingOn;
        float resumeAt;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            method = routine?.GetType().Name.Split('>')[0].TrimStart('<');
            if (routine != null) stack.Push(routine); else done = true;
        }

        internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }

        internal bool Ready()
        {
            if (done) return false;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return false; }
            if (waitingOn is WaitForSeconds) return Time.time >= resumeAt;
            if (waitingOn is Coroutine c) return c.done;
            // Any other yielded value, null included, resumes on the next frame after Update,
            // unlike Unity, where WaitForFixedUpdate resumes after the next physics step and
            // WaitForEndOfFrame after rendering.
            return Time.frameCount > yieldFrame;
        }

        internal void Step()
        {
            while (stack.Count > 0 && !done)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitingOn = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }
}
