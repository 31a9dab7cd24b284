/*
 * Mirrors the game's locally saved progress, held in PlayerPrefs, into Steam achievements and
 * stats for the running app. OnEnable registers two Steam callbacks. Update then asks Steam for
 * the user's current stats each frame until the request is accepted, and does nothing more until
 * OnUserStatsReceived reports a successful load for this app and sets m_bStatsValid. After that,
 * when checkForAchievements is on, each frame tests every achievement not yet marked achieved
 * against its PlayerPrefs rule, and any unlock raises m_bStoreStats. That flag makes the same
 * frame copy all stats from PlayerPrefs into Steam and call StoreStats, whose outcome
 * OnUserStatsStored handles by logging it or, on rejected values, replaying a successful load.
 */
using UnityEngine;
using Steamworks;

/// <summary>
/// Unity calls OnEnable and Update on this component. Both return at once while
/// SteamManager.Initialized is false, so without Steam no request is made, nothing is checked and
/// nothing is stored. State flows between frames only through the three flags m_bRequestedStats,
/// m_bStatsValid and m_bStoreStats and the m_bAchieved field of each array entry.
/// </summary>
public class SteamStatsAndAchievements : MonoBehaviour {
	//set this to if we want to check for achievements!
	[Space(5, order = 2)]
	[Header("-------------------- ACHIEVEMENT CHECKING ON?", order = 1)]
	[Space(0, order = 0)]
	public bool checkForAchievements;
	
	/// <summary>
	/// The order values make the Inspector draw the empty Space of 0 first, then the header text,
	/// then the 5-pixel Space. Each public flag therefore gets a labelled divider above it; the
	/// block above checkForAchievements uses the same three attributes in the same order.
	/// </summary>
	[Space(5, order = 2)]
	[Header("-------------------- USED FOR TESTING", order = 1)]
	[Space(0, order = 0)]
	public bool resetSteamStatsOnEnable;
	
	/// <summary>
	/// Each member's identifier, turned into a string with ToString, is the API name passed to
	/// SetAchievement, GetAchievement and GetAchievementDisplayAttribute. Renaming a member
	/// therefore changes which Steam achievement it addresses, and the name must exist in the app's
	/// Steam configuration or GetAchievement logs a warning on load. The members' integer values
	/// are not sent anywhere in this class.
	/// </summary>
	private enum Achievement : int
	{
		NEW_ACHIEVEMENT_65_0_CompleteMissionPack1,
		NEW_ACHIEVEMENT_65_1_CompleteMissionPack2,
		NEW_ACHIEVEMENT_65_2_CompleteMissionPack3,
		NEW_ACHIEVEMENT_65_3_CompleteMissionPack4,
		NEW_ACHIEVEMENT_65_4_CompleteMissionPack5,
		NEW_ACHIEVEMENT_65_5_CompleteMissionPack6,
		NEW_ACHIEVEMENT_65_6_UnlockPlayer1,
		NEW_ACHIEVEMENT_65_7_UnlockPlayer2,
		NEW_ACHIEVEMENT_65_8_UnlockPlayer3,
		NEW_ACHIEVEMENT_65_9_UnlockPlayer4,
		NEW_ACHIEVEMENT_65_10_UnlockPlayer5,
		NEW_ACHIEVEMENT_65_11_UnlockPlayer6,
		NEW_ACHIEVEMENT_65_12_UnlockPlayer7,
		NEW_ACHIEVEMENT_65_13_UnlockPlayer8,
		NEW_ACHIEVEMENT_65_14_UnlockPlayer9,
		NEW_ACHIEVEMENT_66_5_Rank1,
		NEW_ACHIEVEMENT_66_6_Rank2,
		NEW_ACHIEVEMENT_66_7_Rank3,
		NEW_ACHIEVEMENT_66_8_Rank4,
		NEW_ACHIEVEMENT_66_9_Rank5,
		NEW_ACHIEVEMENT_66_10_Rank6,
		NEW_ACHIEVEMENT_66_11_Rank7,
		NEW_ACHIEVEMENT_66_12_Rank8,
		NEW_ACHIEVEMENT_66_13_Rank9,
		NEW_ACHIEVEMENT_66_14_Rank10,
		NEW_ACHIEVEMENT_66_15_Rank11,
		NEW_ACHIEVEMENT_66_16_Rank12,
		NEW_ACHIEVEMENT_66_17_Rank13,
		NEW_ACHIEVEMENT_66_18_Rank14,
		NEW_ACHIEVEMENT_66_19_Rank15,
		NEW_ACHIEVEMENT_66_20_TutorialComplete,
		NEW_ACHIEVEMENT_66_21_DontDropTheSoap,
		NEW_ACHIEVEMENT_66_22_BrosBeforeHoes,
		NEW_ACHIEVEMENT_66_23_GetMajorWood,
		NEW_ACHIEVEMENT_66_24_BigPimpin,
		NEW_ACHIEVEMENT_66_25_DaBomb,
		NEW_ACHIEVEMENT_66_26_OhCaptainMyCaptain,
		NEW_ACHIEVEMENT_66_27_TheHorror,
		NEW_ACHIEVEMENT_66_28_DesertPlayboy,
		NEW_ACHIEVEMENT_66_29_IfItBleedsWeCanKillIt,
		NEW_ACHIEVEMENT_66_30_GatorBoots,
		NEW_ACHIEVEMENT_66_31_LadiesAndGentlemenTheBeetles,
		NEW_ACHIEVEMENT_67_0_PlayBumperTires,
		NEW_ACHIEVEMENT_67_1_YouGotButterfingers,
		NEW_ACHIEVEMENT_67_2_IceIceBaby,
	};
	
	/// <summary>
	/// List that Update walks each frame and OnUserStatsReceived refreshes, with one entry per enum
	/// member. A member left out of this array would never be tested, unlocked or loaded, even if
	/// it has a case in the switch in Update. The name and description given here are empty and get
	/// overwritten by Steam's display attributes when a load succeeds.
	/// </summary>
	private Achievement_t[] m_Achievements = new Achievement_t[]
	{
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_0_CompleteMissionPack1, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_1_CompleteMissionPack2, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_2_CompleteMissionPack3, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_3_CompleteMissionPack4, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_4_CompleteMissionPack5, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_5_CompleteMissionPack6, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_6_UnlockPlayer1, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_7_UnlockPlayer2, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_8_UnlockPlayer3, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_9_UnlockPlayer4, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_10_UnlockPlayer5, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_11_UnlockPlayer6, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_12_UnlockPlayer7, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_13_UnlockPlayer8, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_65_14_UnlockPlayer9, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_5_Rank1, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_6_Rank2, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_7_Rank3, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_8_Rank4, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_9_Rank5, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_10_Rank6, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_11_Rank7, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_12_Rank8, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_13_Rank9, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_14_Rank10, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_15_Rank11, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_16_Rank12, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_17_Rank13, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_18_Rank14, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_19_Rank15, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_20_TutorialComplete, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_21_DontDropTheSoap, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_22_BrosBeforeHoes, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_23_GetMajorWood, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_24_BigPimpin, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_25_DaBomb, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_26_OhCaptainMyCaptain, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_27_TheHorror, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_28_DesertPlayboy, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_29_IfItBleedsWeCanKillIt, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_30_GatorBoots, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_66_31_LadiesAndGentlemenTheBeetles, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_67_0_PlayBumperTires, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_67_1_YouGotButterfingers, "", ""),
		new Achievement_t(Achievement.NEW_ACHIEVEMENT_67_2_IceIceBaby, "", ""),
	};
	
	/// <summary>
	/// Mutable record for one achievement. Because it is a class, the foreach loops in Update and
	/// OnUserStatsReceived work on the array's own objects, so setting m_bAchieved through
	/// UnlockAchievement or through GetAchievement's out parameter persists from frame to frame.
	/// </summary>
	private class Achievement_t
	{
		public Achievement m_eAchievementID;
		public string m_strName;
		public string m_strDescription;
		/// <summary>
		/// Starts false. OnUserStatsReceived overwrites it with Steam's stored state, and
		/// UnlockAchievement sets it to true; once true, Update skips this entry.
		/// </summary>
		public bool m_bAchieved;

		/// <summary>
		/// Creates an Achievement. You must also mirror the data provided here in https://partner.steamgames.com/apps/achievements/yourappid
		/// </summary>
		/// <param name="achievementID">The "api_name" provided to Steam for this achievement.</param>
		/// <param name="name">The "display_name" provided to Steam for this achievement.</param>
		/// <param name="desc">The "description" provided to Steam for this achievement.</param>
		public Achievement_t(Achievement achievementID, string name, string desc)
		{
			m_eAchievementID = achievementID;
			m_strName = name;
			m_strDescription = desc;
			// Every entry starts unachieved, but Update runs no checks until m_bStatsValid is set,
			// by which time a successful load has replaced this value with Steam's.
			m_bAchieved = false;
		}
	}

	/// <summary>
	/// Kept in fields so the callback registrations stay referenced while the component lives. Each
	/// OnEnable that gets past the Initialized check creates fresh registrations and stores them
	/// here.
	/// </summary>
	protected Callback<UserStatsReceived_t> m_UserStatsReceived;
	protected Callback<UserStatsStored_t> m_UserStatsStored;

	/// <summary>
	/// This app's game ID, built in OnEnable from SteamUtils.GetAppID. Both handlers compare it,
	/// cast to ulong, with the callback's m_nGameID to ignore results that belong to other games,
	/// and OnUserStatsStored copies it into the callback it builds so the check passes.
	/// </summary>
	private CGameID m_GameID;
	/// <summary>
	/// True once RequestCurrentStats has been accepted since the last OnEnable. While it is false,
	/// Update sends the request again every frame.
	/// </summary>
	private bool m_bRequestedStats;
	/// <summary>
	/// Set only by a successful OnUserStatsReceived for this app. Until then Update neither tests
	/// achievements nor stores stats, so nothing is written to Steam before Steam's copy has been
	/// loaded.
	/// </summary>
	private bool m_bStatsValid;
	/// <summary>
	/// Raised by UnlockAchievement; being public, other scripts can raise it too. Update then
	/// pushes every stat and keeps the flag raised until StoreStats returns true, repeating the
	/// whole pass each frame until then. HideInInspector only hides it from the Inspector.
	/// </summary>
	[HideInInspector]
	public bool m_bStoreStats;
	
	// Custom Stats from Hostage Takers
	private float m_flGameFeetTraveled;
	
	private float m_ulTickCountGameStart;
	private double m_flGameDurationSeconds;

	/// <summary>
	/// Copies of the values stored on Steam, filled by GetStat in OnUserStatsReceived. Update
	/// builds the values it sends from PlayerPrefs, not from these fields.
	/// </summary>
	private int m_totalEnemiesKilled;
	private int m_totalCommandosRescued;
	private int m_totalSidekicksKilled;
	private int m_totalSidekicksSurvived;
	
	private int m_totalEnemyDeathsByBullets;
	private int m_totalEnemyDeathsByExplosions;
	private int m_totalEnemyDeathsByFlames;
	private int m_totalEnemyDeathsByGrenades;
	private int m_totalEnemyDeathsByKnife;
	private int m_totalEnemyDeathsByMines;
	private int m_totalEnemyDeathsByRockets;
	
	private int m_totalPlayerDeaths;
	private int m_totalPlayerDeathsByBullets;
	private int m_totalPlayerDeathsByEnemyTouch;
	private int m_totalPlayerDeathsByExplosions;
	private int m_totalPlayerDeathsByFlames;
	private int m_totalPlayerDeathsByGrenades;
	private int m_totalPlayerDeathsByKnife;
	private int m_totalPlayerDeathsByRockets;
	
	private int m_totalPlayerBulletsFired;
	private int m_totalPlayerFlamesFired;
	private int m_totalPlayerGrenadesThrown;
	private int m_totalPlayerKnifeStabs;
	private int m_totalPlayerRocketsFired;
	
	/// <summary>
	/// Ten groups of four, one for each player index 0 to 9, loaded from the per-player stats in
	/// the same rank, XP, kills, rescues order in which Update writes them.
	/// </summary>
	private int m_player0Rank;
	private int m_player0XP;
	private int m_player0TotalKills;
	private int m_player0TotalRescues;
	
	private int m_player1Rank;
	private int m_player1XP;
	private int m_player1TotalKills;
	private int m_player1TotalRescues;
	
	private int m_player2Rank;
	private int m_player2XP;
	private int m_player2TotalKills;
	private int m_player2TotalRescues;
	
	private int m_player3Rank;
	private int m_player3XP;
	private int m_player3TotalKills;
	private int m_player3TotalRescues;
	
	private int m_player4Rank;
	private int m_player4XP;
	private int m_player4TotalKills;
	private int m_player4TotalRescues;
	
	private int m_player5Rank;
	private int m_player5XP;
	private int m_player5TotalKills;
	private int m_player5TotalRescues;
	
	private int m_player6Rank;
	private int m_player6XP;
	private int m_player6TotalKills;
	private int m_player6TotalRescues;
	
	private int m_player7Rank;
	private int m_player7XP;
	private int m_player7TotalKills;
	private int m_player7TotalRescues;
	
	private int m_player8Rank;
	private int m_player8XP;
	private int m_player8TotalKills;
	private int m_player8TotalRescues;
	
	private int m_player9Rank;
	private int m_player9XP;
	private int m_player9TotalKills;
	private int m_player9TotalRescues;
	
	/// <summary>
	/// Highest rank across the ten keys player0Rank to player9Rank, computed again on every
	/// achievement pass. A key that was never saved reads as 0, so with no saved ranks this is 0
	/// and no rank achievement unlocks.
	/// </summary>
	private int numHighestRank;

	/// <summary>
	/// Runs each time the component is enabled, including after a script reload in the Editor.
	/// Apart from the optional reset, it only prepares state and registers the handlers; the stats
	/// request itself is left to Update.
	/// </summary>
	void OnEnable() {
		if (!SteamManager.Initialized) {
			return;
		}
		
		m_GameID = new CGameID(SteamUtils.GetAppID());
		
		// Registered before any request goes out, so the reply to a RequestCurrentStats call,
		// whether made below or by Update, has a handler to receive it.
		m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
		m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
		
		// These need to be reset to get the stats upon an Assembly reload in the Editor.
		m_bRequestedStats = false;
		m_bStatsValid = false;
		
		// Reset and re-request happen back to back. Because m_bRequestedStats was just cleared,
		// Update will also send a request on the next frame, and whichever reply arrives first
		// with a good result sets m_bStatsValid.
		if(resetSteamStatsOnEnable)
		{
			SteamUserStats.ResetAllStats(true);
			SteamUserStats.RequestCurrentStats();
			resetSteamStatsOnEnable = false;
		}
	}
	
	/// <summary>
	/// Runs three steps in order every frame: request stats until the request is accepted, then,
	/// once stats are valid, unlock achievements whose PlayerPrefs rule holds, then push stats if a
	/// store is pending. The order matters, because an unlock raises m_bStoreStats and the
	/// StoreStats call further down the same frame commits it.
	/// </summary>
	void Update() {
		if (!SteamManager.Initialized) {
			return;
		}
		
		// A false result from RequestCurrentStats leaves the flag false, so the request is sent
		// again on the next frame. A true result only means the request was sent; the data arrives
		// later through OnUserStatsReceived.
		if (!m_bRequestedStats) {
			// Is Steam Loaded? if no, can't get stats, done
			if (!SteamManager.Initialized)
			{
				m_bRequestedStats = true;
				return;
			}
			
			// If yes, request our stats
			bool bSuccess = SteamUserStats.RequestCurrentStats();
			
			// This function should only return false if we weren't logged in, and we already checked that.
			// But handle it being false again anyway, just ask again later.
			m_bRequestedStats = bSuccess;
		}
		
		// Everything below waits for Steam's copy of the data. Steam refuses SetAchievement and
		// SetStat before the current stats have been received, and until then m_bAchieved does not
		// reflect what Steam already holds.
		if (!m_bStatsValid) {
			return;
		}
		
		// With checkForAchievements off, the tests are skipped, but a store that is already
		// pending still runs in the block below.
		if(checkForAchievements)
		{
			// Get info from sources
			int tempMostRank = Mathf.Max(PlayerPrefs.GetInt("player0Rank"),PlayerPrefs.GetInt("player1Rank"),PlayerPrefs.GetInt("player2Rank"),PlayerPrefs.GetInt("player3Rank"),PlayerPrefs.GetInt("player4Rank"),PlayerPrefs.GetInt("player5Rank"),PlayerPrefs.GetInt("player6Rank"),PlayerPrefs.GetInt("player7Rank"),PlayerPrefs.GetInt("player8Rank"),PlayerPrefs.GetInt("player9Rank"));
			// Mathf.Max takes all ten slots, so rank achievements follow the single best player.
			// For example, saved ranks of 2, 0 and 5 with the rest unset give 5.
			numHighestRank = tempMostRank;
			//Update
			foreach(Achievement_t achievement in m_Achievements)
			{
				// Entries already achieved, whether loaded from Steam or unlocked earlier in this
				// run, are skipped, so an achievement is not sent again on later frames.
				if(!achievement.m_bAchieved)
				{
					switch(achievement.m_eAchievementID)
					{
						// Level rule shared by the mission-pack cases and the named-level cases
						// further down. An achievement unlocks when its levelN key in PlayerPrefs
						// is above 0, and a key that was never saved reads as 0, meaning not
						// finished. The mission packs read level16, level18, level27, level36,
						// level45 and level54, in that order.
						case Achievement.NEW_ACHIEVEMENT_65_0_CompleteMissionPack1:
							//does this level exist and has it been beaten?
							int tempLevelFinished0 = PlayerPrefs.GetInt("level16");
							if(tempLevelFinished0 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_1_CompleteMissionPack2:
							//does this level exist and has it been beaten?
							int tempLevelFinished1 = PlayerPrefs.GetInt("level18");
							if(tempLevelFinished1 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_2_CompleteMissionPack3:
							//does this level exist and has it been beaten?
							int tempLevelFinished2 = PlayerPrefs.GetInt("level27");
							if(tempLevelFinished2 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_3_CompleteMissionPack4:
							//does this level exist and has it been beaten?
							int tempLevelFinished3 = PlayerPrefs.GetInt("level36");
							if(tempLevelFinished3 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_4_CompleteMissionPack5:
							//does this level exist and has it been beaten?
							int tempLevelFinished4 = PlayerPrefs.GetInt("level45");
							if(tempLevelFinished4 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_5_CompleteMissionPack6:
							//does this level exist and has it been beaten?
							int tempLevelFinished5 = PlayerPrefs.GetInt("level54");
							if(tempLevelFinished5 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						// Character unlocks use the same above-0 test on a playerNUnlocked key:
						// UnlockPlayerN reads playerNUnlocked for N from 1 to 9. Player 0 has no
						// unlock achievement.
						case Achievement.NEW_ACHIEVEMENT_65_6_UnlockPlayer1:
							int tempPlayerUnlocked1 = PlayerPrefs.GetInt("player1Unlocked");
							if(tempPlayerUnlocked1 > 0)
							{
								UnlockAchievement(achievement);
								Debug.Log("======ACHIEVED MOHAWK!=======");
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_7_UnlockPlayer2:
							int tempPlayerUnlocked2 = PlayerPrefs.GetInt("player2Unlocked");
							if(tempPlayerUnlocked2 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_8_UnlockPlayer3:
							int tempPlayerUnlocked3 = PlayerPrefs.GetInt("player3Unlocked");
							if(tempPlayerUnlocked3 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_9_UnlockPlayer4:
							int tempPlayerUnlocked4 = PlayerPrefs.GetInt("player4Unlocked");
							if(tempPlayerUnlocked4 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_10_UnlockPlayer5:
							int tempPlayerUnlocked5 = PlayerPrefs.GetInt("player5Unlocked");
							if(tempPlayerUnlocked5 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_11_UnlockPlayer6:
							int tempPlayerUnlocked6 = PlayerPrefs.GetInt("player6Unlocked");
							if(tempPlayerUnlocked6 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_12_UnlockPlayer7:
							int tempPlayerUnlocked7 = PlayerPrefs.GetInt("player7Unlocked");
							if(tempPlayerUnlocked7 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_13_UnlockPlayer8:
							int tempPlayerUnlocked8 = PlayerPrefs.GetInt("player8Unlocked");
							if(tempPlayerUnlocked8 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_65_14_UnlockPlayer9:
							int tempPlayerUnlocked9 = PlayerPrefs.GetInt("player9Unlocked");
							if(tempPlayerUnlocked9 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						// Rank achievement k unlocks when numHighestRank is greater than k minus
						// 1, that is, at rank k or higher. With a best rank of 3, Rank1 through
						// Rank3 all unlock in the same pass, while Rank4 waits until some player
						// reaches rank 4. Rank15 needs a rank above 14.
						case Achievement.NEW_ACHIEVEMENT_66_5_Rank1:
							//does this player exist and are ranked up?
							if(numHighestRank>0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_6_Rank2:
							//does this player exist and are ranked up?
							if(numHighestRank>1)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_7_Rank3:
							//does this player exist and are ranked up?
							if(numHighestRank>2)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_8_Rank4:
							//does this player exist and are ranked up?
							if(numHighestRank>3)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_9_Rank5:
							//does this player exist and are ranked up?
							if(numHighestRank>4)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_10_Rank6:
							//does this player exist and are ranked up?
							if(numHighestRank>5)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_11_Rank7:
							//does this player exist and are ranked up?
							if(numHighestRank>6)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_12_Rank8:
							//does this player exist and are ranked up?
							if(numHighestRank>7)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_13_Rank9:
							//does this player exist and are ranked up?
							if(numHighestRank>8)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_14_Rank10:
							//does this player exist and are ranked up?
							if(numHighestRank>9)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_15_Rank11:
							//does this player exist and are ranked up?
							if(numHighestRank>10)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_16_Rank12:
							//does this player exist and are ranked up?
							if(numHighestRank>11)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_17_Rank13:
							//does this player exist and are ranked up?
							if(numHighestRank>12)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_18_Rank14:
							//does this player exist and are ranked up?
							if(numHighestRank>13)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_19_Rank15:
							//does this player exist and are ranked up?
							if(numHighestRank>14)
							{
								UnlockAchievement(achievement);
							}
							break;
						// Named-level achievements from here on use the same above-0 test, each on
						// its own levelN key. The keys do not follow enum order (level24 comes
						// before level21, for instance), so check each case's key before
						// renumbering levels.
						case Achievement.NEW_ACHIEVEMENT_66_20_TutorialComplete:
							//does this level exist and has it been beaten?
							int tempLevelFinished20 = PlayerPrefs.GetInt("level1");
							if(tempLevelFinished20 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_21_DontDropTheSoap:
							//does this level exist and has it been beaten?
							int tempLevelFinished21 = PlayerPrefs.GetInt("level8");
							if(tempLevelFinished21 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_22_BrosBeforeHoes:
							//does this level exist and has it been beaten?
							int tempLevelFinished22 = PlayerPrefs.GetInt("level15");
							if(tempLevelFinished22 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_23_GetMajorWood:
							//does this level exist and has it been beaten?
							int tempLevelFinished23 = PlayerPrefs.GetInt("level24");
							if(tempLevelFinished23 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_24_BigPimpin:
							//does this level exist and has it been beaten?
							int tempLevelFinished24 = PlayerPrefs.GetInt("level21");
							if(tempLevelFinished24 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_25_DaBomb:
							//does this level exist and has it been beaten?
							int tempLevelFinished25 = PlayerPrefs.GetInt("level26");
							if(tempLevelFinished25 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_26_OhCaptainMyCaptain:
							//does this level exist and has it been beaten?
							int tempLevelFinished26 = PlayerPrefs.GetInt("level29");
							if(tempLevelFinished26 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_27_TheHorror:
							//does this level exist and has it been beaten?
							int tempLevelFinished27 = PlayerPrefs.GetInt("level34");
							if(tempLevelFinished27 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_28_DesertPlayboy:
							//does this level exist and has it been beaten?
							int tempLevelFinished28 = PlayerPrefs.GetInt("level35");
							if(tempLevelFinished28 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_29_IfItBleedsWeCanKillIt:
							//does this level exist and has it been beaten?
							int tempLevelFinished29 = PlayerPrefs.GetInt("level38");
							if(tempLevelFinished29 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_30_GatorBoots:
							//does this level exist and has it been beaten?
							int tempLevelFinished30 = PlayerPrefs.GetInt("level41");
							if(tempLevelFinished30 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_66_31_LadiesAndGentlemenTheBeetles:
							//does this level exist and has it been beaten?
							int tempLevelFinished31 = PlayerPrefs.GetInt("level43");
							if(tempLevelFinished31 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_67_0_PlayBumperTires:
							//does this level exist and has it been beaten?
							int tempLevelFinished32 = PlayerPrefs.GetInt("level46");
							if(tempLevelFinished32 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_67_1_YouGotButterfingers:
							//does this level exist and has it been beaten?
							int tempLevelFinished33 = PlayerPrefs.GetInt("level51");
							if(tempLevelFinished33 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
						case Achievement.NEW_ACHIEVEMENT_67_2_IceIceBaby:
							//does this level exist and has it been beaten?
							int tempLevelFinished34 = PlayerPrefs.GetInt("level52");
							if(tempLevelFinished34 > 0)
							{
								UnlockAchievement(achievement);
							}
							break;
					}
				}
			}
		}
		
		// Runs after the achievement loop, so unlocks from this frame are committed together with
		// the stats. SetStat only changes Steam's local copy; nothing reaches the server until the
		// StoreStats call at the end of this block. All values come from PlayerPrefs, so stats
		// stored this way replace whatever Steam held.
		if (m_bStoreStats)
		{
			// Set stats based on values from player prefs
			SteamUserStats.SetStat("stat_1_TotalEnemiesKilled", PlayerPrefs.GetInt("totalEnemiesKilled"));
			SteamUserStats.SetStat("stat_2_TotalCommandosRescued", PlayerPrefs.GetInt("totalCommandosRescued"));
			// There is no single PlayerPrefs counter for commandos killed, so the total is summed
			// from eight totalSidekickDeathsBy keys, including enemy touch and mines. Any key that
			// is missing adds 0.
			int tempTotalSideKicksKilled = PlayerPrefs.GetInt("totalSidekickDeathsByBullets") + PlayerPrefs.GetInt("totalSidekickDeathsByRockets") +  PlayerPrefs.GetInt("totalSidekickDeathsByFlames") +  PlayerPrefs.GetInt("totalSidekickDeathsByGrenades") +  PlayerPrefs.GetInt("totalSidekickDeathsByKnife") +  PlayerPrefs.GetInt("totalSidekickDeathsByMines") +  PlayerPrefs.GetInt("totalSidekickDeathsByExplosions") +  PlayerPrefs.GetInt("totalSidekickDeathsByEnemyTouch");
			SteamUserStats.SetStat("stat_3_TotalCommandosKIA", tempTotalSideKicksKilled);
			// Survivors are rescues minus deaths: 10 rescued and 3 killed sends 7. The difference
			// is sent as it is.
			int tempSideKicksSurvived = PlayerPrefs.GetInt("totalCommandosRescued")-tempTotalSideKicksKilled;
			SteamUserStats.SetStat("stat_4_TotalCommandosSurvived", tempSideKicksSurvived);
			
			SteamUserStats.SetStat("stat_5_EnemiesKilledByBullets", PlayerPrefs.GetInt("totalEnemyDeathsByBullets"));
			SteamUserStats.SetStat("stat_6_EnemiesKilledByExplosions", PlayerPrefs.GetInt("totalEnemyDeathsByExplosions"));
			SteamUserStats.SetStat("stat_7_EnemiesKilledByFlames", PlayerPrefs.GetInt("totalEnemyDeathsByFlames"));
			SteamUserStats.SetStat("stat_8_EnemiesKilledByGrenades", PlayerPrefs.GetInt("totalEnemyDeathsByGrenades"));
			SteamUserStats.SetStat("stat_9_EnemiesKilledByKnifeStabs", PlayerPrefs.GetInt("totalEnemyDeathsByKnife"));
			SteamUserStats.SetStat("stat_10_EnemiesKilledByLandmines", PlayerPrefs.GetInt("totalEnemyDeathsByMines"));
			SteamUserStats.SetStat("stat_11_EnemiesKilledByRockets", PlayerPrefs.GetInt("totalEnemyDeathsByRockets"));
			
			// Total player deaths is the sum of the seven per-cause keys, the same seven values
			// sent one by one below. Within one store pass, stat 12 therefore equals stats 13 to
			// 19 added together.
			int tempTotalPlayerDeaths = PlayerPrefs.GetInt("totalPlayerDeathsByBullets") + PlayerPrefs.GetInt("totalPlayerDeathsByEnemyTouch") +  PlayerPrefs.GetInt("totalPlayerDeathsByExplosions") +  PlayerPrefs.GetInt("totalPlayerDeathsByFlames") +  PlayerPrefs.GetInt("totalPlayerDeathsByGrenades") +  PlayerPrefs.GetInt("totalPlayerDeathsByKnife") +  PlayerPrefs.GetInt("totalPlayerDeathsByRockets");
			SteamUserStats.SetStat("stat_12_TotalPlayerDeaths", tempTotalPlayerDeaths);
			SteamUserStats.SetStat("stat_13_PlayerDeathsByBullet", PlayerPrefs.GetInt("totalPlayerDeathsByBullets"));
			SteamUserStats.SetStat("stat_14_PlayerDeathsByBitchSlap", PlayerPrefs.GetInt("totalPlayerDeathsByEnemyTouch"));
			SteamUserStats.SetStat("stat_15_PlayerDeathsByExplosion", PlayerPrefs.GetInt("totalPlayerDeathsByExplosions"));
			SteamUserStats.SetStat("stat_16_PlayerDeathsByFlame", PlayerPrefs.GetInt("totalPlayerDeathsByFlames"));
			SteamUserStats.SetStat("stat_17_PlayerDeathsByGrenade", PlayerPrefs.GetInt("totalPlayerDeathsByGrenades"));
			SteamUserStats.SetStat("stat_18_PlayerDeathsByKnifeStab", PlayerPrefs.GetInt("totalPlayerDeathsByKnife"));
			SteamUserStats.SetStat("stat_19_PlayerDeathsByRocket", PlayerPrefs.GetInt("totalPlayerDeathsByRockets"));
			
			SteamUserStats.SetStat("stat_20_TotalBulletsFiredByPlayer", PlayerPrefs.GetInt("totalPlayerBulletsFired"));
			SteamUserStats.SetStat("stat_21_TotalFlamesFiredByPlayer", PlayerPrefs.GetInt("totalPlayerFlamesFired"));
			SteamUserStats.SetStat("stat_22_TotalGrenadesThrownByPlayer", PlayerPrefs.GetInt("totalPlayerGrenadesThrown"));
			SteamUserStats.SetStat("stat_23_TotalKnifeStabsByPlayer", PlayerPrefs.GetInt("totalPlayerKnifeStabs"));
			SteamUserStats.SetStat("stat_24_TotalRocketsFiredByPlayer", PlayerPrefs.GetInt("totalPlayerRocketsFired"));
			
			// Get Ace Stats (Player Stats)
			SteamUserStats.SetStat("stat_25_Player0_Rank", PlayerPrefs.GetInt("player0Rank"));
			// Per-player stats use consecutive numbers, four per player in the order rank, XP,
			// kills, rescues. Player N's block therefore starts at stat 25 plus 4 times N; player
			// 3, for example, uses stats 37 to 40.
			SteamUserStats.SetStat("stat_26_Player0_XP", PlayerPrefs.GetInt("player0XP"));
			SteamUserStats.SetStat("stat_27_Player0_TotalKills", PlayerPrefs.GetInt("player0TotalKills"));
			SteamUserStats.SetStat("stat_28_Player0_TotalCommandosRescued", PlayerPrefs.GetInt("player0TotalRescues"));
			
			SteamUserStats.SetStat("stat_29_Player1_Rank", PlayerPrefs.GetInt("player1Rank"));
			SteamUserStats.SetStat("stat_30_Player1_XP", PlayerPrefs.GetInt("player1XP"));
			SteamUserStats.SetStat("stat_31_Player1_TotalKills", PlayerPrefs.GetInt("player1TotalKills"));
			SteamUserStats.SetStat("stat_32_Player1_TotalCommandosRescued", PlayerPrefs.GetInt("player1TotalRescues"));
			
			SteamUserStats.SetStat("stat_33_Player2_Rank", PlayerPrefs.GetInt("player2Rank"));
			SteamUserStats.SetStat("stat_34_Player2_XP", PlayerPrefs.GetInt("player2XP"));
			SteamUserStats.SetStat("stat_35_Player2_TotalKills", PlayerPrefs.GetInt("player2TotalKills"));
			SteamUserStats.SetStat("stat_36_Player2_TotalCommandosRescued", PlayerPrefs.GetInt("player2TotalRescues"));
			
			SteamUserStats.SetStat("stat_37_Player3_Rank", PlayerPrefs.GetInt("player3Rank"));
			SteamUserStats.SetStat("stat_38_Player3_XP", PlayerPrefs.GetInt("player3XP"));
			SteamUserStats.SetStat("stat_39_Player3_TotalKills", PlayerPrefs.GetInt("player3TotalKills"));
			SteamUserStats.SetStat("stat_40_Player3_TotalCommandosRescued", PlayerPrefs.GetInt("player3TotalRescues"));
			
			SteamUserStats.SetStat("stat_41_Player4_Rank", PlayerPrefs.GetInt("player4Rank"));
			SteamUserStats.SetStat("stat_42_Player4_XP", PlayerPrefs.GetInt("player4XP"));
			SteamUserStats.SetStat("stat_43_Player4_TotalKills", PlayerPrefs.GetInt("player4TotalKills"));
			SteamUserStats.SetStat("stat_44_Player4_TotalCommandosRescued", PlayerPrefs.GetInt("player4TotalRescues"));
			
			SteamUserStats.SetStat("stat_45_Player5_Rank", PlayerPrefs.GetInt("player5Rank"));
			SteamUserStats.SetStat("stat_46_Player5_XP", PlayerPrefs.GetInt("player5XP"));
			SteamUserStats.SetStat("stat_47_Player5_TotalKills", PlayerPrefs.GetInt("player5TotalKills"));
			SteamUserStats.SetStat("stat_48_Player5_TotalCommandosRescued", PlayerPrefs.GetInt("player5TotalRescues"));
			
			SteamUserStats.SetStat("stat_49_Player6_Rank", PlayerPrefs.GetInt("player6Rank"));
			SteamUserStats.SetStat("stat_50_Player6_XP", PlayerPrefs.GetInt("player6XP"));
			SteamUserStats.SetStat("stat_51_Player6_TotalKills", PlayerPrefs.GetInt("player6TotalKills"));
			SteamUserStats.SetStat("stat_52_Player6_TotalCommandosRescued", PlayerPrefs.GetInt("player6TotalRescues"));
			
			SteamUserStats.SetStat("stat_53_Player7_Rank", PlayerPrefs.GetInt("player7Rank"));
			SteamUserStats.SetStat("stat_54_Player7_XP", PlayerPrefs.GetInt("player7XP"));
			SteamUserStats.SetStat("stat_55_Player7_TotalKills", PlayerPrefs.GetInt("player7TotalKills"));
			SteamUserStats.SetStat("stat_56_Player7_TotalCommandosRescued", PlayerPrefs.GetInt("player7TotalRescues"));
			
			SteamUserStats.SetStat("stat_57_Player8_Rank", PlayerPrefs.GetInt("player8Rank"));
			SteamUserStats.SetStat("stat_58_Player8_XP", PlayerPrefs.GetInt("player8XP"));
			SteamUserStats.SetStat("stat_59_Player8_TotalKills", PlayerPrefs.GetInt("player8TotalKills"));
			SteamUserStats.SetStat("stat_60_Player8_TotalCommandosRescued", PlayerPrefs.GetInt("player8TotalRescues"));
			
			SteamUserStats.SetStat("stat_61_Player9_Rank", PlayerPrefs.GetInt("player9Rank"));
			SteamUserStats.SetStat("stat_62_Player9_XP", PlayerPrefs.GetInt("player9XP"));
			SteamUserStats.SetStat("stat_63_Player9_TotalKills", PlayerPrefs.GetInt("player9TotalKills"));
			SteamUserStats.SetStat("stat_64_Player9_TotalCommandosRescued", PlayerPrefs.GetInt("player9TotalRescues"));
			
			//now send it!
			Debug.Log("Tried to Send Stats to Steam!");
			// A true result from StoreStats means the upload was queued, and its outcome arrives
			// later through OnUserStatsStored. A false result keeps m_bStoreStats raised, so the
			// whole SetStat pass and the upload are repeated on the next frame.
			bool anyStats = SteamUserStats.StoreStats();
			m_bStoreStats = !anyStats;
			Debug.Log("STEAM MESSAGE AFTER TRYING TO SEND STATS = "+anyStats);
		}
	}
	
	// Send Distance Traveled these are ONLY for COOP.
	public void AddDistanceTraveled(float flDistance)
	{
		// Adds the given distance to the running total as it is; the value is not checked.
		m_flGameFeetTraveled += flDistance;
	}
	
	/// <summary>
	/// Sets the local flag first so Update skips this entry from now on. It then records the
	/// achievement in Steam's local copy under the enum member's name, and raises m_bStoreStats so
	/// the store step later in the same Update call uploads it.
	/// </summary>
	private void UnlockAchievement(Achievement_t achievement)
	{
		achievement.m_bAchieved = true;
		
		// mark it down
		SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());
		Debug.Log("======THIS ACHIVE THAS BEEN SENT: "+achievement.m_eAchievementID+" ========");
		
		// Store stats end of match.
		m_bStoreStats = true;
	}
	
	//-----------------------------------------------------------------------------
	// Purpose: We have stats data from Steam. It is authoritative, so update
	//			our data with those results now.
	//-----------------------------------------------------------------------------
	private void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		// This handler also runs when OnUserStatsStored calls it directly. With Steam not
		// initialized it does nothing, leaving m_bStatsValid unchanged.
		if (!SteamManager.Initialized)
			return;
		
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			// Any result other than OK only logs and leaves m_bStatsValid false. Because
			// m_bRequestedStats stays true, Update will not request again until the next OnEnable,
			// so achievement checks and stores stay off for the rest of that period.
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("Received stats and achievements from Steam\n");
				
				// Setting this flag is what lets Update move on to its achievement and store
				// steps.
				m_bStatsValid = true;
				
				// load achievements
				foreach (Achievement_t ach in m_Achievements)
				{
					// The out argument writes straight into the entry's m_bAchieved, so Steam's
					// stored state replaces the value tracked locally. When the call returns
					// false, only a warning is logged and the name and description are left as
					// they were.
					bool ret = SteamUserStats.GetAchievement(ach.m_eAchievementID.ToString(), out ach.m_bAchieved);
					if (ret)
					{
						// Steam's display attributes replace the empty strings the array was built
						// with.
						ach.m_strName = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "name");
						ach.m_strDescription = SteamUserStats.GetAchievementDisplayAttribute(ach.m_eAchievementID.ToString(), "desc");
					}
					else
					{
						Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + ach.m_eAchievementID +
						                 "\nIs it registered in the Steam Partner site?");
					}
				}
				
				// load stats
				//Get Custom stats from Hostage Takers
				SteamUserStats.GetStat("stat_1_TotalEnemiesKilled", out m_totalEnemiesKilled);
				// Each call uses the int overload to match these int fields. The stat names must
				// match the ones Update writes with SetStat and the stats defined for the app on
				// Steam.
				SteamUserStats.GetStat("stat_2_TotalCommandosRescued", out m_totalCommandosRescued);
				SteamUserStats.GetStat("stat_3_TotalCommandosKIA", out m_totalSidekicksKilled);
				SteamUserStats.GetStat("stat_4_TotalCommandosSurvived", out m_totalSidekicksSurvived);
				
				SteamUserStats.GetStat("stat_5_EnemiesKilledByBullets", out m_totalEnemyDeathsByBullets);
				SteamUserStats.GetStat("stat_6_EnemiesKilledByExplosions", out m_totalEnemyDeathsByExplosions);
				SteamUserStats.GetStat("stat_7_EnemiesKilledByFlames", out m_totalEnemyDeathsByFlames);
				SteamUserStats.GetStat("stat_8_EnemiesKilledByGrenades", out m_totalEnemyDeathsByGrenades);
				SteamUserStats.GetStat("stat_9_EnemiesKilledByKnifeStabs", out m_totalEnemyDeathsByKnife);
				SteamUserStats.GetStat("stat_10_EnemiesKilledByLandmines", out m_totalEnemyDeathsByMines);
				SteamUserStats.GetStat("stat_11_EnemiesKilledByRockets", out m_totalEnemyDeathsByRockets);
				
				SteamUserStats.GetStat("stat_12_TotalPlayerDeaths", out m_totalPlayerDeaths);
				SteamUserStats.GetStat("stat_13_PlayerDeathsByBullet", out m_totalPlayerDeathsByBullets);
				SteamUserStats.GetStat("stat_14_PlayerDeathsByBitchSlap", out m_totalPlayerDeathsByEnemyTouch);
				SteamUserStats.GetStat("stat_15_PlayerDeathsByExplosion", out m_totalPlayerDeathsByExplosions);
				SteamUserStats.GetStat("stat_16_PlayerDeathsByFlame", out m_totalPlayerDeathsByFlames);
				SteamUserStats.GetStat("stat_17_PlayerDeathsByGrenade", out m_totalPlayerDeathsByGrenades);
				SteamUserStats.GetStat("stat_18_PlayerDeathsByKnifeStab", out m_totalPlayerDeathsByKnife);
				SteamUserStats.GetStat("stat_19_PlayerDeathsByRocket", out m_totalPlayerDeathsByRockets);
				
				SteamUserStats.GetStat("stat_20_TotalBulletsFiredByPlayer", out m_totalPlayerBulletsFired);
				SteamUserStats.GetStat("stat_21_TotalFlamesFiredByPlayer", out m_totalPlayerFlamesFired);
				SteamUserStats.GetStat("stat_22_TotalGrenadesThrownByPlayer", out m_totalPlayerGrenadesThrown);
				SteamUserStats.GetStat("stat_23_TotalKnifeStabsByPlayer", out m_totalPlayerKnifeStabs);
				SteamUserStats.GetStat("stat_24_TotalRocketsFiredByPlayer", out m_totalPlayerRocketsFired);
				
				// Get Ace Stats (Player Stats)
				SteamUserStats.GetStat("stat_25_Player0_Rank", out m_player0Rank);
				// Player blocks are read in the same order and with the same names as Update
				// writes them, four stats per player from index 0 to 9.
				SteamUserStats.GetStat("stat_26_Player0_XP", out m_player0XP);
				SteamUserStats.GetStat("stat_27_Player0_TotalKills", out m_player0TotalKills);
				SteamUserStats.GetStat("stat_28_Player0_TotalCommandosRescued", out m_player0TotalRescues);
				
				SteamUserStats.GetStat("stat_29_Player1_Rank", out m_player1Rank);
				SteamUserStats.GetStat("stat_30_Player1_XP", out m_player1XP);
				SteamUserStats.GetStat("stat_31_Player1_TotalKills", out m_player1TotalKills);
				SteamUserStats.GetStat("stat_32_Player1_TotalCommandosRescued", out m_player1TotalRescues);
				
				SteamUserStats.GetStat("stat_33_Player2_Rank", out m_player2Rank);
				SteamUserStats.GetStat("stat_34_Player2_XP", out m_player2XP);
				SteamUserStats.GetStat("stat_35_Player2_TotalKills", out m_player2TotalKills);
				SteamUserStats.GetStat("stat_36_Player2_TotalCommandosRescued", out m_player2TotalRescues);
				
				SteamUserStats.GetStat("stat_37_Player3_Rank", out m_player3Rank);
				SteamUserStats.GetStat("stat_38_Player3_XP", out m_player3XP);
				SteamUserStats.GetStat("stat_39_Player3_TotalKills", out m_player3TotalKills);
				SteamUserStats.GetStat("stat_40_Player3_TotalCommandosRescued", out m_player3TotalRescues);
				
				SteamUserStats.GetStat("stat_41_Player4_Rank", out m_player4Rank);
				SteamUserStats.GetStat("stat_42_Player4_XP", out m_player4XP);
				SteamUserStats.GetStat("stat_43_Player4_TotalKills", out m_player4TotalKills);
				SteamUserStats.GetStat("stat_44_Player4_TotalCommandosRescued", out m_player4TotalRescues);
				
				SteamUserStats.GetStat("stat_45_Player5_Rank", out m_player5Rank);
				SteamUserStats.GetStat("stat_46_Player5_XP", out m_player5XP);
				SteamUserStats.GetStat("stat_47_Player5_TotalKills", out m_player5TotalKills);
				SteamUserStats.GetStat("stat_48_Player5_TotalCommandosRescued", out m_player5TotalRescues);
				
				SteamUserStats.GetStat("stat_49_Player6_Rank", out m_player6Rank);
				SteamUserStats.GetStat("stat_50_Player6_XP", out m_player6XP);
				SteamUserStats.GetStat("stat_51_Player6_TotalKills", out m_player6TotalKills);
				SteamUserStats.GetStat("stat_52_Player6_TotalCommandosRescued", out m_player6TotalRescues);
				
				SteamUserStats.GetStat("stat_53_Player7_Rank", out m_player7Rank);
				SteamUserStats.GetStat("stat_54_Player7_XP", out m_player7XP);
				SteamUserStats.GetStat("stat_55_Player7_TotalKills", out m_player7TotalKills);
				SteamUserStats.GetStat("stat_56_Player7_TotalCommandosRescued", out m_player7TotalRescues);
				
				SteamUserStats.GetStat("stat_57_Player8_Rank", out m_player8Rank);
				SteamUserStats.GetStat("stat_58_Player8_XP", out m_player8XP);
				SteamUserStats.GetStat("stat_59_Player8_TotalKills", out m_player8TotalKills);
				SteamUserStats.GetStat("stat_60_Player8_TotalCommandosRescued", out m_player8TotalRescues);
				
				SteamUserStats.GetStat("stat_61_Player9_Rank", out m_player9Rank);
				SteamUserStats.GetStat("stat_62_Player9_XP", out m_player9XP);
				SteamUserStats.GetStat("stat_63_Player9_TotalKills", out m_player9TotalKills);
				SteamUserStats.GetStat("stat_64_Player9_TotalCommandosRescued", out m_player9TotalRescues);
			}
			else
			{
				Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
			}
		}
	}
	
	//-----------------------------------------------------------------------------
	// Purpose: Our stats data was stored!
	//-----------------------------------------------------------------------------
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
		// we may get callbacks for other games' stats arriving, ignore them
		if ((ulong)m_GameID == pCallback.m_nGameID)
		{
			// Only results for this app are handled. Success just logs; m_bStoreStats was already
			// cleared when StoreStats accepted the request, so a failure reported here does not by
			// itself trigger another store.
			if (EResult.k_EResultOK == pCallback.m_eResult)
			{
				Debug.Log("StoreStats - success");
			}
			else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
			{
				// One or more stats we set broke a constraint. They've been reverted,
				// and we should re-iterate the values now to keep in sync.
				Debug.Log("StoreStats - some failed to validate");
				// Fake up a callback here so that we re-load the values.
				UserStatsReceived_t callback = new UserStatsReceived_t();
				// The built callback carries OK and this app's game ID, so it passes both checks
				// in OnUserStatsReceived, which then reads achievements and stats back from
				// Steam's copy after the rejected values were reverted.
				callback.m_eResult = EResult.k_EResultOK;
				callback.m_nGameID = (ulong)m_GameID;
				// Runs synchronously inside this handler. It sets m_bStatsValid, which is already
				// true at this point, and refreshes every m_bAchieved from Steam.
				OnUserStatsReceived(callback);
			}
			else
			{
				// Other failures only log. Nothing here retries the upload; a new store happens
				// only when m_bStoreStats is raised again.
				Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
			}
		}
	}
}
