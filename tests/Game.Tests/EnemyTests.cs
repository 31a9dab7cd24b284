using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests
    {
        static GameObject Find(string name) { return GameObject.Find(name); }
        static Vector3 At(string name) { return Find(name).transform.position; }
        static float Apart(string a, string b) { return Vector3.Distance(At(a), At(b)); }
        static GameObject[] Clones(string name) { return Host.SceneObjects().Where(g => g.activeInHierarchy && g.name.StartsWith(name + "(Clone)")).ToArray(); }
        static float Health(string enemy) { return Find(enemy + " Health").transform.localScale.x; }
        static string Popup() { return string.Join(" ", Clones("XP Number").Select(g => g.GetComponent<TextMesh>().text)); }
        static float Speed(string enemy) { return (float)typeof(GenericEnemy).GetField("moveSpeed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find(enemy).GetComponent<GenericEnemy>()); }

        // The grunt sees the player come within 9 units and closes in, the sniper backs off; they shoot.
        [Fact]
        public void EnemiesThatSeeThePlayerApproachOrBackOffAndShoot()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("stick 0.868 -0.496", "wait 1", "stick 0 0");
            float grunt = Apart("Grunt", "PLAYER"), sniper = Apart("Sniper", "PLAYER");
            Start.Input("wait 3");
            Assert.True(Apart("Grunt", "PLAYER") < grunt - 0.5f);
            Assert.True(Apart("Sniper", "PLAYER") > sniper + 0.5f);
            Assert.True(Player.Current.HP <= Player.maxHP - 2);
            Assert.Empty(Host.exceptions);
        }

        // A hit flashes the grunt red and halves its health bar; the second kills it: XP with its
        // popup, the kill counted by weapon and owner, and its medkit dropped.
        [Fact]
        public void AHitEnemyFlashesLosesHpAndOnDeathGivesXpCountsTheKillAndDrops()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("aim 1 0", "wait 0.3", "aim 0 0", "stick 1 0", "wait 0.5", "stick 0 0", "pad Action1");
            for (int i = 0; i < 60 && Health("Grunt") == 1f; i++) Start.Input("wait 0.0167");
            Assert.Equal(0.5f, Health("Grunt"));
            Assert.Equal(Color.red, Find("Grunt Body").GetComponent<SpriteRenderer>().color);
            Start.Input("wait 0.5");
            Assert.Equal(Color.white, Find("Grunt Body").GetComponent<SpriteRenderer>().color);
            Start.Input("pad Action1", "wait 1");
            Assert.Null(Find("Grunt"));
            Assert.Equal(15, LevelControl.xpOnThisLevel);
            Assert.Equal("+15 XP", Popup());
            Assert.Equal(1, LevelControl.killsOnThisLevel);
            Assert.Equal(1, LevelControl.playerBulletsThatKilledOnThisLevel);
            Assert.Equal(1, LevelControl.enemyBulletDeaths);
            Assert.True(Vector3.Distance(Clones("Medkit").Single().transform.position, new Vector3(15, 0, 0)) < 2f);
            Assert.Empty(Host.exceptions);

            // Two hits in the frame it dies: it dies once, for its XP and its kill once.
            Start.Scene(Scenes.EnemyMission);
            Start.Input("wait 0.5");
            Find("Grunt").GetComponent<GenericEnemy>().TakeDamage(At("Grunt"), Vector3.zero, 5, "Player", 1);
            Find("Grunt").GetComponent<GenericEnemy>().TakeDamage(At("Grunt"), Vector3.zero, 5, "Player", 1);
            Start.Input("wait 1");
            Assert.Equal(15, LevelControl.xpOnThisLevel);
            Assert.Equal(1, LevelControl.killsOnThisLevel);
        }

        // Shooting the alarm sandbag raises the alarm: the reinforcement spawner waiting on it
        // starts, and the hunter behind the wall finds its way round it to the player.
        [Fact]
        public void TheAlarmSandbagStartsItsSpawnerAndSendsTheHunterRoundTheWall()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("aim 0.94 0.34", "wait 0.3", "aim 0 0", "stick 1 0", "wait 0.5", "stick 0 0", "wait 2");
            Assert.Empty(Clones("Trooper"));
            Assert.Equal(2f, Speed("Watchdog"));
            Start.Input("pad Action1 0.6", "wait 0.5");
            Assert.True(Find("Alarm Sandbag").GetComponent<Sandbag>().thisSandbagHasAlreadyBeenAlarmed);
            // Each hit raised an alarm round the sandbag; the unarmed watchdog in its reach hurries once.
            Assert.Equal(4f, Speed("Watchdog"));
            Start.Input("wait 1.5");
            Assert.Single(Clones("Trooper"));
            Assert.Contains(At("Reinforcements"), new[] { new Vector3(30, 2, 0), new Vector3(30, -3, 0) });
            Start.Input("wait 4");
            Assert.True(Apart("Hunter", "PLAYER") < 1.5f);
            Assert.Equal(3, Clones("Trooper").Length);
            Assert.Empty(Host.exceptions);

            // Two hits in the frame it breaks: it is wrecked once, for its XP once.
            Start.Scene(Scenes.EnemyMission);
            Start.Input("wait 0.5");
            Find("Alarm Sandbag").GetComponent<Sandbag>().TakeDamage(At("Alarm Sandbag"), Vector3.zero, 50, "Player", 1);
            Find("Alarm Sandbag").GetComponent<Sandbag>().TakeDamage(At("Alarm Sandbag"), Vector3.zero, 50, "Player", 1);
            Start.Input("wait 0.5");
            Assert.Equal(5, LevelControl.xpOnThisLevel);
        }

        // Walked past the cubicles (on easy, to live through it), the spider, rock, ghost, probe and cube
        // monster each shoot at the player, who is hurt on the way (the VIP may fall and the level restart
        // before the walk ends).
        [Fact]
        public void StarterEnemiesSeeThePlayerAndShoot()
        {
            Start.Scene(Scenes.EnemyMission, "int difficulty 1");
            Start.Input("stick -0.932 0.364", "wait 2.75", "stick 0 0");
            var shots = new HashSet<string>();
            bool hurt = false;
            for (int cubicle = 0; cubicle < 5; cubicle++)
            {
                Start.Input("stick -1 0", "wait 0.625", "stick 0 0");
                for (int i = 0; i < 20; i++)
                {
                    Start.Input("wait 0.1");
                    shots.UnionWith(Host.SceneObjects().Where(g => g.name.EndsWith(" Shot(Clone)")).Select(g => g.name.Replace(" Shot(Clone)", "")));
                    hurt |= Player.Current.HP < Player.maxHP;
                }
            }
            Assert.Equal(new[] { "Cube Monster", "Ghost", "Probe", "Rock", "Spider" }, shots.OrderBy(s => s));
            Assert.True(hurt);
            Assert.Empty(Host.exceptions);

            // The player dies below the spider's cubicle: with no player, the spider stands idle and fires no more.
            Start.Scene(Scenes.EnemyMission, "int difficulty 1");
            Start.Input("stick -0.932 0.364", "wait 2.75", "stick -1 0", "wait 0.625", "stick 0 0", "wait 1");
            Player.Current.TakeDamage(Vector3.zero, Vector3.zero, 100, "Enemy", 1);
            Vector3 spider = At("Spider");
            var seen = Clones("Spider Shot");
            Start.Input("wait 3.6");
            Assert.Empty(Clones("Spider Shot").Except(seen));
            Assert.Equal(spider, At("Spider"));
            Assert.Empty(Host.exceptions);
        }

        // The sidekicks move and fire with the player; the prisoner joins when touched (a rescue, XP and its popup).
        [Fact]
        public void SidekicksFollowAndFireAndThePrisonerJoinsWhenTouched()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("aim 0 1", "wait 0.3", "aim 0 0", "stick 0 1", "wait 0.5", "stick 0 0", "wait 0.2");
            Assert.True(At("Sidekick").y > 2.5f && At("VIP").y > 2.5f);
            Assert.Equal(1, LevelControl.rescuesOnThisLevel);
            Assert.Equal(50, LevelControl.xpOnThisLevel);
            Assert.Equal("+50 XP", Popup());
            Assert.Empty(Clones("Sidekick Bullet"));
            Start.Input("pad Action1");
            Assert.Equal(3, Clones("Sidekick Bullet").Length);
            Assert.Empty(Host.exceptions);
        }

        // The sidekicks' bullets pass the player: firing with them across it leaves it unhurt.
        [Fact]
        public void SidekickFirePassesThePlayer()
        {
            Start.Scene(Scenes.EnemyMission, "int difficulty 3");
            Start.Input("aim 0.707 0.707", "pad Action1 3");
            Assert.True(Clones("Sidekick Bullet").Length > 0);
            Assert.Equal(Player.maxHP, Player.Current.HP);
        }

        // Three sidekicks at the exit win the rescue level.
        [Fact]
        public void EnoughSidekicksAtTheExitWinTheRescueLevel()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("aim 0 1", "wait 0.3", "aim 0 0", "stick 0 1", "wait 2.5", "stick 0 0", "wait 0.1");
            Assert.True(LevelControl.touchToWinComplete);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Sidekick"));
            Start.Input("wait 8");
            Assert.Equal(Scenes.LevelComplete, Start.ActiveScene);
        }

        // A sidekick killed costs XP once, even by two hits in one frame; the rescue level is lost once fewer sidekicks are left than it needs.
        [Fact]
        public void AKilledSidekickCostsXpAndTooFewLeftLoseTheLevel()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("wait 0.5");
            Find("Sidekick").GetComponent<Sidekick>().TakeDamage(At("Sidekick"), Vector3.zero, 5, "Enemy", 1);
            Find("Sidekick").GetComponent<Sidekick>().TakeDamage(At("Sidekick"), Vector3.zero, 5, "Enemy", 1);
            Start.Input("wait 0.5");
            Assert.Equal(-25, LevelControl.xpOnThisLevel);
            Assert.Equal("-25 XP", Popup());
            Assert.Equal(1, LevelControl.sidekickBulletDeaths);
            Assert.Equal("", Find("Game Over Text").GetComponent<Text>().text);
            Find("Prisoner").GetComponent<Sidekick>().TakeDamage(At("Prisoner"), Vector3.zero, 5, "Enemy", 1);
            Start.Input("wait 3");
            Assert.Equal("The hostages are lost!", Find("Game Over Text").GetComponent<Text>().text);
            Assert.Contains("scene: " + Scenes.EnemyMission, Start.Input("wait 3"));
        }

        // The named sidekick (VIP) killed ends the game at once.
        [Fact]
        public void LosingTheNamedSidekickEndsTheGame()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("wait 0.5");
            Find("VIP").GetComponent<Sidekick>().TakeDamage(At("VIP"), Vector3.zero, 5, "Enemy", 1);
            Start.Input("wait 3");
            Assert.Equal("The hostages are lost!", Find("Game Over Text").GetComponent<Text>().text);
        }

        // The medic drops medkits only once it is freed, then every 4 seconds.
        [Fact]
        public void TheMedicDropsMedkitsOnceFreed()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("aim 0 1", "wait 5");
            Assert.Empty(Clones("Medkit"));
            Start.Input("stick -0.707 0.707", "wait 0.8", "stick 0 0", "wait 4.5");
            Assert.True(Vector3.Distance(Clones("Medkit").Single().transform.position, At("Medic")) < 2f);
            Start.Input("wait 4.2");
            Assert.Equal(2, Clones("Medkit").Length);
            // Linked to a sidekick that never was a prisoner, the medic drops from the start.
            Start.Scene(Scenes.EnemyMission);
            Find("Medic").GetComponent<SidekickMedic>().sidekickGameObject = Find("VIP");
            Start.Input("wait 4.5");
            Assert.Single(Clones("Medkit"));
        }

        // GiveEnemyHealthOverTime heals the boss 2 HP every 3 seconds, never past its starting HP.
        [Fact]
        public void TheBossHealsOverTimeUpToItsStartingHp()
        {
            Start.Scene(Scenes.EnemyMission);
            Start.Input("wait 0.5");
            Find("Boss").GetComponent<GenericEnemy>().TakeDamage(At("Boss"), Vector3.zero, 6, "Player", 1);
            Start.Input("wait 0.1");
            Assert.Equal(0.5f, Health("Boss"));
            Start.Input("wait 3");
            Assert.Equal(8f / 12f, Health("Boss"), 3);
            Assert.NotEmpty(Clones("Health Boost"));
            Start.Input("wait 10");
            Assert.Equal(1f, Health("Boss"));
        }

        // Each spawner kind spawns as its fields say; the two waiting on the yard sandbag stay waiting through
        // ResetSpawners, and shot late they still spawn for their whole time.
        [Fact]
        public void EachSpawnerKindSpawnsAsItsFieldsSay()
        {
            Start.Scene(Scenes.EnemyMission);
            PrefabSpawnerNew.ResetSpawners();
            PrefabSpawnerMultiplePrefabs.ResetSpawners();
            Start.Input("wait 0.5");
            Assert.Equal(6, Clones("Post").Length);
            Assert.All(Clones("Post"), p => Assert.Equal(1.5f, Vector3.Distance(p.transform.position, new Vector3(-18, -4, 0)), 3));
            Assert.All(Clones("Turret"), t => Assert.True(Vector3.Distance(At("SpawnAroundAndRotate") - t.transform.position, t.transform.forward * 1.5f) < 0.01f));
            Assert.Empty(Clones("Smoke Puff"));
            Start.Input("wait 9");
            Assert.Equal(3, Clones("Barrel").Length);
            Assert.Equal(4, Clones("Crate").Length);
            Assert.All(Clones("Crate"), c => Assert.Contains(c.transform.position.y, new[] { 4f, 6f }));
            Assert.Equal(3, Clones("Red Crate").Length + Clones("Blue Crate").Length);
            Assert.InRange(Clones("Rock Pile").Length, 2, 3);
            Assert.InRange(Clones("Bottle").Length + Clones("Can").Length, 6, 8);
            Assert.Single(Clones("Smoke Puff"));
            Assert.Empty(Clones("Confetti"));
            Start.Input("stick -1 0", "wait 1", "stick 0 0");
            Assert.NotEmpty(Clones("Confetti"));
            Assert.Empty(Clones("Green Crate"));
            Assert.Empty(Clones("Yellow Crate"));
            Start.Input("aim -1 0", "wait 0.3", "pad Action1", "wait 5");
            Assert.Equal(3, Clones("Green Crate").Length);
            Assert.Equal(3, Clones("Yellow Crate").Length);
            Assert.Empty(Host.exceptions);
        }
    }
}
