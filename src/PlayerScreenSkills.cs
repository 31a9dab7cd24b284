/*
 * Draws one skill's row on the player screen: filled level pips, slots opened by rank, and an add
 * button. Awake reads the saved level for skillNumber and draws once. Update re-reads it every
 * frame but redraws only when the level or the selected player has changed. UpdateSkillsTabs
 * lights the first pips up to the level and counts open slots from the rank thresholds. It shows
 * the add button only if an open slot lies above the level and points remain. Otherwise it asks
 * PlayerScreen to check whether all add buttons should hide.
 */
using UnityEngine;

public class PlayerScreenSkills : MonoBehaviour
{

    private int currentPlayerSelected;
    private int startingPlayer;
    /// <summary>
    /// Used as the key suffix, as in "player2Skill3".
    /// </summary>
    public int skillNumber;
    private int skillStartingValue;
    private int skillCurrentValue;
    private int currentPlayerRank;

    public GameObject[] ListOfSkills;
    public GameObject AddSkillButton;
    public GameObject[] ListOfAvailableSkillSlots;
    public int RankNumToUnlocksSkill1;
    public int RankNumToUnlocksSkill2;
    public int RankNumToUnlocksSkill3;
    /// <summary>
    /// Ranks at or above each threshold open that many slots. Ranks below RankNumToUnlocksSkill4
    /// still open three.
    /// </summary>
    public int RankNumToUnlocksSkill4 = 2;
    public int RankNumToUnlocksSkill5 = 4;
    public int RankNumToUnlocksSkill6 = 6;
    public int RankNumToUnlocksSkill7 = 8;
    public int RankNumToUnlocksSkill8 = 10;
    public int RankNumToUnlocksSkill9 = 12;
    public int RankNumToUnlocksSkill10 = 14;

    private int HighestRankSlot;

    private GameObject PlayerScreenGameObject;

    void Awake ()
	{

		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
        
        startingPlayer = currentPlayerSelected;

        skillStartingValue = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill" + skillNumber);
        skillCurrentValue = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill" + skillNumber);

        UpdateSkillsTabs(skillCurrentValue);
        
    }

	void Update ()
	{
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
        skillCurrentValue = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill" + skillNumber);

        // Change test against the values stored at the end of the last redraw.
        if (skillCurrentValue != skillStartingValue || currentPlayerSelected != startingPlayer)
        {
            UpdateSkillsTabs(skillCurrentValue);
        }

	}

    public void UpdateSkillsTabs (int SkillHighestLevel)
    {

        currentPlayerRank = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Rank");

        HighestRankSlot = 0;

        for (int i = 0; i < ListOfSkills.Length; i++)
        {

           // Each pip is switched off first, then on if within the level. Level 3 lights indexes 0
           // to 2.
           ListOfSkills[i].gameObject.SetActive(false);
            
           if (SkillHighestLevel >= i+1)
            {
                ListOfSkills[i].gameObject.SetActive(true);
            }
        }

        // Checked from the highest threshold down, so the first match wins. Example with the
        // defaults: rank 5 fails 14 through 6, passes 4, and gives 5 slots.
        if (currentPlayerRank >= RankNumToUnlocksSkill10)
        {
            HighestRankSlot = 10;
        }
        else if (currentPlayerRank >= RankNumToUnlocksSkill9)
        {
            HighestRankSlot = 9;
        }
        else if (currentPlayerRank >= RankNumToUnlocksSkill8)
        {
            HighestRankSlot = 8;
        }
        else if (currentPlayerRank >= RankNumToUnlocksSkill7)
        {
            HighestRankSlot = 7;
        }
        else if (currentPlayerRank >= RankNumToUnlocksSkill6)
        {
            HighestRankSlot = 6;
        }
        else if (currentPlayerRank >= RankNumToUnlocksSkill5)
        {
            HighestRankSlot = 5;
        }
        else if (currentPlayerRank >= RankNumToUnlocksSkill4)
        {
            HighestRankSlot = 4;
        }
        else
        {
            HighestRankSlot = 3;
        }
        
        for (int i = 0; i < ListOfAvailableSkillSlots.Length; i++)
        {

            ListOfAvailableSkillSlots[i].gameObject.SetActive(false);
            
            // Slots with index below HighestRankSlot are shown, e.g. 5 opens indexes 0 to 4.
            if (HighestRankSlot > i)
            {
                ListOfAvailableSkillSlots[i].gameObject.SetActive(true);
            }
        }
        
        int PlayerSkillPointsEarned = PlayerPrefs.GetInt("player" + currentPlayerSelected + "SkillPointsEarned");
        int PlayerSkillPointsUsed = PlayerPrefs.GetInt("player" + currentPlayerSelected + "SkillPointsUsed");
        int SkillPointsAvailable = PlayerSkillPointsEarned - PlayerSkillPointsUsed;

        // Example: 5 slots, level 4 and 1 point shows the button. At level 5 it hides, because no
        // open slot remains.
        if (HighestRankSlot > SkillHighestLevel&& SkillPointsAvailable > 0)
        {
            AddSkillButton.gameObject.SetActive(true);
        }
        else
        {
            AddSkillButton.gameObject.SetActive(false);

            // Looked up by name, so the scene's PlayerScreen object must be called "PlayerScreen".
            PlayerScreenGameObject = GameObject.Find("PlayerScreen");
            PlayerScreenGameObject.GetComponent<PlayerScreen>().CheckIfNoSkillButtonsAreActive(SkillPointsAvailable);

        }

        // Records what was drawn, so Update redraws only on the next change.
        skillStartingValue = skillCurrentValue;
        startingPlayer = currentPlayerSelected;

    }

}
