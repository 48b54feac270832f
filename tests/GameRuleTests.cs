/*
 * Exercises the game rules: map selection and the boss countdown, map unlock flags, enemy slots
 * and the boss card, battle rewards and random choice draws, negotiation odds, item use, voice
 * prefab lookup and skill commands. Shared builders make ScriptableInt and ScriptableBool values,
 * clickable objects and FSMOwner graphs with a single transition, so a test can click a component
 * and read the state and event value the FSM ended on. Setter fills an EnemySO with fifteen
 * levelled enemies and a MapSO whose map 0 has mobs 1 to 3 and boss 10, then hands three slots to
 * an EnemySetter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyTools.CustomLocalizer;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ReactiveUI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using Xunit;
using K = MyTools.CustomLocalizer.LocalizedDictionaly.Keyword;

public class GameRuleTests : HostTest
{
    /// <summary>
    /// The maximum is assigned before SetValue. The value defaults to 0 and the maximum to one
    /// million.
    /// </summary>
    public static ScriptableInt Int(int value = 0, int max = 1000000)
    {
        var so = Set(So<ScriptableInt>(), "_maxValue", max);
        so.SetValue(value);
        return so;
    }

    public static ScriptableBool Bool(bool value = false)
    {
        var so = So<ScriptableBool>();
        so.SetValue(value);
        return so;
    }

    /// <summary>
    /// Names the clickable object after T and returns the added component through area.
    /// </summary>
    public static GameObject Clickable<T>(out T area) where T : Component
    {
        var go = Clickable(typeof(T).Name);
        area = go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// Two states and one transition: sending evt while in from moves the FSM to to, which tests
    /// read back through currentStateName and lastEventValue.
    /// </summary>
    static FSMOwner Fsm(string from, string evt, string to)
    {
        var fsm = new GameObject("FSM").AddComponent<FSMOwner>();
        fsm.AddState(from);
        fsm.AddState(to);
        fsm.AddTransition(from, evt, to);
        return fsm;
    }

    [Fact]
    public void MapSceneShowsTheMapCountsDownToTheBossAndClickRunsTheCheck()
    {
        var sprite = new Sprite();
        var maps = So<MapSO>("Maps");
        // Only entry 2 of the Map array is filled; SetMap(2) selects it, so its sprite and
        // BossThreshold of 3 feed the manager.
        Get<Map[]>(maps, "Map")[2] = new Map { Sprite = sprite, BossThreshold = 3 };
        maps.SetMap(2);
        ScriptableInt done = Int(), left = Int(), threshold = Int();
        var go = new GameObject("Map");
        var manager = go.AddComponent<MapManager>();
        Set(Set(Set(manager, "_MapSO", maps), "SpriteRenderer", go.AddComponent<SpriteRenderer>()), "_counterDone", done);
        Set(Set(manager, "_counterLeft", left), "_thresholdSO", threshold);
        var fsm = Fsm("Map", "Run", "Check");
        Clickable(out CheckMap check);
        Set(check, "FSMOwner", fsm);
        var select = Set(Set(Set(new GameObject().AddComponent<MapSelect>(), "map", maps), "number", 2), "image", new GameObject().AddComponent<Image>());
        Host.Frame();

        // Initialize copies the threshold of 3 into both threshold and left. Two done leaves 1.
        // ResetThreshold then gives threshold 5 and left 3, which is 5 minus the 2 already done.
        manager.Initialize();
        Assert.Same(sprite, go.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal((3, 3), (threshold.GetValue(), left.GetValue()));
        done.AddValue(2);
        Assert.Equal(1, left.GetValue());
        manager.ResetThreshold();
        Assert.Equal((5, 3), (threshold.GetValue(), left.GetValue()));

        Click(check.gameObject);
        // The click sends Run with the value CheckMap, so the FSM moves from Map to Check.
        Assert.Equal(("Check", "CheckMap"), (fsm.currentStateName, fsm.lastEventValue));

        // OnValidate, run as the editor would, copies the sprite of map number 2 onto the
        // MapSelect image.
        Host.CallEditor(select, "OnValidate");
        Assert.Same(sprite, Get<Image>(select, "image").sprite);
    }

    [Fact]
    public void MapButtonSelectsTheMapThenLoadsTheMapScene()
    {
        var maps = So<MapSO>("Maps");
        Clickable(out RegisterReactiveUICommand button);
        // A MapSet command with _number 3 is bound to the button. After the click and three
        // frames, the map index is 3 and MapScene is active.
        Set(button, "command", Set(Set(new MapSet(), "_mapSO", maps), "_number", 3));
        Host.Frame();

        Click(button.gameObject);
        Host.Frames(3);
        Assert.Equal(3, maps.GetInt());
        Assert.Equal("MapScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MapsUnlockByConditionButNeverInTrial()
    {
        MapFlag Flag(bool condition) => new MapFlag { SO = Bool(), ConditoinFlag = Bool(condition) };
        var go = new GameObject();
        var checker = Set(go.AddComponent<MapFlagChecker>(), "_scriptableBools", new[] { Flag(true), Flag(false) });
        // While _isTrial is true, MapInitializer leaves every flag false even after 0.2 s. A
        // direct checker.Initialize then sets each SO to its condition flag: true for the first,
        // false for the second.
        Set(Set(go.AddComponent<MapInitializer>(), "_mapFlagChecker", checker), "_isTrial", Bool(true));
        Host.RunFor(0.2f);
        Assert.False(Get<MapFlag[]>(checker, "_scriptableBools")[0].SO.GetValue());

        checker.Initialize();
        Host.RunFor(0.2f);
        Assert.Equal(new[] { true, false }, Get<MapFlag[]>(checker, "_scriptableBools").Select(f => f.SO.GetValue()));
    }

    /// <summary>
    /// Enemy10, the boss of map 0, is named Queen, and Enemy99 reads ???.
    /// </summary>
    static void Names() => SystemDictionary("Enemy", "en",
        (K.Enemy01, "Slime"), (K.Enemy02, "Bat"), (K.Enemy03, "Rat"), (K.Enemy10, "Queen"), (K.Enemy99, "???"));

    /// <summary>
    /// Each slot carries the RectTransform, CanvasGroup, Image and child label that the setter and
    /// Talk read.
    /// </summary>
    static GameObject[] Slots() => Enumerable.Range(0, 3).Select(i =>
    {
        var go = new GameObject("Slot" + i);
        go.AddComponent<RectTransform>();
        go.AddComponent<CanvasGroup>();
        go.AddComponent<Image>();
        var label = new GameObject("Label");
        label.transform.SetParent(go.transform);
        label.AddComponent<TextMeshProUGUI>();
        return go;
    }).ToArray();

    static EnemySetter Setter(GameObject[] slots, out FlagChecker flags, out EnemySO enemies)
    {
        // With startNumber 0 and Lv equal to the index, enemy i shows Lv:i. OnAfterDeserialize
        // runs only after the array is filled.
        enemies = Set(So<EnemySO>(), "startNumber", 0);
        for (int i = 0; i < 15; i++) enemies.Enemies[i] = new EnemyModel { Lv = i, Portrait = new Sprite() };
        enemies.OnAfterDeserialize();
        var maps = So<MapSO>();
        Get<Map[]>(maps, "Map")[0] = new Map { Mobs = new[] { 1, 2, 3 }, BossID = 10 };
        // Fourteen flags, all false.
        flags = Set(new GameObject().AddComponent<FlagChecker>(), "_Hflags", Enumerable.Range(0, 14).Select(_ => Bool()).ToArray());
        Names();
        var setter = new GameObject().AddComponent<EnemySetter>();
        return Set(Set(Set(Set(setter, "_target", slots), "EnemySO", enemies), "MapSO", maps), "FlagChecker", flags);
    }

    static string Label(GameObject slot) => slot.GetComponentInChildren<TextMeshProUGUI>().text;
    static float Alpha(GameObject slot) => slot.GetComponent<CanvasGroup>().alpha;

    [Fact]
    public void EnemySlotsShowMobsThenTheUnknownBossWhoseClickStartsTheBattle()
    {
        var slots = Slots();
        var setter = Setter(slots, out _, out var enemies);
        // Only enemy 10 is marked _isBoss, and Talk reads from slots[1].
        Set(enemies.Enemies[10], "_isBoss", true);
        var battle = new GameObject().AddComponent<BattleManager>();
        var id = Int();
        var fsm = Fsm("Map", "BattleStart", "Battle");
        Clickable(out Talk talk);
        Set(Set(Set(Set(talk, "_target", slots[1]), "BattleManager", battle), "ID", id), "owner", fsm);
        Host.Frame();

        // Initialize hides every slot. Set shows the three mobs in no fixed order, so the labels
        // are sorted before comparing; each reads Lv:n, a space, a line break and the name.
        setter.Initialize();
        Assert.All(slots, s => Assert.Equal(0f, Alpha(s)));
        setter.Set();
        Assert.Equal(new[] { "Lv:1 \nSlime", "Lv:2 \nBat", "Lv:3 \nRat" }, slots.Select(Label).OrderBy(x => x));
        Assert.All(slots, s => Assert.Equal(1f, Alpha(s)));

        // SetBoss shows only the middle slot, with the boss portrait and ??? for a name while the
        // boss scene is unseen.
        setter.SetBoss();
        Assert.Equal(new[] { 0f, 1f, 0f }, slots.Select(Alpha));
        Assert.Equal("Lv:10 \n???", Label(slots[1]));
        Assert.Same(enemies.Enemies[10].Portrait, slots[1].GetComponent<Image>().sprite);

        // Clicking Talk stores boss id 10, fires BattleStart so the FSM enters Battle, and leaves
        // the battle manager in boss mode.
        Click(talk.gameObject);
        Assert.Equal(10, id.GetValue());
        Assert.Equal("Battle", fsm.currentStateName);
        Assert.True(battle.IsBoss());
    }

    [Fact]
    public void BossIsNamedOnceItsSceneWasSeen()
    {
        var slots = Slots();
        var setter = Setter(slots, out var flags, out _);
        // Marking id 10 as seen makes SetBoss show the real name.
        flags.SetHSeenFlag("10", true);
        setter.SetBoss();
        Assert.Equal("Lv:10 \nQueen", Label(slots[1]));
    }

    [Theory]
    [InlineData(false, false, "???")]
    [InlineData(true, false, "Queen 1/2")]
    [InlineData(true, true, "Queen 2/2")]
    public void BossDisplayShowsClearProgress(bool first, bool second, string text)
    {
        // BossDisplay refreshes when OnDebug emits. Without the first clear it shows ???; with the
        // first clear it shows the name and 1/2; with both clears it shows 2/2.
        Names();
        var debug = So<EventSubject>();
        var display = new GameObject().AddComponent<BossDisplay>();
        var label = new GameObject().AddComponent<TextMeshProUGUI>();
        ScriptableBool firstClear = Bool(), secondClear = Bool(second);
        Set(Set(Set(Set(Set(display, "_firstClear", firstClear), "_secondClear", secondClear), "_bossId", "10"), "text", label), "OnDebug", debug);
        Host.Frame();
        firstClear.SetValue(first);
        debug.OnNext(true);
        Assert.Equal(text, label.text);
    }

    /// <summary>
    /// Every counter starts at 0 through Int(). Feeling and g are set from the arguments before
    /// SetEnemyModel.
    /// </summary>
    static BattleManager Battle(EnemyModel enemy, RandomUniqueValues random = null, int feeling = 0, bool g = false)
    {
        var bm = new GameObject().AddComponent<BattleManager>();
        foreach (var f in new[] { "_success", "_money", "_exp", "Reward_Exp", "Reward_Money" }) Set(bm, f, Int());
        Set(Set(Set(bm, "RandomUniqueValues", random ?? So<RandomUniqueValues>()), "_Feeling", Int(feeling)), "FlagG", Bool(g));
        bm.SetEnemyModel(enemy);
        return bm;
    }

    [Fact]
    public void BattleOffersThreeChoicesAndPaysOutFeelingBonusedRewards()
    {
        // The fixed seed gives three distinct picks between 1 and 9. With EXP 200, Reward 1000,
        // OptionalReward 500 and feeling 50, the calls below must total 1 success, 900 exp and
        // 2500 money.
        UnityEngine.Random.InitState(1);
        var random = So<RandomUniqueValues>();
        var bm = Battle(new EnemyModel { EXP = 200, Reward = 1000, OptionalReward = 500 }, random, feeling: 50);
        bm.SetFixedRandomValues(10);
        var picks = new[] { random.Dequeue(), random.Dequeue(), random.Dequeue() };
        Assert.Equal(3, picks.Distinct().Count());
        Assert.All(picks, p => Assert.InRange(p, 1, 9));

        bm.GainCoutner();
        bm.GainTalkExp();
        bm.GainNegoExp();
        bm.SetRewardExp();
        bm.SetRewardMoney(true);
        bm.SetRewardMoney();
        bm.GainExp();
        bm.GainResultMoney();
        Assert.Equal((1, 900, 2500), (Get<ScriptableInt>(bm, "_success").GetValue(), Get<ScriptableInt>(bm, "_exp").GetValue(), Get<ScriptableInt>(bm, "_money").GetValue()));
    }

    [Theory]
    [InlineData(true, 5)]
    [InlineData(false, -1)]
    public void FormidableEnemiesOfferOneToThreeThenTheDrawRefillsOrRunsOut(bool resetOnRunout, int fourth)
    {
        UnityEngine.Random.InitState(2);
        // The draw range is 5 to 6, yet SetFixedRandomValues on a Formidable enemy queues 1, 2 and
        // 3. The fourth Dequeue then refills the queue and gives 5 when resetOnRunout is set;
        // otherwise it returns _valueOnRunout, -1.
        var random = Set(Set(Set(Set(So<RandomUniqueValues>(), "resetOnRunout", resetOnRunout), "_valueOnRunout", -1), "_minValue", 5), "_maxValue", 6);
        Battle(new EnemyModel { Formidable = true }, random).SetFixedRandomValues(100);
        Assert.Equal(new[] { 1, 2, 3 }, new[] { random.Dequeue(), random.Dequeue(), random.Dequeue() }.OrderBy(x => x));
        Assert.Equal(fourth, random.Dequeue());
    }

    [Theory]
    [InlineData(0, 1, 2, "The Size Must Be Greater Than 0")]
    [InlineData(1, 3, 2, "The Range Must Be Greater Than 1")]
    [InlineData(3, 1, 3, "The Range Must Be Greater Than Size")]
    public void UniqueRandomIntegersRefusesImpossibleDraws(int size, int min, int max, string error)
    {
        // Each request yields no values and logs its error: size 0; min 3 above max 2; and size 3
        // with min 1 and max 3.
        Assert.False(new UniqueRandomIntegers(size, min, max).Any());
        Assert.Contains(Debug.Errors, e => e.Contains(error));
    }

    [Theory]
    [InlineData(false, 6, false, 50, 0, 1, 1f, false)]
    [InlineData(false, 8, true, 100, 3, 1, 1f, false)]
    [InlineData(true, 6, false, 30, 0, 0, -1f, true)]
    [InlineData(false, 2, false, 29, 0, 0, -1f, false)]
    [InlineData(false, 2, true, 30, 0, 0, -1f, false)]
    [InlineData(false, 2, false, 30, 1, 0, -1f, false)]
    [InlineData(false, 2, true, 50, 1, 25, 0.25f, true)]
    [InlineData(false, 2, true, 100, 1, 0, 0f, true)]
    public void NegoFollowsGuardsFirstTalkAndOdds(bool g, int id, bool tutorial, int feeling, int counter, int lv, float baseOdds, bool success)
    {
        // Seed 3 fixes the roll. Only the listed rows pin the rule: with g true, a base
        // probability of -1 still passes; odds of 1 fail for ids 6 and 8; and for id 2, only the
        // rows with the tutorial seen and a counter of 1 pass, even at odds 0.
        UnityEngine.Random.InitState(3);
        var enemies = So<EnemySO>();
        enemies.Enemies[id] = new EnemyModel { BaseProbability = baseOdds };
        var calc = new GameObject().AddComponent<Calculater>();
        Set(Set(Set(Set(calc, "_ID", Int(id)), "_feeling", Int(feeling, 100)), "_lv", Int(lv)), "_enemySO", enemies);
        Set(Set(Set(calc, "_hasSeenTutorial", Bool(tutorial)), "_counter", Int(counter)), "_G", Bool(g));
        Assert.Equal(success, calc.Nego());
    }

    [Theory]
    [InlineData(false, false, Status.Success)]
    [InlineData(true, false, Status.Failure)]
    [InlineData(true, true, Status.Success)]
    public void ItemFailsOnFormidableEnemiesUntilG(bool formidable, bool g, Status status)
        => Assert.Equal(status, Battle(new EnemyModel { Formidable = formidable }, g: g).UseItem());

    [Theory]
    [InlineData(10, "AT", "AT")]
    [InlineData(11, "BF", "BT")]
    [InlineData(16, "XF", "XT")]
    [InlineData(9, null, null)]
    [InlineData(17, null, null)]
    public void VoiceGroupsByScene(int id, string first, string second)
    {
        var bm = Battle(new EnemyModel());
        if (first == null)
        {
            Assert.Throws<InvalidOperationException>(() => bm.GetVoicePrefabFirst(id));
            Assert.Throws<InvalidOperationException>(() => bm.GetVoicePrefabSecond(id));
            return;
        }
        Assert.Equal((first, second), (bm.GetVoicePrefabFirst(id), bm.GetVoicePrefabSecond(id)));
    }

    [Theory]
    [InlineData(typeof(CommandTalk), "Talk")]
    [InlineData(typeof(CommandNegotiate), "Nego")]
    [InlineData(typeof(CommandHeal), "Heal")]
    [InlineData(typeof(CommandUp), "Up")]
    [InlineData(typeof(CommandCancel), "Cancel")]
    public void SkillClickSendsItsCommand(Type command, string name)
    {
        // Each SkillCommand is sent as the value of the Skill event, which moves Select to Act,
        // and GetName reports its short name.
        var fsm = Fsm("Select", "Skill", "Act");
        var go = Clickable(out Skill skill);
        Set(Set(skill, "command", Activator.CreateInstance(command)), "FSMOwner", fsm);
        Host.Frame();
        Click(go);
        Assert.Equal("Act", fsm.currentStateName);
        Assert.Equal(name, ((SkillCommand)fsm.lastEventValue).GetName());
    }
}
