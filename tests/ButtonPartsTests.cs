/*
 * Checks the button behaviour parts by building one clickable object, giving it parts and their
 * setting assets, and sending pointer events straight to it. Host advances frames and time so that
 * fades can settle before each assertion. The first tests cover how alpha, colour, scale, falloff
 * and sprite follow hover, press and disable, and how time scale affects them. The rest cover
 * sound effects played through MasterAudio, the commands a click runs, the cheat keys, and the
 * cheat confirmation window, where only Yes fires the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using MyTools.Confirmation;
using MyTools.CustomLocalizer;
using ReactiveUI;
using ReactiveUIIntergration;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;
using Xunit;
using Object = UnityEngine.Object;

public class ButtonPartsTests : HostTest
{
    /// <summary>
    /// Colours are compared as Color32 bytes so that float rounding in faded values cannot break
    /// equality. White converts to (255, 255, 255, 255).
    /// </summary>
    static readonly Color32 Yellow = new Color32(255, 255, 0, 255), Red = new Color32(255, 0, 0, 255), Gray = new Color32(128, 128, 128, 255), White = Color.white;

    /// <summary>
    /// Builds a left-button PointerEventData on the current EventSystem and runs the handler on the
    /// object itself. No raycast is made, so the object needs no position or graphic to receive the
    /// event.
    /// </summary>
    static void Send<T>(GameObject go, ExecuteEvents.EventFunction<T> f) where T : IEventSystemHandler
        => ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left }, f);
    static void Enter(GameObject go) => Send(go, ExecuteEvents.pointerEnterHandler);

    static UIBehaviourComponent Button(out GameObject go)
    {
        go = Clickable();
        return go.GetComponent<UIBehaviourComponent>();
    }

    /// <summary>
    /// Adds the part and gives it its _target and _setting through Set, so one line wires each part
    /// to its component and its setting asset.
    /// </summary>
    static T Part<T>(GameObject go, object target, ScriptableObject setting) where T : Component
        => Set(Set(go.AddComponent<T>(), "_target", target), "_setting", setting);

    [Fact]
    public void StateVisualsFollowHoverPressAndDisable()
    {
        var ui = Button(out var go);
        var group = go.AddComponent<CanvasGroup>();
        var image = go.AddComponent<Image>();
        Sprite normal = new Sprite(), hover = new Sprite(), off = new Sprite();
        image.sprite = normal;
        var back = Child(go, "Back").AddComponent<ProceduralImage>();
        var label = Child(go, "Label").AddComponent<TextMeshProUGUI>();
        var alpha = So<CanvasAlphaChangerSO>();
        alpha.DefaultAlpha = .5f; alpha.AlphaOnClick = .8f; alpha.AlphaDisabled = .2f;
        var colors = So<ColorChangerSO>();
        colors.HighlightColor = Yellow; colors.PressedColor = Red; colors.DisableColor = Gray;
        var scale = So<ScaleChangerSO>();
        // With the loop turned off, the highlight scale holds at 1.2, which lets Look assert an
        // exact size. The next test covers the looping default.
        scale.IsLoopOnHighlight = false;
        var fall = So<FallOffSO>();
        fall.HighlightFallOff = 3; fall.PressedFallOff = 5;
        var sprites = So<SpriteChangerSO>();
        sprites.SpriteOnHighLight = hover; sprites.SpriteDisabled = off;
        Part<AlphaChangerForButton>(go, group, alpha);
        Part<ImageColorChangerForButton>(go, image, colors);
        Part<TextColorChangeForButton>(go, label, colors);
        Part<FallOffForButton>(go, back, fall);
        Part<SpriteChangerForButton>(go, image, sprites);
        Set(Set(go.AddComponent<ScaleChangeForButton>(), "_targetTransform", go.transform), "_setting", scale);

        void Look(float a, Color32 color, float size, float falloff, Sprite sprite)
        {
            Assert.Equal(a, group.alpha, 3);
            Assert.Equal(color, (Color32)image.color);
            Assert.Equal(color, (Color32)label.color);
            Assert.Equal(size, go.transform.localScale.x, 3);
            Assert.Equal(falloff, back.FalloffDistance, 3);
            Assert.Same(sprite, image.sprite);
        }

        // Half a second lets every idle fade settle. The idle look is then alpha .5
        // (DefaultAlpha), white, scale 1, falloff 1 and the normal sprite.
        Host.RunFor(.5f);
        Look(.5f, White, 1, 1, normal);
        Enter(go);
        Host.RunFor(.5f);
        // While hovered: alpha 1, yellow, scale 1.2, falloff 3 (HighlightFallOff) and the hover
        // sprite.
        Look(1, Yellow, 1.2f, 3, hover);
        Send(go, ExecuteEvents.pointerDownHandler);
        Host.RunFor(.5f);
        // While pressed: alpha .8 (AlphaOnClick), red and falloff 5. Scale stays at 1.2, and the
        // sprite stays the hover one because no pressed sprite is set.
        Look(.8f, Red, 1.2f, 5, hover);
        Send(go, ExecuteEvents.pointerUpHandler);
        Host.RunFor(.5f);
        Send(go, ExecuteEvents.pointerExitHandler);
        Host.RunFor(.5f);
        // Releasing and leaving the button returns every part to its idle look.
        Look(.5f, White, 1, 1, normal);

        Enter(go);
        Host.Frame();
        // Disabling while hovered sets alpha (.2), scale, falloff and the disabled sprite in the
        // same call, with no frame in between.
        ui.SetInteractable(false);
        Assert.Equal(.2f, group.alpha, 3);
        Assert.Equal(1f, go.transform.localScale.x, 3);
        Assert.Equal(1f, back.FalloffDistance, 3);
        Assert.Same(off, image.sprite);
        Host.Frame();
        // The image colour turns gray one frame later, but the label colour is still fading at
        // that point and only reaches gray within the following .3 s.
        Assert.Equal(Gray, (Color32)image.color);
        Assert.NotEqual(Gray, (Color32)label.color);
        Host.RunFor(.3f);
        Assert.Equal(Gray, (Color32)label.color);
    }

    /// <summary>
    /// With the default setting, the highlight scale swings between 1 and 1.2 with a half cycle of
    /// about .2 s. At .2 s it is near 1.2, at .4 s back near 1, and at .6 s near 1.2 again. Leaving
    /// the button stops the swing and settles the scale at 1.
    /// </summary>
    [Fact]
    public void HighlightScaleYoyosUntilTheStateChanges()
    {
        Button(out var go);
        Set(Set(go.AddComponent<ScaleChangeForButton>(), "_targetTransform", go.transform), "_setting", So<ScaleChangerSO>());
        Host.Frame();
        var t = go.transform;

        Enter(go);
        Host.RunFor(.2f);
        Assert.InRange(t.localScale.x, 1.18f, 1.2f);
        Host.RunFor(.2f);
        Assert.InRange(t.localScale.x, 1f, 1.02f);
        Host.RunFor(.2f);
        Assert.InRange(t.localScale.x, 1.18f, 1.2f);

        Send(go, ExecuteEvents.pointerExitHandler);
        Host.RunFor(1f);
        Assert.Equal(1f, t.localScale.x, 3);
    }

    [Theory]
    [InlineData(true, 1f)]
    [InlineData(false, 0f)]
    public void FadesRunWhilePausedOnlyWhenIgnoringTimeScale(bool ignore, float expected)
    {
        Button(out var go);
        var group = go.AddComponent<CanvasGroup>();
        var alpha = So<CanvasAlphaChangerSO>();
        alpha.IgnoreTimeScale = ignore;
        Part<AlphaChangerForButton>(go, group, alpha);
        // The idle fade finishes before the pause, so only the hover fade depends on the time
        // scale. With timeScale 0, alpha reaches 1 only when IgnoreTimeScale is set; otherwise it
        // stays at 0.
        Host.RunFor(.5f);
        Time.timeScale = 0;

        Enter(go);
        Host.RunFor(.5f);
        Assert.Equal(expected, group.alpha, 3);
    }

    [Fact]
    public void MissingStateSpritesKeepTheCurrentSprite()
    {
        var ui = Button(out var go);
        var image = go.AddComponent<Image>();
        var normal = image.sprite = new Sprite();
        Part<SpriteChangerForButton>(go, image, So<SpriteChangerSO>());
        Host.Frame();

        Enter(go);
        // A default SpriteChangerSO has no sprites for any state, so neither hover nor disable
        // replaces the current sprite.
        Assert.Same(normal, image.sprite);
        ui.SetInteractable(false);
        Assert.Same(normal, image.sprite);
    }

    [Fact]
    public void HoverAndClickPlayTheirSEVariations()
    {
        MasterAudio.AddGroup("SE", "SE", ("Enter", .5f), ("Click", .5f));
        var ui = Button(out var go);
        go.AddComponent<SoundForButton>();
        Host.Frame();

        Enter(go);
        // Hover plays the Enter variation and a click adds the Click variation. After .6 s the SE
        // group is no longer playing.
        Assert.Equal(new[] { "Enter" }, MasterAudio.PlayingSounds.Select(s => s.clip));
        Click(go);
        Assert.Equal(new[] { "Enter", "Click" }, MasterAudio.PlayingSounds.Select(s => s.clip));
        Host.RunFor(.6f);
        Assert.False(MasterAudio.IsSoundGroupPlaying("SE"));

        // Once the button is disabled, neither hover nor click plays any sound.
        ui.SetInteractable(false);
        Enter(go);
        Click(go);
        Assert.Empty(MasterAudio.PlayingSounds);
    }

    [Theory]
    [InlineData("CreatePrefab")]
    [InlineData("Destroy")]
    [InlineData("RegiseterUnityEvent")]
    [InlineData("PauseEditor")]
    [InlineData("QuitGame")]
    [InlineData("Mute")]
    public void ClickRunsItsCommand(string kind)
    {
        var prefab = Host.CreatePrefab("Panel");
        var victim = new GameObject("Victim");
        var volume = So<MyTools.Option.VolumeSO>("SE");
        int invoked = 0;
        var onClick = new UnityEvent();
        onClick.AddListener(() => invoked++);
        // Every kind other than the five named ones falls to the default arm, which builds a Mute
        // command targeting the SE volume.
        IButtonCommand command = kind switch
        {
            "CreatePrefab" => Set(new CreatePrefab(), "OptionPanel", prefab),
            "Destroy" => Set(new Destroy(), "_target", victim),
            "RegiseterUnityEvent" => Set(new RegiseterUnityEvent(), "_onClick", onClick),
            "PauseEditor" => new PauseEditor(),
            "QuitGame" => new QuitGame(),
            _ => Set(new Mute(), "_target", volume),
        };
        var go = CommandButton(command);
        Host.Frame();

        Click(go);
        Host.Frame();
        // Each kind has its own observable effect: one Panel(Clone) exists, the victim is
        // destroyed, the event ran once, one Debug.Break was made with a --PAUSE-- log, one quit
        // call was made, or the volume is muted.
        Assert.True(kind switch
        {
            "CreatePrefab" => Object.FindObjectsOfType<Transform>().Count(t => t.name == "Panel(Clone)") == 1,
            "Destroy" => victim == null,
            "RegiseterUnityEvent" => invoked == 1,
            "PauseEditor" => Debug.BreakCount == 1 && Debug.Logs.Contains("--PAUSE--"),
            "QuitGame" => Application.QuitCount == 1,
            _ => volume.IsMute.Value,
        });
    }

    [Fact]
    public void ClickWithoutACommandThrows()
    {
        Button(out var go);
        go.AddComponent<RegisterReactiveUICommand>();
        Host.Frame();

        Click(go);
        // Clicking without a command does not throw to the caller. Exactly one
        // NullReferenceException is recorded in Debug.Exceptions instead.
        Assert.IsType<NullReferenceException>(Assert.Single(Debug.Exceptions));
    }

    [Fact]
    public void CheatKeyRunsItsCommandOncePerPress()
    {
        var flag = So<ScriptableBool>("Flag");
        var cheat = new GameObject("Cheat").AddComponent<CheatCommandInterfaceRegister>();
        cheat.buttonCommand = Set(new ReversBool(), "_scriptableBool", flag);
        Set(cheat, "_keyCode", KeyCode.F1);
        Host.Frame();

        // F2 is not the cheat key, so the flag stays false.
        Input.SetKey(KeyCode.F2, true);
        Host.Frame();
        Assert.False(flag.GetValue());
        Input.SetKey(KeyCode.F1, true);
        // F1 is held for two frames and the flag ends true. Had the command run on each held
        // frame, the two flips would have set it back to false.
        Host.Frames(2);
        Assert.True(flag.GetValue());
    }

    [Fact]
    public void CheatEventFiresOnlyWithTheDebugKeyHeld()
    {
        int fired = 0;
        var command = Set(new CheatCommand(), "_keyCode", KeyCode.C);
        command.Event.AddListener(() => fired++);
        var go = new GameObject("Cheats");
        go.SetActive(false);
        Set(Set(go.AddComponent<CheatCommandRegister>(), "Commands", new List<CheatCommand> { command }), "_debugKey", KeyCode.LeftShift);
        go.SetActive(true);
        Host.Frame();

        Input.SetKey(KeyCode.C, true);
        Host.Frame();
        Input.SetKey(KeyCode.C, false);
        Input.SetKey(KeyCode.LeftShift, true);
        Host.Frame();
        // The key alone, and the debug key alone, each fire nothing.
        Assert.Equal(0, fired);
        Input.SetKey(KeyCode.C, true);
        // With the debug key held, pressing C over three frames fires the event exactly once.
        Host.Frames(3);
        Assert.Equal(1, fired);
    }

    [Theory]
    [InlineData(false, 0, 1)]
    [InlineData(true, 0, 1)]
    [InlineData(false, 1, 0)]
    public void CheatButtonAsksAndOnlyYesFires(bool blank, int pick, int expectedFired)
    {
        // In the blank case the dictionary words are only spaces or empty strings. The window then
        // shows the English defaults "Unlock All Scenes?", "Yes" and "No" instead.
        var words = blank ? new[] { " ", "", " " } : new[] { "Open all?", "Sure", "Back" };
        var labels = blank ? new[] { "Unlock All Scenes?", "Yes", "No" } : words;
        var keys = new[] { LocalizedDictionaly.Keyword.AskCheatOn, LocalizedDictionaly.Keyword.OKCheat, LocalizedDictionaly.Keyword.Cancel };
        SystemDictionary("UI", "en", keys.Select((k, i) => (k, words[i])).ToArray());

        int fired = 0;
        var onYes = new UnityEvent();
        onYes.AddListener(() => fired++);
        var go = CommandButton(Set(new CheatButton(), "UnityEvent", onYes));
        Host.Frame();

        Click(go);
        Host.RunFor(.3f);
        var window = Object.FindObjectOfType<ConfirmationWindow>();
        var buttons = Get<RectTransform>(window, "_buttonRoot");
        Assert.Equal(labels[0], Get<TextMeshProUGUI>(window, "_dialogText").text);
        // The buttons are read in child order, so Yes is at index 0 and No at index 1, matching
        // labels[1..].
        Assert.Equal(labels[1..], Enumerable.Range(0, buttons.childCount).Select(i => buttons.GetChild(i).GetComponentInChildren<TextMeshProUGUI>().text));
        Assert.Equal(0, fired);

        Click(buttons.GetChild(pick).gameObject);
        Host.RunFor(.3f);
        // Picking 0 (Yes) fires the event once, while picking 1 (No) fires nothing. The window is
        // destroyed in both cases.
        Assert.Equal(expectedFired, fired);
        Assert.True(window == null);
    }
}
