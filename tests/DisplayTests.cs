/*
 * Checks the components that mirror a ScriptableInt, a slider or a ScriptableBool onto UI: text
 * with separators and suffix, sliders, fill gauges, interactability and a pop-up number effect.
 * Int sets InitialValue and _maxValue and then calls Initialize. With sets the display components'
 * fields, and one frame runs before any value changes. A ChangeRecorder on the same GameObject as
 * a display logs, in order, the IValueChangedEvent calls it receives, which lets a test check the
 * deltas passed and when the after call arrives.
 */
using System.Collections.Generic;
using ReactiveUI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Records each call as its kind plus the value, so a test can compare the whole sequence at once.
/// </summary>
public class ChangeRecorder : MonoBehaviour, IValueChangedEvent
{
    public List<string> Calls = new List<string>();
    public void BeforeChange(float v) => Calls.Add("before " + v);
    public void AfterChanged(float v) => Calls.Add("after " + v);
    public void OnMax(float v) => Calls.Add("max " + v);
    public void OnMin(float v) => Calls.Add("min " + v);
}

public class DisplayTests : HostTest
{
    /// <summary>
    /// Takes alternating name and value arguments: every even entry must be a string, and an odd
    /// count would index past the end.
    /// </summary>
    static T With<T>(T o, params object[] f) { for (int i = 0; i < f.Length; i += 2) Set(o, (string)f[i], f[i + 1]); return o; }

    /// <summary>
    /// Initialize is called after the fields are set, so the starting value comes from
    /// InitialValue.
    /// </summary>
    static ScriptableInt Int(int initial, int max)
    {
        var so = With(So<ScriptableInt>("V"), "InitialValue", initial, "_maxValue", max);
        so.Initialize();
        return so;
    }

    static T Ui<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static TextMeshProUGUI ShowOnText(GameObject go, ScriptableInt v, bool gradual, bool separator = true, string suffix = "")
    {
        var text = Ui<TextMeshProUGUI>("Text");
        With(go.AddComponent<ShowScriptableIntOnText>(), "_scriptableInt", v, "_text", text,
            "_isGradual", gradual, "_addThousandsSeparator", separator, "_suffix", suffix);
        return text;
    }

    /// <summary>
    /// Builds a PopText prefab and a PopUpNumberEffect on host whose pops are parented under the
    /// returned root. The flags go to _plus, _minus and _addPlusSuffix, and every pop carries a %
    /// suffix.
    /// </summary>
    static Transform PopRoot(GameObject host, bool plus = true, bool minus = true, bool sign = true)
    {
        var prefab = Host.CreatePrefab("PopText");
        With(prefab.AddComponent<PopText>(), "_canvasGroup", prefab.AddComponent<CanvasGroup>(), "_text", prefab.AddComponent<TextMeshProUGUI>());
        var root = Ui<RectTransform>("Root");
        With(host.AddComponent<PopUpNumberEffect>(), "_popObject", Set(So<ScriptablePopObject>("Pop"), "prefab", prefab),
            "_root", root, "_suffic", "%", "_plus", plus, "_minus", minus, "_addPlusSuffix", sign);
        return root;
    }

    [Fact]
    public void HudShowsTheValueAndCountsUpToAChange()
    {
        // With 2500 of a 10000 maximum the fill is 0.25. After adding 5000, the gradual text is
        // partway at 0.1 s, strictly between the old and new values. After a further 0.2 s it
        // reads 7,500 G, with the slider at 7500 and the fill at 0.75.
        var gold = Int(2500, 10000);
        var hud = new GameObject("Hud");
        var text = ShowOnText(hud, gold, true, suffix: " G");
        var slider = Ui<Slider>("Slider");
        var fill = Ui<Image>("Fill");
        With(hud.AddComponent<ShowScriptableIntOnSlider>(), "_scriptableInt", gold, "_slider", slider);
        With(hud.AddComponent<ShowScriptableIntIntOnFillGage>(), "_scriptableInt", gold, "_fill", fill, "_isGradual", true);
        Host.Frame();
        Assert.Equal("2,500 G", text.text);
        Assert.Equal(2500f, slider.value);
        Assert.Equal(0.25f, fill.fillAmount, 3);

        gold.AddValue(5000);
        Host.RunFor(0.1f);
        Assert.EndsWith(" G", text.text);
        // text[..^2] drops the two-character suffix, and commas are removed before parsing.
        Assert.InRange(int.Parse(text.text[..^2].Replace(",", "")), 2501, 7499);
        Host.RunFor(0.2f);
        Assert.Equal("7,500 G", text.text);
        Assert.Equal(7500f, slider.value);
        Assert.Equal(0.75f, fill.fillAmount, 3);
        Assert.Empty(Debug.Exceptions);
    }

    [Theory]
    [InlineData(false, false, "pt", "1234567pt")]
    [InlineData(true, true, " pts", "1,234,567 pts")]
    [InlineData(true, false, "pt", "1234567pt")]
    public void TextShowsSeparatorsAndSuffix(bool gradual, bool separator, string suffix, string shown)
    {
        // The separator appears only when it is turned on, and the suffix is appended as given.
        // Gradual or not, 0.3 s is enough to reach 1234567.
        var v = Int(0, 2000000);
        var text = ShowOnText(new GameObject("Score"), v, gradual, separator, suffix);
        Host.Frame();
        v.SetValue(1234567);
        Host.RunFor(0.3f);
        Assert.Equal(shown, text.text);
    }

    [Fact]
    public void ChangeEventsGetTheDeltaAndWaitForTheCount()
    {
        var v = Int(250, 1000);
        var rec = new GameObject("Score").AddComponent<ChangeRecorder>();
        ShowOnText(rec.gameObject, v, true);
        var fill = Ui<Image>("Gauge");
        var gaugeRec = fill.gameObject.AddComponent<ChangeRecorder>();
        With(fill.gameObject.AddComponent<ShowScriptableIntIntOnFillGage>(), "_scriptableInt", v, "_fill", fill);
        Host.Frame();
        // Going from 250 to 400, the text display reports before and after with 250 first, then
        // before with the delta 150. After 150 arrives only once the 0.3 s count ends. The gauge
        // records only the 150 change.
        v.SetValue(400);
        Host.Frame();
        Assert.Equal(new[] { "before 250", "after 250", "before 150" }, rec.Calls);
        Host.RunFor(0.3f);
        Assert.Equal("after 150", rec.Calls[3]);
        Assert.Equal(new[] { "before 150", "after 150" }, gaugeRec.Calls);
    }

    [Fact]
    public void ExpGageFillsAgainstItsOwnMaximum()
    {
        var exp = Int(50, 1000);
        var fill = Ui<Image>("Fill");
        // ShowEXPGage divides by its own _max of 200, not by the int's maximum of 1000: 50 gives
        // 0.25 and 150 gives 0.75.
        With(fill.gameObject.AddComponent<ShowEXPGage>(), "_scriptableInt", exp, "_fill", fill, "_max", 200f, "manual", true, "_isGradual", true);
        Host.Frame();
        Assert.Equal(0.25f, fill.fillAmount, 3);
        exp.SetValue(150);
        Host.RunFor(0.3f);
        Assert.Equal(0.75f, fill.fillAmount, 3);
    }

    [Fact]
    public void SliderAndValueFollowEachOther()
    {
        var volume = Int(5, 10);
        var slider = Ui<Slider>("Volume");
        With(slider.gameObject.AddComponent<SliderForScriptable>(), "_so", volume, "_slider", slider);
        Host.Frame();
        // The value 7.6 is written back as 8, and setting the int to 2 moves the slider at once,
        // without a frame.
        slider.value = 7.6f;
        Assert.Equal(8, volume.GetValue());
        volume.SetValue(2);
        Assert.Equal(2f, slider.value);
    }

    [Fact]
    public void ReactiveSliderReportsChangesAndLimitsAndTextFollows()
    {
        var slider = Ui<Slider>("Slider");
        slider.value = 0.5f;
        var rec = slider.gameObject.AddComponent<ChangeRecorder>();
        Set(slider.gameObject.AddComponent<ReactiveSlider>(), "_slider", slider);
        var label = Ui<TextMeshProUGUI>("Label");
        With(label.gameObject.AddComponent<ShowSliderValueOnText>(), "_slider", slider, "_textMesh", label, "_preffix", "x", "_suffix", "%");
        Host.Frame();
        Assert.Equal("x0.5%", label.text);
        // ReactiveSlider passes the delta to BeforeChange and then reports the limit reached.
        // Going 0.5 to 1 logs before 0.5 and max 1; going 1 to 0 logs before -1 and min 0. No
        // after calls appear. The label shows _preffix, the value, then _suffix.
        slider.value = 1f;
        slider.value = 0f;
        Assert.Equal(new[] { "before 0.5", "max 1", "before -1", "min 0" }, rec.Calls);
        Assert.Equal("x0%", label.text);
    }

    [Fact]
    public void FlagsAndCountsDriveInteractability()
    {
        var flag = So<ScriptableBool>("Flag");
        var go = new GameObject("Panel");
        var ui = go.AddComponent<UIBehaviourComponent>();
        With(go.AddComponent<BoolSOToUI>(), "_ui", ui, "_so", flag);
        var onBool = Set(go.AddComponent<OnBoolChanged>(), "_scriptableBool", flag);
        var calls = new List<bool>();
        Get<UnityEvent>(onBool, "_onTrue").AddListener(() => calls.Add(true));
        Get<UnityEvent>(onBool, "_onFalse").AddListener(() => calls.Add(false));
        var (a, b) = (Int(2, 9), Int(0, 9));
        var (buttonA, buttonB) = (Ui<CanvasGroup>("A"), Ui<CanvasGroup>("B"));
        With(go.AddComponent<ItemCommand>(), "ItemA", a, "ItemB", b, "buttonA", buttonA, "buttonB", buttonB);
        Host.Frame();
        // Before the flag is set, the UI is not interactable and the false event has already fired
        // once; setting true then fires the true event.
        Assert.False(ui.Interactable.Value);
        flag.SetValue(true);
        Assert.True(ui.Interactable.Value);
        Assert.Equal(new[] { false, true }, calls);
        // ItemA holds 2, so buttonA is fully shown and takes raycasts. ItemB holds 0, so buttonB
        // is dimmed to 0.3 and ignores raycasts.
        Assert.Equal((1f, true), (buttonA.alpha, buttonA.blocksRaycasts));
        Assert.Equal((0.3f, false), (buttonB.alpha, buttonB.blocksRaycasts));
    }

    [Fact]
    public void SliderChangePopsANumberThatRisesFadesAndIsDestroyed()
    {
        var go = new GameObject("Volume");
        var slider = go.AddComponent<Slider>();
        slider.maxValue = 100;
        slider.value = 30;
        Set(go.AddComponent<ReactiveSlider>(), "_slider", slider);
        var root = PopRoot(go);
        Host.Frame();
        // Moving the slider from 30 to 45 pops +15% under root immediately. The pop fades in over
        // 0.25 s, sits 100 units up after another 0.7 s, and is destroyed within a further 0.3 s.
        slider.value = 45;
        var pop = root.GetChild(0).gameObject;
        var group = pop.GetComponent<CanvasGroup>();
        Assert.Equal("+15%", pop.GetComponent<TextMeshProUGUI>().text);
        Host.Frame();
        Assert.InRange(group.alpha, 0.01f, 0.99f);
        Host.RunFor(0.25f);
        Assert.Equal(1f, group.alpha);
        Host.RunFor(0.7f);
        Assert.Equal(100f, pop.transform.localPosition.y, 2);
        Host.RunFor(0.3f);
        Assert.True(pop == null);
        Assert.Empty(Debug.Exceptions);
    }

    [Theory]
    [InlineData(true, true, true, 15f, "+15%")]
    [InlineData(true, true, false, 0f, "0%")]
    [InlineData(true, true, true, -5f, "-5%")]
    [InlineData(false, true, true, 5f, "")]
    [InlineData(true, false, true, -5f, "")]
    public void PopUpTextFollowsTheSignRules(bool plus, bool minus, bool sign, float delta, string shown)
    {
        var go = new GameObject("Effect");
        var root = PopRoot(go, plus, minus, sign);
        // BeforeChange is called directly. With _addPlusSuffix off, 0 shows 0%. A disabled plus or
        // minus side still spawns a pop, but its text is empty. RunFor lets the pops finish.
        go.GetComponent<PopUpNumberEffect>().BeforeChange(delta);
        Assert.Equal(shown, root.GetChild(0).GetComponent<TextMeshProUGUI>().text);
        Host.RunFor(1.2f);
    }
}
