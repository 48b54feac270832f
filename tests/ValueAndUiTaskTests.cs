/*
 * Exercises NodeCanvas tasks that read and write scriptable values, drive TextMeshPro and
 * CanvasGroup UI, change scenes and load addressables. Each task runs either alone through Execute
 * or inside a small FSM built on a Blackboard. Var binds a parameter by name only, so a task
 * writing "total" and another reading it share one blackboard entry. Timed tasks are advanced with
 * Host frames or RunFor before their status and values are checked.
 */
using System;
using System.Collections.Generic;
using MyTools.AddressablesSceneChanger;
using MyTools.CustomLocalizer;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using NodeCanvas.Tasks.Actions;
using NodeCanvas.Tasks.CustomActions;
using NodeCanvas.Tasks.CustomConditions;
using NodeCanvas.Tasks.Scriptables;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using CanvasGroupTask = NodeCanvas.Tasks.Actions.CanvasGroup;
using Group = UnityEngine.CanvasGroup;
using Tri = NodeCanvas.Tasks.Actions.CanvasGroup.Tririan;

public class ValueAndUiTaskTests : HostTest
{
    /// <summary>
    /// Only the name is set, so the parameter resolves against whatever blackboard the task runs
    /// with. total and left are never added beforehand, yet they are read back after the state
    /// runs.
    /// </summary>
    static BBParameter<T> Var<T>(string name) => new BBParameter<T> { name = name };

    static ScriptableInt Int(int value, int initial = 0)
    {
        // InitialValue is what SOReset restores, as the increment test shows.
        var so = Set(Set(So<ScriptableInt>("Gold"), "_maxValue", 9999), "InitialValue", initial);
        so.SetValue(value);
        return so;
    }

    static Group Panel(float alpha, bool blocks)
    {
        var cg = new GameObject("Panel").AddComponent<Group>();
        cg.alpha = alpha;
        cg.blocksRaycasts = blocks;
        return cg;
    }

    [Fact]
    public void BuyStateChargesTheTotalAndJumpsBack()
    {
        var gold = Int(1000);
        var shop = new GameObject("Shop");
        var bb = shop.AddComponent<Blackboard>();
        bb.AddVariable("price", 120);
        bb.AddVariable("count", 3);
        var fsm = shop.AddComponent<FSMOwner>();
        fsm.AddState("Idle");
        fsm.AddState("Buy",
            new CheckCommand { command = new SkillCommand("Buy"), commandName = Var<string>("cmd") },
            new Multipler { ValueA = Var<int>("price"), ValueB = Var<int>("count"), ValueOut = Var<int>("total") },
            new SODecrement { _SO = gold, Value = Var<int>("total") },
            new SOGetter<int> { _SO = gold, ValueOutput = Var<int>("left") },
            new JumpState { state = "Idle" });
        fsm.AddTransition("Idle", "Buy", "Buy");
        Host.Frame();

        // In one SendEvent: cmd gets "Buy", total becomes 120 × 3 = 360, gold drops from 1000 to
        // 640, left copies 640, and JumpState returns to Idle, which leaves Buy as the previous
        // state.
        fsm.SendEvent("Buy");

        Assert.Equal("Buy", bb.GetVariableValue<string>("cmd"));
        Assert.Equal(360, bb.GetVariableValue<int>("total"));
        Assert.Equal(640, gold.GetValue());
        Assert.Equal(640, bb.GetVariableValue<int>("left"));
        Assert.Equal(("Idle", "Buy"), (fsm.currentStateName, fsm.previousStateName));
    }

    [Fact]
    public void IncrementAddsAndResetRestoresTheInitialInt()
    {
        var gold = Int(100, initial: 10);
        // 100 + 5 = 105. The reset then goes to InitialValue 10, not to the value before the
        // increment.
        Assert.Equal(Status.Success, new SOIncrement { _SO = gold, AddValue = 5 }.Execute());
        Assert.Equal(105, gold.GetValue());
        new SOReset { _SO = gold }.Execute();
        Assert.Equal(10, gold.GetValue());
    }

    [Fact]
    public void ReactFollowsSetterAndResetUntilTheAgentIsDestroyed()
    {
        var flag = So<ScriptableBool>("Flag");
        var agent = new GameObject("Agent");
        var bb = agent.AddComponent<Blackboard>();
        // SOReact ties shown to the flag, so it follows SOSetter and SOReset. Once the agent is
        // destroyed and a frame passes the subscription ends, so the later true is not copied.
        new SOReact<bool> { _SO = flag, ValueOut = Var<bool>("shown") }.Execute(agent, bb);

        new SOSetter<bool> { _SO = flag, ValueInput = true }.Execute(agent, bb);
        Assert.True(bb.GetVariableValue<bool>("shown"));
        Assert.Equal(Status.Success, new SOReset<bool> { _SO = flag }.Execute(agent, bb));
        Assert.False(flag.GetValue());
        Assert.False(bb.GetVariableValue<bool>("shown"));

        UnityEngine.Object.Destroy(agent);
        Host.Frame();
        flag.SetValue(true);
        Assert.False(bb.GetVariableValue<bool>("shown"));
    }

    [Fact]
    public void ConditionsReadTheSharedValue()
    {
        var flag = So<ScriptableBool>("Flag");
        var agent = new GameObject("Agent");
        // The condition passes only while the shared value equals flag.
        var isOn = new CheckSOBool { SO = flag, flag = true };
        Assert.False(isOn.Check(agent));
        flag.SetValue(true);
        Assert.True(isOn.Check(agent));

        Assert.True(new CheckSO<int> { SO = Int(5), token = agent }.Check(agent));
    }

    [Fact]
    public void OpeningThePanelShowsTextsAndFadesIn()
    {
        // Registers a ja UI entry for keyword OK. The Textmesh task must show that entry, not the
        // keyword name.
        SystemDictionary("UI", "ja", (LocalizedDictionaly.Keyword.OK, "了解"));
        var cg = Panel(0, false);
        var title = new GameObject("Title").AddComponent<TextMeshProUGUI>();
        var price = new GameObject("Price").AddComponent<TextMeshProUGUI>();
        cg.gameObject.AddComponent<Blackboard>().AddVariable("price", 1234567);
        var fsm = cg.gameObject.AddComponent<FSMOwner>();
        fsm.AddState("Hidden");
        var fade = new TweenCanvasGroupAlpha { _canvas = cg, _targetAlpha = 1 };
        fsm.AddState("Shown",
            new Textmesh { text = title, Keyword = LocalizedDictionaly.Keyword.OK },
            new TextmeshPrice { text = price, Price = Var<int>("price") },
            fade,
            new CanvasGroupRayCast { _blockRaycast = true });
        fsm.AddTransition("Hidden", "Open", "Shown");
        Host.Frame();

        fsm.SendEvent("Open");
        Assert.Equal("了解", title.text);
        // TextmeshPrice groups thousands: 1234567 → 1,234,567.
        Assert.Equal("1,234,567", price.text);
        Assert.True(cg.blocksRaycasts);
        // After six frames the fade is still running at about alpha 0.5. A further 0.2 s ends it
        // at 1 with Success.
        Host.Frames(6);
        Assert.True(fade.isRunning);
        Assert.Equal(0.5f, cg.alpha, 2);
        Host.RunFor(0.2f);
        Assert.Equal(1f, cg.alpha);
        Assert.Equal(Status.Success, fade.status);
    }

    [Fact]
    public void TweenFillMapsTheValueAndStoppingAFadeCompletesIt()
    {
        var image = new GameObject("Bar").AddComponent<Image>();
        image.fillAmount = 1;
        var fill = new TweenFill { _image = image, _target = 250 };
        fill.Execute(image.gameObject);
        Host.RunFor(0.3f);
        // A target of 250 ends at fillAmount 0.25 within 0.3 s.
        Assert.Equal(0.25f, image.fillAmount, 3);
        Assert.Equal(Status.Success, fill.status);

        var cg = Panel(1, true);
        var fade = new TweenCanvasGroupAlpha { _canvas = cg, _targetAlpha = 0 };
        fade.Execute(cg.gameObject);
        Host.Frame();
        // Stopping a fade early sets alpha to its target rather than leaving it partway.
        fade.Stop();
        Assert.Equal(0f, cg.alpha);
    }

    [Theory]
    [InlineData(Tri.NoChange, Tri.NoChange, true, 0.5f)]
    [InlineData(Tri.False, Tri.True, false, 1f)]
    [InlineData(Tri.True, Tri.False, true, 0f)]
    public void CanvasGroupChangesOnlyWhatIsSet(Tri ray, Tri alpha, bool blocks, float expectedAlpha)
    {
        var cg = Panel(0.5f, true);
        // Each row starts blocksRaycasts opposite to the True request, so every change is visible.
        // NoChange leaves both values, False/True turns blocking off and alpha to 1, and
        // True/False turns blocking on and alpha to 0.
        cg.blocksRaycasts = ray != Tri.True;
        var task = new CanvasGroupTask { ChangeRayCast = ray, ChangeAlpha = alpha };
        Assert.Equal(Status.Success, task.Execute(cg.gameObject));
        Assert.Equal(blocks, cg.blocksRaycasts);
        Assert.Equal(expectedAlpha, cg.alpha);
    }

    [Fact]
    public void AlphaAndRayCastTasksSetTheAgentGroup()
    {
        var cg = Panel(1, true);
        // These two tasks take the CanvasGroup itself as the agent.
        new CanvasGroupAlpha { _alpha = 0.3f }.Execute(cg);
        new CanvasGroupRayCast { _blockRaycast = false }.Execute(cg);
        Assert.Equal((0.3f, false), (cg.alpha, cg.blocksRaycasts));
    }

    [Fact]
    public void SceneChangeEndsAtOnceAndLoadsTheScene()
    {
        // The task returns Success at once, and the scene becomes active two frames later.
        Assert.Equal(Status.Success, new NodeCanvas.Tasks.CustomActions.SceneChange { scene = SceneName.Title }.Execute());
        Host.Frames(2);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.Equal(SceneName.Title, SceneChanger.GetCurrentActiveSceneName());
    }

    [Theory]
    [InlineData(AddressableLoad.Preservation.Preserve, true, "Items/Coin")]
    [InlineData(AddressableLoad.Preservation.None, false, "Coin(Clone)")]
    public void AddressableLoadRunsUntilTheInstanceIsUnderTheAgent(AddressableLoad.Preservation keep, bool rename, string name)
    {
        Addressables.Register("Items/Coin", Host.CreatePrefab("Coin"));
        var holder = new GameObject("Holder");
        var bb = holder.AddComponent<Blackboard>();
        var task = new AddressableLoad { address = "Items/Coin", output = Var<GameObject>("spawned"), PreserveValue = keep, RenameByAddress = rename };

        // Execute returns Running until the loaded copy sits under the agent. Preserve keeps the
        // instance in the output and RenameByAddress names it after the address; None leaves the
        // output null with the default clone name.
        Assert.Equal(Status.Running, task.Execute(holder, bb));
        Host.Frames(2);

        Assert.Equal(Status.Success, task.status);
        Assert.Equal(1, holder.transform.childCount);
        var coin = holder.transform.GetChild(0).gameObject;
        Assert.Equal(name, coin.name);
        Assert.Equal(keep == AddressableLoad.Preservation.Preserve ? coin : null, bb.GetVariableValue<GameObject>("spawned"));
    }
}
