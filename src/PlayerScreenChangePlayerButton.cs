/*
 * Drives one player-select button out of 20 slots, numbered 0 to 19. Awake maps the inspector
 * PlayerType to a slot index and hooks the click. It sets the "new" badge from the unlock flags
 * and clears the global newPlayerAvailable flag before drawing. Update re-reads the selected
 * player each frame and redraws the selected highlight, the button's visibility and its
 * unspent-skill-point badge. OnClick stores this slot as the selected player and has PlayerScreen
 * reload its stats. All state lives in PlayerPrefs under keys built from "player" plus the slot
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScreenChangePlayerButton : MonoBehaviour
{
	private int currentPlayerSelected;
	private int buttonPlayerSelected;
	private int playerUnlocked;
	/// <summary>
	/// One-time flag: once 1, this player's "new" badge is no longer shown on later loads.
	/// </summary>
	private int shownToPlayerAsNew;
	private int playerTotalKills;

	public GameObject imageSelectedState;
	public GameObject imageNewPlayerText;

	public PlayerType playerType;

    private int playerSkillPointsEarned;
    private int playerSkillPointsUsed;
    private int playerSkillPointsAvailable;

    public GameObject PlayerSkillPointsAvailableGameObject;
    public Text PlayerSkillPointsAvailableTextUI;

    void Awake ()
	{

        
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");

		//To catch the click event on the GameObject this script is attached to
		Button TempButton = GetComponent<Button>();
		TempButton.onClick.AddListener(OnClick);


		// Player0, and any value not listed, maps to slot 0 through the default branch.
		switch (playerType)
		{
		    case PlayerType.Player1:
		        buttonPlayerSelected = 1;
		        break;

		    case PlayerType.Player2:
		        buttonPlayerSelected = 2;
		        break;

		    case PlayerType.Player3:
		        buttonPlayerSelected = 3;
		        break;

		    case PlayerType.Player4:
		        buttonPlayerSelected = 4;
		        break;

		    case PlayerType.Player5:
		        buttonPlayerSelected = 5;
		        break;

		    case PlayerType.Player6:
		        buttonPlayerSelected = 6;
		        break;

		    case PlayerType.Player7:
		        buttonPlayerSelected = 7;
		        break;

		    case PlayerType.Player8:
		        buttonPlayerSelected = 8;
		        break;

		    case PlayerType.Player9:
		        buttonPlayerSelected = 9;
		        break;

		    case PlayerType.Player10:
		        buttonPlayerSelected = 10;
		        break;

		    case PlayerType.Player11:
		        buttonPlayerSelected = 11;
		        break;
		    
			case PlayerType.Player12:
				buttonPlayerSelected = 12;
				break;
	
			case PlayerType.Player13:
				buttonPlayerSelected = 13;
				break;
	
			case PlayerType.Player14:
				buttonPlayerSelected = 14;
				break;
	
			case PlayerType.Player15:
				buttonPlayerSelected = 15;
				break;
	
			case PlayerType.Player16:
				buttonPlayerSelected = 16;
				break;
	
			case PlayerType.Player17:
				buttonPlayerSelected = 17;
				break;
	
			case PlayerType.Player18:
				buttonPlayerSelected = 18;
				break;
	
			case PlayerType.Player19:
				buttonPlayerSelected = 19;
				break;

            default:
                buttonPlayerSelected = 0;
                break;
		}

		CheckIfPlayerIsUnlocked();

		// Every button clears this flag on wake, so it is back to 0 once the screen has opened.
		int newPlayerAvailable = PlayerPrefs.GetInt("newPlayerAvailable");

		if (newPlayerAvailable > 0)
		{
			PlayerPrefs.SetInt("newPlayerAvailable", 0);
			PlayerPrefs.Save();
		}

		UpdateButtons();
    }
	
	void Update ()
	{
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
		UpdateButtons();
	}

    private void CheckIfPlayerIsUnlocked()
    {
        // Keys use this button's slot, e.g. "player7Unlocked", not the selected player.
        playerUnlocked = PlayerPrefs.GetInt("player" + buttonPlayerSelected + "Unlocked");
        shownToPlayerAsNew = PlayerPrefs.GetInt("player" + buttonPlayerSelected + "ShownToPlayerAsNew");
		playerTotalKills = PlayerPrefs.GetInt("player" + buttonPlayerSelected + "TotalKills");

        // The badge shows only the first time an unlocked player is seen and only if it has no
        // kills. The flag is then saved as 1, so later loads hide the badge.
        if (playerUnlocked > 0 && shownToPlayerAsNew == 0)
        {
            
			if (playerTotalKills > 0)
			{
				imageNewPlayerText.SetActive(false);
			}
			else
			{
				imageNewPlayerText.SetActive(true);	
			}
			
			PlayerPrefs.SetInt("player" + buttonPlayerSelected + "ShownToPlayerAsNew", 1);
            PlayerPrefs.Save();
        }
        else
        {
            imageNewPlayerText.SetActive(false);
        }
    }

    private void OnClick()
    {
		// PlayerPrefs are written only when the selection changes, but the screen reloads on every
		// click.
		if (currentPlayerSelected != buttonPlayerSelected)
		{
		    currentPlayerSelected = buttonPlayerSelected;
		    PlayerPrefs.SetInt("playerSelected", currentPlayerSelected);
		    PlayerPrefs.Save();
		}
        PlayerScreen.Instance.GetCurrentPlayerSaveData();
    }

    private void UpdateButtons()
    {
        // Unlocked slots stay active and show the highlight when selected. A locked slot above 0
        // deactivates its own object, and then Unity no longer calls its Update.
        if (playerUnlocked > 0)
        {
            if (currentPlayerSelected == buttonPlayerSelected)
            {
                imageSelectedState.SetActive(true);	
            }
            else
            {
                imageSelectedState.SetActive(false);
            }
		    
            gameObject.SetActive(true);
            CheckSkillPointsAvailable();
        }
        else if (buttonPlayerSelected > 0)
        {
            gameObject.SetActive(false);
        }

        // Slot 0 is never hidden here. Its highlight follows a selection of 0, and its point badge
        // is checked every frame.
        if (buttonPlayerSelected == 0)

        {

            if (currentPlayerSelected == 0)
            {
                imageSelectedState.SetActive(true);
            }
            else
            {
                imageSelectedState.SetActive(false);
            }

            CheckSkillPointsAvailable();

        }

    }

    private void CheckSkillPointsAvailable()
    {

        playerSkillPointsEarned = PlayerPrefs.GetInt("player" + buttonPlayerSelected + "SkillPointsEarned");
        playerSkillPointsUsed = PlayerPrefs.GetInt("player" + buttonPlayerSelected + "SkillPointsUsed");

        // Example: 6 earned and 4 used gives 2, which the badge shows.
        playerSkillPointsAvailable = playerSkillPointsEarned - playerSkillPointsUsed;
        
        CheckToShowSkillPoints();
        
    }

    private void CheckToShowSkillPoints()
    {

        // Zero or fewer available points hide the badge.
        if (playerSkillPointsAvailable > 0)
        {
            PlayerSkillPointsAvailableGameObject.SetActive(true);
            PlayerSkillPointsAvailableTextUI.text = playerSkillPointsAvailable.ToString();
        }
        else
        {
            PlayerSkillPointsAvailableGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Enum order matches the slot numbers, and Player0 is the default value.
    /// </summary>
    public enum PlayerType
	{
		Player0,
		Player1,
		Player2,
		Player3,
		Player4,
		Player5,
		Player6,
		Player7,
		Player8,
		Player9,
		Player10,
		Player11,
		Player12,
		Player13,
		Player14,
		Player15,
		Player16,
		Player17,
		Player18,
		Player19
    }
}
