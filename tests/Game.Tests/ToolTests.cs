/*
 * Drives the game through Start: the TileMap scene through mouse, click and wait commands and
 * single frames, checking where the walker ends up and what Pathfinder returns; the Steam scene
 * from seeded prefs, checking the achievement and store lines it prints and the values
 * SteamUserStats then holds; and the XInput game pad state. Each scene test begins with
 * Start.Scene, so no state carries over from an earlier test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Play;
using Rotorz.Tile;
using Steamworks;
using UnityEngine;
using XInputDotNetPure;
using Xunit;

namespace Game.Tests
{
    public class ToolTests
    {
        // The "TileMap" view shows the 16 x 9 map whole: tile (row, column) is under the mouse at these viewport coordinates.
        static string MouseOn(int row, int column)
        {
            // Invariant formatting keeps the decimal point a dot. For row 2, column 12 this gives
            // x = 12.5 / 16 = 0.78125 and y = 1 - 2.5 / 9 ≈ 0.7222, the centre of that tile; y is
            // flipped because row 0 is at the top.
            return FormattableString.Invariant($"mouse {(column + 0.5f) / 16f} {1f - (row + 0.5f) / 9f}");
        }

        static TileSystem Map { get { return GameObject.Find("Solid Tile").GetComponent<TileSystem>(); } }

        [Fact]
        public void AClickOnAFreeTileWalksTheWalkerThereRoundTheWall()
        {
            Start.Scene(Scenes.TileMap);
            Transform walker = GameObject.Find("Walker").transform;
            string output = Start.Input("wait 0.1", MouseOn(2, 12), "click");
            Assert.Contains("From: (2, 3)", output);
            Assert.Contains("Target: (2, 12)", output);
            float lowest = walker.position.y;
            // 300 frames give the walk time to finish, and the lowest y seen on the way shows
            // which side of the wall it went round.
            for (int i = 0; i < 300; i++) { Host.Frame(); lowest = Mathf.Min(lowest, walker.position.y); }
            Assert.Equal(new TileIndex(2, 12), Map.ClosestTileIndexFromWorld(walker.position));
            Assert.True(lowest < -2.5f, "the wall ends above row 7, so the walk goes down through it");
            Assert.Empty(Host.exceptions);
        }

        [Fact]
        public void AClickOnTheOwnTileAWallOrAnEnclosedTileDoesNothing()
        {
            Start.Scene(Scenes.TileMap);
            Transform walker = GameObject.Find("Walker").transform;
            Vector3 start = walker.position;
            // Tile (2, 3) is the walker's own tile, (4, 7) is a wall and (4, 11) is enclosed; the
            // final wait gives any walk time to start.
            Start.Input("wait 0.1", MouseOn(2, 3), "click", MouseOn(4, 7), "click", MouseOn(4, 11), "click", "wait 1");
            Assert.Equal(start, walker.position);
            Assert.Empty(Host.exceptions);
        }

        [Fact]
        public void PathfinderTakesTheShortestWayRoundWallsAndNoneIntoWallsOrEnclosures()
        {
            Start.Scene(Scenes.TileMap);
            TileSystem map = Map;
            Vector3 from = map.WorldPositionFromTileIndex(new TileIndex(2, 3));
            var waypoints = new List<Vector3>();
            Assert.True(Pathfinder.FindPath(from, map.WorldPositionFromTileIndex(new TileIndex(2, 12)), waypoints));
            float length = 0f;
            for (int i = 1; i < waypoints.Count; i++) length += Vector3.Distance(waypoints[i - 1], waypoints[i]);
            // The shortest way from (2, 3) to (2, 12) is 7 diagonal steps and 5 straight ones, so
            // 7 × √2 + 5 ≈ 14.899, checked to 3 decimal places.
            Assert.Equal(7f * Mathf.Sqrt(2f) + 5f, length, 3);
            Assert.False(Pathfinder.FindPath(from, map.WorldPositionFromTileIndex(new TileIndex(4, 11)), waypoints));
            Assert.False(Pathfinder.FindPath(from, map.WorldPositionFromTileIndex(new TileIndex(4, 7)), waypoints));
            Assert.True(Pathfinder.IsPointSolid(new Vector3(-9f, 0f, 0f)));
        }

        static string[] AchievementsSet(string output)
        {
            // Returns the achievement names in the order they were printed, so the tests check the
            // order as well as the set.
            return Regex.Matches(output, @"steam: achievement (\w+) set").Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void SteamSetsAndStoresTheAchievementsThePrefsEarn()
        {
            Start.Scene(Scenes.Steam, "int level16 1", "int player1Unlocked 1");
            string output = Start.Input("wait 0.5");
            Assert.Equal(new[] { "NEW_ACHIEVEMENT_65_0_CompleteMissionPack1", "NEW_ACHIEVEMENT_65_6_UnlockPlayer1" }, AchievementsSet(output));
            // Exactly one store line, with the 64 stats and the 2 achievements that were set.
            Assert.Single(Regex.Matches(output, @"steam: stats stored \(64 stats, 2 achievements\)"));
            Assert.Contains("StoreStats - success", output);
        }

        [Fact]
        public void RankAchievementsGoUpToTheHighestRankAndOnesSteamHoldsAreNotSetAgain()
        {
            Start.Scene(Scenes.Steam, "int player3Rank 3", "int player7Rank 1", "int level1 1");
            // Rank1 is already held in Steam before the wait, so only Rank2 and Rank3, up to
            // player3Rank 3, appear as newly set.
            SteamUserStats.SetAchievement("NEW_ACHIEVEMENT_66_5_Rank1");
            string output = Start.Input("wait 0.5");
            Assert.Equal(new[] { "NEW_ACHIEVEMENT_66_6_Rank2", "NEW_ACHIEVEMENT_66_7_Rank3", "NEW_ACHIEVEMENT_66_20_TutorialComplete" }, AchievementsSet(output));
        }

        [Fact]
        public void StoreStatsPushesThePrefsOnceWithTheSummedDeaths()
        {
            Start.Scene(Scenes.Steam, "int totalCommandosRescued 10", "int totalSidekickDeathsByBullets 2", "int totalSidekickDeathsByMines 2",
                "int totalPlayerDeathsByBullets 3", "int totalPlayerDeathsByEnemyTouch 1", "int player2XP 50");
            // The first wait stores nothing, because storing happens only once m_bStoreStats is
            // set below, and the flag goes back to false after one store.
            Assert.DoesNotContain("stats stored", Start.Input("wait 0.5"));
            var steam = GameObject.Find("SteamStatsAndAchievements").GetComponent<SteamStatsAndAchievements>();
            steam.m_bStoreStats = true;
            Assert.Single(Regex.Matches(Start.Input("wait 0.5"), "stats stored"));
            Assert.False(steam.m_bStoreStats);
            // Worked from the prefs: KIA 4 = 2 bullet + 2 mine sidekick deaths, survived 6 = 10
            // rescued - 4, player deaths 4 = 3 + 1, and the 1 enemy-touch death is counted under
            // stat_14.
            var expected = new Dictionary<string, int> { { "stat_3_TotalCommandosKIA", 4 }, { "stat_4_TotalCommandosSurvived", 6 },
                { "stat_12_TotalPlayerDeaths", 4 }, { "stat_14_PlayerDeathsByBitchSlap", 1 }, { "stat_34_Player2_XP", 50 } };
            foreach (var stat in expected)
            {
                SteamUserStats.GetStat(stat.Key, out int value);
                Assert.Equal(stat.Value, value);
            }
        }

        [Fact]
        public void GamePadStateComesFromXInputAndSaysNoPadIsConnected()
        {
            // No pad is connected when the tests run, so the state from XInput reports it as not
            // connected.
            Assert.False(GamePad.GetState(PlayerIndex.One).IsConnected);
        }
    }
}
