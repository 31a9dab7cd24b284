/*
 * Decides whether the level is won or lost around the object this script sits on. OnCollisionEnter
 * checks the colliding object against the enabled win conditions and calls SetLevelAsWon.
 * SetLevelAsWon sets the shared LevelControl.touchToWinComplete flag and runs the optional
 * effects. Sidekicks that match no win condition count as rescued. Update watches each frame for a
 * lost named sidekick or too few sidekicks, and calls LevelControl.GameOver. Touches that win
 * nothing spawn a hint, throttled by a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelControlPlaceScriptOnTouchToWinObject : MonoBehaviour {

	//--------------------------------------------------------------------------------------------
	//TOUCH TO WIN SETTINGS -----------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	[Header("-------------------- WIN CONDITIONS", order=1)]
	[SerializeField] protected bool playerTouchesObjectToWin;
	/// <summary>
	/// The player branch is checked first, then this one. When this is enabled, every tagged
	/// sidekick touch wins, and such a touch never reaches the rescue-counting branch.
	/// </summary>
	[SerializeField] protected bool anySidekickTouchesObjectToWin;

	/// <summary>
	/// The specific-sidekick win branch is skipped when rescueSidekicksOnThisLevel is on, so in
	/// rescue mode the named sidekick is counted like any other.
	/// </summary>
	[SerializeField] protected bool specificSidekickTouchesObjectToWin;
	/// <summary>
	/// Compared with GameObject.name in OnCollisionEnter and passed to GameObject.Find in Update.
	/// GameObject.Find only finds active objects, so a deactivated sidekick counts as lost.
	/// </summary>
	[SerializeField] protected string specificSidekickGameObjectName;


	//--------------------------------------------------------------------------------------------
	//SPAWN SFX ON COMPLETE -----------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	[Header("-------------------- SPAWN SFX ON COMPLETE?", order=1)]
	[SerializeField] protected GameObject sfxPrefab;

	//--------------------------------------------------------------------------------------------
	//HIDE SIDEKICKS ON COMPLETE -----------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	[Header("-------------------- DON'T HIDE SIDEKICKS ON COMPELETE", order=1)]
	[SerializeField] protected bool dontHideSidekickOnLevelComplete;

	//--------------------------------------------------------------------------------------------
	//RESCUE MULTIPLE SIDEKICKS ON ONE LEVEL------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	[Header("-------------------- SIDEKICKS TO RESCUE", order=1)]
	[SerializeField] protected bool rescueSidekicksOnThisLevel;
	/// <summary>
	/// Decremented on each rescue, and the level is won when it reaches exactly 0. Update also
	/// compares it with the sidekicks still present. Example: 3 required, 3 present; one dies, 2
	/// &lt; 3, game over. A rescue removes one from each side, so 2 required with 2 present stays
	/// safe.
	/// </summary>
	[SerializeField] protected int minimumSidekicksToRescue;
	/// <summary>
	/// Refreshed each frame in rescue mode from FindGameObjectsWithTag, which counts active objects
	/// only.
	/// </summary>
	private int currentNumberOfSidekicks;

	//--------------------------------------------------------------------------------------------
	//DESTROY OBJECT ON TOUCH TO WIN SETTINGS -----------------------------------------------------
	//--------------------------------------------------------------------------------------------
	[Header("-------------------- DESTROY THIS GAME OBJECT ON TOUCH?", order=1)]
	[SerializeField] protected bool destroyGameObjectOnTouch;


	//--------------------------------------------------------------------------------------------
	//CUSTOM GAME OVER MESSAGE --------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	[Header("-------------------- CUSTOM GAME OVER MESSAGE", order=1)]
	[SerializeField] protected bool wantCustomGameOverMessage;
	[SerializeField] protected string customGameOverMessage;
	private GameObject searchForSpecificSidekickInGame;
	/// <summary>
	/// Set just before Update calls GameOver, so both loss checks stop and Update reports a loss at
	/// most once.
	/// </summary>
	private bool stopDoingThis;


	//--------------------------------------------------------------------------------------------
	//LEVEL COMPLETE ANIMATION --------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	[Header("-------------------- LEVEL COMPLETE MESSAGE", order=1)]
	[SerializeField] protected bool playAnimationOnLevelComplete;
	/// <summary>
	/// Needs a trigger parameter named "IsLevelComplete" when playAnimationOnLevelComplete is set.
	/// </summary>
	[SerializeField] protected Animator levelCompleteAnimator;
	/// <summary>
	/// Only counted and printed.
	/// </summary>
	private int numSidekicksRescued;
	/// <summary>
	/// Keeps the trigger and the hiding of the player to the first win.
	/// </summary>
	private bool levelCompleteAnimationHasStarted;

	//--------------------------------------------------------------------------------------------
	//SHOW MESSAGE SETTINGS -----------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	[Header("-------------------- HINT MESSAGE", order=1)]
	[SerializeField] protected bool showMessageIfNotComplete;
	/// <summary>
	/// Instantiated at this object's position for each hint that is shown.
	/// </summary>
	[SerializeField] protected GameObject showMessagePrefab;
	/// <summary>
	/// Replaces the sprite on any child SpriteRenderer named "Image".
	/// </summary>
	[SerializeField] protected Sprite helpMessageSprite;
	/// <summary>
	/// Assigned in Awake, so with several copies in a scene it refers to whichever one woke last.
	/// </summary>
	public static LevelControlPlaceScriptOnTouchToWinObject instance;

	/// <summary>
	/// Minimum gap in seconds between hints; canMessageBeShown is cleared and restored by
	/// messageManager.
	/// </summary>
	float timeBetweenMessages = 2.0f;
	bool canMessageBeShown = true;

	//=========================================================================
	//=========================================================================





	//--------------------------------------------------------------------------------------------
	//AWAKE ---------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	void Awake () {
		instance = this;
	}



	/// <summary>
	/// Callers check touchToWinComplete first. Setting it here blocks later win branches and both
	/// loss checks in Update. Destroy(gameObject) is deferred to the end of the frame, so the steps
	/// after it still run.
	/// </summary>
	void SetLevelAsWon(){
		//Set my flag that I completed the level
		if (LevelControl.touchToWinComplete == false) {

			LevelControl.touchToWinComplete = true;

		}

		//Play SFX FX
		if(sfxPrefab != null){
			GameObject tempSFX = Instantiate(sfxPrefab, transform.position, Quaternion.identity);
			// The SFX instance is removed after one second.
			Destroy(tempSFX.gameObject, 1);
		}

		//Play animation
		if (playAnimationOnLevelComplete == true) {
			if (levelCompleteAnimationHasStarted == false) {
				levelCompleteAnimator.SetTrigger ("IsLevelComplete");
				levelCompleteAnimationHasStarted = true;

				GameObject player = GameObject.FindGameObjectWithTag ("Player");
				// The first active object tagged Player is deactivated when the animation starts.
				player.SetActive (false);
			}
		}


		//Destroy this game object
		if(destroyGameObjectOnTouch == true){
			Destroy(gameObject);
		}

		//Hide the sidekick
		if (dontHideSidekickOnLevelComplete == false) {
			// Hiding every sidekick makes GameObject.Find miss the named one, but Update's loss
			// checks also require touchToWinComplete to be false, so this causes no game over.
			GameObject[] allSidekicks = GameObject.FindGameObjectsWithTag ("Sidekick");
			foreach (var sk in allSidekicks) {
				sk.gameObject.GetComponent<Sidekick> ().gameObject.SetActive (false);
			}
		}

	}//SetLevelAsWon()



	//--------------------------------------------------------------------------------------------
	//UPDATE() ------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	void Update () {
		if (specificSidekickTouchesObjectToWin && stopDoingThis == false) {
			//Please find the sidekick in the game...
			searchForSpecificSidekickInGame = GameObject.Find (specificSidekickGameObjectName);

			//If the sidekick doesn't exist (because it was hidden at the end of the game) then it's GAME OVER!!!!!
			if (searchForSpecificSidekickInGame == null && LevelControl.touchToWinComplete == false) {
				// Set before GameOver so this check doesn't repeat next frame.
				stopDoingThis = true;
				// The custom text is copied only when the option is on and the string isn't null.
				if(customGameOverMessage != null && wantCustomGameOverMessage == true){
					LevelControl.gameOverTextMessage = customGameOverMessage;
				}

				LevelControl.GameOver ();
			}

		}


		if (rescueSidekicksOnThisLevel && stopDoingThis == false) {
			currentNumberOfSidekicks = GameObject.FindGameObjectsWithTag ("Sidekick").Length;

			// Uses strict greater-than, so having exactly the minimum number left is still
			// allowed.
			if ( minimumSidekicksToRescue > currentNumberOfSidekicks && LevelControl.touchToWinComplete == false) {
				stopDoingThis = true;
				if(customGameOverMessage != null && wantCustomGameOverMessage == true){
					LevelControl.gameOverTextMessage = customGameOverMessage;
				}

				LevelControl.GameOver ();
			}
		}

	}//UPDATE


	/// <summary>
	/// Public entry with the same message handling as Update. It neither sets stopDoingThis nor
	/// checks touchToWinComplete.
	/// </summary>
	public void CallGameOverFromSidekick(){
		if(customGameOverMessage != null && wantCustomGameOverMessage == true){
			LevelControl.gameOverTextMessage = customGameOverMessage;
		}
			
		LevelControl.GameOver ();
	}

	//--------------------------------------------------------------------------------------------
	//COLLISION ENTER -----------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	void OnCollisionEnter (Collision collisionInfo){

		// Branches are tried in order and only the first match acts: player, any sidekick, named
		// sidekick, rescued sidekick, otherwise a hint.
		if (collisionInfo.gameObject.CompareTag ("Player") && playerTouchesObjectToWin == true && LevelControl.touchToWinComplete == false) {
			print ("PLAYER - HAS TOUCHED THE GAME OBJECT TO WIN THE LEVEL!");
			SetLevelAsWon ();
		}
		else if (collisionInfo.gameObject.CompareTag ("Sidekick") && anySidekickTouchesObjectToWin && LevelControl.touchToWinComplete == false) {
			print ("ANY SIDEKICK HAS TOUCHED THE GAME OBJECT TO WIN THE LEVEL!");
			SetLevelAsWon ();
		}
		else if (collisionInfo.gameObject.name == specificSidekickGameObjectName && specificSidekickTouchesObjectToWin && rescueSidekicksOnThisLevel == false && LevelControl.touchToWinComplete == false) {
			print ("SPECIFIC SIDEKICK HAS TOUCHED THE GAME OBJECT TO WIN THE LEVEL!");
			SetLevelAsWon ();
		}
		else if (collisionInfo.gameObject.CompareTag ("Sidekick") && LevelControl.touchToWinComplete == false) {
			//The sidekick has made it to the exit

			collisionInfo.gameObject.GetComponent<CapsuleCollider>().radius = 0.01f;

			// Shrinks the capsule collider and every sphere collider on the sidekick to radius
			// 0.01. A CapsuleCollider must be present.
			SphereCollider[] theSphereColliders = collisionInfo.gameObject.GetComponents <SphereCollider>();
			foreach (var sc in theSphereColliders) {
				sc.radius = 0.01f;
			}

			collisionInfo.gameObject.GetComponent<Sidekick> ().sidekickHasMadeItToTheExit = true;
			// Deactivation removes the sidekick from Update's tag count, matching the decrement
			// below.
			collisionInfo.gameObject.GetComponent<Sidekick> ().gameObject.SetActive (false);

			numSidekicksRescued = numSidekicksRescued + 1;
			print ("Rescued so far = " + numSidekicksRescued);

			// Runs even when rescue mode is off. Example: 2 required; the first rescue gives 1,
			// the second gives 0 and wins. Later rescues go negative and don't match 0.
			minimumSidekicksToRescue = minimumSidekicksToRescue - 1;
			print ("Number left to rescue = " + minimumSidekicksToRescue);

			if(rescueSidekicksOnThisLevel == true && minimumSidekicksToRescue == 0){
				print ("All Hostages Rescued");
				SetLevelAsWon ();
			}

			// Removes the MiniMapMarker component from the rescued sidekick.
			Destroy(collisionInfo.gameObject.GetComponent<MiniMapMarker>());

		}
		else{
			// Reached by any touch that wins nothing, including the player when player wins are
			// disabled.
			ShowMessage ();
		}


	}//COLLISION ENTER



	void OnCollisionStay (Collision collisionInfo){

	}//COLLISION STAY


	void OnCollisionExit (Collision collisionInfo){

	}//COLLISION EXIT





	//--------------------------------------------------------------------------------------------
	//SHOW MESSAGE --------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------------------
	void ShowMessage(){
		if (showMessageIfNotComplete == true && canMessageBeShown == true) {
			// Started before spawning, so the flag is cleared at once and touches within the next
			// 2 seconds show nothing.
			StartCoroutine(messageManager());

			GameObject tempMessageHint = Instantiate(showMessagePrefab, transform.position, Quaternion.identity);

			if(helpMessageSprite != null){
				SpriteRenderer[] allSpriteRenderers = tempMessageHint.GetComponentsInChildren<SpriteRenderer>();
				foreach(var sr in allSpriteRenderers){
					if(sr.name == "Image"){
						sr.sprite = helpMessageSprite;
					}
				}

			}


			// Each hint lasts 1 second, shorter than the 2-second gap, so hints never overlap.
			Destroy(tempMessageHint.gameObject, 1);
		}
	}


	/// <summary>
	/// Clears canMessageBeShown, waits timeBetweenMessages seconds, then sets it again.
	/// </summary>
	IEnumerator messageManager()
	{
		canMessageBeShown = false;

		yield return new WaitForSeconds (timeBetweenMessages);

		canMessageBeShown = true;

	}




	//=============================================================================
	//=============================================================================





}//CLASS
