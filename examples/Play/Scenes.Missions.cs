// The missions of the win conditions no other mission uses, one each, and "Mission-Clear", which a
// CountEnemiesOnScene ends: each holds only what its condition reads. The player starts at (0, 0) with the
// gun; the targets stand still and hold their fire, 6 units out on the axes, so `aim X Y` then
// `pad Action1 S` takes each one down.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        public const string KillAllMission = "Mission-KillAll", WavesAndKillMission = "Mission-WavesAndKill", BossMission = "Mission-Boss",
            BossAndExitMission = "Mission-BossAndExit", KeysMission = "Mission-Keys", KillCountMission = "Mission-KillCount", ClearMission = "Mission-Clear";

        /// <summary>The mission scenes, in the order of the hub's buttons.</summary>
        public static readonly string[] Missions = { Mission, ExitMission, EnemyMission, PickupMission, MiniMapMission,
            KillAllMission, WavesAndKillMission, BossMission, BossAndExitMission, KeysMission, KillCountMission, ClearMission };

        /// <summary>An enemy (tag "Enemy") that stands still and holds its fire, placed under its own name.</summary>
        static GameObject Target(string name, Vector3 position, int hp = 2)
        {
            GameObject prefab = MakeEnemyPrefab(name, hp, false);
            Set(prefab.GetComponent<GenericEnemy>(), "isEnemyStationary", true);
            GameObject target = Object.Instantiate(prefab, position, Quaternion.identity);
            target.name = name;
            return target;
        }

        static void BuildKillAllMission()
        {
            MakeLevel(4, LevelControl.WinConditions.KillAllEnemies, "Kill them all!");
            Target("Target East", new Vector3(6, 0, 0));
            Target("Target North", new Vector3(0, 6, 0));
        }

        /// <summary>A guard stands west; one wave of two grunts comes from the east. Counting starts before the wave;
        /// the level is won once the wave and the guard are both down, in either order.</summary>
        static void BuildWavesAndKillMission()
        {
            LevelControl level = MakeLevel(5, LevelControl.WinConditions.DefeatWavesAndKillEnemies, "Beat the wave, then the guard!");
            Set(level, "waves", new[] { new Wave { text = "Here they come!", prefabEnemy1 = MakeEnemyPrefab("Grunt", 2, false), numEnemy1 = 2 } });
            Target("Guard", new Vector3(-6, 0, 0));
        }

        /// <summary>The boss east; beating it unlocks Doc (player 2).</summary>
        static void BuildBossMission()
        {
            LevelControl level = MakeLevel(6, LevelControl.WinConditions.KillSpecificEnemy, "Take down the boss!");
            Set(level, "killSpecificEnemyGameObject", Target("Boss", new Vector3(6, 0, 0), 4).name);
            level.UnlockPlayerOnLevelComplete = true;
            level.UnlockPlayerNumber = 2;
        }

        /// <summary>The boss east, the exit west.</summary>
        static void BuildBossAndExitMission()
        {
            LevelControl level = MakeLevel(7, LevelControl.WinConditions.KillSpecificEnemyAndTouchGameobject, "Take down the boss and get out!");
            Set(level, "killSpecificEnemyGameObject", Target("Boss", new Vector3(6, 0, 0), 4).name);
            MakeExit(new Vector3(-6, 0, 0), 2f);
        }

        /// <summary>The blue key (1) east, the red key (3) west.</summary>
        static void BuildKeysMission()
        {
            LevelControl level = MakeLevel(8, LevelControl.WinConditions.CollectKeys, "Find the blue and the red key!");
            Set(level, "keyNumsToCollectList", new[] { 1, 3 });
            MakeKey("Blue Key", new Vector3(4, 0, 0), KeyPickup.Keys.BlueKey);
            MakeKey("Red Key", new Vector3(-4, 0, 0), KeyPickup.Keys.RedKey);
        }

        /// <summary>Three targets; two kills win.</summary>
        static void BuildKillCountMission()
        {
            LevelControl level = MakeLevel(9, LevelControl.WinConditions.KillNumberOfEnemies, "Kill two of them!");
            Set(level, "KillNumberOfEnemies", 2);
            Target("Target East", new Vector3(6, 0, 0));
            Target("Target North", new Vector3(0, 6, 0));
            Target("Target West", new Vector3(-6, 0, 0));
        }

        /// <summary>No win condition: with the targets gone, CountEnemiesOnScene loads the level-complete screen (nothing is saved).</summary>
        static void BuildClearMission()
        {
            MakeLevel(10, LevelControl.WinConditions.None, "Clear the area!");
            var count = Make("CountEnemiesOnScene", Vector3.zero).AddComponent<CountEnemiesOnScene>();
            count.wantToCountEnemiesOnScene = true;
            count.timeToWaitBeforeCountingBegins = 5f;
            count.gotoSceneNameOnComplete = LevelComplete;
            Target("Target East", new Vector3(6, 0, 0));
            Target("Target North", new Vector3(0, 6, 0));
        }
    }
}
