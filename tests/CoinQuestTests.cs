/*
 * Plays level 1 and the arcade level to check coins. A shot coin scores and uses up the bullet. A
 * coin that falls onto the cannon either adds energy or casts its booster. A finished coin quest
 * pays out and then sends a temporary random booster. Spawn points take turns in index order up to
 * their limits, and coin kinds drop in proportion to their weights. The tests depend on level 1's
 * timing: the first coin appears between 14.5 and 15.5 seconds at (-6, 2.5), and a click there
 * fires the held ball at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CoinQuestTests
{
    private static Ball Held()
    {
        // The ball sitting on the cannon's shoot emitter, which is the next shot; it is read
        // before firing so the test can check afterwards that it was destroyed.
        return The.level.cannon.shootEmitter.GetComponentInChildren<Ball>();
    }

    private static long Score()
    {
        return The.gameLogic.score.GetValue();
    }

    /// <summary>
    /// Plays until the first coin shows, at the first spawn (-6, 2.5).
    /// </summary>
    private static CoinZuma FirstCoin()
    {
        TestGame.Do("run 14.5");
        // No coin may exist at 14.5 s, and Single requires exactly one after the next second.
        Assert.Empty(Object.FindObjectsOfType<Coin>());
        TestGame.Do("run 1");
        CoinZuma coin = Object.FindObjectsOfType<CoinZuma>().Single();
        Assert.Equal(new Vector2(-6f, 2.5f), (Vector2)coin.transform.position);
        return coin;
    }

    [Fact]
    public void ShotCoinAddsItsScoreAndUsesUpTheBullet()
    {
        // Quests are delayed by 1000 seconds so no quest reward can change the score during the
        // test.
        TestGame.PlayLevel(1, l => l.DelayBeforeQuests = 1000);
        long score = Score();
        CoinZuma coin = FirstCoin();
        Ball bullet = Held();
        TestGame.Do("mouse -6 2.5", "press 0", "release 0");
        // Steps up to 60 frames until the coin goes; the engine's == reports a destroyed object as
        // null, which also ends the loop.
        for (int i = 0; i < 60 && coin != null; i++)
        {
            EngineHost.Step();
        }
        Assert.True(coin == null);
        Assert.True(bullet == null);
        // A shot coin is worth exactly 250, and nothing else may score in between.
        Assert.Equal(score + 250, Score());
    }

    [Fact]
    public void FallingCoinsCaughtByTheCannonTakeEnergyOrCastTheirBooster()
    {
        LevelConfig level = TestGame.PlayLevel(LevelDefinitions.ArcadeLevel);
        TestGame.Do("run 3");
        // With 2500 energy added, catching the debuff coin leaves the energy bar at 0.25.
        level.AddEnergy(2500);
        // Four units above the cannon, so the coin lands on it within the two seconds that are
        // run.
        Vector3 above = level.cannon.transform.position + Vector3.up * 4f;
        GameObject coin = Object.Instantiate(GamePrefabs.GetCoinPrefab(CoinType.Debuff), above, Quaternion.identity) as GameObject;
        TestGame.Do("run 2");
        Assert.True(coin == null);
        Assert.Equal(0.25f, The.ui.energyBar.bar.value, 3);
        Object.Instantiate(GamePrefabs.GetCoinPrefab(CoinType.Stop), above, Quaternion.identity);
        TestGame.Do("run 2");
        // A caught Stop coin brings the first path's chain to a halt.
        Assert.Equal(0f, level.paths[0].speed);
    }

    [Fact]
    public void CompletedQuestPaysAndSendsATemporaryRandomBooster()
    {
        LevelConfig level = TestGame.PlayLevel(1, l =>
        {
            // Only the coin quest (one coin in 30 s, reward 200) is left to pick.
            foreach (Transform quest in l.transform.Find("MiniQuest"))
            {
                if (quest.GetComponent<Quest>().goal != Quest.Goal.CoinsCollected)
                {
                    Object.Destroy(quest.gameObject);
                }
            }
        });
        long score = Score();
        FirstCoin();
        TestGame.Do("mouse -6 2.5", "press 0", "release 0");
        Assert.False(string.IsNullOrEmpty(The.ui.GetQuestPanel().label.text));
        TestGame.Do("run 0.6");
        // 250 for the coin plus 200 for the quest; the quest is then cleared from the level.
        Assert.Equal(score + 250 + 200, Score());
        Assert.Null(level.activeQuest);
        // The booster is not given with the payment; it arrives about a second later.
        Assert.Equal(0, level.TemporaryBoosters);
        TestGame.Do("run 1");
        Assert.Equal(1, level.TemporaryBoosters);
        Assert.Equal(4, BoosterButton.all.Find(b => b.spell == SpellKind.Random).count);

        // The first reward ever holds the game until it is used.
        float front = level.paths[0].pushBall.pathDistance;
        // The chain front must not move during this second, because the game is held.
        TestGame.Do("run 1");
        Assert.True(The.gameLogic.Paused);
        Assert.Equal(front, level.paths[0].pushBall.pathDistance);
        TestGame.Do("click Random");
        Assert.False(The.gameLogic.Paused);
        // Completing a quest again must not pause the game, so the hold happens only once.
        level.OnQuestComplete(0);
        Assert.False(The.gameLogic.Paused);
    }

    [Fact]
    public void CoinSpawnsTakeTurnsInIndexOrderUpToTheirLimits()
    {
        var order = new List<int>();
        LevelConfig level = TestGame.PlayLevel(1, l =>
        {
            // One second before the first spawn and between spawns, with quests out of the way.
            // Every existing spawn is limited to three coins, and a third spawn is added at (0,
            // -4) with index 2 and a limit of one.
            l.DelayBeforeCoinSpawns = 1;
            l.DelayBetweenCoinSpawns = 1;
            l.DelayBeforeQuests = 1000;
            foreach (CoinSpawn spawn in Object.FindObjectsOfType<CoinSpawn>())
            {
                spawn.maxSpawns = 3;
            }
            CoinSpawn last = Assets.Child(l.gameObject, "coinSpawn2", new Vector2(0f, -4f)).AddComponent<CoinSpawn>();
            last.index = 2;
            last.maxSpawns = 1;
        });
        var seen = new HashSet<CoinZuma>();
        for (int i = 0; i < 60 * 10; i++)
        {
            EngineHost.Step();
            // seen.Add used as the filter lets through only coins not recorded in an earlier
            // frame.
            foreach (CoinZuma coin in Object.FindObjectsOfType<CoinZuma>().Where(seen.Add))
            {
                Vector3 p = coin.transform.position;
                // Identifies the spawn from the coin's position: below zero is the added spawn 2,
                // left of zero is spawn 0, anything else is spawn 1.
                order.Add(p.y < 0f ? 2 : p.x < 0f ? 0 : 1);
            }
        }
        // Seven coins in all: three each from spawns 0 and 1 and one from spawn 2, which leaves
        // the rotation after its single coin.
        Assert.Equal(new[] { 0, 1, 2, 0, 1, 0, 1 }, order);

        // Coins left when the level ends go away.
        TestGame.Do("hold Space");
        // Runs at most ten seconds of frames with Space held, stopping once the level is no longer
        // active.
        for (int i = 0; i < 60 * 10 && level.LevelActive; i++)
        {
            EngineHost.Step();
        }
        Assert.Empty(Object.FindObjectsOfType<Coin>());
    }

    [Fact]
    public void DropWeightsPickCoinKindsInProportion()
    {
        TestGame.Setup();
        // Every coin kind goes into the chooser with its weight, and Init is called after all
        // kinds are added and before any draw.
        var drops = new WeightedChance();
        foreach (CoinType type in Enum.GetValues(typeof(CoinType)))
        {
            drops.Add(type, CoinHelper.GetWeight(type), false);
        }
        drops.Init();
        var counts = new Dictionary<CoinType, int>();
        for (int i = 0; i < 10000; i++)
        {
            CoinType type = (CoinType)drops.GetValue();
            counts[type] = counts.TryGetValue(type, out int n) ? n + 1 : 1;
        }
        // All four kinds must appear in 10000 draws.
        Assert.Equal(new[] { CoinType.Debuff, CoinType.Slow, CoinType.Stop, CoinType.RandomBooster }, counts.Keys.OrderBy(t => t));
        foreach (KeyValuePair<CoinType, int> pair in counts)
        {
            // The expected count is weight × 100, which is each kind's share of 10000 draws when
            // the weights add up to 100; a weight of 40 must give between 3800 and 4200.
            Assert.InRange(pair.Value, CoinHelper.GetWeight(pair.Key) * 100 - 200, CoinHelper.GetWeight(pair.Key) * 100 + 200);
        }
    }
}
