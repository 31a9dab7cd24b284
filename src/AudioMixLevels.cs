/*
 * Sets the music and sfx mixer levels and stores each in PlayerPrefs, saving right away; Start
 * reapplies the stored values, which also writes them back.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioMixLevels : MonoBehaviour
{
    public AudioMixer masterMixer;
    private float savedMusicVolume;
    private float savedSfxVolume;


    /// <summary>
    /// The PlayerPrefs key differs from the mixer parameter name; both must match what AudioManager
    /// and AudioOptionSliders read.
    /// </summary>
    public  void SetSfxLvl (float sfxLvL) {
        masterMixer.SetFloat("sfxVol", sfxLvL);
        PlayerPrefs.SetFloat("sfxVolume", sfxLvL);
        PlayerPrefs.Save();

    }

    public void SetMusicLvl(float musicLvL)
    {
        masterMixer.SetFloat("musicVol", musicLvL);
        PlayerPrefs.SetFloat("musicVolume", musicLvL);
        PlayerPrefs.Save();
    }

    void Start()
    {

        savedMusicVolume = PlayerPrefs.GetFloat("musicVolume");
        SetMusicLvl(savedMusicVolume);

        savedSfxVolume = PlayerPrefs.GetFloat("sfxVolume");
        Debug.Log("sfxVolume = " + savedSfxVolume);
        SetSfxLvl(savedSfxVolume);
    }
}
