using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        static string F(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }
        static string Prefs() { return File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")); }
        static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
        static int Active(string prefix) { return Host.SceneObjects().Count(g => g.activeInHierarchy && g.name.StartsWith(prefix + "(Clone)")); }
        static int Spawned(string prefix) { return GameObject.Find("Projectiles").transform.Cast<Transform>().Count(t => t.name.StartsWith(prefix + "(Clone)")); }

        /// <summary>Aims at the nearest enemy that is not the sandbag and fires, as a player would, until done or time runs out.</summary>
        static void ShootEnemies(Func<bool> done, float seconds)
        {
            for (float t = 0; t < seconds && !done(); t += 0.25f)
            {
                GameObject player = GameObject.Find("PLAYER");
                GameObject target = GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.name != "Sandbag")
                    .OrderBy(e => (e.transform.position - player.transform.position).magnitude).FirstOrDefault();
                if (target == null) { Start.Input("wait 0.25"); continue; }
                Vector3 d = (target.transform.position - player.transform.position).normalized;
                Start.Input("aim " + F(d.x) + " " + F(d.y), "pad Action1 0.25");
            }
        }

        // The chosen character spawns as PLAYER; the HUD shows its name, rank, HP, the difficulty and the objective.
        [Fact]
        public void TheChosenCharacterSpawnsAndTheHudShowsIt()
        {
            Start.Scene(Scenes.Mission, "int playerSelected 1", "int player1Rank 2", "int difficulty 3");
            string shown = Start.Input("wait 1", "screen");
            Player player = GameObject.Find("PLAYER").GetComponent<Player>();
            Assert.Same(Player.Current, player);
            Assert.Equal(6, player.HP);
            Assert.Contains("Player Name (-540, 280) text \"Viper\"", shown);
            Assert.Contains("Portrait (-600, 280) image Viper portrait", shown);
            Assert.Contains("Rank (-480, 280) image rank Sergeant", shown);
            Assert.Contains("Difficulty (0, 330) text \"EXTREME\"", shown);
            Assert.Contains("Objective (0, 300) text \"Defeat all the waves!\"", shown);
            Assert.Contains("Heart 6 (-420, 330) sprite heart full", shown);
            Assert.Contains("Heart 7 (-390, 330) sprite heart empty", shown);
            Assert.Empty(Host.exceptions);
        }

        // The stick moves the player, the right stick turns it, Action1 fires its weapon.
        [Fact]
        public void StickMovesAimTurnsAndActionFires()
        {
            Start.Scene(Scenes.Mission);
            Start.Input("wait 0.1");
            Transform player = GameObject.Find("PLAYER").transform;
            Start.Input("stick 1 0", "wait 0.5", "stick 0 0", "wait 0.1");
            Assert.InRange(player.position.x, 3.5f, 4.5f);
            Start.Input("aim 0 -1", "wait 0.2");
            Assert.InRange(player.up.y, -1f, -0.99f);
            Start.Input("pad Action1");
            Assert.Equal(1, Active("Gun Bullet"));
            Assert.Equal(1, LevelControl.playerBulletsFiredOnThisLevel);
        }

        // A rocket's blast sets off an explosion and a shrapnel ring (with its own explosion), then goes; a
        // grenade's burst throws shrapnel too; the sandbag they wreck blows up and gives XP.
        [Fact]
        public void ExplosivesThrowShrapnelAndWreckTheSandbag()
        {
            Start.Scene(Scenes.Mission);
            Start.Input("aim 0.6 0.8", "wait 0.5");
            Player.Current.weaponType = WeaponType.RocketLauncher;
            Player.SetPlayerWeapon();
            Start.Input("pad Action1", "wait 0.5");
            Assert.Equal(0, Active("Rocket Blast"));
            Assert.Equal(2, Active("Explosion"));
            Assert.Equal(8, Spawned("Shrapnel"));
            Assert.Equal(1, LevelControl.playerRocketsHitOnThisLevel);
            Player.Current.weaponType = WeaponType.Grenade;
            Player.SetPlayerWeapon();
            string shown = Start.Input("pad Action1", "wait 1.2", "screen");
            Assert.Equal(1, LevelControl.playerGrenadesHitOnThisLevel);
            Assert.Null(GameObject.Find("Sandbag"));
            Assert.Equal(1, Active("Sandbag Blast"));
            Assert.Contains("text \"+5 XP\"", shown);
            Assert.Equal(5, LevelControl.xpOnThisLevel);
            Assert.True(Active("Shrapnel Piece") > 0);
            Assert.Empty(Host.exceptions);
        }

        // The waves come with their banners; clearing them completes the level, saves the
        // progress and the totals, and the level-complete screen shows this level's kills.
        [Fact]
        public void ClearingTheWavesCompletesTheLevel()
        {
            Start.Scene(Scenes.Mission);
            Assert.Contains("text \"Here they come!\"", Start.Input("wait 6", "screen"));
            Start.Input("wait 3.07");
            string flashes = string.Concat(Enumerable.Range(0, 4).Select(i => Start.Input("wait 0.02", "screen")));
            Assert.Contains("Wave Text (0, 100) text \"WAVE 1\"", flashes);
            ShootEnemies(() => LevelControl.isLevelComplete, 60f);
            string shown = Start.Input("screen");
            Assert.Contains("Kills (300, 330) text \"5\"", shown);
            Assert.Contains("Enemies Remaining (300, 250) text \"0\"", shown);
            Start.Input("wait 1.6");
            Assert.Equal(Scenes.LevelComplete, Start.ActiveScene);
            string prefs = Prefs();
            foreach (string line in new[] { "int highestLevel 1", "int level1 1", "int totalEnemiesKilled 5", "int totalPlayerBulletsKills 5", "int player0TotalKills 5", "int player0XP 75", "int currentMissionPack 1" })
                Assert.Contains(line, prefs);
            Assert.Contains("analytics: missionComplete {levelNumber=1", Start.Output.ToString());
            Assert.Contains("steam: achievement NEW_ACHIEVEMENT_66_20_TutorialComplete set", Start.Output.ToString());
            Assert.Equal("5", TextOf("Level Enemies Killed"));
            Assert.Equal("5", TextOf("Level Player Kills"));
            Assert.Empty(Host.exceptions);
        }

        // The enemies walk into an idle player and kill it: the cause on screen, the death in the totals, the level again.
        [Fact]
        public void EnemiesKillTheIdlePlayerAndTheLevelStartsAgain()
        {
            Start.Scene(Scenes.Mission);
            for (int i = 0; i < 120 && TextOf("Game Over Text") == ""; i++) Start.Input("wait 1");
            Assert.Equal("You've been Bitch Slapped!", TextOf("Game Over Text"));
            Assert.True(LevelControl.hasPlayerLostTheGame);
            Assert.Null(GameObject.Find("PLAYER"));
            Assert.Contains("int totalPlayerDeathsByEnemyTouch 1", Prefs());
            Assert.Contains("int totalEnemyTouchedKills 1", Prefs());
            Assert.Contains("analytics: missionFailed {levelNumber=1", Start.Output.ToString());
            Start.Input("wait 3");
            Assert.Equal(2, Start.Output.ToString().Split("scene: Mission-001").Length - 1);
            Assert.NotNull(GameObject.Find("PLAYER"));
            Assert.Equal("", TextOf("Game Over Text"));
            Assert.Empty(Host.exceptions);
        }

        // Escape or the pause button stops time and shows Home and Resume; Escape or Resume goes on; Home leaves.
        [Fact]
        public void EscapePausesAndResumes()
        {
            Start.Scene(Scenes.Mission);
            // Escape goes through the pause button's 10 s repeat filter, kept in a static since the last press.
            typeof(ButtonInGamePause).GetField("s_LastMenuButtonPressTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
            Start.Input("wait 10.5", "key Escape", "stick 1 0", "wait 1");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(0f, GameObject.Find("PLAYER").transform.position.x, 3);
            Assert.Null(GameObject.Find("Pause"));
            Assert.NotNull(GameObject.Find("Resume"));
            Assert.Same(GameObject.Find("Resume"), GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().currentSelectedGameObject);
            Start.Input("key Escape", "wait 0.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(GameObject.Find("PLAYER").transform.position.x > 3f);
            Assert.Null(GameObject.Find("Resume"));
            Start.Input("press Pause", "press Resume");
            Assert.Equal(1f, Time.timeScale);
            Start.Input("press Pause", "press Home");
            Assert.Equal(Scenes.Hub, Start.ActiveScene);
            Assert.Equal(1f, Time.timeScale);
            // Paused in the first seconds, the pad's Command resumes once its 10 s have passed, though game time stands still.
            Start.Scene(Scenes.Mission);
            typeof(ButtonUnPauseGame).GetField("s_LastMenuButtonPressTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
            Start.Input("wait 2", "press Pause", "wait 9", "pad Command");
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Host.exceptions);
        }

        // Walking into the exit wins a touch-to-win level.
        [Fact]
        public void WalkingIntoTheExitWinsTheLevel()
        {
            Start.Scene(Scenes.ExitMission);
            Start.Input("wait 0.5", "stick -1 0", "wait 0.6");
            Assert.True(LevelControl.touchToWinComplete);
            Assert.True(LevelControl.isLevelComplete);
            Start.Input("wait 1.2");
            Assert.Equal(Scenes.LevelComplete, Start.ActiveScene);
            Assert.Contains("int highestLevel 2", Prefs());
            Assert.Contains("int level2 1", Prefs());
        }

        // Started on its own (no menu music for the mission's DestroyMenuMusic to take) the gate stands;
        // with the guards down the gate goes, the way out shows and their elite comes; the mission
        // summary's Continue goes straight to the level-complete screen, time running again, nothing saved.
        [Fact]
        public void ClearedGuardsBringTheEliteAndContinueSkipsToTheSummary()
        {
            Start.Scene(Scenes.ExitMission);
            Start.Input("wait 3");
            Assert.NotNull(GameObject.Find("Gate"));
            ShootEnemies(() => GameObject.FindGameObjectsWithTag("Enemy").Length == 0, 30f);
            Start.Input("wait 0.5");
            Assert.Null(GameObject.Find("Gate"));
            Assert.Equal(1, Active("Way Out"));
            Assert.Equal(0, Active("Elite"));
            Start.Input("wait 1");
            Assert.Equal(1, Active("Elite"));
            Start.Input("press Pause", "press Continue", "wait 0.1");
            Assert.Equal(Scenes.LevelComplete, Start.ActiveScene);
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("highestLevel", Prefs());
            Assert.Equal("3", TextOf("Level Enemies Killed"));
            Assert.Empty(Host.exceptions);
        }

        // Each win condition's mission is won once its whole goal is met, and not before.
        [Theory]
        [InlineData(Scenes.KillAllMission, 4, "aim 1 0|wait 0.3|pad Action1 1|wait 9", "aim 0 1|wait 0.3|pad Action1 1")]
        [InlineData(Scenes.WavesAndKillMission, 5, "wait 14|aim 1 0|pad Action1 5", "aim -1 0|wait 0.3|pad Action1 1")]
        [InlineData(Scenes.WavesAndKillMission, 5, "aim -1 0|wait 0.3|pad Action1 1|wait 12", "aim 1 0|pad Action1 8")]
        [InlineData(Scenes.BossMission, 6, "aim 1 0|wait 0.3|pad Action1 1", "pad Action1 1")]
        [InlineData(Scenes.BossAndExitMission, 7, "aim 1 0|wait 0.3|pad Action1 2", "stick -1 0|wait 1")]
        [InlineData(Scenes.KeysMission, 8, "stick 1 0|wait 0.7", "stick -1 0|wait 1.2")]
        [InlineData(Scenes.KillCountMission, 9, "aim 1 0|wait 0.3|pad Action1 1", "aim 0 1|wait 0.3|pad Action1 1")]
        public void EachWinConditionCompletesTheLevelWhenItsGoalIsMet(string scene, int level, string part, string rest)
        {
            Start.Scene(scene);
            Start.Input(part.Split('|'));
            Start.Input("wait 0.5");
            Assert.False(LevelControl.isLevelComplete);
            Start.Input(rest.Split('|'));
            Start.Input("wait 1.5");
            Assert.Equal(Scenes.LevelComplete, Start.ActiveScene);
            Assert.Contains("int level" + level + " 1", Prefs());
            Assert.Empty(Host.exceptions);
        }

        // Kills are credited by the damage's owner and weapon type; XP by owner and difficulty.
        [Theory]
        [InlineData("Player", 2, 0, "playerRocketsThatKilledOnThisLevel", "enemyRocketDeaths", 15)]
        [InlineData("Player", 5, 4, "playerKnifeStabsThatKilledOnThisLevel", "enemyKnifeStabDeaths", 25)]
        [InlineData("Sidekick", 4, 1, "sidekickFlamesThatKilledOnThisLevel", "enemyFlameDeaths", 5)]
        [InlineData("Enemy", 1, 0, null, "enemyBulletDeaths", 0)]
        [InlineData("Nobody", 7, 0, null, "enemyExplosionDeaths", 0)]
        [InlineData("Nobody", 0, 0, null, null, 0)]
        public void EnemyKillsAreCreditedByOwnerAndWeapon(string owner, int type, int difficulty, string killer, string death, int xp)
        {
            Start.Scene(Scenes.Mission, "int difficulty " + difficulty);
            LevelControl level = GameObject.Find("LevelControl").GetComponent<LevelControl>();
            GameObject grunt = ((Wave[])typeof(LevelControl).GetField("waves", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(level))[0].prefabEnemy1;
            GenericEnemy enemy = UnityEngine.Object.Instantiate(grunt, new Vector3(5, 5, 0), Quaternion.identity).GetComponent<GenericEnemy>();
            Start.Input("wait 0.1");
            enemy.TakeDamage(enemy.transform.position, Vector3.zero, 1, owner, type);
            Start.Input("wait 0.1");
            Assert.Equal(0, LevelControl.killsOnThisLevel);
            enemy.TakeDamage(enemy.transform.position, Vector3.zero, 1, owner, type);
            Start.Input("wait 0.1");
            Assert.Equal(1, LevelControl.killsOnThisLevel);
            Assert.Equal(xp, LevelControl.xpOnThisLevel);
            string[] credited = typeof(LevelControl).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(int) && f.Name != "killsOnThisLevel" && f.Name != "xpOnThisLevel" && (int)f.GetValue(null) > 0)
                .Select(f => f.Name).Where(n => n != "highestSavedLevel" && n != "currentMissionPack").OrderBy(n => n).ToArray();
            Assert.Equal(new[] { killer, death }.Where(n => n != null).OrderBy(n => n), credited);
            Assert.Null(GameObject.Find(enemy.name));
        }

        // The cause of a lethal hit picks the game-over text and the death counters.
        [Theory]
        [InlineData(0, "Enemy", "You've been Bitch Slapped!", "playerTouchedByEnemyDeaths", "enemyTouchesThatKilledOnThisLevel")]
        [InlineData(3, "Enemy", "Hit by Shrapnel!", "playerGrenadeDeaths", "enemyGrenadesThatKilledOnThisLevel")]
        [InlineData(4, "Nobody", "You Burned Alive!", "playerFlameDeaths", null)]
        [InlineData(6, "Nobody", "You stepped on a Landmine!", "playerMineDeaths", null)]
        [InlineData(9, "Nobody", "Ouch that's gotta hurt!", null, null)]
        public void TheCauseOfDeathPicksTheGameOverText(int type, string owner, string text, string death, string killer)
        {
            Start.Scene(Scenes.Mission);
            Start.Input("wait 0.1");
            Player.Current.TakeDamage(Vector3.zero, Vector3.zero, 99, owner, type);
            Start.Input("wait 2.5");
            Assert.Equal(text, TextOf("Game Over Text"));
            string[] counted = typeof(LevelControl).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(int) && (f.Name.Contains("Deaths") || f.Name.Contains("Killed")) && (int)f.GetValue(null) > 0)
                .Select(f => f.Name).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { death, killer }.Where(n => n != null).OrderBy(n => n), counted);
        }

        // Armor (skill 2) takes a flat share off each hit; a hit it swallows does nothing.
        [Fact]
        public void ArmorTakesItsShareOffEachHit()
        {
            Start.Scene(Scenes.Mission, "int player0Skill2 4");
            Start.Input("wait 0.1");
            Player.Current.TakeDamage(Vector3.zero, Vector3.zero, 1, "Enemy", 1);
            Assert.Equal(9, Player.Current.HP);
            Player.Current.TakeDamage(Vector3.zero, Vector3.zero, 3, "Enemy", 1);
            Assert.Equal(7, Player.Current.HP);
        }

        // The skill-4 damage bonus is added once: a pooled bullet hits as hard the second time it is used.
        [Fact]
        public void APooledBulletKeepsItsDamageWhenReused()
        {
            Start.Scene(Scenes.Mission, "int player0Skill4 2");
            Start.Input("aim 0.6 0.8", "wait 0.5", "pad Action1", "wait 0.6", "pad Action1", "wait 0.6");
            Assert.Equal(1, Spawned("Gun Bullet"));
            Assert.Equal(2, LevelControl.playerBulletsHitOnThisLevel);
            Assert.NotNull(GameObject.Find("Sandbag"));
            Start.Input("pad Action1", "wait 0.6");
            Assert.Null(GameObject.Find("Sandbag"));
        }

        // A new mission clears the timed power-ups that outlive a level, rapid fire among them.
        [Fact]
        public void ResetTheThingsClearsTheTimedPowerUps()
        {
            Start.Scene(Scenes.PickupMission);
            Start.Input("stick 1 0", "wait 0.8", "stick 0 0", "press Pause", "press Home");
            Assert.True(Player.rapidFireEnabled);
            Start.Input("press " + Scenes.Mission, "wait 0.1");
            Assert.False(Player.rapidFireEnabled);
        }

        // With no win condition, the mission's CountEnemiesOnScene loads its scene once, after its wait, the enemies are gone; nothing is saved.
        [Fact]
        public void CountEnemiesOnSceneLoadsItsSceneWhenTheEnemiesAreGone()
        {
            Start.Scene(Scenes.ClearMission);
            Start.Input("aim 1 0", "wait 0.3", "pad Action1 1", "wait 6");
            Assert.Equal(Scenes.ClearMission, Start.ActiveScene);
            Start.Input("aim 0 1", "wait 0.3", "pad Action1 1", "wait 1.2");
            Assert.Equal(Scenes.LevelComplete, Start.ActiveScene);
            Assert.DoesNotContain("highestLevel", Prefs());
        }

        // From the boot through the title the hub's button leads into a mission, which takes the menu
        // music away; won, it unlocks its character; Continue goes back to the hub, its music and no level stats.
        [Fact]
        public void FromBootTheHubLeadsIntoAMissionAndItsWinBackToTheHub()
        {
            Start.Scene(Scenes.Boot);
            Start.Input("wait 1", "click", "wait 0.5", "click", "wait 0.5", "click", "wait 0.5", "click", "wait 0.5", "click", "wait 1");
            Assert.Contains("playing menu music", Start.Input("screen"));
            Assert.DoesNotContain("playing menu music", Start.Input("press " + Scenes.BossMission, "wait 0.5", "screen"));
            Start.Input("aim 1 0", "wait 0.3", "pad Action1 2");
            Assert.True(LevelControl.isLevelComplete);
            Assert.Contains("int player2Unlocked 1", Prefs());
            Assert.Contains("Level Enemies Killed", Start.Input("wait 1.5", "screen"));
            string hub = Start.Input("press Continue", "wait 0.5", "screen");
            Assert.Equal(Scenes.Hub, Start.ActiveScene);
            Assert.Contains("playing menu music", hub);
            Assert.DoesNotContain("Level ", hub);
            Assert.Empty(Host.exceptions);
        }
}
}
