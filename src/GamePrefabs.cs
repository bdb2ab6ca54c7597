/*
 * Holds the inspector-assigned prefabs for balls, ball specials, special effects and coins, and
 * exposes them through static lookups keyed by enum. Awake copies this object's fields into static
 * dictionaries, so the lookups read whichever GamePrefabs woke last. A getter that finds its
 * dictionary still null calls CreateInstance. CreateInstance finds the asset path on the
 * ProjectConfig resource, then loads and instantiates the GamePrefabs asset, and that copy's Awake
 * fills the dictionaries. If loading fails, the getter returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePrefabs : MonoBehaviour {

    // statics 
    public static GamePrefabs instance;
    /// <summary>
    /// Shared by all instances and null until some Awake runs; each getter treats null as the
    /// signal to load the asset.
    /// </summary>
    static Dictionary<ColorKind, Ball> colorMap;
    static Dictionary<BallSpecial, GameObject> specialMap;
    static Dictionary<BallSpecial, GameObject> specialVisuals;
    static Dictionary<CoinType, GameObject> coinMap;

    public Ball bluePrefab;
    public Ball greenPrefab;
    public Ball purplePrefab;
    public Ball redPrefab;
    public Ball whitePrefab;
    public Ball yellowPrefab;
    public Ball rainbowPrefab;
    public GameObject slowPrefab;
    public GameObject bombPrefab;
    public GameObject cannonBallPrefab;
    public GameObject colorSplashPrefab;

    public GameObject bombExplosion;
    public GameObject splashExplosion;

    public TutorialScreen tutorialScreen;

    public GameObject smallCoin;
    public GameObject bigCoin;
    public GameObject debuffCoin;
    public GameObject slowCoin;
    public GameObject stopCoin;
    public GameObject randomBoosterCoin;

    public GameObject randomBoosterPrefab;
    
    /// <summary>
    /// The sprite at index i is shown for combo i + 1.
    /// </summary>
    public Sprite[] comboMultipliers;

    


    /// <summary>
	/// Gets the combo multiplier.
    /// </summary>
    /// <returns>The combo multiplier.</returns>
    /// <param name="combo">Combo.</param>
    public Sprite GetComboMultiplier(int combo)
    {
        // Subtracting one maps combo 1 to index 0, and combos past the end reuse the last sprite:
        // with 5 sprites, combo 3 gives index 2 and combo 9 gives index 4. Combo 0 or below clamps
        // to -1 and returns null, and an empty array always clamps to -1, so it also returns null.
        int comboIndex = Mathf.Clamp(combo - 1, -1, comboMultipliers.Length - 1);

        return comboIndex == -1 ? null : comboMultipliers[comboIndex];
    }

    /// <summary>
    /// Rebuilds every dictionary from this object's fields, replacing any built by an earlier
    /// instance; unassigned fields are stored as null entries, not left out.
    /// </summary>
    private void Awake()
    {
        colorMap = new Dictionary<ColorKind, Ball>();
        colorMap[ColorKind.Blue] = bluePrefab;
        colorMap[ColorKind.Green] = greenPrefab;
        colorMap[ColorKind.Purple] = purplePrefab;
        colorMap[ColorKind.Red] = redPrefab;
        colorMap[ColorKind.White] = whitePrefab;
        colorMap[ColorKind.Yellow] = yellowPrefab;
        colorMap[ColorKind.Rainbow] = rainbowPrefab;

        specialMap = new Dictionary<BallSpecial, GameObject>();
        specialMap[BallSpecial.Slow] = slowPrefab;
        specialMap[BallSpecial.Bomb] = bombPrefab;
        specialMap[BallSpecial.Cannon] = cannonBallPrefab;
        specialMap[BallSpecial.ColorSplash] = colorSplashPrefab;

        specialVisuals = new Dictionary<BallSpecial, GameObject>();
        // Only Bomb and ColorSplash get effect entries, so GetSpecialVisualPrefab with any other
        // special throws KeyNotFoundException.
        specialVisuals[BallSpecial.Bomb] = bombExplosion;
        specialVisuals[BallSpecial.ColorSplash] = splashExplosion;

        coinMap = new Dictionary<CoinType, GameObject>();
        coinMap[CoinType.Small] = smallCoin;
        coinMap[CoinType.Big] = bigCoin;
        coinMap[CoinType.Debuff] = debuffCoin;
        coinMap[CoinType.Slow] = slowCoin;
        coinMap[CoinType.Stop] = stopCoin;
        coinMap[CoinType.RandomBooster] = randomBoosterCoin;
    }

    /// <summary>
    /// Gets the ball prefab.
    /// </summary>
    /// <returns>The ball prefab.</returns>
    /// <param name="color">Color.</param>
    public static Ball GetBallPrefab(ColorKind color)
    {
        if (colorMap == null)
        {
            CreateInstance();

            // A null map at this point means CreateInstance could not load the asset; each getter
            // repeats this re-check.
            if (colorMap == null)
            {
                return null;
            }
        }

        return colorMap[color];
    }

    /// <summary>
    /// Gets the special prefab.
    /// </summary>
    /// <returns>The special prefab.</returns>
    /// <param name="special">Special.</param>
    public static GameObject GetSpecialPrefab(BallSpecial special)
    {
        if (specialMap == null)
        {
            CreateInstance();

            if (specialMap == null)
            {
                return null;
            }
        }

        return specialMap[special];
    }


    /// <summary>
    /// Gets the coin prefab.
    /// </summary>
    /// <returns>The coin prefab.</returns>
    /// <param name="type">Type.</param>
    public static GameObject GetCoinPrefab(CoinType type)
    {
        if (coinMap == null)
        {
            CreateInstance();

            if (coinMap == null)
            {
                return null;
            }
        }

        return coinMap[type];
    }

    /// <summary>
    /// Gets the special visual prefab.
    /// </summary>
    /// <returns>The special visual prefab.</returns>
    /// <param name="special">Special.</param>
    public static GameObject GetSpecialVisualPrefab(BallSpecial special)
    {
        if (specialVisuals == null)
        {
            CreateInstance();

            if (specialVisuals == null)
            {
                return null;
            }
        }

        return specialVisuals[special];
    }

    /// <summary>
    /// 	Creates the instance!
    /// </summary>
    public static void CreateInstance()
    {
        // instance is assigned only here, not in Awake, so this guard only stops this method from
        // loading a second copy.
        if (instance != null)
        {
            return;
        }

        GameObject constPrefabs = Resources.Load("ProjectConfig") as GameObject;
        ProjectConfig project = constPrefabs.GetComponent<ProjectConfig>();

        string prefabsPath = project.gamePrefabsPath;
        // The ProjectConfig component stores where the GamePrefabs asset sits under a Resources
        // folder.
        GamePrefabs prefabs = Resources.Load<GamePrefabs>(prefabsPath);

        if (prefabs == null)
        {
            Debug.LogError("Resource \"" + prefabsPath + "\" not found!");

            return;
        }

        // Instantiating clones the asset, and the clone's Awake is what fills the static
        // dictionaries the getters then read.
        instance = Instantiate(prefabs) as GamePrefabs;
    }
}
