using System.Globalization;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        static string F(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }

        /// <summary>Aims at the nearest enemy that is not the sandbag and fires, as a player would, until no enemy is left or time runs out.</summary>
        static void ShootEnemies(string scene, float seconds)
        {
            for (float t = 0; t < seconds && Start.ActiveScene == scene; t += 0.25f)
            {
                GameObject player = GameObject.Find("PLAYER");
                if (player == null) return;
                GameObject target = GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.name != "Sandbag")
                    .OrderBy(e => (e.transform.position - player.transform.position).magnitude).FirstOrDefault();
                if (target == null) { Start.Input("aim 0 0", "wait 0.25"); continue; }
                Vector3 d = (target.transform.position - player.transform.position).normalized;
                Start.Input("aim " + F(d.x) + " " + F(d.y), "pad Action1 0.25");
            }
        }

        [Fact]
        public void ClearingTheWavesCompletesTheLevel()
        {
            Start.Scene(Scenes.Mission, "int difficulty 2");
            string shown = Start.Input("wait 6.6", "screen", "wait 1", "screen");
            Assert.Contains("text \"Here they come!\"", shown);
            ShootEnemies(Scenes.Mission, 60f);
            Start.Input("wait 3");
            System.IO.File.WriteAllText("/tmp/h5-out.txt", Start.Output.ToString());
            Assert.Equal(Scenes.LevelComplete, Start.ActiveScene);
            Assert.Empty(Host.exceptions);
        }
    }
}
