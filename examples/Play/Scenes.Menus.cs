// The menu scenes: the hub (build index 1) with the character screen and the stats screen as panels
// of it, opened by its "Characters" and "Stats" buttons and closed by their own buttons, as Unity's
// onClick wired to GameObject.SetActive in the inspector does; "Character" and "Stats" are the hub
// with that panel already open; a button a mission loads it. "LevelComplete-001" shows the level's stats and the rank promotion.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// RankNames and XPLevels both hold eight entries, so any index into one is valid in the
        /// other. MakePlayerData copies both onto the PlayerData, and the rank tree builds one row
        /// per RankNames entry. Adding a rank means extending both arrays together.
        /// </summary>
        public static readonly string[] RankNames = { "Private", "Corporal", "Sergeant", "Lieutenant", "Captain", "Major", "Colonel", "General" };
        /// <summary>
        /// Ascending values, one per rank name at the same index: index 2, "Sergeant", sits beside
        /// 250.
        /// </summary>
        public static readonly int[] XPLevels = { 0, 100, 250, 500, 1000, 2000, 4000, 8000 };
        /// <summary>
        /// Order matters here: entry k becomes skill row k+1, SkillType k, and add button k.
        /// MakeCharacterPanel reads addButtons[0] to [4], so fewer than five names throws there.
        /// Names past the fifth get rows, but their add buttons never reach the PlayerScreen.
        /// </summary>
        static readonly string[] SkillNames = { "HP", "Armor", "Fire Rate", "Damage", "Valor" };

        /// <summary>The "PlayerData" object every menu scene and level reads: the roster, the ranks and their XP.</summary>
        public static PlayerData MakePlayerData()
        {
            // Each call creates a new scene object, so each scene builder calls this once to get
            // its own PlayerData.
            var data = Make("PlayerData", Vector3.zero).AddComponent<PlayerData>();
            // Sarge keeps the default UnlockOnLevel (100, no such level): SavePlayerPrefs and his hub button unlock him.
            data.playerList = new[]
            {
                Fighter("Sarge", "Twenty years in the field and still the first through the door.", 100, 3, 3, 2, 1, 1, 1),
                Fighter("Viper", "Fast hands, faster trigger. Unlocked by clearing level 3.", 3, 3, 1, 1, 3, 2, 0),
                Fighter("Doc", "Patches up the squad and anyone else who needs it. Unlocked by clearing level 6.", 6, 3, 2, 1, 1, 0, 3),
            };
            // Clone gives the component its own arrays, so writing into data.playerRankNames or
            // data.XPLevels leaves the static tables unchanged.
            data.playerRankNames = (string[])RankNames.Clone();
            // One placeholder sprite per rank, in RankNames order, so sprite i goes with rank name
            // i.
            data.playerRankSprites = RankNames.Select(n => Blank("rank " + n)).ToArray();
            data.XPLevels = (int[])XPLevels.Clone();
            return data;
        }

        /// <summary>
        /// Arguments are name, description, unlock level, starting skill points, then the skill
        /// values in SkillNames order. For Viper (3, 3, 1, 1, 3, 2, 0) that gives unlock level 3, 3
        /// points, HP 1, Armor 1, Fire Rate 3, Damage 2 and Valor 0. Fewer than five skill values
        /// throws an IndexOutOfRangeException, and values past the fifth are ignored.
        /// </summary>
        static PlayerList Fighter(string name, string description, int unlockOnLevel, int points, params int[] skills)
        {
            return new PlayerList
            {
                playerNames = name, playerDescription = description, playerPortraitSprites = Blank(name + " portrait"),
                StartValueSkill1 = skills[0], StartValueSkill2 = skills[1], StartValueSkill3 = skills[2],
                StartValueSkill4 = skills[3], StartValueSkill5 = skills[4], SkillPointsToStartWith = points, UnlockOnLevel = unlockOnLevel,
            };
        }

        /// <summary>
        /// The three builders share one hub layout and differ only in which panel, if any, they
        /// reopen after MakeHub closes both.
        /// </summary>
        static void BuildHub() { MakeHub(); }
        /// <summary>
        /// Item1 is the character panel and Item2 the stats panel, as MakeHub returns them.
        /// </summary>
        static void BuildCharacter() { MakeHub().Item1.SetActive(true); }
        static void BuildStats() { MakeHub().Item2.SetActive(true); }

        /// <summary>Builds the hub; returns its character panel and stats panel (both closed).</summary>
        static Tuple<GameObject, GameObject> MakeHub()
        {
            // Built first, because the pick buttons and character tabs below loop over
            // data.playerList.
            PlayerData data = MakePlayerData();
            MakeEventSystem();
            Make("SavePlayerPrefs", Vector3.zero).AddComponent<SavePlayerPrefs>();
            // The scene starts with Medium as its difficulty setting.
            Make("CheckDifficulty", Vector3.zero).AddComponent<CheckDifficulty>().difficultyType = CheckDifficulty.DifficultyType.Medium;
            Transform canvas = MakeCanvas("Hub Canvas").transform;

            // One button per enum value, placed by its numeric value: x = -300 + 120 * value, so 0
            // sits at -300 and 2 at -60.
            foreach (ButtonChangeDifficulty.DifficultyType type in Enum.GetValues(typeof(ButtonChangeDifficulty.DifficultyType)))
            {
                var button = MakeButton(type.ToString(), new Vector3(-300 + 120 * (int)type, 250, 0), canvas).gameObject.AddComponent<ButtonChangeDifficulty>();
                button.difficultyType = type;
                button.imageSelectedState = Mark(type + " Selected", Vector3.zero, button.transform);
            }

            for (int i = 0; i < data.playerList.Length; i++)
            {
                string name = data.playerList[i].playerNames;
                // Rows step down 60 from y = 150: Sarge at 150, Viper at 90, Doc at 30.
                var pick = MakeButton("Pick " + name, new Vector3(-300, 150 - 60 * i, 0), canvas).gameObject.AddComponent<ButtonChangePlayer>();
                // The cast ties the roster's i-th fighter to enum value i, so reordering
                // playerList changes which fighter each button selects.
                pick.playerType = (ButtonChangePlayer.PlayerType)i;
                pick.PlayerNameTextUI = Label(name, new Vector3(40, 0, 0), pick.transform, name);
                pick.imageSelectedState = Mark("Pick " + name + " Selected", Vector3.zero, pick.transform);
                pick.SelectedTextColor = Color.white;
                pick.UnselectedTextColor = new Color(0.5f, 0.5f, 0.5f, 1f);
                // Only index 0, the roster's first fighter, gets the override, so moving Sarge out
                // of first place moves the flag with whoever takes his slot.
                pick.OverrideUnlockIfLevel = i == 0;
            }

            var current = Make("PlayerCurrentPlayer", Vector3.zero, canvas).AddComponent<PlayerCurrentPlayer>();
            // withXP is false, so the hub card gets no XP meter or XP text.
            MakeCard(current, "Player", new Vector3(0, 150, 0), canvas, false);
            current.NewPlayerAvailableGameObject = Mark("New Player", new Vector3(-300, 200, 0), canvas);

            // Both panels are built active on the canvas and only closed at the end of MakeHub.
            GameObject characterPanel = MakeCharacterPanel(canvas, data);
            GameObject statsPanel = MakeStatsPanel(canvas);
            // The Characters button is an image button with its own highlighted, pressed and
            // disabled sprites, rather than one of the MakeButton text buttons.
            var characters = Picture("Characters", new Vector3(300, 150, 0), canvas, Blank("characters")).gameObject.AddComponent<SpriteSwapperButton>();
            characters.spriteState = new SpriteState { highlightedSprite = Blank("characters highlighted"), pressedSprite = Blank("characters pressed"), disabledSprite = Blank("characters disabled") };
            // The lambda captures characterPanel, and the panel's own Close button hides it again.
            characters.onClick.AddListener(() => characterPanel.SetActive(true));
            MakeButton("Stats", new Vector3(300, 90, 0), canvas).onClick.AddListener(() => statsPanel.SetActive(true));
            // A button a mission, its onClick loading the mission's scene.
            for (int i = 0; i < Missions.Length; i++)
            {
                // Copying into a loop-local variable gives each lambda its own scene name.
                // Capturing Missions[i] directly would read i after the loop ends, one past the
                // last index.
                string mission = Missions[i];
                // Mission buttons stack down 40 apart from y = 250, so the third sits at 170.
                MakeButton(mission, new Vector3(550, 250 - 40 * i, 0), canvas).onClick.AddListener(() => SceneManager.LoadScene(mission));
            }

            var alert = Make("SkillPointRedHolder", new Vector3(340, 150, 0), canvas).AddComponent<SkillPointRedHolderAnimate>();
            // The Animator is added to the alert's own object and then handed to the script that
            // drives it.
            alert.SkillPointAnimator = alert.gameObject.AddComponent<Animator>();
            alert.RedButton = Mark("Skill Point Alert", Vector3.zero, alert.transform);

            var totals = Make("DisplayStats", Vector3.zero, canvas).AddComponent<DisplayStats>();
            // These labels sit under the centre of the hub, at y = -100 and -130.
            totals.enemiesKillTextUI = Label("Enemies Killed", new Vector3(0, -100, 0), canvas);
            totals.commandosRescuedTextUI = Label("Commandos Rescued", new Vector3(0, -130, 0), canvas);

            MakeAudioOptions(canvas);
            // A button with a ButtonResetHighestSavedLevel script on it and no listener added
            // here.
            MakeButton("Reset Progress", new Vector3(300, -250, 0), canvas).gameObject.AddComponent<ButtonResetHighestSavedLevel>();

            // An empty marker at the same spot as the InstantiateVersionTextBox object below.
            Make("Instantiate Version Text Box Here", new Vector3(-300, -280, 0), canvas);
            // The label is made with no parent and passed to Host.Prefab. The result becomes
            // myPrefab on the next line.
            GameObject version = Host.Prefab(Label("Version Text Box", Vector3.zero, null, "v0.9 Early Access").gameObject);
            Make("InstantiateVersionTextBox", new Vector3(-300, -280, 0)).AddComponent<InstantiateVersionTextBox>().myPrefab = version;

            // Closing both panels last leaves the hub scene with neither open. The caller gets
            // them back so it can reopen one.
            characterPanel.SetActive(false);
            statsPanel.SetActive(false);
            return Tuple.Create(characterPanel, statsPanel);
        }

        /// <summary>The music and sound sliders (-80..0 dB on the mixer), the mixer's AudioManager and the menu music kept across loads.</summary>
        static void MakeAudioOptions(Transform canvas)
        {
            // One mixer is shared by AudioMixLevels and the AudioManager, so both work on the same
            // "Master" mixer.
            var mixer = new AudioMixer { name = "Master" };
            var options = Make("Audio Options", Vector3.zero, canvas);
            var levels = options.AddComponent<AudioMixLevels>();
            levels.masterMixer = mixer;
            var sliders = options.AddComponent<AudioOptionSliders>();
            sliders.MusicSlider = Make("MusicSlider", new Vector3(0, -200, 0), canvas).AddComponent<Slider>();
            sliders.SoundFxSlider = Make("SfxSlider", new Vector3(0, -230, 0), canvas).AddComponent<Slider>();
            // Both sliders get the same range, -80 up to 0.
            foreach (Slider slider in new[] { sliders.MusicSlider, sliders.SoundFxSlider }) { slider.minValue = -80f; slider.maxValue = 0f; }
            // Each slider passes its current value to the matching setter on AudioMixLevels
            // whenever it changes.
            sliders.MusicSlider.onValueChanged.AddListener(levels.SetMusicLvl);
            sliders.SoundFxSlider.onValueChanged.AddListener(levels.SetSfxLvl);
            Make("AudioManager", Vector3.zero).AddComponent<AudioManager>().masterMixer = mixer;

            var music = Make("Menu Music", Vector3.zero);
            // The tag is set before the components are added, and it is the only marker on this
            // object besides its name.
            music.tag = "DestroyThis";
            var source = music.AddComponent<AudioSource>();
            source.clip = new AudioClip { name = "menu music" };
            // The music starts playing as soon as the hub is built. The DontDestroyOnLoad
            // component is added to this root object, which has no canvas parent.
            source.Play();
            music.AddComponent<DontDestroyOnLoad>();
        }

        /// <summary>The character screen: the card with XP and kills, the rank tree, the five skill rows and a tab a character.</summary>
        static GameObject MakeCharacterPanel(Transform canvas, PlayerData data)
        {
            var screen = Make("PlayerScreen", Vector3.zero, canvas).AddComponent<PlayerScreen>();
            Transform panel = screen.transform;
            // Unlike the hub card, this card includes the XP meter and XP text.
            MakeCard(screen, "Profile", new Vector3(-200, 200, 0), panel);
            screen.PlayerDescriptionTextUI = Label("Profile Description", new Vector3(-200, 0, 0), panel);
            screen.PlayerTotalKillsTextUI = Label("Profile Total Kills", new Vector3(-200, -30, 0), panel);
            screen.PlayerTotalRescuesTextUI = Label("Profile Total Rescues", new Vector3(-200, -60, 0), panel);
            screen.playerRankSprites = data.playerRankSprites;
            // BackButton holds the button's GameObject, and the listener added through its Button
            // component hides the whole PlayerScreen.
            screen.BackButton = MakeButton("Close Characters", new Vector3(300, -280, 0), panel).gameObject;
            screen.BackButton.GetComponent<Button>().onClick.AddListener(() => screen.gameObject.SetActive(false));

            var tree = Make("PlayerRankTree", new Vector3(300, 200, 0), panel).AddComponent<PlayerRankTree>();
            // Tree rows step down 25 per rank, so Captain (index 4) sits at y = -100. Its text,
            // icon (x -40) and highlight (x -60) share that row.
            tree.PlayerRankTextUI = RankNames.Select((n, i) => Label("Tree " + n, new Vector3(0, -25 * i, 0), tree.transform, n)).ToArray();
            tree.PlayerRankSpriteUI = RankNames.Select((n, i) => Picture("Tree " + n + " Icon", new Vector3(-40, -25 * i, 0), tree.transform)).ToArray();
            tree.PlayerHighlightSpriteUI = RankNames.Select((n, i) => Picture("Tree " + n + " Highlight", new Vector3(-60, -25 * i, 0), tree.transform, Blank("highlight"))).ToArray();

            var addButtons = new GameObject[SkillNames.Length];
            for (int k = 0; k < SkillNames.Length; k++)
            {
                string skill = SkillNames[k];
                // Skill rows step down 40 from y = 100, and skillNumber is one-based: the "Damage"
                // row, k = 3, is skill 4 at y = -20. Below, rank thresholds for slots 4 to 10 are
                // set to slot - 3, so slot 4 needs rank 1 and slot 10 needs rank 7, General's
                // index in RankNames. Slots 1 to 3 are left unset.
                var row = Make(skill + " Row", new Vector3(0, 100 - 40 * k, 0), panel).AddComponent<PlayerScreenSkills>();
                row.skillNumber = k + 1;
                // Ten skill pips at x = 20 to 200, with a row of ten slot images 10 units below
                // them.
                row.ListOfSkills = Enumerable.Range(1, 10).Select(n => Mark(skill + " " + n, new Vector3(20 * n, 0, 0), row.transform)).ToArray();
                row.ListOfAvailableSkillSlots = Enumerable.Range(1, 10).Select(n => Mark(skill + " Slot " + n, new Vector3(20 * n, -10, 0), row.transform)).ToArray();
                // Slots open one a rank from Corporal, so the General has all ten.
                for (int slot = 4; slot <= 10; slot++) Set(row, "RankNumToUnlocksSkill" + slot, slot - 3);
                var add = MakeButton("Add " + skill, new Vector3(240, 0, 0), row.transform).gameObject.AddComponent<PlayerScreenAddSkillButton>();
                // Skill k maps to SkillType value k, the same position as the row's name in
                // SkillNames.
                add.skillType = (PlayerScreenAddSkillButton.SkillType)k;
                // The chained assignment stores the add button both on the row and in addButtons
                // for the screen's five fields.
                row.AddSkillButton = addButtons[k] = add.gameObject;
            }
            screen.PlayerSkill1Button = addButtons[0]; screen.PlayerSkill2Button = addButtons[1]; screen.PlayerSkill3Button = addButtons[2];
            screen.PlayerSkill4Button = addButtons[3]; screen.PlayerSkill5Button = addButtons[4];

            for (int i = 0; i < data.playerList.Length; i++)
            {
                string name = data.playerList[i].playerNames + " Tab";
                // Tabs run left to right from x = -300, 120 apart, one per roster entry.
                var tab = MakeButton(name, new Vector3(-300 + 120 * i, 280, 0), panel).gameObject.AddComponent<PlayerScreenChangePlayerButton>();
                // As with the hub pick buttons, tab i is tied to enum value i.
                tab.playerType = (PlayerScreenChangePlayerButton.PlayerType)i;
                tab.imageSelectedState = Mark(name + " Selected", Vector3.zero, tab.transform);
                tab.imageNewPlayerText = Mark(name + " New", new Vector3(0, 20, 0), tab.transform);
                tab.PlayerSkillPointsAvailableGameObject = Mark(name + " Points", new Vector3(40, 0, 0), tab.transform);
                // The count label is a child of the points badge, so hiding the badge hides the
                // count too.
                tab.PlayerSkillPointsAvailableTextUI = Label(name + " Points Count", Vector3.zero, tab.PlayerSkillPointsAvailableGameObject.transform);
            }
            return screen.gameObject;
        }

        /// <summary>The lifetime stats screen.</summary>
        static GameObject MakeStatsPanel(Transform canvas)
        {
            var stats = Make("Stats Screen", Vector3.zero, canvas).AddComponent<StatsScreen>();
            // Column returns the labels in the order named here, and the indexes assigned below
            // depend on that order. The tenth label, t[9], lands at y = 200 - 270 = -70.
            Text[] t = Column(stats.transform, new Vector3(0, 200, 0), "Stats Enemies Killed", "Stats Player Kills", "Stats Player Kill Share", "Stats Player Deaths",
                "Stats Most Common Death", "Stats Sidekick Kills", "Stats Sidekick Kill Share", "Stats Sidekicks Rescued", "Stats Sidekicks Killed", "Stats Sidekick Survival");
            stats.EnemiesKilledTextUI = t[0]; stats.PlayerEnemyKillTextUI = t[1]; stats.PlayerEnemyKillPercentageTextUI = t[2];
            stats.PlayerDeathsTextUI = t[3]; stats.PlayerDeathMostCommonTypeTextUI = t[4]; stats.SidekickEnemyKillTextUI = t[5];
            stats.SidekickEnemyKillPercentageTextUI = t[6]; stats.SidekickRescuedUI = t[7]; stats.SidekickKilledUI = t[8]; stats.SidekickSurvivalPercentageUI = t[9];
            // The kill labels' scene text, until the stats screen writes them.
            t[1].text = t[5].text = "0";
            // t[2] and t[6] are the player and sidekick share labels, given the same "( 0% )"
            // form.
            t[2].text = t[6].text = "( 0% )";
            // The close button is a child of the stats screen, so it hides together with the
            // screen it closes.
            MakeButton("Close Stats", new Vector3(300, -280, 0), stats.transform).onClick.AddListener(() => stats.gameObject.SetActive(false));
            return stats.gameObject;
        }

        static void BuildLevelComplete()
        {
            // The returned PlayerData is not kept; the object only has to exist in this scene.
            MakePlayerData();
            MakeEventSystem();
            Transform canvas = MakeCanvas("LevelComplete Canvas").transform;

            // On the canvas, as the screen's other parts: a child, so its DontDestroyOnLoad is ignored and it goes with the screen.
            var stats = Make("StatsLevelComplete", Vector3.zero, canvas).AddComponent<StatsLevelComplete>();
            // The card parts are parented to the StatsLevelComplete object itself, so they live
            // and go with it.
            MakeCard(stats, "Level Player", new Vector3(-200, 200, 0), stats.transform);
            // Eight labels this time, with no death rows, placed top-down from (200, 200).
            Text[] t = Column(stats.transform, new Vector3(200, 200, 0), "Level Enemies Killed", "Level Player Kills", "Level Player Kill Share", "Level Sidekick Kills",
                "Level Sidekick Kill Share", "Level Sidekicks Rescued", "Level Sidekicks Killed", "Level Sidekick Survival");
            stats.EnemiesKilledTextUI = t[0]; stats.PlayerEnemyKillTextUI = t[1]; stats.PlayerEnemyKillPercentageTextUI = t[2]; stats.SidekickEnemyKillTextUI = t[3];
            stats.SidekickEnemyKillPercentageTextUI = t[4]; stats.SidekickRescuedUI = t[5]; stats.SidekickKilledUI = t[6]; stats.SidekickSurvivalPercentageUI = t[7];

            var promotion = Make("PlayerRankPromotion", Vector3.zero, canvas);
            promotion.AddComponent<PlayerRankPromotion>();
            // PlayerRankPromotion and PlayerCheckForLevelUp share one GameObject, and the popup is
            // built as its child.
            var check = promotion.AddComponent<PlayerCheckForLevelUp>();
            check.skillPointsAwardedPerLevel = 3;
            check.PopupGameObject = Picture("Promotion Popup", Vector3.zero, promotion.transform, Blank("promotion popup")).gameObject;
            // The Animator goes on the popup image itself, and the behaviour on the next line is
            // added to this Animator.
            check.PopupAnimator = check.PopupGameObject.AddComponent<Animator>();
            // Its states vary their speed by a random "FudgeFactor".
            check.PopupAnimator.behaviours.Add(ScriptableObject.CreateInstance<RandomFudgeFactor>());
            // Every popup part, including its close button, is parented to the popup, so hiding
            // the popup hides them all.
            Transform popup = check.PopupGameObject.transform;
            check.PlayerPortraitSpriteUI = Picture("Promotion Portrait", new Vector3(0, 60, 0), popup);
            check.PlayerRankSpriteUI = Picture("Promotion Rank Icon", new Vector3(-60, 0, 0), popup);
            check.PlayerRankTextUI = Label("Promotion Rank", Vector3.zero, popup);
            check.PlayerSkillPointTextUI = Label("Promotion Skill Points", new Vector3(0, -40, 0), popup);
            MakeButton("Close Promotion", new Vector3(0, -90, 0), popup).gameObject.AddComponent<ButtonClosePromotionPopup>();

            // Continue falls back to the Hub scene name through defaultSceneName.
            MakeButton("Continue", new Vector3(300, -280, 0), canvas).gameObject.AddComponent<ButtonGoToMissionPack>().defaultSceneName = Hub;
            // A root object carrying the DestroyMenuMusic script.
            Make("DestroyMenuMusic", Vector3.zero).AddComponent<DestroyMenuMusic>();
        }

        /// <summary>A character's card: name, portrait, rank, unspent skill points and (withXP) the XP meter and text,
        /// each put in the script's field of the name these scripts share, where it has one.</summary>
        static void MakeCard(Component script, string prefix, Vector3 at, Transform parent, bool withXP = true)
        {
            // The points badge is made first because the count label in the dictionary is parented
            // to its transform.
            GameObject points = Mark(prefix + " Skill Points", at + new Vector3(60, 0, 0), parent);
            // Keys are field names. A script only receives the parts whose names match one of its
            // fields.
            var parts = new Dictionary<string, object>
            {
                { "PlayerPortraitSpriteUI", Picture(prefix + " Portrait", at, parent) },
                { "PlayerNameTextUI", Label(prefix + " Name", at + new Vector3(0, -60, 0), parent) },
                { "PlayerRankSpriteUI", Picture(prefix + " Rank Icon", at + new Vector3(-60, -90, 0), parent) },
                { "PlayerRankTextUI", Label(prefix + " Rank", at + new Vector3(0, -90, 0), parent) },
                { "PlayerSkillPointsAvailableGameObject", points },
                { "PlayerSkillPointsAvailableTextUI", Label(prefix + " Skill Points Count", Vector3.zero, points.transform) },
            };
            // The same Text is offered under both skill-point field names, so a script with either
            // field gets the one label.
            parts["PlayerSkillPointTextUI"] = parts["PlayerSkillPointsAvailableTextUI"];
            // The XP parts are only created when asked for. Without them, a script's XP fields are
            // left as they are.
            if (withXP)
            {
                parts["PlayerRankMeterSpriteUI"] = Picture(prefix + " XP Meter", at + new Vector3(0, -120, 0), parent, Blank("xp meter"));
                parts["PlayerXPTextUI"] = Label(prefix + " XP", at + new Vector3(0, -140, 0), parent);
            }
            // GetField(string) finds public fields only, so a part whose name is missing from the
            // script, or only non-public there, is skipped without an error.
            foreach (var part in parts)
                if (script.GetType().GetField(part.Key) != null) Set(script, part.Key, part.Value);
        }

        /// <summary>An image the scripts show or hide (a highlight, a badge, a tab).</summary>
        static GameObject Mark(string name, Vector3 position, Transform parent)
        {
            // The placeholder sprite carries the same name as its object.
            return Picture(name, position, parent, Blank(name)).gameObject;
        }

        /// <summary>
        /// Labels step down 30 from top, in argument order: with top at y = 200, the third name
        /// lands at y = 140.
        /// </summary>
        static Text[] Column(Transform parent, Vector3 top, params string[] names)
        {
            return names.Select((n, i) => Label(n, top + new Vector3(0, -30 * i, 0), parent)).ToArray();
        }
    }
}
