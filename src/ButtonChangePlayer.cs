using UnityEngine;
using UnityEngine.UI;
using InControl;
using PathologicalGames;

/// <summary>
/// Character select button; hidden until its character is unlocked, except Player0 which is never
/// hidden.
/// </summary>
public class ButtonChangePlayer : MonoBehaviour {
	
	private int currentPlayerSelected;
	private int buttonPlayerSelected;
	private int playerUnlocked;
	
	public enum PlayerType
	{
		Player0,
		Player1,
		Player2,
		Player3,
		Player4
	}
	
	public GameObject imageSelectedState;
	public Text PlayerNameTextUI;
	public Color SelectedTextColor;
	public Color UnselectedTextColor;
	public PlayerType playerType;
	
	public bool OverrideUnlockIfLevel;
	public int LevelNumberToUnlock;
	
	
	void Awake(){
		//Init current selection status
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");

		//Init button
		Button button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);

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
			default:
				buttonPlayerSelected = 0;
				break;
		}

		CheckIfPlayerIsUnlocked();
		UpdateButtons();
	}
	
	
	void Update() {
		
		// no keyboard shortcut, joytick or mouse hover selects button
		
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
		UpdateButtons();
	}
	
	
	void CheckIfPlayerIsUnlocked(){
		if(OverrideUnlockIfLevel){
			// The unlock is granted once level LevelNumberToUnlock has a stored value above 0;
			// Player0 always unlocks.
			int missionLevelOverRide = PlayerPrefs.GetInt("level" + LevelNumberToUnlock);
			if (missionLevelOverRide > 0 || buttonPlayerSelected == 0){
				//rank will unlock at LevelToUnlock = player1, player2....
				PlayerPrefs.SetInt("player" + buttonPlayerSelected + "Unlocked", 1);
			
				//Save prefs for next time game is launched
				PlayerPrefs.Save();
			}
		}
		// Read once in Awake, so an unlock made while the menu is open shows only after a reload.
		playerUnlocked = PlayerPrefs.GetInt("player" + buttonPlayerSelected + "Unlocked");
	}
	
	
	void OnClick(){
		//Check the selected character is now the correct character.
		currentPlayerSelected = buttonPlayerSelected;
		PlayerPrefs.SetInt("playerSelected", currentPlayerSelected);
	
		//Save prefs for next time game is launched
		PlayerPrefs.Save();
	}
	
	
	void UpdateButtons(){
		// Update the button highlights
		if(playerUnlocked > 0)
		{
			if (currentPlayerSelected == buttonPlayerSelected)
			{
				imageSelectedState.SetActive(true);
				PlayerNameTextUI.color = SelectedTextColor;
			}
			else
			{
				imageSelectedState.SetActive(false);
				PlayerNameTextUI.color = UnselectedTextColor;
			}
			//make the buttons show up
			gameObject.SetActive(true);
		} else if (buttonPlayerSelected > 0){
			gameObject.SetActive(false);
		}
	}

}
