/*
 * Drives ReactiveButton with pointer events sent through ExecuteEvents. Checks that clicks, hover
 * and press states, interactability and editor validation give the outcomes each test asserts.
 * Each test builds a GameObject whose UIBehaviourComponent is bound into the button's "_UI" field,
 * and lets one Host frame pass before any input is sent. It then fires Enter, Down, Up, Click or
 * Exit. Effects are read through ScriptableBool flags, a click counter fed by RegisterUnityEvents,
 * sprite swaps on a child Image, or the list of states UIState emits.
 */
using System.Collections.Generic;
using ReactiveUI;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using State = ReactiveUI.UISelectionState.SelectionState;

public class ReactiveButtonTests : HostTest
{
    /// <summary>
    /// Short aliases for the two mouse buttons; the helpers below default to L, so only
    /// right-button cases pass R.
    /// </summary>
    const PointerEventData.InputButton L = PointerEventData.InputButton.Left, R = PointerEventData.InputButton.Right;

    /// <summary>
    /// Builds a fresh PointerEventData on the current EventSystem for every call and dispatches it
    /// with ExecuteEvents.Execute. Execute runs handlers only on the given object and does not
    /// bubble to parents, so the object a test passes decides which handlers see the event.
    /// </summary>
    static void Send<T>(GameObject go, ExecuteEvents.EventFunction<T> f, PointerEventData.InputButton b = L) where T : IEventSystemHandler
        => ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current) { button = b }, f);
    static void Click(GameObject go, PointerEventData.InputButton b = L) => Send(go, ExecuteEvents.pointerClickHandler, b);
    static void Enter(GameObject go) => Send(go, ExecuteEvents.pointerEnterHandler);
    static void Exit(GameObject go) => Send(go, ExecuteEvents.pointerExitHandler);
    static void Down(GameObject go, PointerEventData.InputButton b = L) => Send(go, ExecuteEvents.pointerDownHandler, b);
    static void Up(GameObject go, PointerEventData.InputButton b = L) => Send(go, ExecuteEvents.pointerUpHandler, b);

    /// <summary>
    /// Set writes the private field by name and returns the component, so the button can be chained
    /// or kept.
    /// </summary>
    static ReactiveButton Button(GameObject go, UIBehaviourComponent ui) => Set(go.AddComponent<ReactiveButton>(), "_UI", ui);

    /// <summary>
    /// The subscription is never disposed, so the list keeps collecting for the whole test. Its
    /// first entry is what UIState emits on subscribe: in the press test that is State.Normal,
    /// before any input.
    /// </summary>
    static List<State> States(ReactiveButton rb)
    {
        var list = new List<State>();
        rb.UIState.Subscribe(list.Add);
        return list;
    }

    [Fact]
    public void ClickRunsTheCommandOnlyWhileInteractable()
    {
        var flag = So<ScriptableBool>("Flag");
        // If the second click below ran, ReversBool would flip the flag back to false. The
        // unchanged true value is what proves the click was suppressed.
        var button = CommandButton(Set(new ReversBool(), "_scriptableBool", flag));
        var ui = button.GetComponent<UIBehaviourComponent>();
        Host.Frame();

        Click(button);
        Assert.True(flag.GetValue());

        ui.SetInteractable(false);
        Click(button);
        Assert.True(flag.GetValue());
    }

    [Fact]
    public void PointerReachesEveryPartAndStatesReachChildParts()
    {
        var held = So<ScriptableBool>("Held");
        // Three separate Sprite instances, so Assert.Same can tell exactly which one the changer
        // applied.
        Sprite normal = new Sprite(), hover = new Sprite(), off = new Sprite();
        var go = new GameObject("Button");
        var ui = go.AddComponent<UIBehaviourComponent>();
        Button(go, ui);
        Set(go.AddComponent<HoldOn>(), "_scriptableBool", held);
        int clicks = 0;
        Get<UnityEngine.Events.UnityEvent>(go.AddComponent<RegisterUnityEvents>(), "onClick").AddListener(() => clicks++);
        var icon = new GameObject("Icon");
        icon.transform.SetParent(go.transform);
        var image = icon.AddComponent<Image>();
        image.sprite = normal;
        var setting = So<ReactiveUIIntergration.SpriteChangerSO>();
        setting.SpriteOnHighLight = hover;
        setting.SpriteDisabled = off;
        // The sprite changer sits on the child Icon, not on the button object, so these asserts
        // show state changes reaching child parts.
        Set(Set(icon.AddComponent<SpriteChangerForButton>(), "_target", image), "_setting", setting);
        Host.Frame();

        // Enter gives the hover sprite, Down sets held, Up clears it, one Click counts, and Exit
        // restores the normal sprite.
        Enter(go);
        Assert.Same(hover, image.sprite);
        Down(go);
        Assert.True(held.GetValue());
        Up(go);
        Assert.False(held.GetValue());
        Click(go);
        Assert.Equal(1, clicks);
        Exit(go);
        Assert.Same(normal, image.sprite);

        // Turning interactability off swaps in the disabled sprite at once. The Enter, Down and
        // Click that follow change neither the sprite, the held flag nor the click count.
        ui.SetInteractable(false);
        Assert.Same(off, image.sprite);
        Enter(go); Down(go); Click(go);
        Assert.Same(off, image.sprite);
        Assert.False(held.GetValue());
        Assert.Equal(1, clicks);

        // Toggles interactability back to true. The sprite returns to normal rather than hover,
        // even though an Enter was sent while disabled.
        ui.ReverseInteractable();
        Assert.Same(normal, image.sprite);
        Click(go);
        Assert.Equal(2, clicks);
    }

    [Fact]
    public void OnlyLeftButtonClicksAndPressesButAnyButtonReleases()
    {
        var held = So<ScriptableBool>("Held");
        var go = new GameObject("Button");
        Button(go, go.AddComponent<UIBehaviourComponent>());
        Set(go.AddComponent<HoldOn>(), "_scriptableBool", held);
        int clicks = 0;
        Get<UnityEngine.Events.UnityEvent>(go.AddComponent<RegisterUnityEvents>(), "onClick").AddListener(() => clicks++);
        Host.Frame();

        // Right-button click and press leave both the counter and the held flag untouched.
        Click(go, R);
        Down(go, R);
        Assert.Equal(0, clicks);
        Assert.False(held.GetValue());

        // A left press sets held, and a right-button release still clears it.
        Down(go);
        Up(go, R);
        Assert.False(held.GetValue());
    }

    [Fact]
    public void PressOutranksHoverAndDetachingClearsBoth()
    {
        var go = new GameObject("Button");
        var ui = go.AddComponent<UIBehaviourComponent>();
        var rb = Button(go, ui);
        Host.Frame();
        var states = States(rb);

        // Emitted sequence: Normal on subscribe, Highlighted on Enter, Pressed on Down, then
        // Pressed again on Exit. Losing hover while pressed re-emits Pressed instead of falling to
        // Normal. The later Up, with the pointer outside, yields Normal.
        Enter(go); Down(go); Exit(go);
        Assert.Equal(new[] { State.Normal, State.Highlighted, State.Pressed, State.Pressed }, states);
        Up(go);
        Assert.Equal(State.Normal, states[^1]);

        Enter(go); Down(go);
        // Setting false twice emits NotInteractive only once, which Assert.Single checks. Setting
        // true afterwards gives Normal, not Highlighted or Pressed, although Enter and Down were
        // sent before.
        ui.SetInteractable(false);
        ui.SetInteractable(false);
        Assert.Equal(State.NotInteractive, states[^1]);
        Assert.Single(states, State.NotInteractive);
        ui.SetInteractable(true);
        Assert.Equal(State.Normal, states[^1]);
    }

    [Theory]
    [InlineData(true, State.Normal)]
    [InlineData(false, State.NotInteractive)]
    public void DisablingTheButtonClearsHoverAndPressButKeepsInteractability(bool interactable, State expected)
    {
        var go = new GameObject("Button");
        var ui = go.AddComponent<UIBehaviourComponent>();
        var rb = Button(go, ui);
        Host.Frame();
        var states = States(rb);
        Enter(go); Down(go);
        ui.SetInteractable(interactable);

        // Deactivating the object while it is hovered and pressed drops to Normal, or to
        // NotInteractive when interactability was off. Reactivating and running a frame leaves
        // that state unchanged.
        go.SetActive(false);
        Assert.Equal(expected, states[^1]);
        go.SetActive(true);
        Host.Frame();
        Assert.Equal(expected, states[^1]);
    }

    [Fact]
    public void SetUIBindsAnotherAreaAndManualButtonsWaitForInitialize()
    {
        var go = new GameObject("Button");
        var area = new GameObject("Area");
        area.transform.SetParent(go.transform);
        // With "_isAuto" false the button stays inert until Initialize is called; SetUI binds the
        // child area instead of the button's own object.
        var rb = Set(go.AddComponent<ReactiveButton>(), "_isAuto", false);
        rb.SetUI(area.AddComponent<UIBehaviourComponent>());
        int clicks = 0;
        Get<UnityEngine.Events.UnityEvent>(go.AddComponent<RegisterUnityEvents>(), "onClick").AddListener(() => clicks++);
        Host.Frame();

        // Before Initialize the area click is ignored. Afterwards the area click counts while the
        // click on the button object adds nothing, giving a total of 1.
        Click(area);
        Assert.Equal(0, clicks);
        rb.Initialize();
        Click(area);
        Click(go);
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void OnValidateHandsTheTargetChildToEmptyTargetsOnly()
    {
        var go = new GameObject("Button");
        var rb = Button(go, go.AddComponent<UIBehaviourComponent>());
        var empty = go.AddComponent<SpriteChangerForButton>();
        var preset = go.AddComponent<ImageColorChangerForButton>();
        var own = new GameObject("Own").AddComponent<Image>();
        Set(preset, "_target", own);

        // No child exists yet, so the empty changer's "_target" stays null.
        Host.CallEditor(rb, "OnValidate");
        Assert.Null(Get<Image>(empty, "_target"));

        var target = new GameObject("Target");
        target.transform.SetParent(go.transform);
        var inner = new GameObject("Inner");
        inner.transform.SetParent(target.transform);
        var image = inner.AddComponent<Image>();
        // After a Target child with an Image on its grandchild Inner appears, OnValidate hands
        // that Image to the empty changer. The preset changer keeps its own Image.
        Host.CallEditor(rb, "OnValidate");
        Assert.Same(image, Get<Image>(empty, "_target"));
        Assert.Same(own, Get<Image>(preset, "_target"));
    }
}
