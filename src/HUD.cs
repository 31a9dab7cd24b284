/*
 * Drives the gameplay HUD from static game state each frame: a health meter scaled by the player's
 * HP fraction or a row of heart sprites, kill and rescue counters, the objective text and the menu
 * button, plus a difficulty label read once from PlayerPrefs. Awake publishes the instance through
 * Instance, Start seeds the counters and the label, and Update waits until Player.Current exists
 * before drawing health.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
	public static HUD Instance;

	[SerializeField]
	protected SpriteRenderer[] heartIcons;
	[SerializeField]
	protected Sprite goodHeart;
	[SerializeField]
	protected Sprite badHeart;

	[SerializeField]
	public Text[] waveTextMeshesUI;

	//Assigns text to all wave text meshes
	public string WaveText { 
		get { return waveTextMeshesUI[0].text; } 
		// The setter writes every element, but the getter reads only the first, so it needs at
		// least one assigned element.
		set { foreach(var tm in waveTextMeshesUI) tm.text = value; } 
	}

	[SerializeField]
	protected bool meterBasedOnPercentage;
	[SerializeField]
	protected GameObject meterGameObject;
	[SerializeField]
	protected GameObject menuButtonGameObject;

	bool playerIsOnTheScene=false;

	public Text enemiesKillTextUI;
	public Text sidekicksRescuedTextUI;

	/// <summary>
	/// The -1 values differ from any real count. Start sets them to 0 alongside the text, so Update
	/// rewrites a label only when its count changes.
	/// </summary>
	private int _enemiesKillTextValue=-1;
	private int _sidekicksRescuedTextValue=-1;

	private int currentDifficulty;
	public Text difficultyTextUI;

	public Image playerPortraitGameObject;
	public Text playerNameTextUI;
	public Image playerRankGameObject;

	public Sprite[] playerPortraitSprites;
	public Sprite[] playerRankSprites;

	[HideInInspector]
	public string levelObjective;
	public Text levelObjectiveTextUI;

	void Start (){

		SetupMaxHP ();

		if (enemiesKillTextUI != null)
		{
			enemiesKillTextUI.text="0";
			_enemiesKillTextValue=0;
		}

		if (sidekicksRescuedTextUI != null)
		{
			sidekicksRescuedTextUI.text="0";
			_sidekicksRescuedTextValue=0;
		}
		
		
		// GetInt yields 0 for a missing key, so an unset difficulty shows ELITE, as do 0, 2 and
		// any other unlisted value.
		currentDifficulty = PlayerPrefs.GetInt("difficulty");
		
		if (currentDifficulty == 4)
		{
			difficultyTextUI.text = "FUBAR";
		}
		else
		if (currentDifficulty == 3)
		{
			difficultyTextUI.text = "EXTREME";
		}
		else
		if (currentDifficulty == 1)
		{
			difficultyTextUI.text = "EASY";
		}
		else
		{
			difficultyTextUI.text = "ELITE";
		}
	}

	void Awake()
	{
		Instance = this;
	}

	public void SetupPlayerUI(int playerPortrait, string playerName, int playerRank){

		Sprite sp = playerPortraitSprites[playerPortrait];
		playerPortraitGameObject.GetComponent<Image>().sprite=sp;
		playerNameTextUI.text=playerName;

		Sprite sprank = playerRankSprites[playerRank];
		playerRankGameObject.GetComponent<Image>().sprite=sprank;
	}

	private float maxHP;
	private float percentHP;

	bool isPlayerOnScene=false;


	/// <summary>
	/// Reads the static maxHP only once it is positive. Until then isPlayerOnScene stays false, and
	/// the percentage branch keeps retrying.
	/// </summary>
	void SetupMaxHP ()
	{
		if (Player.maxHP > 0) {
		
			maxHP = Player.maxHP;
			Debug.Log ("maxHP=" + maxHP);
			isPlayerOnScene = true;
		}
	}

	void Update () {

		if (playerIsOnTheScene)
		{

			if (meterBasedOnPercentage)
			{
				if (!isPlayerOnScene)
				{
					SetupMaxHP();
				}
				else
				{
					// With HP 3 and maxHP 4, the meter's x scale becomes 0.75.
					percentHP = Player.Current.HP / maxHP;
					meterGameObject.transform.localScale = new Vector3 (percentHP, 1, 1);
				}

			}

			else
			{
				for (int i = 0; i < heartIcons.Length; i++) {
					// Heart i is good while i is below HP: with HP 2 and five hearts, hearts 0 and
					// 1 are good.
					heartIcons [i].sprite = i < Player.Current.HP ? goodHeart : badHeart;
				}
			}
		}
		else
			if (Player.Current!=null)
			{
				SetupMaxHP();

				playerIsOnTheScene=true;
			}

		int enemiesKilled=LevelControl.killsOnThisLevel;
		int sidekicksRescued=LevelControl.rescuesOnThisLevel;

		if (enemiesKillTextUI != null && _enemiesKillTextValue != enemiesKilled)
		{
			enemiesKillTextUI.text=enemiesKilled.ToString();
			_enemiesKillTextValue=enemiesKilled;
		}

		if (sidekicksRescuedTextUI != null && _sidekicksRescuedTextValue != sidekicksRescued)
		{
			sidekicksRescuedTextUI.text=sidekicksRescued.ToString();
			_sidekicksRescuedTextValue=sidekicksRescued;
		}

		if (LevelControl.isLevelComplete)
		{
			menuButtonGameObject.SetActive(false);
		}

		levelObjectiveTextUI.text=levelObjective.ToString();
	}
}
