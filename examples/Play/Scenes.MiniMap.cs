// The mini-map mission: a tile map whose terrain (grass, mud) changes the player's speed and
// acceleration, a zone that changes its acceleration, and the mini map built from the tile map: it
// follows the player, pins the markers of far objects to its edge and clears its fog where the player
// has been.
using System;
using Rotorz.FreeScripts;
using Rotorz.Tile;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The mission's map: '#' solid, ' ' no tile, 'g' grass (user flag 1), 'm' mud (flag 2), 'x' a free
        /// tile the mini map draws solid (flag 9), 'b' a solid tile it draws as floor (flag 16), 'z' the zone that
        /// changes the acceleration, 'E' the exit, 'e' an enemy, '@' the player's start; anything else is floor.</summary>
        public static readonly string[] MiniMapRows =
        {
            "####################################",
            "#@.....gggg.....mmmm...zzzzz.......#",
            "#......gggg.....mmmm...zzzzz.......#",
            "#......gggg.....mmmm...zzzzz......E#",
            "#..x............bb.................#",
            "#e.........#######                 #",
            "############     ###################",
        };

        /// <summary>Terrain colours on the mini map, by terrain index: floor, grass, mud.</summary>
        public static readonly Color[] TerrainColors = { Color.grey, Color.green, new Color(0.5f, 0.3f, 0.1f, 1f) };

        /// <summary>Where a character of MiniMapRows is in the world (the centre of its tile): the player starts at (0, 0).</summary>
        public static Vector3 MiniMapSpot(char c)
        {
            int row = Array.FindIndex(MiniMapRows, line => line.IndexOf(c) >= 0);
            return new Vector3(MiniMapRows[row].IndexOf(c) - 1, 1 - row, 0f);
        }

        static void BuildMiniMapMission()
        {
            // The mini map first: a marker asks its viewport for its place in its Awake.
            MakeMiniMapUI();
            MakeLevel(3, LevelControl.WinConditions.TouchGameObject, "Cross the grass and the mud to the exit!");
            SimpleMotorPresetAsset[] terrains = { TerrainPreset("floor", 8f, 0f), TerrainPreset("grass", 4f, 10f), TerrainPreset("mud", 2f, 5f) };
            foreach (Transform prefab in Object.FindObjectOfType<SpawnPlayerOnStartLevel>().playerPrefabs)
            {
                AddTerrainPresets(prefab.gameObject, terrains);
                AddMarker(prefab.gameObject, "player marker");
                prefab.gameObject.AddComponent<SetAsMiniMapViewportTarget>();
            }

            TileSystem map = MakeTileMap("Terrain Tiles", MiniMapSpot('@') + new Vector3(-1.5f, 1.5f, 0f), MiniMapRows);
            map.SolidTilesHaveColliders = true;
            for (int r = 0; r < MiniMapRows.Length; r++)
                for (int c = 0; c < MiniMapRows[r].Length; c++)
                {
                    TileData tile = map.GetTileOrNull(r, c);
                    switch (MiniMapRows[r][c])
                    {
                        case ' ': map.SetTile(r, c, null); break;
                        case 'g': tile.UserFlags = 1 << 0; break;
                        case 'm': tile.UserFlags = 1 << 1; break;
                        case 'x': tile.UserFlags = 1 << 8; break;
                        case 'b': tile.SolidFlag = true; tile.UserFlags = 1 << 15; break;
                    }
                }
            map.gameObject.AddComponent<JpsNavGraph>();
            map.gameObject.AddComponent<Pathfinder>();
            map.gameObject.AddComponent<MiniMappedTileSystem>();

            // The zone: a trigger over the 'z' tiles.
            var zone = Make("Acceleration Zone", MiniMapSpot('z') + new Vector3(2f, -1f, 0f));
            var box = zone.AddComponent<BoxCollider>();
            box.size = new Vector3(5f, 3f, 2f);
            box.isTrigger = true;
            Set(Set(zone.AddComponent<SimpleMotorModifier>(), "_acceleration", 4f), "_deceleration", 4f);

            AddMarker(MakeExit(MiniMapSpot('E'), 1f), "exit marker");
            GameObject sentry = Object.Instantiate(MakeEnemyPrefab("Sentry", 2, false), MiniMapSpot('e'), Quaternion.identity);
            Set(Set(sentry.GetComponent<GenericEnemy>(), "isEnemyStationary", true), "isEnemyAggressive", false);
            AddMarker(sentry, "enemy marker");
        }

        /// <summary>The preset a motor takes on one terrain.</summary>
        static SimpleMotorPresetAsset TerrainPreset(string name, float maxSpeed, float acceleration)
        {
            var asset = ScriptableObject.CreateInstance<SimpleMotorPresetAsset>();
            asset.name = name;
            asset.Preset = new SimpleMotorPreset { MaxSpeed = maxSpeed, Acceleration = acceleration, Deceleration = 20f, EnableAcceleration = acceleration > 0f, EnableDeceleration = acceleration > 0f };
            return asset;
        }

        /// <summary>Gives a motor body a preset for each terrain index (0, 1, ...) that the tile under it takes.</summary>
        public static TileTerrainMotorPresetDetector AddTerrainPresets(GameObject body, params SimpleMotorPresetAsset[] presets)
        {
            Type entry = typeof(TileTerrainMotorPresetDetector).GetNestedType("Entry", System.Reflection.BindingFlags.NonPublic);
            Array entries = Array.CreateInstance(entry, presets.Length);
            for (int i = 0; i < presets.Length; i++) entries.SetValue(Activator.CreateInstance(entry, i, presets[i]), i);
            return Set(body.AddComponent<TileTerrainMotorPresetDetector>(), "_entries", entries);
        }

        static void AddMarker(GameObject go, string sprite)
        {
            go.AddComponent<MiniMapMarker>().MarkerSprite = Blank(sprite);
        }

        static RectTransform MakeRect(string name, Transform parent, Vector2 size)
        {
            var rect = Make(name, Vector3.zero, parent).AddComponent<RectTransform>();
            rect.sizeDelta = size;
            return rect;
        }

        /// <summary>The mini map (a 100 x 60 window), its fog of war and the window its pinned markers keep to.</summary>
        static void MakeMiniMapUI()
        {
            Transform canvas = MakeCanvas("Mini Map Canvas").transform;
            var viewport = MakeRect("Mini Map Viewport", canvas, new Vector2(100f, 60f)).gameObject.AddComponent<UIMiniMapViewport>();
            viewport.BackgroundSprite = Blank("mini map frame");
            viewport.MiniMapParameters = new MiniMapParameters { BorderSizeInPixels = 2, TerrainTileColors = (Color[])TerrainColors.Clone() };
            // A round revealer: a 4 x 4 texture with clear corners.
            var revealer = new Texture2D(4, 4, TextureFormat.ARGB32, false, false);
            var texels = new Color32[16];
            for (int i = 0; i < 16; i++) texels[i] = i == 0 || i == 3 || i == 12 || i == 15 ? new Color32(0, 0, 0, 0) : new Color32(255, 255, 255, 255);
            revealer.SetPixels32(texels);
            // After the viewport, so it is drawn over the map.
            var fog = MakeRect("Mini Map Fog", canvas, Vector2.zero).gameObject.AddComponent<UIMiniMapFogOfWar>();
            fog.RevealerTexture = revealer;
            fog.RevealerScale = 4f;
            MakeRect("Mini Map Markers", canvas, new Vector2(100f, 60f)).gameObject.AddComponent<UIMiniMapPinnedMarkersViewport>().Boundary = UIMiniMapPinnedMarkersViewport.BoundaryType.Box;
        }
    }
}
