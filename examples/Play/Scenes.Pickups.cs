// "Mission-Pickups": power-ups, hazards, doors and keys, the camera's glide, follow, shake and boundary,
// cash and a magnet, helicopter flyovers, show/hide triggers and the cosmetic helpers; and "Tools", the
// on-screen tools. The player starts at (0, 0); the power-ups and hazards stand on a ring of radius 6
// around it, one every 30 degrees (Ring), the rest lie further out between them and the other weapons on an
// arc far out, so each one is a straight walk from the start: `stick cos(a) sin(a)` then `wait` (8 units a second).
using System.Linq;
using PathologicalGames;
using Rotorz.FreeScripts;
using Rotorz.PixelCameraKit;
using Rotorz.Tile;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>A point on the map at an angle (degrees, counter-clockwise from +x) and distance from the start.</summary>
        public static Vector3 Ring(float degrees, float distance)
        {
            float a = degrees * Mathf.Deg2Rad;
            return new Vector3(Mathf.Cos(a) * distance, Mathf.Sin(a) * distance, 0f);
        }

        /// <summary>Seconds each timed power-up of Mission-Pickups lasts.</summary>
        public const float PowerUpSeconds = 6f;

        static void BuildPickupMission()
        {
            MakeLevel(3, LevelControl.WinConditions.None, "Try everything!");
            Transform hud = GameObject.Find("HUD").transform;
            MakePowerUpHud(hud);
            MakeCameraWork();
            MakeGround();

            // The ring: timed power-ups, then instant pickups, then hazards. The second speed and
            // invincibility pickups stand behind the first ones, on the same line.
            GameObject poof = Sounding(SpriteObject("Pickup Poof", Vector3.zero));
            Timed<PowerUpRapidFire>("Rapid Fire", Ring(0, 6), poof);
            Set(Timed<PowerUpSpeed>("Speed", Ring(30, 6), poof), "_speedRateMultiplier", 2f);
            Set(Timed<PowerUpSpeed>("Speed 2", Ring(30, 9), poof), "_speedRateMultiplier", 2f);
            Timed<PowerUpInvincibility>("Invincibility", Ring(60, 6), poof);
            Timed<PowerUpInvincibility>("Invincibility 2", Ring(60, 9), poof);
            Set(Timed<PowerUpOffensiveInvincibility>("Offensive Invincibility", Ring(90, 6), poof), "_damagerPrefab", MakeDamager());
            Set(Timed<PowerUpScalePlayer>("Scale", Ring(120, 6), poof), "_newPlayerScale", 1.5f);
            Set(Timed<PowerUpChangeWeapon>("Shotgun", Ring(150, 6), poof), "_weaponType", WeaponType.Shotgun);
            Set(Pickup<PowerUpMoreHealth>("More Health", Ring(180, 6), poof), "_hitPointsToAdd", 2);
            Pickup<PowerUpKillAllEnemies>("Kill All", Ring(210, 6), poof);
            Set(Pickup<PowerUpShuriken>("Shuriken", Ring(240, 6), poof), "_damagerPrefab", MakeShurikens());

            GameObject mine = Solid("Mine", Ring(270, 6), 0.8f);
            var mineScript = mine.AddComponent<Mine>();
            Set(mineScript, "damageInflicted", 2);
            GameObject blast = Sounding(SpriteObject("Mine Blast", Vector3.zero));
            blast.AddComponent<ScreenShakeOnAwake>();
            Set(mineScript, "explodeAnimPrefab", blast);
            Set(Solid("Spikes", Ring(300, 6), 1f).AddComponent<KillerTile>(), "damageInflicted", 1);

            // Enemies hurt on touch, and a pen of harmless sentries for the kill-all pickup.
            foreach (Transform prefab in Object.FindObjectOfType<SpawnPlayerOnStartLevel>().playerPrefabs)
                Set(prefab.gameObject.AddComponent<EnemyHurtsPlayerOnTouch>(), "bloodPrefab", Effect("Scratch", 1f, false));
            GameObject sentry = MakeEnemyPrefab("Sentry", 1, false);
            Set(sentry.GetComponent<GenericEnemy>(), "isEnemyStationary", true);
            for (int i = 0; i < 3; i++) Object.Instantiate(sentry, Ring(255, 16) + new Vector3(2 * i - 2, 0, 0), Quaternion.identity).name = "Sentry " + (i + 1);
            // A dummy on the line of the shuriken pickup's second star (the stars fly out every 72 degrees).
            Object.Instantiate(sentry, Ring(240, 6) + Ring(234, 7), Quaternion.identity).name = "Shuriken Dummy";

            // Far out to the south-east, past the garden, an arc 24 out: the other eight weapons, every 3.5
            // degrees from 312, each with a dummy in its reach behind it; then, at 340, a tripwire that sets off
            // a dart 2 further out, pointing back at the start, whose 10-unit ray hurts what it meets before it goes.
            var armoury = new[] { (WeaponType.MachineGun, 1.7f), (WeaponType.SuperShotgun, 1.7f), (WeaponType.RocketLauncher, 5f), (WeaponType.Knife, 1.7f),
                (WeaponType.Chainsaw, 1.7f), (WeaponType.Flamethrower, 1.7f), (WeaponType.Grenade, 4.5f), (WeaponType.Lightning, 1.7f) };
            for (int i = 0; i < armoury.Length; i++)
            {
                var (weapon, reach) = armoury[i];
                Set(Timed<PowerUpChangeWeapon>(weapon.ToString(), Ring(312 + 3.5f * i, 24), poof), "_weaponType", weapon);
                Object.Instantiate(sentry, Ring(312 + 3.5f * i, 24 + reach), Quaternion.identity).name = weapon + " Dummy";
            }
            // Behind the lightning's dummy, a crate (a prop with a Sandbag) that can be shoved.
            Sandbag crate = MakeSandbag("Crate", Ring(336.5f, 27.5f));
            crate.tag = "Prop";
            crate.GetComponent<Rigidbody>().isKinematic = false;
            var dart = Shot<BulletUsedForTouchDamage>("Dart", 20f, 2);
            dart.transform.position = Ring(340, 26);
            dart.transform.rotation = Quaternion.Euler(0, 0, 70);
            dart.gameObject.SetActive(false);
            Zone("Tripwire", Ring(340, 24), 1f).AddComponent<ActivateOnPlayerCollision>().activateThis = dart.gameObject;
            // At 352, a fire vent throws a flame (BulletFlame, 4 units' reach) in a random direction five times a second.
            var vent = SpriteObject("Fire Vent", Ring(352, 24)).AddComponent<PrefabSpawner>();
            vent.delayUntilSpawnerBecomesActiveInSeconds = 0f;
            vent.spawnFrequencyInSeconds = 0.2f;
            vent.prefab = Host.Prefab(Lifetime(Shot<BulletFlame>("Vent Flame", 4f, 1).gameObject, 1f, false)).transform;

            MakeSpawner(poof);
            MakeDoorsAndKeys();
            MakePushZones();
            MakeCash();
            MakeFlyovers();
            MakeShowHide(hud, poof);
            MakeGarden(Ring(315, 14));
        }

        /// <summary>A pickup of some kind: a sprite on a zone.</summary>
        static T Pickup<T>(string name, Vector3 position, GameObject poof, Transform parent = null) where T : PowerUp
        {
            T pickup = Zone(name, position, 1f, parent).AddComponent<T>();
            Set(pickup, "_destroyExplodePrefab", poof);
            return pickup;
        }

        static T Timed<T>(string name, Vector3 position, GameObject poof, Transform parent = null) where T : PowerUp
        {
            return Set(Pickup<T>(name, position, poof, parent), "_lengthOfPowerupInSeconds", PowerUpSeconds);
        }

        /// <summary>A prefab that plays a random clip when it appears.</summary>
        static GameObject Sounding(GameObject go)
        {
            var audio = Set(go.AddComponent<RndAudioOnAwake>(), "source", go.AddComponent<AudioSource>());
            Set(audio, "clips", new[] { Clip(go.name + " 1"), Clip(go.name + " 2") });
            return Host.Prefab(go);
        }

        /// <summary>A solid block that the player bumps into.</summary>
        static GameObject Solid(string name, Vector3 position, float size, Transform parent = null)
        {
            GameObject go = SpriteObject(name, position, parent);
            go.AddComponent<BoxCollider>().size = new Vector3(size, size, 2);
            return go;
        }

        /// <summary>A square that notices what walks in, on "Ignore Raycast" so shots pass it.</summary>
        static GameObject Zone(string name, Vector3 position, float size, Transform parent = null)
        {
            GameObject go = Solid(name, position, size, parent);
            go.layer = IgnoreRaycast;
            go.GetComponent<BoxCollider>().isTrigger = true;
            return go;
        }

        /// <summary>The power-up meters at the HUD's top left: an icon, and a bar in its holder that shrinks with the time left.</summary>
        static void MakePowerUpHud(Transform hud)
        {
            var group = Make("Power Ups", new Vector3(-560, 150, 0), hud);
            group.SetActive(false);
            Make("Power Ups On", Vector3.zero, hud).AddComponent<ActivateOnAwake>().activateThis = group;
            Meter<PowerUpHUDRapidFire>("Rapid Fire", 0, group.transform);
            Meter<PowerUpHUDRapidSpeed>("Speed", 1, group.transform);
            Meter<PowerUpHUDInvincibility>("Invincibility", 2, group.transform);
            var weapon = Meter<PowerUpHUDWeapon>("Weapon", 3, group.transform);
            foreach (string w in new[] { "shotgun", "rocketLauncher", "flamethrower", "grenade" })
                Set(weapon, w + "IconGameObject", Picture(char.ToUpper(w[0]) + w.Substring(1) + " Icon", Vector3.zero, weapon.transform, Blank(w + " icon")).gameObject);
        }

        static T Meter<T>(string name, int row, Transform parent) where T : MonoBehaviour
        {
            T meter = Make(name + " HUD", new Vector3(0, -40 * row, 0), parent).AddComponent<T>();
            if (!(meter is PowerUpHUDWeapon))
                Set(meter, "powerupIconGameObject", Picture(name + " Icon", Vector3.zero, meter.transform, Blank(name.ToLower() + " icon")).gameObject);
            Image holder = Picture(name + " Meter Holder", new Vector3(60, 0, 0), meter.transform, Blank("meter frame"));
            Set(meter, "powerUpHolderGameObject", holder.gameObject);
            Image bar = Picture(name + " Meter", Vector3.zero, holder.transform, Blank("meter bar"));
            Set(meter, "powerUpMeterGameObject", bar.gameObject);
            // The bar's right end: it comes in as the bar shrinks, so `screen` shows the time left.
            Picture(name + " Meter End", new Vector3(100, 0, 0), bar.transform, Blank("meter end"));
            return meter;
        }

        /// <summary>The offensive invincibility's damager: two blades and an armor shard circling the player.</summary>
        static GameObject MakeDamager()
        {
            GameObject go = Make("Damager", Vector3.zero);
            go.tag = "Damager";
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<ColliderEnemyDamager>();
            go.AddComponent<SpinZ>().m_spinRate = 180f;
            foreach (float x in new[] { -1.3f, 1.3f })
                SpriteObject(x < 0 ? "Blade Left" : "Blade Right", new Vector3(x, 0, 0), go.transform).AddComponent<SphereCollider>().radius = 0.3f;
            GameObject shard = SpriteObject("Armor Shard", new Vector3(0, 1.3f, 0), go.transform);
            shard.tag = "ArmorShard";
            shard.AddComponent<Rigidbody>().isKinematic = true;
            shard.AddComponent<SphereCollider>().radius = 0.3f;
            var armor = shard.AddComponent<ArmorShardDamager>();
            armor.HP = 3;
            Set(armor, "bloodPrefab", Effect("Shard Chip", 1f, false));
            Set(armor, "bulletSpawnPoint", Make("Shard Muzzle", new Vector3(0, 0.4f, 0), shard.transform).transform);
            Bullet bolt = MakeBullet("Shard Bolt", Bullet.BulletType.Bullet, Bullet.WhoShootsThisBullet.Player, 20f, 1, false, 1f);
            GameObject spark = SpriteObject("Bolt Spark", Vector3.zero);
            spark.AddComponent<DespawnAfterSomeRandomTimeOut>().adjustBasedUponDifficulty = true;
            spark.GetComponent<DespawnAfterSomeRandomTimeOut>().DespawnInSecondsRangeLow = 0.2f;
            spark.GetComponent<DespawnAfterSomeRandomTimeOut>().DespawnInSecondsRangeHigh = 0.4f;
            Set(bolt, "isWallFxPooled", true);
            Set(bolt, "hitWallFxPrefab", Pooled(PoolManager.Pools["Projectiles"], spark.transform).gameObject);
            Set(armor, "bulletPrefab", Host.Prefab(bolt.gameObject).GetComponent<Bullet>());
            return Host.Prefab(go);
        }

        /// <summary>The shuriken pickup's damager: it follows the player and throws five shurikens around it.</summary>
        static GameObject MakeShurikens()
        {
            GameObject go = Make("Shurikens", Vector3.zero);
            var shurikens = go.AddComponent<Shurikens>();
            Set(shurikens, "centerPoint", Make("Center Point", Vector3.zero, go.transform).transform);
            Bullet star = MakeBullet("Shuriken Star", Bullet.BulletType.Knife, Bullet.WhoShootsThisBullet.Player, 12f, 2, false, 1f);
            Set(shurikens, "shurikenPrefab", Host.Prefab(star.gameObject).transform);
            go.AddComponent<DestroyAfterSomeTimeOut>().DestroyInSeconds = 1f;
            return Host.Prefab(go);
        }

        /// <summary>The camera: a quick glide down to the player at the start, then it follows, inside the level's bounds.</summary>
        static void MakeCameraWork()
        {
            GameObject camera = GameObject.FindWithTag("MainCamera");
            camera.transform.position = new Vector3(0, -10, -10);
            camera.GetComponent<CameraController>().enabled = false;
            camera.GetComponent<CameraMovement>().movementSpeed = 20f;
            Make("Invisible Target", new Vector3(0, 0, 10), camera.transform);
            // The centre of the view on the play plane, so `screen` shows where the camera looks.
            SpriteObject("View Centre", new Vector3(0, 0, 10), camera.transform);

            GameObject glide = Make("Intro Glide", Vector3.zero);
            SpriteObject("target", new Vector3(0, 1.6f, 0), glide.transform);
            glide.AddComponent<TriggerMovement>();
            // A click on the trampoline (InputUpSender on the camera) glides the view to its target.
            camera.AddComponent<InputUpSender>();
            GameObject trampoline = Solid("Trampoline", Ring(345, 9), 1f);
            trampoline.GetComponent<BoxCollider>().isTrigger = true;
            SpriteObject("target", new Vector3(0, 4, -10), trampoline.transform);
            trampoline.AddComponent<TrampolineMovement>();

            GameObject bounds = Make("Level Bounds", Vector3.zero);
            bounds.AddComponent<BoundaryComponent>().Size = new Vector2(60, 60);
            bounds.AddComponent<SetAsActiveCameraBoundary>();

            SpriteObject("Statue", Ring(345, 12)).AddComponent<LookAtCamera>();
            SpriteObject("Turret Statue", Ring(345, 12) + new Vector3(0, 2, 0)).AddComponent<LookAtCameraRestricted>();
            SpriteObject("Watcher Statue", Ring(345, 12) + new Vector3(0, -2, 0)).AddComponent<LookAtInvisibleCameraTarget>();
        }

        /// <summary>The ground under the map (a tile map 60 x 60 around the start), with a pit round a burning wreck.</summary>
        static void MakeGround()
        {
            Vector3 wreck = Ring(345, 17);
            var rows = new string[60];
            for (int r = 0; r < 60; r++)
                rows[r] = new string(Enumerable.Range(0, 60).Select(c => Mathf.Abs(c - 30 - wreck.x) < 1.5f && Mathf.Abs(30 - r - wreck.y) < 1.5f ? '#' : '.').ToArray());
            TileSystem ground = MakeTileMap("Ground", new Vector3(-30, 30, 0), rows);
            ground.gameObject.AddComponent<JpsNavGraph>();
            ground.gameObject.AddComponent<Pathfinder>();

            var burning = SpriteObject("Burning Wreck", wreck).AddComponent<DestroyByExplosionIfNotGrounded>();
            Set(burning, "deathPrefab", arsenal.explosion);
            Set(burning, "timeTillDestroyDeathPrefab", 1f);
            for (int i = 0; i < 3; i++) SpriteObject("Wreck Debris " + (i + 1), wreck + Ring(120 * i, 1)).AddComponent<DestroyBodyPartsAfterSomeRandomTimeOut>();
        }

        /// <summary>A pad that drops a power-up every 2 s, up to three at a time; they blink before they go.</summary>
        static void MakeSpawner(GameObject poof)
        {
            GameObject pad = SpriteObject("Supply Drop", Ring(105, 14));
            var spawner = pad.AddComponent<PowerUpSpawner>();
            spawner.delayUntilSpawnerBecomesActiveInSeconds = 2f;
            spawner.spawnFrequencyInSeconds = 2f;
            spawner.maximumSpawnCount = 3;
            PowerUp[] drops = { Timed<PowerUpRapidFire>("Dropped Rapid Fire", Vector3.zero, poof), Set(Pickup<PowerUpMoreHealth>("Dropped Health", Vector3.zero, poof), "_hitPointsToAdd", 1) };
            foreach (PowerUp drop in drops)
            {
                drop.DestroyAfterSomeTime = true;
                drop.DestroyInSeconds = 30f;
                drop.gameObject.AddComponent<PowerupFixZAxisOnSpawn>();
                var blink = drop.gameObject.AddComponent<Blink>();
                blink.startBlinking = 25f;
                blink.blinkThisLong = 5f;
            }
            spawner.myPrefabs = drops.Select(drop => Host.Prefab(drop.gameObject).transform).ToArray();
        }

        /// <summary>A blue key and its door, a red door whose key is nowhere (it shows a hint), and a shutter that opens to a shot.</summary>
        static void MakeDoorsAndKeys()
        {
            MakeKey("Blue Key", Ring(15, 10), KeyPickup.Keys.BlueKey);

            GameObject dust = Host.Prefab(SpriteObject("Door Dust", Vector3.zero));
            GameObject message = Make("Locked Door Message", Vector3.zero);
            SpriteObject("Image", new Vector3(0, 1.5f, 0), message.transform).AddComponent<FadeOut>();
            Host.Prefab(message);
            DoorTouchToOpen Door(string name, Vector3 position, DoorTouchToOpen.Keys required, bool locked)
            {
                GameObject go = Solid(name, position, 1.5f);
                go.tag = "Door";
                go.AddComponent<Animator>();
                var door = go.AddComponent<DoorTouchToOpen>();
                door.keyTypeRequiredToOpen = required;
                Set(door, "doorRequiresKey", locked);
                Set(door, "doorOpenFXPrefab", dust);
                Set(door, "showLockedDoorMessage", locked);
                Set(door, "lockedDoorMessagePrefab", message);
                Set(door, "helpMessageSprite", Blank("you need the " + required.ToString().Replace("Key", "").ToLower() + " key"));
                return door;
            }
            Set(Door("Blue Door", Ring(15, 14), DoorTouchToOpen.Keys.BlueKey, true), "playAnimationOnOpen", true);
            Door("Red Door", Ring(45, 12), DoorTouchToOpen.Keys.RedKey, true);
            Door("Shutter", Ring(75, 12), DoorTouchToOpen.Keys.BlueKey, false).openWithBullet = true;
        }

        /// <summary>A key to bump into, that jingles when taken.</summary>
        static KeyPickup MakeKey(string name, Vector3 position, KeyPickup.Keys type)
        {
            GameObject jingle = SpriteObject("Key Jingle", Vector3.zero);
            var pitch = Set(jingle.AddComponent<RndAudioOnAwakePitch>(), "source", jingle.AddComponent<AudioSource>());
            Set(pitch, "clips", new[] { Clip("key jingle") });
            var key = Solid(name, position, 0.6f).AddComponent<KeyPickup>();
            key.keyType = type;
            return Set(key, "sfxPrefab", Host.Prefab(jingle));
        }

        /// <summary>Two zones that push what stands in them: one along its up axis (south), one along its forward axis (north).</summary>
        static void MakePushZones()
        {
            GameObject wind = Zone("Wind Tunnel", Ring(195, 11), 3f);
            wind.transform.rotation = Quaternion.Euler(0, 0, 180);
            wind.AddComponent<EnemyPusher>().pushForce = 150f;
            GameObject conveyor = Zone("Conveyor", Ring(225, 11), 3f);
            conveyor.transform.rotation = Quaternion.Euler(-90, 0, 0);
            conveyor.AddComponent<EnemyPusherAlt>().pushForce = 150f;
        }

        /// <summary>A cash spawner that throws coins around its drop spots, and a magnet that draws in the coins near it.</summary>
        static void MakeCash()
        {
            Vector3 spot = Ring(135, 16);
            GameObject spawner = SpriteObject("Cash Spawner", spot);
            spawner.tag = "CashSpawnerMixed";
            Make("Gold Drop", spot + new Vector3(-3, 0, 0)).tag = "CashSpawnerGold";
            Make("Green Drop", spot + new Vector3(0, 3, 0)).tag = "CashSpawnerGreen";
            // The silver coins fall in the pit round the wreck (MakeGround), so they go.
            Make("Silver Drop", Ring(345, 17)).tag = "CashSpawnerSilver";
            GameObject sparkle = Host.Prefab(SpriteObject("Coin Sparkle", Vector3.zero));
            GameObject Coin<T>(string name, float spread = 2f) where T : MonoBehaviour
            {
                GameObject go = SpriteObject(name, Vector3.zero);
                go.tag = "Coin";
                go.AddComponent<SphereCollider>().radius = 0.25f;
                go.AddComponent<Rigidbody>().drag = 3f;
                go.AddComponent<CoinActions_CS>();
                Set(go.AddComponent<CollectablePrize>(), "explodeAnimPrefab", sparkle);
                go.AddComponent<SpinZRandomized>().maxspinRate = 90f;
                go.AddComponent<DestroyIfNotGrounded>();
                var random = go.AddComponent<DestroyAfterSomeRandomTimeOut>();
                random.DestroyInSecondsRangeLow = 40f;
                random.DestroyInSecondsRangeHigh = 50f;
                T move = go.AddComponent<T>();
                foreach (var (field, value) in new[] { ("minX", -spread), ("minY", -spread), ("maxX", spread), ("maxY", spread), ("minZ", 0f), ("maxZ", 0f) }) Set(move, field, value);
                return Host.Prefab(go);
            }
            var cash = spawner.AddComponent<SpawnCash>();
            cash.myPrefabs = new[]
            {
                Coin<MoveMeToRandomXYZOffsetCashGold>("Gold Coin"), Coin<MoveMeToRandomXYZOffsetCashGreen>("Green Coin"),
                Coin<MoveMeToRandomXYZOffsetCashSilver>("Silver Coin", 1f), Coin<MoveMeToRandomXYZOffsetCashMixed>("Mixed Coin"),
                Coin<MoveMeToRandomXYZOffset>("Green Bill"),
            }.Select(c => c.transform).ToArray();
            cash.delayUntilSpawnerBecomesActiveInSeconds = 2f;
            cash.spawnFrequencyInSeconds = 20f;
            cash.minSpawn = 8;
            cash.maxSpawn = 12;

            // The magnet glides in from the right and settles below the spawner.
            GameObject magnet = SpriteObject("Magnet", spot + new Vector3(6, -2, 0));
            magnet.AddComponent<SphereCollider>().isTrigger = true;
            magnet.AddComponent<MagnetActions_CS>().newPosition = spot + new Vector3(0, -2, 0);
            GameObject field = Make("Magnet Field", Vector3.zero, magnet.transform);
            field.tag = "Magnet";
            field.layer = IgnoreRaycast;
            field.AddComponent<SphereCollider>().radius = 4f;
            field.GetComponent<SphereCollider>().isTrigger = true;
        }

        /// <summary>Helicopters that cross the view now and then, from the left or the right of the player.</summary>
        static void MakeFlyovers()
        {
            GameObject choppa = Make("Choppa", Vector3.zero);
            choppa.AddComponent<DestroyAfterSomeTimeOut>().DestroyInSeconds = 6f;
            // The airframe flies along its forward axis: -x, or +x when the spawner turns the choppa round.
            GameObject airframe = SpriteObject("Airframe", Vector3.zero, choppa.transform);
            airframe.transform.localRotation = Quaternion.Euler(0, -90, 0);
            airframe.AddComponent<Rigidbody>().drag = 1f;
            airframe.AddComponent<ForceForward>().thrust = 8f;
            GameObject rotor = SpriteObject("Rotor", Vector3.zero, airframe.transform);
            rotor.AddComponent<SpinYRandomized>().maxspinRate = 720f;
            rotor.AddComponent<Animation>();
            var speed = rotor.AddComponent<AnimationSpeed>();
            speed.myAnimationName = "Rotor Spin";
            speed.minMySpeed = 0.8f;
            speed.maxMySpeed = 1.2f;
            rotor.AddComponent<LoopAnimation>();
            Host.Prefab(choppa);

            // One spawner measures from the player's side, the other from fixed sides of the map.
            MonoBehaviour near = Make("Choppa Spawner", Vector3.zero).AddComponent<SpawnChoppasAllRelativeToPlayer>();
            MonoBehaviour far = Make("Choppa Spawner Far", Vector3.zero).AddComponent<SpawnChoppas>();
            foreach (var (spawner, every, side) in new[] { (near, 4f, 15), (far, 7f, 22) })
            {
                Set(spawner, "prefabChoppa", choppa);
                Set(spawner, "delayUntilSpawnerBecomesActiveInSeconds", every - 1f);
                Set(spawner, "spawnFrequencyInSeconds", every);
                Set(spawner, "minSpawnY", -4);
                Set(spawner, "maxSpawnY", 5);
                Set(spawner, "spawnLeftSide", -side);
                Set(spawner, "spawnRightSide", side);
            }
        }

        /// <summary>Things that appear and go: a tip on the HUD, a secret cache behind a hidden switch, a warning light switched off, flares and smoke.</summary>
        static void MakeShowHide(Transform hud, GameObject poof)
        {
            GameObject tip = Label("Tip", new Vector3(0, -200, 0), hud, "Walk onto the power-ups around you").gameObject;
            tip.SetActive(false);
            GameObject timer = Make("Tip Timer", Vector3.zero);
            timer.AddComponent<ActivateAfterXSeconds>().activateThis = tip;
            timer.GetComponent<ActivateAfterXSeconds>().afterXSeconds = 4f;
            timer.AddComponent<DeActivateAfterXSeconds>().deactivateThis = tip;
            timer.GetComponent<DeActivateAfterXSeconds>().afterXSeconds = 12f;

            GameObject cache = SpriteObject("Secret Cache", Ring(165, 15));
            cache.AddComponent<DestroyIfNoChildren>();
            Animator lid = cache.AddComponent<Animator>();
            Timed<PowerUpRapidFire>("Cache Rapid Fire", new Vector3(0, 0.5f, 0), poof, cache.transform);
            Timed<PowerUpRapidFire>("Cache Rapid Fire 2", new Vector3(0, -0.5f, 0), poof, cache.transform);
            cache.SetActive(false);
            GameObject plate = Zone("Secret Switch", Ring(165, 11), 1.5f);
            plate.AddComponent<DisableRendererOnAwake>();
            var open = plate.AddComponent<ActivateOnPlayerCollision>();
            open.activateThis = cache;
            open.playAnimationOnTrigger = true;
            open.animatorToPlayOnTrigger = lid;
            open.animationStateToPlayOnTrigger = "Open";
            open.destroyWhenComplete = true;

            GameObject light = SpriteObject("Warning Light", Ring(285, 14));
            light.AddComponent<Blink>().startBlinking = 0f;
            light.GetComponent<Blink>().blinkThisLong = 1000f;
            Animator siren = light.AddComponent<Animator>();
            var off = Zone("Alarm Switch", Ring(285, 11), 1.5f).AddComponent<DeActivateOnPlayerCollision>();
            off.activateThis = light;
            off.playAnimationOnTrigger = true;
            off.animatorToPlayOnTrigger = siren;
            off.animationStateToPlayOnTrigger = "Off";

            GameObject smoke = SpriteObject("Drop Zone Smoke", new Vector3(0, -1.5f, 0));
            var hide = Make("Smoke Timer", Vector3.zero).AddComponent<HideAfterSomeTimeOut>();
            hide.ObjectToHide = smoke;
            hide.HideInSeconds = 5f;
            GameObject flare = SpriteObject("Flare", new Vector3(1.5f, -1.5f, 0));
            var flareTimer = Make("Flare Timer", Vector3.zero).AddComponent<DestroyObjectAfterSomeRandomTimeOut>();
            flareTimer.destroyThis = flare;
            flareTimer.DestroyInSecondsRangeLow = 3f;
            flareTimer.DestroyInSecondsRangeHigh = 4f;
        }

        /// <summary>A garden of things that spin, orbit, scale and place themselves at random; and lights that follow the player.</summary>
        static void MakeGarden(Vector3 at)
        {
            Transform garden = Make("Garden", at).transform;
            GameObject Prop(string name, Vector3 offset, Transform parent = null) { return SpriteObject(name, offset, parent ?? garden); }
            Prop("Windmill", new Vector3(-3, 3, 0)).AddComponent<SpinZ>().m_spinRate = 90f;
            var fan = Prop("Fan", new Vector3(-1, 3, 0)).AddComponent<SpinZRandomized>();
            fan.minspinRate = 30f; fan.maxspinRate = 60f;
            var vane = Prop("Weathervane", new Vector3(1, 3, 0)).AddComponent<SpinYRandomized>();
            vane.minspinRate = 30f; vane.maxspinRate = 60f;
            var crate = Prop("Crate", new Vector3(3, 3, 0)).AddComponent<StartZRandomized>();
            crate.minZ = 10f; crate.maxZ = 20f; crate.mysteryMultiplier = 60f;
            var barrel = Prop("Barrel", new Vector3(-3, 1, 0)).AddComponent<StartZRandomizedNotLocal>();
            barrel.minZ = 10f; barrel.maxZ = 20f; barrel.mysteryMultiplier = 60f;
            for (int i = 0; i < 3; i++)
            {
                GameObject rubble = Prop("Rubble " + (i + 1), new Vector3(-1 + i, 1, 0));
                rubble.AddComponent<RandomizeZ>();
                rubble.AddComponent<DestroyOnChance>().DestroyChance = 2;
            }
            Prop("Firefly", new Vector3(-3, -1, 0)).AddComponent<RotateOrbitXZ>().radius = 0.5f;
            var drone = Prop("Drone", new Vector3(-1, -1, 0)).AddComponent<RotateRandomOrbitX>();
            drone.minRadius = 0.5f; drone.maxRadius = 1f;
            var bee = Prop("Bee", new Vector3(1, -1, 0)).AddComponent<RotateRandomOrbitXYfixedZ>();
            bee.minRadius = 0.5f; bee.maxRadius = 1f; bee.YminRadius = 0.1f; bee.YmaxRadius = 0.2f; bee.fixedZ = 0f;
            var bird = Prop("Bird", new Vector3(3, -1, 0)).AddComponent<RotateRandomOrbitXZandY>();
            bird.minRadius = 0.5f; bird.maxRadius = 1f; bird.YminRadius = 0.1f; bird.YmaxRadius = 0.2f;
            var buoy = Prop("Buoy", new Vector3(-3, -3, 0)).AddComponent<RotateRandomOrbitY>();
            buoy.minRadius = 0.2f; buoy.maxRadius = 0.4f;
            var pendulum = Prop("Pendulum", new Vector3(-1, -3, 0)).AddComponent<RotateRandomOrbitZ>();
            pendulum.minRadius = 0.2f; pendulum.maxRadius = 0.4f;
            Prop("Bush", new Vector3(1, -3, 0)).AddComponent<RandomScale>();
            Prop("Lamp", new Vector3(3, -3, 1)).AddComponent<ScaleByZPosition>();
            var stone = Prop("Stone", new Vector3(0, -5, 0)).AddComponent<MoveMeToRandomXYZOffsetNoParent>();
            stone.minX = stone.minY = stone.minZ = stone.maxZ = 0f;
            stone.maxX = stone.maxY = 1f;

            Transform clouds = Make("Clouds", new Vector3(0, 5, 0), garden).transform;
            Prop("Cloud 1", Vector3.zero, clouds).AddComponent<RandomizeMyZLocation>().maxZ = 3f;
            GameObject cloud = Prop("Cloud 2", Vector3.zero, clouds);
            cloud.AddComponent<RandomizeMyZLocationOnUpdate>().maxZ = 3f;
            cloud.AddComponent<ScaleByZPosition>();

            Transform bed = Make("Flower Bed", Vector3.zero, Make("Flowers", new Vector3(5, 0, 0), garden).transform).transform;
            for (int i = 0; i < 3; i++)
            {
                var flower = Prop("Flower " + (i + 1), Vector3.zero, bed).AddComponent<MoveMeToRandomRadiusOfParent>();
                flower.minRadius = 0.5f; flower.maxRadius = 1.5f;
            }
            var pebble = Prop("Pebble", Vector3.zero, bed).AddComponent<MoveMeToRandomXYZLocation>();
            pebble.UseLocalSpace = true;
            pebble.minX = pebble.minY = pebble.minZ = pebble.maxZ = 0f;
            pebble.maxX = pebble.maxY = 1f;
            var leaf = Prop("Leaf", Vector3.zero, bed).AddComponent<MoveMeToRandomXYZOffsetOfParent>();
            leaf.minX = leaf.minY = leaf.minZ = leaf.maxZ = 0f;
            leaf.maxX = leaf.maxY = 1f;

            var crateOnChance = Prop("Bonus Crate", new Vector3(5, 3, 0));
            Make("Bonus Crate Chance", Vector3.zero, garden).AddComponent<HideOnChance>().ObjectToHide = crateOnChance;

            // Lights that go with the player: an aura that flashes while invincible, a light, and a flashlight that turns with it.
            GameObject aura = SpriteObject("Player Aura", Vector3.zero);
            aura.AddComponent<FollowPlayer>();
            aura.AddComponent<PowerUpInvincibilityColorFader>();
            SpriteObject("Player Light", Vector3.zero).AddComponent<MoveMeToPlayer>();
            GameObject flashlight = SpriteObject("Player Flashlight", Vector3.zero);
            flashlight.AddComponent<MoveMeToPlayerAndRotate>();
            var freeze = flashlight.AddComponent<ForceFreezeRotation>();
            freeze.freezeX = freeze.freezeY = true;
        }

        /// <summary>The on-screen tools: a MotionTester panel driving a motor, the FPS label and the joystick list.</summary>
        static void BuildTools()
        {
            // Faces 45 degrees between +x and +z, so the motor's run shows on screen (x) and passes z 70.
            GameObject body = SpriteObject("Motion Tester", Vector3.zero);
            body.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
            body.AddComponent<Rigidbody>();
            body.AddComponent<SimpleMotor>();
            body.AddComponent<MotionTester>();
            Make("FPS Display", Vector3.zero).AddComponent<FPSDisplay>();
            Make("Joystick Names", Vector3.zero).AddComponent<GetJoystickNames>();
            Make("Show Mouse Cursor", Vector3.zero).AddComponent<ShowMouseCursor>();
        }
    }
}
