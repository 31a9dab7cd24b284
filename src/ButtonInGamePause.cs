/*
 * Pauses the game when this object's Button is clicked, when the active InControl device's Command
 * control is pressed, or when Escape is pressed. Clicks go straight to OnClick, Command presses
 * pass through OnMenuButtonPressed's cooldown first, and Escape skips the cooldown and uses only
 * the EscHasBeenPressed guard. Every path ends in PauseTheGame. That method stops time, shows the
 * pause menu and deactivates this object, so its Update stops running until something reactivates
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using InControl;

/// <summary>
/// Toolkit script for monitoring UI button events.
/// </summary>
public class ButtonInGamePause : MonoBehaviour
{
	[SerializeField] protected GameObject PauseMenu;
	[SerializeField] protected GameObject PauseMenuHomeButton;
	[SerializeField] protected GameObject PauseMenuResumeButton;
	[SerializeField] protected Animator PauseMenuAnimator;
	bool EscHasBeenPressed;
	public float menuButtonPressThreshold = 10f;
	/// <summary>
	/// Static, so every ButtonInGamePause shares one cooldown. It starts at 0, so with the default
	/// threshold a Command press at Time.time 4 gives elapsed 4 &lt; 10 and is ignored.
	/// </summary>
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
		if( Input.GetKeyDown( KeyCode.Escape) &&  EscHasBeenPressed == false){
			OnMenuButtonPressed();
			EscHasBeenPressed = true;
		}
		// This is recomputed every frame from timeScale and overrides the assignment above. As a
		// result, the next frame's Escape is blocked only while the game is paused.
		if(Time.timeScale == 0){
			EscHasBeenPressed = true;
		}
		else{
			EscHasBeenPressed = false;
		}
	}
	void OnClick(){
		PauseTheGame();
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
	void PauseTheGame(){
		Time.timeScale = 0;
		PauseMenuAnimator.SetTrigger("Enter");
		PauseMenuHomeButton.SetActive(true);
		PauseMenuResumeButton.SetActive(true);
		// set the resume button highlighted visually
		var currentEventSystem = GameObject.Find("EventSystem");
        // This needs an active object named exactly "EventSystem" that carries an EventSystem
        // component.
        currentEventSystem.GetComponent<EventSystem>().SetSelectedGameObject(PauseMenuResumeButton);
		// deactivate the pause button game object
		this.gameObject.SetActive(false);
	}
}
