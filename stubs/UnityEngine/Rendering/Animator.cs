// Stand-in for UnityEngine's Animator, StateMachineBehaviour and the legacy Animation component (the
// Unity engine is not here): no state machine runs; parameters and triggers are stored and readable, a
// trigger takes the animator to the state of its name (running its behaviours' OnStateEnter), and
// Animation remembers the clip last asked for and the speeds set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        // For the host: the behaviours on the states of the animator's controller (an asset in Unity).
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        // For the host: the state last entered, and the float parameters set, by name.
        public string state { get; private set; }
        public IEnumerable<KeyValuePair<string, float>> floatsSet { get { return floats.Select(f => new KeyValuePair<string, float>(names[f.Key], f.Value)); } }

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) { h ^= c; h *= 16777619; }
                names[(int)h] = name;
                return (int)h;
            }
        }

        // A trigger is a bool that stays set until ResetTrigger (nothing here consumes it); an active
        // animator goes to the state of the trigger's name.
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id)
        {
            bools[id] = true;
            if (!isActiveAndEnabled) return;
            state = names[id];
            foreach (StateMachineBehaviour b in behaviours) b.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { bools[id] = false; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return bools.TryGetValue(id, out bool v) && v; }
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { floats[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { return floats.TryGetValue(id, out float v) ? v : 0f; }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public enum WrapMode { Default = 0, Loop = 2 }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, float> speeds = new Dictionary<string, float>();
        public WrapMode wrapMode;

        // For the host and tests: the clip last asked for by CrossFade.
        public string clipAsked { get; private set; }
        public bool isPlaying { get { return clipAsked != null && isActiveAndEnabled; } }

        public void CrossFade(string animation) { clipAsked = animation; }

        public AnimationState this[string name] { get { return name == null ? null : new AnimationState(this, name); } }

        // For the host: the clips whose speed was set.
        public IEnumerable<string> clipsWithSpeed { get { return speeds.Keys; } }

        internal float Speed(string name) { return speeds.TryGetValue(name, out float s) ? s : 1f; }
        internal void SetSpeed(string name, float value) { speeds[name] = value; }
    }

    public sealed class AnimationState
    {
        readonly Animation owner;
        readonly string clip;
        internal AnimationState(Animation owner, string clip) { this.owner = owner; this.clip = clip; }
        public string name { get { return clip; } }
        public float speed { get { return owner.Speed(clip); } set { owner.SetSpeed(clip, value); } }
    }
}
