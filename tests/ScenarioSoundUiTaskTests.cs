/*
 * Checks the Utage integration layer. Scenario sound commands are routed to MasterAudio, and the
 * custom UI manager handles cursor, input, backlog and item group. TMP backlog and selection rows,
 * the pause panel, NodeCanvas tasks that boot and play scenarios, and ReactiveUI commands that
 * drive an FSM and a signal are covered too. Utage builds an engine object with scenarios S (the
 * given commands), A (page "A") and T (page "Went") plus a Gold parameter. Play initializes it,
 * waits a frame, jumps to S and waits another frame. Clips lists the clip names MasterAudio is
 * playing, which most sound assertions compare.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using NodeCanvas.Tasks.Actions;
using ReactiveUI;
using TMPro;
using UnityEngine;
using CanvasGroup = UnityEngine.CanvasGroup;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utage;
using UtageIntegration;
using Xunit;
using static Utage.AdvImportCommand;

public class ScenarioSoundUiTaskTests : HostTest
{
    static GameObject Utage(params AdvImportCommand[] commands)
    {
        var go = new GameObject("Utage");
        // The listener is added before Initialize, so the engine's sound system comes from
        // CreateCustomSoundSystem; the sound test later casts it to CustomSoundSystem.
        go.AddComponent<SoundManager>().OnCreateSoundSystem.AddListener(go.AddComponent<CreateCustomSoundSystem>().Create);
        Set(Set(go.AddComponent<CustomUtageEngineStarter>(), "engine", go.AddComponent<AdvEngine>()), "localScenarios",
            So<AdvImportScenarios>().AddScenario("S", commands).AddScenario("A", Page("A")).AddScenario("T", Page("Went")).AddParameter("Gold", 0));
        go.AddComponent<AdvScenarioPlayer>();
        return go;
    }

    static AdvEngine Play(params AdvImportCommand[] commands)
    {
        var go = Utage(commands);
        go.GetComponent<CustomUtageEngineStarter>().Initialize();
        Host.Frame();
        var engine = go.GetComponent<AdvEngine>();
        engine.JumpScenario("S");
        Host.Frame();
        return engine;
    }

    static string[] Clips => MasterAudio.PlayingSounds.Select(s => s.clip).ToArray();

    /// <summary>
    /// Same left-click dispatch as the button tests, taking any component and targeting its
    /// GameObject.
    /// </summary>
    static void Click(Component c) => ExecuteEvents.Execute(c.gameObject,
        new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left }, ExecuteEvents.pointerClickHandler);

    /// <summary>
    /// Adds T to a fresh Clickable() object and writes one field by name.
    /// </summary>
    static T Button<T>(string field, object value) where T : Component
    {
        return Set(Clickable().AddComponent<T>(), field, value);
    }

    /// <summary>
    /// TextMeshProNovelText is added after TextMeshProUGUI on the same object; tests read the text
    /// through its TextMeshPro property.
    /// </summary>
    static TextMeshProNovelText Tmp()
    {
        var g = new GameObject();
        g.AddComponent<TextMeshProUGUI>();
        return g.AddComponent<TextMeshProNovelText>();
    }

    [Fact]
    public void ScenarioSoundsPlayAndStopThroughMasterAudio()
    {
        // The playlist holds Main, Town and None. Group "AB" holds the variation that the page's
        // AB0123.wav voice plays.
        var bgm = MasterAudio.AddPlaylistController("BGM", "Main", "Town", "None");
        MasterAudio.AddGroup("SE", "SE", ("Get", 5f));
        MasterAudio.AddGroup("AB", "Voice", ("AB0123", 5f));
        MasterAudio.AddGroup("BGV", "BGV", ("Rain", 5f));
        var engine = Play(Sound("Bgm", "Town", "bgm/town.ogg"), Sound("Se", "Get", "se/get.wav"), Sound("Ambience", "Rain", "amb/rain.ogg"),
            Page("Hi", "Alice", "AB0123.wav"), StopSound("Bgm"), StopSound("Ambience"), Page("Bye"));
        // After the first page, Town plays on the playlist and Get, Rain and the voice play
        // through MasterAudio.
        Assert.Equal(("Town", true), (bgm.currentClip, bgm.isPlaying));
        Assert.Equal(new[] { "Get", "Rain", "AB0123" }, Clips);
        var system = (CustomSoundSystem)engine.SoundManager.System;
        Assert.True(system.IsPlaying("Bgm", "Town"));
        // Next runs both StopSound commands and reaches "Bye". The playlist switches to its "None"
        // clip, Rain and the voice stop, and only Get remains.
        engine.Next();
        Host.Frame();
        Assert.Equal("None", bgm.currentClip);
        Assert.Equal(new[] { "Get" }, Clips);
        // The custom system reports Se/Get as not playing even though MasterAudio still lists Get.
        Assert.False(system.IsPlaying("Se", "Get"));
        // StopAll(0) also stops a voice started directly on MasterAudio, leaving Clips empty.
        MasterAudio.PlaySound("AB", clip: "AB0123");
        system.StopAll(0);
        Assert.Empty(Clips);
    }

    [Theory]
    [InlineData("AB0123")]
    [InlineData("AB0123(Clone)")]
    public void VoicePlaysPlainOrCloneVariationUntilStopVoice(string variation)
    {
        MasterAudio.AddGroup("AB", "Voice", (variation, 5f));
        var engine = Play(Page("Hi", "Alice", "AB0123.wav"), Page("Still"), StopSound("Voice"), Page("Quiet"));
        // KeepPlay lets the voice continue onto "Still". The following Next passes
        // StopSound("Voice") and reaches "Quiet" with nothing playing.
        engine.Config.VoiceStopType = VoiceStopType.KeepPlay;
        engine.Next();
        Host.Frame();
        Assert.Equal(new[] { variation }, Clips);
        engine.Next();
        Host.Frame();
        Assert.Equal(("Quiet", 0), (engine.Page.Text, Clips.Length));
    }

    [Fact]
    public void UiManagerCursorInputBacklogButtonsAndItemGroup()
    {
        var engine = Play(Page("Hi"), Page("Bye"));
        var (cursor, items) = (new GameObject("Cursor"), new GameObject().AddComponent<CanvasGroup>());
        var ui = new GameObject("UI").AddComponent<CustomUguiManager>();
        Set(Set(Set(ui, "engine", engine), "CursolObj", cursor), "AddItemCanvasGroup", items);
        var (open, close) = (Button<BackLogOpener>("_uiManager", ui), Button<BackLogCloser>("_uiManager", ui));
        // After 0.5 s the cursor has moved right of x = 1. A pointer-down on the manager snaps it
        // back to 0, and one frame later the page advances to "Bye".
        Host.RunFor(0.5f);
        Assert.True(cursor.transform.localPosition.x > 1f);
        ui.OnPointerDown(new PointerEventData(EventSystem.current));
        Assert.Equal(0f, cursor.transform.localPosition.x);
        Host.Frame();
        Assert.Equal("Bye", engine.Page.Text);
        Click(open);
        // Opening the backlog shows the item group and lets it take raycasts; HideMessageWindow
        // later hides it and stops raycasts.
        Assert.Equal((AdvUguiManager.UiStatus.Backlog, 1f, true), (ui.Status, items.alpha, items.blocksRaycasts));
        Click(close);
        Assert.Equal(AdvUguiManager.UiStatus.Default, ui.Status);
        ui.Status = AdvUguiManager.UiStatus.HideMessageWindow;
        Assert.Equal((0f, false), (items.alpha, items.blocksRaycasts));
    }

    [Fact]
    public void PausePanelTakesInputOnlyAfterFadeInAndDropsItAtOnceOnStop()
    {
        var state = So<UtagePlayerStateSO>();
        var group = new GameObject().AddComponent<CanvasGroup>();
        // OnADVPlayerPause is looked up by its full name in the assembly that holds
        // CustomUguiManager and added by Type.
        var pause = group.gameObject.AddComponent(typeof(CustomUguiManager).Assembly.GetType("UtageIntegration.OnADVPlayerPause"));
        Set(Set(pause, "player", state), "canvasGroup", group);
        Host.RunFor(0.3f);
        state.SetValue(UtagePlayerState.Playing);
        // 0.1 s into Playing, the panel does not take input yet; by 0.3 s it is opaque and
        // blocking.
        Host.RunFor(0.1f);
        Assert.False(group.blocksRaycasts);
        Host.RunFor(0.2f);
        Assert.Equal((1f, true), (group.alpha, group.blocksRaycasts));
        // Stop, Playing, Stop within one frame drops raycast blocking at once; the alpha then
        // fades to 0 over the next 0.3 s.
        state.SetValue(UtagePlayerState.Stop);
        state.SetValue(UtagePlayerState.Playing);
        state.SetValue(UtagePlayerState.Stop);
        Assert.False(group.blocksRaycasts);
        Host.RunFor(0.3f);
        Assert.Equal(0f, group.alpha);
    }

    [Fact]
    public void BacklogRowsShowTaglessTextAndReplayVoiceAndSelectionButtonJumps()
    {
        MasterAudio.AddGroup("AB", "Voice", ("AB0123", 5f));
        new GameObject().AddComponent<UtageForTextMeshPro>();
        // The first page's text has bold tags, which the backlog row must strip to plain "Hi".
        var engine = Play(Page("<b>Hi</b>", "Alice", "AB0123.wav"), Selection("Go", "T"), Selection("Stay", "A"));
        engine.Next();
        Host.Frame();
        // Creates a backlog row with RectTransform, Button and AdvUguiBacklogTMP, fills its text
        // fields, sound icon and multi-text flag, then initializes it from backlog entry i.
        AdvUguiBacklogTMP Row(int i, bool multi = false)
        {
            var row = new GameObject().AddComponent<RectTransform>().gameObject.AddComponent<Button>().gameObject.AddComponent<AdvUguiBacklogTMP>();
            (row.textMeshProLogText, row.textMeshProCharacterName, row.soundIcon, row.isMultiTextInPage) = (Tmp(), Tmp(), new GameObject(), multi);
            row.Init(engine.BacklogManager.Backlogs[i]);
            return row;
        }
        var voiced = Row(0);
        Assert.Equal(("Hi", "Alice"), (voiced.textMeshProLogText.TextMeshPro.text, voiced.textMeshProCharacterName.TextMeshPro.text));
        Assert.Empty(Clips);
        // Clicking a voiced single-text row replays its voice.
        Click(voiced);
        Host.Frame();
        Assert.Equal(new[] { "AB0123" }, Clips);
        // A multi-text row replays instead through a hit-area click on its text's event trigger,
        // adding a second AB0123.
        Row(0, true).textMeshProLogText.GetComponent<UguiNovelTextEventTrigger>().OnClick.Invoke(new UguiNovelTextHitArea("AB0123.wav"));
        Host.Frame();
        Assert.Equal(new[] { "AB0123", "AB0123" }, Clips);

        var choice = new GameObject().AddComponent<Button>().gameObject.AddComponent<AdvUguiSelectionTMP>();
        choice.textMeshPro = Tmp();
        // The selection callback forwards to SelectionManager.Select; choosing "Go" jumps to
        // scenario T, whose page is "Went".
        choice.Init(engine.SelectionManager.Selections[0], x => engine.SelectionManager.Select(x.Data));
        Assert.Equal("Go", choice.textMeshPro.TextMeshPro.text);
        Click(choice);
        Host.Frame();
        Assert.Equal("Went", engine.Page.Text);
        // Entry 1 has no voice, so its sound icon is hidden and its button is not interactable.
        var silent = Row(1);
        Assert.Equal((false, false), (silent.soundIcon.activeSelf, silent.GetComponent<Button>().interactable));
    }

    [Fact]
    public void PrefabTaskBootsEngineThenPlayerTaskPlaysScenarioAndReportsState()
    {
        var graph = new GameObject("Graph");
        var bb = graph.AddComponent<Blackboard>();
        bb.AddVariable("Player", null);
        var init = new UtagePrefabInitialize { UtagePrefab = Host.MakePrefab(Utage(Pause())), Player = new BBParameter<AdvScenarioPlayer> { name = "Player" } };
        // Returns Running at first. Three frames later it reports Success, the blackboard "Player"
        // variable holds the spawned player and its engine has started.
        Assert.Equal(Status.Running, init.Execute(graph.transform, bb));
        Host.Frames(3);
        var player = bb.GetVariableValue<AdvScenarioPlayer>("Player");
        Assert.Equal((Status.Success, true), (init.status, player.Engine.IsStarted));

        var state = So<UtagePlayerStateSO>();
        // Playing scenario A reports Playing with page "A". After Next and two frames the state is
        // Stop and the task succeeds.
        var play = new UtagePlayer { StateSO = state, _scenario = ScenarioName.A };
        play.Execute(player, bb);
        Host.Frame();
        Assert.Equal((UtagePlayerState.Playing, "A"), (state.GetValue(), player.Engine.Page.Text));
        player.Engine.Next();
        Host.Frames(2);
        Assert.Equal((UtagePlayerState.Stop, Status.Success), (state.GetValue(), play.status));

        // Scenario S here holds only Pause(), so the task by name finishes with state Stop and the
        // player left pausing.
        var pausing = new UtagePlayerString { StateSO = state, _scenario = "S" };
        pausing.Execute(player, bb);
        Host.Frames(2);
        Assert.Equal((UtagePlayerState.Stop, Status.Success, true), (state.GetValue(), pausing.status, player.IsPausing));
    }

    [Fact]
    public void ValueTasksWriteScenarioParamAndScenarioAsset()
    {
        var go = Utage();
        go.GetComponent<CustomUtageEngineStarter>().Initialize();
        var bb = go.AddComponent<Blackboard>();
        bb.AddVariable("g", 42);
        // Reads blackboard variable "g" (42) and writes it into the Gold scenario parameter.
        var set = new UtageParameterSet<int> { ParamName = "Gold", Value = new BBParameter<int> { name = "g" } };
        Assert.Equal(Status.Success, set.Execute(go.GetComponent<AdvScenarioPlayer>(), bb));
        Assert.Equal(42, go.GetComponent<AdvEngine>().Param.GetParameter("Gold"));
        var so = So<SOScenario>();
        Assert.Equal(Status.Success, new SetScenarioSO { _SOScenario = so, _scenario = ScenarioName.C }.Execute(so));
        Assert.Equal(ScenarioName.C, so.GetValue());
    }

    [Fact]
    public void ButtonCommandsSendPlayEventToFsmAndInvokeSignal()
    {
        var fsm = new GameObject("FSM").AddComponent<FSMOwner>();
        fsm.AddState("Idle");
        fsm.AddState("Play");
        // The Idle to Play transition fires on the event named "Play", which SendFSMEvent_Scenaro
        // sends with ScenarioName.B as its value.
        fsm.AddTransition("Idle", "Play", "Play");
        var (signal, sender) = (So<SignalDefinition>(), new GameObject("Sender").transform);
        var play = Button<RegisterReactiveUICommand>("command", Set(Set(new SendFSMEvent_Scenaro(), "_FSMOwner", fsm), "_scenarioName", ScenarioName.B));
        var ring = Button<RegisterReactiveUICommand>("command", Set(Set(Set(new SendSignal(), "_sender", sender), "_signal", signal), "_owner", fsm));
        Host.Frame();
        Click(play);
        Assert.Equal(("Play", (object)ScenarioName.B), (fsm.currentStateName, fsm.lastEventValue));
        Click(ring);
        // The signal fires once, with the given sender, the FSM's transform as receiver, and as a
        // non-global call.
        Assert.Equal((1, sender, fsm.transform, false), (signal.invokeCount, signal.lastSender, signal.lastReceiver, signal.lastIsGlobal));
    }
}
