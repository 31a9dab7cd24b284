using Rotorz.Tile;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The "TileMap" scene's map: '#' solid, anything else free, '@' where the walker starts.
        /// It fills the 16:9 view, so tile (row r, column c) is under the mouse at ((c + 0.5) / 16, 1 - (r + 0.5) / 9).</summary>
        public static readonly string[] TileRows =
        {
            "################",
            "#......#.......#",
            "#..@...#.......#",
            "#......#..###..#",
            "#......#..#.#..#",
            "#......#..###..#",
            "#......#.......#",
            "#..............#",
            "################",
        };

        /// <summary>A tile system of 1-unit cells from rows of characters ('#' a solid tile, anything else a free one), its top-left corner at topLeft.</summary>
        public static TileSystem MakeTileMap(string name, Vector3 topLeft, string[] rows)
        {
            TileSystem system = Make(name, topLeft).AddComponent<TileSystem>();
            system.CreateSystem(1f, 1f, rows.Length, rows[0].Length);
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    system.SetTile(r, c, new TileData { SolidFlag = rows[r][c] == '#' });
            return system;
        }

        /// <summary>The orthographic main camera at z -10 looking along +z at the x/y play plane.</summary>
        public static Camera MakeMainCamera(Vector3 position, float orthographicSize)
        {
            GameObject go = Make("Main Camera", new Vector3(position.x, position.y, -10f));
            go.tag = "MainCamera";
            Camera camera = go.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = orthographicSize;
            return camera;
        }

        static void BuildTileMap()
        {
            MakeMainCamera(Vector3.zero, 4.5f);
            // JpsTestFinder looks the tile system up by the name "Solid Tile".
            TileSystem system = MakeTileMap("Solid Tile", new Vector3(-8f, 4.5f, 0f), TileRows);
            system.gameObject.AddComponent<JpsNavGraph>();
            system.gameObject.AddComponent<Pathfinder>();
            int row = System.Array.FindIndex(TileRows, line => line.Contains("@"));
            var walker = Make("Walker", system.WorldPositionFromTileIndex(new TileIndex(row, TileRows[row].IndexOf('@'))));
            walker.AddComponent<SpriteRenderer>().sprite = Blank("walker");
            walker.AddComponent<JpsTestFinder>().speed = 2f;
        }

        static void BuildSteam()
        {
            // SteamManager first: SteamStatsAndAchievements.OnEnable asks SteamManager.Initialized.
            Make("SteamManager", Vector3.zero).AddComponent<SteamManager>();
            Make("SteamStatsAndAchievements", Vector3.zero).AddComponent<SteamStatsAndAchievements>().checkForAchievements = true;
        }
    }
}
