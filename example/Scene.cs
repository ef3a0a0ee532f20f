// The game's scene, as the start builds it in place of the scene files that are not written: the
// objects the code finds by tag, name and type with the game's own scripts on them, the prefabs it
// loads by Resources path, one character and the smallest road tiles. References between the game's
// scripts are set as the scene would set them; everything else is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Scene builds the world that the game's scripts expect to find. Build creates the start-up
    /// objects and registers every prefab with Engine.Prefab, and each builder fills in that
    /// prefab's root. Game builds the main prefab, which wires the game's scripts to each other,
    /// and WireButtons adds the UI buttons once the pages have loaded.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// These are the layers given to built objects: the character, the coin prop, the Gling
        /// object, DeathTrig, GameMgr and QuestTrig. The magnet objects use layer 14 directly.
        /// </summary>
        const int PlayerLayer = 9, CoinLayer = 15, InvisibleLayer = 16, DeathLayer = 18, RoadLayer = 21, QuestLayer = 22;

        /// <summary>The pages of UICommon.g_arrayPages, by index.</summary>
        public static readonly string[] Pages =
        {
            "PanelCongratulations", "PanelMainGame", "PanelNotEnough", "PanelPost", "PanelPostResult", "PanelProfile",
            "PanelQuest", "PanelSetting", "PanelStore", "PanelTips", "PanelTitle", "PanelChest",
        };

        /// <summary>
        /// Panels loaded from UI/ as their own prefabs but not listed in g_arrayPages. Game hands a
        /// copy of this list to LoadUI.UiNotPaged.
        /// </summary>
        static readonly string[] NotPaged = { "PanelSaveMe", "PanelDisNotify", "PanellevelNotify", "PanelTiltNotify" };

        /// <summary>The NGUI buttons: page (index, or a panel name under UICommon), handler, target script.</summary>
        static readonly object[][] Buttons =
        {
            new object[] { 10, "onagamestart", typeof(UICommon) }, new object[] { 10, "onSetting", typeof(UICommon) },
            new object[] { 10, "onChestInfo", typeof(UICommon) }, new object[] { 10, "toProfile", typeof(UIPanelTitleSwitch) },
            new object[] { 10, "toQuest", typeof(UIPanelTitleSwitch) }, new object[] { 10, "toRank", typeof(UIPanelTitleSwitch) },
            new object[] { 10, "toStore", typeof(UIPanelTitleSwitch) }, new object[] { 7, "OpenDebug", typeof(DebugMgr) },
            new object[] { 1, "onPause", typeof(UICommon) }, new object[] { 1, "onUsingFullChargedPower", typeof(UICommon) },
            new object[] { "PanelMainGame/PanelPreItems/Ability0", "onGreenDragon", typeof(UICommon) },
            new object[] { "PanelMainGame/PanelPreItems/Ability1", "onBlackDragon", typeof(UICommon) },
            new object[] { "PanelMainGame/PanelPreItems/Ability2", "onDragonBoots", typeof(UICommon) },
            new object[] { "PanelMainGame/PanelPreItems/Ability3", "onFiveMultiplier", typeof(UICommon) },
            new object[] { 2, "NECancel", typeof(UICommon) }, new object[] { 2, "NEStore", typeof(UICommon) },
            new object[] { 3, "resumeQuest", typeof(UICommon) }, new object[] { 3, "PostBack", typeof(UICommon) },
            new object[] { 4, "onPlayAgain", typeof(UICommon) }, new object[] { 4, "getBack", typeof(UICommon) },
            new object[] { 4, "toCoinsAHearts", typeof(UICommon) },
            new object[] { 5, "onUnlock", typeof(PanelProfile) }, new object[] { 5, "PrizeInfo", typeof(UICommon) },
            new object[] { 5, "getBack", typeof(UICommon) },
            new object[] { 6, "getBack", typeof(UICommon) },
            new object[] { 7, "doneSetting", typeof(UICommon) }, new object[] { "PanelDebug", "CloseDebug", typeof(DebugMgr) },
            new object[] { "PanelDebug", "EnableFps", typeof(DebugMgr) }, new object[] { "PanelDebug", "EnableLeveLNtf", typeof(DebugMgr) },
            new object[] { 8, "getBack", typeof(UICommon) }, new object[] { 8, "backCH", typeof(PanelStoreTabs) },
            new object[] { 0, "confirmCongratulations", typeof(PanelConfirmDialog) },
            new object[] { 11, "onOpenBox", typeof(PanelChest) }, new object[] { 11, "next", typeof(PanelChest) },
            new object[] { 11, "skip", typeof(PanelChest) },
            new object[] { "PanelSaveMe", "SaveLife", typeof(MyUIMgr) },
            new object[] { "PanelChestInfo", "DoneChestInfo", typeof(UICommon) },
            new object[] { "PanelProfilePrize", "PrizeBack", typeof(UICommon) },
            new object[] { "PanelProfilePrize", "CollectPrize", typeof(PrizeAward) },
        };

        /// <summary>
        /// Each handler gets a button on the store page, named Button_ plus the handler and aimed
        /// at the page's root, which holds PanelStoreTabs.
        /// </summary>
        static readonly string[] StoreHandlers =
        {
            "fbLogin", "fbLike", "ttFollow", "wVideo", "coin200", "coin1200", "coin13000", "coin28000", "heart5", "heart30",
            "heart65", "heart140", "goldMagic", "dragonBoots", "greenDragon", "blackDragon", "FiveMultiplier", "ChestKey",
        };

        /// <summary>The upgrades' buy handlers, in PanelStoreTabs.AbilityNumCell order.</summary>
        static readonly string[] AbilityHandlers =
        {
            "armor", "dragon", "magnet", "doubleCoin", "doubleScore", "powerMeterCharging", "instantCoin", "instantPoint",
        };

        /// <summary>Quest checkers, one per catalogue entry, in catalogue order (JsonFile/Quests_1).</summary>
        public static readonly string[] QuestCheckers =
        {
            "Coin_ALl", "COIN_ONERUN", "RIDE_WOLF_TIMES_ONE_RUN", "RIDE_WOLF_MINUTES_ONE_RUN", "coins_on_wolf",
            "coins_with_magnet_onerun", "spend_coins", "meter_onerun", "meter_without_collectcoin_onerun",
            "meter_without_trpping_onerun", "score_all", "score_onerun", "score_without_collectcoin_onerun",
            "score_without_powerups_onerun", "score_without_tripping_onerun", "score_without_dying_onerun",
            "pickup_powerups", "pickup_armors", "pickup_dragons", "pickup_magnets", "pickup_2xcoins", "pickup_2xscore",
            "pickup_armor_onrun", "pickup_dragon_onerun", "pickup_magnet_onerun", "pickup_2xcoins_onerun",
            "pickup_2xscore_onerun", "pickup_powerups_onerun", "pickup_one_of_each", "fill_powermeter_times",
            "use_abilities", "use_greendragon", "use_dragonBoots", "use_x5multiplier", "upgrade_armor", "upgrade_magnet",
            "upgrade_2xscore", "upgrade_2xcoin", "pickup_mysterychest", "buy_mysterychest", "survive_obstacles",
            "slide_obstacles", "jump_obstacles", "dodge_obstacles", "complete_daily_challenge",
            "complete_weekly_challenge", "complete_3_daily_challenges", "unlock_characters",
            "get_collectables_from_mysterychest", "crash_times", "losehead_times", "run_into_tripping_times",
            "get_burned_times", "fall_into_water_times", "restore_life_with_hearts_times", "use_blackdragon",
        };

        /// <summary>The props the player meets on the road, delivered by the physics' trigger ("touch NAME").</summary>
        public static readonly Dictionary<string, GameObject> Props = new Dictionary<string, GameObject>();

        /// <summary>Builds the scene and its prefabs; the next frames start the game. The seed makes a run repeatable.</summary>
        public static void Build(int seed = 1)
        {
            // Resetting the engine first means a second Build starts from an empty world. The seed
            // is set after the reset, so the same EXAMPLE_SEED repeats a run.
            Engine.Reset();
            UnityEngine.Random.seed = seed;
            Props.Clear();
            // Prefabs are registered before any scene object exists, so they are ready when
            // StartLoad and the loaders ask for them by path.
            BuildPrefabs();
            Camera cam = Obj("Main Camera").AddComponent<Camera>();
            // The MainCamera tag is how Camera.main and the game's code find the camera.
            cam.tag = "MainCamera";
            GameObject loading = Obj("LoadingScreen");
            // The LoadUI tag goes on a camera under LoadingScreen.
            Obj("LoadUICam", loading.transform).tag = "LoadUI";
            GameObject start = Obj("StartLoad", null, false);
            StartLoad startLoad = start.AddComponent<StartLoad>();
            startLoad.Playerstart = Obj("PlayerStart").transform;
            startLoad.CoinsStart = Obj("ForestCoinStart").transform;
            startLoad.FontCacheObj = Obj("FontCache").transform;
            start.SetActive(true);
        }

        // ---- building blocks ----

        static GameObject Obj(string name, Transform parent = null, bool active = true, int layer = 0)
        {
            // Engine.Blank creates the object under parent. The layer is set before activation, so
            // the object's scripts already see it when they wake.
            GameObject go = Engine.Blank(name, parent);
            go.layer = layer;
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Adding a component with enabled set to false leaves it attached but idle until a script
        /// enables it. The power-ups, deaths and quest checkers use this.
        /// </summary>
        static T Add<T>(GameObject go, bool enabled = true) where T : MonoBehaviour
        {
            T c = go.AddComponent<T>();
            c.enabled = enabled;
            return c;
        }

        /// <summary>
        /// Gives the object a box collider with the given center and size, solid or trigger.
        /// </summary>
        static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>
        /// Places a marker on the ground plane (y is 0) at x and z, turned by yaw degrees about the
        /// vertical axis.
        /// </summary>
        static Transform At(string name, Transform parent, float x, float z, float yaw = 0f)
        {
            Transform t = Obj(name, parent).transform;
            t.localPosition = new Vector3(x, 0, z);
            t.localEulerAngles = new Vector3(0, yaw, 0);
            return t;
        }

        /// <summary>
        /// The child's name, Button_ plus the handler, is what WireButtons checks, so a button
        /// built here is never added twice.
        /// </summary>
        static GameObject Button(Transform page, string handler, GameObject target)
        {
            GameObject b = Obj("Button_" + handler, page);
            UIButtonMessage msg = b.AddComponent<UIButtonMessage>();
            msg.target = target;
            msg.functionName = handler;
            return b;
        }

        // ---- prefabs ----

        static void BuildPrefabs()
        {
            // The sound and load-manager prefabs each hold a single script.
            Engine.Prefab("Prefabs/SoundEffects", root => root.AddComponent<SoundEffects>());
            Engine.Prefab("Prefabs/LoadMgr", root => root.AddComponent<LoadMgrTest>());
            Dictionary<string, GameObject> ui = new Dictionary<string, GameObject>();
            // Each panel outside g_arrayPages gets its own prefab under UI/, filled by UiPanel.
            foreach (string name in NotPaged) ui[name] = Engine.Prefab("UI/" + name, root => UiPanel(root, name));
            // Pages 1 and 10 (PanelMainGame and PanelTitle) have no prefab; Game builds them
            // directly under PanelRoot.
            for (int i = 0; i < Pages.Length; i++)
                if (i != 1 && i != 10)
                {
                    // Copying the index gives each builder its own page number. The for loop's
                    // variable is shared across iterations, so lambdas that captured it would all
                    // see 12.
                    int page = i;
                    ui[Pages[i]] = Engine.Prefab("UI/" + Pages[i], root => PageContent(root, page));
                }
            // The main prefab is filled by Game when it is built.
            Engine.Prefab("Prefabs/loadpfb", Game);
        }

        /// <summary>
        /// Builds one of the panels outside g_arrayPages. Each one gets its script and the parts
        /// that script reaches.
        /// </summary>
        static void UiPanel(GameObject root, string name)
        {
            if (name == "PanelSaveMe")
            {
                // The save-me panel gets a progress bar, a heart-count label and the SaveLife
                // button, all under PanelPsave.
                GameObject psave = Obj("PanelPsave", root.transform);
                Add<UIaProgessBar>(Obj("SavePanelBar", psave.transform));
                Obj("HealthKitNum", psave.transform).AddComponent<UILabel>();
                // The button is stored in InitUiData.UI, and the next line sets its handler
                // through that same component.
                Add<InitUiData>(root).UI = Obj("ButtonSave", psave.transform).AddComponent<UIButtonMessage>();
                root.GetComponent<InitUiData>().UI.functionName = "SaveLife";
                // The panel starts hidden until a death shows it.
                root.SetActive(false);
            }
            else if (name == "PanelDisNotify")
            {
                // The distance banner's label is named LabelDis; State reads that name.
                DisNotify dis = Add<DisNotify>(root);
                dis.DisNotifyTw = Notice(root, "DisNotify");
                dis.DisLable = Obj("LabelDis", dis.DisNotifyTw.transform).AddComponent<UILabel>();
            }
            else if (name == "PanellevelNotify")
            {
                // The level banner's label is named LabelLevel; State reads that name as well.
                LevelNtf level = Add<LevelNtf>(root);
                level.LevelNotifyTw = Notice(root, "LevelNotify");
                level.LevelLable = Obj("LabelLevel", level.LevelNotifyTw.transform).AddComponent<UILabel>();
            }
            else if (name == "PanelTiltNotify")
            {
                // The tilt and swap banners are named TiltNotify and SwapNotify. State looks for
                // both by name while they show.
                TiltNotifyCtr tilt = Add<TiltNotifyCtr>(root);
                tilt.TiltNotifyTw = Notice(root, "TiltNotify");
                tilt.SwapNotifyTw = Notice(root, "SwapNotify");
            }
        }

        /// <summary>A notice banner: hidden until shown, it slides in and, when its slide ends, tells its panel.</summary>
        static TweenPosition Notice(GameObject panel, string name)
        {
            // The banner starts inactive, so GameObject.Find does not find it until a script shows
            // it.
            GameObject banner = Obj(name, panel.transform, false);
            TweenPosition tween = banner.AddComponent<TweenPosition>();
            // The tween is disabled so it does not play at load; showing the banner is what starts
            // it.
            tween.enabled = false;
            // Slides from y 700 down to 400 in half a second.
            tween.from = new Vector3(0, 700, 0);
            tween.to = new Vector3(0, 400, 0);
            tween.duration = 0.5f;
            // At the end of the slide the tween calls DisableNotify on the panel, not on the
            // banner.
            tween.eventReceiver = panel;
            tween.callWhenFinished = "DisableNotify";
            return tween;
        }

        /// <summary>A page's script and the parts of it the code reaches, as its prefab carries them.</summary>
        static void PageContent(GameObject root, int page)
        {
            // Each case adds the page's script and the parts that script reaches by path or by
            // field.
            Transform t = root.transform;
            switch (page)
            {
                // Index 0 is PanelCongratulations; it needs only its dialog script.
                case 0: Add<PanelConfirmDialog>(root); break;
                case 3:
                    // Index 3 is the post page.
                    PanelPost post = Add<PanelPost>(root);
                    // The quest cells are named Panel_1..3 (PanelPost.OnEnable reads a cell's index from its name),
                    // on the page beside PanelNew, so their tweens run while the page shows.
                    for (int i = 0; i < post.PostQuestCell.Length; i++)
                        post.PostQuestCell[i] = Obj("Panel_" + (i + 1), t.Find("Panel/AnchorMiddle/Offset/PanelQuest"));
                    // Each quest cell gets a bar on its ON and OFF faces, plus three chained
                    // tweens for the flip.
                    foreach (GameObject cell in post.PostQuestCell)
                    {
                        Bar(cell.transform, "ON/PanelBar/SpriteBar");
                        Bar(cell.transform, "OFF/PanelBar/SpriteBar");
                        // A reached quest's flip: OFF turns away, then ON turns in, then the check fades in;
                        // each tween, played by the page, calls the page's next step when it ends.
                        Flip<TweenRotation>(cell.transform, "OFF", root, "showON");
                        // Each tween calls the page's next step by name, so the three must keep
                        // this order: OFF ends and calls showON, ON ends and calls showCheck, and
                        // the check ends and calls hideOFF.
                        Flip<TweenRotation>(cell.transform, "ON", root, "showCheck");
                        Flip<TweenAlpha>(cell.transform, "SpriteCheck", root, "hideOFF");
                    }
                    break;
                // Index 5 is the profile page.
                case 5:
                    Add<PanelProfile>(root);
                    ProfileCells(root);
                    // The all-time, this-week and last-week boards each get 25 rows, Row0 to
                    // Row24. State reads the this-week grid.
                    Rows(t.Find("Panel/PanelBody/PanelRank/PanelContentAllTime/PanelAllTimeRank/Grid"), 25);
                    Rows(t.Find("Panel/PanelBody/PanelRank/PanelContentWeeklyCur/PanelWeeklyRank/Grid"), 25);
                    Rows(t.Find("Panel/PanelBody/PanelRank/PanelContentWeeklyPrev/PanelWeeklyRank/Grid"), 25);
                    // The character panel is the first tab, shown by it; OnDestory selects the saved character then.
                    GameObject characters = t.Find("Panel/PanelBody/PanelChar").gameObject;
                    // OnDestory is attached to the character panel, so it runs as that panel is
                    // shown.
                    Add<OnDestory>(characters);
                    // The character panel starts hidden; the tab script shows it.
                    characters.SetActive(false);
                    // Panels[0] makes the character panel the first tab.
                    Add<UIaToggleTab>(t.Find("Panel/PanelBody/PanelTabs").gameObject).Panels[0] = characters;
                    break;
                // Index 6 is the quest page. It has a daily bar, an overall bar and one bar per
                // weekly and per quest cell.
                case 6:
                    PanelQuestTabs quests = Add<PanelQuestTabs>(root);
                    Add<UIaProgessBar>(quests.DailyProcess);
                    Add<UIaProgessBar>(quests.QuestProcess);
                    foreach (GameObject cell in quests.WeeklyCell) Bar(cell.transform, "SpriteBar");
                    foreach (GameObject cell in quests.QuestCell) Bar(cell.transform, "SpriteBar");
                    Add<UIaToggleTab>(t.Find("Panel/PanelBody/PanelTabs").gameObject);
                    break;
                // Index 7 is the settings page, with its two volume sliders.
                case 7:
                    SoundSlider(root, "SliderSound", "SetSound");
                    SoundSlider(root, "SliderMusic", "SetMusic");
                    break;
                // Index 8 is the store page.
                case 8:
                    PanelStoreTabs store = Add<PanelStoreTabs>(root);
                    // Each upgrade's bar sits beside its S_Detail, whose buy label and button the top level hides.
                    Transform abilities = t.Find("Panel/PanelBody/PanelContent/PanelAbility");
                    // Cell i takes its handler from AbilityHandlers[i], so the two lists must stay
                    // in the same order.
                    for (int i = 0; i < store.AbilityNumCell.Length; i++)
                    {
                        // Each upgrade gets a cell, Ability0 and so on, holding an S_Detail child.
                        Transform cell = Obj("Ability" + i, abilities).transform, detail = Obj("S_Detail", cell).transform;
                        // The bar component goes on the existing AbilityNumCell[i] object, which
                        // is then moved under the cell beside S_Detail.
                        Add<UIaStageProcessBar>(store.AbilityNumCell[i]).transform.parent = cell;
                        Obj("LabelBuy", detail);
                        // The buy button is renamed to plain Button under S_Detail and aimed at
                        // the page root.
                        Button(detail, AbilityHandlers[i], root).name = "Button";
                    }
                    Transform powerUps = t.Find("Panel/PanelBody/PanelContent/PanelPowerUp");
                    // The power-up tab gets five blank children, PowerUp0 to PowerUp4.
                    for (int i = 0; i < 5; i++) Obj("PowerUp" + i, powerUps);
                    // Every store handler gets a button directly on the page, aimed at the page
                    // root.
                    foreach (string h in StoreHandlers) Button(t, h, root);
                    Add<UIaToggleTab>(t.Find("Panel/PanelBody/PanelTabs").gameObject);
                    break;
                // Index 9 is the tips page. Its loading bar is a progress bar at LoadingBar.
                case 9: Add<PanelTips>(root).LoadingBar = Bar(t, "LoadingBar"); break;
                case 11:
                    // The rewards and the won banner come hidden, and the open button shows a key, not a heart.
                    foreach (GameObject item in Add<PanelChest>(root).Items) item.SetActive(false);
                    t.Find("Panel/Anchor/Offset/PanelWon").gameObject.SetActive(false);
                    t.Find("Panel/Anchor/Offset/PanelDialog/ButtonOpen/SpriteHeart").gameObject.SetActive(false);
                    break;
            }
            // Pages whose scripts set their instance in Awake come loaded active; the rest wake when shown.
            root.SetActive(page == 5 || page == 6 || page == 9 || page == 11);
        }

        /// <summary>A tween at path under parent, idle until played, that calls receiver's handler when it ends.</summary>
        static void Flip<T>(Transform parent, string path, GameObject receiver, string handler) where T : UITweener
        {
            // The tween is added disabled, so it only plays when the page plays it.
            T tween = Add<T>(parent.Find(path).gameObject, false);
            // Each step of the flip takes half a second.
            tween.duration = 0.5f;
            tween.eventReceiver = receiver;
            tween.callWhenFinished = handler;
        }

        /// <summary>A progress bar at path under parent.</summary>
        static UIaProgessBar Bar(Transform parent, string path)
        {
            // Adds a progress bar to the object at that path under parent.
            return Add<UIaProgessBar>(parent.Find(path).gameObject);
        }

        static void Rows(Transform grid, int count)
        {
            // Names the rows Row0 to Row{count-1}; Play reads their LabelName and LabelScore
            // children.
            for (int i = 0; i < count; i++) Obj("Row" + i, grid);
        }

        static void SoundSlider(GameObject page, string name, string handler)
        {
            // The slider is a progress bar that responds to the pointer, because control is set to
            // true.
            UIaProgessBar bar = Add<UIaProgessBar>(Obj(name, page.transform));
            // SetSound or SetMusic is the handler the bar reports its value to.
            bar.functionName = handler;
            bar.control = true;
            // The handle moves from -300 to 300 in local x, a span of 600 that matches barEnd.
            // Play.Drag starts from the handle's local x.
            bar.handlerStart = -300;
            bar.handlerEnd = 300;
            bar.barEnd = 600;
            bar.pBar = Obj("Bar", bar.transform);
            bar.pHandler = Obj("Handle", bar.transform);
            bar.existHandler = true;
            bar.EventReceiver = null; // left empty in the scene: the bar reports to UICommon
        }

        /// <summary>A checkbox whose click toggles it, then tells the target's handler.</summary>
        static UICheckbox Checkbox(Transform panel, string handler, GameObject target)
        {
            // The checkbox and its UIButtonMessage share one object, named Button_ plus the
            // handler. WireButtons therefore finds the PanelDebug entries already present and adds
            // no second button.
            UICheckbox box = Obj("Button_" + handler, panel).AddComponent<UICheckbox>();
            UIButtonMessage msg = box.gameObject.AddComponent<UIButtonMessage>();
            msg.target = target;
            msg.functionName = handler;
            return box;
        }

        static GameObject[] Blanks(string name, int count)
        {
            GameObject[] r = new GameObject[count];
            // Creates count blank objects with no parent, named name0, name1 and so on.
            for (int i = 0; i < count; i++) r[i] = Engine.Blank(name + i);
            return r;
        }

        /// <summary>The profile's character cells, one per entry of JsonFile/CharacterInfo.</summary>
        static void ProfileCells(GameObject page)
        {
            // The grid sits under the character panel, which PageContent hides until its tab shows
            // it.
            Transform grid = page.transform.Find("Panel/PanelBody/PanelChar/PanelSelect/ClipPanel/Grid");
            TextAsset info = (TextAsset)Resources.Load("JsonFile/CharacterInfo");
            // If the CharacterInfo asset is missing, one cell is made.
            int count = info == null ? 1 : CountCharacters(info.text);
            for (int i = 0; i < count; i++)
            {
                // Cells are named Character0 upward, and cell.index matches the position in the
                // grid.
                UIaCharCell cell = Add<UIaCharCell>(Obj("Character" + i, grid));
                cell.index = i;
                // Each cell's onSelect button targets the cell itself, so "tap onSelect
                // Character2" picks the third cell by its target's name.
                Button(cell.transform, "onSelect", cell.gameObject);
            }
        }

        static int CountCharacters(string json)
        {
            // If the text is not a JSON object, it counts as one character.
            Dictionary<string, object> d = ZHMiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            if (d == null) return 1;
            // Uses the length of the first list value found in the dictionary's enumeration. With
            // no list value, the count is 1.
            foreach (object v in d.Values)
                if (v is List<object>) return ((List<object>)v).Count;
            return 1;
        }

        // ---- the game ----

        /// <summary>The main prefab that LoadMgrTest loads: the runner, the road, the managers and the UI.</summary>
        static void Game(GameObject root)
        {
            // Game builds the main prefab in groups: the runner, the road, the managers and the
            // UI. The main objects are created inactive and activated together at the end, once
            // every reference between scripts is set.
            Transform rootT = root.transform;

            // The runner: GameMgr is the object PlayerRunner moves; the character rides under it.
            GameObject gm = Obj("GameMgr", rootT, false, RoadLayer);
            // GameMgr carries the GameMgr tag and a solid box, so it is one of the colliders
            // Play.Triggers tests against the road.
            gm.tag = "GameMgr";
            Box(gm, Vector3.zero, new Vector3(0.5f, 1f, 0.5f), false);
            // Every runner script shares the GameMgr object. They wake only when gm is activated
            // at the end of Game.
            Game game = Add<Game>(gm);
            GameMgr gameMgr = Add<GameMgr>(gm);
            PlayerManager pm = Add<PlayerManager>(gm);
            PlayerRunner runner = Add<PlayerRunner>(gm);
            PowerUpMgr powerUps = Add<PowerUpMgr>(gm);
            PickUpMgr pickUps = Add<PickUpMgr>(gm);
            ChestMgr chests = Add<ChestMgr>(gm);
            SkyBoxMgr sky = Add<SkyBoxMgr>(gm);
            Add<PlayerStatusMachine>(gm);
            Add<PlayerSound>(gm);
            PlayerAbilityMgr abilities = Add<PlayerAbilityMgr>(gm);
            // The health manager needs only the PlayerManager reference.
            Add<PlayerHelthMgr>(gm).playerMgr = pm;

            // One character, with id 1, is the only entry in Players.
            GameObject character = Character("Player1", 1);
            pm.Players = new[] { character.transform };
            pm.runAnim = "run";
            // DeathTrig has a solid box on layer 18; the hazards tell it apart from the runner's
            // other colliders by that layer.
            pm.DeathTrig = Obj("DeathTrig", gm.transform, true, DeathLayer).transform;
            Box(pm.DeathTrig.gameObject, new Vector3(0, 0.5f, 0), new Vector3(0.2f, 1f, 0.2f), false);
            // The collider by which the road's obstacles count the ones the runner passes, for the quests.
            Box(Obj("QuestTrig", gm.transform, true, QuestLayer), Vector3.zero, new Vector3(0.5f, 1f, 0.5f), false);
            // The coin collector has a solid box on layer 0, and its coinsCollect credits the
            // coins it meets.
            GameObject collector = Obj("NormalCoinCollect", gm.transform, true, 0);
            Box(collector, Vector3.zero, new Vector3(0.5f, 1f, 0.5f), false);
            coinsCollect collect = Add<coinsCollect>(collector);
            // The score object is activated only after its label and flying-coin arrays are set.
            GameObject scoreObj = Obj("Score", rootT, false);
            score scoreFx = Add<score>(scoreObj);
            scoreFx.LableArry = new[] { Add<ScoreEffect>(Obj("ScoreLabel", scoreObj.transform)) };
            scoreFx.FlycoinsArry = new[] { Obj("FlyCoin", scoreObj.transform).transform };
            scoreObj.SetActive(true);
            collect.mscore = scoreFx;
            // The Gling object is on layer 16 and is shared by the coin collector and
            // PlayerManager.
            collect.mGling = Add<GlingEffect>(Obj("Gling", rootT, true, InvisibleLayer));
            pm.NormalCoinCollect = collector.transform;
            // The magnet zone starts inactive, so it is not among the runner's colliders until the
            // magnet is switched on.
            GameObject magnetZone = Obj("Magnet", gm.transform, false, 14);
            Add<Magnet>(magnetZone).mscore = scoreFx;
            // The magnet's reach: coins in it are credited and pulled to its middle, where the inner trigger takes them.
            Box(magnetZone, new Vector3(0, 0.5f, 0), new Vector3(5f, 2f, 5f), false);
            // dist is the zone's own transform, which is the middle the coins are pulled to.
            magnetZone.GetComponent<Magnet>().dist = magnetZone.transform;
            // The inner box is the small trigger at that middle. It reports to the zone's Magnet.
            GameObject magnetInside = Obj("InSideMagnet", magnetZone.transform, true, 14);
            Box(magnetInside, new Vector3(0, 0.5f, 0), new Vector3(0.5f, 1f, 0.5f), false);
            Add<InSideMagenet>(magnetInside).mMagenet = magnetZone.GetComponent<Magnet>();
            pm.Magnet = magnetZone.transform;
            pm.mGling = collect.mGling.transform;
            pm.Playerctrl = runner;
            pm.m_skyMgr = sky;
            // The runner moves gm itself, and it uses powerUps as its pickup manager.
            runner.parentObject = gm;
            runner.pickupmgr = powerUps;

            // Behaviours holds every death and power script as a disabled component; PlayerManager
            // and the others reach them through the fields set below.
            GameObject behaviours = Obj("Behaviours", gm.transform);
            // Death<T> also sets the script's PlayerManager field, if it has one under either of
            // the two names Death checks.
            pm.OnFire = Death<OnFire>(behaviours, pm);
            pm.FallDown = Death<FallDown>(behaviours, pm);
            pm.FallInToWater = Death<FallInToWater>(behaviours, pm);
            pm.Crashed = Death<Crashed>(behaviours, pm);
            pm.Spickyed = Death<Spickied>(behaviours, pm);
            pm.KilledByZombie = Death<KilledByZombie>(behaviours, pm);
            pm.RollRun = Death<RollRun>(behaviours, pm);
            pm.Rolldie = Death<RollDie>(behaviours, pm);
            pm.GodBehavius = Death<GodBehavious>(behaviours, pm);
            pm.Cuthalf = Death<CutHalf>(behaviours, pm);
            pm.FallInLava = Death<FallInLava>(behaviours, pm);
            pm.CrashedInWolf = Death<CrashedWolftree>(behaviours, pm);
            // The start-of-run behaviour is built by the same helper as the deaths.
            pm.PlayerStartBehavious = Death<StartSenceCtr>(behaviours, pm);

            // The dragon body carries only an Animation and the Dragonfoot anchor.
            GameObject dragonBody = Obj("Dragon", rootT);
            dragonBody.AddComponent<Animation>();
            GameObject tweenObj = Obj("DragonTween", rootT, false);
            DragonTweenCtr dragonTween = Add<DragonTweenCtr>(tweenObj);
            dragonTween.Dragonfoot = Obj("Dragonfoot", dragonBody.transform).transform;
            // The tween object is activated only after Dragonfoot is set, so its script sees the
            // anchor when it wakes.
            tweenObj.SetActive(true);
            dragonTween.PlayerMgr = pm;
            gameMgr.DTctr = dragonTween;
            gameMgr.PlayerMgr = pm;
            // The god behaviour reaches the dragon tween directly.
            pm.GodBehavius.GetComponent<GodBehavious>().dctr = dragonTween;
            // The green and black dragons sit on Behaviours. The pickup dragon, also a
            // GreenDragon, has its own child under gm.
            GreenDragon green = Dragon<GreenDragon>(behaviours, "GreenDragon", pm, dragonTween);
            BalckDragon black = Dragon<BalckDragon>(behaviours, "BlackDragon", pm, dragonTween);
            GreenDragon pickupDragon = Dragon<GreenDragon>(Obj("PickupDragon", gm.transform), "PickupDragon", pm, dragonTween);
            chests.mGreenDragon = green;
            chests.mBlackDragon = black;
            // Each chest reward is a disabled script that ChestMgr enables when that reward comes
            // up.
            chests.mDragonBoots = Add<DragonBoots>(behaviours, false);
            chests.mMegaCoin = Add<MegaCoin>(behaviours, false);
            chests.mScoreX5 = Add<ScoreX5>(behaviours, false);
            chests.mReleaseCharacter = Add<ReleaseCharacter>(behaviours, false);
            chests.mHeart = Add<Heart>(behaviours, false);
            Armor armor = Add<Armor>(behaviours, false);
            // The armor's two PlayerManager fields point at the same manager. Its DeathTrigger is
            // the runner's DeathTrig.
            armor.PlayerMgr = armor.mPlayerMgr = pm;
            armor.DeathTrigger = pm.DeathTrig;
            // The shield object starts hidden under gm.
            armor.mArmor = Obj("ArmorShield", gm.transform, false).transform;
            pickUps.mArmor = armor;
            CoinsX2 coinsX2 = Add<CoinsX2>(behaviours, false);
            coinsX2.PlayerMgr = pm;
            coinsX2.Effect = Add<DoubleCoinEffect>(Obj("DoubleCoinEffect", rootT));
            pickUps.mCoinsX2 = coinsX2;
            ScoreX2 scoreX2 = Add<ScoreX2>(behaviours, false);
            scoreX2.PlayerMgr = pm;
            scoreX2.Effect = Add<DoubleScoreEffect>(Obj("DoubleScoreEffect", rootT));
            // The x5 score and the x2 score share one effect object.
            chests.mScoreX5.GetComponent<ScoreX5>().Effect = scoreX2.Effect;
            pickUps.mScoreX2 = scoreX2;
            // The timed magnet script switches the magnet zone on and off through mMagent.
            magnet timedMagnet = Add<magnet>(behaviours, false);
            timedMagnet.PlayerMgr = pm;
            timedMagnet.NormalCoinCollect = collector.transform;
            timedMagnet.mMagent = magnetZone.transform;
            pickUps.mMagnet = timedMagnet;
            pickUps.mDragon = pickupDragon;
            // Each upgrade ability is a disabled script under the ability manager.
            abilities.FIRST_2_REVIVES_ARE_FREE = Add<first_2_Revive_Free>(behaviours, false);
            abilities.IMMUNE_TO_FIRE = Add<Immune_Fire>(behaviours, false);
            abilities.RUN_UNDER_SLIDING_OB = Add<Immune_Slide_Ob>(behaviours, false);

            // The random item links power-ups and chests: PowerUpMgr holds it, and NewProp's props
            // pick from it.
            RandomItem item = Add<RandomItem>(Obj("RandomItem", rootT));
            item.mPickUpMgr = powerUps;
            powerUps.mChestMgr = chests;
            powerUps.mPickupMgr = pickUps;
            powerUps.randomItem = item;
            powerUps.playerMgr = pm;

            // Touch input.
            TouchScreen touch = Add<TouchScreen>(Obj("TouchScreen", rootT));
            // The touch script drives the runner and is shared by Game, PlayerManager and the
            // runner.
            touch.playerRunner = runner;
            game.ts = touch;
            pm.ts = touch;
            runner.ts = touch;

            // The tutorial manager gets its notice and the PlayerManager here; the cell manager
            // follows once the road exists.
            ToturialMgr tutorial = Add<ToturialMgr>(Obj("ToturialMgr", rootT));
            tutorial.mMtf = Add<ToturialNtf>(Obj("ToturialNtf", rootT));
            tutorial.PlayerMgr = pm;

            // The road.
            GameObject road = Obj("CellManager", rootT, false);
            // The road is created inactive and tagged CellManager, so scripts can find it by tag.
            road.tag = "CellManager";
            CellManager cells = Add<CellManager>(road);
            cells.playerMgr = pm;
            // Road assigns every tile prefab before any script that holds cells wakes.
            Road(cells);
            pm.mcellmgr = cells;
            runner.cellManager = cells;
            tutorial.mCellMgr = cells;
            game.cellManager = cells;
            gameMgr.cellManager = cells;

            // The wolf manager and the crash-into-tree death are both wired to the same
            // WolfPlayerMgr.
            WolfPlayerMgr wolf = Add<WolfPlayerMgr>(Obj("Wolf", rootT));
            wolf.PlayerMgr = pm;
            wolf.mCellMgr = cells;
            pm.WolfMgr = wolf;
            pm.CrashedInWolf.GetComponent<CrashedWolftree>().WMgr = wolf;

            // The managers.
            GameObject managers = Obj("Managers", rootT);
            // The stats, data and boost managers share the Managers object, which is active from
            // the start.
            PlayerStats stats = Add<PlayerStats>(managers);
            Add<StaticVars>(managers);
            Add<PlayerStorePowerUpData>(managers);
            Add<PlayerUtilityData>(managers);
            BoostUIAnim boost = Add<BoostUIAnim>(managers);
            // The instant coins and score banners are hidden until a burst of them ends.
            boost.mInstantCoin.gameObject.SetActive(false);
            // Both burst banners start hidden.
            boost.mInstantScore.gameObject.SetActive(false);
            // The quest manager object starts inactive, so its script wakes only after QuestObj
            // and all 56 checkers are set.
            QuestDataMgr questMgr = Add<QuestDataMgr>(Obj("QuestDataMgr", rootT, false));
            questMgr.QuestObj = Obj("QuestObj", questMgr.transform).transform;
            questMgr.QuestCheckLogicBody = Checkers();
            questMgr.gameObject.SetActive(true);
            // QuestManager reads the same PlayerStats that sits on Managers.
            QuestManager quests = Add<QuestManager>(managers);
            quests.playerStats = stats;
            game.questManager = quests;
            game.playermgr = pm;
            game.pm = powerUps;
            game.mGameMgr = gameMgr;

            // The UI.
            GameObject uiRoot = Obj("UIRoot", rootT, false);
            // The UI root stays inactive until the end of Game, so LoadUI and MyUIMgr wake with
            // every reference in place.
            MyUIMgr uiMgr = Add<MyUIMgr>(uiRoot);
            game.ui = uiMgr;
            LoadUI load = Add<LoadUI>(uiRoot);
            GameObject panelRoot = Obj("PanelRoot", uiRoot.transform);
            // UICommon and UIDataMgr are added disabled, and LoadUI receives both.
            UICommon common = Add<UICommon>(panelRoot, false);
            UIDataMgr data = Add<UIDataMgr>(panelRoot, false);
            // Statu starts as six empty slots.
            data.Statu = new GameObject[6];
            PanelSubmitName login = Add<PanelSubmitName>(Obj("PanelLogin", panelRoot.transform, false));
            // The name field's UIInput and its UILabel share one object, and login.Label is that
            // same label. This is the text field Play.Type finds.
            UIInput nameInput = Obj("InputName", login.transform).AddComponent<UIInput>();
            nameInput.label = login.Label = nameInput.gameObject.AddComponent<UILabel>();
            login.BtnOK = Button(login.transform, "SubmitName", login.gameObject);
            login.BtnCancel = Button(login.transform, "SubmitNameCancel", login.gameObject);
            // The chest info popup is an empty object that State shows by name.
            Obj("PanelChestInfo", panelRoot.transform, false);
            Add<PanelProfilePrize>(Obj("PanelProfilePrize", panelRoot.transform, false));
            // The in-game page is built here, not loaded, and starts hidden.
            GameObject hud = Obj(Pages[1], panelRoot.transform, false);
            PanelMainGame main = Add<PanelMainGame>(hud);
            Transform preItems = Obj("PanelPreItems", hud.transform).transform;
            // The abilities sit at PanelMainGame/PanelPreItems/Ability0 and onward, the paths that
            // the Buttons table resolves under UICommon.
            for (int i = 0; i < main.Abilities.Length; i++) main.Abilities[i] = Obj("Ability" + i, preItems);
            GameObject resume = Obj("PanelGameResume", hud.transform, false);
            uiMgr.m_Score = Obj("LabelScore", hud.transform).AddComponent<UILabel>();
            uiMgr.m_Coins = Obj("LabelCoins", hud.transform).AddComponent<UILabel>();
            Obj("LabelResumCountdown", resume.transform).AddComponent<UILabel>();
            // The range slider starts at 0.
            Obj("RangeBarSlider", hud.transform).AddComponent<UISlider>().sliderValue = 0f;
            // The title page is active from the start; Play.Boot waits for it.
            GameObject title = Obj(Pages[10], panelRoot.transform);
            Add<UIPanelTitleSwitch>(title);
            // The prize notice on the title page starts hidden.
            title.transform.Find("Panel/AnchorBottom/Offset/PanelRank/PrizeNotify").gameObject.SetActive(false);
            load.mUICommon = common;
            load.mUIDataMgr = data;
            load.Page1 = hud.transform;
            load.Page10 = title.transform;
            // LoadUI gets copies of the page lists, so changes it makes do not reach Scene's
            // arrays.
            load.UISection = (string[])Pages.Clone();
            load.UiNotPaged = (string[])NotPaged.Clone();
            // The data, quest, notification, network and prize managers are added disabled; LoadUI
            // holds them through these fields.
            load.mData = Add<_Data>(managers, false);
            load.mQuestData = Add<QuestData>(managers, false);
            load.mPntfMgr = Add<PushNotificationManager>(managers, false);
            load.NetWMgr = Add<NetworkManager>(managers, false);
            load.mPrizeAward = Add<PrizeAward>(managers, false);
            load.PcAnim = Add<ProfileSelectCharacterAnim>(Obj("ProfileAnim", rootT));
            DebugMgr debug = Add<DebugMgr>(Obj("DebugMgr", rootT));
            debug.mfps = Add<FPS>(Obj("FPS", rootT), false);
            debug.debugPanel = Obj("PanelDebug", panelRoot.transform, false).transform;
            // The debug panel's two checkboxes report to DebugMgr.
            debug.FpsCheckbox = Checkbox(debug.debugPanel, "EnableFps", debug.gameObject);
            debug.LevelNtfCheckBox = Checkbox(debug.debugPanel, "EnableLeveLNtf", debug.gameObject);
            // Activation order matters: the UI first, then the road, then the runner, which wakes
            // last with the road and UI already awake.
            uiRoot.SetActive(true);
            road.SetActive(true);
            gm.SetActive(true);
        }

        /// <summary>The object that carries a script of this type in the main prefab.</summary>
        static GameObject TargetOf(Type t, GameObject root)
        {
            // Returns the object of the first script, inactive ones included, that is an instance
            // of t or a subclass. If none matches, the result is null and the button has no
            // target.
            MonoBehaviour c = Array.Find(root.GetComponentsInChildren<MonoBehaviour>(true), m => t.IsInstanceOfType(m));
            return c == null ? null : c.gameObject;
        }

        static T Death<T>(GameObject holder, PlayerManager pm) where T : MonoBehaviour
        {
            T b = Add<T>(holder, false);
            // Looks for a public field named PlayerMgr first, then PlayerMger.
            System.Reflection.FieldInfo f = typeof(T).GetField("PlayerMgr") ?? typeof(T).GetField("PlayerMger");
            // The value is set only when the field's type is exactly PlayerManager; any other
            // field is left alone.
            if (f != null && f.FieldType == typeof(PlayerManager)) f.SetValue(b, pm);
            return b;
        }

        static T Dragon<T>(GameObject holder, string name, PlayerManager pm, DragonTweenCtr tween) where T : Dragon
        {
            T d = Add<T>(holder, false);
            // Every public field of type PlayerManager or DragonTweenCtr is filled, whatever its
            // name.
            System.Reflection.FieldInfo[] fields = typeof(T).GetFields();
            foreach (System.Reflection.FieldInfo f in fields)
            {
                if (f.FieldType == typeof(PlayerManager)) f.SetValue(d, pm);
                if (f.FieldType == typeof(DragonTweenCtr)) f.SetValue(d, tween);
            }
            return d;
        }

        static MonoBehaviour[] Checkers()
        {
            // There are 56 checkers, one per QuestCheckers entry, in the same order.
            MonoBehaviour[] bodies = new MonoBehaviour[56];
            for (int i = 0; i < bodies.Length; i++)
            {
                // Each checker gets an empty prefab under Quests/ with its name.
                GameObject go = Engine.Prefab("Quests/" + QuestCheckers[i], null);
                // The script type is found by name in the game's assembly; GetType with
                // throwOnError set to true throws if a name has no type.
                bodies[i] = (MonoBehaviour)go.AddComponent(typeof(Game).Assembly.GetType(QuestCheckers[i], true));
                // Checkers start disabled; QuestDataMgr receives all of them in QuestCheckers
                // order.
                bodies[i].enabled = false;
            }
            return bodies;
        }

        /// <summary>One character: what PlayerManager clones for each entry of Players.</summary>
        static GameObject Character(string name, int id)
        {
            return Engine.Prefab("Characters/" + name, c =>
            {
                // The character is on the player layer, with Id as given and the controllers the
                // runner scripts look for.
                c.layer = PlayerLayer;
                c.AddComponent<PlayerInfo>().Id = id;
                c.AddComponent<Animation>();
                c.AddComponent<CharacterController>();
                c.AddComponent<ThirdPersonController>();
                c.AddComponent<ThirdPersonCamera>();
                c.AddComponent<HideAndSHowPlayer>();
                c.AddComponent<PlayerToolKit>();
            });
        }

        // ---- the road ----

        /// <summary>Every tile the road draws from, each its own prefab: turns where the name says so, straights elsewhere.</summary>
        static void Road(CellManager cells)
        {
            cells.forestTileStartHouse = Tile("forestTileStartHouse", start: true);
            cells.forestTileHilljump = Tile("forestTileHilljump");
            cells.forestTileHillupdown = Tile("forestTileHillupdown");
            cells.forestTileHillcurve = Tile("forestTileHillcurve");
            cells.forestTileBridge = Tile("forestTileBridge");
            cells.forestTileTunnel = Tile("forestTileTunnel");
            // A turn's kind decides its branches: LL has only a left branch, LR only a right
            // branch, and T has both.
            cells.forestTileTurn_LFH = Tile("LL_forestTurn", "LL");
            cells.forestTileTurn_RFH = Tile("LR_forestTurn", "LR");
            cells.forestTileTurn_TB = Tile("T_forestTurnTB", "T");
            cells.forestTileTurn_Y = Tile("T_forestTurnY", "T");
            cells.forestTilestraight = Tile("forestTilestraight");
            cells.Lava_2M_Left = Tile("Lava_2M_Left");
            cells.Lava_B_LL = Tile("Lava_B_LL");
            cells.Lava_619 = Tile("Lava_619");
            cells.Lava_534 = Tile("Lava_534");
            cells.Lava_Long_MidBroken = Tile("Lava_Long_MidBroken");
            cells.Lava_Long_OneSide_L = Tile("Lava_Long_OneSide_L");
            cells.Lava_Long_OneSide_R = Tile("Lava_Long_OneSide_R");
            cells.Lava_IN = Tile("lava_in_forest");
            cells.Lava_OUT = Tile("lava_out_forest");
            // Entering and leaving lava: the entry and exit tiles' triggers turn the lava road (lane hops) on and off.
            cells.Lava_IN.GetComponent<TileMarker>().CellTrigger.GetComponent<CellCreateTrig>().IsLavaIn = true;
            cells.Lava_OUT.GetComponent<TileMarker>().CellTrigger.GetComponent<CellCreateTrig>().IsLavaOut = true;
            cells.skyTileCombine1 = Tile("skyTileCombine1");
            cells.skyTileCombine2 = Tile("skyTileCombine2");
            cells.skyTileCombine3 = Tile("skyTileCombine3");
            cells.skyTileCombine4 = Tile("skyTileCombine4");
            cells.skyTileCombine5 = Tile("skyTileCombine5");
            cells.skyTileCombine6 = Tile("skyTileCombine6");
            cells.skyTileCombine7 = Tile("skyTileCombine7");
            cells.skyTileIn = Tile("skyTileIn");
            cells.skyTileOUT = Tile("skyTileOUT");
            cells.SkyTileInCastle = Tile("SkyTileInCastle");
            cells.castleTileIn = Tile("castleTileIn");
            cells.castleTileOut = Tile("castleTileOut");
            cells.castleTileSideL = Tile("castleTileSideL");
            cells.castleTileLiberary = Tile("castleTileLiberary");
            cells.castleTileMainT = Tile("castleTileMainT");
            cells.castleTileCorridor1 = Tile("castleTileCorridor1");
            cells.castleTileCorridor2 = Tile("castleTileCorridor2");
            cells.castleTileTowerT = Tile("castleTileTowerT");
            cells.castleTileGreatHall = Tile("castleTileGreatHall");
            cells.castleTilegardenL = Tile("castleTilegardenL");
            cells.castleTilegardenstraight = Tile("castleTilegardenstraight");
            cells.castleTilegardenT = Tile("castleTilegardenT");
            cells.castleTileCombine = Tile("castleTileCombine");
            cells.CastleTileInSky = Tile("CastleTileInSky");
            cells.ForestTileCoinEnter = Tile("ForestTileCoinEnter");
            cells.ForestTileCoin1 = Tile("ForestTileCoin1");
            cells.ForestTileCoin2 = Tile("ForestTileCoin2");
            cells.ForestTileCoin3 = Tile("ForestTileCoin3");
            cells.ForestTileCoin4 = Tile("ForestTileCoin4");
            cells.ForestTileCoinT = Tile("ForestTileCoinT");
            cells.ForestTileCoinExit = Tile("ForestTileCoinExit");
            // The wolf stop goes on the plain forest straight, with the coin road's enter and exit
            // tiles.
            WolfSection(cells.forestTilestraight, cells.ForestTileCoinEnter, cells.ForestTileCoinExit);
            // Each tutorial tile teaches one move, which its ToturialType selects.
            cells.NomorlToturialRoad = TutorialTile("ToturialRoadNormal", ToturialType.NONE);
            cells.LLToturialRoad = TutorialTile("ToturialRoadLL", ToturialType.TURNLEFT);
            cells.LRToturialRoad = TutorialTile("ToturialRoadLR", ToturialType.TURNRIGHT);
            cells.Jump1ToturialRoad = TutorialTile("ToturialRoadJump1", ToturialType.JUMP);
            cells.Jump2ToturialRoad = TutorialTile("ToturialRoadJump2", ToturialType.JUMP2);
            cells.Slide1ToturialRoad = TutorialTile("ToturialRoadSlide1", ToturialType.SLIDE);
            cells.Slide2ToturialRoad = TutorialTile("ToturialRoadSlide2", ToturialType.SLIDE2);
            cells.DodgeToturialRoad = TutorialTile("ToturialRoadDodge", ToturialType.DODGE);
            cells.LavaToturialRoadL = TutorialTile("ToturialRoadLavaL", ToturialType.SWIPL);
            cells.LavaToturialRoadR = TutorialTile("ToturialRoadLavaR", ToturialType.SWIPR);
        }

        /// <summary>
        /// A tile 10 long from its start marker: waypoints every 2.5, a trigger that asks for the next
        /// tile. A turn stops its waypoints at the junction 5 in, where its branches go off left
        /// (endMarker1) and right (endMarker2) with their own waypoints and triggers.
        /// </summary>
        public static GameObject Tile(string name, string kind = "straight", bool start = false)
        {
            return Engine.Prefab("Tiles/" + name, root =>
            {
                Transform t = root.transform;
                TileMarker marker = root.AddComponent<TileMarker>();
                marker.startMarker = At("startMarker", t, 0, 0);
                // Any kind other than straight is a turn. A straight gets four waypoints (z 0,
                // 2.5, 5 and 7.5); a turn gets three, up to the junction at z 5.
                bool turn = kind != "straight";
                int count = turn ? 3 : 4;
                marker.waypoints = new Transform[count];
                for (int i = 0; i < count; i++) marker.waypoints[i] = At("wp" + i, t, 0, i * 2.5f);
                if (!turn)
                {
                    // A straight ends at z 10. Its CellTrigger sits halfway, at z 5, and spans the
                    // road 3 wide and 1 deep.
                    marker.endMarker1 = At("endMarker1", t, 0, 10);
                    marker.CellTrigger = RoadTrigger(t, "CellTrigger", 0, 5, 0);
                }
                else
                {
                    // The turn's own trigger box, 3 by 4 by 5 and centred 2.5 ahead, covers the
                    // tile's first half. Camturntrig sits with it on the root.
                    Box(root, new Vector3(0, 0, 2.5f), new Vector3(3, 4, 5), true);
                    root.AddComponent<Camturntrig>();
                    // The left branch is built before the right, so a T turn's CellTrigger is its
                    // left trigger.
                    if (kind != "LR") marker.endMarker1 = Branch(marker, t, -1);
                    if (kind != "LL") marker.endMarker2 = Branch(marker, t, 1);
                    // A wall 8 ahead, with a crash trigger, catches a runner that keeps going
                    // straight past the junction.
                    GameObject wall = Obj("Wall", t);
                    wall.transform.localPosition = new Vector3(0, 0, 8);
                    Box(wall, Vector3.zero, new Vector3(3, 4, 1), true);
                    wall.AddComponent<CrashedTriger>();
                }
                if (start)
                {
                    // Only the start tile gets the player's and the camera's start points. The
                    // camera starts 2 behind.
                    StartRoadInFo info = root.AddComponent<StartRoadInFo>();
                    info.PlayerStartP = At("PlayerStartP", t, 0, 0);
                    info.CamStartP = At("CamStartP", t, 0, -2);
                    root.AddComponent<Animation>();
                }
            });
        }

        /// <summary>
        /// The wolf section: a forest tile on which, after a minute of play, the wolf waits (RandomWolf
        /// shows it: a WolfTrigger that lays the coin road on from the tile's end, then the wolf the
        /// runner mounts, RideWolfTrigger); the coin road's first tile, with a tree in its left lane
        /// (wolfExitTrigger); and the coin road's exit tile, where the runner gets off.
        /// </summary>
        static void WolfSection(GameObject wolfTile, GameObject enter, GameObject exit)
        {
            RandomWolf random = wolfTile.AddComponent<RandomWolf>();
            random.tm = wolfTile.GetComponent<TileMarker>();
            // The wolf tile uses the tile's own CellTrigger.
            random.CellcreateTs = random.tm.CellTrigger;
            random.rLandScript = wolfTile.AddComponent<RandomLandScape>();
            random.rLandScript.mRandomChoseOnePiece = false;
            // The wolf and its two triggers start hidden under the tile until RandomWolf shows
            // them.
            random.Wolf = Obj("Wolf", wolfTile.transform, false).transform;
            // The WolfTrigger comes first, at z 4, and the mount comes second, at z 6.
            Piece(random.Wolf, "WolfTrigger", new Vector3(0, 0, 4), new Vector3(3, 4, 1)).AddComponent<WolfTrigger>();
            RideWolfTrigger mount = Piece(random.Wolf, "RideWolf", new Vector3(0, 0, 6), new Vector3(3, 4, 1)).AddComponent<RideWolfTrigger>();
            mount.RoadWolf = Obj("RoadWolf", random.Wolf).transform;
            // The tree sits in the left lane (x -2) of the coin road's first tile. Its trigger is
            // half a unit wide and one unit tall.
            Piece(enter.transform, "Tree", new Vector3(-2, 0.5f, 3), new Vector3(0.5f, 1f, 0.5f)).AddComponent<wolfExitTrigger>();
            // The exit tile uses the same RideWolfTrigger, with Exit set so it dismounts.
            Piece(exit.transform, "GetOffWolf", new Vector3(0, 0, 1), new Vector3(3, 4, 1)).AddComponent<RideWolfTrigger>().Exit = true;
        }

        static GameObject Piece(Transform tile, string name, Vector3 at, Vector3 size)
        {
            // Puts a trigger box of the given size at a local position on the tile.
            GameObject go = Obj(name, tile);
            go.transform.localPosition = at;
            Box(go, Vector3.zero, size, true);
            return go;
        }

        /// <summary>
        /// A tutorial tile: a hint as the runner enters, the obstacle its lesson is about half way,
        /// and the step trigger at its end. The turn lessons bend their own waypoints.
        /// </summary>
        static GameObject TutorialTile(string name, ToturialType type)
        {
            return Engine.Prefab("Tiles/" + name, root =>
            {
                Transform t = root.transform;
                TileMarker marker = root.AddComponent<TileMarker>();
                marker.startMarker = At("startMarker", t, 0, 0);
                // side is -1 for a left-turn lesson, 1 for a right-turn lesson and 0 for the rest.
                int side = type == ToturialType.TURNLEFT ? -1 : type == ToturialType.TURNRIGHT ? 1 : 0;
                List<Transform> wps = new List<Transform>();
                // A turn lesson keeps three straight waypoints, then bends sideways at z 5. For a
                // left turn, wp3 is at x -2.5 and wp4 at x -5.
                for (int i = 0; i < 3; i++) wps.Add(At("wp" + i, t, 0, i * 2.5f));
                if (side == 0) wps.Add(At("wp3", t, 0, 7.5f));
                else for (int i = 1; i <= 2; i++) wps.Add(At("wp" + (2 + i), t, side * 2.5f * i, 5));
                marker.waypoints = wps.ToArray();
                // A turn lesson exits 7.5 to the side at z 5, turned 90 degrees toward that side.
                marker.endMarker1 = side == 0 ? At("endMarker1", t, 0, 10) : At("endMarker1", t, side * 7.5f, 5, side * 90f);
                ToturialRoad road = root.AddComponent<ToturialRoad>();
                road.type = type;
                // Only the two swipe lessons are lava lessons, and only they get LavaL and LavaR.
                road.isLava = type == ToturialType.SWIPL || type == ToturialType.SWIPR;
                if (road.isLava)
                {
                    road.LavaL = Obj("LavaL", t).transform;
                    road.LavaR = Obj("LavaR", t).transform;
                }
                GameObject hint = Obj("Hint", t);
                hint.transform.localPosition = new Vector3(0, 0, 1);
                Box(hint, Vector3.zero, new Vector3(3, 4, 1), true);
                ToturialTrigger tip = hint.AddComponent<ToturialTrigger>();
                // Every lesson shows an arrow except dodge and the plain road.
                tip.ArrowTrigger = type != ToturialType.DODGE && type != ToturialType.NONE;
                // Jump lessons point up, slide lessons down, and left turn or left swipe left.
                // Every other case points right, though dodge and the plain road show no arrow.
                tip.mArrowDir = type == ToturialType.JUMP || type == ToturialType.JUMP2 ? ARROWDIR.UP
                    : type == ToturialType.SLIDE || type == ToturialType.SLIDE2 ? ARROWDIR.DOWM
                    : type == ToturialType.TURNLEFT || type == ToturialType.SWIPL ? ARROWDIR.LEFT : ARROWDIR.RIGHT;
                // The dodge lesson shows the tilt text instead of an arrow.
                tip.IsTitleDevice = type == ToturialType.DODGE;
                tip.Discript = type == ToturialType.DODGE ? "TILT TO DODGE" : "";
                // All obstacles are at z 5. The jump bar spans y 0 to 0.2 and the slide bar y 0.5
                // to 1.5. The dodge post is 0.1 wide in the middle of the road.
                if (type == ToturialType.JUMP || type == ToturialType.JUMP2) Obstacle(t, new Vector3(0, 0.1f, 5), new Vector3(3, 0.2f, 0.3f));
                if (type == ToturialType.SLIDE || type == ToturialType.SLIDE2) Obstacle(t, new Vector3(0, 1f, 5), new Vector3(3, 1f, 0.3f));
                if (type == ToturialType.DODGE) Obstacle(t, new Vector3(0, 0.5f, 5), new Vector3(0.1f, 1f, 0.3f));
                GameObject step = Obj("StepTrigger", t);
                // On a straight lesson the step trigger is a wall across the road at z 9. On a
                // turn lesson it stands 6 to the side at z 5, turned to face the branch, and is 20
                // long so the runner cannot miss it.
                step.transform.localPosition = side == 0 ? new Vector3(0, 0, 9) : new Vector3(side * 6f, 0, 5);
                Box(step, Vector3.zero, side == 0 ? new Vector3(20, 4, 0.5f) : new Vector3(0.5f, 4, 20), true);
                step.AddComponent<ToturialStepTrigger>();
            });
        }

        static void Obstacle(Transform tile, Vector3 at, Vector3 size)
        {
            // A crash trigger box at the given place on the tile.
            GameObject o = Obj("Obstacle", tile);
            o.transform.localPosition = at;
            Box(o, Vector3.zero, size, true);
            o.AddComponent<CrashedTriger>();
        }

        /// <summary>
        /// One branch of a turn: its waypoints (short of its exit marker, where the next tile's first
        /// waypoint is), its exit marker and the trigger that builds on from it.
        /// </summary>
        static Transform Branch(TileMarker marker, Transform t, int side)
        {
            // The branch's waypoints hang under a parent at the junction, at z 5.
            Transform wps = At(side < 0 ? "LchildWaypoint" : "RchildWaypoint", t, 0, 5);
            // The waypoints sit at 1.25, 3.75 and 6.25 to the side; the left branch uses negative
            // x.
            for (int i = 1; i <= 3; i++) At((side < 0 ? "L" : "R") + i, wps, side * (2.5f * i - 1.25f), 0);
            if (side < 0) marker.LchildWaypoint = wps; else marker.RchildWaypoint = wps;
            // The branch trigger stands 4 to the side at the junction. With a non-zero side,
            // RoadTrigger makes it 1 wide and 3 deep, facing the branch.
            Transform trigger = RoadTrigger(t, side < 0 ? "LeftTrigger" : "RightTrigger", side * 4f, 5, side);
            // Only the first branch built becomes CellTrigger, so a T turn keeps its left trigger
            // there.
            if (marker.CellTrigger == null) marker.CellTrigger = trigger;
            // The exit lies a waypoint's step past the branch's last waypoint, as a straight tile's end does, so
            // the next tile's first waypoint is not on top of it (the runner would find no heading there).
            return At(side < 0 ? "endMarker1" : "endMarker2", t, side * 10f, 5, side * 90f);
        }

        static Transform RoadTrigger(Transform tile, string name, float x, float z, int side)
        {
            GameObject go = Obj(name, tile);
            go.transform.localPosition = new Vector3(x, 0, z);
            // A straight's trigger (side 0) is 3 across and 1 deep. A branch trigger swaps these
            // two sizes to face sideways.
            Box(go, Vector3.zero, new Vector3(side == 0 ? 3 : 1, 4, side == 0 ? 1 : 3), true);
            CellCreateTrig trig = go.AddComponent<CellCreateTrig>();
            // isLT marks a turn's branch trigger, and TriggrSide keeps its direction (-1 left, 1
            // right).
            trig.isLT = side != 0;
            trig.TriggrSide = side;
            return go.transform;
        }

        /// <summary>
        /// Gives the pages loaded from Resources their buttons, aimed at the scripts in the scene, as
        /// the scene's pages are wired. Runs once the UI has loaded.
        /// </summary>
        public static void WireButtons()
        {
            // The search root is the top of UICommon's hierarchy, the main prefab, so TargetOf
            // finds scripts on any of its objects.
            GameObject root = UICommon.instance.transform.root.gameObject;
            foreach (object[] b in Buttons)
            {
                // An int entry is an index into g_arrayPages; a string entry is a path under
                // UICommon, such as PanelDebug.
                Transform page = b[0] is int ? UICommon.instance.g_arrayPages[(int)b[0]].transform : UICommon.instance.transform.Find((string)b[0]);
                // A handler whose button already exists is skipped. This leaves the checkboxes and
                // buttons built earlier alone and stops a second call from adding duplicates.
                if (!HasChild(page, "Button_" + b[1])) Button(page, (string)b[1], TargetOf((Type)b[2], root));
            }
        }

        static bool HasChild(Transform t, string name)
        {
            // Only direct children are checked, not deeper descendants.
            foreach (Transform c in t) if (c.name == name) return true;
            return false;
        }

        // ---- props ----

        public static readonly string[] PropNames = { "Coin", "PowerUp", "Chest", "Obstacle", "CutHalf", "FallDown", "Water", "Spiky", "Fire", "Lava", "RollRun" };

        /// <summary>A new prop of that name, out of the runner's way until the physics delivers it.</summary>
        public static GameObject NewProp(string name)
        {
            GameObject prop = null;
            switch (name)
            {
                case "Coin":
                    // The coin is only an object on the coin layer with its trigger box; the
                    // runner's coin collector does the rest.
                    prop = Obj("Coin", null, true, CoinLayer);
                    break;
                case "PowerUp":
                    // The prop is created inactive so that RandomPickUp wakes only after its four
                    // references are set. This needs the game loaded, because each Instance is
                    // used directly.
                    prop = Obj("PowerUp", null, false, 0);
                    RandomPickUp pickup = prop.AddComponent<RandomPickUp>();
                    pickup.Item = PowerUpMgr.Instance.randomItem;
                    pickup.Pmgr = PickUpMgr.Instance;
                    pickup.PlayerMgr = PlayerManager.Instance;
                    pickup.Banim = BoostUIAnim.Instance;
                    prop.SetActive(true);
                    break;
                case "Chest":
                    // The chest follows the same pattern: inactive until the random item, chest
                    // manager and player manager are set.
                    prop = Obj("Chest", null, false, 0);
                    RandomChest chest = prop.AddComponent<RandomChest>();
                    chest.Item = PowerUpMgr.Instance.randomItem;
                    chest.mchestMgr = ChestMgr.Instance;
                    chest.PlayerMgr = PlayerManager.Instance;
                    prop.SetActive(true);
                    break;
                // Every hazard is a bare object with its trigger script.
                case "Obstacle": prop = Hazard<CrashedTriger>(name); break;
                case "CutHalf": prop = Hazard<CutHalfTrigger>(name); break;
                case "FallDown": prop = Hazard<FallDownTriger>(name); break;
                case "Water": prop = Hazard<FallInToWaterTriger>(name); break;
                case "Spiky": prop = Hazard<SpikyTriger>(name); break;
                case "Fire": prop = Hazard<FireTrig>(name); break;
                case "Lava": prop = Hazard<fallinLavaTrigger>(name); break;
                case "RollRun": prop = Hazard<RollRunTrigger>(name); break;
            }
            // An unknown name gives null, and Play.Touch then lists PropNames.
            if (prop == null) return null;
            // Placed far below the road, so Play.Triggers never finds it overlapping the runner.
            prop.transform.position = new Vector3(0, -1000, 0);
            // The unit trigger box is added after the scripts; Play.Touch uses it as the trigger
            // side of each pair.
            Box(prop, Vector3.zero, Vector3.one, true);
            return prop;
        }

        /// <summary>A hazard of the road: its trigger, which checks the layer of each of the runner's colliders it meets.</summary>
        static GameObject Hazard<T>(string name) where T : MonoBehaviour
        {
            // The hazard object is active from the start, on layer 0.
            GameObject prop = Obj(name, null, true, 0);
            prop.AddComponent<T>();
            return prop;
        }
    }
}
