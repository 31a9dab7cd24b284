using UnityEngine;
using UnityEngine.UI;
using InControl;

/// <summary>
/// One difficulty button; the selection is shared through the "difficulty" PlayerPref, 1 easy to 4
/// impossible.
/// </summary>
public class ButtonChangeDifficulty : MonoBehaviour {
	
	private int currentDifficulty;
	private int buttonDifficultySetting;
	
	public enum DifficultyType
	{
		Easy,
		Medium,
		Hard,
		Impossible
	}
	
	
	public GameObject imageSelectedState;
	public DifficultyType difficultyType;
	
	
	void Awake(){
		
		//Init current selection status
		currentDifficulty = PlayerPrefs.GetInt("difficulty");

		//Init button
		Button button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);

		switch (difficultyType)
		{
			case DifficultyType.Easy:
				buttonDifficultySetting = 1;
				break;
			case DifficultyType.Hard:
				buttonDifficultySetting = 3;
				break;
			case DifficultyType.Impossible:
				buttonDifficultySetting = 4;
				break;
			// Medium is 2, which the Bullet class also treats as the fallback for unknown values.
			default:
				buttonDifficultySetting = 2;
				break;
		}
		
		UpdateButtons();
	}
	
	
	/// <summary>
	/// Re-reads the pref every frame so sibling buttons update their highlight when another is
	/// clicked.
	/// </summary>
	void Update() {
		// no keyboard shortcut, joytick or mouse hover selects button
		currentDifficulty = PlayerPrefs.GetInt("difficulty");
		UpdateButtons();
	}
	
	
	void OnClick(){
		currentDifficulty = buttonDifficultySetting;
		PlayerPrefs.SetInt("difficulty", currentDifficulty);
	
		//Save prefs for next time game is launched
		PlayerPrefs.Save();
	}
	
	
	void UpdateButtons(){
		// Update the button highlights
		if (currentDifficulty == buttonDifficultySetting)
		{
			imageSelectedState.SetActive(true);
		}
		else
		{
			imageSelectedState.SetActive(false);
		}

	}
}
