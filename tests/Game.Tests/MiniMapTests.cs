/*
 * Checks the mini map's texture, scrolling, fog and pinned markers, and the terrain speed presets.
 * The scene tests use a small tile-map mission and move the player with stick input, and each read
 * of X or Motor finds PLAYER again by name. The builder and preset tests instead call Host.Reset
 * and build a tile map by hand, setting tile UserFlags bits to mark terrain. Pixels read from the
 * map are located through the character grid in Scenes.MiniMapRows.
 */
using System;
using System.Linq;
using Play;
using Rotorz.FreeScripts;
using Rotorz.Tile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MiniMapTests
    {
        /// <summary>
        /// Each access runs GameObject.Find again, so it throws if no active PLAYER exists.
        /// </summary>
        static SimpleMotor Motor { get { return GameObject.Find("PLAYER").GetComponent<SimpleMotor>(); } }
        static float X { get { return GameObject.Find("PLAYER").transform.position.x; } }

        static void WalkTo(float x)
        {
            Start.Input("stick 1 0");
            // The stick stays held after the loop. The 600-frame cap ends the walk even if the
            // player never reaches x.
            for (int i = 0; i < 600 && X < x; i++) Host.Frame();
        }

        [Fact]
        public void GrassMudAndTheZoneChangeThePlayersSpeedAndAcceleration()
        {
            Start.Scene(Scenes.MiniMapMission);
            Start.Input("wait 0.1");
            // Around x 3 the speed is 8. Around x 7 it is 4, with acceleration 10.
            WalkTo(3f);
            Assert.Equal(8f, Motor.Speed, 3);
            WalkTo(7f);
            Assert.Equal(4f, Motor.Speed, 3);
            Assert.Equal(10f, Motor.Acceleration);
            WalkTo(16f);
            // After stopping and starting again in the zone, the cap reads 2 but the speed is only
            // about 1 after 0.2 s.
            Start.Input("stick 0 0", "wait 0.2", "stick 1 0", "wait 0.2");
            Assert.Equal(2f, Motor.MaxSpeed);
            Assert.Equal(1f, Motor.Speed, 0.15);
            WalkTo(22f);
            Assert.Equal(8f, Motor.Speed, 3);
            // The stick is released at 8, and 0.5 s later the speed is 6, a slowdown of (8 − 6) /
            // 0.5 = 4 per second. That matches the Acceleration of 4 asserted below.
            Start.Input("stick 0 0", "wait 0.5");
            Assert.Equal(6f, Motor.Speed, 0.15);
            WalkTo(28f);
            Assert.Equal(8f, Motor.Speed, 3);
            Assert.False(Motor.EnableAcceleration);
            Assert.Equal(4f, Motor.Acceleration);
            Assert.Empty(Host.exceptions);
        }

        [Fact]
        public void TheMiniMapShowsTheTilesFollowsThePlayerPinsTheExitAndClearsTheFogWhereThePlayerWent()
        {
            Start.Scene(Scenes.MiniMapMission);
            Start.Input("wait 0.1");
            Sprite map = GameObject.Find("Mini Map").GetComponent<Image>().sprite;
            Color32[] pixels = map.texture.GetPixels32();
            Func<char, Color32> colorOf = c =>
            {
                // Finds the first grid row containing the character. The row index is flipped
                // against the row count because texture rows run bottom-up, and the +1 and +2
                // offsets place the grid inside the texture.
                int row = Array.FindIndex(Scenes.MiniMapRows, line => line.IndexOf(c) >= 0);
                return pixels[(Scenes.MiniMapRows.Length + 1 - row) * map.texture.width + Scenes.MiniMapRows[row].IndexOf(c) + 2];
            };
            // Only a 40 × 11 region of the texture is used. Pixel 0, the bottom-left corner, must
            // be empty.
            Assert.Equal(new Rect(0, 0, 40, 11), map.textureRect);
            Color32 solid = Color.white, empty = Color.black, floor = Scenes.TerrainColors[0];
            Assert.Equal(empty, pixels[0]);
            Assert.Equal(solid, colorOf('#'));
            Assert.Equal(empty, colorOf(' '));
            Assert.Equal(floor, colorOf('.'));
            // Terrain letters take TerrainColors by index, 'x' draws as solid and 'b' draws as
            // plain floor.
            Assert.Equal((Color32)Scenes.TerrainColors[1], colorOf('g'));
            Assert.Equal((Color32)Scenes.TerrainColors[2], colorOf('m'));
            Assert.Equal(solid, colorOf('x'));
            Assert.Equal(floor, colorOf('b'));

            Start.Input("stick 1 0", "wait 1", "stick 0 0");
            RectTransform image = GameObject.Find("Mini Map").GetComponent<RectTransform>();
            // The map scrolls against the player at −5 pixels per world unit, offset by 1.5 units.
            Assert.Equal(-5f * (X + 1.5f), image.anchoredPosition.x, 2);
            Assert.Equal(new Vector2(50f, -10f), UIMiniMapPinnedMarkersViewport.Current.transform.Find("Exit").GetComponent<RectTransform>().anchoredPosition);
            RenderTexture fog = (RenderTexture)GameObject.Find("Mini Map Fog").GetComponent<RawImage>().texture;
            Vector2 pivot = GameObject.Find("Mini Map Fog").GetComponent<RectTransform>().pivot;
            // Maps a world offset to a fog texel around the pivot. A green channel of 255 means
            // that spot was cleared.
            Func<Vector3, bool> clear = p => fog.GetPixels32()[(int)(pivot.y * fog.height - 1.5f + p.y) * fog.width + (int)(pivot.x * fog.width + 1.5f + p.x)].g == 255;
            Assert.True(clear(Vector3.zero));
            Assert.True(clear(new Vector3(3f, 0f, 0f)));
            Assert.False(clear(new Vector3(3f, -4f, 0f)));
            Assert.False(clear(Scenes.MiniMapSpot('E')));
            Assert.Empty(Host.exceptions);
        }

        [Fact]
        public void TheBuilderColoursATileByItsHighestTerrainFlagUpToTheLastColourAndBuildsOnce()
        {
            Host.Reset();
            TileSystem tiles = Scenes.MakeTileMap("Tiles", Vector3.zero, new[] { "..." });
            // Tile (0,0) has bits 0 and 2 set and tile (0,1) has bit 0. The highest bit picks the
            // colour: bit 0 gives red, bit 2 goes past the list and takes the last colour, green,
            // and the unflagged tile takes grey.
            tiles.GetTileOrNull(0, 0).UserFlags = 0b101;
            tiles.GetTileOrNull(0, 1).UserFlags = 0b001;
            var builder = new MiniMapBuilder(tiles);
            // OutputTexture throws until Build has run, and a second Build also throws.
            Assert.Throws<InvalidOperationException>(() => builder.OutputTexture);
            Color red = Color.red, green = Color.green;
            builder.SetParameters(new MiniMapParameters { BorderSizeInPixels = 1, TerrainTileColors = new[] { Color.grey, red, green } });
            builder.Build();
            Assert.Throws<InvalidOperationException>(() => builder.Build());
            Texture2D texture = builder.OutputTexture;
            // Three columns plus a 1-pixel border on each side make 5, rounded up to 8. One row
            // plus the border makes 3, rounded up to 4. Skip(8) therefore reads the grid row.
            Assert.Equal(new[] { 8, 4 }, new[] { texture.width, texture.height });
            Color32[] row = texture.GetPixels32().Skip(8).Take(4).ToArray();
            Assert.Equal(new Color32[] { Color.black, green, red, Color.grey }, row);
            // Each axis rounds up on its own, 300.4 to 512 and 129.6 to 256, and a value that is
            // already a power of two stays as it is.
            Assert.Equal(new Vector2(512f, 256f), MiniMapUtility.CeilPowerOfTwo(new Vector2(300.4f, 129.6f)));
            Assert.Equal(256, MiniMapUtility.CeilPowerOfTwo(256));
            Assert.Throws<ArgumentNullException>(() => new MiniMapBuilder(null));
            UnityEngine.Object.DestroyImmediate(tiles.gameObject);
            // A destroyed tile system throws ArgumentException, while null throws
            // ArgumentNullException.
            Assert.Throws<ArgumentException>(() => new MiniMapBuilder(tiles));
        }

        [Fact]
        public void AnUnlistedTerrainTakesTheFirstPresetAndAMissingPresetTheDefault()
        {
            Host.Reset();
            SimpleMotor motor = null;
            Host.Build(() =>
            {
                TileSystem tiles = Scenes.MakeTileMap("Tiles", new Vector3(-0.5f, 0.5f, 0f), new[] { ".." });
                tiles.GetTileOrNull(0, 0).UserFlags = 1 << 2;
                tiles.GetTileOrNull(0, 1).UserFlags = 1 << 0;
                tiles.gameObject.AddComponent<JpsNavGraph>();
                tiles.gameObject.AddComponent<Pathfinder>();
                var body = new GameObject("Body");
                body.AddComponent<Rigidbody>();
                motor = body.AddComponent<SimpleMotor>();
                var slow = ScriptableObject.CreateInstance<SimpleMotorPresetAsset>();
                slow.Preset = new SimpleMotorPreset { MaxSpeed = 3f, Acceleration = 1f, EnableAcceleration = true };
                // Preset list: slow first, then null. The body starts over the tile with bit 2 and
                // gets slow's 3. At x 1, over the bit-0 tile, the null entry gives the default of
                // 100 with acceleration off.
                Scenes.AddTerrainPresets(body, slow, null);
            });
            Host.Frame();
            Assert.Equal(3f, motor.MaxSpeed);
            Assert.True(motor.EnableAcceleration);
            motor.transform.position = new Vector3(1f, 0f, 0f);
            Host.Frame();
            Assert.Equal(100f, motor.MaxSpeed);
            Assert.False(motor.EnableAcceleration);
        }

        [Fact]
        public void PinnedMarkersKeepToTheBoxOrTheCircleAndFadePastTheirDistance()
        {
            Start.Scene(Scenes.MiniMapMission);
            Start.Input("wait 0.1");
            UIMiniMapPinnedMarkersViewport pins = UIMiniMapPinnedMarkersViewport.Current;
            // The box boundary clamps x from −80 to −50 and keeps y.
            Assert.Equal(new Vector2(-50f, 10f), pins.ConstrainMapPoint(new Vector2(-80f, 10f)));
            pins.Boundary = UIMiniMapPinnedMarkersViewport.BoundaryType.Circle;
            // The circle scales (60, 80), of length 100, down to length 30, giving (18, 24). (10,
            // −20) is about 22.4 long and stays unchanged.
            Assert.Equal(new Vector2(18f, 24f), pins.ConstrainMapPoint(new Vector2(60f, 80f)));
            Assert.Equal(new Vector2(10f, -20f), pins.ConstrainMapPoint(new Vector2(10f, -20f)));

            MiniMapMarker exit = GameObject.Find("Exit").GetComponent<MiniMapMarker>();
            Image image = pins.transform.Find("Exit").GetComponent<Image>();
            float distance = Vector2.Distance(Scenes.MiniMapSpot('E'), Vector2.zero);
            // The pin sits 1 unit past the fade distance over a range of 4, so alpha is 1 − 1/4 =
            // 0.75. At 5 units past the distance, beyond the range, it is 0, and at exactly the
            // distance it is 1.
            exit.FadeDistanceInWorldUnits = distance - 1f;
            exit.FadeRange = 4f;
            Start.Input("wait 0.1");
            Assert.Equal(0.75f, image.color.a, 3);
            exit.FadeDistanceInWorldUnits = distance - 5f;
            Start.Input("wait 0.1");
            Assert.Equal(0f, image.color.a);
            exit.FadeDistanceInWorldUnits = distance;
            Start.Input("wait 0.1");
            Assert.Equal(1f, image.color.a);
        }

        [Fact]
        public void ResetShroudHidesWhereThePlayerWentAndRevealEverythingClearsTheWholeFog()
        {
            Start.Scene(Scenes.MiniMapMission);
            Start.Input("stick 1 0", "wait 1", "stick 0 0");
            var fog = GameObject.Find("Mini Map Fog").GetComponent<UIMiniMapFogOfWar>();
            Func<int> clear = () => ((RenderTexture)fog.GetComponent<RawImage>().texture).GetPixels32().Count(p => p.g == 255);
            Assert.True(clear() > 12 * 2);
            fog.ResetShroud();
            // ResetShroud leaves exactly 12 texels cleared. RevealEverything clears all 64 × 16 =
            // 1024.
            Assert.Equal(12, clear());
            fog.RevealEverything();
            Assert.Equal(64 * 16, clear());
        }
    }
}
