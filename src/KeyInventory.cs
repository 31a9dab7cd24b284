/*
 * Keeps collected keys in static state fronted by one scene instance set in Awake. Key icons start
 * hidden; checkIfPlayerHasKeys reveals and stacks the icon for a 1-based key number and flags it,
 * and ResetAllKeys hides the icons and clears the flags.
 */
using UnityEngine;

public class KeyInventory : MonoBehaviour
{
	[SerializeField]
	protected GameObject [] keyList;

	public static int numOfActiveKeys=0;

	public static bool[] myListOfKeyValues;

	public static KeyInventory Instance;

	void Start(){

		TurnEverythingOff();
		myListOfKeyValues = new bool[keyList.Length];

	}

	void Awake()
	{
		Instance = this;
	}

	void Update () {

	}

	public static void ResetAllKeys()
	{
		if(Instance)
		{
			TurnEverythingOff();
			ResetAllBools();
			numOfActiveKeys = 0;
		}
	}

	public static void TurnEverythingOff()
	{
		for (int i = 0; i < Instance.keyList.Length; i++)
		{
			Instance.keyList[i].SetActive(false);
		}
	}

	public static void ResetAllBools()
	{
		for (int i = 0; i < myListOfKeyValues.Length; i++)
		{
			myListOfKeyValues[i] = false;
		}
	}

	public static void checkIfPlayerHasKeys(int keyNumber){

		// A key already shown is skipped, so repeats neither move it nor raise the count. The
		// third new key sits at y = 2 * -45 = -90.
		if (!Instance.keyList [keyNumber-1].activeInHierarchy) {

			Instance.keyList [keyNumber-1].SetActive (true);
			Instance.keyList [keyNumber-1].transform.localPosition = new Vector3 (0, numOfActiveKeys * -45, 0);

			myListOfKeyValues [keyNumber-1] = true;

			numOfActiveKeys++;
		}
	}

}
