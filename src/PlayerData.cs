using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PlayerList {
	public string playerNames;
	[TextArea (1,10)]
	public string playerDescription;
	public Sprite playerPortraitSprites;

	public int StartValueSkill1;
	public int StartValueSkill2;
	public int StartValueSkill3;
	public int StartValueSkill4;
	public int StartValueSkill5;
	public int SkillPointsToStartWith;
	
	/// <summary>
	/// The character unlocks once the PlayerPrefs key "level" + this number holds a value above 0.
	/// With the default that key is "level100".
	/// </summary>
	public int UnlockOnLevel = 100;

}

public class PlayerData : MonoBehaviour {

	public static PlayerData Instance;
	public PlayerList[] playerList;
	public string[] playerRankNames;
	public Sprite[] playerRankSprites;
	public int[] XPLevels;

	/// <summary>
	/// These statics hold the character last passed to SetCurrentPlayerStats and are shared by
	/// every screen that reads them.
	/// </summary>
	public static string playerNameString;
	public static string playerDescriptionString;
	public static Sprite playerPortraitSprite;
	public static string playerRankName;
	public static Sprite playerRankSprite;
	public static int playerNextXPLevel;
	public static int playerCurrentXPLevel;


	private int playerCurrentRankNumber;
	private int playerXP;
	private int highestLevelToPromote;

	private int playerSkillPointsEarned;
	private int playerSkillPointsUsed;

	//create static version of PlayerSkillPointsAvailable so we can grab it in the next level
	public static int PlayerSkillPointsAvailable;
	//create public copy of playerCurrentRankNumber so we can update the playerScreen
	[HideInInspector]
	public int playerCurrentRankNumberStatic;

	/// <summary>
	/// Unlocking runs in Awake, so newPlayerAvailable is set before Start runs on objects loaded
	/// with the scene. A later PlayerData replaces Instance.
	/// </summary>
	private void Awake () {
		Instance = this;
		//check for locked player characters
		CheckIfPlayersNeedToBeUnlocked ();
	}
	
	//get the current playerPrefs stats
	public void SetCurrentPlayerStats (int currentPlayerNumber) {
		//get the player data
		playerNameString = playerList [currentPlayerNumber].playerNames;
		// currentPlayerNumber must index playerList. The stored rank must index playerRankNames,
		// playerRankSprites and XPLevels. At the last XPLevels entry the next target equals the
		// current one, so progress reads full.
		playerDescriptionString = playerList [currentPlayerNumber].playerDescription;
		playerPortraitSprite = playerList [currentPlayerNumber].playerPortraitSprites;
		//get the player rank number
		playerCurrentRankNumber = PlayerPrefs.GetInt ("player" + currentPlayerNumber + "Rank");
		//get the player rank
		playerRankName = playerRankNames [playerCurrentRankNumber];
		//get the player rank sprite
		playerRankSprite = playerRankSprites [playerCurrentRankNumber];

		//get the current and next XP levels
		playerCurrentXPLevel = XPLevels [playerCurrentRankNumber];
		//check if we're max level
		if ((playerCurrentRankNumber + 1) == XPLevels.Length) {
			//we are, so we set it to same as current level so we get 100%
			playerNextXPLevel = XPLevels[(playerCurrentRankNumber)];
		} else {
			//we're not, so just get the next level as a target
			playerNextXPLevel = XPLevels[(playerCurrentRankNumber + 1)];
		}

		//get skill data
		playerSkillPointsEarned = PlayerPrefs.GetInt ("player" + currentPlayerNumber + "SkillPointsEarned");
		playerSkillPointsUsed = PlayerPrefs.GetInt ("player" + currentPlayerNumber + "SkillPointsUsed");
		//get the skill points available
		PlayerData.PlayerSkillPointsAvailable = playerSkillPointsEarned - playerSkillPointsUsed;

		// This is an instance field, read through Instance by PlayerRankTree. It stays 0 until
		// this method runs.
		playerCurrentRankNumberStatic = playerCurrentRankNumber;

	}
	
	
	/// <summary>
	/// check if player has its skills initialized
	/// if they havent been initialized, we initialize them!
	/// how many skills they start with...
	/// </summary>
	public void CheckPlayerInitialSkillValues () {
		//check each player
		for (int i = 0; i < playerList.Length; i++) {
			//if player is unlocked and hasnt been initialized, set values!
			//check if player is unlocked
			int playerUnlocked = PlayerPrefs.GetInt ("player" + i + "Unlocked");
			//check if player has been initialized
			int playerInitalized = PlayerPrefs.GetInt ("player" + i + "SkillsInitialized");
			//if player is unlocked and hasnt been initialized, we make it so
			if (playerUnlocked > 0 && playerInitalized == 0) {
				//get current values
				int currentSkill1 = PlayerPrefs.GetInt ("player" + i + "Skill1");
				int currentSkill2 = PlayerPrefs.GetInt ("player" + i + "Skill2");
				int currentSkill3 = PlayerPrefs.GetInt ("player" + i + "Skill3");
				int currentSkill4 = PlayerPrefs.GetInt ("player" + i + "Skill4");
				int currentSkill5 = PlayerPrefs.GetInt ("player" + i + "Skill5");
				//get skill points
				int currentSkillPoints = PlayerPrefs.GetInt ("player" + i + "SkillPointsEarned");
				
				//update values by adding list values to whatever is in playerprefs
				currentSkill1 = currentSkill1 + playerList [i].StartValueSkill1;
				// Start values are added to what is stored instead of written over it, so existing
				// skill levels are kept.
				currentSkill2 = currentSkill2 + playerList [i].StartValueSkill2;
				currentSkill3 = currentSkill3 + playerList [i].StartValueSkill3;
				currentSkill4 = currentSkill4 + playerList [i].StartValueSkill4;
				currentSkill5 = currentSkill5 + playerList [i].StartValueSkill5;
				currentSkillPoints = currentSkillPoints + playerList [i].SkillPointsToStartWith;
				
				
				//update playerprefs...
				PlayerPrefs.SetInt ("player" + i + "Skill1", currentSkill1);
				PlayerPrefs.SetInt ("player" + i + "Skill2", currentSkill2);
				PlayerPrefs.SetInt ("player" + i + "Skill3", currentSkill3);
				PlayerPrefs.SetInt ("player" + i + "Skill4", currentSkill4);
				PlayerPrefs.SetInt ("player" + i + "Skill5", currentSkill5);
				//update skill points
				PlayerPrefs.SetInt ("player" + i + "SkillPointsEarned", currentSkillPoints);
				//mark player as initialized!
				PlayerPrefs.SetInt ("player" + i + "SkillsInitialized", 1);
				//save...
				PlayerPrefs.Save ();
				
				// Only unlocked characters reach this point. The SkillsInitialized flag set above
				// stops later calls from adding the start values again.
				Debug.Log ("=========> Player " + i + " skills have been initialized!");
			}
		}
	}
	
	/// <summary>
	/// check if player characters need to be unlocked
	/// </summary>
	public void CheckIfPlayersNeedToBeUnlocked () {
		//loop through each playerlist
		for (int i = 0; i < playerList.Length; i++) {
			//get player locked status
			int playerUnlocked = PlayerPrefs.GetInt ("player" + i + "Unlocked");
			//if they are locked
			if (playerUnlocked == 0) {
				//check what level the player needs to be on
				int levelNeededToUnlockStuff = playerList [i].UnlockOnLevel;
				//get the current status of the player
				int levelCompleted = PlayerPrefs.GetInt ("level" + levelNeededToUnlockStuff);
				
				//check if its unlocked
				if (levelCompleted > 0) {
					// A missing key reads 0, so a character counts as locked until this is set.
					// newPlayerAvailable is one flag and does not say which character unlocked or
					// how many did.
					PlayerPrefs.SetInt ("player" + i + "Unlocked", 1);
					//set a flag that a player has been unlocked for the new player screen so we can highlight red new player!
					PlayerPrefs.SetInt ("newPlayerAvailable", 1);
					//save...
					PlayerPrefs.Save ();

					Debug.Log ("=========> Player " + i + " has been unlocked!");
				}
			}


		}
	}

}
