/*
 * Closes the rank promotion popup. A click, or a Command press from the active InControl device,
 * starts a coroutine that finds the PlayerRankPromotion object, plays its close animation, waits
 * 0.75 seconds and then closes it. buttonHasBeenPressed lets each instance start that sequence
 * only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using InControl;

public class ButtonClosePromotionPopup : MonoBehaviour {
	
	private bool buttonHasBeenPressed = false;
	private static float s_LastMenuButtonPressTime;
	public float menuButtonPressThreshold = 10;
	
	void Awake(){
		//Init button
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
	
	
	void OnClick(){
		if(!buttonHasBeenPressed){
			buttonHasBeenPressed = true;
			StartCoroutine(closePopupAfterSomeTime());
		}
	}
	
	
	IEnumerator closePopupAfterSomeTime() {
		GameObject otherScript = GameObject.Find("PlayerRankPromotion");
		otherScript.GetComponent<PlayerCheckForLevelUp>().TriggerCloseAnim();
		yield return new WaitForSeconds(0.75f);
			
		otherScript.GetComponent<PlayerCheckForLevelUp>().ClosePopup();
		StopCoroutine(closePopupAfterSomeTime());
	}
	
	
	void OnMenuButtonPressed(){
		// filter out key down repeats.
		float timeSince = Time.time - s_LastMenuButtonPressTime;
		// The last press time is static and shared by every instance. Presses within
		// menuButtonPressThreshold seconds (10 by default) are ignored, and because the time
		// starts at 0, so are presses in the first 10 seconds of play.
		if (timeSince < menuButtonPressThreshold)
		{
			return;
		}
		s_LastMenuButtonPressTime = Time.time;
		
		OnClick();
	}
	
	
}
