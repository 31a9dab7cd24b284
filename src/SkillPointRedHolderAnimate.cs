/*
 * Shows an animated red button while the selected player has skill points. Awake passes the saved
 * player index to the object named PlayerData so its static count matches; Update then toggles the
 * button and animator every frame.
 */
using UnityEngine;

public class SkillPointRedHolderAnimate : MonoBehaviour {

	int currentPlayerSelected;
	
	GameObject PlayerDataGameObject;
	public Animator SkillPointAnimator;
	public GameObject RedButton;
	void Awake(){
		
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
		PlayerDataGameObject = GameObject.Find("PlayerData");
		PlayerDataGameObject.GetComponent<PlayerData>().SetCurrentPlayerStats(currentPlayerSelected);
	}
	
	void Update(){
		if(PlayerData.PlayerSkillPointsAvailable > 0){
			SkillPointAnimator.enabled = true;
			RedButton.SetActive(true);
		}
		else{
			SkillPointAnimator.enabled = false;
			RedButton.SetActive(false);
		}
	}
}
