/*
 * Sets the music and sfx sliders to the volumes saved in PlayerPrefs when the object wakes; a key
 * never saved reads as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioOptionSliders : MonoBehaviour
{
	public Slider MusicSlider;
	private float savedMusicVolume;
	public Slider SoundFxSlider;
	private float savedSfxVolume;

	private void Awake()
	{
		savedMusicVolume = PlayerPrefs.GetFloat("musicVolume");
		MusicSlider.value = savedMusicVolume;
		savedSfxVolume = PlayerPrefs.GetFloat("sfxVolume");
		SoundFxSlider.value = savedSfxVolume;
	}
}
