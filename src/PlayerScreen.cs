/*
 * Shows the selected player's saved stats on a menu screen and refreshes them when other scripts
 * ask. Awake publishes the instance and has the scene's PlayerData object check initial skill
 * values. It then calls GetCurrentPlayerSaveData, which reads per-player PlayerPrefs keys and has
 * PlayerData set its static stats. SetUI then draws those stats into the UI and asks
 * PlayerRankTree to rebuild its ranks. Skill and player buttons call GetCurrentPlayerSaveData to
 * redraw after a change. PlayerScreenSkills calls CheckIfNoSkillButtonsAreActive to hide the
 * add-skill buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScreen : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so button scripts can reach the screen through PlayerScreen.Instance; it holds
	/// whichever PlayerScreen woke last.
	/// </summary>
	public static PlayerScreen Instance;
	
	private int currentPlayerSelected;
    private int playerIsPlayerUnlocked;
	private int playerTotalKills;
	private int playerTotalRescues;
    private int playerRank;
	private int playerXP;
    private int playerSkillPointsEarned;
    private int playerSkillPointsUsed;

	public Text PlayerNameTextUI;
	public Text PlayerDescriptionTextUI;
	public Image PlayerPortraitSpriteUI;
	public Text PlayerTotalKillsTextUI;
	public Text PlayerTotalRescuesTextUI;
	public Image PlayerRankSpriteUI;
	public Image PlayerRankMeterSpriteUI;
	public Text PlayerRankTextUI;
	public Text PlayerXPTextUI;
	public Text PlayerSkillPointsAvailableTextUI;
    private int PlayerSkillPointsAvailable;

    public GameObject PlayerSkill1Button;
    public GameObject PlayerSkill2Button;
    public GameObject PlayerSkill3Button;
    public GameObject PlayerSkill4Button;
    public GameObject PlayerSkill5Button;

    public Sprite[] playerRankSprites;
	private GameObject PlayerDataGameObject;
	private GameObject PlayerRankTreeGameObject;

    public GameObject BackButton;

	void Awake ()
	{
		Instance = this;
		PlayerDataGameObject = GameObject.Find("PlayerData");
		// Runs before the save data is read, so initial skill values are checked before anything
		// is drawn; it needs a scene object named "PlayerData".
		PlayerDataGameObject.GetComponent<PlayerData>().CheckPlayerInitialSkillValues();
        GetCurrentPlayerSaveData();
    }

    public void GetCurrentPlayerSaveData()
    {

        // PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved player 0 is shown.
        currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");

        // Keys join the player index and the stat name, e.g. player 3 gives "player3TotalKills".
        playerTotalKills = PlayerPrefs.GetInt("player" + currentPlayerSelected + "TotalKills");
        playerTotalRescues = PlayerPrefs.GetInt("player" + currentPlayerSelected + "TotalRescues");
        playerRank = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "Rank");
        playerXP = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "XP");
        playerSkillPointsEarned = PlayerPrefs.GetInt("player" + currentPlayerSelected + "SkillPointsEarned");
        playerSkillPointsUsed = PlayerPrefs.GetInt("player" + currentPlayerSelected + "SkillPointsUsed");
        
        PlayerDataGameObject = GameObject.Find("PlayerData");
        // Must come before SetUI, which reads PlayerData's static name, portrait, description,
        // rank name and XP levels.
        PlayerDataGameObject.GetComponent<PlayerData>().SetCurrentPlayerStats(currentPlayerSelected);

        SetUI();
    }

	void SetUI()
	{

		PlayerNameTextUI.text = PlayerData.playerNameString;
		Sprite TempPortraitSprite = PlayerData.playerPortraitSprite;
		PlayerPortraitSpriteUI.GetComponent<Image>().sprite = TempPortraitSprite;
		PlayerDescriptionTextUI.text = PlayerData.playerDescriptionString;
		PlayerTotalKillsTextUI.text = playerTotalKills.ToString();
		PlayerTotalRescuesTextUI.text = playerTotalRescues.ToString();

		// The saved rank is used directly as an index, so it must be below
		// playerRankSprites.Length.
		Sprite TempRankSprite = playerRankSprites[playerRank];
		PlayerRankSpriteUI.GetComponent<Image>().sprite = TempRankSprite;

		PlayerRankTextUI.text = PlayerData.playerRankName;
		PlayerXPTextUI.text = "XP:  " + playerXP + " / " + PlayerData.playerNextXPLevel;

        // Progress within the current level: with the current level at 100, the next at 300 and
        // 150 XP, the fraction is (150-100)/(300-100) = 0.25.
        float TempXPPercentage = (float)(playerXP - PlayerData.playerCurrentXPLevel) / (float)(PlayerData.playerNextXPLevel - PlayerData.playerCurrentXPLevel);
       
        // Clamped to 0..1 so the meter never flips or grows past its full width.
        if (TempXPPercentage < 0f)
        {
            TempXPPercentage = 0f;
        }

        if (TempXPPercentage > 1f)
        {
            TempXPPercentage = 1f;
        }

        // The meter fills by scaling its x axis to the fraction.
        PlayerRankMeterSpriteUI.rectTransform.localScale = new Vector2(TempXPPercentage, 1);

		// Earned minus used, e.g. 5 earned and 3 used shows 2.
		PlayerSkillPointsAvailable = playerSkillPointsEarned - playerSkillPointsUsed;
		PlayerSkillPointsAvailableTextUI.text = PlayerSkillPointsAvailable.ToString ();

		// Looked up by name on every redraw, so the scene must contain an object called
		// "PlayerRankTree".
		PlayerRankTreeGameObject = GameObject.Find("PlayerRankTree");
		PlayerRankTreeGameObject.GetComponent<PlayerRankTree>().GetRanks();

    }

    public void HideAddSkillButtons()
    {
        PlayerSkill1Button.gameObject.SetActive(false);
        PlayerSkill2Button.gameObject.SetActive(false);
        PlayerSkill3Button.gameObject.SetActive(false);
        PlayerSkill4Button.gameObject.SetActive(false);
        PlayerSkill5Button.gameObject.SetActive(false);
    }

    /// <summary>
    /// All five add buttons are hidden only when no points remain. The EventSystem selection moves
    /// to BackButton on every call.
    /// </summary>
    public void CheckIfNoSkillButtonsAreActive(int SkillPointsAvailable)
    {
        if (SkillPointsAvailable == 0)
        {
            HideAddSkillButtons();
        }

        GameObject EventSystemGameObject = GameObject.Find("EventSystem");
        EventSystemGameObject.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(BackButton);

    }

    void Update()
    {
    }
}
