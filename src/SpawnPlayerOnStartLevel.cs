/*
 * Start hides this marker's sprite and spawns a player prefab here, either the saved selection or
 * a random one, names it PLAYER and sets up the HUD with the matching name and saved rank. Only
 * the saved-selection path also passes WeaponType to Player.Current and applies it.
 */
using UnityEngine;

public class SpawnPlayerOnStartLevel : MonoBehaviour {

	public bool chooseRandomPlayer;

    /// <summary>
    /// Keeps values saved under the old field name weaponType.
    /// </summary>
    [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("weaponType")]
    private WeaponType _weaponType;

    public WeaponType WeaponType {
        get { return _weaponType; }
        set { _weaponType = value; }
    }

	public Transform[] playerPrefabs;
	private int flipCoin;
	private int currentPlayerSelected;
	public string[] playerNames;

	
	void Start () {
		GetComponent<SpriteRenderer>().enabled = false;
		if(chooseRandomPlayer){
			SpawnRandomPlayer();
		}
		else{
			currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
			SpawnPlayer();
		}
		
		
	}
	
	void SpawnPlayer(){
		Object player00 = Instantiate(playerPrefabs[currentPlayerSelected], transform.position, Quaternion.identity);
		player00.name = "PLAYER";
		string selectedPlayerName = playerNames[currentPlayerSelected];
		// Rank is read from a key such as player2Rank for index 2, and a missing key gives 0.
		// playerNames must line up with playerPrefabs by index.
		int selectedPlayerRank = PlayerPrefs.GetInt ("player" + currentPlayerSelected + "Rank");

        HUD.Instance.SetupPlayerUI(currentPlayerSelected, selectedPlayerName, selectedPlayerRank);
        Player.Current.weaponType = WeaponType;
        Player.SetPlayerWeapon();
	}
	
	void SpawnRandomPlayer(){
		flipCoin = Random.Range(0,playerPrefabs.Length);
		Object player00 = Instantiate(playerPrefabs[flipCoin], transform.position, Quaternion.identity);
        player00.name = "PLAYER";
		string selectedPlayerName = playerNames[flipCoin];
		int selectedPlayerRank = PlayerPrefs.GetInt ("player" + flipCoin + "Rank");
        HUD.Instance.SetupPlayerUI(flipCoin, selectedPlayerName, selectedPlayerRank);
		
	}
	
}
