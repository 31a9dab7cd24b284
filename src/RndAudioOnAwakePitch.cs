using UnityEngine;

/// <summary>
/// Plays a random clip at a random pitch when the object wakes.
/// </summary>
public class RndAudioOnAwakePitch : MonoBehaviour
{
    [SerializeField]
    protected AudioSource source;
    
    [SerializeField]
    protected AudioClip[] clips;

    /// <summary>
    /// Pitch we randomly picked.
    /// </summary>
    public float myPitch = 999f;
    
    /// <summary>
    /// Minimum random pitch.
    /// </summary>
    public float pitchMin = 0.8f;
    
    /// <summary>
    /// Maximum random pitch.
    /// </summary>
    public float pitchMax = 1.2f;
    
    /// <summary>
    /// Start Me.
    /// </summary>
    private void Start()
    {
        // Start runs after Awake, so myPitch is kept at the pitch the sound is playing at.
        myPitch = source.pitch;
    }
    
    /// <summary>
    /// When we wake up, we play our sound.
    /// </summary>
	private void Awake ()
	{
	    // Random pitch is good for "unique" effects.
        myPitch = Random.Range(pitchMin, pitchMax);
        // The source and clips must be assigned before Awake. The clip index needs at least one
        // clip.
        source.pitch = myPitch;
	    source.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
	    source.Play();
	}
}
