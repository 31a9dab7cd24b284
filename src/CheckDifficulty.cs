using UnityEngine;

/// <summary>
/// On Awake, this reads the "difficulty" PlayerPrefs value. If it is outside 1 to 4, it stores and
/// saves a default taken from the inspector's difficultyType. An unset key reads as 0 and so also
/// gets the default.
/// </summary>
public class CheckDifficulty : MonoBehaviour {
    int currentDifficulty;
    int defaultDifficultySetting;

    public enum DifficultyType {Easy , Medium , Hard , Impossible};
    public DifficultyType difficultyType;

    // Use this for initialization
    void Awake () {
        currentDifficulty = PlayerPrefs.GetInt("difficulty");
        if (currentDifficulty < 1 || currentDifficulty > 4)
        {
            switch (difficultyType)
            {
                case DifficultyType.Easy:
                    defaultDifficultySetting = 1;
                    break;
                case DifficultyType.Hard:
                    defaultDifficultySetting = 3;
                    break;
                case DifficultyType.Impossible:
                    defaultDifficultySetting = 4;
                    break;
                // Medium, and any other enum value, falls to 2.
                default:
                    defaultDifficultySetting = 2;
                    break;
            }

            currentDifficulty = defaultDifficultySetting;
            PlayerPrefs.SetInt("difficulty", currentDifficulty);
            PlayerPrefs.Save();
        }
    }
}
