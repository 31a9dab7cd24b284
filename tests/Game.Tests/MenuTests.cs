/*
 * Drives the hub, character, stats and level-complete scenes with scripted input and checks the
 * PlayerPrefs values and named UI objects they leave behind. Each test opens a scene through
 * Start.Scene, often seeding prefs as "int key value" lines. It then feeds commands such as
 * "wait", "press" and "slide" to Start.Input and reads results back through the Shown, Text and
 * Pref helpers, which look objects up by name. Restart reopens a scene from the lines of the file
 * named by PLAYERPREFS_FILE, so tests that call it check what persists between runs.
 */
using System;
using System.IO;
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The hub with its character and stats screens, and the level-complete screen.</summary>
    public class MenuTests
    {
        /// <summary>
        /// GameObject.Find skips inactive objects, so a hidden object counts as not shown.
        /// </summary>
        static bool Shown(string name) { return GameObject.Find(name) != null; }
        /// <summary>
        /// Throws rather than failing an assertion when no active object has this name, because the
        /// result of Find is used without a check.
        /// </summary>
        static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
        /// <summary>
        /// GetInt gives 0 for a key that was never set, so an expected 0 passes whether the pref is
        /// stored as zero or absent.
        /// </summary>
        static int Pref(string key) { return PlayerPrefs.GetInt(key); }

        /// <summary>Quits and starts the scene again with the prefs the last run saved.</summary>
        static void Restart(string scene)
        {
            // Prefs are saved before the file is read, because the restart checks rely on values
            // changed during the run being in those lines.
            PlayerPrefs.Save();
            // If PLAYERPREFS_FILE is unset, the path is null and File.ReadAllLines throws, so any
            // test using Restart needs that variable.
            Start.Scene(scene, File.ReadAllLines(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")));
        }

        [Fact]
        public void ChoosingADifficultyWritesItAndMovesTheHighlight()
        {
            // With no difficulty seeded, the hub is expected to store 2 and highlight Medium
            // within a tenth of a second.
            Start.Scene(Scenes.Hub);
            Start.Input("wait 0.1");
            Assert.Equal(2, Pref("difficulty"));
            Assert.True(Shown("Medium Selected"));
            // Impossible maps to 4 and Medium to 2, and the theory below maps Easy to 1.
            Start.Input("press Impossible");
            Assert.Equal(4, Pref("difficulty"));
            Assert.True(Shown("Impossible Selected"));
            Assert.False(Shown("Medium Selected"));
            Assert.Empty(Host.exceptions);
        }

        /// <summary>
        /// A stored 5 is outside 1 to 4 and must be rewritten as 2, while a stored 1 is kept. Both
        /// the pref and the highlight are checked.
        /// </summary>
        [Theory]
        [InlineData(5, 2, "Medium Selected")]
        [InlineData(1, 1, "Easy Selected")]
        public void ADifficultyOutsideOneToFourFallsBackToMedium(int stored, int expected, string highlight)
        {
            Start.Scene(Scenes.Hub, "int difficulty " + stored);
            Start.Input("wait 0.1");
            Assert.Equal(expected, Pref("difficulty"));
            Assert.True(Shown(highlight));
        }

        [Fact]
        public void ClearingItsLevelUnlocksACharacterAndTheCharacterScreenGivesItsStartSkills()
        {
            // Marking level3 as cleared should unlock character 1 only. Character 0 reads as
            // unlocked and character 2 stays locked, so the Viper pick button appears and the Doc
            // button does not.
            Start.Scene(Scenes.Hub, "int level3 1");
            Start.Input("wait 0.1");
            Assert.Equal(1, Pref("player0Unlocked"));
            Assert.Equal(1, Pref("player1Unlocked"));
            Assert.Equal(0, Pref("player2Unlocked"));
            Assert.True(Shown("New Player") && Shown("Pick Viper"));
            Assert.False(Shown("Pick Doc"));
            // Opening the character screen gives character 1 its start skills: skill 3 is set to
            // 3, 3 points are earned, and the new-player flag is cleared.
            Start.Input("press Characters");
            Assert.Equal(3, Pref("player1Skill3"));
            Assert.Equal(3, Pref("player1SkillPointsEarned"));
            Assert.Equal(0, Pref("newPlayerAvailable"));
        }

        [Fact]
        public void StartSkillsAreAddedToStoredOnesOnlyOnce()
        {
            // A seeded skill of 2 becomes 5 and the earned points go from 1 to 4, so the start
            // bonus adds 3 to each stored value.
            Start.Scene(Scenes.Character, "int player0Skill1 2", "int player0SkillPointsEarned 1");
            Assert.Equal(5, Pref("player0Skill1"));
            Assert.Equal(4, Pref("player0SkillPointsEarned"));
            // After the restart the values stay at 5 and 4, so the bonus is not added again on a
            // second load.
            Restart(Scenes.Character);
            Assert.Equal(5, Pref("player0Skill1"));
            Assert.Equal(4, Pref("player0SkillPointsEarned"));
        }

        [Fact]
        public void ChoosingACharacterWritesItAndUpdatesTheCard()
        {
            // The asserts below show that Viper is character 1 and Sarge is character 0.
            Start.Scene(Scenes.Hub, "int player1Unlocked 1", "int playerSelected 1");
            Start.Input("wait 0.1");
            Assert.Equal("Viper", Text("Player Name"));
            Start.Input("press Pick Sarge");
            Assert.Equal(0, Pref("playerSelected"));
            Assert.True(Shown("Pick Sarge Selected"));
            Assert.False(Shown("Pick Viper Selected"));
            // The Viper tab on the character screen writes the same playerSelected pref that the
            // hub's pick buttons use.
            Start.Input("press Characters", "press Viper Tab");
            Assert.Equal(1, Pref("playerSelected"));
            Assert.Equal("Viper", Text("Profile Name"));
            Assert.Equal("Viper portrait", GameObject.Find("Profile Portrait").GetComponent<Image>().sprite.name);
            Assert.True(Shown("Viper Tab Selected"));
            Assert.False(Shown("Sarge Tab Selected"));
            Assert.Empty(Host.exceptions);
        }

        [Fact]
        public void TheNewBadgeShowsOnceAndNotForACharacterWithKills()
        {
            // Character 1 has kills, so only Sarge, character 0, gets the badge, and the badge is
            // gone after a restart.
            Start.Scene(Scenes.Character, "int player1Unlocked 1", "int player1TotalKills 5");
            Assert.True(Shown("Sarge Tab New"));
            Assert.False(Shown("Viper Tab New"));
            Restart(Scenes.Character);
            Assert.False(Shown("Sarge Tab New"));
        }

        [Fact]
        public void TheCharacterScreenShowsRankXPAndTheRankTree()
        {
            // Sergeant's goal is 500, yet the meter reads 0.2 rather than 300 / 500 = 0.6. The
            // fill therefore starts from a lower bound: with 250, (300 − 250) / (500 − 250) = 0.2.
            Start.Scene(Scenes.Character, "int player0Rank 2", "int player0XP 300", "int player0TotalKills 1234");
            Start.Input("wait 0.1");
            Assert.Equal("Sergeant", Text("Profile Rank"));
            Assert.Equal("XP:  300 / 500", Text("Profile XP"));
            Assert.Equal("1234", Text("Profile Total Kills"));
            // The last argument is a precision of 4 decimal places.
            Assert.Equal(0.2f, GameObject.Find("Profile XP Meter").transform.localScale.x, 4);
            Assert.True(Shown("Tree Sergeant Highlight"));
            Assert.False(Shown("Tree Private Highlight"));
            // The label for the reached rank is fully opaque and the next rank, Lieutenant, is at
            // half alpha.
            Assert.Equal(1f, GameObject.Find("Tree Sergeant").GetComponent<Text>().color.a);
            Assert.Equal(0.5f, GameObject.Find("Tree Lieutenant").GetComponent<Text>().color.a);
        }

        /// <summary>
        /// The meter is clamped: XP below the rank's range gives 0 and XP far above it gives 1.
        /// </summary>
        [Theory]
        [InlineData(2, 100, 0f)]
        [InlineData(7, 9000, 1f)]
        public void TheXPMeterStaysWithinEmptyAndFull(int rank, int xp, float scale)
        {
            Start.Scene(Scenes.Character, "int player0Rank " + rank, "int player0XP " + xp);
            Assert.Equal(scale, GameObject.Find("Profile XP Meter").transform.localScale.x);
        }

        [Fact]
        public void SpendingASkillPointRaisesTheSkillAndTheUsedPoints()
        {
            // Damage (skill 4) starts at 1 with 2 points earned and none used, so the skill-point
            // alert shows.
            Start.Scene(Scenes.Character, "int player0SkillsInitialized 1", "int player0SkillPointsEarned 2", "int player0Skill1 3", "int player0Skill4 1");
            Start.Input("wait 0.1");
            Assert.False(Shown("Add HP"));
            Assert.True(Shown("Skill Point Alert"));
            // Two presses in a row raise Damage only once, from 1 to 2. After a 0.2 s wait, the
            // next press counts again.
            Start.Input("press Add Damage", "press Add Damage");
            Assert.Equal(2, Pref("player0Skill4"));
            Assert.Equal(1, Pref("player0SkillPointsUsed"));
            Assert.Equal("1", Text("Profile Skill Points Count"));
            Assert.True(Shown("Damage 2"));
            Start.Input("wait 0.2", "press Add Damage");
            Assert.Equal(3, Pref("player0Skill4"));
            Assert.Equal(2, Pref("player0SkillPointsUsed"));
            // Once both earned points are used, every add button and the alert are hidden.
            Assert.False(Shown("Add Damage") || Shown("Add Armor") || Shown("Skill Point Alert"));
            // The armor button is forced active so that a press with no points left can be checked
            // to change nothing.
            GameObject.Find("Armor Row").GetComponent<PlayerScreenSkills>().AddSkillButton.SetActive(true);
            Start.Input("press Add Armor");
            Assert.Equal(2, Pref("player0SkillPointsUsed"));
            Assert.Empty(Host.exceptions);
        }

        [Fact]
        public void ASkillAtTenTakesNoMorePoints()
        {
            Start.Scene(Scenes.Character, "int player0SkillsInitialized 1", "int player0Rank 7", "int player0SkillPointsEarned 5", "int player0Skill1 10");
            // At 10 the HP add button starts inactive. It is switched on so the press reaches its
            // handler, and neither the skill nor the used points may change.
            GameObject add = GameObject.Find("HP Row").GetComponent<PlayerScreenSkills>().AddSkillButton;
            Assert.False(add.activeSelf);
            add.SetActive(true);
            Start.Input("wait 0.1", "press Add HP");
            Assert.Equal(10, Pref("player0Skill1"));
            Assert.Equal(0, Pref("player0SkillPointsUsed"));
        }

        [Fact]
        public void XPPastAThresholdShowsThePromotionAndAwardsSkillPoints()
        {
            Start.Scene(Scenes.LevelComplete, "int player0XP 300", "int player0SkillPointsEarned 3");
            Start.Input("wait 0.1");
            Assert.Equal(2, Pref("player0Rank"));
            Assert.Equal(9, Pref("player0SkillPointsEarned"));
            Assert.Equal("Sergeant", Text("Promotion Rank"));
            Assert.Equal("You earned 6 more Skill Points to pimp out your commando!", Text("Promotion Skill Points"));
            Animator popup = GameObject.Find("Promotion Popup").GetComponent<Animator>();
            Assert.True(popup.GetBool("Enter"));
            // After Close, the popup's Exit flag is set but the popup remains through the next
            // half second. It is gone after a further 0.5 s.
            Start.Input("press Close Promotion", "wait 0.5");
            Assert.True(popup.GetBool("Exit") && Shown("Promotion Popup"));
            Start.Input("wait 0.5");
            Assert.False(Shown("Promotion Popup"));
            Assert.Empty(Host.exceptions);
        }

        [Theory]
        [InlineData(300, 2, 2)]
        public void TheRankIsTheLastThresholdTheXPIsAbove(int xp, int stored, int rank)
        {
            // With rank 2 already stored, XP 300 promotes nothing. The expected points are 3 × (2
            // − 2) = 0 and no popup appears.
            Start.Scene(Scenes.LevelComplete, "int player0XP " + xp, "int player0Rank " + stored);
            Start.Input("wait 0.1");
            Assert.Equal(rank, Pref("player0Rank"));
            Assert.Equal(3 * (rank - stored), Pref("player0SkillPointsEarned"));
            Assert.Equal(rank > stored, Shown("Promotion Popup"));
        }

        [Fact]
        public void ContinueLoadsTheCurrentMissionPack()
        {
            Start.Scene(Scenes.LevelComplete, "int currentMissionPack 1");
            // The time scale is lowered first so that Continue can be checked to reset it to 1.
            Time.timeScale = 0.2f;
            Start.Input("press Continue", "wait 0.1");
            Assert.Equal(Scenes.Hub, Start.ActiveScene);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Host.exceptions);
        }

        [Fact]
        public void ContinueNamesThePackSceneOrFallsBackToTheDefault()
        {
            Start.Scene(Scenes.LevelComplete, "int currentMissionPack 2");
            // Start.Input returns output text. For pack 2 that text must name the pack's scene,
            // and pack 0 falls back to the hub.
            Assert.Contains("'Steam-EA-Mission-Pack2'", Start.Input("press Continue"));
            PlayerPrefs.SetInt("currentMissionPack", 0);
            Start.Input("press Continue");
            Assert.Equal(Scenes.Hub, Start.ActiveScene);
        }

        [Fact]
        public void TheStatsScreenShowsTotalsFromThePrefs()
        {
            // Player kills are not seeded here, so 700 is derived as 1000 − 300 sidekick kills,
            // which gives 70% and 30%. Deaths add flames 4 and knife 4 to make 8, and for that tie
            // the burning cause is reported.
            Start.Scene(Scenes.Stats, "int totalEnemiesKilled 1000", "int totalSidekickBulletsKills 300", "int totalCommandosRescued 7",
                "int totalSidekickDeathsByMines 2", "int totalPlayerDeathsByFlames 4", "int totalPlayerDeathsByKnife 4");
            Start.Input("wait 0.1");
            Assert.Equal("1,000", Text("Stats Enemies Killed"));
            Assert.Equal("1,000", Text("Enemies Killed"));
            Assert.Equal("700", Text("Stats Player Kills"));
            Assert.Equal("( 70% )", Text("Stats Player Kill Share"));
            Assert.Equal("( 30% )", Text("Stats Sidekick Kill Share"));
            Assert.Equal("8", Text("Stats Player Deaths"));
            Assert.Equal("most often killed by burning to death!", Text("Stats Most Common Death"));
            Assert.Equal("71%", Text("Stats Sidekick Survival"));
            // In the second scene the player's kills are seeded directly, 7 of 10, and must give
            // the same 70 / 30 split.
            Start.Scene(Scenes.Stats, "int totalEnemiesKilled 10", "int totalPlayerBulletsKills 7", "int totalSidekickBulletsKills 3");
            Start.Input("wait 0.1");
            Assert.Equal("7 ( 70% ) 3 ( 30% )", string.Join(" ", Text("Stats Player Kills"), Text("Stats Player Kill Share"), Text("Stats Sidekick Kills"), Text("Stats Sidekick Kill Share")));
        }

        [Fact]
        public void ResetSetsTheHighestLevelToZero()
        {
            // Reset is checked only after a restart, so the zero must have been saved, not just
            // held in memory.
            Start.Scene(Scenes.Hub, "int highestLevel 7");
            Start.Input("press Reset Progress");
            Restart(Scenes.Hub);
            Assert.Equal(0, Pref("highestLevel"));
        }

        [Fact]
        public void TheSlidersKeepTheirValuesAcrossARestart()
        {
            Start.Scene(Scenes.Hub);
            // The sfx value must also reach the mixer's sfxVol parameter after the restart, not
            // only its slider.
            Start.Input("slide MusicSlider -20", "slide SfxSlider -35");
            Restart(Scenes.Hub);
            Start.Input("wait 0.1");
            Assert.Equal(-20f, GameObject.Find("MusicSlider").GetComponent<Slider>().value);
            Assert.Equal(-35f, GameObject.Find("SfxSlider").GetComponent<Slider>().value);
            UnityEngine.Object.FindObjectOfType<AudioManager>().masterMixer.GetFloat("sfxVol", out float sfx);
            Assert.Equal(-35f, sfx);
        }

        [Fact]
        public void MenuMusicIsKeptAcrossALoadUntilALevelEnds()
        {
            Start.Scene(Scenes.Hub);
            Start.Input("wait 0.1");
            // Unity's overloaded == treats a destroyed object as null. The music must still be
            // alive and playing one frame after the load, and destroyed 0.1 s later.
            AudioSource music = GameObject.Find("Menu Music").GetComponent<AudioSource>();
            SceneManager.LoadScene(Scenes.LevelComplete);
            Host.Frame();
            Assert.True(music != null && music.isPlaying);
            Start.Input("wait 0.1");
            Assert.True(music == null);
        }
    }
}
