/*
 * Spends one skill point on one of five skills for the selected player and keeps the result in
 * PlayerPrefs. Awake maps the inspector SkillType to a skill number and hooks the button's click.
 * Update re-reads the selected player and that skill's level every frame. It also clears the click
 * lock when the player changes. OnClick checks the level cap, the lock and the remaining points,
 * then writes the new level and used-point count. It then sends analytics events and refreshes
 * PlayerScreen. The lock stays set until a coroutine releases it after
 * timeBeforeButtonIsActiveAgain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PlayerScreenAddSkillButton : MonoBehaviour
{
    private int currentPlayerSelected;
    private int startingPlayer;
    private int skillSelected;
    private int currentSkillLevel;
    /// <summary>
    /// Click lock: set after a successful spend and cleared by the coroutine or a player change.
    /// </summary>
    private bool mouseDownStatus = false;
    /// <summary>
    /// Seconds the lock stays on after a spend.
    /// </summary>
    private float timeBeforeButtonIsActiveAgain = 0.1f;

    public SkillType skillType;

    private void Awake ()
    {
        //To catch the click event on the GameObject this script is attached to
        Button TempButton = GetComponent<Button>();
        TempButton.onClick.AddListener(OnClick);

        // Skill1 and any unlisted value fall to the default, which gives 1.
        switch (skillType)
        {
            case SkillType.Skill2:
				skillSelected = 2;
				break;

            case SkillType.Skill3:
                skillSelected = 3;
                break;

            case SkillType.Skill4:
                skillSelected = 4;
                break;

            case SkillType.Skill5:
                skillSelected = 5;
                break;

            default:
                skillSelected = 1;
                break;
        }

		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");

		// Remembers the player last seen, so Update can detect a switch.
		startingPlayer = currentPlayerSelected;

	}

	void Update ()
	{
		currentPlayerSelected = PlayerPrefs.GetInt("playerSelected");
        
        // Refreshed each frame so OnClick tests the stored level, e.g. key "player2Skill4".
        currentSkillLevel = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Skill" + skillSelected);

        // A player switch drops any pending lock, so the new player's button answers at once.
        if (currentPlayerSelected != startingPlayer)
        {
            mouseDownStatus = false;
            startingPlayer = currentPlayerSelected;
        }

    }

    private void OnClick()
    {

        Debug.Log("Skill Button " + skillSelected + " Current Player = " + currentPlayerSelected);
        Debug.Log("Skill Button " + skillSelected + " Current Skill Level = " + currentSkillLevel);
        Debug.Log("Skill Button " + skillSelected + " Mouse Down Status = " + mouseDownStatus);

        // Level is capped at 10, a point must be left to spend; mouseDownStatus blocks repeat
        // clicks until the coroutine clears it.
        if (currentSkillLevel < 10 && mouseDownStatus == false && PlayerPrefs.GetInt("player" + currentPlayerSelected + "SkillPointsUsed") < PlayerPrefs.GetInt("player" + currentPlayerSelected + "SkillPointsEarned"))
            {
            // Example: level 3 with 4 points earned and 2 used becomes level 4, with used rising
            // to 3.
            currentSkillLevel++;
            
            //First find out how many skill points have been used already for the current player
            int skillPointsUsed = PlayerPrefs.GetInt("player" + currentPlayerSelected + "SkillPointsUsed");
            
            //Then add 1 to that 
            skillPointsUsed++;

            //Set the skill upgrade then increase the SkillPointsUsed for the current player
            PlayerPrefs.SetInt("player" + currentPlayerSelected + "Skill" + skillSelected, currentSkillLevel);
            PlayerPrefs.SetInt("player" + currentPlayerSelected + "SkillPointsUsed", skillPointsUsed);
            // Saved before the refresh below, which re-reads these keys from PlayerPrefs.
            PlayerPrefs.Save();
            
            // Read only to tag the analytics event.
            int TempPlayerRankNum = PlayerPrefs.GetInt("player" + currentPlayerSelected + "Rank");
           
            // One detailed event is sent, then two whose names carry the skill and the level, e.g.
            // "skill2Upgraded" and "skill2UpgradedToLevel4".
            Analytics.CustomEvent("useSkillPoint", new Dictionary<string, object>
            {
                {"player", currentPlayerSelected},
                {"playerRankNum", TempPlayerRankNum },
                {"skillUpgraded", skillSelected},
                {"skillUpgradedLevel", currentSkillLevel }

            });

            Analytics.CustomEvent("skill" + skillSelected + "Upgraded", new Dictionary<string, object>
            {

            });

            Analytics.CustomEvent("skill" + skillSelected + "UpgradedToLevel" + currentSkillLevel, new Dictionary<string, object>
            {

            });

            //Call to refresh the PlayerScreen's stats
            PlayerScreen.Instance.GetCurrentPlayerSaveData();

            // Locks further spends until the coroutine clears the flag.
            mouseDownStatus = true;

            StartCoroutine(activeButtonAfterSomeTime());
            }
           
        else
        {
            // Reached when the skill is at 10, the lock is set, or used points have caught up with
            // earned.
            Debug.Log("Something went wrong on Skill Button " + skillSelected);
        }

    }

    /// <summary>
    /// Waits timeBeforeButtonIsActiveAgain seconds, then unlocks clicks.
    /// </summary>
    public IEnumerator activeButtonAfterSomeTime()
    {

        yield return new WaitForSeconds(timeBeforeButtonIsActiveAgain);
        mouseDownStatus = false;
        StopCoroutine(activeButtonAfterSomeTime());

    }

    public enum SkillType
    {
        Skill1,
        Skill2,
        Skill3,
        Skill4,
        Skill5

    }
}
