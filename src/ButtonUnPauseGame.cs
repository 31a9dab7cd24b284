/*
 * Resumes the game on a Button click, a Command press past the cooldown, or Escape while paused.
 * UnPauseTheGame hides the pause menu buttons and reactivates PauseButton, which is the object
 * ButtonInGamePause deactivates when pausing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using InControl;

/// <summary>
/// Toolkit script for monitoring UI button events.
/// </summary>
public class ButtonUnPauseGame : MonoBehaviour
{
	[SerializeField] protected GameObject PauseButton;
	[SerializeField] protected GameObject PauseMenuHomeButton;
	[SerializeField] protected GameObject PauseMenuResumeButton;
	[SerializeField] protected Animator PauseMenuAnimator;
	bool EscHasBeenPressed;
	public float menuButtonPressThreshold = 10f;
	/// <summary>
	/// Static, so every ButtonUnPauseGame shares one last-press time.
	/// </summary>
	private static float s_LastMenuButtonPressTime;

	void Awake(){
		Button thisButton = GetComponent<Button>();
		thisButton.onClick.AddListener(OnClick);
		EscHasBeenPressed = false;
	}

	void Update(){
		var inputDevice = InputManager.ActiveDevice;
		if( inputDevice.Command.WasPressed ){
			OnMenuButtonPressed();
		}
		if( Input.GetKeyDown( KeyCode.Escape) &&  EscHasBeenPressed == false){
			UnPauseTheGame();
			EscHasBeenPressed = true;
		}
		// Recomputed each frame, so the guard is true while time runs and false while paused.
		// Escape therefore resumes only from a paused state.
		if(Time.timeScale > 0){
			EscHasBeenPressed = true;
		}
		else{
			EscHasBeenPressed = false;
		}
	}
	void OnClick(){
		UnPauseTheGame();
	}
	void OnMenuButtonPressed(){
		// unscaledTime keeps advancing while timeScale is 0, so the cooldown still elapses during
		// the pause.
		var currentTime = Time.unscaledTime;
		var elapsedTime = currentTime - s_LastMenuButtonPressTime;
		if( elapsedTime < menuButtonPressThreshold ){
			return;
		}
		s_LastMenuButtonPressTime = currentTime;
		OnClick();
	}
	/// <summary>
	/// This resumes: it restores timeScale to 1, plays the menu exit and shows
	/// the pause button again.
	/// </summary>
	void UnPauseTheGame(){
		Time.timeScale = 1;
		PauseMenuAnimator.SetTrigger("Exit");
		PauseMenuHomeButton.SetActive(false);
		PauseMenuResumeButton.SetActive(false);
		PauseButton.SetActive(true);
	}
}
