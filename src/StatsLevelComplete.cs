/*
 * Fills a level-complete stats screen. A single instance survives scene loads; each frame it looks
 * up the PlayerData object and, when found, refreshes the player panel from PlayerData statics and
 * PlayerPrefs and toggles the skill point indicator, while the level's kill, rescue and death
 * figures are recomputed from LevelControl statics every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsLevelComplete : MonoBehaviour {

	int currentPlayerSelected;
	
	public Image PlayerPortraitSpriteUI;
	public Text PlayerNameTextUI;
	public Text PlayerRankTextUI;
	public Image PlayerRankSpriteUI;
	public Image PlayerRankMeterSpriteUI;
	public Text PlayerXPTextUI;
	public Text PlayerSkillPointsAvailableTextUI;
	public GameObject PlayerSkillPointsAvailableGameObject;
	
	
	public Text EnemiesKilledTextUI;
	public Text PlayerEnemyKillTextUI;
	public Text PlayerEnemyKillPercentageTextUI;
	public Text SidekickEnemyKillTextUI;
	public Text SidekickEnemyKillPercentageTextUI;
	public Text SidekickRescuedUI;
	public Text SidekickKilledUI;
	public Text SidekickSurvivalPercentageUI;
	
	
	
	int playerXP;
	int playerSkillPointsEarned;
	int playerSkillPointsUsed;
	int PlayerSkillPointsAvailable;
	
	GameObject PlayerDataGameObject;
	
	

	/// <summary>
	/// Holds the first instance; later copies destroy their own GameObject in Awake.
	/// </summary>
	public static StatsLevelComplete instance = null;
	
	  void Awake(){
		  if(instance == null){
			  instance = this;
		  }
		  else if( instance != this){
			  // Destroy takes effect later, so the rest of Awake still runs on the copy.
			  Destroy(gameObject);
		  }
		  DontDestroyOnLoad(gameObject);
		  
		  
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
		GetPlayerData();
	  }
	
	
	void Update(){
		
		// Looked up again every frame; when none is found, the panel and the skill point indicator
		// keep their last values.
		PlayerDataGameObject = GameObject.Find("PlayerData");
		if(PlayerDataGameObject != null){
			GetPlayerData();
		}
		GetLevelStats();
		if(PlayerDataGameObject != null){
			CheckSkillPoints();
		}
	}
	
	void GetPlayerData(){
		PlayerDataGameObject = GameObject.Find("PlayerData");
		if(PlayerDataGameObject != null){
			PlayerDataGameObject.GetComponent<PlayerData>().SetCurrentPlayerStats(currentPlayerSelected);
			
			PlayerNameTextUI.text = PlayerData.playerNameString;
			
			Sprite playerPortraitSprite = PlayerData.playerPortraitSprite;
			(PlayerPortraitSpriteUI.GetComponent<Image>() ).sprite = playerPortraitSprite;
			
			Sprite playerRankSprite = PlayerData.playerRankSprite;
			(PlayerRankSpriteUI.GetComponent<Image>() ).sprite = playerRankSprite;
			
			PlayerRankTextUI.text = PlayerData.playerRankName;
				
			
			playerXP = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "XP");
			PlayerXPTextUI.text = "XP:  " + playerXP + " / " + PlayerData.playerNextXPLevel;
			// Fraction of the way from the current rank's XP to the next: with levels 100 and 300
			// and 200 XP, (200 - 100) / 200 = 0.5, which scales the meter to half width.
			float xpProgress = (playerXP - PlayerData.playerCurrentXPLevel)/((float)PlayerData.playerNextXPLevel - (float)PlayerData.playerCurrentXPLevel);
			// Clamped so XP outside the two levels shows an empty or full meter.
			if(xpProgress < 0){
				xpProgress = 0;
			}
			else if( xpProgress > 1){
				xpProgress = 1;
			}
			PlayerRankMeterSpriteUI.rectTransform.localScale = new Vector2(xpProgress,1);
			playerSkillPointsEarned = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "SkillPointsEarned");
			playerSkillPointsUsed = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "SkillPointsUsed");
			// For example 5 earned and 3 used leaves 2, which CheckSkillPoints uses to show the
			// indicator.
			PlayerSkillPointsAvailable = playerSkillPointsEarned - playerSkillPointsUsed;
			PlayerSkillPointsAvailableTextUI.text = PlayerSkillPointsAvailable.ToString();
		}
	}

	void CheckSkillPoints(){
		// Uses the value from the last GetPlayerData call that found PlayerData.
		if(PlayerSkillPointsAvailable > 0){
			PlayerSkillPointsAvailableGameObject.SetActive(true);
		}
		else{
			PlayerSkillPointsAvailableGameObject.SetActive(false);
		}
	}
	
	
	void GetLevelStats(){
		int enemiesKilledThisLevel = LevelControl.killsOnThisLevel;
		int sidekicksRescuedThisLevel = LevelControl.rescuesOnThisLevel;
		// Player kills are the sum of five weapon categories; sidekick deaths below add up eight
		// causes.
		int playerKilledEnemies = LevelControl.playerBulletsThatKilledOnThisLevel + LevelControl.playerRocketsThatKilledOnThisLevel + LevelControl.playerFlamesThatKilledOnThisLevel + LevelControl.playerGrenadesThatKilledOnThisLevel + LevelControl.playerKnifeStabsThatKilledOnThisLevel;
		int sidekicksDead = LevelControl.sidekickBulletDeaths + LevelControl.sidekickRocketDeaths + LevelControl.sidekickFlameDeaths + LevelControl.sidekickGrenadeDeaths + LevelControl.sidekickKnifeStabDeaths + LevelControl.sidekickMineDeaths + LevelControl.sidekickExplosionDeaths + LevelControl.sidekickTouchedByEnemyDeaths;
		
		float sidekickSurvivalPercentage = 0;
		if( sidekicksRescuedThisLevel > 0 ){
			// The int cast truncates: 4 rescued and 1 dead gives 75, 3 rescued and 1 dead gives
			// 66. With no rescues the value stays 0.
			sidekickSurvivalPercentage = (int)(((float)(sidekicksRescuedThisLevel - sidekicksDead) / ((float)sidekicksRescuedThisLevel)) * 100);
		}
		// A whole-number float prints without decimals, so this reads like 75%.
		string sidekickSurvivalPercentageString = "" + sidekickSurvivalPercentage + "%";
		
		EnemiesKilledTextUI.text = enemiesKilledThisLevel.ToString();
		
		float playerKilledEnemiesPercentage = 0;
		if(enemiesKilledThisLevel > 0){
			// Truncated share of all kills: 7 of 9 gives 77.
			playerKilledEnemiesPercentage = ((int)(((float)playerKilledEnemies / ((float)enemiesKilledThisLevel)) * 100));
		}
		string playerKilledEnemiesPercentageString = "( " + playerKilledEnemiesPercentage + "% )";
		PlayerEnemyKillTextUI.text = playerKilledEnemies.ToString();
		PlayerEnemyKillPercentageTextUI.text = playerKilledEnemiesPercentageString.ToString();
		
		float sidekickKilledEnemiesPercentage = 0;
		if(enemiesKilledThisLevel > 0){
			// Taken as the remainder, so when any enemy was killed the two shares add to 100: 77
			// leaves 23.
			sidekickKilledEnemiesPercentage = 100 - playerKilledEnemiesPercentage;
		}
		string sidekickKilledEnemiesPercentageString = "( " + sidekickKilledEnemiesPercentage + "% )";
		// Every kill not credited to the player counts as a sidekick kill.
		int sidekickKilledEnemies = enemiesKilledThisLevel - playerKilledEnemies;
		SidekickEnemyKillTextUI.text = sidekickKilledEnemies.ToString();
		SidekickEnemyKillPercentageTextUI.text = sidekickKilledEnemiesPercentageString.ToString();
		
		SidekickRescuedUI.text = sidekicksRescuedThisLevel.ToString();
		SidekickKilledUI.text = sidekicksDead.ToString();
		
		
		SidekickSurvivalPercentageUI.text = sidekickSurvivalPercentageString.ToString();
	}
}
