/*
 * Drives one level of a ball-chain shooter and also reads and writes the level's metadata as JSON.
 * Start builds a linked chain of inactive balls for each path. FixedUpdate then moves each chain
 * by pushing its rear "push ball" and moves bullets in flight, testing them against chain balls.
 * Ball callbacks such as BallsMatch and BallDestroyed feed score, combos, energy and boosters back
 * into this class. colorCount is shared state: it tracks how many live balls of each color exist
 * and decides which prefabs the cannon may fire. When ballCount reaches zero the level ends as a
 * win or a loss. Awake must run before Start because Start initialises the cannon that Awake
 * creates.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[RequireComponent(typeof(BoxCollider2D))]
public class LevelConfig : LevelConfigAbstract
{
	/// <summary>
	/// Fixed chain speed, in path units per second, used while balls roll in or after a ball is
	/// lost; FixedUpdate assigns it to the path speed directly, with no easing.
	/// </summary>
	private const float RollOutSpeed = 30f;
	/// <summary>
	/// Deceleration per second applied when a path runs faster than its target speed; speeding up
	/// uses Ball.Acceleration instead.
	/// </summary>
	private const float RollOutSpeedFade = 35f;
	/// <summary>
	/// Distance per second a bullet moves along its flyDirection.
	/// </summary>
	private const float FlySpeed = 20f;
	/// <summary>
	/// Radius of the circle cast that explodes chain balls around a bomb bullet.
	/// </summary>
	private const float BombRadius = 5f;
	/// <summary>
	/// Radius used for the color-splash circle cast and passed to ColorSplash.Init.
	/// </summary>
	private const float SplashRadius = 5f;

	/// <summary>
	/// Base score for each ball removed in a match, before combo bonuses.
	/// </summary>
	private const int BallCost = 10;

	/// <summary>
	/// Highest value the shoot combo counter can reach.
	/// </summary>
	private const int ShootComboLimit = 10;

	/// <summary>
	/// Extra fraction of the base score for each shoot combo step above one.
	/// </summary>
	private const float ShootComboBonus = 0.1f;

	private const int RollComboLimit = 10;

	/// <summary>
	/// Extra fraction for each roll combo step above one; at 1 every step adds the whole running
	/// score again.
	/// </summary>
	private const float RollComboBonus = 1f;

	/// <summary>
	/// Base points for each win spark; with sparkProgression on it is multiplied by the spark's
	/// position in the sequence.
	/// </summary>
	private const int SparkScore = 100;

	/// <summary>
	/// Path distance between consecutive win sparks.
	/// </summary>
	private const float SparkDistance = 3.0f;

	/// <summary>
	/// Number of balls created for every path, after the handicap is applied in Start.
	/// </summary>
	public int ballsToCreate = 100;

	/// <summary>
	/// How many push-ball handovers count as the roll-in phase; once reached, normal speed control
	/// begins.
	/// </summary>
	public int ballsToRollIn = 40;

	public Transform cannonPosition;

	public Cannon cannonPrefab;

	public ZumaPath[] paths;

	public Ball pushBallPrefab;

	public Ball[] ballPrefabs;

	public Ball noneBallPrefab;

	public CoinZuma ZumaCoinPrefab;

	public Coin BonusCoinPrefab;

	/// <summary>
	/// Percent chance, compared with Random.value * 100, that a match drops a coin in arcade mode.
	/// </summary>
	public int bonusCoinDropChance;

	/// <summary>
	/// Weighted table of coin types, built in PrepareDrops and sampled in CheckItemDrop.
	/// </summary>
	private WeightedChance dropRates;

	public int TwoStarsScore = 1000;

	public int ThreeStarsScore = 10000;

	internal Vector2 ArcadeCannonWorkArea = new Vector2(11, 5);

	internal Vector2 ArcadeCannonOffset = new Vector2(15, 9);

	internal Cannon cannon;

	public GameObject sparkPrefab;

	public AudioClip sparkSound;

	/// <summary>
	/// Energy needed to trigger an automatic Rewind booster; energy comes from all score except win
	/// sparks.
	/// </summary>
	public int fullEnergy = 5000;

	public int energyDebuff = -1250;

	/// <summary>
	/// Percent chance that the next created ball reuses the previous ball's prefab.
	/// </summary>
	public int ballRepeatChance = 50;

	/// <summary>
	/// Upper bound on the length of a run of same-prefab balls during chain creation.
	/// </summary>
	public int maxBallRepeatCount = 20;

	/// <summary>
	/// Cap on quests started in this level; zero or less means no cap.
	/// </summary>
	public int MaxQuests;

	public int DelayBeforeCoinSpawns = 20;

	public int DelayBetweenCoinSpawns = 20;

	public bool ArcadeMode;

	public bool sparkProgression = true;

	public List<ArcadeZone> ArcadeZones;

	public int DelayBetweenQuests = 10;

	public int DelayBeforeQuests = 15;

	/// <summary>
	/// Half-width, in seconds, of the uniform random spread added to each quest delay.
	/// </summary>
	public float QuestDelayDeviate = 5f;

	public FinishHole finishHolePrefab;

	public bool addFinishHoles = true;

	private int ballLayer;

	private int bulletLayer;

	private Transform ballContainer;

	/// <summary>
	/// World-space rectangle taken from the BoxCollider2D; bullets leaving it are destroyed.
	/// </summary>
	private Rect bounds;

	/// <summary>
	/// Bullets in flight that FixedUpdate moves; a bullet leaves this list when it is inserted,
	/// explodes, splashes or is destroyed.
	/// </summary>
	private readonly List<Ball> bullets = new List<Ball>();

	/// <summary>
	/// Ball prefabs whose color still has at least one live ball, so only those colors are offered
	/// as bullets.
	/// </summary>
	private readonly List<Ball> availableBallPrefabs = new List<Ball>();

	/// <summary>
	/// Live ball count per color, covering chain balls and inserted bullets; it has an entry for
	/// every ColorKind from Start onwards.
	/// </summary>
	private readonly Dictionary<ColorKind, int> colorCount = new Dictionary<ColorKind, int>();

	private SpriteRenderer comboRenderer;

	/// <summary>
	/// Set once by BallLost; it forces fast rolling and turns the end of the level into a loss.
	/// </summary>
	private bool ballLost;

	/// <summary>
	/// True while balls roll in or after a loss; during that time boosters and normal speed easing
	/// are ignored.
	/// </summary>
	internal bool fastRolling;

	private bool winInProgress;

	/// <summary>
	/// Live chain balls across all paths; it rises as balls are created or bullets inserted and
	/// falls in BallDestroyed, and zero ends the level.
	/// </summary>
	private int ballCount;

	/// <summary>
	/// Push-ball handovers counted during roll-in across all paths; compared with ballsToRollIn.
	/// </summary>
	private int ballsRolledIn;

	private bool ballsRolled;

	private int energy;

	private int shootCombos;

	private int rollCombos;

	private bool accelerating;

	private ArcadeZone arcadeZone;

	internal Quest activeQuest;

	private float nextTimeQuest;

	private int questsActivated;

	private float nextTimeCoin;

	/// <summary>
	/// Next position in the sorted spawn list for coins, or -1 to pick spawns at random.
	/// </summary>
	private int coinIndex;

	private bool levelActive;

	public int TemporaryBoosters;

	/// <summary>
	/// Outstanding flying effects; WinCoroutine waits until this counter drops to zero.
	/// </summary>
	private int flyingObjects;

	/// <summary>
	/// A single waiting slot for a booster that could not pre-empt the active one; a later request
	/// overwrites it.
	/// </summary>
	private BoosterConfig queuedBooster;

	private BoosterConfig activeBooster;

	/// <summary>
	/// Time.time value at which the active booster's progress reaches 1.
	/// </summary>
	private float boosterExpires;

	public static LevelConfig Deserialize(string s, LevelConfig result)
	{
		// Parses the text with Boomlagoon's JSON parser and fills the given instance through
		// DeserializeJson.
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s), result);
	}

	/// <summary>
	/// Returns null for a null source; otherwise fills result with the level's own data (id,
	/// author, description, campaign, index, limits, target) and returns it.
	/// </summary>
	public static LevelConfig DeserializeJson(Boomlagoon.JSON.JsonObject source, LevelConfig result)
	{
		if (source == null)
		{
			return null;
		}
		PintHelper.PushMemberName("id");
		result.id = source.GetString("id");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("author");
		result.author = source.GetString("author");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("authorEmail");
		result.authorEmail = source.GetString("authorEmail");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("description");
		result.description = source.GetString("description");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("Campaign");
		// Enum.Parse throws when the stored string names no Campaign member; SerializeJson writes
		// the member name, so round trips match.
		result.Campaign = (Campaign)Enum.Parse(typeof(Campaign), source.GetString("Campaign"));
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("Index");
		// Numbers are stored as longs and narrowed with an unchecked cast, so values outside the
		// int range wrap.
		result.Index = (int)source.GetLong("Index");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("TimeLimit");
		result.TimeLimit = (int)source.GetLong("TimeLimit");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("MoveLimit");
		result.MoveLimit = (int)source.GetLong("MoveLimit");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("TargetScore");
		result.TargetScore = (int)source.GetLong("TargetScore");
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("WinCondition");
		result.WinCondition = (WinCondition)Enum.Parse(typeof(WinCondition), source.GetString("WinCondition"));
		PintHelper.PopMemberName();
		// Only these metadata fields are restored; the inspector tuning fields on this component
		// keep their current values.
		return result;
	}

	public string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		Boomlagoon.JSON.JsonObject jsonObject = new Boomlagoon.JSON.JsonObject();
		// Type tag written first; DeserializeJson never reads it back.
		jsonObject.Add("_t", "LevelConfig");
		PintHelper.PushMemberName("id");
		jsonObject.Add("id", this.id);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("author");
		jsonObject.Add("author", this.author);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("authorEmail");
		jsonObject.Add("authorEmail", this.authorEmail);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("description");
		jsonObject.Add("description", this.description);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("Campaign");
		jsonObject.Add("Campaign", this.Campaign.ToString());
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("Index");
		jsonObject.Add("Index", (long)this.Index);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("TimeLimit");
		jsonObject.Add("TimeLimit", (long)this.TimeLimit);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("MoveLimit");
		jsonObject.Add("MoveLimit", (long)this.MoveLimit);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("TargetScore");
		jsonObject.Add("TargetScore", (long)this.TargetScore);
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("WinCondition");
		jsonObject.Add("WinCondition", this.WinCondition.ToString());
		PintHelper.PopMemberName();
		return jsonObject;
	}

	public ArcadeZone ArcadeZone
	{
		get
		{
			return this.arcadeZone;
		}
		set
		{
			this.arcadeZone = value;
		}
	}

	/// <summary>
	/// The flag lives in PlayerPrefs, so it persists across sessions and levels rather than per
	/// level.
	/// </summary>
	public bool QuestRewardActivated
	{
		get
		{
			return PlayerPrefs.HasKey("boosterTutorial");
		}
		set
		{
			// Assigning false leaves the key in place, so once set this property stays true from
			// here.
			if (value)
			{
				PlayerPrefs.SetInt("boosterTutorial", 1);
			}
		}
	}

	public string Name
	{
		get
		{
			// Campaign name followed by the index padded to two digits, for example index 7 gives
			// "…07" while 123 stays "123".
			return string.Format("{0}{1:00}", this.Campaign, this.Index);
		}
	}

	public bool LevelActive
	{
		get
		{
			return this.levelActive;
		}
	}

	public int ShootCombo
	{
		get
		{
			return this.shootCombos;
		}
	}

	public int RollCombo
	{
		get
		{
			return this.rollCombos;
		}
	}

	private void Awake()
	{
		// Registers this instance globally before any Start runs, so other components can reach
		// the level early.
		The.level = this;
		this.ballLayer = LayerMask.NameToLayer("Balls");
		this.bulletLayer = LayerMask.NameToLayer("Bullets");
		// The cannon is created in Awake so it already exists when Start calls its Init.
		this.cannon = Object.Instantiate(this.cannonPrefab, this.cannonPosition.position, Quaternion.identity) as Cannon;
		this.PrepareDrops();
	}

	private void PrepareDrops()
	{
		this.dropRates = new WeightedChance();
		// Every CoinType is added with its weight, and Init is called only after the whole table
		// is filled.
		foreach (CoinType value in Enum.GetValues(typeof(CoinType)))
		{
			this.dropRates.Add(value, CoinHelper.GetWeight(value), false);
		}
		this.dropRates.Init();
	}

	private void Start()
	{
		GamePrefabs.CreateInstance();
		this.ballContainer = new GameObject("ballContainer").transform;
		this.ballContainer.parent = transform;
		// Arcade levels start in the Down zone, others in None.
		this.arcadeZone = ((!this.ArcadeMode) ? ArcadeZone.None : ArcadeZone.Down);
		BoxCollider2D collider2D = base.collider2D as BoxCollider2D;
		Vector2 center = (Vector2)transform.position + collider2D.center;
		Vector2 size = collider2D.size;
		// The rectangle uses the transform position plus the collider's offset and size, so
		// transform scale and rotation are not applied; the collider is then disabled once its
		// area has been captured.
		this.bounds = new Rect(center.x - size.x / 2f, center.y - size.y / 2f, size.x, size.y);
		collider2D.enabled = false;
		Array values = Enum.GetValues(typeof(ColorKind));
		for (int i = 0; i < values.Length; i++)
		{
			ColorKind key = (ColorKind)values.GetValue(i);
			// Each color starts at zero so the later increments, decrements and lookups never miss
			// a key.
			this.colorCount[key] = 0;
		}
		if (this.addFinishHoles)
		{
			if (this.finishHolePrefab != null)
			{
				foreach (ZumaPath zumaPath in this.paths)
				{
					// The hole is placed at the last node of each path, with the node's position
					// and rotation.
					PathNode node = zumaPath.nodes[zumaPath.nodes.Length - 1];
					GameObject holeObject = Object.Instantiate(this.finishHolePrefab.gameObject) as GameObject;
					FinishHole finishHole = holeObject.GetComponent<FinishHole>();
					zumaPath.finishHole = finishHole;
					finishHole.SetDepth(-2);
					finishHole.SetPosition(node.position);
					finishHole.SetRotation(node);
				}
			}
			else
			{
				Debug.LogError("Finish hole prefab not added!");
			}
		}
		this.ballsToCreate = GameLogic.ApplyHandicap(this, HandicapType.BallsNumber, this.ballsToCreate);
		this.ballsToRollIn = GameLogic.ApplyHandicap(this, HandicapType.BallsToRollOut, this.ballsToRollIn);
		foreach (ZumaPath path in this.paths)
		{
			path.defaultSpeed = GameLogic.ApplyHandicap(this, HandicapType.PathSpeed, path.defaultSpeed);
			Ball lastBall = null;
			// The optional push prefab becomes a meta ball at the rear of the chain; it is created
			// first, so it is the last one to enter.
			if (this.pushBallPrefab != null)
			{
				Ball pushBall = Object.Instantiate(this.pushBallPrefab) as Ball;
				pushBall.transform.parent = this.ballContainer;
				pushBall.name = "pushball";
				pushBall.gameObject.SetActive(false);
				pushBall.Init(this, path);
				pushBall.metaBall = true;
				lastBall = pushBall;
			}
			int repeatCount = 0;
			int lastIndex = Random.Range(0, this.ballPrefabs.Length);
			// Each new ball links back to the previous one through prev, so the last created ball
			// leads the chain and walking next from any ball moves toward the front.
			for (int j = 0; j < this.ballsToCreate; j++)
			{
				int prefabIndex;
				// A repeat happens with ballRepeatChance percent probability while the run is
				// shorter than the cap; with the cap at 20 a run holds at most 20 identical
				// prefabs.
				if (Random.value * 100f < this.ballRepeatChance && repeatCount < this.maxBallRepeatCount - 1)
				{
					repeatCount++;
					prefabIndex = lastIndex;
				}
				else
				{
					repeatCount = 0;
					// A fresh pick is redrawn until it differs from the previous prefab, so a
					// broken run always changes prefab.
					do
					{
						prefabIndex = Random.Range(0, this.ballPrefabs.Length);
					}
					while (prefabIndex == lastIndex);
					lastIndex = prefabIndex;
				}
				Ball prefab = this.ballPrefabs[prefabIndex];
				Ball newBall = Object.Instantiate(prefab) as Ball;
				newBall.transform.parent = this.ballContainer;
				// The counter rises across every path, which keeps ball names unique and gives
				// ballCount the total.
				newBall.name = "ball " + this.ballCount++;
				newBall.gameObject.SetActive(false);
				newBall.Init(this, path);
				this.colorCount[newBall.color]++;
				if (lastBall != null)
				{
					newBall.prev = lastBall;
					lastBall.next = newBall;
					newBall.prevLinked = true;
					lastBall.nextLinked = true;
				}
				lastBall = newBall;
			}
			if (lastBall != null)
			{
				// The leading ball starts active as the first push ball; ballsRolledIn is reset to
				// 1 for each path rather than summed.
				this.ballsRolledIn = 1;
				lastBall.isActive = true;
			}
			path.pushBall = lastBall;
		}
		// colorCount is complete at this point, so the list of available prefabs is built before
		// the cannon is initialised.
		this.UpdateColorList();
		this.cannon.Init(this);
		this.cannon.TargetEnabled = true;
		this.comboRenderer = this.cannon.comboRenderer;
		GameSounds.PlayRepeatable(GameSounds.SoundType.RollingIn);
		The.ui.SetLevelIndex(this.Index);
		The.ui.SyncScore();
		this.questsActivated = 0;
		this.UpdateQuestTimer();
		// The first coin appears after DelayBeforeCoinSpawns; later ones use
		// DelayBetweenCoinSpawns.
		this.UpdateCoinTimer(true);
		foreach (CoinSpawn coinSpawn in Object.FindObjectsOfType<CoinSpawn>())
		{
			// Any spawn with index -1 switches the whole level to random spawn selection.
			if (coinSpawn.index == -1)
			{
				this.coinIndex = -1;
			}
		}
		this.levelActive = true;
		// ResetShootCombo writes to comboRenderer, so it must run after comboRenderer is taken
		// from the cannon.
		this.ResetShootCombo();
		BoosterButton.UpdateAllBoosterButtons();
		ZenmerexHelper.SendEventHit("Levels", CampaignLevelIndex.GetLevelNumber(this).ToString(), "Start", 0);
		this.QuestRewardActivated = false;
	}

	private void StartRandomQuest()
	{
		// Removing first also restarts the quest timer, even when the limit or the lack of
		// candidates then stops a new quest.
		this.RemoveQuest();
		if (this.MaxQuests > 0 && this.questsActivated >= this.MaxQuests)
		{
			return;
		}
		Transform questRoot = base.transform.Find("MiniQuest");
		if (questRoot == null)
		{
			return;
		}
		List<GameObject> candidates = new List<GameObject>();
		// Children of the MiniQuest object act as templates; only those with an eligible Quest
		// component are candidates, and a copy of one is started.
		foreach (Transform child in questRoot)
		{
			if (!(child.GetComponent<Quest>() == null))
			{
				if (child.GetComponent<Quest>().Eligible())
				{
					candidates.Add(child.gameObject);
				}
			}
		}
		if (candidates.Count == 0)
		{
			return;
		}
		GameObject questObject = Object.Instantiate(candidates[Random.Range(0, candidates.Count)]) as GameObject;
		questObject.SetActive(true);
		this.activeQuest = questObject.GetComponent<Quest>();
		// The new quest receives the current combo values straight away instead of waiting for the
		// next change.
		this.activeQuest.OnShootCombo(this.shootCombos);
		this.activeQuest.OnRollCombo(this.rollCombos);
		this.questsActivated++;
	}

	public void RemoveQuest()
	{
		// The next quest is timed from the moment this quest is removed.
		this.UpdateQuestTimer();
		The.ui.GetQuestPanel().Deactivate();
		if (this.activeQuest != null)
		{
			Object.Destroy(this.activeQuest.gameObject);
			this.activeQuest = null;
		}
	}

	private void Update()
	{
		// While paused, nothing here runs, not even the back button handling.
		if (The.gameLogic.Paused)
		{
			return;
		}
		if (Utils.BackButtonWasPressed())
		{
			this.ShowMenu();
		}
		this.Cheats();
		this.CannonPosition();
		this.ProcessQuests();
		this.ProcessCoins();
	}

	private void ProcessQuests()
	{
		if (this.ballLost || this.winInProgress)
		{
			return;
		}
		// A running quest blocks new ones; the timer is checked only once no quest is active.
		if (this.activeQuest != null && this.activeQuest.Active())
		{
			return;
		}
		if (Time.time >= this.nextTimeQuest)
		{
			this.UpdateQuestTimer();
			this.StartRandomQuest();
		}
	}

	private void ProcessCoins()
	{
		if (this.ballLost || this.winInProgress)
		{
			return;
		}
		if (Time.time >= this.nextTimeCoin)
		{
			this.UpdateCoinTimer(false);
			this.SpawnCoin();
		}
	}

	public void UpdateQuestTimer()
	{
		if (this.questsActivated == 0)
		{
			// The first quest uses DelayBeforeQuests, later ones DelayBetweenQuests; with 15 and a
			// spread of 5 the quest appears 10 to 20 seconds after this call.
			this.nextTimeQuest = Time.time + this.DelayBeforeQuests + Random.Range(-this.QuestDelayDeviate, this.QuestDelayDeviate);
		}
		else
		{
			this.nextTimeQuest = Time.time + this.DelayBetweenQuests + Random.Range(-this.QuestDelayDeviate, this.QuestDelayDeviate);
		}
	}

	private void UpdateCoinTimer(bool first = false)
	{
		this.nextTimeCoin = Time.time + (first ? this.DelayBeforeCoinSpawns : this.DelayBetweenCoinSpawns);
	}

	private void SpawnCoin()
	{
		List<CoinSpawn> spawns = new List<CoinSpawn>();
		foreach (CoinSpawn item in Object.FindObjectsOfType<CoinSpawn>())
		{
			if (item.CanSpawn())
			{
				spawns.Add(item);
			}
		}
		if (spawns.Count == 0)
		{
			Debug.Log("No eligible spawns found");
			return;
		}
		CoinSpawn coinSpawn = null;
		// In random mode any eligible spawn may be chosen; otherwise spawns are sorted and visited
		// in turn, wrapping to 0, so three spawns are used in the order 0, 1, 2, 0.
		if (this.coinIndex == -1)
		{
			coinSpawn = spawns[Random.Range(0, spawns.Count)];
		}
		else
		{
			spawns.Sort();
			coinSpawn = spawns[this.coinIndex++];
			if (this.coinIndex >= spawns.Count)
			{
				this.coinIndex = 0;
			}
		}
		if (coinSpawn == null)
		{
			return;
		}
		Object.Instantiate(this.ZumaCoinPrefab, coinSpawn.transform.position, Quaternion.identity);
		// When the spawn rejects the coin, the index steps back so the same slot is tried again;
		// in random mode -1 becomes -2 and then -1 again, so random selection stays on.
		if (!coinSpawn.CheckOnSpawn())
		{
			this.coinIndex--;
			if (this.coinIndex < 0)
			{
				this.coinIndex++;
			}
		}
	}

	public void OnQuestComplete(int score)
	{
		// Quest score also fills the energy bar.
		this.AddScore(score, false);
		this.RemoveQuest();
		if (GamePrefabs.instance.randomBoosterPrefab != null)
		{
			GameObject randomBooster = Object.Instantiate(GamePrefabs.instance.randomBoosterPrefab, this.cannonPosition.position, Quaternion.identity) as GameObject;
			Vector2 target = GuiBase.FromUIPositionToWorld(The.ui.randomBooster.transform.position);
			// AnimateFly moves the object to its initialPos argument, here the origin, before it
			// tweens to the UI button position.
			this.AnimateFly(randomBooster, target, Vector3.zero, delegate
			{
				this.TemporaryBoosters++;
				BoosterButton.UpdateBoosterButton(SpellKind.Random);
				Object.Destroy(randomBooster);
				The.ui.randomBooster.ShootParticles();
			}, 0.7f);
		}
		// Until the reward flag is stored, finishing a quest pauses play and shows the overlay;
		// UseBooster with Random later clears both.
		if (!this.QuestRewardActivated)
		{
			The.gameLogic.Paused = true;
			The.ui.SetRandomBoosterOverlay(true);
		}
	}

	/// <summary>
	/// Parents the object to the level, resets its scale and tweens it to pos with iTween using
	/// ease-in; it destroys the object and runs onComplete after the same timeToFly.
	/// </summary>
	public void AnimateFly(GameObject effectObject, Vector3 pos, Vector3 initialPos, Action onComplete = null, float timeToFly = 0.7f)
	{
		effectObject.transform.position = initialPos;
		effectObject.transform.parent = base.transform;
		effectObject.transform.localScale = new Vector3(1f, 1f, 1f);
		Hashtable args = new Hashtable
		{

			{ "position", pos },

			{ "time", timeToFly },
			{ "easetype", iTween.EaseType.easeInQuad }
		};
		iTween.MoveTo(effectObject.gameObject, args);
		Object.Destroy(effectObject.gameObject, timeToFly);
		if (onComplete != null)
		{
			base.StartCoroutine(this.RunWithDelay(delegate
			{
				onComplete();
			}, timeToFly));
		}
	}

	private IEnumerator RunWithDelay(Action onComplete, float timeToFly)
	{
		// WaitForSeconds uses scaled time, so pausing through timeScale delays the callback as
		// well.
		yield return new WaitForSeconds(timeToFly);
		onComplete();
	}

	public void ReloadCurrentLevel()
	{
		// The scene load does not interrupt this method, so the unpause below still runs in this
		// call.
		Application.LoadLevel(Application.loadedLevel);
		if (GlobalLogic.IsPaused())
		{
			GlobalLogic.Unpause();
		}
	}

	private void CannonPosition()
	{
	}

	private void Cheats()
	{
		// Holding Space makes every chain step eight times larger until a ball is lost; keys 1 to
		// 3 request boosters and F11 starts the win sequence.
		this.accelerating = (Input.GetKey(KeyCode.Space) && !this.ballLost);
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			this.UseBooster(SpellKind.Rewind);
		}
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			this.UseBooster(SpellKind.Pause);
		}
		if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			this.UseBooster(SpellKind.Random);
		}
		if (Utils.GetKeyDown(KeyCode.F11, false, false, false))
		{
			base.StartCoroutine(this.WinCoroutine());
		}
	}

	private void FixedUpdate()
	{
		if (The.gameLogic.Paused)
		{
			return;
		}
		float fixedDeltaTime = Time.fixedDeltaTime;
		// While fastRolling is set, booster progress and speed multipliers are ignored.
		this.fastRolling = (this.ballLost || !this.ballsRolled);
		bool boosterDone = false;
		if (!this.fastRolling && this.activeBooster != null)
		{
			float remaining = this.boosterExpires - Time.time;
			// Progress runs from 0 to past 1; with a duration of 10 and 4 seconds left it is 0.6,
			// and it passes 1 once the booster has expired.
			float value = 1f - remaining / this.activeBooster.duration;
			The.ui.SetProgress(value);
			boosterDone = (value > 1f);
		}
		bool allRolledBack = true;
		foreach (ZumaPath path in this.paths)
		{
			float target = path.defaultSpeed;
			bool suckingBack = false;
			if (!this.fastRolling && this.activeBooster != null)
			{
				target *= this.activeBooster.speedMult;
				// A negative multiplier reverses the chain and marks the path as sucking back.
				suckingBack = (this.activeBooster.speedMult < 0f);
			}
			Ball pushBall = path.pushBall;
			if (pushBall == null)
			{
				continue;
			}
			Ball lastBall = pushBall;
			// Walks from the push ball to the leading ball; allRolledBack stays true only if every
			// path's leader is at or behind distance 0, and it also stays true when no path has a
			// chain.
			while (lastBall.next != null)
			{
				lastBall = lastBall.next;
			}
			if (lastBall.pathDistance > 0f)
			{
				allRolledBack = false;
			}
			path.suckingBack = suckingBack;
			float step;
			if (this.fastRolling)
			{
				step = RollOutSpeed * fixedDeltaTime;
				path.speed = RollOutSpeed;
			}
			else
			{
				// Speed eases toward the target instead of jumping; at a 0.02 second step, going
				// from 2 to a target of -3 drops 0.7 per step and arrives in about eight steps.
				if (path.speed < target)
				{
					path.speed += Ball.Acceleration * fixedDeltaTime;
					if (path.speed > target)
					{
						path.speed = target;
					}
				}
				else if (path.speed > target)
				{
					path.speed -= RollOutSpeedFade * fixedDeltaTime;
					if (path.speed < target)
					{
						path.speed = target;
					}
				}
				step = path.speed * fixedDeltaTime;
			}
			if (this.accelerating)
			{
				step *= 8f;
			}
			pushBall.Push(step);
			Ball prev = pushBall.prev;
			// Once the push ball has moved more than one unit forward, the still-inactive ball
			// behind it takes over, so balls enter one at a time.
			if (step > 0f && prev != null && !prev.isActive && pushBall.pathDistance > 1f)
			{
				this.AssignPushBall(path, prev);
				if (!this.ballsRolled)
				{
					this.ballsRolledIn++;
					if (this.ballsRolledIn >= this.ballsToRollIn)
					{
						GameSounds.StopRepeatable(GameSounds.SoundType.RollingIn);
						this.ballsRolled = true;
					}
				}
			}
			else if (step < 0f && pushBall.pathDistance <= 0f && pushBall.next != null)
			{
				pushBall.next.speed = pushBall.speed;
				pushBall.speed = 0f;
				pushBall.path.pushBall = pushBall.next;
				pushBall.isActive = false;
			}
		}
		// Reversing boosters end early once every chain has fully rolled back.
		if (boosterDone || allRolledBack)
		{
			The.ui.SetProgress(1f);
			this.BoosterExpired();
		}
		// count is a cached copy of the list size, so each removal lowers both index and count to
		// avoid skipping the next bullet.
		for (int index = 0, count = this.bullets.Count; index < count; index++)
		{
			Ball bullet = this.bullets[index];
			Vector2 newPosition;
			newPosition = (Vector2)bullet.transform.position + bullet.flyDirection * FlySpeed * fixedDeltaTime;
			bullet.transform.position = newPosition;
			if (this.OutOfBounds(newPosition))
			{
				this.DestroyBullet(bullet, false);
				index--;
				count--;
				// Leaving the play area counts as a miss and clears the shoot combo.
				this.ResetShootCombo();
				this.UpdateDebugScores();
				continue;
			}
			bool hit = false;
			foreach (ZumaPath path in this.paths)
			{
				Ball pathBall = path.pushBall;
				while (pathBall != null)
				{
					// Meta balls, balls being inserted and hidden balls are never hit; a hit means
					// the centres are within one unit.
					if (!pathBall.metaBall && !pathBall.inserting && !pathBall.isHidden && Vector2.Distance(pathBall.position, newPosition) <= 1f)
					{
						if (bullet.special == BallSpecial.Bomb)
						{
							base.StartCoroutine(this.Explode(bullet.transform.position));
							Object.Destroy(bullet.transform.gameObject);
						}
						else
						{
							if (bullet.special == BallSpecial.Cannon)
							{
								// A cannon bullet knocks out each ball it touches, stays in the
								// bullet list and keeps flying, so it can hit several balls.
								this.KickBall(pathBall, bullet);
								pathBall = pathBall.next;
								continue;
							}
							if (bullet.special == BallSpecial.ColorSplash)
							{
								base.StartCoroutine(this.StartSplash(pathBall));
								Object.Destroy(bullet.transform.gameObject);
							}
							else
							{
								// A normal bullet becomes a chain ball next to the one it hit.
								this.InsertBulletToPath(bullet, pathBall);
							}
						}
						// Any case other than the cannon bullet consumes the bullet, and the hit
						// flag stops both the ball walk and the path loop.
						this.bullets.RemoveAt(index);
						index--;
						count--;
						hit = true;
						break;
					}
					pathBall = pathBall.next;
				}
				if (hit)
				{
					break;
				}
			}
		}
	}

	private void DestroyBullet(Ball bullet, bool explode = false)
	{
		if (explode)
		{
			bullet.ObstacleHitEffect();
		}
		Object.Destroy(bullet.gameObject);
		// Removal from the list happens after Destroy, which Unity defers to the end of the frame,
		// so the Ball reference is still usable here.
		this.bullets.Remove(bullet);
	}

	private void KickBall(Ball ball, Ball kicker)
	{
		// The ball leaves the chain first, then is drawn on top with its collider off and launched
		// away from the bullet.
		ball.DestroyBall(false);
		ball.BringOnTop();
		ball.collider2D.enabled = false;
		ball.Kick(ball.transform.position - kicker.transform.position);
		GameSounds.PlaySound(GameSounds.SoundType.Bowling);
	}

	private void AssignPushBall(ZumaPath path, Ball ball)
	{
		// If the ball ahead is linked and moving backward, its reverse speed passes to the new
		// push ball so the reversal continues from the rear.
		if (ball.next != null && ball.nextLinked && ball.next.speed < 0f)
		{
			ball.speed = ball.next.speed;
			ball.next.speed = 0f;
		}
		ball.isActive = true;
		path.pushBall = ball;
	}

	private void InsertBulletToPath(Ball bullet, Ball collision)
	{
		GameSounds.PlaySound(GameSounds.SoundType.BallFlyBump);
		// The inserted color is counted, so the cannon may offer it again, and the new layer makes
		// bomb and splash casts treat the bullet as a chain ball.
		this.AddColor(bullet.color);
		bullet.InsertNear(collision);
		bullet.name = "ball" + this.ballCount++;
		bullet.gameObject.layer = this.ballLayer;
	}

	public void BallDestroyed(Ball ball)
	{
		// Meta balls are not counted in colors or ballCount.
		if (ball.metaBall)
		{
			return;
		}
		this.RemoveColor(ball.color);
		this.ballCount--;
		// A destroyed push ball is replaced by the ball behind it, or by the ball ahead when
		// nothing is behind.
		if (ball == ball.path.pushBall)
		{
			if (ball.prev != null)
			{
				this.AssignPushBall(ball.path, ball.prev);
			}
			else
			{
				ball.path.pushBall = ball.next;
			}
		}
		if (ball.path.IsCleared())
		{
			Debug.Log("Line cleared");
			// When the path is empty, the front-most remaining ball, or the destroyed one, records
			// where the win sparks for this path start; a leftover meta push ball is removed as
			// well.
			Ball frontBall = ball.path.pushBall ?? ball;
			ball.path.lastBallAt = frontBall.pathDistance;
			if (frontBall.metaBall)
			{
				frontBall.DestroyBall(true);
			}
		}
		// With no balls left on any path, the level ends: a loss if a ball reached the end,
		// otherwise the win sequence.
		if (this.ballCount <= 0)
		{
			this.cannon.Disable();
			this.RemoveQuest();
			this.ResetShootCombo();
			this.levelActive = false;
			foreach (Coin coin in Object.FindObjectsOfType<Coin>())
			{
				coin.OnLevelFinished();
			}
			if (this.ballLost)
			{
				this.LevelLost();
			}
			else
			{
				base.StartCoroutine(this.WinCoroutine());
			}
		}
	}

	private IEnumerator WinCoroutine()
	{
		// winInProgress stops quest and coin processing and makes spells unavailable.
		this.winInProgress = true;
		BoosterButton.UpdateAllBoosterButtons();
		foreach (ZumaPath path in this.paths)
		{
			float shift = path.lastBallAt;
			// mult is raised before scoring, so with progression the sparks give 200, 300, 400 and
			// so on; without it each gives 100.
			int mult = 1;
			for (; ; )
			{
				ShiftInfo shiftInfo = path.GetShiftPosition(0, shift);
				if (this.sparkPrefab != null)
				{
					GameObject spark = Object.Instantiate(this.sparkPrefab) as GameObject;
					spark.transform.position = shiftInfo.position;
				}
				if (this.sparkSound)
				{
					SoundUtils.PlaySound(this.sparkSound, 1f);
				}
				else
				{
					GameSounds.PlaySound(GameSounds.SoundType.SparkWin);
				}
				mult++;
				shift += SparkDistance;
				int added = SparkScore;
				if (this.sparkProgression)
				{
					added *= mult;
				}
				The.ui.AddScore(shiftInfo.position + Vector2.up * -2f, added, ColorKind.None, 0);
				// Spark points skip the energy bar, so they cannot trigger a Rewind during the win
				// sequence.
				this.AddScore(added, true);
				yield return new WaitForSeconds(0.05f);
				// The spark at the path end is still scored before the loop stops.
				if (shiftInfo.end)
				{
					break;
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
		// Completion waits until every flying effect has reported in through DecFlyingObjects.
		while (this.FlyingObjectsExist())
		{
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		The.gameLogic.LevelComplete();
	}

	public void IncFlyingObjects()
	{
		this.flyingObjects++;
	}

	public bool OutOfBounds(Vector2 pos)
	{
		return !this.bounds.Contains(pos);
	}

	public void DecFlyingObjects()
	{
		this.flyingObjects--;
	}

	private bool FlyingObjectsExist()
	{
		return this.flyingObjects > 0;
	}

	public int GetNeededScoreFor(int stars)
	{
		switch (stars)
		{
		case 3:
			return this.ThreeStarsScore;
		case 2:
			return this.TwoStarsScore;
		case 1:
			// One star needs the level's own target score; any other star count falls back to it
			// after logging.
			return base.TargetScore;
		default:
			Debug.Log("Incorrect stars: " + stars + " - return target score.");
			return base.TargetScore;
		}
	}

	public void BallLost()
	{
		// The cannon is disabled on every call, but the flag, button refresh and rolling sound
		// happen only on the first.
		this.cannon.Disable();
		if (!this.ballLost)
		{
			this.ballLost = true;
			BoosterButton.UpdateAllBoosterButtons();
			GameSounds.PlayRepeatable(GameSounds.SoundType.RollingIn);
		}
	}

	private void AddColor(ColorKind color)
	{
		this.colorCount[color]++;
		this.UpdateColorList();
	}

	private void RemoveColor(ColorKind color)
	{
		this.colorCount[color]--;
		this.UpdateColorList();
		// When the last ball of a color goes, the cannon is told to drop that color.
		if (this.colorCount[color] < 1)
		{
			this.cannon.RemoveColor(color);
		}
	}

	private void UpdateColorList()
	{
		this.availableBallPrefabs.Clear();
		foreach (Ball ball in this.ballPrefabs)
		{
			// The original prefab order is kept, so a color listed twice in ballPrefabs is twice
			// as likely to be chosen.
			if (this.colorCount[ball.color] > 0)
			{
				this.availableBallPrefabs.Add(ball);
			}
		}
	}

	public Ball CreateBullet()
	{
		// Returns null when no colors remain; the bullet only joins the flight list once Shoot is
		// called.
		if (this.availableBallPrefabs.Count == 0)
		{
			return null;
		}
		Ball prefab = this.availableBallPrefabs[Random.Range(0, this.availableBallPrefabs.Count)];
		Ball bullet = Object.Instantiate(prefab) as Ball;
		bullet.name = "bullet";
		bullet.gameObject.layer = this.bulletLayer;
		return bullet;
	}

	internal void Shoot(Ball ball, Vector2 direction)
	{
		// A null ball, for example from CreateBullet with no colors left, is ignored.
		if (ball == null)
		{
			return;
		}
		ball.transform.parent = this.ballContainer;
		ball.transform.rotation = Quaternion.identity;
		ball.flyDirection = direction;
		this.bullets.Add(ball);
	}

	public void InsertNoMatch()
	{
		this.ResetShootCombo();
		this.UpdateDebugScores();
	}

	private void IncreaseRollCombo()
	{
		// The counter stops at the limit, but the quest is still told the capped value on every
		// match.
		if (this.rollCombos < RollComboLimit)
		{
			this.rollCombos++;
		}
		if (this.activeQuest != null)
		{
			this.activeQuest.OnRollCombo(this.rollCombos);
		}
	}

	private void IncreaseShootCombo()
	{
		if (this.shootCombos < ShootComboLimit)
		{
			this.shootCombos++;
		}
		this.comboRenderer.sprite = GamePrefabs.instance.GetComboMultiplier(this.shootCombos);
		if (this.activeQuest != null)
		{
			this.activeQuest.OnShootCombo(this.shootCombos);
		}
	}

	private void ResetShootCombo()
	{
		this.shootCombos = 0;
		this.comboRenderer.sprite = null;
	}

	public void BallsMatch(List<Ball> list, bool inserting)
	{
		// A match made by a shot raises the shoot combo and resets the roll combo; a
		// chain-reaction match raises the roll combo and keeps the shoot combo.
		if (inserting)
		{
			this.IncreaseShootCombo();
			this.rollCombos = 0;
			GameSounds.PlayListSound(GameSounds.SoundType.Combo, this.shootCombos);
		}
		else
		{
			this.IncreaseRollCombo();
			GameSounds.PlayListSound(GameSounds.SoundType.Chain, this.rollCombos);
		}
		this.UpdateDebugScores();
		Vector2 center = Vector2.zero;
		foreach (Ball ball in list)
		{
			center += ball.position;
			ball.Explode();
			if (ball.special != BallSpecial.None)
			{
				this.ApplyBallSpecial(ball);
			}
		}
		// list must not be empty, since its size divides the sum of positions and list[0] gives
		// the color.
		center /= list.Count;
		int score = list.Count * BallCost;
		if (this.shootCombos > 1)
		{
			// Bonuses compound: 3 balls give 30; a shoot combo of 3 adds (int)(30*2*0.1)=6 for 36,
			// and a roll combo of 2 then adds 36 for 72.
			score += (int)(score * (this.shootCombos - 1) * ShootComboBonus);
		}
		if (this.rollCombos > 1)
		{
			score += (int)(score * (this.rollCombos - 1) * RollComboBonus);
		}
		The.ui.AddScore(center, score, list[0].color, this.shootCombos);
		if (this.activeQuest != null)
		{
			this.activeQuest.OnBallsExploded(list[0].color, list.Count);
		}
		this.AddScore(score, false);
		this.CheckItemDrop(center);
	}

	private void CheckItemDrop(Vector2 pos)
	{
		if (!this.ArcadeMode)
		{
			return;
		}
		// Drops happen in roughly bonusCoinDropChance percent of matches, and only in arcade mode.
		if (Random.value * 100f > this.bonusCoinDropChance)
		{
			return;
		}
		// The sampled value is null, or not a CoinType, when the weight table gives nothing
		// usable.
		CoinType? coinType = this.dropRates.GetValue() as CoinType?;
		if (coinType == null)
		{
			Debug.LogError("Could not drop item: bad drop rate configuration");
			return;
		}
		GameObject prefab = GamePrefabs.GetCoinPrefab(coinType.Value);
		if (prefab == null)
		{
			Debug.LogError("Prefab not configured for coin " + coinType.Value);
			return;
		}
		Object.Instantiate(prefab, pos, Quaternion.identity);
	}

	private void AddScore(int added, bool ignoreEnergyBar = false)
	{
		The.gameLogic.AddScoreNoMult(added);
		if (ignoreEnergyBar)
		{
			return;
		}
		this.AddEnergy(added);
	}

	public void AddEnergy(int value)
	{
		this.energy += value;
		// Only one threshold is taken per call: with 5000 needed, 4900 plus 300 leaves 200 and
		// fires Rewind once, while a gain past twice full leaves energy above full until the next
		// call.
		if (this.energy >= this.fullEnergy)
		{
			this.energy -= this.fullEnergy;
			GameSounds.PlaySound(GameSounds.SoundType.Zuma);
			this.UseBooster(SpellKind.Rewind);
		}
		else if (this.energy < 0)
		{
			this.energy = 0;
		}
		float progress = (float)this.energy / this.fullEnergy;
		The.ui.energyBar.SetProgress(progress);
	}

	private void ApplyBallSpecial(Ball ball)
	{
		BallSpecial special = ball.special;
		// A Slow ball activates its booster directly, replacing any active booster without the
		// priority check used by UseBooster.
		if (special == BallSpecial.Slow)
		{
			BoosterConfig config = BoosterTypeExt.GetConfig(SpellKind.Slow);
			if (config != null)
			{
				this.ActivateBooster(config);
			}
		}
	}

	private IEnumerator Explode(Vector2 position)
	{
		GameObject prefab = GamePrefabs.GetSpecialVisualPrefab(BallSpecial.Bomb);
		if (prefab != null)
		{
			GameObject visual = Object.Instantiate(prefab) as GameObject;
			visual.transform.position = position;
			visual.transform.localScale = Vector3.one * 5f;
		}
		GameSounds.PlaySound(GameSounds.SoundType.BombExplosion);
		yield return new WaitForEndOfFrame();
		// A cast with zero direction returns every collider overlapping the circle at the
		// position.
		RaycastHit2D[] hits = Physics2D.CircleCastAll(position, BombRadius, Vector3.zero);
		foreach (RaycastHit2D hit in hits)
		{
			Ball ball = hit.collider.GetComponent<Ball>();
			// Only visible, non-meta balls that belong to a path are exploded.
			if (ball != null && ball.path != null && !ball.isHidden && !ball.metaBall)
			{
				ball.Explode();
			}
		}
	}

	private IEnumerator StartSplash(Ball ball)
	{
		yield return new WaitForEndOfFrame();
		GameSounds.PlaySound(GameSounds.SoundType.Splash);
		GameObject prefab = GamePrefabs.GetSpecialVisualPrefab(BallSpecial.ColorSplash);
		if (prefab != null)
		{
			GameObject visual = Object.Instantiate(prefab) as GameObject;
			visual.transform.position = ball.transform.position;
			visual.transform.localScale = Vector3.one * 5f;
			// The visual receives the hit ball's color and the splash radius.
			visual.GetComponent<ColorSplash>().Init(ball.color, SplashRadius);
		}
	}

	public void ApplySplash(ColorKind color, Vector2 position, float radius)
	{
		RaycastHit2D[] hits = Physics2D.CircleCastAll(position, SplashRadius, Vector3.zero);
		foreach (RaycastHit2D hit in hits)
		{
			Ball ball = hit.collider.GetComponent<Ball>();
			if (ball != null && ball.path != null && !ball.isHidden && !ball.metaBall)
			{
				// Adding the new color before removing the old keeps a ball already of that color
				// from briefly reaching zero and being dropped from the cannon.
				this.AddColor(color);
				this.RemoveColor(ball.color);
				ball.ChangeColor(color);
			}
		}
	}

	private void OnGUI1()
	{
		string text = string.Empty;
		foreach (KeyValuePair<ColorKind, int> keyValuePair in this.colorCount)
		{
			text += keyValuePair.Key + " = " + keyValuePair.Value + "\n";
		}
		GUI.Label(new Rect(0f, 0f, 300f, 300f), text);
	}

	private void UpdateDebugScores()
	{
	}

	public void TogglePrecision()
	{
		this.cannon.TargetEnabled = !this.cannon.TargetEnabled;
	}

	public void ShowMenu()
	{
		// Ignored while any in-game popup is open.
		if (IngamePopup.PopupsShown())
		{
			return;
		}
		LevelPausePopup.ShowPopup(this, null);
	}

	public void LevelLost()
	{
		The.gameLogic.Lose(LostCondition.NoPossibleMoves, null);
	}

	internal void UseBooster(SpellKind type)
	{
		Debug.Log("Level.useBooster " + type);
		if (type == SpellKind.Random)
		{
			// Using Random while the quest reward overlay is shown also hides it, unpauses and
			// stores the reward flag.
			if (The.ui.RandomBoosterOverlayActive())
			{
				The.ui.SetRandomBoosterOverlay(false);
				The.gameLogic.Paused = false;
				this.QuestRewardActivated = true;
			}
			this.cannon.UseRandomBooster();
		}
		else
		{
			BoosterConfig config = BoosterTypeExt.GetConfig(type);
			if (config == null)
			{
				return;
			}
			// A booster of strictly higher priority replaces the active one; an equal or lower one
			// waits in the single queue slot.
			if (this.activeBooster == null || this.activeBooster.priority < config.priority)
			{
				this.ActivateBooster(config);
			}
			else
			{
				this.queuedBooster = config;
			}
		}
	}

	public bool IsSpellAvailable(SpellKind spell)
	{
		if (this.ballLost || this.winInProgress)
		{
			return false;
		}
		switch (spell)
		{
		case SpellKind.Random:
			return this.cannon.RandomBoosterAvailable();
		case SpellKind.Pause:
		case SpellKind.Rewind:
			// Pause and Rewind are blocked while either of them is active; other spells are always
			// available until the level ends.
			return this.activeBooster == null || (this.activeBooster.type != SpellKind.Pause && this.activeBooster.type != SpellKind.Rewind);
		default:
			return true;
		}
	}

	public bool BallsAvailable(int need, ColorKind? color = null)
	{
		if (color != null)
		{
			// With a color, only that color's count is checked; otherwise the total over all
			// colors is.
			return this.colorCount[color.Value] >= need;
		}
		int total = 0;
		foreach (int value in this.colorCount.Values)
		{
			total += value;
		}
		return total >= need;
	}

	private void BoosterExpired()
	{
		this.activeBooster = null;
		if (this.queuedBooster != null)
		{
			// A queued booster gets its full duration counted from now.
			this.ActivateBooster(this.queuedBooster);
			this.queuedBooster = null;
		}
		BoosterButton.UpdateAllBoosterButtons();
	}

	private void ActivateBooster(BoosterConfig config)
	{
		this.activeBooster = config;
		this.boosterExpires = Time.time + config.duration;
		BoosterButton.UpdateAllBoosterButtons();
	}

	internal void AddCoinScore(int value, Ball bullet)
	{
		// Only bullets still in flight score a coin; anything else is logged and ignored.
		if (!this.bullets.Contains(bullet))
		{
			Debug.LogError("Ball collision with coin!");
			return;
		}
		this.AddCoinScore(value);
		this.DestroyBullet(bullet, false);
	}

	internal void ObstacleHit(Ball bullet)
	{
		if (this.bullets.Contains(bullet))
		{
			GameSounds.PlaySound(GameSounds.SoundType.ObstacleHit);
			this.DestroyBullet(bullet, true);
		}
	}

	internal void AddCoinScore(int value)
	{
		this.AddScore(value, false);
		if (this.activeQuest != null)
		{
			this.activeQuest.OnCoinCollected();
		}
	}

	public string GetFullTargetText()
	{
		string result = string.Empty;
		string limits = string.Empty;
		if (base.TimeLimit > 0)
		{
			limits += "TimeLimit";
		}
		if (base.MoveLimit > 0)
		{
			limits += "MoveLimit";
		}
		// The key combines condition and limits, for example Scores with both limits gives
		// "WinConditionScoresTimeLimitMoveLimit".
		string key = "WinCondition" + base.WinCondition + limits;
		string itemsText = string.Empty;
		switch (base.WinCondition)
		{
		case global::WinCondition.None:
			break;
		case global::WinCondition.Scores:
			break;
		case global::WinCondition.DestroyTargetItems:
		case global::WinCondition.CollectTargetItems:
		case global::WinCondition.ShowTargetItems:
			itemsText += "\n";
			break;
		case global::WinCondition.DestroyAllJelly:
			break;
		case global::WinCondition.DestroyAllChocolate:
			break;
		}
		string timeText = string.Empty;
		if (base.TimeLimit > 0)
		{
			timeText = LanguageUtils.ToFullStringTime(base.TimeLimit);
		}
		string movesText = string.Empty;
		if (base.MoveLimit > 0)
		{
			movesText = LanguageUtils.GetUnits(base.MoveLimit, "Moves", "{0} {1}");
		}
		// Placeholders are items text, target score, time text and move text, in that order; Trim
		// removes the leading newline added for item conditions.
		result = string.Format(Localization.Get(key), itemsText, base.TargetScore, timeText, movesText);
		return result.Trim();
	}

	public string GetShortTargetText()
	{
		string result = string.Empty;
		// The short form uses the "Short" key and fills only the items text and target score.
		string key = "WinCondition" + base.WinCondition + "Short";
		string itemsText = string.Empty;
		switch (base.WinCondition)
		{
		case global::WinCondition.None:
			break;
		case global::WinCondition.Scores:
			break;
		case global::WinCondition.DestroyTargetItems:
		case global::WinCondition.CollectTargetItems:
		case global::WinCondition.ShowTargetItems:
			itemsText += "\n";
			break;
		case global::WinCondition.DestroyAllJelly:
			break;
		case global::WinCondition.DestroyAllChocolate:
			break;
		}
		result = string.Format(Localization.Get(key), itemsText, base.TargetScore);
		return result.Trim();
	}

	public string GetLostTargetText(LostCondition lostCondition)
	{
		string result = string.Empty;
		string key = "WinCondition" + base.WinCondition + "Failed";
		string itemsText = string.Empty;
		switch (base.WinCondition)
		{
		case global::WinCondition.None:
			break;
		case global::WinCondition.Scores:
			break;
		case global::WinCondition.DestroyTargetItems:
		case global::WinCondition.CollectTargetItems:
		case global::WinCondition.ShowTargetItems:
			itemsText += "\n";
			break;
		case global::WinCondition.DestroyAllJelly:
			break;
		case global::WinCondition.DestroyAllChocolate:
			break;
		}
		result = string.Format(Localization.Get(key), itemsText, base.TargetScore);
		// Time-out, move-out and manual losses add a localized first line; other conditions,
		// including NoPossibleMoves, add none.
		switch (lostCondition)
		{
		case LostCondition.TimeOut:
			result = Localization.Get("TimeOut") + "\n" + result;
			break;
		case LostCondition.MovesOut:
			result = Localization.Get("MovesOut") + "\n" + result;
			break;
		case LostCondition.ManualLost:
			result = Localization.Get("ManualLost") + "\n" + result;
			break;
		}
		return result.Trim();
	}

	public int GetStars(int levelScores)
	{
		// Thresholds nest, so two stars also need the target score; with a target of 500, 1000 and
		// 10000, a score of 1500 gives 2.
		if (levelScores >= base.TargetScore)
		{
			if (levelScores >= this.TwoStarsScore)
			{
				if (levelScores >= this.ThreeStarsScore)
				{
					return 3;
				}
				return 2;
			}
			return 1;
		}
		return 0;
	}

	public void NormalizeName()
	{
		base.transform.name = this.Name;
	}

	public string GetScene()
	{
		string scene = "Level" + this.Index.ToString("D2");
		// Scenes repeat every 25 levels: index 7 gives "Level07", 30 gives "Level05_2", and 50
		// maps its remainder 0 to 25, giving "Level25_2".
		if (this.Index > 25)
		{
			int sceneIndex = this.Index % 25;
			if (sceneIndex == 0)
			{
				sceneIndex = 25;
			}
			scene = "Level" + sceneIndex.ToString("D2") + "_" + ((this.Index - 1) / 25 + 1);
		}
		return scene;
	}

	public string GetStructureHash()
	{
		// Returns the GameObject name, which NormalizeName sets to Name.
		return base.gameObject.name;
	}
}
