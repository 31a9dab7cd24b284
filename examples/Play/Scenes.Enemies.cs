// "Mission-Enemies": a rescue level (three sidekicks at the exit win it) with the enemies, sidekicks and
// hostages, props and alarms, and spawners, spread over one walled map with a nav tile map under it.
// The player starts at (0, 0) between two sidekicks (the one named "VIP" must not die); north: two
// hostages, then the exit; east: a grunt with a drop, the alarm sandbag, the hunter and an unarmed
// watchdog behind the wall, the reinforcement spawner and the boss; south-east: a sniper; west: the spawner
// yard; north-west: the starter enemies, each in a cubicle. The GenericEnemy kinds see the player only within
// a few units.
using System.Linq;
using Rotorz.FreeScripts;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        // The nav map: 100 x 40 tiles of one unit, its top-left corner at (-50, 20).
        const int MapRows = 40, MapColumns = 100;
        const float MapLeft = -50f, MapTop = 20f;
        static char[][] navRows;
        // The layers Sidekick puts a free sidekick (11) and a prisoner (18) on; the sidekicks' bullets pass both, and the player.
        const int FreeSidekickLayer = 11, PrisonerLayer = 18;

        static void BuildEnemyMission()
        {
            MakeLevel(3, LevelControl.WinConditions.TouchGameObject, "Bring three hostages to the exit!");
            navRows = Enumerable.Range(0, MapRows).Select(r => new string('.', MapColumns).ToCharArray()).ToArray();
            Wall("Border North", -50, 19, 50, 20, 0);
            Wall("Border South", -50, -20, 50, -19, 0);
            Wall("Border West", -50, -20, -49, 20, 0);
            Wall("Border East", 49, -20, 50, 20, 0);
            GameObject medkit = MakeMedkit();
            MakeHostages(medkit);
            MakeEnemyRange(medkit);
            MakeSpawnerYard();
            MakeCubicles();
            var map = MakeTileMap("Nav Map", new Vector3(MapLeft, MapTop, 0), navRows.Select(r => new string(r)).ToArray());
            map.gameObject.AddComponent<JpsNavGraph>();
            map.gameObject.AddComponent<Pathfinder>();
        }

        /// <summary>A wall: a box collider with a sprite, and solid tiles in the nav map with `margin` units of clearance round it.</summary>
        static GameObject Wall(string name, float x0, float y0, float x1, float y1, float margin = 1f)
        {
            GameObject wall = SpriteObject(name, new Vector3((x0 + x1) / 2, (y0 + y1) / 2, 0));
            wall.AddComponent<BoxCollider>().size = new Vector3(x1 - x0, y1 - y0, 2);
            for (int r = 0; r < MapRows; r++)
                for (int c = 0; c < MapColumns; c++)
                {
                    float x = MapLeft + c + 0.5f, y = MapTop - r - 0.5f;
                    if (x > x0 - margin && x < x1 + margin && y > y0 - margin && y < y1 + margin) navRows[r][c] = '#';
                }
            return wall;
        }

        /// <summary>A health pickup (PowerUpMoreHealth on a trigger) that drops from enemies and the medic.</summary>
        static GameObject MakeMedkit()
        {
            GameObject go = SpriteObject("Medkit", Vector3.zero);
            go.layer = IgnoreRaycast;
            go.AddComponent<SphereCollider>().isTrigger = true;
            go.AddComponent<PowerUpMoreHealth>().HitPointsToAdd = 2;
            return Host.Prefab(go);
        }

        /// <summary>A sidekick: it moves with the left stick and fires at the reticule with the player; a prisoner waits to be touched.</summary>
        static Sidekick MakeSidekick(string name, Vector3 at, bool prisoner, Bullet bullet)
        {
            GameObject go = Make(name, at);
            go.tag = "Sidekick";
            if (!prisoner) go.layer = FreeSidekickLayer;
            go.AddComponent<Rigidbody>().useGravity = false;
            var body = go.AddComponent<CapsuleCollider>();
            body.direction = 2;
            go.AddComponent<Animator>();
            go.AddComponent<SimpleMotor>();
            Transform t = go.transform;
            SpriteObject(name + " Body", Vector3.zero, t);
            var gun = SpriteObject(name + " Gun", new Vector3(0, 0.3f, 0), t);
            var bar = Make(name + " Health Bar", new Vector3(0, 0.8f, 0), t);
            var sidekick = go.AddComponent<Sidekick>();
            sidekick.isPrisoner = prisoner;
            sidekick.weaponType = WeaponType.Gun;
            Set(sidekick, "startingHP", 3);
            Set(sidekick, "moveSpeed", 8f);
            Set(sidekick, "lineRenderer", Make("Aim Line", Vector3.zero, t).AddComponent<LineRenderer>());
            Set(sidekick, "muzzleSmoke", Make("Muzzle Smoke", new Vector3(0, 0.3f, 0), t).AddComponent<ParticleSystem>());
            Set(sidekick, "bulletSpawnPoint", SpawnPoint("Bullet Spawn Point", 0f, t));
            Set(sidekick, "sidekickGunGameObject", gun);
            Set(sidekick, "showHealthMeter", true);
            Set(sidekick, "healthMeterGameObject", SpriteObject(name + " Health", Vector3.zero, bar.transform));
            Set(sidekick, "isBloodPrefabPooled", true);
            Set(sidekick, "bloodPrefab", arsenal.blood);
            Set(sidekick, "deathPrefab", arsenal.explosion);
            Set(sidekick, "hurtSFX", new[] { Clip("sidekick hurt") });
            Set(sidekick, "hurtSource", go.AddComponent<AudioSource>());
            Set(sidekick, "gunFireSFX", go.AddComponent<AudioSource>());
            Set(sidekick, "bulletPrefab", bullet);
            Set(sidekick, "prisonerFreedPrefab", arsenal.spawnEffect);
            Set(sidekick, "prisonerFreedSFX", go.AddComponent<AudioSource>());
            foreach (string level in new[] { "Easy", "Medium", "Hard", "Impossible" })
            {
                Set(sidekick, "XpGainFreeSidekick" + level, 50);
                Set(sidekick, "XpLossDeadSidekick" + level, -25);
            }
            Set(sidekick, "ShowXpNumberPrefab", true);
            Set(sidekick, "xpNumberPrefab", arsenal.xpNumber);
            return sidekick;
        }

        /// <summary>North of the start: the hostages (a medic among them) and the exit that three sidekicks must reach.</summary>
        static void MakeHostages(GameObject medkit)
        {
            Bullet bullet = MakeBullet("Sidekick Bullet", Bullet.BulletType.Bullet, Bullet.WhoShootsThisBullet.Sidekick, 20f, 1, false, 1.5f);
            Set(bullet, "layerMask", (LayerMask)(ShotMask & ~(1 << FreeSidekickLayer | 1 << PrisonerLayer | 1 << PlayerLayer)));
            Host.Prefab(bullet.gameObject);
            MakeSidekick("Sidekick", new Vector3(-2, -1, 0), false, bullet);
            MakeSidekick("VIP", new Vector3(2, -1, 0), false, bullet).gameIsOverIfThisSidekickDies = true;
            MakeSidekick("Prisoner", new Vector3(0, 5, 0), true, bullet);
            var medic = MakeSidekick("Medic", new Vector3(-5, 5, 0), true, bullet).gameObject.AddComponent<SidekickMedic>();
            medic.sidekickGameObject = medic.gameObject;
            Set(medic, "dropItemAfterSomeTime", true);
            Set(medic, "repeatDropingItem", true);
            Set(medic, "numberOfSecondsBetweenDrops", 4f);
            Set(medic, "dropItemAfterSomeTimePrefab", new[] { medkit });
            medic.randomizeSpawnLocation = true;

            GameObject exit = Wall("Exit", -6, 14, 6, 15);
            var touch = exit.AddComponent<LevelControlPlaceScriptOnTouchToWinObject>();
            Set(touch, "rescueSidekicksOnThisLevel", true);
            Set(touch, "minimumSidekicksToRescue", 3);
            Set(touch, "specificSidekickGameObjectName", "");
            Set(touch, "wantCustomGameOverMessage", true);
            Set(touch, "customGameOverMessage", "The hostages are lost!");
            Set(touch, "showMessageIfNotComplete", true);
            var hint = Make("Exit Hint", Vector3.zero).AddComponent<TextMesh>();
            hint.text = "Bring three hostages here!";
            Set(touch, "showMessagePrefab", Host.Prefab(hint.gameObject));
        }

        /// <summary>A GenericEnemy of the level base placed in the scene, seeing the player within `sight` units, with a health bar.</summary>
        static GenericEnemy PlaceEnemy(string name, Vector3 at, int hp, float sight)
        {
            GameObject go = Object.Instantiate(MakeEnemyPrefab(name, hp), at, Quaternion.identity);
            go.name = name;
            var enemy = go.GetComponent<GenericEnemy>();
            Set(enemy, "enemyVisionLimitedToDistanceOfPlayer", true);
            Set(enemy, "maxDisatanceEnemyCanSeePlayer", sight);
            Set(enemy, "showHealthMeter", true);
            Set(enemy, "healthMeterGameObject", SpriteObject(name + " Health", new Vector3(0, 0.8f, 0), go.transform));
            return enemy;
        }

        /// <summary>East and south-east: the GenericEnemy kinds, the alarm sandbag and the spawner waiting on it.</summary>
        static void MakeEnemyRange(GameObject medkit)
        {
            GenericEnemy grunt = PlaceEnemy("Grunt", new Vector3(15, 0, 0), 2, 9f);
            Set(grunt, "dropItemOnDeath", true);
            Set(grunt, "chanceToDropItemOnDeath", 100);
            Set(grunt, "dropItemOnDeathPrefab", medkit);

            GenericEnemy sniper = PlaceEnemy("Sniper", new Vector3(6, -12, 0), 2, 9f);
            Set(sniper, "isEnemyAggressive", false);
            Set(sniper, "isEnemyDefensive", true);

            GenericEnemy boss = PlaceEnemy("Boss", new Vector3(40, -12, 0), 12, 8f);
            Set(boss, "healthBoostPrefab", Effect("Health Boost", 1f, false));
            var heal = boss.gameObject.AddComponent<GiveEnemyHealthOverTime>();
            heal.enemyGameObject = boss.gameObject;
            heal.numberOfSecondsBetweenHealthBoost = 3f;
            heal.amountOfHealthPerBoost = 2;

            // The hunter waits behind the wall; alarmed, it finds its way round it with the Pathfinder.
            Wall("Compound Wall", 12, 8, 34, 9);
            GenericEnemy hunter = PlaceEnemy("Hunter", new Vector3(24, 12, 0), 3, 8f);
            hunter.useJPS = true;
            hunter.navigatingToPlayerSpeed = 5f;
            // Its FixedUpdate steers the motor along the path, so the motor runs after it (Unity's script
            // execution order): moved to the end of the components.
            Object.DestroyImmediate(hunter.GetComponent<SimpleMotor>());
            hunter.gameObject.AddComponent<SimpleMotor>();
            // An unarmed enemy behind the wall too: an alarm that reaches it doubles its speed.
            GenericEnemy watchdog = PlaceEnemy("Watchdog", new Vector3(21, 14, 0), 2, 8f);
            Set(watchdog, "shoots", false);
            Set(watchdog, "enemyHasNoWeapons", true);

            Sandbag sandbag = MakeSandbag("Alarm Sandbag", new Vector3(18, 5, 0));
            Set(sandbag, "soundAlarmWhenHit", true);
            GameObject alarm = SpriteObject("Alarm", Vector3.zero);
            alarm.tag = "Alarm";
            alarm.layer = IgnoreRaycast;
            var reach = alarm.AddComponent<SphereCollider>();
            reach.isTrigger = true;
            reach.radius = 10f;
            Set(sandbag, "soundAlarmPrefab", Host.Prefab(alarm));

            var reinforcements = MakeSpawner<PrefabSpawnerNew>("Reinforcements", new Vector3(30, 2, 0), new Vector3(30, -3, 0));
            reinforcements.startSpawningOnlyIfGameobjectIsAlarmed = true;
            reinforcements.gameobjectThatGetsAlarmed = sandbag.gameObject;
            reinforcements.prefab = MakeEnemyPrefab("Trooper").transform;
            reinforcements.minDelayUntilSpawnerBecomesActiveInSeconds = reinforcements.maxDelayUntilSpawnerBecomesActiveInSeconds = 1f;
            reinforcements.minSpawnFrequencyInSeconds = reinforcements.maxSpawnFrequencyInSeconds = 2f;
            reinforcements.stopSpawningAtLifetimeMax = true;
            reinforcements.lifetimeMaxSpawned = 3;
        }

        /// <summary>A spawner that moves to one of its spawn points (MoveMeToSpawnPoints, each marked on use) before each spawn.</summary>
        static T MakeSpawner<T>(string name, params Vector3[] points) where T : Component
        {
            GameObject go = Make(name, points[0]);
            var mover = go.AddComponent<MoveMeToSpawnPoints>();
            mover.spawnPoints = points.Select((p, i) => Make(name + " Point " + (i + 1), p).transform).ToArray();
            mover.spawnIdentifierPrefab = Effect("Spawn Marker", 1f, false);
            return go.AddComponent<T>();
        }

        static Transform Prop(string name) { return Host.Prefab(SpriteObject(name, Vector3.zero)).transform; }

        /// <summary>West: one of each spawner kind, each with its own prop, two waiting on a sandbag, and a pad that spawns when stepped on.</summary>
        static void MakeSpawnerYard()
        {
            var single = Make("PrefabSpawner", new Vector3(-14, 4, 0)).AddComponent<PrefabSpawner>();
            single.prefab = Prop("Barrel");
            single.delayUntilSpawnerBecomesActiveInSeconds = single.spawnFrequencyInSeconds = 1f;
            single.maximumSpawnCount = 3;

            var crates = MakeSpawner<PrefabSpawnerNew>("PrefabSpawnerNew", new Vector3(-18, 4, 0), new Vector3(-18, 6, 0));
            crates.prefab = Prop("Crate");
            crates.minDelayUntilSpawnerBecomesActiveInSeconds = crates.maxDelayUntilSpawnerBecomesActiveInSeconds = 1f;
            crates.minSpawnFrequencyInSeconds = crates.maxSpawnFrequencyInSeconds = 1f;
            crates.stopSpawningAtLifetimeMax = true;
            crates.lifetimeMaxSpawned = 4;

            var mixed = MakeSpawner<PrefabSpawnerMultiplePrefabs>("PrefabSpawnerMultiplePrefabs", new Vector3(-22, 4, 0), new Vector3(-22, 6, 0));
            mixed.prefabsToSpawn = new[] { Prop("Red Crate"), Prop("Blue Crate") };
            mixed.minDelayUntilSpawnerBecomesActiveInSeconds = mixed.maxDelayUntilSpawnerBecomesActiveInSeconds = 1f;
            mixed.minSpawnFrequencyInSeconds = mixed.maxSpawnFrequencyInSeconds = 1f;
            mixed.stopSpawningAfterTime = true;
            mixed.minLengthOfSpawningInSeconds = mixed.maxLengthOfSpawningInSeconds = 2.5f;

            var capped = Make("SpawnMinMax", new Vector3(-26, 4, 0)).AddComponent<SpawnMinMax>();
            capped.myPrefabs = new[] { Prop("Rock Pile") };
            capped.delayUntilSpawnerBecomesActiveInSeconds = capped.spawnFrequencyInSeconds = 1f;
            capped.minSpawnCount = 2;
            capped.maxSpawnCount = 4;

            // Two more wait for the yard's sandbag to be shot, then spawn for 1 + 2.5 s.
            Sandbag yardAlarm = MakeSandbag("Yard Sandbag", new Vector3(-13, 0, 0));
            Set(yardAlarm, "soundAlarmWhenHit", true);
            Set(yardAlarm, "soundAlarmPrefab", Prop("Siren").gameObject);
            var late = MakeSpawner<PrefabSpawnerNew>("Alarmed PrefabSpawnerNew", new Vector3(-18, -8, 0));
            late.prefab = Prop("Green Crate");
            late.startSpawningOnlyIfGameobjectIsAlarmed = true;
            late.gameobjectThatGetsAlarmed = yardAlarm.gameObject;
            late.minDelayUntilSpawnerBecomesActiveInSeconds = late.maxDelayUntilSpawnerBecomesActiveInSeconds = 1f;
            late.minSpawnFrequencyInSeconds = late.maxSpawnFrequencyInSeconds = 1f;
            late.stopSpawningAfterTime = true;
            late.minLengthOfSpawningInSeconds = late.maxLengthOfSpawningInSeconds = 2.5f;
            var lateMixed = MakeSpawner<PrefabSpawnerMultiplePrefabs>("Alarmed PrefabSpawnerMultiplePrefabs", new Vector3(-22, -8, 0));
            lateMixed.prefabsToSpawn = new[] { Prop("Yellow Crate") };
            lateMixed.startSpawningOnlyIfGameobjectIsAlarmed = true;
            lateMixed.gameobjectThatGetsAlarmed = yardAlarm.gameObject;
            lateMixed.minDelayUntilSpawnerBecomesActiveInSeconds = lateMixed.maxDelayUntilSpawnerBecomesActiveInSeconds = 1f;
            lateMixed.minSpawnFrequencyInSeconds = lateMixed.maxSpawnFrequencyInSeconds = 1f;
            lateMixed.stopSpawningAfterTime = true;
            lateMixed.minLengthOfSpawningInSeconds = lateMixed.maxLengthOfSpawningInSeconds = 2.5f;

            var burst = Make("SpawnFromList", new Vector3(-14, -4, 0)).AddComponent<SpawnFromList>();
            burst.myPrefabs = new[] { Prop("Bottle"), Prop("Can") };
            burst.delayUntilSpawnerBecomesActiveInSeconds = 1f;
            burst.spawnFrequencyInSeconds = 3f;
            burst.minSpawn = 3;
            burst.maxSpawn = 5;
            burst.spawnDelay = 0.1f;
            burst.stopSpawningAtLifetimeMax = true;
            burst.lifetimeMaxSpawned = 6;

            // SpawnAround and SpawnAroundAndRotate are internal classes: added by name, fields set as the inspector does.
            foreach (string kind in new[] { "SpawnAround", "SpawnAroundAndRotate" })
            {
                GameObject hub = Make(kind, new Vector3(kind == "SpawnAround" ? -18 : -22, -4, 0));
                Component ring = hub.AddComponent(typeof(Sidekick).Assembly.GetType(kind));
                Set(ring, "prefab", Prop(kind == "SpawnAround" ? "Post" : "Turret").gameObject);
                Set(ring, "amount", kind == "SpawnAround" ? 6 : 4);
                Set(ring, "offsetAmount", 1.5f);
                if (kind == "SpawnAroundAndRotate") Set(ring, "parent", hub.transform);
            }

            var fuse = Make("InstantiateAfterXSeconds", new Vector3(-26, -4, 0)).AddComponent<InstantiateAfterXSeconds>();
            fuse.afterXSeconds = 2f;
            Set(fuse, "afterDeathPrefab", Prop("Smoke Puff").gameObject);

            GameObject pad = SpriteObject("InstantiateOnCollide", new Vector3(-8, 0, 0));
            pad.layer = IgnoreRaycast;
            pad.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
            pad.AddComponent<InstantiateOnCollide>().myPrefab = Prop("Confetti").gameObject;
        }

        /// <summary>A starter enemy: tag "Enemy", a body, an animator and a sound, its own shot, the level's blast for blood and death.</summary>
        static T Starter<T>(string name, Vector3 at) where T : Component
        {
            GameObject go = Make(name, at);
            go.tag = "Enemy";
            go.AddComponent<Rigidbody>().useGravity = false;
            go.AddComponent<SphereCollider>().radius = 0.5f;
            go.AddComponent<Animator>();
            go.AddComponent<AudioSource>();
            SpriteObject(name + " Body", Vector3.zero, go.transform);
            SpriteObject(name + " Shadow", new Vector3(0.1f, -0.1f, 0), go.transform).AddComponent<Shadow>();
            var enemy = go.AddComponent<T>();
            Bullet shot = MakeBullet(name + " Shot", Bullet.BulletType.Bullet, Bullet.WhoShootsThisBullet.Enemy, 10f, 1, false, 3f);
            Set(enemy, "bulletPrefab", Host.Prefab(shot.gameObject).GetComponent<Bullet>());
            Set(enemy, "bloodPrefab", arsenal.explosion);
            Set(enemy, "deathPrefab", arsenal.explosion);
            return enemy;
        }

        /// <summary>North-west: a row of cubicles open to the south, one starter enemy in each (so they do not shoot
        /// each other), each seen from below its cubicle, on y 8.</summary>
        static void MakeCubicles()
        {
            for (int i = 0; i <= 5; i++) Wall("Cubicle Wall " + (i + 1), -48.5f + 5 * i, 13, -47.5f + 5 * i, 19);
            Vector3[] at = Enumerable.Range(0, 5).Select(i => new Vector3(-45.5f + 5 * i, 16, 0)).ToArray();

            var cube = Starter<CubeMonster>("Cube Monster", at[0]);
            Set(cube, "muzzle", Make("Muzzle", Vector3.zero, cube.transform).transform);
            Set(cube, "mainSprite", cube.transform.Find("Cube Monster Body").GetComponent<SpriteRenderer>());
            Set(cube, "speakSFX", new[] { Clip("cube chatter") });
            Set(Starter<Ghost>("Ghost", at[2]), "isEnemyStationary", true);
            Starter<Rock>("Rock", at[3]);
            Starter<Spider>("Spider", at[4]);

            var probe = Starter<Probe>("Probe", at[1]);
            probe.GetComponent<Rigidbody>().drag = 2f;
            Set(probe, "laserSight", Make("Laser Sight", Vector3.zero, probe.transform).AddComponent<LineRenderer>());
            Set(probe, "eye", SpriteObject("Probe Eye", Vector3.zero, probe.transform).transform);
            Set(probe, "animator", probe.GetComponent<Animator>());
            Set(probe, "clips", new[] { Clip("probe blink") });
            Set(probe, "shootSfx", Clip("probe shot"));
        }
    }
}
