/*
 * On click, writes resetHighestLevelTo into the "highestLevel" PlayerPrefs key, saves it, and logs
 * the stored value read back.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toolkit script for monitoring UI button events.
/// </summary>
public class ButtonResetHighestSavedLevel : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every instance; it defaults to 0.
	/// </summary>
	public static int resetHighestLevelTo = 0; 
	void Awake()
	{
		Button thisButton = GetComponent<Button>();
		thisButton.onClick.AddListener(OnClick);
	}
	void OnClick(){
		PlayerPrefs.SetInt("highestLevel", resetHighestLevelTo);
		PlayerPrefs.Save();
		int changeLevelTo = PlayerPrefs.GetInt ("highestLevel");
		Debug.Log ("Reset Highest Level To "+changeLevelTo);
	}
}
