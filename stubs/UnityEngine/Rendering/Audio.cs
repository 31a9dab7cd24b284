// Stand-in for UnityEngine's AudioSource and AudioClip (the Unity engine is not here): they keep what
// is set and play nothing.
namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        bool played;
        public AudioClip clip;
        public float pitch = 1f;

        // True once Play was called with a clip (sounds here never end).
        public bool isPlaying { get { return played && clip != null && isActiveAndEnabled; } }
        public void Play() { played = true; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }
}
