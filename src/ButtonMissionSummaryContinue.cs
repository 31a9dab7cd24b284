/*
 * Continues from the mission summary when the Button is clicked or, after a shared 10-second
 * cooldown, when the device's Command control is pressed. It unpauses, then tells the LevelControl
 * object to load the next scene. Each instance does this at most once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using InControl;

/// <summary>
/// Toolkit script for monitoring UI button events.
/// </summary>
public class ButtonMissionSummaryContinue : MonoBehaviour
{
	bool buttonHasBeenPressed;
	public float menuButtonPressThreshold = 10f;
	private static float s_LastMenuButtonPressTime;

	void Awake(){
		Button thisButton = GetComponent<Button>();
		thisButton.onClick.AddListener(OnClick);
	}
	void Update(){
		var inputDevice = InputManager.ActiveDevice;
		if( inputDevice.Command.WasPressed ){
			OnMenuButtonPressed();
		}
	}
	void OnClick(){
		// This latch stops repeated clicks or Command presses from calling GoToScene again.
		if( buttonHasBeenPressed == false) {
			PauseGame.UnPause();
			GameObject levelControlLink = GameObject.Find("LevelControl");
			LevelControl levelControl = (LevelControl)levelControlLink.GetComponent(typeof(LevelControl));
			levelControl.GoToScene();
			buttonHasBeenPressed = true;
		}
	}
	void OnMenuButtonPressed(){
		var currentTime = Time.time;
		var elapsedTime = currentTime - s_LastMenuButtonPressTime;
		if( elapsedTime < menuButtonPressThreshold ){
			return;
		}
		s_LastMenuButtonPressTime = currentTime;
		OnClick();
	}
}
