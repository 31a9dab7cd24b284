// The mission levels: the level base every mission is built on (MakeLevel: camera, the "Projectiles"
// pool with every weapon's projectiles, LevelControl, the HUD with its pause menu, the player spawn
// with one player prefab a character of the roster), "Mission-001": waves of enemies and a sandbag, and
// "Mission-002": an exit to walk into, guards and their elite. The play plane is x/y; the camera looks
// along +z from z -10.
using System.Linq;
using PathologicalGames;
using Rotorz.FreeScripts;
using Rotorz.PixelCameraKit;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The weapon Mission-001 starts with (SpawnPlayerOnStartLevel.WeaponType).</summary>
        public const WeaponType MissionWeapon = WeaponType.Gun;

        // Layers: everything on Default, but projectiles that carry a collider are on "Ignore Raycast"
        // so that the rays of bullets and of the enemies' sight pass them, and the player is on its own
        // layer, which the enemies' wall checks (Default) pass and the sidekicks' bullets leave out.
        const int IgnoreRaycast = 2, PlayerLayer = 10;
        static readonly int ShotMask = ~((1 << IgnoreRaycast) | (1 << 8));

        /// <summary>The projectiles and effects of the level being built, registered in its "Projectiles" pool.</summary>
        static Arsenal arsenal;

        class Arsenal
        {
            public Bullet[] player = new Bullet[10];
            public Bullet enemyBullet;
            public GameObject blood, brass, xpNumber, explosion, spawnEffect;
        }

        static void BuildMission()
        {
            LevelControl level = MakeLevel(1, LevelControl.WinConditions.DefeatAllWaves, "Defeat all the waves!");
            GameObject grunt = MakeEnemyPrefab("Grunt");
            Set(level, "waves", new[]
            {
                new Wave { text = "Here they come!", prefabEnemy1 = grunt, numEnemy1 = 2 },
                new Wave { text = "More of them!", prefabEnemy1 = grunt, numEnemy1 = 3 },
            });
            Object.FindObjectOfType<SpawnPlayerOnStartLevel>().WeaponType = MissionWeapon;

            var remaining = Make("LevelControlEnemiesRemaining", Vector3.zero).AddComponent<LevelControlEnemiesRemaining>();
            remaining.TotalNumberOfEnemiesToKill = 5;
            remaining.enemiesRemainingTextUI = Label("Enemies Remaining", new Vector3(300, 250, 0), GameObject.Find("HUD").transform);

            MakeSandbag("Sandbag", new Vector3(3, 4, 0));
        }

        /// <summary>"Mission-002": a touch-to-win level; the exit is left of the start, guards to the right.</summary>
        public const string ExitMission = "Mission-002";

        static void BuildExitMission()
        {
            MakeLevel(2, LevelControl.WinConditions.TouchGameObject, "Reach the exit!");
            GameObject guard = MakeEnemyPrefab("Guard");
            for (int i = 0; i < 3; i++) Object.Instantiate(guard, new Vector3(9, 3 * i - 3, 0), Quaternion.identity);

            MakeExit(new Vector3(-6, 0, 0), 2f);

            // Once the guards are down the gate opens and their elite comes for the player. The gate is
            // switched on a frame in, after DestroyMenuMusic has taken the menu music (or found nothing).
            GameObject gate = SpriteObject("Gate", new Vector3(9, 6, 0));
            gate.tag = "DestroyThis";
            gate.SetActive(false);
            Make("Gate Switch", Vector3.zero).AddComponent<ActivateAfterXSeconds>().activateThis = gate;
            var count = Make("CountEnemiesOnSceneSpawnDestroy", new Vector3(9, 0, 0)).AddComponent<CountEnemiesOnSceneSpawnDestroy>();
            count.wantToCountEnemiesOnScene = true;
            count.timeToWaitBeforeCountingBegins = 3f;
            Set(count, "touchToLoadLevelPrefab", Host.Prefab(SpriteObject("Way Out", Vector3.zero)));
            Set(count, "eliteEnemyPrefab", MakeEnemyPrefab("Elite", 6));
        }

        /// <summary>An exit (a cube of that size) that wins a touch-to-win level when the player walks into it.</summary>
        static GameObject MakeExit(Vector3 position, float size)
        {
            GameObject exit = SpriteObject("Exit", position);
            exit.AddComponent<BoxCollider>().size = Vector3.one * size;
            Set(Set(exit.AddComponent<LevelControlPlaceScriptOnTouchToWinObject>(), "playerTouchesObjectToWin", true), "specificSidekickGameObjectName", "");
            return exit;
        }

        /// <summary>
        /// Everything every mission level needs; returns the LevelControl (on the object "LevelControl")
        /// for the caller to set waves and win-condition fields; the objective shows at the start. The enemies
        /// of the waves appear at the object "Enemy Spawn Point" (8, 0); the player spawns at (0, 0).
        /// </summary>
        public static LevelControl MakeLevel(int levelNumber, LevelControl.WinConditions winCondition, string objective)
        {
            MakeEventSystem();
            Camera camera = MakeMainCamera();
            arsenal = MakeArsenal(SpawnPool.Create("Projectiles"));
            Make("SteamManager", Vector3.zero).AddComponent<SteamManager>();

            var levelObject = Make("LevelControl", Vector3.zero);
            var level = levelObject.AddComponent<LevelControl>();
            levelObject.AddComponent<SteamStatsAndAchievements>().checkForAchievements = true;
            level.thisLevelNumberIs = levelNumber;
            level.winConditionType = winCondition;
            level.missionPackType = LevelControl.LevelIsInMissionPack.MissionPack1;
            level.dragMainCameraHere = camera.GetComponent<AudioSource>();
            level.normalMusic = Clip("mission music");
            level.successMusic = Clip("success music");
            level.failureMusic = Clip("failure music");
            level.timeToWaitBeforeCountingBegins = 5f;
            level.showStartTextForNoneWaveLevel = true;
            level.startTextForNoneWaveLevel = objective;
            Set(level, "waves", new Wave[0]);
            Set(level, "keyNumsToCollectList", new int[0]);
            Set(level, "killSpecificEnemyGameObject", "");
            Set(level, "spawnPoint", Make("Enemy Spawn Point", new Vector3(8, 0, 0)).transform);
            Set(level, "spawnEffect", arsenal.spawnEffect);
            Set(level, "msgSFX", levelObject.AddComponent<AudioSource>());

            HUD hud = MakeHud(level);
            Set(level, "hud", hud);

            var keys = Make("KeyInventory", Vector3.zero, hud.transform).AddComponent<KeyInventory>();
            Transform keyPanel = Make("Key Panel", new Vector3(-600, 200, 0), hud.transform).transform;
            Set(keys, "keyList", Enumerable.Range(1, 5).Select(k => Picture("Key " + k, Vector3.zero, keyPanel, Blank("key " + k)).gameObject).ToArray());
            Make("ResetTheThings", Vector3.zero).AddComponent<ResetTheThings>();
            Make("DestroyMenuMusic", Vector3.zero).AddComponent<DestroyMenuMusic>();

            PlayerData data = MakePlayerData();
            var spawn = Make("Player Spawn Point", Vector3.zero);
            spawn.AddComponent<SpriteRenderer>().sprite = Blank("player spawn point");
            var spawner = spawn.AddComponent<SpawnPlayerOnStartLevel>();
            spawner.playerNames = data.playerList.Select(p => p.playerNames).ToArray();
            spawner.playerPrefabs = spawner.playerNames.Select(n => MakePlayerPrefab(n).transform).ToArray();
            hud.playerPortraitSprites = data.playerList.Select(p => p.playerPortraitSprites).ToArray();
            hud.playerRankSprites = data.playerRankSprites;
            return level;
        }

        static AudioClip Clip(string name) { return new AudioClip { name = name }; }

        static Camera MakeMainCamera()
        {
            var go = Make("Main Camera", new Vector3(0, 0, -10));
            go.tag = "MainCamera";
            var camera = go.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 6f;
            go.AddComponent<PixelCamera>();
            go.AddComponent<AudioSource>();
            go.AddComponent<CameraMovement>();
            var controller = go.AddComponent<CameraController>();
            Set(controller, "cam", camera);
            Set(controller, "followPlayer", true);
            return camera;
        }

        /// <summary>A blank sprite object in the scene being built (Host.Prefab makes it an asset).</summary>
        static GameObject SpriteObject(string name, Vector3 position, Transform parent = null)
        {
            var go = Make(name, position, parent);
            go.AddComponent<SpriteRenderer>().sprite = Blank(name);
            return go;
        }

        static T Pooled<T>(SpawnPool pool, T prefab) where T : Component
        {
            pool.AddPrefab(Host.Prefab(prefab.gameObject).transform);
            return prefab;
        }

        /// <summary>Goes back to the pool (or away) some seconds after it appears.</summary>
        static GameObject Lifetime(GameObject go, float seconds, bool pooled)
        {
            if (pooled) go.AddComponent<DespawnAfterSomeTimeOut>().DespawnInSeconds = seconds;
            else go.AddComponent<DestroyAfterSomeTimeOut>().DestroyInSeconds = seconds;
            return go;
        }

        static GameObject Effect(string name, float seconds, bool pooled)
        {
            return Host.Prefab(Lifetime(SpriteObject(name, Vector3.zero), seconds, pooled));
        }

        /// <summary>A projectile that moves along its up axis and damages what its ray meets.</summary>
        static Bullet MakeBullet(string name, Bullet.BulletType type, Bullet.WhoShootsThisBullet owner, float speed, int damage, bool pooled, float lifetime)
        {
            var bullet = Shot<Bullet>(name, speed, damage);
            bullet.bulletType = type;
            bullet.whoShootsThisBullet = owner;
            Set(bullet, "minSpeed", speed);
            Set(bullet, "maxSpeed", speed);
            Set(bullet, "isBulletPooled", pooled);
            Lifetime(bullet.gameObject, lifetime, pooled);
            return bullet;
        }

        /// <summary>A shot of some kind (Bullet, BulletFlame, BulletUsedForTouchDamage): its speed, its damage and the mask its ray hits.</summary>
        static T Shot<T>(string name, float speed, int damage) where T : MonoBehaviour
        {
            var shot = SpriteObject(name, Vector3.zero).AddComponent<T>();
            Set(shot, "speed", speed);
            Set(shot, "damageInflicted", damage);
            Set(shot, "layerMask", (LayerMask)ShotMask);
            return shot;
        }

        /// <summary>A collider ahead of the projectile, on "Ignore Raycast".</summary>
        static SphereCollider Reach(Component projectile, float ahead, float radius, bool trigger)
        {
            projectile.gameObject.layer = IgnoreRaycast;
            var collider = projectile.gameObject.AddComponent<SphereCollider>();
            collider.center = new Vector3(0, ahead, 0);
            collider.radius = radius;
            collider.isTrigger = trigger;
            return collider;
        }

        static Arsenal MakeArsenal(SpawnPool pool)
        {
            var a = new Arsenal();
            const Bullet.WhoShootsThisBullet player = Bullet.WhoShootsThisBullet.Player;
            a.blood = Effect("Blood", 0.5f, true);
            a.explosion = Effect("Explosion", 1f, false);
            a.spawnEffect = Effect("Spawn Effect", 2f, false);
            pool.AddPrefab(a.blood.transform);

            a.brass = SpriteObject("Brass", Vector3.zero);
            a.brass.layer = 8;
            a.brass.AddComponent<Rigidbody>().drag = 5f;
            pool.AddPrefab(Host.Prefab(Lifetime(a.brass, 1f, true)).transform);

            var xp = Make("XP Number", Vector3.zero).AddComponent<XpNumber>();
            xp.xpText = xp.gameObject.AddComponent<TextMesh>();
            a.xpNumber = Pooled(pool, xp).gameObject;

            // Shrapnel: pooled pieces for FireShrapnel, plain ones for FireShrapnelDelay.
            Bullet shrapnel = Pooled(pool, MakeBullet("Shrapnel", Bullet.BulletType.Explosion, Bullet.WhoShootsThisBullet.DoesntGetShot, 15f, 1, true, 0.4f));
            Bullet piece = MakeBullet("Shrapnel Piece", Bullet.BulletType.Explosion, Bullet.WhoShootsThisBullet.DoesntGetShot, 15f, 1, false, 0.4f);
            Host.Prefab(piece.gameObject);

            a.player[(int)WeaponType.Gun] = Pooled(pool, MakeBullet("Gun Bullet", Bullet.BulletType.Bullet, player, 20f, 1, true, 1.5f));
            a.player[(int)WeaponType.MachineGun] = Pooled(pool, MakeBullet("Machine Gun Bullet", Bullet.BulletType.Bullet, player, 25f, 1, true, 1.5f));
            a.player[(int)WeaponType.Shotgun] = Pooled(pool, MakeBullet("Shotgun Pellet", Bullet.BulletType.Bullet, player, 18f, 1, true, 0.5f));
            a.player[(int)WeaponType.SuperShotgun] = Pooled(pool, MakeBullet("Super Shotgun Pellet", Bullet.BulletType.Bullet, player, 18f, 2, true, 0.5f));

            // A rocket's blast: after a moment it sets off an explosion and a ring of shrapnel, and goes.
            GameObject blast = SpriteObject("Rocket Blast", Vector3.zero);
            var timer = blast.AddComponent<ShrapnelExplodeAfterSomeTime>();
            timer.minDelayUntilSpawnerBecomesActive = timer.maxDelayUntilSpawnerBecomesActive = 0.05f;
            timer.minSpawnFrequency = timer.maxSpawnFrequency = 10f;
            var fire = Burst<FireShrapnel>("Shrapnel Ring", 8, shrapnel, a.explosion);
            fire.isBulletPrefabsPooled = true;
            timer.myPrefabs1 = a.explosion.transform;
            timer.myPrefabs2 = fire.transform;
            Bullet rocket = MakeBullet("Rocket", Bullet.BulletType.Rocket, player, 12f, 3, true, 2f);
            Set(rocket, "hitWallFxPrefab", Host.Prefab(blast));
            a.player[(int)WeaponType.RocketLauncher] = Pooled(pool, rocket);

            a.player[(int)WeaponType.Flamethrower] = Pooled(pool, MakeBullet("Flame", Bullet.BulletType.Flame, player, 8f, 1, true, 0.4f));

            // A grenade flies for a second, then its trigger is the blast; the blast sets off shrapnel.
            Bullet grenade = MakeBullet("Grenade", Bullet.BulletType.Grenade, player, 5f, 3, true, 3f);
            Set(grenade, "isGrenade", true);
            Reach(grenade, 0f, 2f, true);
            Set(grenade, "grenadeExplodeAnimPrefab", Burst<FireShrapnelDelay>("Grenade Blast", 6, piece, a.explosion).gameObject);
            a.player[(int)WeaponType.Grenade] = Pooled(pool, grenade);

            Bullet lightning = MakeBullet("Lightning Bolt", Bullet.BulletType.Bullet, player, 30f, 2, true, 0.5f);
            Set(lightning, "isLightning", true);
            Reach(lightning, 0.5f, 0.15f, false);
            a.player[(int)WeaponType.Lightning] = Pooled(pool, lightning);

            a.player[(int)WeaponType.Knife] = Host.Prefab(MakeBullet("Knife Stab", Bullet.BulletType.Knife, player, 15f, 2, false, 0.1f).gameObject).GetComponent<Bullet>();

            // The chainsaw cuts what touches its blade (MeleeAttack); the cut itself does not move.
            Bullet chainsaw = MakeBullet("Chainsaw Cut", Bullet.BulletType.Knife, player, 0f, 0, false, 0.2f);
            Reach(chainsaw, 0.6f, 0.4f, false);
            Set(chainsaw.gameObject.AddComponent<MeleeAttack>(), "damageInflicted", 1);
            a.player[(int)WeaponType.Chainsaw] = Host.Prefab(chainsaw.gameObject).GetComponent<Bullet>();

            a.enemyBullet = MakeBullet("Enemy Bullet", Bullet.BulletType.Bullet, Bullet.WhoShootsThisBullet.Enemy, 10f, 1, false, 3f);
            Host.Prefab(a.enemyBullet.gameObject);
            return a;
        }

        /// <summary>A prefab that sets off an explosion and a ring of so many shrapnel pieces (FireShrapnel or FireShrapnelDelay).</summary>
        static T Burst<T>(string name, int pieces, Bullet piece, GameObject explosion) where T : MonoBehaviour
        {
            GameObject go = Make(name, Vector3.zero);
            var burst = go.AddComponent<T>();
            Set(burst, "muzzle", Make("Muzzle", Vector3.zero, go.transform).transform);
            Set(burst, "speakSFX", new AudioClip[0]);
            Set(burst, "multiShotRadius", 360f);
            Set(burst, "minBulletsToShoot", pieces);
            Set(burst, "maxBulletsToShoot", pieces + 1);
            Set(burst, "bulletPrefab", piece);
            Set(burst, "explodePrefab", explosion);
            Host.Prefab(go);
            return burst;
        }

        static HUD MakeHud(LevelControl level)
        {
            Canvas canvas = MakeCanvas("HUD");
            Transform ui = canvas.transform;
            var hud = canvas.gameObject.AddComponent<HUD>();
            Sprite good = Blank("heart full"), bad = Blank("heart empty");
            Set(hud, "heartIcons", Enumerable.Range(1, 12).Select(i =>
            {
                var heart = Make("Heart " + i, new Vector3(-600 + 30 * i, 330, 0), ui).AddComponent<SpriteRenderer>();
                heart.sprite = bad;
                return heart;
            }).ToArray());
            Set(hud, "goodHeart", good);
            Set(hud, "badHeart", bad);
            hud.waveTextMeshesUI = new[] { Label("Wave Text", new Vector3(0, 100, 0), ui) };
            hud.enemiesKillTextUI = Label("Kills", new Vector3(300, 330, 0), ui);
            hud.sidekicksRescuedTextUI = Label("Rescues", new Vector3(300, 300, 0), ui);
            hud.difficultyTextUI = Label("Difficulty", new Vector3(0, 330, 0), ui);
            hud.playerPortraitGameObject = Picture("Portrait", new Vector3(-600, 280, 0), ui);
            hud.playerNameTextUI = Label("Player Name", new Vector3(-540, 280, 0), ui);
            hud.playerRankGameObject = Picture("Rank", new Vector3(-480, 280, 0), ui);
            hud.levelObjectiveTextUI = Label("Objective", new Vector3(0, 300, 0), ui);
            hud.levelObjective = "";

            var complete = Make("Level Complete", Vector3.zero, ui);
            Set(level, "levelCompleteAnimation", complete.AddComponent<Animator>());
            Set(level, "levelCompleteSfx", complete.AddComponent<AudioSource>());
            level.gameOverTextUI = Label("Game Over Text", new Vector3(0, -50, 0), ui);
            Set(level, "gameOverAnimation", level.gameOverTextUI.gameObject.AddComponent<Animator>());
            Set(level, "gameOverSfx", level.gameOverTextUI.gameObject.AddComponent<AudioSource>());

            // The pause button, and the pause menu whose Home and Resume buttons show while paused.
            var menu = Make("Pause Menu", Vector3.zero, ui);
            var menuAnimator = menu.AddComponent<Animator>();
            var home = MakeButton("Home", new Vector3(0, 40, 0), menu.transform).gameObject;
            var resume = MakeButton("Resume", new Vector3(0, -40, 0), menu.transform).gameObject;
            var pauseButton = MakeButton("Pause", new Vector3(600, 330, 0), ui).gameObject;
            var pause = pauseButton.AddComponent<ButtonInGamePause>();
            Set(pause, "PauseMenu", menu);
            Set(pause, "PauseMenuHomeButton", home);
            Set(pause, "PauseMenuResumeButton", resume);
            Set(pause, "PauseMenuAnimator", menuAnimator);
            home.AddComponent<ButtonGoToMissionPack>().defaultSceneName = Hub;
            var unpause = resume.AddComponent<ButtonUnPauseGame>();
            Set(unpause, "PauseButton", pauseButton);
            Set(unpause, "PauseMenuHomeButton", home);
            Set(unpause, "PauseMenuResumeButton", resume);
            Set(unpause, "PauseMenuAnimator", menuAnimator);
            home.SetActive(false);
            resume.SetActive(false);
            Set(hud, "menuButtonGameObject", pauseButton);

            // The mission summary's Continue, shown with Resume while paused: straight to the level-complete screen.
            var summary = Make("Mission Summary", new Vector3(0, -80, 0), resume.transform);
            level.missionSummaryAnimation = summary.AddComponent<Animator>();
            MakeButton("Continue", Vector3.zero, summary.transform).gameObject.AddComponent<ButtonMissionSummaryContinue>();
            return hud;
        }

        /// <summary>A body that moves and collides in the play plane: tagged, a Rigidbody and a round collider, an Animator, a body sprite and its Shadow.</summary>
        public static GameObject MakeBody(string name, string tag, Vector3 position)
        {
            GameObject go = Make(name, position);
            go.tag = tag;
            go.AddComponent<Rigidbody>().useGravity = false;
            go.AddComponent<SphereCollider>().radius = 0.5f;
            go.AddComponent<Animator>();
            SpriteObject(name + " Body", Vector3.zero, go.transform);
            SpriteObject(name + " Shadow", new Vector3(0.1f, -0.1f, 0), go.transform).AddComponent<Shadow>();
            return go;
        }

        /// <summary>A character of the roster: the Player with its motor, body, aim line, reticule, spawn points and the ten weapons.</summary>
        public static GameObject MakePlayerPrefab(string name)
        {
            GameObject go = MakeBody(name, "Player", Vector3.zero);
            go.layer = PlayerLayer;
            go.AddComponent<SimpleMotor>();
            Transform t = go.transform;

            var player = go.AddComponent<Player>();
            Set(player, "startingHP", 8);
            player.SkillHpPerSkillPoint = 1;
            player.SkillArmorPerSkillPoint = 0.25f;
            player.SkillFireRatePerSkillPoint = 0.02f;
            player.SkillDamagePerSkillPoint = 0.5f;
            player.SkillValorPerSkillPoint = 0.1f;
            player.grenadeArc = 10f;
            Set(player, "lineRenderer", Make("Aim Line", Vector3.zero, t).AddComponent<LineRenderer>());
            Set(player, "muzzleSmoke", Make("Muzzle Smoke", new Vector3(0, 0.3f, 0), t).AddComponent<ParticleSystem>());
            Set(player, "bulletSpawnPoint", SpawnPoint("Bullet Spawn Point", 0f, t));
            Set(player, "bulletSpawnPointLeft", SpawnPoint("Bullet Spawn Point Left", 20f, t));
            Set(player, "bulletSpawnPointLeftCenter", SpawnPoint("Bullet Spawn Point Left Center", 10f, t));
            Set(player, "bulletSpawnPointRightCenter", SpawnPoint("Bullet Spawn Point Right Center", -10f, t));
            Set(player, "bulletSpawnPointRight", SpawnPoint("Bullet Spawn Point Right", -20f, t));
            Set(player, "bloodSpawnPoint", Make("Blood Spawn Point", Vector3.zero, t).transform);
            Set(player, "brassSpawnPoint", Make("Brass Spawn Point", new Vector3(0.2f, 0, 0), t).transform);
            Set(player, "isBloodPrefabPooled", true);
            Set(player, "bloodPrefab", arsenal.blood);
            Set(player, "deathPrefab", arsenal.explosion);
            Set(player, "brassBit", arsenal.brass);
            Set(player, "hurtSFX", new[] { Clip("hurt") });
            Set(player, "hurtSource", go.AddComponent<AudioSource>());
            Set(player, "reticule", SpriteObject("Reticule", new Vector3(0, 4, 0), t).transform);

            string[] fields = { "bulletPrefab", "machineGunBulletPrefab", "shotgunBulletPrefab", "superShotgunBulletPrefab", "rocketLauncherBulletPrefab",
                "flamethrowerBulletPrefab", "grenadeBulletPrefab", "lightningBulletPrefab", "knifeBulletPrefab", "chainsawBulletPrefab" };
            string[] sounds = { "gunFireSFX", "machineGunFireSFX", "shotgunFireSFX", "superShotgunFireSFX", "rocketLauncherFireSFX",
                "flamethrowerFireSFX", "grenadeFireSFX", "lightningFireSFX", "knifeFireSFX", "chainsawFireSFX" };
            var weapons = go.AddComponent<HideShowPlayerWeapons>();
            for (int w = 0; w < 10; w++)
            {
                Set(player, fields[w], arsenal.player[w]);
                var sound = go.AddComponent<AudioSource>();
                sound.clip = Clip(((WeaponType)w) + " shot");
                Set(player, sounds[w], sound);
                string weapon = ((WeaponType)w).ToString();
                Set(weapons, "weapon" + weapon, SpriteObject(name + " " + weapon, new Vector3(0, 0.3f, 0), t));
            }
            return Host.Prefab(go);
        }

        /// <summary>A muzzle just ahead of the player's centre (inside its collider, so its rays never hit it), turned by some degrees.</summary>
        static Transform SpawnPoint(string name, float degrees, Transform parent)
        {
            Transform point = Make(name, Quaternion.Euler(0, 0, degrees) * new Vector3(0, 0.3f, 0), parent).transform;
            point.localRotation = Quaternion.Euler(0, 0, degrees);
            return point;
        }

        /// <summary>
        /// A simple enemy (tag "Enemy", GenericEnemy) for the waves: it walks at the player, hurts it on
        /// touch and, if it shoots, fires single bullets at it; each death counts as a kill. Call after MakeLevel.
        /// </summary>
        public static GameObject MakeEnemyPrefab(string name, int hp = 2, bool shoots = true)
        {
            GameObject go = MakeBody(name, "Enemy", Vector3.zero);
            go.AddComponent<SimpleMotor>();
            var enemy = go.AddComponent<GenericEnemy>();
            Set(enemy, "startingHP", hp);
            Set(enemy, "isBloodPrefabPooled", true);
            Set(enemy, "bloodPrefab", arsenal.blood);
            Set(enemy, "deathPrefab", arsenal.explosion);
            Set(enemy, "isEnemyAggressive", true);
            Set(enemy, "addToKillTotalOnDeath", true);
            Set(enemy, "XpPlayerEasy", 10);
            Set(enemy, "XpPlayerMedium", 15);
            Set(enemy, "XpPlayerHard", 20);
            Set(enemy, "XpPlayerImpossible", 25);
            Set(enemy, "XpSidekickEasy", 5);
            Set(enemy, "XpSidekickMedium", 5);
            Set(enemy, "XpSidekickHard", 10);
            Set(enemy, "XpSidekickImpossible", 10);
            Set(enemy, "ShowXpNumberPrefabOnDeath", true);
            Set(enemy, "xpNumberPrefab", arsenal.xpNumber);
            Set(enemy, "moveSpeed", 2f);
            Set(enemy, "minMoveSpeed", 2f);
            Set(enemy, "maxMoveSpeed", 2f);
            Set(enemy, "shoots", shoots);
            Set(enemy, "muzzle", Make("Muzzle", Vector3.zero, go.transform).transform);
            Set(enemy, "speakSFX", new AudioClip[0]);
            Set(enemy, "bulletPrefab", arsenal.enemyBullet);
            Set(enemy, "delayInSecondsBetweenShots", 2f);
            Set(enemy, "turnRate", 360f);
            return Host.Prefab(go);
        }

        /// <summary>A sandbag (tag "Enemy", so hits on it count): it stops bullets and bodies, and blows apart.</summary>
        static Sandbag MakeSandbag(string name, Vector3 position)
        {
            GameObject go = SpriteObject(name, position);
            go.tag = "Enemy";
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
            var sandbag = go.AddComponent<Sandbag>();
            Set(sandbag, "startingHP", 5);
            Set(sandbag, "isBloodPrefabPooled", true);
            Set(sandbag, "bloodPrefab", arsenal.blood);
            var blast = Make("Sandbag Blast", Vector3.zero).AddComponent<ExplodeAfterSomeTimeOut>();
            blast.DestroyInSeconds = 0.5f;
            Set(blast, "deathPrefab", arsenal.explosion);
            Set(sandbag, "deathPrefab", Host.Prefab(blast.gameObject));
            Set(sandbag, "EarnXpOnDeath", true);
            foreach (string f in new[] { "XpPlayerEasy", "XpPlayerMedium", "XpPlayerHard", "XpPlayerImpossible" }) Set(sandbag, f, 5);
            Set(sandbag, "ShowXpNumberPrefabOnDeath", true);
            Set(sandbag, "xpNumberPrefab", arsenal.xpNumber);
            Set(sandbag, "damageInflictedOnTouch", 0);
            return sandbag;
        }
    }
}
