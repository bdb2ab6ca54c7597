/*
 * Registers each scene under a build index and a name, together with the method that creates its
 * objects when the engine loads it. Every scene starts with the same orthographic camera. The
 * loader, menu and world map each add one script. A level scene builds its UI, a sound manager, a
 * LevelConfig filled from LevelDefinitions, one path, quest templates, coin spawns and, on one
 * level, water. Level scenes take their prefabs from Assets, so Assets.Register must have run
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes as the engine would load them: each builder creates the scene's objects and
/// wires them as the scene file wires them.
/// </summary>
public static class SceneBuilders
{
    /// <summary>
    /// Level n is scene FirstLevelScene + n - 1, so Level01 is scene 5 and Level02 is scene 6.
    /// </summary>
    public const int FirstLevelScene = 5;

    public static readonly SpellKind[] BoosterSpells = { SpellKind.Rewind, SpellKind.Pause, SpellKind.Slow, SpellKind.Random };

    /// <summary>
    /// Maps each scene index to its name, kept alongside the engine registration so that Show can
    /// print the loaded scene's name.
    /// </summary>
    public static readonly Dictionary<int, string> Names = new Dictionary<int, string>();

    public static void Register()
    {
        Add(0, "Loader", BuildLoader);
        Add(1, "Menu", BuildMenu);
        Add(3, "WorldMap", BuildMap);
        Add(4, "Editor", BuildEditor);
        for (int i = 1; i <= LevelDefinitions.Count; i++)
        {
            // Copied on each iteration so that each lambda builds its own level rather than the
            // loop's final value.
            int index = i;
            Add(FirstLevelScene + i - 1, "Level" + i.ToString("D2"), () => BuildLevel(index));
        }
    }

    private static void Add(int index, string name, Action build)
    {
        Names[index] = name;
        EngineHost.RegisterScene(index, name, build);
    }

    private static void BuildCamera()
    {
        var go = new GameObject("Main Camera");
        go.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        // A half-height of 9 makes the view 18 world units tall.
        camera.orthographicSize = 9f;
        go.AddComponent<CameraHelper>();
    }

    private static void BuildLoader()
    {
        BuildCamera();
        new GameObject("Loader").AddComponent<Loader>().levelsPrefab = Assets.allLevels;
    }

    private static void BuildMenu()
    {
        BuildCamera();
        new GameObject("MainMenu").AddComponent<MainMenuLogic>();
    }

    private static void BuildMap()
    {
        BuildCamera();
        new GameObject("WorldMap").AddComponent<WorldMapLogic>();
    }

    private static void BuildEditor()
    {
        BuildCamera();
    }

    private static T UiElement<T>(GameObject parent, string name, float x, float y) where T : Component
    {
        return Assets.Child(parent, name, new Vector2(x, y)).AddComponent<T>();
    }

    private static void BuildLevel(int index)
    {
        BuildCamera();
        new GameObject("GameLogic").AddComponent<GameLogic>().levelsPrefab = Assets.allLevels;

        // The level UI: positions are screen pixels.
        var uiObject = new GameObject("LevelUi");
        LevelUi ui = uiObject.AddComponent<LevelUi>();
        ui.scoreLabel = UiElement<UILabel>(uiObject, "score", 640f, 700f);
        ui.progressBar = UiElement<UISlider>(uiObject, "boosterProgress", 640f, 40f);
        ui.energyBar = UiElement<EnergyBar>(uiObject, "energyBar", 100f, 700f);
        // The bar's slider sits on the energy bar's own object, and the quest label likewise sits
        // on the quest panel's object.
        ui.energyBar.bar = ui.energyBar.gameObject.AddComponent<UISlider>();
        ui.questPanel = UiElement<QuestPanel>(uiObject, "questPanel", 1100f, 650f);
        ui.questPanel.label = ui.questPanel.gameObject.AddComponent<UILabel>();
        for (int i = 0; i < BoosterSpells.Length; i++)
        {
            // The buttons sit 80 pixels apart starting from x 1000: Rewind at 1000, Pause at 1080,
            // Slow at 1160 and Random at 1240.
            BoosterButton button = UiElement<BoosterButton>(uiObject, "booster " + BoosterSpells[i], 1000f + 80f * i, 40f);
            button.spell = BoosterSpells[i];
            if (button.spell == SpellKind.Random)
            {
                ui.randomBooster = button;
            }
        }

        var soundObject = new GameObject("SoundFxManager");
        soundObject.AddComponent<AudioSource>();
        SoundFxManager sounds = soundObject.AddComponent<SoundFxManager>();
        sounds.GameFailed = new AudioClip();
        sounds.Win = new AudioClip();
        // Creates one blank clip per SoundType name, named after it and stored in the order
        // Enum.GetNames returns the names.
        string[] soundNames = Enum.GetNames(typeof(GameSounds.SoundType));
        sounds.sounds = new AudioClip[soundNames.Length];
        for (int i = 0; i < soundNames.Length; i++)
        {
            sounds.sounds[i] = new AudioClip();
            sounds.sounds[i].name = soundNames[i];
        }

        var levelObject = new GameObject("Level" + index.ToString("D2"));
        LevelConfig level = levelObject.AddComponent<LevelConfig>();
        LevelDefinitions.Apply(level, index);
        // Only the metadata and win conditions are copied; the path, cannon and quests still come
        // from this scene's layout and definition.
        if ((The.gameKind == GameKind.RandomServerLevel || The.gameKind == GameKind.Editor) && The.nextLevel != null)
        {
            // A server or editor level plays its own data in this scene's layout.
            LevelConfig source = The.nextLevel;
            level.id = source.id;
            level.author = source.author;
            level.authorEmail = source.authorEmail;
            level.description = source.description;
            level.WinCondition = source.WinCondition;
            level.TimeLimit = source.TimeLimit;
            level.MoveLimit = source.MoveLimit;
            level.TargetScore = source.TargetScore;
        }
        // 32 by 18 is the view of the size-9 camera at a 16:9 aspect (18 times 16/9 is 32).
        levelObject.GetComponent<BoxCollider2D>().size = new Vector2(32f, 18f);
        // Arcade levels put the cannon 8 units below the centre, near the bottom edge of the
        // 9-unit half-height view; other levels put it at the centre.
        level.cannonPosition = Assets.Child(levelObject, "cannonPosition", level.ArcadeMode ? new Vector2(0f, -8f) : Vector2.zero).transform;
        level.cannonPrefab = Assets.cannon;
        level.pushBallPrefab = Assets.pushBall;
        level.finishHolePrefab = Assets.finishHole;
        level.ZumaCoinPrefab = Assets.zumaCoin;
        level.BonusCoinPrefab = Assets.gamePrefabs.smallCoin.GetComponent<Coin>();

        GameObject pathObject = Assets.Child(levelObject, "Path", Vector2.zero);
        ZumaPath path = LevelDefinitions.BuildPath(pathObject, index);
        pathObject.AddComponent<ZumaPathRenderer>().path = path;
        level.paths = new[] { path };

        GameObject quests = Assets.Child(levelObject, "MiniQuest", Vector2.zero);
        // Each template gives a goal, an amount, a ball color, a time limit and a reward; for
        // example, the second asks for 6 red balls exploded, with a time limit of 40 and a reward
        // of 150.
        AddQuest(quests, Quest.Goal.Score, 300, ColorKind.None, 40f, 100);
        AddQuest(quests, Quest.Goal.BallsExploded, 6, ColorKind.Red, 40f, 150);
        AddQuest(quests, Quest.Goal.ShootCombo, 2, ColorKind.None, 40f, 150);
        AddQuest(quests, Quest.Goal.CoinsCollected, 1, ColorKind.None, 30f, 200);

        for (int i = 0; i < 2; i++)
        {
            CoinSpawn spawn = Assets.Child(levelObject, "coinSpawn" + i, new Vector2(i == 0 ? -6f : 6f, 2.5f)).AddComponent<CoinSpawn>();
            // Arcade levels set every spawn's index to -1; otherwise the two spawns take 0 and 1.
            spawn.index = level.ArcadeMode ? -1 : i;
            spawn.maxSpawns = 2;
        }

        // Water is added only to the level that LevelDefinitions names as the water level.
        if (index == LevelDefinitions.WaterLevel)
        {
            var water = new GameObject("Water");
            water.transform.position = new Vector3(0f, 0f, 1f);
            water.AddComponent<PlanarReflection>();
            water.AddComponent<WaterBase>();
            GameObject tile = Assets.Child(water, "WaterTile", Vector2.zero);
            tile.AddComponent<MeshRenderer>();
            tile.AddComponent<WaterTile>();
        }
    }

    /// <summary>
    /// The template is deactivated before Quest is added, so the Quest script does not start while
    /// the level is being built.
    /// </summary>
    private static void AddQuest(GameObject parent, Quest.Goal goal, int amount, ColorKind color, float timeLimit, int reward)
    {
        GameObject template = Assets.Child(parent, "quest " + goal, Vector2.zero);
        template.SetActive(false);
        Quest quest = template.AddComponent<Quest>();
        quest.goal = goal;
        quest.amount = amount;
        quest.color = color;
        quest.timeLimit = timeLimit;
        quest.reward = reward;
    }
}
