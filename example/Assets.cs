/*
 * Builds every prefab the game loads, each as an inactive root that Prefab creates, fills with
 * components and children, and Done marks and activates. Register is the single entry point. It
 * registers the project config first, because the game-prefabs resource is registered under a path
 * read from that config. It then builds the cannon, the push ball, the finish hole, the coin and
 * one LevelConfig per level definition. BuildBall records each ball by color for BallPrefab, and
 * the static fields hold the built prefabs for the scene builders, so Register must run before any
 * scene is built.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's prefabs as the host registers them: blank art, the scripts wired as the prefabs wire
/// them.
/// </summary>
public static class Assets
{
    /// <summary>
    /// The six plain ball colors; Rainbow and None are built as prefabs but are not in this list.
    /// </summary>
    public static readonly ColorKind[] BallColors =
    {
        ColorKind.Red, ColorKind.Green, ColorKind.Blue, ColorKind.Yellow, ColorKind.Purple, ColorKind.White
    };

    public static GamePrefabs gamePrefabs;
    public static AllLevels allLevels;
    public static Cannon cannon;
    public static Ball pushBall;
    public static FinishHole finishHole;
    public static CoinZuma zumaCoin;
    /// <summary>
    /// Filled by BuildBall with one entry per color, and a second ball of the same color would
    /// replace the first. Register fills it with Red through White, Rainbow and None (the push
    /// ball).
    /// </summary>
    private static readonly Dictionary<ColorKind, Ball> balls = new Dictionary<ColorKind, Ball>();

    /// <summary>
    /// Registers the resources the game loads by name and builds the prefabs the scenes use.
    /// </summary>
    public static void Register()
    {
        GameObject config = Prefab("ProjectConfig");
        config.AddComponent<ProjectConfig>();
        Resources.Register("ProjectConfig", Done(config));

        gamePrefabs = BuildGamePrefabs();
        // Reads gamePrefabsPath from the ProjectConfig component added above, so this must come
        // after the config object is built.
        Resources.Register(config.GetComponent<ProjectConfig>().gamePrefabsPath, gamePrefabs.gameObject);

        cannon = BuildCannon();
        pushBall = BuildBall("pushball", ColorKind.None);
        finishHole = BuildFinishHole();
        zumaCoin = BuildZumaCoin();

        GameObject levels = Prefab("AllLevels");
        var configs = new List<LevelConfig>();
        // Levels run from 1 to LevelDefinitions.Count, and each child gets a two-digit name: level
        // 3 becomes "Level03" and level 12 becomes "Level12".
        for (int i = 1; i <= LevelDefinitions.Count; i++)
        {
            GameObject levelObject = Child(levels, "Level" + i.ToString("D2"), Vector2.zero);
            LevelConfig level = levelObject.AddComponent<LevelConfig>();
            LevelDefinitions.Apply(level, i);
            configs.Add(level);
        }
        // AllLevels is added only after every level child exists, and the root is finished last,
        // once its levels array is set.
        allLevels = levels.AddComponent<AllLevels>();
        allLevels.levels = configs.ToArray();
        Done(levels);
    }

    /// <summary>
    /// A new prefab root. It stays inactive while it is built, so no script on it comes to life.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Marks the prefab through EngineHost before activating it, then returns it so callers such as
    /// Blank and FallingCoin can hand it straight back.
    /// </summary>
    public static GameObject Done(GameObject prefab)
    {
        EngineHost.MarkAsset(prefab);
        prefab.SetActive(true);
        return prefab;
    }

    /// <summary>
    /// The child is not deactivated itself, but it stays inactive while its root is, since Unity
    /// only runs objects that are active through the whole hierarchy. The position is relative to
    /// the parent, with z 0.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, Vector2 localPosition)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Each renderer gets a new empty Sprite, as the art is blank.
    /// </summary>
    private static SpriteRenderer Sprite(GameObject go)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite();
        return renderer;
    }

    /// <summary>
    /// The colored sprite sits on the target child, not the root, and shadow and glow are separate
    /// blank sprites. The root has a 1 by 1 collider, and ColorKind.None gives the push ball.
    /// </summary>
    private static Ball BuildBall(string name, ColorKind color)
    {
        GameObject go = Prefab(name);
        go.AddComponent<BoxCollider2D>().size = Vector2.one;
        Ball ball = go.AddComponent<Ball>();
        ball.color = color;
        ball.target = Child(go, "target", Vector2.zero).transform;
        Sprite(ball.target.gameObject).color = color.GetColor();
        ball.shadow = Sprite(Child(go, "shadow", Vector2.zero));
        ball.glow = Sprite(Child(go, "glow", Vector2.zero));
        Done(go);
        balls[color] = ball;
        return ball;
    }

    private static GameObject Blank(string name)
    {
        GameObject go = Prefab(name);
        Sprite(go);
        return Done(go);
    }

    /// <summary>
    /// Named from the coin type, for example "coin Small"; the BonusFalling script carries the
    /// type.
    /// </summary>
    private static GameObject FallingCoin(CoinType type)
    {
        GameObject go = Prefab("coin " + type);
        Sprite(go);
        go.AddComponent<BoxCollider2D>().size = Vector2.one;
        go.AddComponent<BonusFalling>().type = type;
        return Done(go);
    }

    private static GamePrefabs BuildGamePrefabs()
    {
        GameObject go = Prefab("GamePrefabs");
        GamePrefabs prefabs = go.AddComponent<GamePrefabs>();
        prefabs.redPrefab = BuildBall("ball Red", ColorKind.Red);
        prefabs.greenPrefab = BuildBall("ball Green", ColorKind.Green);
        prefabs.bluePrefab = BuildBall("ball Blue", ColorKind.Blue);
        prefabs.yellowPrefab = BuildBall("ball Yellow", ColorKind.Yellow);
        prefabs.purplePrefab = BuildBall("ball Purple", ColorKind.Purple);
        prefabs.whitePrefab = BuildBall("ball White", ColorKind.White);
        prefabs.rainbowPrefab = BuildBall("ball Rainbow", ColorKind.Rainbow);
        prefabs.slowPrefab = Blank("special Slow");
        prefabs.bombPrefab = Blank("special Bomb");
        prefabs.cannonBallPrefab = Blank("special Cannon");
        prefabs.colorSplashPrefab = Blank("special ColorSplash");
        prefabs.bombExplosion = Blank("bomb explosion");

        GameObject splash = Prefab("splash explosion");
        Sprite(splash);
        splash.AddComponent<ColorSplash>();
        Done(splash);
        // The splash effect's animation calls ApplyColor when the paint lands.
        EngineHost.AddAnimationEvent(splash, 0.3f, "ApplyColor");
        prefabs.splashExplosion = splash;

        prefabs.smallCoin = FallingCoin(CoinType.Small);
        prefabs.bigCoin = FallingCoin(CoinType.Big);
        prefabs.debuffCoin = FallingCoin(CoinType.Debuff);
        prefabs.slowCoin = FallingCoin(CoinType.Slow);
        prefabs.stopCoin = FallingCoin(CoinType.Stop);
        prefabs.randomBoosterCoin = FallingCoin(CoinType.RandomBooster);
        prefabs.randomBoosterPrefab = Blank("random booster");
        // Ten blank sprites, with indexes 0 to 9.
        prefabs.comboMultipliers = new Sprite[10];
        for (int i = 0; i < prefabs.comboMultipliers.Length; i++)
        {
            prefabs.comboMultipliers[i] = new Sprite();
        }
        Done(go);
        return prefabs;
    }

    private static Cannon BuildCannon()
    {
        // The target ray is a prefab of its own, finished before the cannon so the cannon can
        // reference it.
        GameObject ray = Prefab("TargetRay");
        Sprite(ray);
        TargetRay targetRay = ray.AddComponent<TargetRay>();
        Done(ray);

        GameObject go = Prefab("Cannon");
        Sprite(go);
        go.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        Cannon result = go.AddComponent<Cannon>();
        result.targetRayPrefab = targetRay;
        // These offsets are local to the cannon: the shot leaves 1 unit to its right, the next
        // ball waits 0.6 units to its left, and the combo sprite shows 1.2 units above.
        result.shootEmitter = Child(go, "shootEmitter", new Vector2(1f, 0f)).transform;
        result.nextBall = Child(go, "nextBall", new Vector2(-0.6f, 0f)).transform;
        result.comboRenderer = Sprite(Child(go, "combo", new Vector2(0f, 1.2f)));
        Done(go);
        return result;
    }

    private static FinishHole BuildFinishHole()
    {
        GameObject go = Prefab("FinishHole");
        Sprite(go);
        FinishHole hole = go.AddComponent<FinishHole>();
        hole.tongue = Child(go, "tongue", Vector2.zero).transform;
        hole.animator = go.AddComponent<Animator>();
        Done(go);
        return hole;
    }

    private static CoinZuma BuildZumaCoin()
    {
        GameObject go = Prefab("coin");
        Sprite(go);
        CoinZuma coin = go.AddComponent<CoinZuma>();
        // Sizes the BoxCollider2D already present on the coin; this method adds none.
        coin.GetComponent<BoxCollider2D>().size = Vector2.one;
        coin.score = 250;
        Done(go);
        return coin;
    }

    /// <summary>
    /// Looks up a ball prefab by color; a color that was never built throws KeyNotFoundException.
    /// </summary>
    public static Ball BallPrefab(ColorKind color)
    {
        return balls[color];
    }
}
