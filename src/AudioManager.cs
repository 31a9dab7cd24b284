/*
 * On Start, reads the saved music and sfx volumes from PlayerPrefs and pushes them into the
 * mixer's exposed parameters.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
	public AudioMixer masterMixer;
	private float savedMusicVolume;
	private float savedSfxVolume;

	void Start()
	{
		savedMusicVolume = PlayerPrefs.GetFloat("musicVolume");
		masterMixer.SetFloat("musicVol", savedMusicVolume);
		savedSfxVolume = PlayerPrefs.GetFloat("sfxVolume");
		masterMixer.SetFloat("sfxVol", savedSfxVolume);
	}
}
