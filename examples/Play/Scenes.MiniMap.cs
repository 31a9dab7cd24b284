// The mini-map mission: a tile map whose terrain (grass, mud) changes the player's speed and
// acceleration, a zone that changes its acceleration, and the mini map built from the tile map: it
// follows the player, pins the markers of far objects to its edge and clears its fog where the player
// has been.
using System;
using Rotorz.FreeScripts;
using Rotorz.Tile;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The mission's map: '#' solid, ' ' no tile, 'g' grass (user flag 1), 'm' mud (flag 2), 'x' a free
        /// tile the mini map draws solid (flag 9), 'b' a solid tile it draws as floor (flag 16), 'z' the zone that
        /// changes the acceleration, 'E' the exit, 'e' an enemy, '@' the player's start; anything else is floor.</summary>
        public static readonly string[] MiniMapRows =
        {
            "##############################",
            "#@.....gggg.....mmmm...zzz...#",
            "#......gggg.....mmmm...zzz...#",
            "#......gggg.....mmmm...zzz..E#",
            "#..x............bb...........#",
            "#e.........#######           #",
            "############     #############",
        };

        /// <summary>Terrain colours on the mini map, by terrain index: floor, grass, mud.</summary>
        public static readonly Color[] TerrainColors = { Color.grey, Color.green, new Color(0.5f, 0.3f, 0.1f, 1f) };

        /// <summary>Where a character of MiniMapRows is on the map (the centre of its tile).</summary>
        public static Vector3 MiniMapSpot(char c)
        {
            int row = Array.FindIndex(MiniMapRows, line => line.IndexOf(c) >= 0);
            return new Vector3(MiniMapLeft + MiniMapRows[row].IndexOf(c) + 0.5f, MiniMapTop - row - 0.5f, 0f);
        }
        const float MiniMapLeft = -2f, MiniMapTop = 2f;

        static void BuildMiniMapMission()
        {
            // The UI first: a marker asks the viewports for its place in its Awake.
            MakeMiniMapUI();
            TileSystem map = MakeTileMap("Terrain Tiles", new Vector3(MiniMapLeft, MiniMapTop, 0f), MiniMapRows);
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
            var zone = Make("Acceleration Zone", MiniMapSpot('z') + new Vector3(1f, -1f, 0f));
            zone.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 2f);
            zone.GetComponent<BoxCollider>().isTrigger = true;
            Set(zone.AddComponent<SimpleMotorModifier>(), "_acceleration", 4f);
            Set(zone.GetComponent<SimpleMotorModifier>(), "_deceleration", 4f);
            var w = Make("Walker", MiniMapSpot('@')); w.AddComponent<Rigidbody>(); w.AddComponent<SphereCollider>(); w.AddComponent<SimpleMotor>(); AddTerrainAndMarker(w, "walker marker", true);//TEMP
            AddMarker(Make("Exit", MiniMapSpot('E')), "exit marker");//TEMP
        }

        /// <summary>The preset a motor takes on one terrain.</summary>
        static SimpleMotorPresetAsset TerrainPreset(string name, float maxSpeed, float acceleration)
        {
            var asset = ScriptableObject.CreateInstance<SimpleMotorPresetAsset>();
            asset.name = name;
            asset.Preset = new SimpleMotorPreset { MaxSpeed = maxSpeed, Acceleration = acceleration, Deceleration = 20f, EnableAcceleration = acceleration > 0f, EnableDeceleration = acceleration > 0f };
            return asset;
        }

        /// <summary>Gives a motor body the terrain presets (floor, grass, mud), a marker and, for the player, the mini map's focus.</summary>
        public static void AddTerrainAndMarker(GameObject body, string marker, bool viewportTarget)
        {
            Type entry = typeof(TileTerrainMotorPresetDetector).GetNestedType("Entry", System.Reflection.BindingFlags.NonPublic);
            Array entries = Array.CreateInstance(entry, 3);
            entries.SetValue(Activator.CreateInstance(entry, 0, TerrainPreset("floor", 8f, 0f)), 0);
            entries.SetValue(Activator.CreateInstance(entry, 1, TerrainPreset("grass", 4f, 10f)), 1);
            entries.SetValue(Activator.CreateInstance(entry, 2, TerrainPreset("mud", 2f, 5f)), 2);
            Set(body.AddComponent<TileTerrainMotorPresetDetector>(), "_entries", entries);
            AddMarker(body, marker);
            if (viewportTarget) body.AddComponent<SetAsMiniMapViewportTarget>();
        }

        static void AddMarker(GameObject go, string sprite)
        {
            var marker = go.AddComponent<MiniMapMarker>();
            marker.MarkerSprite = Blank(sprite);
            marker.FadeDistanceInWorldUnits = 40f;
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
