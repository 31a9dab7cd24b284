/*
 * Reads lifetime combat totals saved in PlayerPrefs and writes them into UI Text fields once, when
 * the component starts. GetStats sums the per-weapon kill counts and the per-cause death counts
 * for the player and for the sidekick. It then picks the player's most frequent death cause and
 * turns the sums into whole-number percentages of the saved total kill count. The Text fields
 * should be assigned in the Inspector, because GetStats writes to them directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsScreen : MonoBehaviour {

	public Text EnemiesKilledTextUI;

	public Text PlayerEnemyKillTextUI;
	public Text PlayerEnemyKillPercentageTextUI;

	public Text PlayerDeathsTextUI;
	public Text PlayerDeathMostCommonTypeTextUI;
	/// <summary>
	/// One of these eight messages is copied into the most-common-death label, chosen by which
	/// Deaths entry has the highest count. As public fields, values set in the Inspector replace
	/// these defaults.
	/// </summary>
	public string killedMostOftenByBulletTextUI = "most often killed by bullet fire!";
	public string killedMostOftenByRocketTextUI = "most often killed by rocket attack!";
	public string killedMostOftenByFlameTextUI = "most often killed by burning to death!";
	public string killedMostOftenByGrenadeTextUI = "most often killed by grenade shrapnel!";
	public string killedMostOftenByKnifeTextUI = "most often killed by knife stabs!";
	public string killedMostOftenByMineTextUI = "most often killed by stepping on landmines!";
	public string killedMostOftenByExplosionTextUI = "most often killed by explosions!";
	public string killedMostOftenByTouchTextUI = "most often killed by being bitch slapped!";

	public Text SidekickEnemyKillTextUI;
	public Text SidekickEnemyKillPercentageTextUI;

	public Text SidekickRescuedUI;
	public Text SidekickKilledUI;
	public Text SidekickSurvivalPercentageUI;

	
	/// <summary>
	/// These hold whole-number percentages stored as float, along with their "( n% )" label forms,
	/// and are all set inside GetStats.
	/// </summary>
	private float playerEnemyKillPercentage;
	private string playerEnemyKillPercentageString;

	private float sidekickEnemyKillPercentage;
	private string sidekickEnemyKillPercentageString;

	/// <summary>
	/// The order of the entries fixes each cause's index in playerDeaths. numEntries comes last, so
	/// it equals the number of causes (eight) and sizes the array.
	/// </summary>
	private enum Deaths
	{
		Bullets,
		Rockets,
		Flames,
		Grenades,
		Knife,
		Mines,
		Explosions,
		ByTouch,
		numEntries
	}

	private int[] playerDeaths;

	private int result;

	/// <summary>
	/// Stats are read only here, so values saved later are not picked up by this instance.
	/// </summary>
	void Start () {
		GetStats ();
	}
	
	void Update () {
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a key that was never saved. On a fresh install every number
	/// therefore shows zero, and the most-common-death label keeps its existing text.
	/// </summary>
	void GetStats(){

		// Get Player Stats
		//enemiesKilled
		int enemiesKilled = PlayerPrefs.GetInt ("totalEnemiesKilled");
		// The "n0" format adds group separators and no decimals; for example, 12345 becomes
		// "12,345" under an English culture.
		EnemiesKilledTextUI.text = enemiesKilled.ToString("n0");

		// get player kill types
		int enemiesKilledByBullets = PlayerPrefs.GetInt ("totalPlayerBulletsKills");
		int enemiesKilledByRockets = PlayerPrefs.GetInt ("totalPlayerRocketsKills");
		int enemiesKilledByFlames = PlayerPrefs.GetInt ("totalPlayerFlamesKills");
		int enemiesKilledByGrenades = PlayerPrefs.GetInt ("totalPlayerGrenadesKills");
		int enemiesKilledByKnife = PlayerPrefs.GetInt ("totalPlayerKnifeKills");
		// Only these five weapon types count toward the player's own kills, so this sum can be
		// below enemiesKilled.
		int totalPlayerEnemyKills = enemiesKilledByBullets + enemiesKilledByRockets + enemiesKilledByFlames + enemiesKilledByGrenades + enemiesKilledByKnife;

		// get player death types
		int deathsByBullets = PlayerPrefs.GetInt("totalPlayerDeathsByBullets");
		int deathsByRockets = PlayerPrefs.GetInt("totalPlayerDeathsByRockets");
		int deathsByFlames = PlayerPrefs.GetInt("totalPlayerDeathsByFlames");
		int deathsByGrenades = PlayerPrefs.GetInt("totalPlayerDeathsByGrenades");
		int deathsByKnife = PlayerPrefs.GetInt("totalPlayerDeathsByKnife");
		int deathsByMines = PlayerPrefs.GetInt("totalPlayerDeathsByMines");
		int deathsByExplosions = PlayerPrefs.GetInt("totalPlayerDeathsByExplosions");
		int deathsByTouch = PlayerPrefs.GetInt("totalPlayerDeathsByEnemyTouch");
		// Unlike the kill sum, this death total also includes mines, explosions and enemy touch.
		int totalPlayerDeaths = deathsByBullets + deathsByRockets + deathsByFlames + deathsByGrenades + deathsByKnife + deathsByMines + deathsByExplosions + deathsByTouch;
		PlayerDeathsTextUI.text = totalPlayerDeaths.ToString("n0");

		string stat = null;

		// Store the death count for each type; the index
		// of the greatest count is the Deaths value
		playerDeaths = new int[(int)Deaths.numEntries];
		playerDeaths[(int)Deaths.Bullets] = deathsByBullets;
		playerDeaths[(int)Deaths.Rockets] = deathsByRockets;
		playerDeaths[(int)Deaths.Flames] = deathsByFlames;
		playerDeaths[(int)Deaths.Grenades] = deathsByGrenades;
		playerDeaths[(int)Deaths.Knife] = deathsByKnife;
		playerDeaths[(int)Deaths.Mines] = deathsByMines;
		playerDeaths[(int)Deaths.Explosions] = deathsByExplosions;
		playerDeaths[(int)Deaths.ByTouch] = deathsByTouch;

		// Because the index starts at -1 and the best count at 0, a cause is chosen only if its
		// count is above zero. If every count is zero, nothing is picked.
		int iHighestKillType = -1;
		int deaths = 0;

		// The strict greater-than keeps the earlier index on a tie; for example, 4 Rockets deaths
		// and 4 Knife deaths pick Rockets.
		for (int i=0; i<(int)Deaths.numEntries; i++) {
			if (playerDeaths[i] > deaths) {
				deaths = playerDeaths[i];
				iHighestKillType = i;
			}
		}	

		if (iHighestKillType >= 0) {
			
			Deaths _statPlayerKilledByType = (Deaths)iHighestKillType;
			Debug.Log ("HighestKillType=" + _statPlayerKilledByType);

			// Each comparison checks the enum's name against one literal, ignoring case. The
			// literals spell the eight enum names, so exactly one comparison yields 0, and the
			// else-if chain below maps it to its message.
			int comparisonBullets = string.Compare(_statPlayerKilledByType.ToString(), "Bullets", true);
			int comparisonRockets = string.Compare(_statPlayerKilledByType.ToString(), "Rockets", true);
			int comparisonFlames = string.Compare(_statPlayerKilledByType.ToString(), "Flames", true);
			int comparisonGrenades = string.Compare(_statPlayerKilledByType.ToString(), "Grenades", true);
			int comparisonKnife = string.Compare(_statPlayerKilledByType.ToString(), "Knife", true);
			int comparisonMines = string.Compare(_statPlayerKilledByType.ToString(), "Mines", true);
			int comparisonExplosions = string.Compare(_statPlayerKilledByType.ToString(), "Explosions", true);
			int comparisonTouch = string.Compare(_statPlayerKilledByType.ToString(), "ByTouch", true);

			if (comparisonBullets == 0) {
				stat = killedMostOftenByBulletTextUI;
			} else if (comparisonRockets == 0) {
				stat = killedMostOftenByRocketTextUI;
			} else if (comparisonFlames == 0) {
				stat = killedMostOftenByFlameTextUI;
			} else if (comparisonGrenades == 0) {
				stat = killedMostOftenByGrenadeTextUI;
			} else if (comparisonKnife == 0) {
				stat = killedMostOftenByKnifeTextUI;
			} else if (comparisonMines == 0) {
				stat = killedMostOftenByMineTextUI;
			} else if (comparisonExplosions == 0) {
				stat = killedMostOftenByExplosionTextUI;
			} else if (comparisonTouch == 0) {
				stat = killedMostOftenByTouchTextUI;
			} 
			Debug.Log ("statPlayerKilledMostOftenBy=" + stat);
			PlayerDeathMostCommonTypeTextUI.text = stat.ToString();
		}

		playerEnemyKillPercentage = 0;
		if (enemiesKilled > 0) {
			// The cast truncates rather than rounds: 2 kills out of 3 gives 66.66…, which becomes
			// 66. The float cast keeps the division from being integer division, which would give
			// 0 for any share below the whole.
			playerEnemyKillPercentage = (int) (totalPlayerEnemyKills/(float)enemiesKilled * 100);
		}
		// Shown below as it is, unless the total exceeds the summed weapon kills, where the
		// inverted sidekick share replaces it.
		playerEnemyKillPercentageString = "( "+playerEnemyKillPercentage+"% )"; 

		// Get Sidekick Stats
		int sidekickEnemiesKilledByBullets = PlayerPrefs.GetInt ("totalSidekickBulletsKills");
		int sidekickEnemiesKilledByRockets = PlayerPrefs.GetInt ("totalSidekickRocketsKills");
		int sidekickEnemiesKilledByFlames = PlayerPrefs.GetInt ("totalSidekickFlamesKills");
		int sidekickEnemiesKilledByGrenades = PlayerPrefs.GetInt ("totalSidekickGrenadesKills");
		int sidekickEnemiesKilledByKnife = PlayerPrefs.GetInt ("totalSidekickKnifeKills");
		int totalSidekickEnemyKills = sidekickEnemiesKilledByBullets + sidekickEnemiesKilledByRockets + sidekickEnemiesKilledByFlames + sidekickEnemiesKilledByGrenades + sidekickEnemiesKilledByKnife;

		int deathsBySidekickBullets = PlayerPrefs.GetInt("totalSidekickDeathsByBullets");
		int deathsBySidekickRockets = PlayerPrefs.GetInt("totalSidekickDeathsByRockets");
		int deathsBySidekickFlames = PlayerPrefs.GetInt("totalSidekickDeathsByFlames");
		int deathsBySidekickGrenades = PlayerPrefs.GetInt("totalSidekickDeathsByGrenades");
		int deathsBySidekickKnife = PlayerPrefs.GetInt("totalSidekickDeathsByKnife");
		int deathsBySidekickMines = PlayerPrefs.GetInt("totalSidekickDeathsByMines");
		int deathsBySidekickExplosions = PlayerPrefs.GetInt("totalSidekickDeathsByExplosions");
		int deathsBySidekickTouch = PlayerPrefs.GetInt("totalSidekickDeathsByEnemyTouch");
		int totalSidekickDeaths = deathsBySidekickBullets + deathsBySidekickRockets + deathsBySidekickFlames + deathsBySidekickGrenades + deathsBySidekickKnife + deathsBySidekickMines + deathsBySidekickExplosions + deathsBySidekickTouch;

		sidekickEnemyKillPercentage = 0;
		if (enemiesKilled > 0) {
			// The sidekick's summed weapon kills get the same truncated share. With a saved total
			// of 0, both shares stay 0 and no division happens.
			sidekickEnemyKillPercentage = (int) (totalSidekickEnemyKills/(float)enemiesKilled * 100);
		}
		sidekickEnemyKillPercentageString = "( "+sidekickEnemyKillPercentage+"% )";

		// When the saved total exceeds the summed per-weapon kills, the kills no weapon counted go
		// to one side; otherwise both sides show their summed kills and shares.
		if (enemiesKilled > (totalPlayerEnemyKills + totalSidekickEnemyKills)) {
			// The flag is fixed to true, so the remaining kills go to the player. For example, a
			// total of 100 with a player sum of 40 and a sidekick sum of 30 shows the sidekick as
			// 30 "( 30% )" and the player as 100 − 30 = 70 "( 70% )".
			bool playerWinning = true;
			// decide which side gets the remaining kills
			if (playerWinning) {
				SidekickEnemyKillTextUI.text = totalSidekickEnemyKills.ToString("n0");
				SidekickEnemyKillPercentageTextUI.text = sidekickEnemyKillPercentageString.ToString();

				// Calculate remaining amounts and present to player
				int playerEnemyKills = enemiesKilled - totalSidekickEnemyKills;

				// This value comes from the truncated sidekick share, so the two labels add to
				// exactly 100%; for example, 33 gives 67.
				int invertPercentage = 100 - (int)sidekickEnemyKillPercentage;
				playerEnemyKillPercentageString = "( "+invertPercentage+"% )";

				PlayerEnemyKillTextUI.text = playerEnemyKills.ToString("n0");
				PlayerEnemyKillPercentageTextUI.text = playerEnemyKillPercentageString.ToString();
			} else {
				PlayerEnemyKillTextUI.text = totalPlayerEnemyKills.ToString("n0");
				PlayerEnemyKillPercentageTextUI.text = playerEnemyKillPercentageString.ToString();

				// Calculate remaining amounts and present to sidekick
				int sidekickEnemyKills = enemiesKilled - totalPlayerEnemyKills;

				int invertPercentage = 100 - (int)playerEnemyKillPercentage;
				sidekickEnemyKillPercentageString = "( "+invertPercentage+"% )";

				SidekickEnemyKillTextUI.text = sidekickEnemyKills.ToString("n0");
				SidekickEnemyKillPercentageTextUI.text = sidekickEnemyKillPercentageString.ToString();
			}
		} else {
			// Each row shows its own sum and truncated share unchanged.
			PlayerEnemyKillTextUI.text = totalPlayerEnemyKills.ToString("n0");
			PlayerEnemyKillPercentageTextUI.text = playerEnemyKillPercentageString.ToString();
			SidekickEnemyKillTextUI.text = totalSidekickEnemyKills.ToString("n0");
			SidekickEnemyKillPercentageTextUI.text = sidekickEnemyKillPercentageString.ToString();
		}

		// sidekick rescued
		int sidekickRescued = PlayerPrefs.GetInt ("totalCommandosRescued");
		SidekickRescuedUI.text = sidekickRescued.ToString("n0");

		// sidekick survival
		float sidekickSurvivalPercentage = 0;
		if (sidekickRescued > 0) {
			// Survival is the truncated share of rescued sidekicks minus sidekick deaths. For
			// example, 10 rescued and 3 deaths gives 7/10, which shows as 70. If none were
			// rescued, the value stays 0 and the division is skipped.
			sidekickSurvivalPercentage = (int)(((float)(sidekickRescued-totalSidekickDeaths) / (float)sidekickRescued)*100);	
		}
		string sidekickSurvivalPercentageString = sidekickSurvivalPercentage + "%";
		
		// The sidekick death total shown here is the same eight-cause sum used in the survival
		// share above.
		SidekickKilledUI.text = totalSidekickDeaths.ToString("n0");
		SidekickSurvivalPercentageUI.text = sidekickSurvivalPercentageString.ToString();

		Debug.Log("Stats Loaded!");
	}
}
