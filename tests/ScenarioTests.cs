/*
 * Runs the scenario-engine integration end to end inside the test host. Utage builds an engine
 * object whose scenarios come from Pages. The tests then advance frames through Host and assert on
 * page text, callback order, shared scriptable values, audio and the active scene. Private fields
 * are filled by name through With and Set, so each name string must match the component's field
 * exactly. Initializer gives UtageInitializer a prefab made from the built object, while Receive
 * builds and boots an engine directly for the message tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using MyTools.CustomLocalizer;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utage;
using UtageIntegration;
using Xunit;
using static Utage.AdvImportCommand;
using Object = UnityEngine.Object;

public class ScenarioTests : HostTest
{
    /// <summary>
    /// Builds the engine object: engine, player, a sound manager whose creation event calls
    /// CreateCustomSoundSystem.Create, and the starter with engine, scenarios and the "Root"
    /// resource directory injected into its fields.
    /// </summary>
    static GameObject Utage(AdvImportScenarios data)
    {
        var go = new GameObject("Utage");
        var engine = go.AddComponent<AdvEngine>();
        var player = go.AddComponent<AdvScenarioPlayer>();
        go.AddComponent<SoundManager>().OnCreateSoundSystem.AddListener(go.AddComponent<CreateCustomSoundSystem>().Create);
        With(go.AddComponent<CustomUtageEngineStarter>(), "engine", engine, "localScenarios", data, "rootResourceDir", "Root");
        player.SendMessageTarget = new GameObject("Msg");
        // The message target is a separate "Msg" object, and its transform is parented under go,
        // so destroying go also destroys it.
        player.SendMessageTarget.AddComponent<CustomSendMessageSystem>().transform.SetParent(go.transform);
        return go;
    }

    /// <summary>
    /// The starter's Initialize must be called explicitly. One frame then lets the engine finish
    /// starting up before a test reads Param or jumps to a scenario.
    /// </summary>
    static AdvEngine Boot(GameObject go)
    {
        go.GetComponent<CustomUtageEngineStarter>().Initialize();
        Host.Frame();
        return go.GetComponent<AdvEngine>();
    }

    /// <summary>
    /// Tests identify the playing scenario by comparing Page.Text with the scenario's label.
    /// </summary>
    static AdvImportScenarios Pages(params string[] labels)
    {
        var d = So<AdvImportScenarios>();
        foreach (var l in labels) d.AddScenario(l, Page(l));
        return d;
    }

    /// <summary>
    /// kv alternates field name and value. An odd-length array throws IndexOutOfRangeException on
    /// the last name, and a non-string name throws InvalidCastException. Returns o so calls can be
    /// chained.
    /// </summary>
    static T With<T>(T o, params object[] kv)
    {
        for (int i = 0; i < kv.Length; i += 2) Set(o, (string)kv[i], kv[i + 1]);
        return o;
    }

    /// <summary>
    /// _maxValue is set to 100 before SetValue, so values such as 30 or 80 fall inside the range
    /// instead of being clamped.
    /// </summary>
    static ScriptableInt Int(string name, int v)
    {
        var s = Set(So<ScriptableInt>(name), "_maxValue", 100);
        s.SetValue(v);
        return s;
    }

    static ScriptableBool Bool(string name, bool v)
    {
        var s = So<ScriptableBool>(name);
        s.SetValue(v);
        return s;
    }

    /// <summary>
    /// Each call builds a fresh engine object from the labels and registers it as a prefab on a new
    /// "Init" object.
    /// </summary>
    static UtageInitializer Initializer(params string[] labels) =>
        Set(new GameObject("Init").AddComponent<UtageInitializer>(), "UtagePrefab", Host.MakePrefab(Utage(Pages(labels))));

    [Fact]
    public void InitializerPlaysInitialScenarioThenMessagesWithCommonCallbacksFirst()
    {
        var log = new List<string>();
        // playOnAwake with initialScenario Test makes the initializer start Test without an
        // explicit Initialize call. Five frames give it time to create and boot the engine.
        var init = With(Initializer("Test", "A"), "playOnAwake", true, "initialScenario", ScenarioName.Test);
        init._BeforeEventCommon = () => log.Add("begin");
        init._AfterEventCommon = () => log.Add("end");
        Host.Frames(5);
        var engine = init.Engine;
        Assert.Equal("Test", engine.Page.Text);
        engine.Next();
        Host.Frame();
        MessageBroker.Default.Publish(new ScenarioPlayMessage { scenarioName = ScenarioName.A, beforeEvent = () => log.Add("A+"), afterEvent = () => log.Add("A-") });
        Host.Frame();
        Assert.Equal("A", engine.Page.Text);
        engine.Next();
        Host.Frame();
        // GoLocalScenario plays by label string rather than by ScenarioName, and the common
        // callbacks still fire around it.
        MessageMethods.GoLocalScenario("Test");
        Host.Frame();
        engine.Next();
        Host.Frame();
        // The common begin and end wrap every scenario. For the message-driven scenario A, common
        // begin runs before A's own beforeEvent and common end runs before A's afterEvent, which
        // gives begin, A+, end, A-.
        Assert.Equal(new[] { "begin", "end", "begin", "A+", "end", "A-", "begin", "end" }, log);

        // A second Initialize on the same initializer is expected to log the already-instantiated
        // message and leave the player idle.
        init.Initialize(ScenarioName.A);
        Host.Frames(3);
        Assert.Contains("Already Instancaited", Debug.Logs);
        Assert.False(init.AdvScenarioPlayer.IsPlaying);
    }

    /// <summary>
    /// Row outcomes: OP unseen plays OP1. OP seen, ED unseen and the H flag true plays ED. OP seen
    /// with the flag false skips to the queued A. With both seen and nothing queued, nothing plays
    /// and the UI stays visible.
    /// </summary>
    [Theory]
    [InlineData(false, false, true, ScenarioName.A, "OP1")]
    [InlineData(true, false, true, ScenarioName.A, "ED")]
    [InlineData(true, false, false, ScenarioName.A, "A")]
    [InlineData(true, true, true, ScenarioName.None, null)]
    public void IntermissionPlaysOpeningThenEndingThenQueuedScenario(bool op, bool ed, bool all, ScenarioName queued, string expected)
    {
        var (opSeen, edSeen) = (Bool("OP", op), Bool("ED", ed));
        // The same list is injected as both _allHFlags and _allHFlagsOption, so the single flag H
        // decides both checks.
        var list = Set(So<ScriptableBoolList>(), "_scriptableBools", new List<ScriptableBool> { Bool("H", all) });
        var checker = With(new GameObject().AddComponent<IntermissionFlagChecker>(), "_hasSeenOPEvent", opSeen, "_hasSeenEDEvent", edSeen, "_allHFlags", list, "_allHFlagsOption", list);
        var so = So<SOScenario>();
        so.SetValue(queued);
        var ui = new GameObject().AddComponent<CanvasGroup>();
        var init = Initializer("OP1", "ED", "A");
        With(new GameObject().AddComponent<IntermissionInitializer>(), "_utageInitializer", init, "uiCanvas", ui, "_flagChecker", checker, "_op", opSeen, "_ed", edSeen, "_SOScenario", so);
        Host.Frames(5);
        // While a scenario plays, the UI canvas alpha is 0. With nothing to play, the page text is
        // empty and alpha stays 1.
        Assert.Equal((expected ?? "", expected == null ? 1f : 0f), (init.Engine.Page.Text, ui.alpha));
        init.Engine.Next();
        Host.Frame();
        // After one page the UI is back at alpha 1 and OP is marked seen in every row. ED is
        // marked seen if it already was or if it just played.
        Assert.Equal((1f, true, ed || expected == "ED"), (ui.alpha, opSeen.GetValue(), edSeen.GetValue()));
        // The queued scenario is reset to None only when it actually played.
        Assert.Equal(expected == "A" ? ScenarioName.None : queued, so.GetValue());
    }

    [Fact]
    public void ScenarioSetLoadsAdvSceneWhereQueuedScenarioThenItsCommandPlay()
    {
        var so = So<SOScenario>();
        // ScenarioSet stores A in the shared SOScenario along with a follow-up call to B, and it
        // loads ADVScene. ADVInitializer there reads the SOScenario and plays A, and B runs once
        // A's page is passed.
        With(new ScenarioSet(), "_scenarioName", ScenarioName.A, "_SOScenario", so, "_setCommand", Set(new ScenarioCall(), "_scenarioName", ScenarioName.B)).Execute();
        Host.Frames(2);
        Assert.Equal("ADVScene", SceneManager.GetActiveScene().name);
        var init = Initializer("A", "B");
        With(new GameObject().AddComponent<ADVInitializer>(), "UtageInitializer", init, "SOScenario", so);
        Host.Frames(5);
        Assert.Equal("A", init.Engine.Page.Text);
        init.Engine.Next();
        Host.Frames(2);
        Assert.Equal("B", init.Engine.Page.Text);
    }

    [Fact]
    public void PlayerSettingsReachEngineConfigAndSkipIsForcedOff()
    {
        var go = Utage(Pages("A"));
        var (text, skip, voice) = (Int("T", 30), Bool("S", true), Bool("V", false));
        // Int settings are percentages that reach the config as 0–1 floats: TextSpeed 30 → 0.3,
        // AutoSpeed 50 → 0.5, WindowTransparent 20 → 0.2.
        var cfg = With(go.AddComponent<ADVPlayerConfigration>(), "advEngine", go.GetComponent<AdvEngine>(), "TextSpeed", text, "AutoSpeed", Int("A", 50),
            "WindowTransparent", Int("W", 20), "IsSkip", skip, "IsAuto", Bool("Au", true), "IsVoiceSkipOnClick", voice);
        cfg.Subscribe();
        var c = go.GetComponent<AdvEngine>().Config;
        float R(float f) => (float)Math.Round(f, 3);
        // R rounds to three places to absorb float error. IsSkip true in the SO still gives
        // Config.IsSkip false at subscribe, and voice skip false maps to KeepPlay.
        Assert.Equal((0.3f, 0.5f, 0.2f, false, false, true, VoiceStopType.KeepPlay),
            (R(c.MessageSpeed), R(c.AutoBrPageSpeed), R(c.MessageWindowTransparency), c.IsSkip, c.IsSkipUnread, c.IsAutoBrPage, c.VoiceStopType));
        text.SetValue(80);
        skip.SetValue(true);
        voice.SetValue(true);
        // Changes after Subscribe reach the config live: 80 → 0.8, skip now sets both IsSkip and
        // IsSkipUnread, and voice skip true maps to StopCurrent.
        Assert.Equal((0.8f, true, true, VoiceStopType.StopCurrent), (R(c.MessageSpeed), c.IsSkip, c.IsSkipUnread, c.VoiceStopType));
        // OnEnd forces skip off whatever the SO holds.
        cfg.OnEnd();
        Assert.False(c.IsSkip);
    }

    [Fact]
    public void ParameterSetterWritesGameValuesAndMobNameIntoScenarioParams()
    {
        // Fills the static localization dictionary with each keyword's own name, so localized
        // enemy names come out as plain identifiers such as Enemy04.
        var dict = Get<Dictionary<LocalizedDictionaly.Keyword, string>>(typeof(LocalizedDictionaly), "LocalizeDictionary");
        foreach (LocalizedDictionaly.Keyword k in Enum.GetValues(typeof(LocalizedDictionaly.Keyword))) dict[k] = k.ToString();
        var enemies = So<EnemySO>();
        enemies.Enemies = Enumerable.Range(0, 15).Select(_ => new EnemyModel()).ToArray();
        enemies.OnAfterDeserialize();
        var names = new[] { "MobName", "ID", "G", "Map", "Money", "Exp" };
        // MobName is a string and G is a bool. Map, Money, Exp and ID are int parameters, matching
        // the types the setter writes.
        var data = So<AdvImportScenarios>().AddParameter("MobName", "").AddParameter("G", false);
        foreach (var n in names.Skip(3).Append("ID")) data.AddParameter(n, 0);
        var go = Utage(data);
        var engine = Boot(go);
        var (id, first, map) = (Int("ID", 3), Bool("First", false), So<MapSO>("Map"));
        map.SetMap(2);
        With(go.AddComponent<UtageParameterSetter>(), "_ID", id, "_enemySO", enemies, "_Reward_Exp", Int("Exp", 70), "_Reward_Money", Int("Money", 90),
            "_MapSO", map, "_isFirst", first, "_G", Bool("G", true)).SubscribePlayer(go.GetComponent<AdvScenarioPlayer>());
        // ID 3 gives MobName Enemy04, so the keyword number is one above the ID. G true, map 2,
        // money 90 and exp 70 pass through unchanged.
        Assert.Equal(new object[] { "Enemy04", 3, true, 2, 90, 70 }, names.Select(engine.Param.GetParameter));
        id.SetValue(12);
        // While isFirst is true the mob name is a fixed text for ID 12 and for ID 11. Clearing
        // isFirst at ID 11 restores the enemy name Enemy12.
        first.SetValue(true);
        Assert.Equal("知らないおじさん", engine.Param.GetParameter("MobName"));
        id.SetValue(11);
        Assert.Equal("知らないおじさん", engine.Param.GetParameter("MobName"));
        first.SetValue(false);
        Assert.Equal("Enemy12", engine.Param.GetParameter("MobName"));
    }

    [Fact]
    public void ProjectSettingInSceneGivesLanguageConfigItsLanguage()
    {
        var lang = So<LanguageManagerBase>();
        lang.Languages.AddRange(new[] { "Japanese", "English" });
        var setting = So<CustomProjectSetting>();
        setting.Language = lang;
        new GameObject().AddComponent<BootCustomProjectSetting>().CustomProjectSetting = setting;
        var localize = Set(So<LocalizeSO>(), "_language", SystemLanguage.English);
        With(new GameObject().AddComponent<CustomUtageLanguageConfig>(), "_language", localize).SetLanguage();
        Assert.Equal("English", lang.CurrentLanguage);
    }

    /// <summary>
    /// Registers SE group clips Get and Lost. Builds an engine whose only scenario S holds the
    /// given commands, adds an int parameter Randoms, calls SetRandom(1, 7, 8), starts Feeling and
    /// Talk at 5, boots, binds the receiver to the player, then jumps to S and runs one frame.
    /// </summary>
    AdvEngine Receive(out ScriptableInt feeling, out ScriptableInt talk, params AdvImportCommand[] commands)
    {
        MasterAudio.AddGroup("SE", "SE", ("Get", 1f), ("Lost", 1f));
        var go = Utage(So<AdvImportScenarios>().AddParameter("Randoms", 0).AddScenario("S", commands));
        var rnd = So<RandomUniqueValues>("Randoms");
        rnd.SetRandom(1, 7, 8);
        (feeling, talk) = (Int("Feeling", 5), Int("Talk", 5));
        var receiver = With(go.AddComponent<CustomSendMessageReceiver>(), "_RandomUniqueValues", rnd, "_feeling", feeling, "_talk", talk);
        var engine = Boot(go);
        receiver.SetEngine(go.GetComponent<AdvScenarioPlayer>());
        engine.JumpScenario("S");
        Host.Frame();
        return engine;
    }

    [Fact]
    public void ScenarioMessagesSetParamsValuesSoundAndScene()
    {
        var engine = Receive(out var feeling, out _, SendMessage("GetRandomLeft"), SendMessage("AddValue", "Feeling", "3"), SendMessage("SceneChange", "ADVScene"));
        // GetRandomLeft writes 7 into Randoms. AddValue Feeling 3 moves feeling from 5 to 8 and
        // plays only the Get clip.
        Assert.Equal((7, 8), (engine.Param.GetParameter("Randoms"), feeling.GetValue()));
        Assert.Equal("Get", Assert.Single(MasterAudio.PlayingSounds).clip);
        // SceneChange needs two frames to make ADVScene active.
        Host.Frames(2);
        Assert.Equal("ADVScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ReceiverInEnginePrefabTakesEachMessageOnceOnItsOwnInstance()
    {
        var prefab = Utage(So<AdvImportScenarios>().AddScenario("Test", SendMessage("AddValue", "X", "1")));
        var feeling = Int("Feeling", 50);
        // The receiver is bound through onBeginScenario inside the prefab, so each instance binds
        // its own copy. Two runs of AddValue 1 starting from 50 must give exactly 52; a stale
        // instance also handling the message would push it higher.
        prefab.GetComponent<AdvScenarioPlayer>().onBeginScenario.AddListener(With(prefab.AddComponent<CustomSendMessageReceiver>(), "_feeling", feeling).SetEngine);
        Host.MakePrefab(prefab);
        for (int i = 0; i < 2; i++)
        {
            var init = Set(new GameObject("Init").AddComponent<UtageInitializer>(), "UtagePrefab", prefab);
            init.Initialize(ScenarioName.Test);
            Host.Frames(3);
            // Both the spawned engine and the initializer are destroyed, and a frame lets
            // destruction complete before the next iteration.
            Object.Destroy(init.Engine.gameObject);
            Object.Destroy(init.gameObject);
            Host.Frame();
        }
        Assert.Equal(52, feeling.GetValue());
    }

    /// <summary>
    /// AddValue changes feeling and plays Lost for a negative amount and nothing for zero. Heal
    /// changes talk and plays Get even for a negative amount, as row three shows (talk 5 → 3).
    /// </summary>
    [Theory]
    [InlineData("AddValue", "-2", 3, 5, "Lost")]
    [InlineData("AddValue", "0", 5, 5, null)]
    [InlineData("Heal", "-2", 5, 3, "Get")]
    public void ValueMessagesPickSoundBySignAndHealAlwaysSoundsGain(string name, string value, int f, int t, string clip)
    {
        Receive(out var feeling, out var talk, SendMessage(name, "X", value));
        Assert.Equal((f, t), (feeling.GetValue(), talk.GetValue()));
        Assert.Equal(clip, MasterAudio.PlayingSounds.SingleOrDefault()?.clip);
    }

    [Theory]
    [InlineData("Dance", "", typeof(InvalidOperationException))]
    [InlineData("SceneChange", "Nowhere", typeof(ArgumentException))]
    public void UnknownMessageOrSceneNameThrows(string name, string arg, Type error)
    {
        Receive(out _, out _, SendMessage(name, arg));
        // An unknown message name surfaces as InvalidOperationException and an unknown scene as
        // ArgumentException. Each is recorded once in Debug.Exceptions rather than escaping
        // Receive.
        Assert.IsType(error, Assert.Single(Debug.Exceptions).GetBaseException());
    }
}
