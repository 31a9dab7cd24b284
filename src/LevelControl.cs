/*
 * Runs one level in a Unity scene. Awake resets the per-level static counters, reads saved
 * progress and records the single instance that the static methods reach through. Start can show
 * intro text, then spawns the configured waves one at a time and waits until every enemy of a wave
 * is gone before the next one. Each frame, Update tests the win condition chosen in the inspector;
 * once the static isLevelComplete turns true, it starts doLevelComplete, which saves progress and
 * loads the completion scene. Other scripts report events through the static Increment methods and
 * end the level in defeat through GameOver. Both the win path and the defeat path end in
 * SaveStats, which adds the counters to stored PlayerPrefs totals and sends analytics events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rotorz.PixelCameraKit;
using UnityEngine.Analytics;

// Script to spawn in waves
public class LevelControl : MonoBehaviour
{
    // ****************************************************************************************
    [Header("-------------------- CAMERA AND AUDIO", order = 1)]
    [Space(0, order = 0)]
    [Space(5, order = 2)]
    public AudioSource dragMainCameraHere;             // Drag audiosource that is on main camera into here
    /// <summary>
    /// Awake assigns this clip to the camera source and plays it, using dragMainCameraHere
    /// directly, so that source must be set in the inspector.
    /// </summary>
    public AudioClip normalMusic;                      // Drag normal music into here
    /// <summary>
    /// doLevelComplete swaps this clip onto the same camera source, so it replaces the normal music
    /// rather than playing over it.
    /// </summary>
    public AudioClip successMusic;                     // Drag success music into here
    /// <summary>
    /// _gameOver swaps this clip onto the same camera source at the very start of the defeat
    /// sequence.
    /// </summary>
    public AudioClip failureMusic;                     // Drag failure music into here
    /// <summary>
    /// Static, so it survives scene loads; Start clears it before the first Update can read it. Any
    /// win check in Update may set it, Update then starts doLevelComplete, and SaveStats reads it
    /// to choose between the missionComplete and missionFailed analytics events.
    /// </summary>
    public static bool isLevelComplete;
    private bool hasLevelCompleteSequenceBeenStarted;  // used to stop the coRoutine from being repeatedly started
    /// <summary>
    /// Filled in Awake from the highestLevel key, which reads as 0 when nothing has been saved.
    /// doLevelComplete compares thisLevelNumberIs against it and only overwrites the saved key when
    /// the level number is larger.
    /// </summary>
    public static int highestSavedLevel;

    // ****************************************************************************************
    [Space(5, order = 2)]
    [Space(0, order = 0)]
    [Header("-------------------- LEVEL WIN CONDITIONS", order = 1)]
    public int thisLevelNumberIs;                 // Set This To The Current Level Number.
    /// <summary>
    /// Cleared in Awake and set by _gameOver. Update only runs the slow-motion ramp while this is
    /// true, so Time.timeScale is only changed after a defeat.
    /// </summary>
    public static bool hasPlayerLostTheGame;

    public WinConditions winConditionType;        // Drop down list to select a mission win condtion
    /// <summary>
    /// String form of winConditionType, filled by the switch in Awake. Update and Start compare it
    /// against literal names, so each literal there must match the spelling written in Awake
    /// exactly, or that condition is never tested.
    /// </summary>
    string selectedWinCondition;
    [SerializeField]
    string killSpecificEnemyGameObject;           // This is the name of the boss in the scene Hierarchy
    /// <summary>
    /// Scratch result of that per-frame lookup, overwritten on every frame the condition is tested.
    /// </summary>
    GameObject searchForSpecificEnemyToKillInGame;

    /// <summary>
    /// Key numbers are 1-based: Update checks entry n against slot n-1 of
    /// KeyInventory.myListOfKeyValues, so a list of {2, 5} needs slots 1 and 4 to be true. An empty
    /// list never satisfies the CollectKeys condition, because the completion test sits inside the
    /// loop.
    /// </summary>
    [SerializeField]
    protected int[] keyNumsToCollectList;         // numbers of the keys to collect to win a mission

    /// <summary>
    /// Compared with the static killsOnThisLevel, which counts every IncrementKillTotal call since
    /// Awake. A value of 0 completes a KillNumberOfEnemies level on its first frame.
    /// </summary>
    [SerializeField]
    protected int KillNumberOfEnemies;            // the amount of enemies to kill to win the mission


    public LevelIsInMissionPack missionPackType;  // drop down menu to choose which mission pack this level is from

    /// <summary>
    /// Awake maps missionPackType to a number from 0 to 11, and SaveStats writes that number to the
    /// currentMissionPack key.
    /// </summary>
    public static int currentMissionPack;         // Used to save the current level if leaving and coming back


    // ****************************************************************************************
    [Header("-------------------- ANIMATIONS", order = 1)]
    [SerializeField]
    [Space(5, order = 2)]
    [Space(0, order = 0)]
    protected Animator levelCompleteAnimation;
    [SerializeField]
    protected AudioSource levelCompleteSfx;
    [SerializeField]
    protected Animator gameOverAnimation;
    [SerializeField]
    protected AudioSource gameOverSfx;
    /// <summary>
    /// _gameOver writes gameOverTextMessage into this label just before the game-over trigger
    /// fires, so the label must be assigned for the defeat sequence to reach the reload.
    /// </summary>
    public Text gameOverTextUI;
    public Animator missionSummaryAnimation;
    public AudioClip missionSummarySfx;


    // ****************************************************************************************
    [Space(0, order = 0)]
    [Header("-------------------- START TEXT", order = 1)]
    [Space(5, order = 2)]
    public bool showStartTextForNoneWaveLevel;
    /// <summary>
    /// When showStartTextForNoneWaveLevel is set, Start shows this text in the HUD wave text for
    /// three seconds. It also stores the text as the HUD level objective, and Start does not clear
    /// the objective afterwards.
    /// </summary>
    public string startTextForNoneWaveLevel;


    // ****************************************************************************************
    [Space(5, order = 2)]
    [Space(0, order = 0)]
    [SerializeField]
    [Header("-------------------- SPAWN POINTS", order = 1)]
    protected Transform spawnPoint;
    [SerializeField]
    protected Wave[] waves;
    /// <summary>
    /// Set by the wave loop, or by Update when no wave is left to run, once waveNumber has reached
    /// waves.Length. For DefeatWavesAndKillEnemies, Update only completes the level when this is
    /// true and the tagged enemy count is at or below numEnemiesOnSceneToWin.
    /// </summary>
    bool allWavesHaveBeenDefeated;
    /// <summary>
    /// Only set to true in Start when waves is not empty. The wave loop, and the
    /// DefeatWavesAndKillEnemies check in Update once no wave is left, set it to false.
    /// </summary>
    bool runWavesOnThisLevel;


    // ****************************************************************************************
    // Audio CLIPS
    [SerializeField]
    protected HUD hud;
    [SerializeField]
    protected GameObject spawnEffect;
    [SerializeField]
    protected AudioSource msgSFX;


    // ****************************************************************************************
    // Kill enemies win condition
    public int numEnemiesOnSceneToWin;
    /// <summary>
    /// Refreshed every frame from the tag search once counting has started. It is public and
    /// static, so it can be read outside this class, and it keeps its last value across scene loads
    /// until counting starts again.
    /// </summary>
    public static int numEnemiesOnScene;
    /// <summary>
    /// Set by Start after timeToWaitBeforeCountingBegins has passed. Until then, Update skips the
    /// enemy count, so a level cannot pass on the zero count it has before any enemy has appeared.
    /// </summary>
    bool startCountingEnemies;
    GameObject[] enemyList;
    bool allEnemiesHaveBeenKilled;


    // ****************************************************************************************
    public static bool touchToWinComplete;

	// ****************************************************************************************
	// The following statics track levelcontrol level by level stats for kills/deaths/registers
	public static int killsOnThisLevel;
	/// <summary>
	/// Like every counter in this block, it is zeroed in Awake, raised through a static Increment
	/// method and added to a stored total in SaveStats, so its value only covers the current
	/// attempt at the level.
	/// </summary>
	public static int rescuesOnThisLevel;
	public static int xpOnThisLevel;

    //*****************FRIENDLY **********************

    //Player attack statics
    public static int playerBulletsFiredOnThisLevel;
    public static int playerRocketsFiredOnThisLevel;
    public static int playerFlamesFiredOnThisLevel;
    public static int playerGrenadesThrownOnThisLevel;
    public static int playerKnifeStabsOnThisLevel;

   //Player bullets that hit statics
   public static int playerBulletsHitOnThisLevel;
   public static int playerRocketsHitOnThisLevel;
   public static int playerFlamesHitOnThisLevel;
   public static int playerGrenadesHitOnThisLevel;
   public static int playerKnifeHitOnThisLevel;

     //Player kills statics
    public static int playerBulletsThatKilledOnThisLevel;
    public static int playerRocketsThatKilledOnThisLevel;
    public static int playerFlamesThatKilledOnThisLevel;
    public static int playerGrenadesThatKilledOnThisLevel;
    public static int playerKnifeStabsThatKilledOnThisLevel;

     //Player death statics
    public static int playerBulletDeaths;
    public static int playerRocketDeaths;
    public static int playerFlameDeaths;
    public static int playerGrenadeDeaths;
    public static int playerKnifeStabDeaths;
    public static int playerMineDeaths;
    public static int playerExplosionDeaths;
    public static int playerTouchedByEnemyDeaths;

    //Sidekick attack statics
    public static int sidekickBulletsFiredOnThisLevel;
    public static int sidekickRocketsFiredOnThisLevel;
    public static int sidekickFlamesFiredOnThisLevel;
    public static int sidekickGrenadesThrownOnThisLevel;
    public static int sidekickKnifeStabsOnThisLevel;

    //Sidekick bullets that hit statics
    public static int sidekickBulletsHitOnThisLevel;
    public static int sidekickRocketsHitOnThisLevel;
    public static int sidekickFlamesHitOnThisLevel;
    public static int sidekickGrenadesHitOnThisLevel;
    public static int sidekickKnifeHitOnThisLevel;

    //Sidekick kills statics
    public static int sidekickBulletsThatKilledOnThisLevel;
    public static int sidekickRocketsThatKilledOnThisLevel;
    public static int sidekickFlamesThatKilledOnThisLevel;
    public static int sidekickGrenadesThatKilledOnThisLevel;
    public static int sidekickKnifeStabsThatKilledOnThisLevel;

    //Sidekick death statics
    public static int sidekickBulletDeaths;
    public static int sidekickRocketDeaths;
    public static int sidekickFlameDeaths;
    public static int sidekickGrenadeDeaths;
    public static int sidekickKnifeStabDeaths;
    public static int sidekickMineDeaths;
    public static int sidekickExplosionDeaths;
    public static int sidekickTouchedByEnemyDeaths;

    //************************************ENEMY STATS *************************************

    //Enemy attack statics
    public static int enemyBulletsFiredOnThisLevel;
    public static int enemyRocketsFiredOnThisLevel;
    public static int enemyFlamesFiredOnThisLevel;
    public static int enemyGrenadesThrownOnThisLevel;
    public static int enemyKnifeStabsOnThisLevel;

    //Enemy bullets that hit statics
    public static int enemyBulletsHitOnThisLevel;
    public static int enemyRocketsHitOnThisLevel;
    public static int enemyFlamesHitOnThisLevel;
    public static int enemyGrenadesHitOnThisLevel;
    public static int enemyKnifeHitOnThisLevel;
    public static int enemyTouchedHitOnThisLevel;

    //Enemy kills statics
    public static int enemyBulletsThatKilledOnThisLevel;
    public static int enemyRocketsThatKilledOnThisLevel;
    public static int enemyFlamesThatKilledOnThisLevel;
    public static int enemyGrenadesThatKilledOnThisLevel;
    public static int enemyKnifeStabsThatKilledOnThisLevel;
    public static int enemyTouchesThatKilledOnThisLevel;

    //Enemy death statics
    public static int enemyBulletDeaths;
    public static int enemyRocketDeaths;
    public static int enemyFlameDeaths;
    public static int enemyGrenadeDeaths;
    public static int enemyKnifeStabDeaths;
    public static int enemyMineDeaths;
    public static int enemyExplosionDeaths;




    // ****************************************************************************************
    // Setup Game Over text here
    [Space(5, order = 2)]
    [Space(0, order = 0)]
	[Header ("-------------------- GAME OVER MESSAGES", order = 1)]
	public string GameOverDeathByTouch = "You've been Bitch Slapped!";
    public string GameOverDeathByBullet = "Shot down in a Blaze of Glory!";
    public string GameOverDeathByRocket = "Death by Rocket!";
    public string GameOverDeathByGrenade = "Hit by Shrapnel!";
    public string GameOverDeathByFlame = "You Burned Alive!";
    public string GameOverDeathByKnife = "You've been Knifed to Death!";
    public string GameOverDeathByLandmine = "You stepped on a Landmine!";
    public string GameOverDeathByExplosion = "Ouch that's gotta hurt!";

    /// <summary>
    /// Static copies of the inspector messages above, filled in Awake so that the static
    /// SetGameOverText can reach them. They stay null until some LevelControl has run Awake.
    /// </summary>
    public static string GameOverDeathByTouchStatic;
    public static string GameOverDeathByBulletStatic;
    public static string GameOverDeathByRocketStatic;
    public static string GameOverDeathByGrenadeStatic;
    public static string GameOverDeathByFlameStatic;
    public static string GameOverDeathByKnifeStatic;
    public static string GameOverDeathByLandmineStatic;
    public static string GameOverDeathByExplosionStatic;


    // ****************************************************************************************
    [Space(0, order = 0)]
    [Header("-------------------- DEATH SLOW MOTION", order = 1)]
    [Space(5, order = 2)]
    public bool isDeathInSlowMotion = true;
    /// <summary>
    /// Lower bound of the death ramp: Update keeps lowering Time.timeScale while SlowMotion is set
    /// and the scale is still above this value.
    /// </summary>
    public float SlowMotionTimeScale = 0.3f;

    /// <summary>
    /// Step applied to Time.timeScale once per frame, so the length of the ramp depends on frame
    /// rate. Going from 1.0 down to 0.3 takes about 35 frames, roughly 0.6 seconds at 60 frames per
    /// second, and the climb back takes about the same.
    /// </summary>
    float SlowMotionIncrement = 0.02f;

    /// <summary>
    /// Direction flag for the ramp. _gameOver sets it for the first 0.7 scaled seconds after a
    /// defeat, then clears it so that Update raises the scale back toward 1.
    /// </summary>
    bool SlowMotion;


    // ************************************************************************************
    [Space(0, order = 0)]
    [Header("-------------------- UNLOCK PLAYER ON LEVEL COMPLETE", order = 1)]
    [Space(5, order = 2)]
    public bool UnlockPlayerOnLevelComplete;
    /// <summary>
    /// Number inserted into the unlock key, so a value of 3 reads and writes player3Unlocked.
    /// </summary>
    public int UnlockPlayerNumber;
    /// <summary>
    /// Holds the stored unlock flag that doLevelComplete reads. A value of 0 means the player is
    /// not yet unlocked, which is also what PlayerPrefs returns for a missing key.
    /// </summary>
    int UnlockPlayerSaveStaus;
    /// <summary>
    /// Read from the playerSelected key in Awake, and 0 when that key is unset. SaveStats and the
    /// analytics use it to build per-player keys such as player0TotalKills or player0XP.
    /// </summary>
    int currentPlayerSelected;

    /// <summary>
    /// Gates the per-player totals in SaveStats. It starts true, and no code here changes it.
    /// </summary>
    bool saveCurrentPlayerStats = true;



    public static int currentPlayerTotalKills;
    public static int currentPlayerTotalRescues;
    public static int currentPlayerTotalXP;


    /// <summary>
    /// Set in Awake. The static GameOver and SaveStats reach instance members through it, so they
    /// need a LevelControl in the loaded scene that has already run Awake. If two exist, the one
    /// whose Awake ran last is used.
    /// </summary>
    protected static LevelControl instance;
    /// <summary>
    /// Zero-based index of the wave being run. It only advances after every enemy of the current
    /// wave is gone; reaching waves.Length marks all waves as done, both for the wave loop and for
    /// the check in Update.
    /// </summary>
    protected int waveNumber;




	/// <summary>
	/// Measured in scaled time, so any stretch of slow motion lengthens the real wait before the
	/// scene reloads.
	/// </summary>
	public float waitSecondsBeforeGameOverRestart = 2f;
    /// <summary>
    /// Scaled seconds between the completion effects starting and the load of
    /// gotoSceneNameOnComplete.
    /// </summary>
    public float secondsToWaitBeforeLevelComplete = 1f;
    /// <summary>
    /// Loaded by name through SceneManager, so a scene with this name must be included in the
    /// build.
    /// </summary>
    public string gotoSceneNameOnComplete = "LevelComplete-001";

    /// <summary>
    /// Start waits this many seconds before enemy counting begins for the two kill-all conditions.
    /// The wave loop sits after that same wait, so waves on those levels also start only once it
    /// has passed.
    /// </summary>
    public float timeToWaitBeforeCountingBegins = 30;

    /// <summary>
    /// Shown by _gameOver. SetGameOverText replaces it, and Start restores this default, because a
    /// static keeps the previous death's message across the reload.
    /// </summary>
    public static string gameOverTextMessage = "You Died!";

    /// <summary>
    /// Entry point for other scripts to end the level in defeat. It runs _gameOver on the current
    /// instance, so it needs Awake to have set instance first.
    /// </summary>
    public static void GameOver()
    {
        // The coroutine belongs to the instance, so Unity stops it if that object is destroyed or
        // deactivated before the reload.
        instance.StartCoroutine(instance._gameOver());
    }

    /// <summary>
    /// Defeat sequence: switch to the failure music, start slow motion, wait, show the message and
    /// the animation, save the stats, wait again, then reload the current scene by its build index.
    /// </summary>
    protected IEnumerator _gameOver()
    {
        // Triggers animation if game over is from player death
        hasPlayerLostTheGame = true;
      
        // The failure clip replaces whatever the camera source is playing at that moment.
        dragMainCameraHere.clip = failureMusic;
        dragMainCameraHere.Play();

        // Together with hasPlayerLostTheGame, set just above, this makes Update lower
        // Time.timeScale each frame. It only has an effect when isDeathInSlowMotion is on.
        SlowMotion = true;

        // Scaled time, so as the ramp slows the game these 0.7 seconds take longer in real time.
        yield return new WaitForSeconds(0.7f);

        // gameOverSfx is played directly, so it must be assigned in the inspector.
        gameOverSfx.Play();

        // Clearing the flag turns the ramp around. Time.timeScale is global and keeps its value
        // across scene loads, so the climb back to 1 in Update is what restores normal speed.
        SlowMotion = false;

        if (gameOverTextUI.text != null)
        {
            // The message comes from gameOverTextMessage, which SetGameOverText sets from the
            // cause of death. If SetGameOverText was not called, the default restored in Start is
            // shown.
            gameOverTextUI.text = gameOverTextMessage.ToString();
        }

        if (gameOverAnimation != null)
        {
            // The trigger only fires when an Animator is assigned; the text and the sound above do
            // not depend on it.
            gameOverAnimation.SetTrigger(AnimatorPropertyKeys.GameOver);
        }

        // Runs before the reload, so the counters from this attempt are added to the stored totals
        // before Awake zeroes them again. With isLevelComplete false, it sends the missionFailed
        // events.
        SaveStats();

        // The ramp back to normal speed normally finishes during this wait, before the same scene
        // loads again.
        yield return new WaitForSeconds(waitSecondsBeforeGameOverRestart);

        // The scene will reset back to game scene after player death
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }



    /// <summary>
    /// Maps a cause-of-death code to the message that _gameOver will show. Any code outside 0 to 6,
    /// negative ones included, falls through to the explosion text. It reads the static copies
    /// filled in Awake, so calling it before any Awake throws on a null string.
    /// </summary>
    public static void SetGameOverText (int whatTypeOfBullet)
    {
        if (whatTypeOfBullet == 0) //Touch
        {
            gameOverTextMessage = GameOverDeathByTouchStatic.ToString();
        }
        else if (whatTypeOfBullet == 1) // Bullet
        {
            gameOverTextMessage = GameOverDeathByBulletStatic.ToString();
        }
        else if (whatTypeOfBullet == 2)  // Rocket
        {
            gameOverTextMessage = GameOverDeathByRocketStatic.ToString();
        }
        else if (whatTypeOfBullet == 3) // Grenade
        {
            gameOverTextMessage = GameOverDeathByGrenadeStatic.ToString();
        }
        else if (whatTypeOfBullet == 4) // Flame
        {
            gameOverTextMessage = GameOverDeathByFlameStatic.ToString();
        }
        else if (whatTypeOfBullet == 5) // Knife
        {
            gameOverTextMessage = GameOverDeathByKnifeStatic.ToString();
        }
        else if (whatTypeOfBullet == 6) // Landmine
        {
            gameOverTextMessage = GameOverDeathByLandmineStatic.ToString();
        }
        else
        {
            gameOverTextMessage = GameOverDeathByExplosionStatic.ToString(); //Explosion
        }
    }

    /// <summary>
    /// Inspector choice of win condition. Awake turns it into selectedWinCondition, and Update and
    /// Start test that string, so a new member also needs a case in Awake and a check in Update or
    /// Start.
    /// </summary>
    public enum WinConditions
    {
        /// <summary>
        /// No check in Update or Start handles None, so such a level only ends through GameOver or
        /// through other code setting isLevelComplete.
        /// </summary>
        None,
        /// <summary>
        /// Handled inside the wave loop in Start, not in Update: it completes once waveNumber has
        /// passed the last wave.
        /// </summary>
        DefeatAllWaves,
        /// <summary>
        /// Passes on the enemy count alone, once the counting wait in Start has ended, even while a
        /// wave is still spawning.
        /// </summary>
        KillAllEnemies,
        /// <summary>
        /// Needs the wave loop to have run out of waves and, in Update, the enemy count at or below
        /// the threshold.
        /// </summary>
        DefeatWavesAndKillEnemies,
        /// <summary>
        /// Completes on the first frame in which touchToWinComplete is set.
        /// </summary>
        TouchGameObject,
        KillSpecificEnemy,
        /// <summary>
        /// Needs the named object to be gone and touchToWinComplete to be set, both tested in the
        /// same frame.
        /// </summary>
        KillSpecificEnemyAndTouchGameobject,
        /// <summary>
        /// Passes once every listed key number is set in KeyInventory.
        /// </summary>
        CollectKeys,
        /// <summary>
        /// Passes when killsOnThisLevel reaches KillNumberOfEnemies.
        /// </summary>
        KillNumberOfEnemies
    }

    /// <summary>
    /// Awake turns the chosen member into currentMissionPack: None is 0, MissionPack1 to
    /// MissionPack10 are 1 to 10, and Bonus1 is 11, which is the same as each member's declared
    /// position.
    /// </summary>
    public enum LevelIsInMissionPack
    {
        None,
        MissionPack1,
        MissionPack2,
        MissionPack3,
        MissionPack4,
        MissionPack5,
        MissionPack6,
        MissionPack7,
        MissionPack8,
        MissionPack9,
        MissionPack10,
        Bonus1

    }

    /// <summary>
    /// Runs before Start. It resets the per-level statics, which otherwise keep their values from
    /// the previous scene, reads the saved player selection and progress, starts the normal music
    /// and records this object as instance.
    /// </summary>
    void Awake()
    {
        // Check for game over
        hasPlayerLostTheGame = false;

        // Check which player was selected
        currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
        

        // Start the music
        dragMainCameraHere.clip = normalMusic;
        dragMainCameraHere.Play();

        instance = this;

        // Get the current saved mission level
        highestSavedLevel = PlayerPrefs.GetInt("highestLevel");
        // The same value later decides in doLevelComplete whether the highestLevel key is
        // overwritten.
        print("Highest Saved Level = " + highestSavedLevel);

        // Print the selected win mission condition
        switch (winConditionType)
        {
            case WinConditions.None:
                selectedWinCondition = "None";
                break;
            case WinConditions.DefeatAllWaves:
                selectedWinCondition = "DefeatAllWaves";
                break;
            case WinConditions.KillAllEnemies:
                selectedWinCondition = "KillAllEnemies";
                break;
            case WinConditions.DefeatWavesAndKillEnemies:
                selectedWinCondition = "DefeatWavesAndKillEnemies";
                break;
            case WinConditions.TouchGameObject:
                selectedWinCondition = "TouchGameObject";
                break;
            case WinConditions.KillSpecificEnemy:
                selectedWinCondition = "KillSpecificEnemy";
                break;
            case WinConditions.KillSpecificEnemyAndTouchGameobject:
                selectedWinCondition = "KillSpecificEnemyAndTouchGameobject";
                break;
            case WinConditions.CollectKeys:
                selectedWinCondition = "CollectKeys";
                break;
            case WinConditions.KillNumberOfEnemies:
                selectedWinCondition = "KillNumberOfEnemies";
                break;
        }
        print("Win Condition = " + selectedWinCondition);




        // Print the selected mission pack
        switch (missionPackType)
        {
            case LevelIsInMissionPack.None:
                currentMissionPack = 0;
                break;
            case LevelIsInMissionPack.MissionPack1:
                currentMissionPack = 1;
                break;
            case LevelIsInMissionPack.MissionPack2:
                currentMissionPack = 2;
                break;
            case LevelIsInMissionPack.MissionPack3:
                currentMissionPack = 3;
                break;
            case LevelIsInMissionPack.MissionPack4:
                currentMissionPack = 4;
                break;
            case LevelIsInMissionPack.MissionPack5:
                currentMissionPack = 5;
                break;
            case LevelIsInMissionPack.MissionPack6:
                currentMissionPack = 6;
                break;
            case LevelIsInMissionPack.MissionPack7:
                currentMissionPack = 7;
                break;
            case LevelIsInMissionPack.MissionPack8:
                currentMissionPack = 8;
                break;
            case LevelIsInMissionPack.MissionPack9:
                currentMissionPack = 9;
                break;
            case LevelIsInMissionPack.MissionPack10:
                currentMissionPack = 10;
                break;
            case LevelIsInMissionPack.Bonus1:
                currentMissionPack = 11;
                break;
        }
        Debug.Log("Current Mission Pack = " + currentMissionPack);


        // Reset/Reinitialize all kills on this level for ANALYTICS startup
        // THIS DOES NOT SAVE ANY STATS!  Just initializes them when the level loads
        killsOnThisLevel = 0;
		// These counters are static, so loading a scene does not clear them. Without this block, a
		// level would start with the previous attempt's counts, and SaveStats would add those
		// counts to the totals a second time.
		rescuesOnThisLevel = 0;
        xpOnThisLevel = 0;

        playerBulletsFiredOnThisLevel = 0;
        playerRocketsFiredOnThisLevel = 0;
        playerFlamesFiredOnThisLevel = 0;
        playerGrenadesThrownOnThisLevel = 0;
        playerKnifeStabsOnThisLevel = 0;

        playerBulletsHitOnThisLevel = 0;
        playerRocketsHitOnThisLevel = 0;
        playerFlamesHitOnThisLevel = 0;
        playerGrenadesHitOnThisLevel = 0;
        playerKnifeHitOnThisLevel = 0;

        playerBulletsThatKilledOnThisLevel = 0;
        playerRocketsThatKilledOnThisLevel = 0;
        playerFlamesThatKilledOnThisLevel = 0;
        playerGrenadesThatKilledOnThisLevel = 0;
        playerKnifeStabsThatKilledOnThisLevel = 0;

        playerBulletDeaths = 0;
        playerRocketDeaths = 0;
        playerFlameDeaths = 0;
        playerGrenadeDeaths = 0;
        playerKnifeStabDeaths = 0;
        playerMineDeaths = 0;
        playerExplosionDeaths = 0;
        playerTouchedByEnemyDeaths = 0;



        sidekickBulletsFiredOnThisLevel = 0;
        sidekickRocketsFiredOnThisLevel = 0;
        sidekickFlamesFiredOnThisLevel = 0;
        sidekickGrenadesThrownOnThisLevel = 0;
        sidekickKnifeStabsOnThisLevel = 0;

        sidekickBulletsHitOnThisLevel = 0;
        sidekickRocketsHitOnThisLevel = 0;
        sidekickFlamesHitOnThisLevel = 0;
        sidekickGrenadesHitOnThisLevel = 0;
        sidekickKnifeHitOnThisLevel = 0;

        sidekickBulletsThatKilledOnThisLevel = 0;
        sidekickRocketsThatKilledOnThisLevel = 0;
        sidekickFlamesThatKilledOnThisLevel = 0;
        sidekickGrenadesThatKilledOnThisLevel = 0;
        sidekickKnifeStabsThatKilledOnThisLevel = 0;

        sidekickBulletDeaths = 0;
        sidekickRocketDeaths = 0;
        sidekickFlameDeaths = 0;
        sidekickGrenadeDeaths = 0;
        sidekickKnifeStabDeaths = 0;
        sidekickMineDeaths = 0;
        sidekickExplosionDeaths = 0;
        sidekickTouchedByEnemyDeaths = 0;



        enemyBulletsFiredOnThisLevel = 0;
        enemyRocketsFiredOnThisLevel = 0;
        enemyFlamesFiredOnThisLevel = 0;
        enemyGrenadesThrownOnThisLevel = 0;
        enemyKnifeStabsOnThisLevel = 0;

        enemyBulletsHitOnThisLevel = 0;
        enemyRocketsHitOnThisLevel = 0;
        enemyFlamesHitOnThisLevel = 0;
        enemyGrenadesHitOnThisLevel = 0;
        enemyKnifeHitOnThisLevel = 0;
        enemyTouchedHitOnThisLevel = 0;

        enemyBulletsThatKilledOnThisLevel = 0;
        enemyRocketsThatKilledOnThisLevel = 0;
        enemyFlamesThatKilledOnThisLevel = 0;
        enemyGrenadesThatKilledOnThisLevel = 0;
        enemyKnifeStabsThatKilledOnThisLevel = 0;
        enemyTouchesThatKilledOnThisLevel = 0;

        enemyBulletDeaths = 0;
        enemyRocketDeaths = 0;
        enemyFlameDeaths = 0;
        enemyGrenadeDeaths = 0;
        enemyKnifeStabDeaths = 0;
        enemyMineDeaths = 0;
        enemyExplosionDeaths = 0;


        // Copies the inspector messages into statics, so that the static SetGameOverText can read
        // them without an instance reference.
        GameOverDeathByTouchStatic = GameOverDeathByTouch;
        GameOverDeathByBulletStatic = GameOverDeathByBullet;
        GameOverDeathByRocketStatic = GameOverDeathByRocket;
        GameOverDeathByGrenadeStatic = GameOverDeathByGrenade;
        GameOverDeathByFlameStatic = GameOverDeathByFlame;
        GameOverDeathByKnifeStatic = GameOverDeathByKnife;
        GameOverDeathByLandmineStatic = GameOverDeathByLandmine;
        GameOverDeathByExplosionStatic = GameOverDeathByExplosion;


        currentPlayerTotalKills = 0;
        currentPlayerTotalRescues = 0;
        currentPlayerTotalXP = 0;


    }




    // *********************************BEGIN MAIN UPDATE************************************
    void Update()
    {
        // LEVEL WIN CONDITON / COMPETE TRIGGER
        // Level Win condition based on main script FIRST //
        if (isLevelComplete && !hasLevelCompleteSequenceBeenStarted)
        {
            // doLevelComplete sets hasLevelCompleteSequenceBeenStarted before its first yield, and
            // StartCoroutine runs a coroutine up to that point immediately. Later frames therefore
            // see the flag, and the sequence starts only once per scene even though
            // isLevelComplete stays true.
            StartCoroutine(doLevelComplete());
        }

        // WIN BY KILLING ENEMIES OR WIN BY DEFEATING WAVES AND KILLING ALL ENEMIES //
        if (selectedWinCondition == "KillAllEnemies" || selectedWinCondition == "DefeatWavesAndKillEnemies")
        {
            // startCountingEnemies stays false until the wait in Start ends, so early frames with
            // few or no enemies cannot pass this check.
            if (startCountingEnemies == true)
            {
                // Counts every active object tagged Enemy, not only those the wave loop spawned,
                // so enemies placed in the scene count as well. The search runs on every frame.
                enemyList = GameObject.FindGameObjectsWithTag("Enemy");
                numEnemiesOnScene = enemyList.Length;

                // Checks for win at begining, 1 or 2 enemies may have been spawned by this point
                if (numEnemiesOnSceneToWin >= numEnemiesOnScene)
                {
                    if (selectedWinCondition == "DefeatWavesAndKillEnemies")
                    {
                        // For DefeatWavesAndKillEnemies, the level completes only once the wave loop
                        // has marked the waves as defeated after the last one. A level with no waves
                        // left to run is marked here, and completes on a later frame.
                        if (allWavesHaveBeenDefeated == true)
                        {
                            isLevelComplete = true;
                        }
                        else if (waveNumber >= waves.Length)
                        {
                            allWavesHaveBeenDefeated = true;
                            runWavesOnThisLevel = false;
                        }
                    }
                    else if (selectedWinCondition == "KillAllEnemies")
                    {
                        // KillAllEnemies ignores waves entirely. It passes as soon as the count is
                        // at or below the threshold after the counting wait, even if a wave is
                        // still spawning its enemies one by one.
                        isLevelComplete = true;
                    }


                }
            }


        }

        // WIN BY TOUCHING AN OBJECT //
        if (selectedWinCondition == "TouchGameObject" && touchToWinComplete == true)
        {
            // touchToWinComplete is static and reset in Start, which runs before the first Update,
            // so a value left from a previous scene cannot complete this level.
            isLevelComplete = true;
        }





        // WIN BY KILLING A MADE UP SPECIFIC ENEMY OBJECT //
        if (selectedWinCondition == "KillSpecificEnemy")
        {
            // Runs a name lookup on every frame. If no active object with that name exists,
            // including when the name is misspelled or the object starts out inactive, the level
            // completes at once.
            searchForSpecificEnemyToKillInGame = GameObject.Find(killSpecificEnemyGameObject);

            if (searchForSpecificEnemyToKillInGame == null)
            {
                isLevelComplete = true;
            }

        }

        // WIN BY KILLING A MADE UP SPECIFIC ENEMY OBJECT AND TOUCHING A GAME OBJECT //
        if (selectedWinCondition == "KillSpecificEnemyAndTouchGameobject")
        {
            searchForSpecificEnemyToKillInGame = GameObject.Find(killSpecificEnemyGameObject);

            // Both parts are tested in the same frame, so either can be met first.
            // touchToWinComplete stays set until the next Start resets it.
            if (searchForSpecificEnemyToKillInGame == null && touchToWinComplete == true)
            {
                isLevelComplete = true;
            }

        }






        // WIN BY COLLECTING A SELECTED SET OF KEYS //
        if (selectedWinCondition == "CollectKeys")
        {
            // Counted again from zero each frame, so a key that KeyInventory clears lowers the
            // count on the next frame.
            int numberOfKeysCollected = 0;
            for (int i = 0; i < keyNumsToCollectList.Length; i++)
            {
                // tempID is the key's number, and the slot read is tempID - 1, so each listed
                // number must be at least 1 and no greater than the length of
                // KeyInventory.myListOfKeyValues.
                int tempID = keyNumsToCollectList[i];
                if (KeyInventory.myListOfKeyValues[tempID - 1])
                {
                    numberOfKeysCollected++;
                }
                // The count can only reach the list length on the last pass, so this test inside
                // the loop still requires every entry. A key number listed twice is counted for
                // both entries: {3, 3} passes with only key 3 collected.
                if (numberOfKeysCollected >= keyNumsToCollectList.Length)
                {
                    if (isLevelComplete == false)
                    {
                        isLevelComplete = true;
                    }
                }
            }
        }

        // WIN BY KILLING A NUMBER OF ENEMIES //
        if (selectedWinCondition == "KillNumberOfEnemies")
        {



            // killsOnThisLevel counts every IncrementKillTotal call since Awake. With a target of
            // 10, the level passes on the first frame after the tenth call.
            if (killsOnThisLevel >= KillNumberOfEnemies)
            {
                isLevelComplete = true;
            }
        }













        // Slow motion on player death //
        if (isDeathInSlowMotion && hasPlayerLostTheGame)
        {
            // The ramp only runs after a death. Going back up, the last step stops at 1.
            if (SlowMotion && Time.timeScale > SlowMotionTimeScale) { Time.timeScale -= SlowMotionIncrement; }
            else if (!SlowMotion && Time.timeScale < 1) { Time.timeScale = Mathf.Min(Time.timeScale + SlowMotionIncrement, 1); }
        }

    }
    // *********************************END MAIN UPDATE*************************************






    protected IEnumerator displayWaveNumber(int num)
    {

        // Flashes WAVE n 32 times, on for 0.02 and off for 0.02 scaled seconds each time, about
        // 1.28 seconds in all, and always ends with the text cleared. It runs beside the wave
        // loop, which starts it and carries on spawning without waiting for it.
        for (int i = 0; i < 32; i++)
        {
            hud.WaveText = "WAVE " + num;
            yield return new WaitForSeconds(0.02f);
            hud.WaveText = string.Empty;
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// Runs as a coroutine after Awake, so selectedWinCondition is already set. Its statements up
    /// to the first yield run before the first Update, which is why the static resets come first.
    /// The rest proceeds as timed steps: the optional start text, the enemy-count wait, then the
    /// wave loop.
    /// </summary>
    protected IEnumerator Start()
    {
        // Reset isLevelComplete on game load.  Level may not give back correct data if this is not reset.
        isLevelComplete = false;

        // Reset win condition to take Touch data
        touchToWinComplete = false;

        // Reset Game Over text to default before resting scene by restoring backup of default
        gameOverTextMessage = "You Died!";

        // Begin show start text section

        if (showStartTextForNoneWaveLevel)
        {
            // Half-second pause before the start text. Like every wait in this coroutine, it uses
            // scaled time.
            yield return new WaitForSeconds(0.5f);
            if (msgSFX != null)
            {
                msgSFX.Play(); // Audio before start text
            }
            hud.WaveText = startTextForNoneWaveLevel;

            // The objective stays set on the HUD after the wave text is cleared below.
            hud.levelObjective = startTextForNoneWaveLevel;

            // The start text stays on screen for three seconds, and everything after it in Start,
            // including the first wave, is delayed by that time.
            yield return new WaitForSeconds(3f);

            hud.WaveText = string.Empty;
        }
        // End show start text section



        // ENEMY COUNT SECTION //
        if (selectedWinCondition == "KillAllEnemies" || selectedWinCondition == "DefeatWavesAndKillEnemies")
        {
            // Wait For the exact right time - this command does it 
            yield return new WaitForSeconds(timeToWaitBeforeCountingBegins);

            // From here on, Update counts tagged enemies every frame.
            startCountingEnemies = true;
        }

        // By default let runNormalWaves run in case there are no overides by the code of a seperate listed win condition
        if (waves.Length > 0)
        {
            // With no waves configured, the loop below is skipped and waveNumber stays 0, which
            // equals waves.Length, so Update's DefeatWavesAndKillEnemies check treats the waves as
            // done.
            runWavesOnThisLevel = true;
        }

        // *****************************************************
        // RUN ALL LEVEL WAVES
        // *****************************************************
        while (runWavesOnThisLevel)
        {
            // Win condition overrides
            if (selectedWinCondition == "DefeatAllWaves" || selectedWinCondition == "DefeatWavesAndKillEnemies")
            {
                // Defeat all the level waves but no end end - This will occur after the final wave if not overidden
                if (waveNumber >= waves.Length)
                {
                    // End condition for defeating all Waves but needs to kill all enemies
                    if (selectedWinCondition == "DefeatWavesAndKillEnemies")    // COUNTER-START
                    {
                        if (allEnemiesHaveBeenKilled == true)
                        {
                            isLevelComplete = true;
                        }
                        else
                        {
                            // Update completes the level once this is set and the tagged enemy
                            // count is at or below numEnemiesOnSceneToWin. The loop itself goes on
                            // and stops at the waveNumber check below after another 1.5 seconds.
                            allWavesHaveBeenDefeated = true;
                        }
                    }
                    else if (selectedWinCondition == "DefeatAllWaves")
                    {
                        //Just end the level if the waves are the only needed win condition
                        isLevelComplete = true;
                        // The loop does not exit at once: it still waits 1.5 seconds and leaves at
                        // the waveNumber check below. With two waves, this branch runs on the
                        // third pass, when waveNumber is 2.
                        runWavesOnThisLevel = false;
                    }


                }
            }






            // Holds only this wave's spawns. A fresh list is made on each pass, so enemies left
            // over from earlier waves do not hold up the next one.
            List<GameObject> enemies = new List<GameObject>();

            // Pause before each wave, also taken once more after the last wave, before the loop
            // ends.
            yield return new WaitForSeconds(1.5f);

            // waves go '0 to n'... 'n+1' is the end
            Wave wave;

            // waveNumber equal to waves.Length means every wave has been cleared. yield break ends
            // Start, and the wave loop with it.
            if (waveNumber >= waves.Length)
            {
                // Stop wave looping if at end: See more details in defeat all waves condition logic above
                runWavesOnThisLevel = false;
                yield break;
            }
            else
            {
                wave = waves[waveNumber];
            }

            msgSFX.Play();
            // Shows the wave's own text for three seconds, then leaves a one-second blank before
            // the number starts to flash.
            hud.WaveText = wave.text;
            yield return new WaitForSeconds(3);
            hud.WaveText = string.Empty;
            yield return new WaitForSeconds(1);


            // The shown number is 1-based: waveNumber 0 appears as WAVE 1. It is not awaited, so
            // spawning starts while the number flashes.
            StartCoroutine(displayWaveNumber(waveNumber + 1));



            // The five groups spawn in a fixed order: every enemy of type 1 first, then type 2,
            // and so on. A count of 0 skips a group, and its prefab is then never used.
            for (int i = 0; i < wave.numEnemy1; i++)
            {
                // Random point within a radius of 1 around the spawn point. Casting the Vector2
                // gives z as 0, so the offset only moves x and y.
                Vector3 pos = spawnPoint.position + (Vector3)Random.insideUnitCircle * 1f;

                // Added to this wave's list, so that the wait below can tell when all of them are
                // gone.
                enemies.Add(Instantiate(wave.prefabEnemy1, pos, Quaternion.identity));

                GameObject.Destroy(Instantiate(spawnEffect, pos, Quaternion.identity), 2f);

                // 0.1 scaled seconds between spawns, so a wave of 20 enemies takes at least 2
                // seconds to appear in full.
                yield return new WaitForSeconds(0.1f);
            }



            for (int i = 0; i < wave.numEnemy2; i++)
            {
                Vector3 pos = spawnPoint.position + (Vector3)Random.insideUnitCircle * 1f;

                enemies.Add(Instantiate(wave.prefabEnemy2, pos, Quaternion.identity));
                GameObject.Destroy(Instantiate(spawnEffect, pos, Quaternion.identity), 2f);
                yield return new WaitForSeconds(0.1f);
            }


            for (int i = 0; i < wave.numEnemy3; i++)
            {
                Vector3 pos = spawnPoint.position + (Vector3)Random.insideUnitCircle * 1f;

                enemies.Add(Instantiate(wave.prefabEnemy3, pos, Quaternion.identity));
                GameObject.Destroy(Instantiate(spawnEffect, pos, Quaternion.identity), 2f);
                yield return new WaitForSeconds(0.1f);
            }


            for (int i = 0; i < wave.numEnemy4; i++)
            {
                Vector3 pos = spawnPoint.position + (Vector3)Random.insideUnitCircle * 1f;

                enemies.Add(Instantiate(wave.prefabEnemy4, pos, Quaternion.identity));
                GameObject.Destroy(Instantiate(spawnEffect, pos, Quaternion.identity), 2f);
                yield return new WaitForSeconds(0.1f);
            }


            for (int i = 0; i < wave.numEnemy5; i++)
            {
                Vector3 pos = spawnPoint.position + (Vector3)Random.insideUnitCircle * 1f;

                enemies.Add(Instantiate(wave.prefabEnemy5, pos, Quaternion.identity));
                GameObject.Destroy(Instantiate(spawnEffect, pos, Quaternion.identity), 2f);
                yield return new WaitForSeconds(0.1f);
            }





            // Finish Wave by Defeating all enemies from this wave TRUE

            bool wait = true;
            // Checks once per frame until every spawned enemy is gone. Destroyed Unity objects
            // compare equal to null, so destroyed entries count as gone without being removed from
            // the list.
            while (wait)
            {
                int aliveCount = 0;
                foreach (GameObject enemy in enemies)
                {
                    if (enemy != null)
                    {
                        aliveCount++;
                    }
                }

                if (aliveCount == 0)
                {
                    wait = false;
                }

                // Waits a single frame. It also runs after the count reaches 0, so the loop ends
                // one frame after the last enemy is gone.
                yield return 0;
            }

            // Advanced only here, after the wave is cleared. The next pass then checks whether
            // waveNumber has passed the last wave.
            waveNumber++;
        }



    }


    //---------------------------------------------------------
    IEnumerator doLevelComplete()
    {

        // Start Complete Seqeunce Once
        if (isLevelComplete)
        {
            // Guards this sequence against a second start. The Player timers and the key reset
            // below also keep power-ups and collected keys from carrying into the next scene.
            hasLevelCompleteSequenceBeenStarted = true;

            // Cancel the powerups that last past level change for INVINCIBILITY and RAPID USE
            Player.lengthOfChangeWeaponInSeconds = 0;
            Player.lengthOfRapidFireInSeconds = 0;
            Player.lengthOfInvincibilityInSeconds = 0;
            Player.lengthOfRapidSpeedInSeconds = 0;

            // Cancel all the Keys collected from the mission
            KeyInventory.ResetAllKeys();

            // Always Save New Mission Level To PlayerPrefs
            // If the current added level above is higher than the
            // HighestSavedLevel we got above... save the number to highestLevel
            if (thisLevelNumberIs > highestSavedLevel)
            {
                // Written only when this level beats the stored highest, so replaying an earlier
                // level never lowers it. With 5 stored, finishing level 6 writes 6, while
                // finishing level 3 leaves 5 in place.
                PlayerPrefs.SetInt("highestLevel", thisLevelNumberIs);
                // Also marks the level itself. For a new highest level, the check below therefore
                // finds 1 and logs the already-completed message.
                PlayerPrefs.SetInt("level" + thisLevelNumberIs, 1); // keep track of all levels they have compeleted
                // Save writes the keys to disk at once; SaveStats saves again later in this
                // sequence.
                PlayerPrefs.Save();
                print("New Highest Level Has Been Saved!");
            }

            // *********************************************************************
            // Go To Next Level If Level They Have Already Completed
            // *********************************************************************
            int hasThisLevelBeenCompletedYet = PlayerPrefs.GetInt("level" + thisLevelNumberIs);
            // Level not completed so save it to the level# - always set to "1" if completed
            if (hasThisLevelBeenCompletedYet == 0)
            {
                // Reached on a first completion of a level at or below the stored highest, for
                // example level 3 when 5 is stored and the level3 key still reads 0.
                PlayerPrefs.SetInt("level" + thisLevelNumberIs, 1); // keep track of all levels they have compeleted
                PlayerPrefs.Save();

                print("Level " + thisLevelNumberIs + " Has Been Saved!");
            }
            else
            {
                print("This level has already been completed!");
            }

            // ********************************************************
            // UNLOCK PLAYER FROM LEVEL COMPLETE
            if (UnlockPlayerOnLevelComplete)
            {
                // The key is built from the number, for example player2Unlocked for 2. A missing
                // key reads as 0.
                UnlockPlayerSaveStaus = PlayerPrefs.GetInt("player" + UnlockPlayerNumber + "Unlocked");
                if (UnlockPlayerSaveStaus == 0)
                {
                    PlayerPrefs.SetInt("player" + UnlockPlayerNumber + "Unlocked", 1);
                    // Set only on a first unlock, so finishing the level again does not raise the
                    // new-player flag a second time.
                    PlayerPrefs.SetInt("newPlayerAvailable", 1);
                    PlayerPrefs.Save();
                }
                
            }

            // The trigger name is passed as a literal string, so it must match the Animator
            // parameter exactly, spaces included.
            levelCompleteAnimation.SetTrigger("level complete");
            levelCompleteSfx.Play();
            // Replaces the normal music that Awake started on the same camera source.
            dragMainCameraHere.clip = successMusic;
            dragMainCameraHere.Play();

            // isLevelComplete is still true here, so SaveStats sends the missionComplete events.
            SaveStats();


            // Scaled time; the completion animation, sound and music play during this wait.
            yield return new WaitForSeconds(secondsToWaitBeforeLevelComplete);

            // Loading by name replaces this scene. The next scene's LevelControl, if it has one,
            // resets the statics in its own Awake.
            SceneManager.LoadScene(gotoSceneNameOnComplete);
        }

    }

    /// <summary>
    /// Loads the completion scene directly, skipping the progress saving, unlocks and stats that
    /// doLevelComplete performs.
    /// </summary>
    public void GoToScene()
    {
        SceneManager.LoadScene(gotoSceneNameOnComplete);
    }

	/// <summary>
	/// Feeds the KillNumberOfEnemies check, the global totalEnemiesKilled total and the
	/// enemKillTotal analytics field. It is separate from the per-weapon kill counters below, which
	/// feed the per-player kill total instead.
	/// </summary>
	public static void IncrementKillTotal()
    {
        killsOnThisLevel++;
	}

    /// <summary>
    /// Each rescue adds to rescuesOnThisLevel, which SaveStats adds to both the global and the
    /// per-player rescue totals.
    /// </summary>
    public static void IncrementRescueTotal()
    {
        rescuesOnThisLevel++;
    }

    /// <summary>
    /// Adds any amount, so a negative value lowers the level's XP. SaveStats adds the result to the
    /// selected player's stored XP.
    /// </summary>
    public static void IncrementXPTotal(int addXP)
    {
        xpOnThisLevel = xpOnThisLevel + addXP;
    }



    // **** Player Attacks ****
    public static void IncrementPlayerBulletsFiredTotal()
    {
        // Like every Increment method below, it adds one to a single static counter and does
        // nothing else. The value waits for SaveStats, and Awake clears it on the next load.
        playerBulletsFiredOnThisLevel++;
    }

    public static void IncrementPlayerRocketsFiredTotal()
    {
        playerRocketsFiredOnThisLevel++;
    }

    public static void IncrementPlayerFlamesFiredTotal()
    {
        playerFlamesFiredOnThisLevel++;
    }

    public static void IncrementPlayerGrenadesThrownTotal()
    {
        playerGrenadesThrownOnThisLevel++;
    }

    public static void IncrementPlayerKnifeStabsTotal()
    {
        playerKnifeStabsOnThisLevel++;
    }

    // **** Player Hits ****
    public static void IncrementPlayerBulletsHitTotal()
    {
        // Hit counters sit beside the fired counters. Nothing in this class relates the two; each
        // is stored under its own total.
        playerBulletsHitOnThisLevel++;
    }

    public static void IncrementPlayerRocketsHitTotal()
    {
        playerRocketsHitOnThisLevel++;
    }

    public static void IncrementPlayerFlamesHitTotal()
    {
        playerFlamesHitOnThisLevel++;
    }

    public static void IncrementPlayerGrenadesHitTotal()
    {
        playerGrenadesHitOnThisLevel++;
    }

    public static void IncrementPlayerKnifeHitTotal()
    {
        playerKnifeHitOnThisLevel++;
    }

    // **** Player Kills ****
    public static void IncrementPlayerBulletsKillsTotal()
    {
        // The five player weapon-kill counters are summed in SaveStats into the per-player
        // TotalKills value and into the enemKillByPlayer analytics field.
        playerBulletsThatKilledOnThisLevel++;
    }

    public static void IncrementPlayerRocketsKillsTotal()
    {
        playerRocketsThatKilledOnThisLevel++;
    }

    public static void IncrementPlayerFlamesKillsTotal()
    {
        playerFlamesThatKilledOnThisLevel++;
    }

    public static void IncrementPlayerGrenadesKillsTotal()
    {
        playerGrenadesThatKilledOnThisLevel++;
    }

    public static void IncrementPlayerKnifeKillsTotal()
    {
        playerKnifeStabsThatKilledOnThisLevel++;
    }

    // **** Player Death ****
    public static void IncrementPlayerDeathsByBulletTotal()
    {
        // The player death counters only go into stored totals; none of them feeds the analytics
        // events.
        playerBulletDeaths++;
    }

    public static void IncrementPlayerDeathsByRocketsTotal()
    {
        playerRocketDeaths++;
    }

    public static void IncrementPlayerDeathsByFlamesTotal()
    {
        playerFlameDeaths++;
    }

    public static void IncrementPlayerDeathsByGrenadesTotal()
    {
        playerGrenadeDeaths++;
    }

    public static void IncrementPlayerDeathsByKnifeTotal()
    {
        playerKnifeStabDeaths++;
    }

    public static void IncrementPlayerDeathsByMineTotal()
    {
        playerMineDeaths++;
    }

    public static void IncrementPlayerDeathsByExplosionTotal()
    {
        playerExplosionDeaths++;
    }

    public static void IncrementPlayerDeathsByEnemyTouchTotal()
    {
        playerTouchedByEnemyDeaths++;
    }




    // **** Sidekick Attacks ****
    public static void IncrementSidekickBulletsFiredTotal()
    {
        // The sidekick counters mirror the player's attack, hit, kill and death sets and are saved
        // under keys that start with totalSidekick.
        sidekickBulletsFiredOnThisLevel++;
    }

    public static void IncrementSidekickRocketsFiredTotal()
    {
        sidekickRocketsFiredOnThisLevel++;
    }

    public static void IncrementSidekickFlamesFiredTotal()
    {
        sidekickFlamesFiredOnThisLevel++;
    }

    public static void IncrementSidekickGrenadesThrownTotal()
    {
        sidekickGrenadesThrownOnThisLevel++;
    }

    public static void IncrementSidekickKnifeStabsTotal()
    {
        sidekickKnifeStabsOnThisLevel++;
    }

    // **** Sidekick Hits ****
    public static void IncrementSidekickBulletsHitTotal()
    {
        sidekickBulletsHitOnThisLevel++;
    }

    public static void IncrementSidekickRocketsHitTotal()
    {
        sidekickRocketsHitOnThisLevel++;
    }

    public static void IncrementSidekickFlamesHitTotal()
    {
        sidekickFlamesHitOnThisLevel++;
    }

    public static void IncrementSidekickGrenadesHitTotal()
    {
        sidekickGrenadesHitOnThisLevel++;
    }

    public static void IncrementSidekickKnifeHitTotal()
    {
        sidekickKnifeHitOnThisLevel++;
    }

    // **** Sidekick Kills ****
    public static void IncrementSidekickBulletsKillsTotal()
    {
        sidekickBulletsThatKilledOnThisLevel++;
    }

    public static void IncrementSidekickRocketsKillsTotal()
    {
        sidekickRocketsThatKilledOnThisLevel++;
    }

    public static void IncrementSidekickFlamesKillsTotal()
    {
        sidekickFlamesThatKilledOnThisLevel++;
    }

    public static void IncrementSidekickGrenadesKillsTotal()
    {
        sidekickGrenadesThatKilledOnThisLevel++;
    }

    public static void IncrementSidekickKnifeKillsTotal()
    {
        sidekickKnifeStabsThatKilledOnThisLevel++;
    }

    // **** Sidekick Deaths ****
    public static void IncrementSidekickDeathsByBulletTotal()
    {
        // All eight sidekick death counters are summed into the commKIA analytics field, as well
        // as being stored one by one.
        sidekickBulletDeaths++;
    }

    public static void IncrementSidekickDeathsByRocketsTotal()
    {
        sidekickRocketDeaths++;
    }

    public static void IncrementSidekickDeathsByFlamesTotal()
    {
        sidekickFlameDeaths++;
    }

    public static void IncrementSidekickDeathsByGrenadesTotal()
    {
        sidekickGrenadeDeaths++;
    }

    public static void IncrementSidekickDeathsByKnifeTotal()
    {
        sidekickKnifeStabDeaths++;
    }

    public static void IncrementSidekickDeathsByMineTotal()
    {
        sidekickMineDeaths++;
    }

    public static void IncrementSidekickDeathsByExplosionTotal()
    {
        sidekickExplosionDeaths++;
    }

    public static void IncrementSidekickDeathsByEnemyTouchTotal()
    {
        sidekickTouchedByEnemyDeaths++;
    }


    // **** ENEMY **** //

    // **** Enemy Attacks ****
    public static void IncrementEnemyBulletsFiredTotal()
    {
        enemyBulletsFiredOnThisLevel++;
    }

    public static void IncrementEnemyRocketsFiredTotal()
    {
        enemyRocketsFiredOnThisLevel++;
    }

    public static void IncrementEnemyFlamesFiredTotal()
    {
        enemyFlamesFiredOnThisLevel++;
    }

    public static void IncrementEnemyGrenadesThrownTotal()
    {
        enemyGrenadesThrownOnThisLevel++;
    }

    public static void IncrementEnemyKnifeStabsTotal()
    {
        enemyKnifeStabsOnThisLevel++;
    }

    // **** Enemy Hits ****
    public static void IncrementEnemyBulletsHitTotal()
    {
        // The enemy hit and kill counters include a touch variant, saved as totalEnemyTouchedHit
        // and totalEnemyTouchedKills.
        enemyBulletsHitOnThisLevel++;
    }

    public static void IncrementEnemyRocketsHitTotal()
    {
        enemyRocketsHitOnThisLevel++;
    }

    public static void IncrementEnemyFlamesHitTotal()
    {
        enemyFlamesHitOnThisLevel++;
    }

    public static void IncrementEnemyGrenadesHitTotal()
    {
        enemyGrenadesHitOnThisLevel++;
    }

    public static void IncrementEnemyKnifeHitTotal()
    {
        enemyKnifeHitOnThisLevel++;
    }

    public static void IncrementEnemyTouchedHitTotal()
    {
        enemyTouchedHitOnThisLevel++;
    }

    // **** Enemy Kills ****
    public static void IncrementEnemyBulletsKillsTotal()
    {
        enemyBulletsThatKilledOnThisLevel++;
    }

    public static void IncrementEnemyRocketsKillsTotal()
    {
        enemyRocketsThatKilledOnThisLevel++;
    }

    public static void IncrementEnemyFlamesKillsTotal()
    {
        enemyFlamesThatKilledOnThisLevel++;
    }

    public static void IncrementEnemyGrenadesKillsTotal()
    {
        enemyGrenadesThatKilledOnThisLevel++;
    }

    public static void IncrementEnemyKnifeKillsTotal()
    {
        enemyKnifeStabsThatKilledOnThisLevel++;
    }

    public static void IncrementEnemyTouchedKillsTotal()
    {
        enemyTouchesThatKilledOnThisLevel++;
    }

    // **** Enemy Deaths ****
    public static void IncrementEnemyDeathsByBulletTotal()
    {
        // The enemy death counters have no touch variant, and none of them feeds the analytics
        // events.
        enemyBulletDeaths++;
    }

    public static void IncrementEnemyDeathsByRocketsTotal()
    {
        enemyRocketDeaths++;
    }

    public static void IncrementEnemyDeathsByFlamesTotal()
    {
        enemyFlameDeaths++;
    }

    public static void IncrementEnemyDeathsByGrenadesTotal()
    {
        enemyGrenadeDeaths++;
    }

    public static void IncrementEnemyDeathsByKnifeTotal()
    {
        enemyKnifeStabDeaths++;
    }

    public static void IncrementEnemyDeathsByMineTotal()
    {
        enemyMineDeaths++;
    }

    public static void IncrementEnemyDeathsByExplosionTotal()
    {
        enemyExplosionDeaths++;
    }


















    // *** Save Any Stats On This Level ***
    public static void SaveStats()
    {
        // Static, and called from both the win path and the defeat path. Each stored total follows
        // the same pattern: read the PlayerPrefs key, where a missing key gives 0, add this
        // level's counter and write the sum back. The counters are not cleared here, only in
        // Awake.
        Debug.Log("Save Stats!");


        int thisMissionPack = currentMissionPack;
        // Records the mission pack of this level, using the number Awake derived from
        // missionPackType.
        PlayerPrefs.SetInt("currentMissionPack", thisMissionPack);




        int totalEnemiesKilled = PlayerPrefs.GetInt("totalEnemiesKilled");
        // With 40 stored and 7 kills on this level, 47 is written back.
        totalEnemiesKilled = totalEnemiesKilled + killsOnThisLevel;    // Save total kills from this level on top of previous total kills
        PlayerPrefs.SetInt("totalEnemiesKilled", totalEnemiesKilled);



        int totalCommandosRescued = PlayerPrefs.GetInt("totalCommandosRescued");
        totalCommandosRescued = totalCommandosRescued + rescuesOnThisLevel;    // Save total rescues from this level on top of previous total kills
        PlayerPrefs.SetInt("totalCommandosRescued", totalCommandosRescued);



        // === PLAYER TOTALS ===

        if (instance.saveCurrentPlayerStats == true)
        {
            // Per-player keys embed the selected number, as in player2TotalKills,
            // player2TotalRescues and player2XP. These reads go through instance, so a
            // LevelControl that has run Awake must exist.
            int player1TotalKills = PlayerPrefs.GetInt("player" + instance.currentPlayerSelected + "TotalKills");
            int player1TotalRescues = PlayerPrefs.GetInt("player" + instance.currentPlayerSelected + "TotalRescues");
            int player1TotalXP = PlayerPrefs.GetInt("player" + instance.currentPlayerSelected + "XP");

            // Calculate Player Kills
            int KillsOnThisLevel = playerBulletsThatKilledOnThisLevel + playerRocketsThatKilledOnThisLevel + playerFlamesThatKilledOnThisLevel + playerGrenadesThatKilledOnThisLevel + playerKnifeStabsThatKilledOnThisLevel;

            // Player kills are the sum of the five weapon-kill counters, not killsOnThisLevel: 3
            // bullet kills and 1 rocket kill add 4, even if killsOnThisLevel is 6.
            player1TotalKills = player1TotalKills + KillsOnThisLevel;
            player1TotalRescues = player1TotalRescues + rescuesOnThisLevel;    // Player rescues only comes on top... no negative
            player1TotalXP = player1TotalXP + xpOnThisLevel;                   // Save total player XP on top of previous total kills

            PlayerPrefs.SetInt("player" + instance.currentPlayerSelected + "TotalKills", player1TotalKills);
            PlayerPrefs.SetInt("player" + instance.currentPlayerSelected + "TotalRescues", player1TotalRescues);
            PlayerPrefs.SetInt("player" + instance.currentPlayerSelected + "XP", player1TotalXP);

        }




        // **** Player Attack Stats ****
        int totalPlayerBulletsFired = PlayerPrefs.GetInt("totalPlayerBulletsFired");
        // The attack, hit, kill and death blocks that follow repeat the same read-add-write step
        // for each player, sidekick and enemy counter. Each uses a key made of total, the side and
        // the stat, as in totalPlayerBulletsFired.
        totalPlayerBulletsFired = totalPlayerBulletsFired + playerBulletsFiredOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerBulletsFired", totalPlayerBulletsFired);
        
        int totalPlayerRocketsFired = PlayerPrefs.GetInt("totalPlayerRocketsFired");
        totalPlayerRocketsFired = totalPlayerRocketsFired + playerRocketsFiredOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerRocketsFired", totalPlayerRocketsFired);
        
        int totalPlayerFlamesFired = PlayerPrefs.GetInt("totalPlayerFlamesFired");
        totalPlayerFlamesFired = totalPlayerFlamesFired + playerFlamesFiredOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerFlamesFired", totalPlayerFlamesFired);
        
        int totalPlayerGrenadesThrown = PlayerPrefs.GetInt("totalPlayerGrenadesThrown");
        totalPlayerGrenadesThrown = totalPlayerGrenadesThrown + playerGrenadesThrownOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerGrenadesThrown", totalPlayerGrenadesThrown);

        int totalPlayerKnifeStabs = PlayerPrefs.GetInt("totalPlayerKnifeStabs");
        totalPlayerKnifeStabs = totalPlayerKnifeStabs + playerKnifeStabsOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerKnifeStabs", totalPlayerKnifeStabs);


        // **** Player Hit Stats ****
        int totalPlayerBulletsHit = PlayerPrefs.GetInt("totalPlayerBulletsHit");
        totalPlayerBulletsHit = totalPlayerBulletsHit + playerBulletsHitOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerBulletsHit", totalPlayerBulletsHit);

        int totalPlayerRocketsHit = PlayerPrefs.GetInt("totalPlayerRocketsHit");
        totalPlayerRocketsHit = totalPlayerRocketsHit + playerRocketsHitOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerRocketsHit", totalPlayerRocketsHit);

        int totalPlayerFlamesHit = PlayerPrefs.GetInt("totalPlayerFlamesHit");
        totalPlayerFlamesHit = totalPlayerFlamesHit + playerFlamesHitOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerFlamesHit", totalPlayerFlamesHit);

        int totalPlayerGrenadesHit = PlayerPrefs.GetInt("totalPlayerGrenadesHit");
        totalPlayerGrenadesHit = totalPlayerGrenadesHit + playerGrenadesHitOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerGrenadesHit", totalPlayerGrenadesHit);

        int totalPlayerKnifeHit = PlayerPrefs.GetInt("totalPlayerKnifeHit");
        totalPlayerKnifeHit = totalPlayerKnifeHit + playerKnifeHitOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerKnifeHit", totalPlayerKnifeHit);


        // **** Player Kills ****
        int totalPlayerBulletsKills = PlayerPrefs.GetInt("totalPlayerBulletsKills");
        // The same weapon counters also feed the per-player kill total above, so each player kill
        // is stored twice: once per weapon and once per player.
        totalPlayerBulletsKills = totalPlayerBulletsKills + playerBulletsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerBulletsKills", totalPlayerBulletsKills);

        int totalPlayerRocketsKills = PlayerPrefs.GetInt("totalPlayerRocketsKills");
        totalPlayerRocketsKills = totalPlayerRocketsKills + playerRocketsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerRocketsKills", totalPlayerRocketsKills);

        int totalPlayerFlamesKills = PlayerPrefs.GetInt("totalPlayerFlamesKills");
        totalPlayerFlamesKills = totalPlayerFlamesKills + playerFlamesThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerFlamesKills", totalPlayerFlamesKills);

        int totalPlayerGrenadesKills = PlayerPrefs.GetInt("totalPlayerGrenadesKills");
        totalPlayerGrenadesKills = totalPlayerGrenadesKills + playerGrenadesThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerGrenadesKills", totalPlayerGrenadesKills);

        int totalPlayerKnifeKills = PlayerPrefs.GetInt("totalPlayerKnifeKills");
        totalPlayerKnifeKills = totalPlayerKnifeKills + playerKnifeStabsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalPlayerKnifeKills", totalPlayerKnifeKills);


        // **** Player Deaths ****
        int totalPlayerDeathsByBullets = PlayerPrefs.GetInt("totalPlayerDeathsByBullets");
        totalPlayerDeathsByBullets = totalPlayerDeathsByBullets + playerBulletDeaths;
        PlayerPrefs.SetInt("totalPlayerDeathsByBullets", totalPlayerDeathsByBullets);

        int totalPlayerDeathsByRockets = PlayerPrefs.GetInt("totalPlayerDeathsByRockets");
        totalPlayerDeathsByRockets = totalPlayerDeathsByRockets + playerRocketDeaths;
        PlayerPrefs.SetInt("totalPlayerDeathsByRockets", totalPlayerDeathsByRockets);

        int totalPlayerDeathsByFlames = PlayerPrefs.GetInt("totalPlayerDeathsByFlames");
        totalPlayerDeathsByFlames = totalPlayerDeathsByFlames + playerFlameDeaths;
        PlayerPrefs.SetInt("totalPlayerDeathsByFlames", totalPlayerDeathsByFlames);

        int totalPlayerDeathsByGrenades = PlayerPrefs.GetInt("totalPlayerDeathsByGrenades");
        totalPlayerDeathsByGrenades = totalPlayerDeathsByGrenades + playerGrenadeDeaths;
        PlayerPrefs.SetInt("totalPlayerDeathsByGrenades", totalPlayerDeathsByGrenades);

        int totalPlayerDeathsByKnife = PlayerPrefs.GetInt("totalPlayerDeathsByKnife");
        totalPlayerDeathsByKnife = totalPlayerDeathsByKnife + playerKnifeStabDeaths;
        PlayerPrefs.SetInt("totalPlayerDeathsByKnife", totalPlayerDeathsByKnife);

        int totalPlayerDeathsByMines = PlayerPrefs.GetInt("totalPlayerDeathsByMines");
        totalPlayerDeathsByMines = totalPlayerDeathsByMines + playerMineDeaths;
        PlayerPrefs.SetInt("totalPlayerDeathsByMines", totalPlayerDeathsByMines);

        int totalPlayerDeathsByExplosions = PlayerPrefs.GetInt("totalPlayerDeathsByExplosions");
        totalPlayerDeathsByExplosions = totalPlayerDeathsByExplosions + playerExplosionDeaths;
        PlayerPrefs.SetInt("totalPlayerDeathsByExplosions", totalPlayerDeathsByExplosions);

        int totalPlayerDeathsByEnemyTouch = PlayerPrefs.GetInt("totalPlayerDeathsByEnemyTouch");
        totalPlayerDeathsByEnemyTouch = totalPlayerDeathsByEnemyTouch + playerTouchedByEnemyDeaths;
        PlayerPrefs.SetInt("totalPlayerDeathsByEnemyTouch", totalPlayerDeathsByEnemyTouch);




        // **** Sidekick Attack Stats ****
        int totalSidekickBulletsFired = PlayerPrefs.GetInt("totalSidekickBulletsFired");
        // Sidekick totals are kept apart from the player's, and none of them is tied to the
        // selected player number.
        totalSidekickBulletsFired = totalSidekickBulletsFired + sidekickBulletsFiredOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickBulletsFired", totalSidekickBulletsFired);

        int totalSidekickRocketsFired = PlayerPrefs.GetInt("totalSidekickRocketsFired");
        totalSidekickRocketsFired = totalSidekickRocketsFired + sidekickRocketsFiredOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickRocketsFired", totalSidekickRocketsFired);

        int totalSidekickFlamesFired = PlayerPrefs.GetInt("totalSidekickFlamesFired");
        totalSidekickFlamesFired = totalSidekickFlamesFired + sidekickFlamesFiredOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickFlamesFired", totalSidekickFlamesFired);

        int totalSidekickGrenadesThrown = PlayerPrefs.GetInt("totalSidekickGrenadesThrown");
        totalSidekickGrenadesThrown = totalSidekickGrenadesThrown + sidekickGrenadesThrownOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickGrenadesThrown", totalSidekickGrenadesThrown);

        int totalSidekickKnifeStabs = PlayerPrefs.GetInt("totalSidekickKnifeStabs");
        totalSidekickKnifeStabs = totalSidekickKnifeStabs + sidekickKnifeStabsOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickKnifeStabs", totalSidekickKnifeStabs);


        // **** Sidekick Hit Stats ****
        int totalSidekickBulletsHit = PlayerPrefs.GetInt("totalSidekickBulletsHit");
        totalSidekickBulletsHit = totalSidekickBulletsHit + sidekickBulletsHitOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickBulletsHit", totalSidekickBulletsHit);

        int totalSidekickRocketsHit = PlayerPrefs.GetInt("totalSidekickRocketsHit");
        totalSidekickRocketsHit = totalSidekickRocketsHit + sidekickRocketsHitOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickRocketsHit", totalSidekickRocketsHit);

        int totalSidekickFlamesHit = PlayerPrefs.GetInt("totalSidekickFlamesHit");
        totalSidekickFlamesHit = totalSidekickFlamesHit + sidekickFlamesHitOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickFlamesHit", totalSidekickFlamesHit);

        int totalSidekickGrenadesHit = PlayerPrefs.GetInt("totalSidekickGrenadesHit");
        totalSidekickGrenadesHit = totalSidekickGrenadesHit + sidekickGrenadesHitOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickGrenadesHit", totalSidekickGrenadesHit);

        int totalSidekickKnifeHit = PlayerPrefs.GetInt("totalSidekickKnifeHit");
        totalSidekickKnifeHit = totalSidekickKnifeHit + sidekickKnifeHitOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickKnifeHit", totalSidekickKnifeHit);


        // **** Sidekick Kills ****
        int totalSidekickBulletsKills = PlayerPrefs.GetInt("totalSidekickBulletsKills");
        totalSidekickBulletsKills = totalSidekickBulletsKills + sidekickBulletsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickBulletsKills", totalSidekickBulletsKills);

        int totalSidekickRocketsKills = PlayerPrefs.GetInt("totalSidekickRocketsKills");
        totalSidekickRocketsKills = totalSidekickRocketsKills + sidekickRocketsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickRocketsKills", totalSidekickRocketsKills);

        int totalSidekickFlamesKills = PlayerPrefs.GetInt("totalSidekickFlamesKills");
        totalSidekickFlamesKills = totalSidekickFlamesKills + sidekickFlamesThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickFlamesKills", totalSidekickFlamesKills);

        int totalSidekickGrenadesKills = PlayerPrefs.GetInt("totalSidekickGrenadesKills");
        totalSidekickGrenadesKills = totalSidekickGrenadesKills + sidekickGrenadesThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickGrenadesKills", totalSidekickGrenadesKills);

        int totalSidekickKnifeKills = PlayerPrefs.GetInt("totalSidekickKnifeKills");
        totalSidekickKnifeKills = totalSidekickKnifeKills + sidekickKnifeStabsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalSidekickKnifeKills", totalSidekickKnifeKills);


        // **** Sidekick Death Stats ****
        int totalSidekickDeathsByBullets = PlayerPrefs.GetInt("totalSidekickDeathsByBullets");
        totalSidekickDeathsByBullets = totalSidekickDeathsByBullets + sidekickBulletDeaths;
        PlayerPrefs.SetInt("totalSidekickDeathsByBullets", totalSidekickDeathsByBullets);

        int totalSidekickDeathsByRockets = PlayerPrefs.GetInt("totalSidekickDeathsByRockets");
        totalSidekickDeathsByRockets = totalSidekickDeathsByRockets + sidekickRocketDeaths;
        PlayerPrefs.SetInt("totalSidekickDeathsByRockets", totalSidekickDeathsByRockets);

        int totalSidekickDeathsByFlames = PlayerPrefs.GetInt("totalSidekickDeathsByFlames");
        totalSidekickDeathsByFlames = totalSidekickDeathsByFlames + sidekickFlameDeaths;
        PlayerPrefs.SetInt("totalSidekickDeathsByFlames", totalSidekickDeathsByFlames);

        int totalSidekickDeathsByGrenades = PlayerPrefs.GetInt("totalSidekickDeathsByGrenades");
        totalSidekickDeathsByGrenades = totalSidekickDeathsByGrenades + sidekickGrenadeDeaths;
        PlayerPrefs.SetInt("totalSidekickDeathsByGrenades", totalSidekickDeathsByGrenades);

        int totalSidekickDeathsByKnife = PlayerPrefs.GetInt("totalSidekickDeathsByKnife");
        totalSidekickDeathsByKnife = totalSidekickDeathsByKnife + sidekickKnifeStabDeaths;
        PlayerPrefs.SetInt("totalSidekickDeathsByKnife", totalSidekickDeathsByKnife);

        int totalSidekickDeathsByMines = PlayerPrefs.GetInt("totalSidekickDeathsByMines");
        totalSidekickDeathsByMines = totalSidekickDeathsByMines + sidekickMineDeaths;
        PlayerPrefs.SetInt("totalSidekickDeathsByMines", totalSidekickDeathsByMines);

        int totalSidekickDeathsByExplosions = PlayerPrefs.GetInt("totalSidekickDeathsByExplosions");
        totalSidekickDeathsByExplosions = totalSidekickDeathsByExplosions + sidekickExplosionDeaths;
        PlayerPrefs.SetInt("totalSidekickDeathsByExplosions", totalSidekickDeathsByExplosions);

        int totalSidekickDeathsByEnemyTouch = PlayerPrefs.GetInt("totalSidekickDeathsByEnemyTouch");
        totalSidekickDeathsByEnemyTouch = totalSidekickDeathsByEnemyTouch + sidekickTouchedByEnemyDeaths;
        PlayerPrefs.SetInt("totalSidekickDeathsByEnemyTouch", totalSidekickDeathsByEnemyTouch);


        // **** Enemy Attack Stats ****
        int totalEnemyBulletsFired = PlayerPrefs.GetInt("totalEnemyBulletsFired");
        // Enemy totals cover what enemies fired, hit and killed, as well as the enemies' own
        // deaths by cause.
        totalEnemyBulletsFired = totalEnemyBulletsFired + enemyBulletsFiredOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyBulletsFired", totalEnemyBulletsFired);

        int totalEnemyRocketsFired = PlayerPrefs.GetInt("totalEnemyRocketsFired");
        totalEnemyRocketsFired = totalEnemyRocketsFired + enemyRocketsFiredOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyRocketsFired", totalEnemyRocketsFired);

        int totalEnemyFlamesFired = PlayerPrefs.GetInt("totalEnemyFlamesFired");
        totalEnemyFlamesFired = totalEnemyFlamesFired + enemyFlamesFiredOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyFlamesFired", totalEnemyFlamesFired);

        int totalEnemyGrenadesThrown = PlayerPrefs.GetInt("totalEnemyGrenadesThrown");
        totalEnemyGrenadesThrown = totalEnemyGrenadesThrown + enemyGrenadesThrownOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyGrenadesThrown", totalEnemyGrenadesThrown);

        int totalEnemyKnifeStabs = PlayerPrefs.GetInt("totalEnemyKnifeStabs");
        totalEnemyKnifeStabs = totalEnemyKnifeStabs + enemyKnifeStabsOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyKnifeStabs", totalEnemyKnifeStabs);


        // **** Enemy Hit Stats ****
        int totalEnemyBulletsHit = PlayerPrefs.GetInt("totalEnemyBulletsHit");
        totalEnemyBulletsHit = totalEnemyBulletsHit + enemyBulletsHitOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyBulletsHit", totalEnemyBulletsHit);

        int totalEnemyRocketsHit = PlayerPrefs.GetInt("totalEnemyRocketsHit");
        totalEnemyRocketsHit = totalEnemyRocketsHit + enemyRocketsHitOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyRocketsHit", totalEnemyRocketsHit);

        int totalEnemyFlamesHit = PlayerPrefs.GetInt("totalEnemyFlamesHit");
        totalEnemyFlamesHit = totalEnemyFlamesHit + enemyFlamesHitOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyFlamesHit", totalEnemyFlamesHit);

        int totalEnemyGrenadesHit = PlayerPrefs.GetInt("totalEnemyGrenadesHit");
        totalEnemyGrenadesHit = totalEnemyGrenadesHit + enemyGrenadesHitOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyGrenadesHit", totalEnemyGrenadesHit);

        int totalEnemyKnifeHit = PlayerPrefs.GetInt("totalEnemyKnifeHit");
        totalEnemyKnifeHit = totalEnemyKnifeHit + enemyKnifeHitOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyKnifeHit", totalEnemyKnifeHit);

        int totalEnemyTouchedHit = PlayerPrefs.GetInt("totalEnemyTouchedHit");
        totalEnemyTouchedHit = totalEnemyTouchedHit + enemyTouchedHitOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyTouchedHit", totalEnemyTouchedHit);


        // **** Enemy Kills ****
        int totalEnemyBulletsKills = PlayerPrefs.GetInt("totalEnemyBulletsKills");
        totalEnemyBulletsKills = totalEnemyBulletsKills + enemyBulletsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyBulletsKills", totalEnemyBulletsKills);

        int totalEnemyRocketsKills = PlayerPrefs.GetInt("totalEnemyRocketsKills");
        totalEnemyRocketsKills = totalEnemyRocketsKills + enemyRocketsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyRocketsKills", totalEnemyRocketsKills);

        int totalEnemyFlamesKills = PlayerPrefs.GetInt("totalEnemyFlamesKills");
        totalEnemyFlamesKills = totalEnemyFlamesKills + enemyFlamesThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyFlamesKills", totalEnemyFlamesKills);

        int totalEnemyGrenadesKills = PlayerPrefs.GetInt("totalEnemyGrenadesKills");
        totalEnemyGrenadesKills = totalEnemyGrenadesKills + enemyGrenadesThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyGrenadesKills", totalEnemyGrenadesKills);

        int totalEnemyKnifeKills = PlayerPrefs.GetInt("totalEnemyKnifeKills");
        totalEnemyKnifeKills = totalEnemyKnifeKills + enemyKnifeStabsThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyKnifeKills", totalEnemyKnifeKills);

        int totalEnemyTouchedKills = PlayerPrefs.GetInt("totalEnemyTouchedKills");
        totalEnemyTouchedKills = totalEnemyTouchedKills + enemyTouchesThatKilledOnThisLevel;
        PlayerPrefs.SetInt("totalEnemyTouchedKills", totalEnemyTouchedKills);



        // **** Enemy Deaths ****
        int totalEnemyDeathsByBullets = PlayerPrefs.GetInt("totalEnemyDeathsByBullets");
        totalEnemyDeathsByBullets = totalEnemyDeathsByBullets + enemyBulletDeaths;
        PlayerPrefs.SetInt("totalEnemyDeathsByBullets", totalEnemyDeathsByBullets);

        int totalEnemyDeathsByRockets = PlayerPrefs.GetInt("totalEnemyDeathsByRockets");
        totalEnemyDeathsByRockets = totalEnemyDeathsByRockets + enemyRocketDeaths;
        PlayerPrefs.SetInt("totalEnemyDeathsByRockets", totalEnemyDeathsByRockets);

        int totalEnemyDeathsByFlames = PlayerPrefs.GetInt("totalEnemyDeathsByFlames");
        totalEnemyDeathsByFlames = totalEnemyDeathsByFlames + enemyFlameDeaths;
        PlayerPrefs.SetInt("totalEnemyDeathsByFlames", totalEnemyDeathsByFlames);

        int totalEnemyDeathsByGrenades = PlayerPrefs.GetInt("totalEnemyDeathsByGrenades");
        totalEnemyDeathsByGrenades = totalEnemyDeathsByGrenades + enemyGrenadeDeaths;
        PlayerPrefs.SetInt("totalEnemyDeathsByGrenades", totalEnemyDeathsByGrenades);

        int totalEnemyDeathsByKnife = PlayerPrefs.GetInt("totalEnemyDeathsByKnife");
        totalEnemyDeathsByKnife = totalEnemyDeathsByKnife + enemyKnifeStabDeaths;
        PlayerPrefs.SetInt("totalEnemyDeathsByKnife", totalEnemyDeathsByKnife);

        int totalEnemyDeathsByMines = PlayerPrefs.GetInt("totalEnemyDeathsByMines");
        totalEnemyDeathsByMines = totalEnemyDeathsByMines + enemyMineDeaths;
        PlayerPrefs.SetInt("totalEnemyDeathsByMines", totalEnemyDeathsByMines);

        int totalEnemyDeathsByExplosions = PlayerPrefs.GetInt("totalEnemyDeathsByExplosions");
        totalEnemyDeathsByExplosions = totalEnemyDeathsByExplosions + enemyExplosionDeaths;
        PlayerPrefs.SetInt("totalEnemyDeathsByExplosions", totalEnemyDeathsByExplosions);

        


        // Save All Stats
        PlayerPrefs.Save();





        // ************ ANALYTICS ************
        // ************ ANALYTICS ************
        // ************ ANALYTICS ************


        // ***** PLAYER 1 ANALYTICS *****
        // ***** PLAYER 1 ANALYTICS *****
        // ***** PLAYER 1 ANALYTICS *****

        int levelNumber = instance.thisLevelNumberIs;

        // Read from the difficulty key, 0 when that key is unset. It is sent as a field and also
        // built into the counter event names.
        int difficultyLevel = PlayerPrefs.GetInt("difficulty");

        // The rank and xpTotal values below are read back after the totals were written. When
        // saveCurrentPlayerStats is on, xpTotal therefore already includes this level: 100 stored
        // plus 25 earned sends 125.
        int currentPlayerNumber = instance.currentPlayerSelected;

        // {get current player rank from save data}
        int currentPlayerRank = PlayerPrefs.GetInt("player" + instance.currentPlayerSelected + "Rank");

        // {enemies killed total}
        int totalEnemyKills = killsOnThisLevel;

        // {enemiesKilledByPlayer}
        int totalEnemyKillsByPlayer = playerBulletsThatKilledOnThisLevel + playerRocketsThatKilledOnThisLevel + playerFlamesThatKilledOnThisLevel + playerGrenadesThatKilledOnThisLevel + playerKnifeStabsThatKilledOnThisLevel;

        // {commandosRescued}
        int commandosRescuedOnThisLevel = rescuesOnThisLevel;

        // sidekicks killed by enemies
        int totalSidekicksKilledOnThisLevel = sidekickBulletDeaths + sidekickRocketDeaths + sidekickFlameDeaths + sidekickGrenadeDeaths + sidekickKnifeStabDeaths + sidekickMineDeaths + sidekickExplosionDeaths + sidekickTouchedByEnemyDeaths;



        // {XP added to XP total}
        int xpOnThisLevelTotal = xpOnThisLevel;

        // {XP Current XP}
        int playerXpTotal = PlayerPrefs.GetInt("player" + instance.currentPlayerSelected + "XP");



        // ****  MISSION COMPLETE DATA ****
        // ****  MISSION COMPLETE DATA ****
        // ****  MISSION COMPLETE DATA ****

        if (isLevelComplete)
        {

            // 1. Send Standard Field Data Requests
            string Event_01 = "missionComplete";
            // The missionComplete and missionFailed events carry the same ten fields, and only the
            // event name differs, so a new field must be added in both branches.
            Dictionary<string, object> CustomData_01 = new Dictionary<string, object>();

            CustomData_01.Add("levelNumber", levelNumber);
            CustomData_01.Add("difficulty", difficultyLevel);
            CustomData_01.Add("player", currentPlayerNumber);
            CustomData_01.Add("playerLevel", currentPlayerRank);
            CustomData_01.Add("enemKillTotal", totalEnemyKills);
            CustomData_01.Add("enemKillByPlayer", totalEnemyKillsByPlayer);
            CustomData_01.Add("commRescued", commandosRescuedOnThisLevel);
            CustomData_01.Add("commKIA", totalSidekicksKilledOnThisLevel);
            CustomData_01.Add("xpEarned", xpOnThisLevelTotal);
            CustomData_01.Add("xpTotal", playerXpTotal);

            // Hands the event name and its dictionary to Unity Analytics. The result that
            // CustomEvent returns is not checked here.
            Analytics.CustomEvent(Event_01, CustomData_01);



            // 2. Send Counter Data
            // Note: the analytic counter does not allow int data inputs only single increments
            Analytics.CustomEvent("mission" + levelNumber + "Complete", new Dictionary<string, object>{});
            // Event names embed the numbers, so level 3 at difficulty 1 sends
            // mission3CompleteDifficulty1. Each of these events carries an empty dictionary and
            // counts one occurrence.
            Analytics.CustomEvent("mission" + levelNumber + "CompleteDifficulty" + difficultyLevel, new Dictionary<string, object> {});
            Analytics.CustomEvent("mission" + levelNumber + "CompleteByPlayer" + currentPlayerNumber, new Dictionary<string, object> {});
        }
        else
        {

            // 1. Send Standard Field Data Requests
            string Event_01 = "missionFailed";
            // Reached whenever isLevelComplete is false, as after a defeat before any win
            // condition was met.
            Dictionary<string, object> CustomData_01 = new Dictionary<string, object>();

            CustomData_01.Add("levelNumber", levelNumber);
            CustomData_01.Add("difficulty", difficultyLevel);
            CustomData_01.Add("player", currentPlayerNumber);
            CustomData_01.Add("playerLevel", currentPlayerRank);
            CustomData_01.Add("enemKillTotal", totalEnemyKills);
            CustomData_01.Add("enemKillByPlayer", totalEnemyKillsByPlayer);
            CustomData_01.Add("commRescued", commandosRescuedOnThisLevel);
            CustomData_01.Add("commKIA", totalSidekicksKilledOnThisLevel);
            CustomData_01.Add("xpEarned", xpOnThisLevelTotal);
            CustomData_01.Add("xpTotal", playerXpTotal);

            Analytics.CustomEvent(Event_01, CustomData_01);



            // 2. Send Counter Data
            // Note: the analytic counter does not allow int data inputs only single increments
            Analytics.CustomEvent("mission" + levelNumber + "Failed", new Dictionary<string, object> { });
            // The failure counters mirror the completion ones: level 3 at difficulty 1 with player
            // 2 sends mission3Failed, mission3FailedDifficulty1 and mission3FailedByPlayer2.
            Analytics.CustomEvent("mission" + levelNumber + "FailedDifficulty" + difficultyLevel, new Dictionary<string, object> { });
            Analytics.CustomEvent("mission" + levelNumber + "FailedByPlayer" + currentPlayerNumber, new Dictionary<string, object> { });

        }


        // Logged once the events have been handed to the analytics library, whatever results they
        // returned.
        Debug.Log("Analytics have been sent!");


        // ********************* SEND STEAM STATS  *********************

        GameObject LevelControl;
        // Looks up an object named LevelControl. The local variable shares the class name but only
        // holds this lookup result. An active object with that exact name, carrying
        // SteamStatsAndAchievements, must exist, or the next line throws a NullReferenceException.
        LevelControl = GameObject.Find("LevelControl");


        // Only sets the m_bStoreStats field on that component; this method does nothing further
        // with it.
        LevelControl.GetComponent<SteamStatsAndAchievements>().m_bStoreStats = true;

        Debug.Log("Stats have been sent to Steam!");




    }
}
