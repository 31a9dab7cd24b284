/*
 * At startup, forces fullscreen 1280 by 720, then loads the "KickAss-Levels" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LimitResolution : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Screen.SetResolution (1280, 720, true);

		SceneManager.LoadScene ("KickAss-Levels");
	}
}
