/*
 * Builds the level's scene in code and returns its root objects. Build first makes templates under
 * an inactive Prefabs root, then the scene roots. Each root starts inactive through Node.
 * Components are wired to one another by named fields through Add and Set. The roots are switched
 * on only at the end, one after another in list order. Flow, Sprite and Node are small builders
 * that keep this wiring short: Node decides whether an object starts inactive and whether it gets
 * a UI transform, and Set writes fields by name.
 */
using System.Collections.Generic;
using Dreamteck.Forever;
using UnityEngine;
using UnityEngine.UI;

// The level's scene as the editor saves it: objects, components, Inspector values, blank art; prefabs under an inactive root.
// Scene roots wake once the whole scene is built, as Unity wakes a loaded scene.
public static class GameScene
{
    /// <summary>
    /// Returns the same roots it activates at the end; every parentless Node object is among them,
    /// so only Prefabs stays switched off.
    /// </summary>
    public static List<GameObject> Build()
    {
        UnityHost.SetScreen(1080, 1920);
        // Prefabs is never switched on, so everything parented beneath it is inactive in the
        // hierarchy and does not wake while it stays off.
        var prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        // LevelConfig points back at this same LevelFlowConfig, so the two objects reference each
        // other.
        var world = Node("World", prefabs).Add<LevelFlowConfig>();
        world.flowLength = 3;
        world.levelConfig = new LevelConfig
        {
            levelConfig = world, progressPerLevel = 4, levelsBeforeYellow = 2, levelsBeforeRed = 3, addYellowRoads = 1, addRedRoads = 1,
            yellowRoadStrat = 1, redRoadStrat = 2, boosterCarLevels = new List<int>(), decorShopLevels = new List<int>(),
            enemies = new List<LevelEnemy> { new LevelEnemy { cars = new List<CarType> { CarType.Car, CarType.Bike } } }
        };
        var road = Node("Road", prefabs).Add<LevelSegment>();
        var yellow = Node("YellowRoad", prefabs).Add<LevelSegment>();
        var red = Node("RedRoad", prefabs).Add<LevelSegment>();
        // Every flow reuses the single Road segment for all its parts: Tutorial and RandomRound
        // list it three times, FinishRound twice.
        LevelFlow tutorial = Flow("Tutorial", prefabs, world, LevelType.Level, false, road, road, road);
        LevelFlow finish = Flow("FinishRound", prefabs, world, LevelType.Finish, true, road, road);
        LevelFlow random = Flow("RandomRound", prefabs, world, LevelType.Level, false, road, road, road);
        // Replaces the empty prefabFlow that Flow gave RandomRound with FinishRound and
        // RandomRound itself, and adds the yellow and red road segments.
        random.Set(("prefabFlow", new List<LevelFlow> { finish, random }), ("yellowRoad", yellow), ("redRoad", red));

        // LevelGenerator sits under Prefabs with Level and Finish children; its playerLink is the
        // Runner inside PlayerHolder, and its generateHolder starts on the Tutorial flow.
        var generator = Node("LevelGenerator", prefabs).Add<LevelGenerator>();
        Node("Level", generator.transform);
        Node("Finish", generator.transform);
        var holder = Node("PlayerHolder");
        var car = Node("Car", holder.transform);
        generator.playerLink = Node("Runner", holder.transform).Add<Runner>();
        generator.generateHolder.getGenerator = tutorial;
        holder.Add<PlayerHolder>(("player", car));
        var shields = new List<GameObject>();
        // Three shields, each inactive with 100 armor; the same list later becomes
        // ShieldsPositions of the Car_1 decor entry given to PlayerMotion.
        for (int i = 0; i < 3; i++)
        {
            shields.Add(Node("Shield" + i, car.transform));
            shields[i].Add<Shield>(("armor", 100));
            shields[i].SetActive(false);
        }
        // CarUI and its HP lines are UI nodes, so each carries a RectTransform.
        var carUi = Node("CarUI", car.transform, true);
        var hpLines = new List<Image>();
        // Ten lines, so HealthSystemManager shows ceil(HP fraction × 10) of them, e.g. 45 of 100
        // HP lights 5.
        for (int i = 0; i < 10; i++)
            hpLines.Add(Node("HpLine" + i, carUi.transform, true).Add<Image>());
        var effects = Node("Effects", car.transform).Add<CarEffects>(("armor", Node("Armor", car.transform)), ("armorEffect", Node("ArmorEffect", car.transform)));
        // These names match CarEffects' particle fields, so each field receives a new
        // ParticleSystem made under the Effects node.
        foreach (string fx in new[] { "explode", "shieldEffect", "iderectionalEffect", "iderectionalBack" })
            effects.Set((fx, Node(fx, effects.transform).Add<ParticleSystem>()));
        // HealthSystemManager must exist before CarUI is added, because CarUI receives it as a
        // field in the next statement.
        var health = carUi.Add<HealthSystemManager>(("hpLines", hpLines), ("hpText", Node("HpText", carUi.transform, true).Add<Text>()));
        // PlayerCar takes the CarUI, the effects, a Rigidbody and a Gun child; PlayerMotion then
        // takes this PlayerCar.
        var playerCar = car.Add<PlayerCar>(("ui", carUi.Add<CarUI>(("healthSystemManager", health))), ("effects", effects),
            ("body", car.Add<Rigidbody>()), ("gun", Node("Gun", car.transform)));
        car.Add<PlayerMotion>(("car", playerCar), ("body", Node("Body", car.transform)),
            ("carDecorators", new List<PlayerCarWithDecor> { new PlayerCarWithDecor { type = PlayerCarType.Car_1, ShieldsPositions = shields } }));

        var app = Node("ApplicationManager").Add<ApplicationManager>(("roundsList", new List<LevelFlow> { random }),
            ("config", new ApplicationConfig { abConfigVersion = "A", uiConfig = new ProgressConfig { label = LevelType.World, pointers = new List<LevelPointConfig>() } }));
        // Tutorial and FinishRound form the predefined flow list and RandomRound the random one;
        // this LevelManager gets its restart button later, once the buttons layer exists.
        var level = Node("LevelManager").Add<LevelManager>(("_generatorLink", generator), ("predefFlow", new List<LevelFlow> { tutorial, finish }),
            ("randomFlow", new List<LevelFlow> { random }), ("_basesLinks", new List<EnemyBase>()), ("_decorShops", new List<DecorShop>()));
        var player = Node("PlayerManager").Add<PlayerManager>(("levelsCount", 20), ("difficultyLevelsCount", 10));
        var checkpoints = Node("CheckpointManager").Add<CheckpointManager>();
        // StartPoint is where CheckpointManager.LoadLevel places the player while no checkpoint is
        // stored.
        checkpoints.Set(("startPoint", Node("StartPoint", checkpoints.transform).transform));
        // Three car settings and one sequence of Car, Bike and Boss; Seq sits on the same object
        // as CarsManager.
        var cars = Node("CarsManager").Add<CarsManager>(("carsSettings", new List<CarConfig> { new CarConfig { type = CarType.Car }, new CarConfig { type = CarType.Bike }, new CarConfig { type = CarType.Boss } }));
        cars.gameObject.Add<Seq>(("sequence", new List<CarSequence> { new CarSequence { Element = new List<CarType> { CarType.Car, CarType.Bike, CarType.Boss } } }));

        var colors = new[] { new Color(0.9f, 0.7f, 0.4f), new Color(0.3f, 0.7f, 0.3f), new Color(0.8f, 0.9f, 1f) };
        var presets = new List<ColorPreset>();
        var locations = new List<LocationConfig>();
        // Builds one preset and one location per color through LocationType. For i = 0, 1, 2 this
        // gives Desert, Forest and Snow, NextLocation Forest, Snow and None, and LevelToAppear 0,
        // 10 and 20.
        for (int i = 0; i < colors.Length; i++)
        {
            var location = (LocationType)i;
            // CarBodyAssets is keyed by the preset's own botColor.
            presets.Add(new ColorPreset { name = location.ToString(), Location = location, botColor = colors[i],
                CarBodyAssets = new Dictionary<Color, Material> { { colors[i], new Material { name = "CarBody" + location } } } });
            locations.Add(new LocationConfig { Location = location, NextLocation = i + 1 < colors.Length ? (LocationType)(i + 1) : LocationType.None,
                LevelToAppear = i * 10, PortalPicture = new Sprite { name = "Portal" + location } });
        }
        // presets and charPresets receive the same list object.
        var preset = Node("PresetManager").Add<PresetManager>(("botMat", new Material { name = "Bot" }), ("botCharMat", new Material { name = "BotChar" }),
            ("sandMat", new Material { name = "Sand" }), ("fxDustMat", new Material { name = "FxDust" }), ("presets", presets), ("charPresets", presets),
            ("_locationConfigs", locations));
        // From Easy to Hard the points rise 0, 3, 6 and the rewards 100, 250, 500.
        var missions = Node("MissionManager").Add<MissionManager>(("_difficultyScore", new List<MissionTypeScore>
            {
                new MissionTypeScore { difficulty = MissionDifficulty.Easy, points = 0 },
                new MissionTypeScore { difficulty = MissionDifficulty.Medium, points = 3 },
                new MissionTypeScore { difficulty = MissionDifficulty.Hard, points = 6 }
            }), ("_difficultyRewards", new List<DifficultyReward>
            {
                new DifficultyReward { type = MissionDifficulty.Easy, reward = 100 },
                new DifficultyReward { type = MissionDifficulty.Medium, reward = 250 },
                new DifficultyReward { type = MissionDifficulty.Hard, reward = 500 }
            }));

        var guns = new List<GunBase>();
        var gunConfigs = new List<GunConfig>();
        // Each gun type gets a GunBase template under Prefabs and a matching config. Only the cost
        // differs, from 0 for Stock to 2500 for ZBeam.
        foreach (var (type, cost) in new[] { (GunType.Stock, 0), (GunType.Minigun, 300), (GunType.Plasmagun, 1500), (GunType.ZBeam, 2500) })
        {
            guns.Add(Node(type.ToString(), prefabs).Add<GunBase>(("_type", type)));
            gunConfigs.Add(new GunConfig { type = type, cost = cost, cooldown = 2f, clipSize = 30, damage = 10f, GunName = type.ToString() });
        }
        var gunsManager = Node("GunsManager").Add<GunsManager>(("allGuns", guns), ("_gunConfigs", gunConfigs));
        var boosters = new List<BoosterConfig>();
        var boosterColors = new List<BoosterUIColor>();
        // Four of the six booster types get configs, each capped at 2; only the Gun booster names
        // a gun, Minigun.
        foreach (var type in new[] { BoosterType.Armor, BoosterType.Health, BoosterType.Money, BoosterType.Gun })
        {
            boosters.Add(new BoosterConfig { Condition = new BoosterConfig.BoosterCondition { Type = type, Gun = type == BoosterType.Gun ? GunType.Minigun : GunType.None }, MaxCount = 2 });
            boosterColors.Add(new BoosterUIColor { Type = type });
        }
        var boostersManager = Node("BoostersManager").Add<BoostersManager>(("_boosterConfigs", boosters), ("_boosterUiColors", boosterColors));
        var audio = Node("Audio");
        audio.Add<SoundManager>(("sounds", new List<SoundManager.SoundWithKey>()), ("musicVolume", 0.5f));
        audio.Add<GameAudioManager>();

        // Canvas is a parentless root, so it starts inactive like the others; it and its children
        // pass ui true to carry RectTransforms.
        var canvas = Node("Canvas", null, true);
        canvas.Add<Canvas>();
        canvas.Add<CanvasScaler>();
        var buttons = Node("Buttons", canvas.transform, true);
        // GetComponent finds a RectTransform here only because Buttons was made as a UI node.
        canvas.Add<UIController>(("uiButtonsLayer", buttons.GetComponent<RectTransform>()));
        var vibro = Node("Vibro", buttons.transform, true);
        vibro.Add<NewHaptic>(("onButton", Node("On", vibro.transform, true)), ("offButton", Node("Off", vibro.transform, true)));
        // The settings popup is built under Prefabs and is referenced only through
        // GUIPopupManager's popups list.
        var popup = Node("SettingsPopup", prefabs, true).Add<GUIPopup>(("id", PopupId.Settings), ("transitions", new List<ScreenItemTransition>()));
        var popups = Node("Popups", canvas.transform, true);
        popups.Add<Canvas>();
        popups.Add<CanvasScaler>();
        var fade = Node("Fade", popups.transform, true).Add<Image>();
        popups.Add<GUIPopupManager>(("fade", fade), ("popupsRoot", Node("Root", popups.transform, true).transform), ("fadeTime", 0.2f),
            ("fadeColorFrom", new Color(0f, 0f, 0f, 0f)), ("fadeColorTo", new Color(0f, 0f, 0f, 0.7f)), ("popups", new List<GUIPopup> { popup }));
        // The restart button starts hidden and is handed to LevelManager.
        var restart = Node("RestartLevel", buttons.transform, true);
        restart.SetActive(false);
        level.Set(("restartLevelButton", restart));
        var cursor = Node("Cursor", canvas.transform, true);
        cursor.Add<CursorManager>(("cursor", Sprite("Circle", cursor.transform)), ("pointer", Sprite("Triangle", cursor.transform)));
        canvas.Add<LocalizationManager>();
        // The text starts hidden; InGameText.SetNewText shows it again when it sets new text.
        var inGameText = Node("InGameText", canvas.transform, true).Add<Text>();
        inGameText.gameObject.SetActive(false);
        canvas.Add<InGameText>(("text", inGameText));

        var rig = Node("CameraRig");
        var rotateRoot = Node("RotateRoot", rig.transform).transform;
        // The camera sits under RotateRoot, which also holds the Target and FakeRotate nodes;
        // Unity's Camera.main looks up the MainCamera tag.
        var camera = Node("Main Camera", rotateRoot).Add<Camera>();
        camera.tag = "MainCamera";
        // One linear 0-to-1 curve instance is shared by every curve field below.
        var linear = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        rig.Add<CameraController>(("mainCamera", camera), ("rotateRoot", rotateRoot),
            ("rotateToTargetRoot", Node("Target", rotateRoot).transform), ("fakeRotate", Node("FakeRotate", rotateRoot).transform),
            ("followPosSpeed", 5f), ("followRotateSpeed", 5f), ("nextCarDelaySlowMo", 0.5f), ("nextCarDelay", 1f),
            ("slowMoDownTime", 0.5f), ("slowMoDownCurve", linear), ("slowMoUpTime", 0.5f), ("slowMoUpCurve", linear),
            ("posCurve", linear), ("rotateCurve", linear), ("hitOffset", 0.3f), ("hitOffsetTime", 0.3f), ("hitOffsetCurve", linear),
            ("_cameraStateConfigs", new List<CameraStateConfig>
            {
                new CameraStateConfig { type = CameraState.Follow, posOuput = new Vector3(0f, 3f, -5f), fovOuput = 60f, followMp = 0.5f },
                new CameraStateConfig { type = CameraState.MoveToObject, transitionSpeed = 0.5f, posOuput = new Vector3(2f, 4f, 6f), fovOuput = 45f }
            }));
        var timeScale = Node("TimeScaleManager").Add<TimeScaleManager>();
        var input = Node("PlayerInputManager").Add<PlayerInputManager>();
        // MultiTouchController shares the PlayerInputManager object.
        input.gameObject.Add<MultiTouchController>();

        var scene = new List<GameObject> { app.gameObject, level.gameObject, holder, player.gameObject, checkpoints.gameObject, cars.gameObject,
            preset.gameObject, missions.gameObject, gunsManager.gameObject, boostersManager.gameObject, audio, canvas, timeScale.gameObject, rig, input.gameObject };
        // Activation runs in list order, so ApplicationManager's object wakes first and
        // PlayerInputManager's last; every field is already set by then.
        foreach (GameObject root in scene)
            root.SetActive(true);
        return scene;
    }

    /// <summary>
    /// Gives the flow its segments and an empty prefabFlow. levelConfig is assigned directly
    /// because the field is accessible from here.
    /// </summary>
    private static LevelFlow Flow(string name, Transform parent, LevelFlowConfig config, LevelType type, bool finish, params LevelSegment[] parts)
    {
        var flow = Node(name, parent).Add<LevelFlow>(("type", type), ("isFinishRound", finish), ("parts", new List<LevelSegment>(parts)),
            ("prefabFlow", new List<LevelFlow>()));
        flow.levelConfig = config;
        return flow;
    }

    /// <summary>
    /// Makes a UI Image node with a new sprite of the same name and returns its RectTransform for
    /// the cursor fields.
    /// </summary>
    private static RectTransform Sprite(string name, Transform parent)
    {
        var image = Node(name, parent, true).Add<Image>();
        image.sprite = new Sprite { name = name };
        return image.rectTransform;
    }

    /// <summary>
    /// A parentless node starts inactive so its components wait to wake. The RectTransform is added
    /// before parenting, and SetParent with false keeps the local position, rotation and scale.
    /// </summary>
    private static GameObject Node(string name, Transform parent = null, bool ui = false)
    {
        var go = new GameObject(name);
        if (parent == null)
            go.SetActive(false);
        if (ui)
            go.AddComponent<RectTransform>();
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Adds the component, then writes each named field through UnityHost.SetField in the given
    /// order and returns the component for chaining.
    /// </summary>
    private static T Add<T>(this GameObject go, params (string, object)[] fields) where T : Component => go.AddComponent<T>().Set(fields);

    /// <summary>
    /// Returns the target, so Set can follow Add in a chain or be used alone on an existing
    /// component.
    /// </summary>
    private static T Set<T>(this T target, params (string, object)[] fields)
    {
        foreach (var (name, value) in fields)
            UnityHost.SetField(target, name, value);
        return target;
    }
}
