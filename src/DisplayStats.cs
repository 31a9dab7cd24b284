using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On Start, reads the saved totals for enemies killed and commandos rescued, which read as 0 if
/// never stored. It writes them to whichever Text fields are assigned.
/// </summary>
public class DisplayStats : MonoBehaviour {
	// Use this for initialization
	public Text enemiesKillTextUI; //Generic Enemies
	public Text commandosRescuedTextUI; //collectablePrize in Game Only
	void Start () {
		int totalEnemiesKilled = PlayerPrefs.GetInt ("totalEnemiesKilled");
		if( enemiesKillTextUI != null ){
			// The "n0" format adds group separators and no decimals, so 12345 shows as 12,345 in a
			// comma-grouping culture.
			enemiesKillTextUI.text = totalEnemiesKilled.ToString("n0");
		}
		int totalCommandosRescued = PlayerPrefs.GetInt ("totalCommandosRescued");
		if( commandosRescuedTextUI != null ){
			commandosRescuedTextUI.text = totalCommandosRescued.ToString("n0");
		}
	}
}
