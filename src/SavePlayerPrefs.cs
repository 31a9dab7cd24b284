/*
 * On start, reads the saved highest level into a static field and logs the stored difficulty,
 * treating 0 as 2 for the log only. When the selected player is 0, it marks player 0 as unlocked
 * if it was not already and saves the selection.
 */
using UnityEngine;

public class SavePlayerPrefs : MonoBehaviour
{
    public static int currentHighestlevel;
    int currentDifficulty;
    int currentPlayerSelected;
// Use this for initialization
    void Start ()
    {
        currentHighestlevel = PlayerPrefs.GetInt("highestLevel");
        print("currentHighestlevel=" + currentHighestlevel);

        currentDifficulty = PlayerPrefs.GetInt("difficulty");
        // The default of 2 is kept local and never written back to PlayerPrefs.
        if(currentDifficulty == 0)
        {
            currentDifficulty = 2;
        }
        print("currentDifficulty=" + currentDifficulty);

        currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
        if(currentPlayerSelected == 0)//==selecting Player 0
        {
            Debug.Log("currentPlayerSelected=" + currentPlayerSelected);
            int player0Unlock = PlayerPrefs.GetInt("player0Unlocked");
            if(player0Unlock == 0)
            {
                PlayerPrefs.SetInt("player0Unlocked", 1);
                PlayerPrefs.Save();
            }

        // Runs only when the selected player is 0, because it sits inside that check.
        Save();
        }
}

    void Save()
    {
        PlayerPrefs.SetInt("playerSelected", currentPlayerSelected);
        PlayerPrefs.Save();
    }
}
