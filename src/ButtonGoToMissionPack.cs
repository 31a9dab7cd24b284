/*
 * Loads the mission scene on a click or a Command press, with presses debounced by a static
 * timestamp shared by all instances. A saved currentMissionPack above 0 picks the scene named by a
 * fixed prefix followed by that number; 0 or an unsaved value falls back to defaultSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using InControl;

public class ButtonGoToMissionPack : MonoBehaviour {
	
	private string missionPackSceneName;
	
	public string defaultSceneName;
	
	private static float s_LastMenuButtonPressTime;
	public float menuButtonPressThreshold = 10;
	
	void Awake() {
		Button button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);
	}
	
	void Update() {
		// Pressing "start"? button
		InputDevice inputDevice = InputManager.ActiveDevice;
		if (inputDevice.Command.WasPressed){
			OnMenuButtonPressed();
		}
	}
	
	void OnClick() {
	
		//fix for slow mo game over not restoring time
		if(Time.timeScale < 1) {
			Time.timeScale = 1;
		}
		
		int missionPackNumber = PlayerPrefs.GetInt("currentMissionPack");
		
		if( missionPackNumber > 0){
			missionPackSceneName = "Steam-EA-Mission-Pack" + missionPackNumber;
			SceneManager.LoadScene(missionPackSceneName);
		}else{
			SceneManager.LoadScene(defaultSceneName);
		}
	}
	
	void OnMenuButtonPressed(){
		// filter out key down repeats.
		float timeSince = Time.time - s_LastMenuButtonPressTime;
		if (timeSince < menuButtonPressThreshold)
		{
			return;
		}
		s_LastMenuButtonPressTime = Time.time;
		
		OnClick();
	}
	
}
