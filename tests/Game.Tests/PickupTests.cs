using System.Globalization;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PickupTests
    {
        static string F(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }
        static Transform PlayerAt { get { return GameObject.Find("PLAYER").transform; } }
        static bool Here(string name) { return GameObject.Find(name) != null; }
        static int Count(string prefix) { return Host.SceneObjects().Count(g => g.activeInHierarchy && g.name.StartsWith(prefix)); }

        /// <summary>Starts the pickup mission and lets the camera's glide end.</summary>
        static void Mission()
        {
            Start.Scene(Scenes.PickupMission);
            Start.Input("wait 1");
        }

        /// <summary>Holds the stick along a direction (degrees) for some seconds, then lets go.</summary>
        static void Walk(float degrees, float seconds)
        {
            Vector3 d = Scenes.Ring(degrees, 1);
            Start.Input("stick " + F(d.x) + " " + F(d.y), "wait " + F(seconds), "stick 0 0");
        }

        /// <summary>Walks from where the player is onto an object (pushing on for some seconds), then steps back off it.</summary>
        static void WalkTo(string name, float push = 0.1f)
        {
            Vector3 d = GameObject.Find(name).transform.position - PlayerAt.position;
            float degrees = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
            Walk(degrees, d.magnitude / 8f + push);
            Walk(degrees + 180, 0.15f);
        }

        // A speed pickup doubles the player's speed for its time; a second one meanwhile stays where it is.
        [Fact]
        public void SpeedPickupDoublesTheSpeedAndASecondDoesNotStack()
        {
            Mission();
            Walk(30, 1.3f);
            Assert.False(Here("Speed"));
            Assert.True(Here("Speed 2"));
            Assert.True(Player.rapidSpeedEnabled);
            Assert.InRange(PlayerAt.position.magnitude, 14f, 17f);
            Start.Input("wait " + F(Scenes.PowerUpSeconds));
            Assert.False(Player.rapidSpeedEnabled);
            Walk(210, 0.4f);
            Assert.InRange(PlayerAt.position.magnitude, 11.5f, 14f);
            WalkTo("Speed 2");
            Assert.False(Here("Speed 2"));
            Assert.True(Player.rapidSpeedEnabled);
            Start.Input("wait " + F(Scenes.PowerUpSeconds));
            Assert.False(Player.rapidSpeedEnabled);
            Assert.Empty(Host.exceptions);
        }

        // Scale, weapon change and rapid fire each do what they say, then go back when their time is up.
        [Fact]
        public void ScaleWeaponAndRapidFirePickupsLastTheirTime()
        {
            Mission();
            WalkTo("Scale");
            Start.Input("wait 0.1");
            Assert.Equal(1.5f, PlayerAt.localScale.x, 3);
            WalkTo("Shotgun");
            Assert.Equal(WeaponType.Shotgun, Player.currentWeaponType);
            Start.Input("pad Action1");
            Assert.Equal(3, Count("Shotgun Pellet"));
            WalkTo("Rapid Fire");
            Assert.True(Player.rapidFireEnabled);
            Assert.Equal(2f, Player.adjustableFireRate);
            Start.Input("wait " + F(Scenes.PowerUpSeconds));
            Assert.Equal(1f, PlayerAt.localScale.x, 3);
            Assert.Equal(WeaponType.Gun, Player.currentWeaponType);
            Assert.False(Player.rapidFireEnabled);
        }

        // The eight weapons on the arc: each is picked up, fires its own shots on Action1 (the super
        // shotgun four side pellets besides), and they kill the dummy behind it (rocket and grenade by their
        // blasts; the lightning's bolts that pass its dummy hit a crate, a prop, behind it); the HUD shows the icon of those that have one.
        [Fact]
        public void EachWeaponOnTheArcFiresAndKillsItsDummy()
        {
            var weapons = new[] { (WeaponType.MachineGun, "Machine Gun Bullet", 1), (WeaponType.SuperShotgun, "Shotgun Pellet", 4),
                (WeaponType.RocketLauncher, "Rocket", 1), (WeaponType.Knife, "Knife Stab", 1), (WeaponType.Chainsaw, "Chainsaw Cut", 1),
                (WeaponType.Flamethrower, "Flame", 1), (WeaponType.Grenade, "Grenade", 1), (WeaponType.Lightning, "Lightning Bolt", 1) };
            for (int i = 0; i < weapons.Length; i++)
            {
                var (weapon, shot, count) = weapons[i];
                Mission();
                Walk(312 + 3.5f * i, 3f);
                Vector3 d = Scenes.Ring(312 + 3.5f * i, 1);
                string shown = Start.Input("aim " + F(d.x) + " " + F(d.y), "wait 0.3", "screen", "pad Action1");
                Assert.Equal(weapon, Player.currentWeaponType);
                Assert.Equal(count, Count(shot + "(Clone)"));
                Assert.Equal(weapon is WeaponType.RocketLauncher or WeaponType.Flamethrower or WeaponType.Grenade, shown.Contains(weapon + " Icon"));
                Start.Input("pad Action1 0.5", "wait 1");
                Assert.False(Here(weapon + " Dummy"));
                Assert.Empty(Host.exceptions);
            }
        }

        // A power-up's icon and meter show on the HUD, the meter runs down, and both go when it ends.
        [Fact]
        public void PowerUpMeterShowsAndRunsDown()
        {
            Mission();
            Assert.DoesNotContain("Rapid Fire Icon", Start.Input("screen"));
            Walk(0, 0.8f);
            Transform meter = GameObject.Find("Rapid Fire Meter").transform;
            string shown = Start.Input("wait 0.5", "screen");
            Assert.Contains("Rapid Fire Icon (-560, 150) image rapid fire icon", shown);
            Assert.Contains("Rapid Fire Meter (-500, 150) image meter bar", shown);
            float early = meter.localScale.x;
            Start.Input("wait 2");
            Assert.InRange(meter.localScale.x, 0.01f, early - 0.3f);
            Assert.Contains("Rapid Fire Meter End (" + (-500 + 100 * meter.localScale.x).ToString("0.##", CultureInfo.InvariantCulture) + ", 150)", Start.Input("screen"));
            WalkTo("Invincibility");
            Assert.Contains("Invincibility Icon", Start.Input("screen"));
            Assert.NotEqual(Color.white, GameObject.Find("Player Aura").GetComponent<SpriteRenderer>().color);
            Start.Input("wait " + F(Scenes.PowerUpSeconds));
            shown = Start.Input("screen");
            Assert.DoesNotContain("Rapid Fire Icon", shown);
            Assert.DoesNotContain("Invincibility Icon", shown);
            Assert.Equal(Color.white, GameObject.Find("Player Aura").GetComponent<SpriteRenderer>().color);
        }

        // The kill-all pickup kills every enemy on the map.
        [Fact]
        public void KillAllPickupKillsEveryEnemy()
        {
            Mission();
            Assert.Equal(12, Object.FindObjectsOfType<GenericEnemy>().Length);
            WalkTo("Kill All");
            Assert.Contains("Kills (300, 330) text \"12\"", Start.Input("wait 0.1", "screen"));
            Assert.Empty(Object.FindObjectsOfType<GenericEnemy>());
        }

        // More health heals only a hurt player, up to the full HP; on the hardest level a bonus of 1 still heals.
        [Fact]
        public void MoreHealthHealsOnlyAHurtPlayer()
        {
            Mission();
            Player player = Player.Current;
            WalkTo("More Health");
            Assert.True(Here("More Health"));
            WalkTo("Mine");
            Assert.Equal(Player.maxHP - 2, player.HP);
            WalkTo("More Health");
            Assert.False(Here("More Health"));
            Assert.Equal(Player.maxHP, player.HP);
            Start.Scene(Scenes.PickupMission, "int difficulty 4");
            Start.Input("wait 1");
            WalkTo("Mine");
            int hurt = Player.Current.HP;
            for (int i = 0; i < 20 && !Here("Dropped Health(Clone)"); i++) Start.Input("wait 0.5");
            WalkTo("Dropped Health(Clone)");
            Assert.True(Player.Current.HP > hurt);
            Start.Input("wait " + F(Scenes.PowerUpSeconds));
        }

        // The shuriken pickup throws five stars around the player; offensive invincibility's blades go round it and
        // hurt enemies, and brush past what is none (a coin).
        [Fact]
        public void ShurikensAndBladesGoWithThePlayer()
        {
            Mission();
            WalkTo("Shuriken");
            Start.Input("wait 0.3");
            var stars = Host.SceneObjects().Where(g => g.name.StartsWith("Shuriken Star")).Select(g => g.transform.position - PlayerAt.position).ToArray();
            Assert.Equal(5, stars.Length);
            Assert.All(stars, d => Assert.InRange(d.magnitude, 3f, 9f));
            Assert.InRange(stars.Aggregate(Vector3.zero, (sum, d) => sum + d.normalized).magnitude, 0f, 0.5f);
            WalkTo("Offensive Invincibility");
            Transform blade = GameObject.Find("Blade Left").transform;
            Assert.Equal(1.3f, (blade.position - PlayerAt.position).magnitude, 1);
            Assert.True(Player.invincibilityEnabled);
            GenericEnemy sentry = GameObject.Find("Sentry 2").GetComponent<GenericEnemy>();
            WalkTo("Sentry 2");
            Start.Input("wait 1");
            Assert.True(sentry == null);
            Start.Input("wait " + F(Scenes.PowerUpSeconds));
            Assert.False(Here("Damager(Clone)"));
            Mission();
            WalkTo("Offensive Invincibility");
            GameObject.FindGameObjectsWithTag("Coin").OrderBy(c => (c.transform.position - PlayerAt.position).magnitude).First().name = "Near Coin";
            WalkTo("Near Coin");
            Assert.Empty(Host.exceptions);
            Start.Input("wait " + F(Scenes.PowerUpSeconds));
        }

        // The spawner drops a pickup every 2 s up to its cap of three, and keeps them at their depth.
        [Fact]
        public void SpawnerDropsPickupsUpToItsCap()
        {
            Mission();
            Start.Input("wait 2");
            Assert.Equal(1, Count("Dropped"));
            Start.Input("wait 8");
            Assert.Equal(3, Count("Dropped"));
            Assert.All(Host.SceneObjects().Where(g => g.name.StartsWith("Dropped")), g => Assert.Equal(0.75f, g.transform.position.z));
            Assert.Empty(Host.exceptions);
        }

        // A mine and a killer tile hurt the player, but not while it is invincible; so do enemies it touches.
        [Fact]
        public void MineAndKillerTileHurtButSpareTheInvinciblePlayer()
        {
            Mission();
            Player player = Player.Current;
            int hp = player.HP;
            WalkTo("Invincibility");
            WalkTo("Mine");
            WalkTo("Spikes");
            Assert.Equal(hp, player.HP);
            Assert.True(Here("Mine"));
            Start.Input("wait " + F(Scenes.PowerUpSeconds));
            WalkTo("Mine");
            Assert.Equal(hp - 2, player.HP);
            Assert.False(Here("Mine"));
            Assert.True(Here("Mine Blast(Clone)"));
            WalkTo("Spikes");
            Assert.Equal(hp - 3, player.HP);
            WalkTo("Sentry 2", 2.5f);
            Assert.Contains("Damage Enemy Touched Player!!!", Start.Output.ToString());
            Assert.InRange(player.HP, 1, hp - 5);
        }

        // A silver coin that falls in the pit goes, and so does the burning wreck in it; the tripwire's
        // dart hurts the player and goes, or, set off with the player beside its line, waits for it there;
        // the fire vent's flames hurt it; a shuriken kills the dummy on its line.
        [Fact]
        public void ThePitTheDartAndAShurikenTakeTheirToll()
        {
            Mission();
            for (int i = 0; i < 30 && !Here("Silver Coin(Clone)"); i++) Start.Input("wait 0.1");
            GameObject coin = Host.SceneObjects().First(c => c.name == "Silver Coin(Clone)" && !Pathfinder.IsPointPassable(c.transform.position));
            Start.Input("wait 0.6");
            Assert.True(coin == null);
            Assert.False(Here("Burning Wreck"));
            int hp = Player.Current.HP;
            Walk(340, 3f);
            Assert.Equal(hp - 2, Player.Current.HP);
            Assert.False(Here("Dart"));
            Mission();
            Vector3 beside = Scenes.Ring(340, 24) + Scenes.Ring(70, 0.95f);
            Walk(Mathf.Atan2(beside.y, beside.x) * Mathf.Rad2Deg, beside.magnitude / 8f);
            hp = Player.Current.HP;
            Walk(250, 0.15f);
            Assert.InRange(Player.Current.HP, 0, hp - 2);
            Assert.False(Here("Dart"));
            Mission();
            Walk(352, 2.8f);
            hp = Player.Current.HP;
            for (int i = 0; i < 20 && Player.Current.HP == hp; i++) Start.Input("wait 0.5");
            Assert.True(Player.Current.HP < hp);
            Mission();
            WalkTo("Shuriken");
            Start.Input("wait 1");
            Assert.False(Here("Shuriken Dummy"));
        }

        // The push zones push the player along their up (wind, south) and forward (conveyor, north) axes.
        [Fact]
        public void PushZonesPushAlongTheirAxes()
        {
            Mission();
            Walk(195, 1.3f);
            float y = PlayerAt.position.y;
            Start.Input("wait 0.5");
            Assert.InRange(PlayerAt.position.y - y, -2f, -0.2f);
            Start.Scene(Scenes.PickupMission);
            Start.Input("wait 1");
            Walk(225, 1.3f);
            y = PlayerAt.position.y;
            Start.Input("wait 0.5");
            Assert.InRange(PlayerAt.position.y - y, 0.2f, 2f);
        }

        // The blue key shows in the inventory and opens the blue door, which the player then walks through.
        [Fact]
        public void KeyOpensItsDoorAndShowsInTheInventory()
        {
            Mission();
            Assert.DoesNotContain("Key 1", Start.Input("screen"));
            Walk(15, 2f);
            Assert.False(Here("Blue Key"));
            Assert.Contains("Key 1 (-600, 200) image key 1", Start.Input("screen"));
            Assert.True(KeyInventory.myListOfKeyValues[0]);
            Assert.Null(GameObject.Find("Blue Door").GetComponent<Collider>());
            Assert.True(GameObject.Find("Blue Door").GetComponent<Animator>().GetBool("IsOpening"));
            Assert.InRange(PlayerAt.position.magnitude, 15f, 17f);
        }

        // A door whose key the player lacks stays shut and shows the hint; the shutter opens to a shot, or set for enemy bullets only, to an enemy's.
        [Fact]
        public void LockedDoorShowsTheHintAndTheShutterOpensToAShot()
        {
            Mission();
            Walk(45, 1.6f);
            Assert.Contains("Image (8.49, 9.99) sprite you need the red key", Start.Input("screen"));
            Assert.NotNull(GameObject.Find("Red Door").GetComponent<Collider>());
            Start.Scene(Scenes.PickupMission);
            Vector3 d = Scenes.Ring(75, 1);
            Start.Input("wait 1", "aim " + F(d.x) + " " + F(d.y), "wait 0.3", "pad Action1", "wait 1");
            Assert.False(Here("Shutter"));
            Assert.True(Here("Door Dust(Clone)"));
            Start.Scene(Scenes.PickupMission);
            DoorTouchToOpen shutter = GameObject.Find("Shutter").GetComponent<DoorTouchToOpen>();
            shutter.openWithBullet = false;
            shutter.openWithEnemyBullet = true;
            Start.Input("wait 0.1");
            shutter.CheckIfDoorCanBeOpened(1, 3);
            Start.Input("wait 0.1");
            Assert.False(Here("Shutter"));
        }

        // The camera glides in, then follows the player, and a shot shakes it.
        [Fact]
        public void CameraGlidesInFollowsThePlayerAndShakesOnAShot()
        {
            Start.Scene(Scenes.PickupMission);
            Transform cam = Camera.main.transform;
            Start.Input("wait 0.3");
            Assert.InRange(cam.position.y, -9f, 0f);
            Start.Input("aim 0 1", "wait 0.7");
            Assert.True(cam.GetComponent<CameraController>().enabled);
            Vector3 still = cam.position;
            Assert.Equal(0f, still.x, 1);
            Start.Input("pad Action1");
            Assert.InRange(cam.position.y - still.y, 0.05f, 0.15f);
            Start.Input("wait 2");
            Assert.Equal(still.y, cam.position.y, 2);
            Walk(300, 0.9f);
            Vector3 p = PlayerAt.position;
            Assert.Equal(p.x, cam.position.x, 1);
            Assert.InRange(cam.position.y - p.y, 1.5f, 2f);
        }

        // A click on the trampoline glides the view to its target, then the view follows the player again.
        [Fact]
        public void AClickOnTheTrampolineGlidesTheViewToItsTarget()
        {
            Mission();
            Transform cam = Camera.main.transform;
            Vector3 target = GameObject.Find("Trampoline").transform.Find("target").position;
            Start.Input("mouse 0.8 0.38", "wait 1", "click");
            float nearest = float.MaxValue;
            for (int i = 0; i < 30; i++) { Host.Frame(); nearest = Mathf.Min(nearest, Vector3.Distance(cam.position, target)); }
            Assert.InRange(nearest, 0f, 0.5f);
            Assert.True(cam.GetComponent<CameraController>().enabled);
            Assert.Empty(Host.exceptions);
        }

        // The view stays inside the level's bounds, and the statues turn to the camera.
        [Fact]
        public void CameraStaysInTheBoundsAndStatuesWatchIt()
        {
            Mission();
            Transform statue = GameObject.Find("Watcher Statue").transform;
            Quaternion before = statue.rotation;
            Walk(345, 3.2f);
            Assert.InRange(PlayerAt.position.x, 24f, 26f);
            Assert.InRange(Camera.main.transform.position.x, 19f, 19.34f);
            Assert.NotEqual(before, statue.rotation);
            Assert.Equal(0f, GameObject.Find("Turret Statue").transform.eulerAngles.y);
            Assert.Empty(Host.exceptions);
        }

        // Coins are thrown about the spawner; those near the magnet fly to it and go; the player collects another.
        [Fact]
        public void CoinsFlyToTheMagnetAndThePlayerCollectsOne()
        {
            Mission();
            Transform magnet = GameObject.Find("Magnet").transform;
            Vector3 from = magnet.position;
            Start.Input("wait 3");
            Assert.NotEqual(from, magnet.position);
            int thrown = Object.FindObjectOfType<SpawnCash>().mySpawned;
            GameObject[] left = GameObject.FindGameObjectsWithTag("Coin");
            Assert.InRange(thrown, 8, 11);
            Assert.InRange(left.Length, 1, thrown - 1);
            Assert.All(left, c => Assert.True((c.transform.position - magnet.position).magnitude > 4f));
            left[0].name = "Last Coin";
            WalkTo("Last Coin");
            Assert.Contains("PRIZE COLLECTED!", Start.Output.ToString());
            Assert.True(GameObject.FindGameObjectsWithTag("Coin").Length < left.Length);
        }

        // Helicopters come in from beside the player and cross the view.
        [Fact]
        public void FlyoversCrossTheScreen()
        {
            Mission();
            for (int i = 0; i < 40 && !Here("Airframe"); i++) Start.Input("wait 0.25");
            Transform first = GameObject.Find("Airframe").transform;
            float x = first.position.x;
            Assert.InRange(Mathf.Abs(x), 14f, 22f);
            Start.Input("wait 4.5");
            Animation rotor = first.GetComponentInChildren<Animation>();
            Assert.Equal(WrapMode.Loop, rotor.wrapMode);
            Assert.InRange(rotor["Rotor Spin"].speed, 0.8f, 1.2f);
            Assert.True(first.position.x * x < 0 && Mathf.Abs(first.position.x) > 10f);
            Start.Input("wait 2");
            Assert.True(first == null);
        }

        // A tip shows for a while; a hidden switch opens a cache that goes once emptied; another switch puts out a light.
        [Fact]
        public void SwitchesAndTimersShowAndHideThings()
        {
            Start.Scene(Scenes.PickupMission);
            Assert.DoesNotContain("\"Walk onto", Start.Input("wait 3.5", "screen"));
            string shown = Start.Input("wait 1", "screen");
            Assert.Contains("Tip (0, -200) text \"Walk onto the power-ups around you\"", shown);
            Assert.False(Here("Secret Switch") && GameObject.Find("Secret Switch").GetComponent<SpriteRenderer>().enabled);
            Walk(165, 1.4f);
            Assert.False(Here("Secret Switch"));
            Assert.True(GameObject.Find("Secret Cache").GetComponent<Animator>().GetBool("Open"));
            Assert.True(Here("Cache Rapid Fire 2"));
            WalkTo("Secret Cache");
            Start.Input("wait 0.1");
            Assert.False(Here("Secret Cache"));
            Assert.False(Here("Drop Zone Smoke"));
            Assert.False(Here("Flare"));
            Walk(-15, PlayerAt.position.magnitude / 8f);
            Walk(285, 1.4f);
            Assert.False(Here("Warning Light"));
            Assert.DoesNotContain("\"Walk onto", Start.Input("wait 5", "screen"));
        }

        // Props spin, orbit and place themselves; lights follow the player; the rotor's clip speed is set.
        [Fact]
        public void HelpersMoveTurnAndFollow()
        {
            Mission();
            Vector3 windmill = GameObject.Find("Windmill").transform.eulerAngles, drone = GameObject.Find("Drone").transform.position;
            Start.Input("wait 0.5");
            Assert.Equal(windmill.z + 45f, GameObject.Find("Windmill").transform.eulerAngles.z, 0);
            Assert.NotEqual(drone, GameObject.Find("Drone").transform.position);
            Vector3 bush = GameObject.Find("Bush").transform.localScale;
            Assert.True(bush.x != 1f && bush.x == bush.y && bush.y == bush.z);
            Assert.InRange(bush.x, 0.85f, 1.15f);
            Assert.Equal(1.1f, GameObject.Find("Lamp").transform.localScale.x, 3);
            Assert.InRange(GameObject.Find("Cloud 1").transform.localPosition.z, 1f, 3f);
            Vector3[] flowers = new[] { "Flower 1", "Flower 2", "Flower 3" }.Select(f => GameObject.Find(f).transform.localPosition).ToArray();
            Assert.Equal(3, flowers.Distinct().Count());
            Assert.All(flowers, f => Assert.InRange(f.magnitude, 0.001f, 1.5f));
            Walk(100, 0.5f);
            Start.Input("aim 1 0", "wait 1");
            foreach (string f in new[] { "Player Aura", "Player Light", "Player Flashlight" })
                Assert.Equal(PlayerAt.position, GameObject.Find(f).transform.position);
            Assert.Equal(PlayerAt.rotation.eulerAngles.z, GameObject.Find("Player Flashlight").transform.eulerAngles.z, 1);
            Assert.Empty(Host.exceptions);
        }

        // The MotionTester panel's buttons drive the motor; FPSDisplay's label; the joystick list.
        [Fact]
        public void ToolsPanelDrivesTheMotorAndShowsTheFrameRate()
        {
            Start.Scene(Scenes.Tools);
            Transform body = GameObject.Find("Motion Tester").transform;
            string shown = Start.Input("wait 2", "screen");
            Assert.Contains("hi!", Start.Output.ToString());
            Assert.Contains("gui \"60 FPS\"", shown);
            Assert.Contains("gui \"[Apply Speed]\"", shown);
            Assert.Equal(Vector3.zero, body.position);
            Start.Input("press Apply Speed", "wait 1");
            Assert.InRange(body.position.z, 6.5f, 7.5f);
            Start.Input("press Stop Immediately");
            Vector3 stopped = body.position;
            Start.Input("wait 0.5");
            Assert.Equal(stopped, body.position);
            Start.Input("press Reset Position");
            Assert.Equal(Vector3.zero, body.position);
            Start.Input("press Apply Speed", "wait 9.8");
            Assert.InRange(body.position.z, 65f, 70f);
            Start.Input("wait 0.7");
            Assert.InRange(body.position.z, 0.1f, 5f);
            Assert.Empty(Host.exceptions);
        }

        // A speed typed into the panel, with acceleration switched on and typed, drives the motor.
        [Fact]
        public void ToolsPanelTakesATypedSpeedAndAFlippedToggle()
        {
            Start.Scene(Scenes.Tools);
            Transform body = GameObject.Find("Motion Tester").transform;
            Start.Input("wait 0.5", "type 4 2", "press Enable Acceleration", "type 2 4", "press Apply Speed", "wait 1");
            // 2 units a second, reached at 4 units a second squared after 0.5 s: 1.5 units in the second.
            Assert.Equal(1.5f, body.position.magnitude, 1);
        }
    }
}
