/*
 * Covers the scriptable value assets and the math helpers. For the assets: initial values restored
 * on deserialize, locking, clamping and rounding, registration for saving and persistence, and
 * bool lists. For the helpers: unique random decks, weighted picks, range mapping and thousands
 * separators. Loaded calls OnAfterDeserialize directly, the callback an asset load triggers, so
 * fields set beforehand with With take effect as initial state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyTools.SaveManager;
using UniRx;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class ValueTests : HostTest
{
    static T Loaded<T>(T so) where T : ScriptableObject { ((ISerializationCallbackReceiver)so).OnAfterDeserialize(); return so; }

    /// <summary>
    /// f alternates field name and value, and an odd length throws on the last name.
    /// </summary>
    static T With<T>(T o, params object[] f) { for (int i = 0; i < f.Length; i += 2) Set(o, (string)f[i], f[i + 1]); return o; }

    /// <summary>
    /// Fields are set before Loaded, so the int starts at initial within 0..max.
    /// </summary>
    static ScriptableInt Int(string name, int initial, int max) =>
        Loaded(With(So<ScriptableInt>(name), "InitialValue", initial, "_maxValue", max));

    [Fact]
    public void SceneStartResetsValuesAndCopiesFlags()
    {
        var gold = Int("Gold", 50, 100);
        var seen = So<ScriptableBool>("Seen");
        var seenSystem = So<ScriptableBool>("Seen_System");
        var flags = Set(So<ScriptableBoolList>("Flags"), "_scriptableBools", new List<ScriptableBool> { seen });
        gold.SetValue(80); gold.SetLock(true);
        seen.SetValue(true); seen.SetLock(true);

        var scene = new GameObject("Scene");
        // Inactive while fields are set, so the components' Awake and OnEnable see them on
        // activation.
        scene.SetActive(false);
        With(scene.AddComponent<SOInitializer>(), "_scriptableInts", new[] { gold }, "_scriptableBools", new ScriptableBool[0]);
        Set(scene.AddComponent<OnStartInitalize>(), "BoolLists", new[] { flags });
        With(scene.AddComponent<ToSystemData>(), "Bools", new CustomScriptable<bool>[] { seen },
            "Bools_System", new CustomScriptable<bool>[] { seenSystem });
        scene.SetActive(true);
        // SOInitializer resets gold to 50 on activation even though it was locked at 80.
        Assert.Equal(50, gold.GetValue());

        Host.Frame();
        // After one frame OnStartInitalize has cleared the list's flags despite seen's lock.
        Assert.False(seen.GetValue());
        Assert.False(seenSystem.GetValue());
        seen.SetValue(true);
        seen.SetValue(false);
        // ToSystemData copies seen into seenSystem only on a true write, so seenSystem stays true
        // after seen goes back to false.
        Assert.True(seenSystem.GetValue());
        // Adding int.MaxValue to 50 clamps at 100 rather than overflowing.
        gold.AddValue(int.MaxValue);
        Assert.Equal(100, gold.GetValue());
        Assert.True(gold.IsMax());
    }

    /// <summary>
    /// Float ties round to even: 2.5 → 2, 3.5 → 4. 140.2 clamps to 100, -70 stops at 0, and addf
    /// 2.5 on 50 gives 52.5 → 52.
    /// </summary>
    [Theory]
    [InlineData("set", 150, 100)]
    [InlineData("setf", 2.5, 2)]
    [InlineData("setf", 3.5, 4)]
    [InlineData("setf", 140.2, 100)]
    [InlineData("add", 30, 80)]
    [InlineData("add", -70, 0)]
    [InlineData("add", int.MaxValue, 100)]
    [InlineData("addf", 2.5, 52)]
    public void IntWritesAreRoundedAndClamped(string op, double arg, int expected)
    {
        var v = Int("V", 50, 100);
        if (op == "set") v.SetValue((int)arg);
        if (op == "setf") v.SetValue((float)arg);
        if (op == "add") v.AddValue((int)arg);
        if (op == "addf") v.AddValue((float)arg);
        Assert.Equal(expected, v.GetValue());
    }

    [Fact]
    public void LockRefusesWritesButLimitsStillReclamp()
    {
        var v = Int("V", 50, 100);
        var seen = new List<int>();
        v.RuntimeValue.Subscribe(seen.Add);
        v.SetLock(true);
        // Every write path is refused while locked, and ForceNotify re-emits 50, so the stream
        // holds 50 twice and nothing else.
        v.SetValue(10f); ((CustomScriptable<int>)v).SetValue(10); v.AddValue(5); v.AddValue(5f);
        v.ForceNotify();
        Assert.Equal(new[] { 50, 50 }, seen);
        // SetMax still clamps while locked. Initialize then unlocks, and the value stays 40.
        v.SetMax(40);
        Assert.Equal(40, v.GetValue());
        v.Initialize();
        Assert.False(v.IsLocked());
        Assert.Equal(40, v.GetValue());
        v.SetMax(100); v.SetMin(60);
        // With min 60 above the old value, IsMin reports true and IsMax false.
        Assert.True(v.IsMin() && !v.IsMax());

        var f = Loaded(Set(So<ScriptableFloat>("F"), "_maxValue", 1f));
        // 0.75 + 0.75 clamps at max 1. ReverseLock then locks the asset, so the later writes leave
        // 1.
        f.AddValue(0.75f); f.AddValue(0.75f);
        Assert.Equal(1f, f.GetValue());
        f.ReverseLock();
        f.SetValue(0.2f); f.AddValue(-1f);
        Assert.Equal(1f, f.GetValue());

        var b = So<ScriptableBool>("B");
        b.SetValue(true);
        b.SetLock(true);
        // A locked bool rejects both ReverseValue and SetValue.
        b.ReverseValue(); b.SetValue(false);
        Assert.True(b.GetValue());
    }

    [Fact]
    public void DeserializeUnlocksAndRestoresInitialValue()
    {
        var scenario = Set(So<ScenarioSO>("S"), "InitialValue", ScenarioName.OP1);
        var state = Set(So<ScriptabeEnum<UtagePlayerState>>("E"), "InitialValue", UtagePlayerState.Pause);
        scenario.SetValue(ScenarioName.ED); scenario.SetLock(true);
        state.SetValue(UtagePlayerState.Stop);
        // Deserialize restores InitialValue and unlocks, both for the scenario asset and for the
        // generic enum asset.
        Loaded(scenario); Loaded(state);
        Assert.Equal(ScenarioName.OP1, scenario.GetValue());
        Assert.False(scenario.IsLocked());
        Assert.Equal(UtagePlayerState.Pause, state.GetT());
    }

    [Fact]
    public void EnablingAnAssetRegistersItForSavingAndPersistenceOnce()
    {
        var gold = With(So<ScriptableInt>("Gold"), "isSavable", true, "isPersist", true);
        var plain = So<ScriptableFloat>("Plain");
        var state = Set(So<ScriptabeEnum<UtagePlayerState>>("State"), "isPersist", true);
        // Calling OnEnable twice still registers gold once. plain is neither savable nor
        // persistent. state is persistent only, so it is in the persistence set but not the save
        // set.
        gold.OnEnable(); gold.OnEnable(); plain.OnEnable(); state.OnEnable();
        Assert.Equal(new ISavable[] { gold }, ScriptableSaveList.HashSet);
        Assert.True(ScriptablePersistanceList.HashSet.SetEquals(new IPersistSO[] { gold, state }));
    }

    [Fact]
    public void BoolListCombinesFlagsAndFlipsOnlyUnlockedOnes()
    {
        var (a, b) = (So<ScriptableBool>("A"), So<ScriptableBool>("B"));
        var list = Set(So<ScriptableBoolList>("L"), "_scriptableBools", new List<ScriptableBool> { a, b });
        var empty = So<ScriptableBoolList>("E");
        // An empty list counts as all true and as not any true.
        Assert.True(empty.IsAllTrue() && !empty.IsAnyTrue());
        a.SetValue(true);
        Assert.True(list.GetValue());
        a.SetLock(true);
        // ReverseAllFlags flips only B (false → true), while locked A stays true, so two are true.
        list.ReverseAllFlags();
        Assert.Equal(2, list.CountTrue());
        Set(list, "_checkType", ScriptableBoolList.CheckType.AllTrue_AnyFalse);
        Assert.True(list.GetValue());
        With(list, "_setFlagsOnEnable", true, "_boolOnEnable", false);
        // With _setFlagsOnEnable set and _boolOnEnable false, OnEnable sets B to false while
        // locked A stays true, leaving one.
        Host.CallEditor(list, "OnEnable");
        Assert.Equal(1, list.CountTrue());
    }

    [Fact]
    public void HelpersDrawADeckOfDistinctNumbersInRange()
    {
        Random.InitState(7);
        // Five distinct ints from 10 up to 15 exclusive. Peek does not remove, so the first two
        // drawn equal top. After five draws the deck is empty and Dequeue throws, and the
        // one-argument form draws 0..size-1.
        var deck = new UniqueRandomIntegers(5, 10, 15);
        var top = deck.Peek(2);
        var drawn = deck.Dequeue(2).Append(deck.Dequeue()).Concat(deck.Dequeue(2)).ToArray();
        Assert.Equal(top, drawn.Take(2));
        Assert.Equal(Enumerable.Range(10, 5), drawn.OrderBy(x => x));
        Assert.False(deck.Any());
        Assert.Throws<InvalidOperationException>(() => deck.Dequeue());
        Assert.Equal(Enumerable.Range(0, 4), new UniqueRandomIntegers(4).Dequeue(4).OrderBy(x => x));
    }

    [Theory]
    [InlineData(0, 0, 10, "The Size Must Be Greater Than 0")]
    [InlineData(2, 5, 1, "The Range Must Be Greater Than 1")]
    [InlineData(11, 0, 10, "The Range Must Be Greater Than Size")]
    public void BadDeckArgumentsLogAnErrorAndLeaveItEmpty(int size, int min, int max, string error)
    {
        // Invalid arguments log the matching error and leave an empty deck, and size 0 alone also
        // gives an empty deck.
        var deck = new UniqueRandomIntegers(size, min, max);
        Assert.False(deck.Any());
        Assert.Contains(Debug.Errors, e => e.Contains(error));
        Assert.False(new UniqueRandomIntegers(0).Any());
    }

    [Fact]
    public void WeightedLotsFollowTheWeights()
    {
        Random.InitState(11);
        var counts = new int[4];
        // Weights 1, 0, 3, 4 total 8, so index 1 is never drawn. The loop checks index 0 against
        // 1/8 and index 2 against 3/8, each within ±0.02 over 20000 draws.
        for (int i = 0; i < 20000; i++) counts[MathUtility.ChooseByWeightedLots(new[] { 1f, 0f, 3f, 4f })]++;
        Assert.Equal(0, counts[1]);
        for (int i = 0; i < 4; i += 2) Assert.InRange(counts[i] / 20000f, (i + 1) / 8f - 0.02f, (i + 1) / 8f + 0.02f);
    }

    [Theory]
    [InlineData(5, 10, 0, 1, 0, 0.5)]
    [InlineData(15, 10, 0, 1, 0, 1.5)]
    [InlineData(0, 10, -10, 100, 0, 50)]
    public void NormalizeMapsRangesWithoutClamping(float v, float max, float min, float nMax, float nMin, float expected)
    {
        // Maps v linearly from [min, max] to [nMin, nMax] without clamping: 15 in 0..10 → 1.5, and
        // 0 in -10..10 → 0.5 × 100 = 50.
        Assert.Equal(expected, MathUtility.Normalize(v, max, min, nMax, nMin), 4);
    }

    [Theory]
    [InlineData(1234567, "1,234,567")]
    [InlineData(-1000, "-1,000")]
    public void SeparatorGroupsThousands(int value, string text)
    {
        // Int and float group the same way, and floats are rounded first: 12345.6 → 12,346.
        Assert.Equal(text, value.ToStringWithSeparator());
        Assert.Equal(text, ((float)value).ToStringWithSeparator());
        Assert.Equal("12,346", 12345.6f.ToStringWithSeparator());
    }
}
