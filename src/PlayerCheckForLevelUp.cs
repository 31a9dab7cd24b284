using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class PlayerCheckForLevelUp : MonoBehaviour {

	private int currentPlayerSelected;
	private int playerCurrentRankNumber;
	private int playerXP;
	public GameObject PopupGameObject;
	public Animator PopupAnimator;
	public Image PlayerPortraitSpriteUI;
	public Image PlayerRankSpriteUI;
	public Text PlayerRankTextUI;
	public Text PlayerSkillPointTextUI;

	private GameObject PlayerDataGameObject;
	private GameObject PlayerScreenGameObject;
	private int highestLevelToPromote;
	private int NumLevelsToIncreasePlayer;

	public int skillPointsAwardedPerLevel;

	/// <summary>
	/// Order matters: GetPlayerData loads the stored rank, and CheckNumberOfLevelsToIncrease finds
	/// the rank the XP has earned. Their difference is the number of ranks to add, and zero or less
	/// means no promotion.
	/// </summary>
	private void Start () {
		//grab player selected
		currentPlayerSelected = PlayerPrefs.GetInt ("playerSelected");
		//grab player data
		GetPlayerData ();
		//check if new rank is reached
		CheckNumberOfLevelsToIncrease ();
		//get num of ranks to increase by
		NumLevelsToIncreasePlayer = highestLevelToPromote - playerCurrentRankNumber;
		//check if we need to do f all or if we need to level up the player
		CheckIfPlayerHasLeveledUp ();
	}
	
	
	private void GetPlayerData () {
		playerCurrentRankNumber = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "Rank");
		//set current levels
		PlayerDataGameObject = GameObject.Find ("PlayerData");
		PlayerDataGameObject.GetComponent <PlayerData> ().SetCurrentPlayerStats (currentPlayerSelected);
		//set assets on UI
		Sprite PlayerPortrait = PlayerData.playerPortraitSprite;
		PlayerPortraitSpriteUI.GetComponent <Image> ().sprite = PlayerPortrait;
		Sprite PlayerRank = PlayerData.playerRankSprite;
		PlayerRankSpriteUI.GetComponent <Image> ().sprite = PlayerRank;
		PlayerRankTextUI.text = PlayerData.playerRankName;
		playerXP = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "XP");
		
	}

	/// <summary>
	/// Counts the XPLevels entries from index 1 up that the XP strictly exceeds, stopping at the
	/// first it does not. With {0, 100, 250, 500} and 300 XP the count is 2, and exactly 250 XP
	/// would give 1. It adds to highestLevelToPromote, which starts at 0 and is not reset here.
	/// </summary>
	public void CheckNumberOfLevelsToIncrease () {
		//get current player
		playerXP = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "XP");
		
		//get the array of xp levels needed
		PlayerDataGameObject = GameObject.Find ("PlayerData");
		//loop through each array until we get the highest level we should be
		for (int i = 1; i < PlayerDataGameObject.GetComponent <PlayerData> ().XPLevels.Length; i++) {
			//if current xp is above the XP needed for this level
			if (playerXP > PlayerDataGameObject.GetComponent <PlayerData> ().XPLevels [i]) {
				//add one to the total so we know how many levels to go up
				highestLevelToPromote++;
			} else {
				//if we dont level up anymore, we are good
				return;
			}
			
		}
	}
	
	
	/// <summary>
	/// GetPlayerData runs again only after the new rank is saved, because SetCurrentPlayerStats
	/// reads the rank from PlayerPrefs.
	/// </summary>
	private void CheckIfPlayerHasLeveledUp () {
		if (NumLevelsToIncreasePlayer > 0) {
			//show the popup
			PopupGameObject.SetActive (true);

			//trigger the open anim
			PopupAnimator.SetTrigger ("Enter");
			
			//increase the rank num
			int newPlayerRankNum = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "Rank");
			// This always equals highestLevelToPromote, so the rank never exceeds XPLevels.Length
			// - 1.
			newPlayerRankNum = newPlayerRankNum + NumLevelsToIncreasePlayer;
			//save in the player prefs
			PlayerPrefs.SetInt ("player" + currentPlayerSelected + "Rank", newPlayerRankNum);
			
			//give skill points
			int newPlayerSkillpointsEarned = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "SkillPointsEarned");
			// Two ranks gained at 3 points each add 6 to the earned total.
			newPlayerSkillpointsEarned = newPlayerSkillpointsEarned + (NumLevelsToIncreasePlayer * skillPointsAwardedPerLevel);
			//save in the playerprefs
			PlayerPrefs.SetInt ("player" + currentPlayerSelected + "SkillPointsEarned", newPlayerSkillpointsEarned);
			
			//update text for Skill Pointstext
			PlayerSkillPointTextUI.text = "You earned " + (NumLevelsToIncreasePlayer * skillPointsAwardedPerLevel) + " more Skill Points to pimp out your commando!";

			//save changes to playerprefs
			PlayerPrefs.Save ();
			
			
			//update levels in analytics
			var dict = new Dictionary<string, object>();
			dict.Add ("newplayerRankNum", newPlayerRankNum);
			dict.Add ("player", currentPlayerSelected);
			dict.Add ("playerSkillPoints", newPlayerSkillpointsEarned);

			// Event names carry the character and rank numbers, so each combination is a separate
			// event.
			Analytics.CustomEvent("playerRankUp", dict);
			//add to player character analytics
			Analytics.CustomEvent("player" + currentPlayerSelected + "RankedUp", new Dictionary<string, object>());
			//add event for aggregate level up in general
			Analytics.CustomEvent("playerRankUpTo" + newPlayerRankNum, new Dictionary<string, object>());
			//add event for aggregate level up for current player character
			Analytics.CustomEvent("player" + currentPlayerSelected + "RankUpTo" + newPlayerRankNum, new Dictionary<string, object>());
			
			//get the new data to show
			GetPlayerData ();
		} else {
			//close the popup
			ClosePopup ();
		}
		
	}
	
	public void TriggerCloseAnim () {
		//update the player screen, if we see it
		PlayerScreenGameObject = GameObject.Find ("PlayerScreen");
		// GameObject.Find returns null when no active PlayerScreen exists, and the refresh is
		// skipped then.
		if (PlayerScreenGameObject != null) {
			PlayerScreenGameObject.GetComponent <PlayerScreen> ().GetCurrentPlayerSaveData ();
		}
		
		//trigger the close anim
		PopupAnimator.SetTrigger ("Exit");
		
	}
	
	public void ClosePopup () {
		PopupGameObject.SetActive (false);
	}
}
