/*
 * Tests the hover help and tooltip UI. LocalizedHelp and MessageSpace show localized text with
 * *Name* placeholders filled from ScriptableInts. CommonUIToolTip builds a tooltip from a CSV row,
 * fades it in and out, and places it next to the mouse through ToolTiptPostionAdjuster. Hover is
 * simulated by sending pointer enter and exit events through ExecuteEvents, and MessageSpace is
 * also fed directly through MessageBroker.
 */
using System;
using System.Reflection;
using MyTools.CustomLocalizer;
using ReactiveUI;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Xunit;

public class HelpTooltipTests : HostTest
{
    /// <summary>
    /// Pointer events go straight to the target's handlers, so no raycast or event-system hit test
    /// is involved.
    /// </summary>
    static void Enter(GameObject go) => ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
    static void Exit(GameObject go) => ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerExitHandler);

    /// <summary>
    /// The component is set up while the object is inactive, so it starts with its fields already
    /// in place.
    /// </summary>
    static GameObject Button<T>(Action<T> setup) where T : Component
    {
        var go = Clickable();
        go.SetActive(false);
        setup(go.AddComponent<T>());
        go.SetActive(true);
        return go;
    }

    static (CanvasGroup, TextMeshProUGUI) HelpBox(params ScriptableInt[] ints)
    {
        var box = new GameObject("Help");
        var group = box.AddComponent<CanvasGroup>();
        var text = box.AddComponent<TextMeshProUGUI>();
        // intSOs are the values whose asset names placeholders may refer to.
        Set(Set(Set(box.AddComponent<MessageSpace>(), "_canvas", group), "_text", text), "intSOs", ints);
        return (group, text);
    }

    static ScriptableInt Gold()
    {
        // The asset is named Gold, which is what *Gold* in a message refers to; its value is 120
        // within a maximum of 999.
        var gold = Set(So<ScriptableInt>("Gold"), "_maxValue", 999);
        gold.SetValue(120);
        return gold;
    }

    [Fact]
    public void HoveringShowsTheLocalizedHelpAndLeavingHidesIt()
    {
        LocalizationSettings.AddEntry("UI", "Shop", "en", "You have *Gold* gold");
        LocalizationSettings.AddEntry("UI", "Shop", "ja", "所持金 *Gold*");
        LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("en");
        var (group, text) = HelpBox(Gold());
        var button = Button<LocalizedHelp>(h => Set(h, "myString", new LocalizedString("UI", "Shop")));
        Host.Frame();
        // The box stays hidden until hover. Entering fills the text and shows the box; leaving
        // clears the text and hides it. After switching to ja, the next hover uses the Japanese
        // entry.
        Assert.Equal(0f, group.alpha);
        Enter(button);
        Assert.Equal("You have 120 gold", text.text);
        Assert.Equal(1f, group.alpha);
        Exit(button);
        Assert.Equal("", text.text);
        Assert.Equal(0f, group.alpha);
        LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("ja");
        Enter(button);
        Assert.Equal("所持金 120", text.text);
        Assert.Empty(Debug.Exceptions);
    }

    [Theory]
    [InlineData("*Gold* and *Gems*", "120 and *Gems*", 1f)]
    [InlineData("  ", "", 0f)]
    public void HelpBoxReplacesKnownNamesAndHidesOnBlank(string message, string shown, float alpha)
    {
        var (group, text) = HelpBox(Gold());
        Host.Frame();
        // The before message is published first so the blank message has text to clear. Whitespace
        // alone empties the text and hides the box, while *Gems*, which has no matching int, stays
        // as written.
        MessageBroker.Default.Publish(new HelpMessageClass { Value = "before" });
        MessageBroker.Default.Publish(new HelpMessageClass { Value = message });
        Assert.Equal(shown, text.text);
        Assert.Equal(alpha, group.alpha);
    }

    static GameObject ToolTipPrefab()
    {
        var prefab = Host.CreatePrefab("ToolTip");
        prefab.AddComponent<RectTransform>();
        prefab.AddComponent<CanvasGroup>();
        var a = new GameObject("A").AddComponent<TextMeshProUGUI>();
        var b = new GameObject("B").AddComponent<TextMeshProUGUI>();
        b.text = "hint";
        a.transform.SetParent(prefab.transform);
        b.transform.SetParent(prefab.transform);
        Set(Set(prefab.AddComponent<ToolTiptText>(), "_textA", a), "_textB", b);
        prefab.AddComponent<ToolTiptPostionAdjuster>();
        return prefab;
    }

    static Canvas ScreenCanvas()
    {
        var canvas = new GameObject("Canvas").AddComponent<Canvas>();
        canvas.transform.position = new Vector3(960, 540, 0);
        return canvas;
    }

    [Fact]
    public void HoveringBuildsTheTooltipFromTheCsvOnceThenFadesIt()
    {
        // The CSV has an ID,Name header. The @ in the Help row becomes a line break in the first
        // text, and the second text keeps the prefab's hint.
        var csv = Set(So<ScriptableCSV>("Tips"), "_textAsset", new TextAsset("ID,Name\nHelp,Opens@the manual\nSetting,Options"));
        var canvas = ScreenCanvas();
        var prefab = ToolTipPrefab();
        // With the mouse at (1500, 200) and the canvas centred at (960, 540), the tip lands at
        // (490, -290): the mouse offset from the centre plus -50 on x and +50 on y.
        Input.mousePosition = new Vector3(1500, 200, 0);
        var button = Button<CommonUIToolTip>(t => Set(Set(Set(Set(Set(t, "_scriptableCsv1", csv),
            "_animState", UIElementName.Help), "_prefab", prefab), "_reference", canvas), "root", canvas.transform));
        Host.Frame();
        Enter(button);
        Assert.Equal(1, canvas.transform.childCount);
        var tip = canvas.transform.GetChild(0).gameObject;
        var group = tip.GetComponent<CanvasGroup>();
        Assert.Equal("Opens" + Environment.NewLine + "the manual", tip.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("hint", tip.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(new Vector2(490, -290), ((RectTransform)tip.transform).anchoredPosition);
        Assert.Equal(0f, group.alpha);
        Host.RunFor(0.3f);
        Assert.Equal(1f, group.alpha);
        // Re-entering during the fade-out reverses it from a partial alpha back to 1 instead of
        // restarting from 0.
        Exit(button);
        Host.RunFor(0.1f);
        Enter(button);
        float reversedFrom = group.alpha;
        Host.RunFor(0.3f);
        Assert.InRange(reversedFrom, 0.01f, 0.99f);
        Assert.Equal(1f, group.alpha);
        Exit(button);
        Host.RunFor(0.3f);
        Assert.Equal(0f, group.alpha);
        Assert.Equal(1, canvas.transform.childCount);
        // The tooltip is reused while it exists; only after it is destroyed does the next hover
        // instantiate a new one.
        UnityEngine.Object.Destroy(tip);
        Host.Frame();
        Enter(button);
        Assert.Equal(1, canvas.transform.childCount);
        Assert.NotSame(tip, canvas.transform.GetChild(0).gameObject);
        Assert.Empty(Debug.Exceptions);
    }

    /// <summary>
    /// Offsets from the mouse, relative to the canvas centre at (960, 540): mode 0 gives -50,-50 at
    /// (1500, 900) and +50,+50 at (300, 200); mode 1 gives +50,+50 at (1500, 900); mode 2 gives
    /// -50,+50 at (300, 200); mode 3 keeps y at +50, with x at -50 when the mouse is at x 1500 and
    /// +50 at x 300.
    /// </summary>
    [Theory]
    [InlineData(0, 1500, 900, -50, -50)]
    [InlineData(0, 300, 200, 50, 50)]
    [InlineData(1, 1500, 900, 50, 50)]
    [InlineData(2, 300, 200, -50, 50)]
    [InlineData(3, 1500, 900, -50, 50)]
    [InlineData(3, 300, 900, 50, 50)]
    public void TooltipSitsBesideTheMouseByPlacementMode(int mode, float mx, float my, float dx, float dy)
    {
        var canvas = ScreenCanvas();
        var adjuster = new GameObject("Tip").AddComponent<ToolTiptPostionAdjuster>();
        adjuster.gameObject.AddComponent<RectTransform>();
        // The mode field's enum type is not named in this test, so the field is set by reflection
        // and Enum.ToObject turns the int into that enum.
        var field = adjuster.GetType().GetField("_movablePostion", BindingFlags.NonPublic | BindingFlags.Instance);
        field.SetValue(adjuster, Enum.ToObject(field.FieldType, mode));
        Input.mousePosition = new Vector3(mx, my, 0);
        adjuster.PositionSet(canvas);
        Assert.Equal(new Vector2(mx - 960 + dx, my - 540 + dy), ((RectTransform)adjuster.transform).anchoredPosition);
    }
}
