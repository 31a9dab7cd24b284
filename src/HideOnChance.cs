/*
 * Rolls 1 to HideChance at start, and only the top value keeps the object shown, so the default 3
 * shows it one time in three.
 */
using UnityEngine;

public class HideOnChance : MonoBehaviour
{
	public GameObject ObjectToHide;
	public int HideChance = 3;

	void Start(){

		int HideThis = Random.Range(1,HideChance+1);

		if (HideThis < HideChance)
		{
			ObjectToHide.SetActive(false);
		}
		else
		{
			ObjectToHide.SetActive(true);
		}

	}

}
