/*
 * Plays one clip from clips through source at a random pitch between pitchMin and pitchMax as soon
 * as the object wakes.
 */
using UnityEngine;

public class RndAudioOnAwake : MonoBehaviour
{
    [SerializeField]
    protected AudioSource source;
    
    [SerializeField]
    protected AudioClip[] clips;

    [SerializeField]
    protected float pitchMin = 0.8f;
    
    [SerializeField]
    protected float pitchMax = 1.2f;

	void Awake ()
	{
	    source.pitch = Random.Range(pitchMin, pitchMax);
	    // With int bounds the top is excluded, so every index from 0 to Length - 1 can be picked.
	    source.clip = clips[UnityEngine.Random.Range(0, clips.Length)];
	    source.Play();
	}
}
