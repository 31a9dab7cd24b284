/*
 * Fills a player summary panel when it starts. It reads the selected player index from
 * PlayerPrefs, has the scene's PlayerData object load that player's static fields, then copies the
 * name, portrait, rank sprite and rank name onto the UI. It also shows the skill-point marker when
 * earned minus used points is positive, and shows the new-player marker when the stored
 * newPlayerAvailable flag is positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCurrentPlayer : MonoBehaviour {

	private int currentPlayerSelected;
	public Text PlayerNameTextUI;
	public Image PlayerPortraitSpriteUI;
	public Image PlayerRankSpriteUI;
	public Text PlayerRankTextUI;
	public Text PlayerSkillPointTextUI;
	public GameObject PlayerSkillPointsAvailableGameObject;
	public GameObject NewPlayerAvailableGameObject;

	private GameObject PlayerDataGameObject;
	private int playerSkillPointsEarned;
	private int playerSkillPointsUsed;
	private int PlayerSkillPointsAvailable;
	// Use this for initialization
	void Start () {
		//grab player selected
		currentPlayerSelected = PlayerPrefs.GetInt ("playerSelected");
		GetPlayerData ();
		CheckForNewPlayerUnlocked ();
	}
	
	
	private void GetPlayerData () {
		//set current levels
		PlayerDataGameObject = GameObject.Find ("PlayerData");
		// This has to run before the static PlayerData fields below are read, or they hold
		// whichever player was loaded last.
		PlayerDataGameObject.GetComponent <PlayerData> ().SetCurrentPlayerStats (currentPlayerSelected);
		//set assets on UI
		PlayerNameTextUI.text = PlayerData.playerNameString;
		Sprite PlayerPortrait = PlayerData.playerPortraitSprite;
		PlayerPortraitSpriteUI.GetComponent <Image> ().sprite = PlayerPortrait;
		Sprite PlayerRank = PlayerData.playerRankSprite;
		PlayerRankSpriteUI.GetComponent <Image> ().sprite = PlayerRank;
		PlayerRankTextUI.text = PlayerData.playerRankName;
		playerSkillPointsEarned = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "SkillPointsEarned");
		playerSkillPointsUsed = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "SkillPointsUsed");
		// For example, 7 earned and 4 used gives 3 available, so CheckSkillPoints shows the
		// marker; zero or a negative difference hides it.
		PlayerSkillPointsAvailable = playerSkillPointsEarned - playerSkillPointsUsed;
		PlayerSkillPointTextUI.text = PlayerSkillPointsAvailable.ToString ();
		CheckSkillPoints ();
	}
	
	private void CheckSkillPoints () {
		//if they still have skill points left display red ! mark to signify they have points to use
		if (PlayerSkillPointsAvailable > 0) {
			PlayerSkillPointsAvailableGameObject.SetActive (true);
		} else {
			PlayerSkillPointsAvailableGameObject.SetActive (false);
		}
	}
	
	private void CheckForNewPlayerUnlocked () {
		//check for any new players that have been unlocked
		int playersAvailable = PlayerPrefs.GetInt ("newPlayerAvailable");
		if (playersAvailable > 0) {
			NewPlayerAvailableGameObject.SetActive (true);
		} else {
			NewPlayerAvailableGameObject.SetActive (false);
		}
	}
	
}
