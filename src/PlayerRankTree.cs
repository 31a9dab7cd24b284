using UnityEngine;
using UnityEngine.UI;

public class PlayerRankTree : MonoBehaviour {

	public Text[] PlayerRankTextUI;
	public Image[] PlayerRankSpriteUI;
	public Image[] PlayerHighlightSpriteUI;

	private int currentPlayerSelected;
	private int currentPlayerRankNumber;
	
	// Use this for initialization
	void Start () {
		GetRanks ();
	}

	/// <summary>
	/// PlayerData must have run Awake before this. The rank is 0 until SetCurrentPlayerStats has
	/// run. Each UI array needs at least as many entries as the PlayerData array it mirrors.
	/// </summary>
	public void GetRanks () {
		//get player current rank
		currentPlayerRankNumber = PlayerData.Instance.playerCurrentRankNumberStatic;
		
		//set the text objects for the rank names
		for (int i = 0; i < PlayerData.Instance.playerRankNames.Length; i++) {
			PlayerRankTextUI [i].text = (PlayerData.Instance.playerRankNames[i]).ToString ();
			//show all the completed player ranks as fully visible/colored
			if (currentPlayerRankNumber >= i) {
				// Ranks up to and including the current one are opaque. Later ranks fade, with
				// text at 0.5 alpha and sprites at 0.4.
				PlayerRankTextUI [i].color = new Color (1f, 1f, 1f, 1f);
			} else {
				PlayerRankTextUI [i].color = new Color (1f, 1f, 1f, 0.5f);
			}
		}

		for (int i = 0; i < PlayerData.Instance.playerRankSprites.Length; i++) {
			Sprite PlayerRank = PlayerData.Instance.playerRankSprites [i];
			PlayerRankSpriteUI [i].GetComponent <Image> ().sprite = PlayerRank;
			//show all completed player ranks as fully colored
			if (currentPlayerRankNumber >= i) {
				PlayerRankSpriteUI[i].GetComponent <Image> ().color = new Color (1f, 1f, 1f, 1f);
			} else {
				PlayerRankSpriteUI[i].GetComponent <Image> ().color = new Color (1f, 1f, 1f, 0.4f);
			}
		}

		for (int i = 0; i < PlayerHighlightSpriteUI.Length; i++) {
			// Only the current rank's highlight is shown.
			if (currentPlayerRankNumber == i) {
				PlayerHighlightSpriteUI [i].gameObject.SetActive (true);
			} else {
				PlayerHighlightSpriteUI [i].gameObject.SetActive (false);
			}
		}
	}
}
