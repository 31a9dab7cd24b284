using UnityEngine;

public class DestroyOnChance : MonoBehaviour {
	//This object survives only if a roll from 1 to DestroyChance comes up DestroyChance
	public int DestroyChance = 3;
	
	// Use this for initialization
	void Start () {
		int dice = Random.Range (1, DestroyChance + 1);
		// A DestroyChance of 1 or less always survives, because the roll is always at least 1.
		if (dice < DestroyChance){
			Destroy(this.gameObject);
		}
	}
}
