/*
 * Drives the confirmation dialog and the custom localizer through the test host. Helpers register
 * dictionary entries, create instances and typed arrays of types looked up by name in the
 * localizer's assembly, and add components to inactive objects so their named fields are set
 * before activation. The dialog tests open dialogs through Confirmation.Create, AddButton and the
 * scene-change command, then check the labels, the fade timing and destruction. The language tests
 * switch locales and check that texts, sprites and the keyword dictionary follow, and that the
 * Utage language follows a LocalizeSO asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyTools.Confirmation;
using MyTools.CustomLocalizer;
using ReactiveUI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utage;
using UtageIntegration;
using Xunit;
using Keyword = MyTools.CustomLocalizer.LocalizedDictionaly.Keyword;

public class DialogLocalizationTests : HostTest
{
    /// <summary>
    /// Looks the type up by its full name in the assembly that holds LocalizedDictionaly; passing
    /// true to CreateInstance lets a non-public parameterless constructor be used.
    /// </summary>
    static object Internal(string type) => Activator.CreateInstance(typeof(LocalizedDictionaly).Assembly.GetType(type), true);

    /// <summary>
    /// Builds an array whose element type is the named type, not object[], so it can be handed to a
    /// field of that array type; CopyTo throws if an item is not of that type.
    /// </summary>
    static Array Of(string type, params object[] items)
    {
        var array = Array.CreateInstance(typeof(LocalizedDictionaly).Assembly.GetType(type), items.Length);
        items.CopyTo(array, 0);
        return array;
    }

    /// <summary>
    /// The object is deactivated before AddComponent so the component's enable-time code does not
    /// run with unset fields; reactivating it afterwards runs that code with every listed field
    /// already set.
    /// </summary>
    static Component AddInactive(string name, string type, params (string field, object value)[] fields)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var c = go.AddComponent(typeof(LocalizedDictionaly).Assembly.GetType(type));
        foreach (var (f, v) in fields) Set(c, f, v);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// English entries go through SystemDictionary and Japanese ones into the same UI table. The
    /// keyword's ToString is the entry key, so a keyword name must match its table key.
    /// </summary>
    static void Dictionary(params (Keyword key, string en, string ja)[] entries)
    {
        SystemDictionary("UI", "en", entries.Select(e => (e.key, e.en)).ToArray());
        foreach (var e in entries) LocalizationSettings.AddEntry("UI", e.key.ToString(), "ja", e.ja);
    }

    /// <summary>
    /// Buttons are the children of Window/Buttons in order, so index 0 is the first button added.
    /// </summary>
    static GameObject Button(GameObject dialog, int i) => dialog.transform.Find("Window/Buttons").GetChild(i).gameObject;

    static string[] Labels(GameObject dialog) => Enumerable.Range(0, dialog.transform.Find("Window/Buttons").childCount)
        .Select(i => Button(dialog, i).GetComponentInChildren<TextMeshProUGUI>().text).ToArray();

    [Fact]
    public void SceneChangeWithConfirmationAsksAndTheYesButtonLoadsTheScene()
    {
        // Cancel is given empty text in both languages, yet the second label is expected to read
        // No.
        Dictionary((Keyword.AskTitleBack, "Back to title?", "?"), (Keyword.OKBack, "Back", "!"), (Keyword.Cancel, "", ""));
        var button = CommandButton(Set(Set(Set(new SceneChangeWithConfirmation(),
            "_question", Keyword.AskTitleBack), "_yes", Keyword.OKBack), "_sceneName", SceneName.Title), "TitleButton");
        Host.Frame();
        Click(button);

        var dialog = Confirmation.curret;
        var group = dialog.GetComponent<CanvasGroup>();
        Assert.Equal("ConfirmationWindow(Clone)", dialog.name);
        Assert.Equal("Back to title?", dialog.transform.Find("Window/DialogText").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(new[] { "Back", "No" }, Labels(dialog));
        // Right after opening, the dialog ignores raycasts and is at most half faded in. After
        // 0.25 s it is fully opaque and takes clicks, so the fade-in lasts no longer than that.
        Host.Frame();
        Assert.False(group.blocksRaycasts);
        Assert.InRange(group.alpha, 0f, 0.5f);
        Host.RunFor(0.25f);
        Assert.Equal((1f, true), (group.alpha, group.blocksRaycasts));

        // The yes button loads the scene named by _sceneName within two frames and the dialog is
        // destroyed; Unity's overloaded == makes a destroyed object compare equal to null.
        Click(Button(dialog, 0));
        Host.Frames(2);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.True(dialog == null);
        Assert.Empty(Debug.Exceptions);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AButtonRunsItsActionTheBackPanelNoneAndBothFadeOutAndDestroy(bool onButton)
    {
        // A button click and a click on BackPanel lead to the same fade-out, and only the button
        // runs its action. The scene stays Main because nothing here changes it.
        int runs = 0;
        var window = Confirmation.Create();
        window.Initialize("Sure?");
        window.AddButton("Go", () => runs++);
        var dialog = Confirmation.curret;
        var group = dialog.GetComponent<CanvasGroup>();
        Host.RunFor(0.25f);

        Click(onButton ? Button(dialog, 0) : dialog.transform.Find("BackPanel").gameObject);
        Assert.Equal(onButton ? 1 : 0, runs);
        // One frame after the click, raycasts are off but the object still exists; 0.3 s later it
        // has been destroyed.
        Host.Frame();
        Assert.False(group.blocksRaycasts);
        Assert.True(dialog != null);
        Host.RunFor(0.3f);
        Assert.True(dialog == null);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CreateReplacesTheLastDialogUnlessToldToKeepIt(bool clear)
    {
        // With clear true, the first dialog is gone one frame after the second Create; with clear
        // false it survives. Either way curret points at the new dialog.
        Confirmation.Create();
        var first = Confirmation.curret;
        Confirmation.Create("ConfirmationWindow", clear);
        Host.Frame();
        Assert.Equal(!clear, first != null);
        Assert.True(Confirmation.curret != null && Confirmation.curret != first);
    }

    [Fact]
    public void ChoosingALanguageRelabelsTextsAndRefillsTheDictionary()
    {
        Dictionary((Keyword.Back, "Back", "Modoru"));
        // The second identical registration must not throw.
        Dictionary((Keyword.Back, "Back", "Modoru")); // the scene loaded a second time
        LocalizationSettings.AddEntry("UI", "Back", "zh-Hans", "Fanhui");
        // The traditional Chinese entry is blank. After selecting it, the label keeps Fanhui while
        // LocalizedDictionaly.Get returns an empty string, so the two paths treat a blank entry
        // differently.
        LocalizationSettings.AddEntry("UI", "Back", "zh-Hant", " ");
        var label = new GameObject("Label").AddComponent<TextMeshProUGUI>();
        var text = Set(Set(Internal("MyTools.CustomLocalizer.TextLocalize"), "myString", new LocalizedString("UI", "Back")), "_textMesh", label);
        AddInactive("Texts", "MyTools.CustomLocalizer.SimpleTextLocalizer", ("localizeList", Of("MyTools.CustomLocalizer.TextLocalize", text)));
        // Locales are ordered ja, en, zh-Hans, zh-Hant; locales[0] is reused below for the
        // Japanese LocalizeSO.
        var locales = new[] { "ja", "en", "zh-Hans", "zh-Hant" }.Select(c => LocalizationSettings.AvailableLocales.GetLocale(c)).ToArray();
        var selecter = AddInactive("Languages", "MyTools.CustomLocalizer.LanguageSelecter", ("locales", locales));
        Assert.Equal(("Back", "Back"), (label.text, LocalizedDictionaly.Get(Keyword.Back)));

        Call(selecter, "SetJapanese");
        Assert.Equal(("Modoru", "Modoru"), (label.text, LocalizedDictionaly.Get(Keyword.Back)));
        Call(selecter, "SetChineseSimplified");
        Assert.Equal(("Fanhui", "Fanhui"), (label.text, LocalizedDictionaly.Get(Keyword.Back)));
        Call(selecter, "SetChineseTraditional");
        Assert.Equal(("Fanhui", ""), (label.text, LocalizedDictionaly.Get(Keyword.Back)));

        Call(selecter, "SetEnglish");
        Assert.Equal(("Back", "Back"), (label.text, LocalizedDictionaly.Get(Keyword.Back)));

        // Enabling a LocalizeSO whose _locale is Japanese switches both the label and the
        // dictionary, just as the selecter did.
        Call(Set(So<LocalizeSO>("Japanese"), "_locale", locales[0]), "OnEnable");
        Assert.Equal(("Modoru", "Modoru"), (label.text, LocalizedDictionaly.Get(Keyword.Back)));
        Assert.Empty(Debug.Exceptions);
    }

    [Theory]
    [InlineData("3", "Three")]
    [InlineData("03", "Three")]
    [InlineData("99", "Boss")]
    public void EnemyIdsArePaddedToTheirKeyword(string id, string expected)
    {
        // Ids are padded to two digits, so both 3 and 03 reach Enemy03, and 99 reaches Enemy99.
        Dictionary((Keyword.Enemy03, "Three", "San"), (Keyword.Enemy99, "Boss", "Bosu"));
        Assert.Equal(expected, LocalizedDictionaly.EnemyIDtoLocalizedString(id));
    }

    [Fact]
    public void UnknownEnemyIdsAndKeywordsNeverAddedThrow()
    {
        Dictionary((Keyword.Enemy03, "Three", "San"));
        // No keyword exists for 17, so ArgumentException is thrown. Enemy04 is a keyword but was
        // never added, so Get throws KeyNotFoundException.
        Assert.Throws<ArgumentException>(() => LocalizedDictionaly.EnemyIDtoLocalizedString("17"));
        Assert.Throws<KeyNotFoundException>(() => LocalizedDictionaly.Get(Keyword.Enemy04));
    }

    [Fact]
    public void ImageLocalizerSwapsSpritesWhileEnabledAndKeepsOneWhenMissing()
    {
        // Only en and ja sprites exist. Selecting fr leaves the Japanese sprite in place, and once
        // the localizer is deactivated, a switch back to English no longer changes the image.
        Sprite en = new Sprite(), ja = new Sprite();
        LocalizationSettings.AddAsset("Img", "Logo", "en", en);
        LocalizationSettings.AddAsset("Img", "Logo", "ja", ja);
        var fr = Locale.CreateLocale("fr");
        var image = new GameObject("Logo").AddComponent<Image>();
        var sprite = new LocalizedSprite { TableReference = "Img", TableEntryReference = "Logo" };
        var item = Set(Set(Internal("MyTools.CustomLocalizer.ImageLocalize"), "_localizedSprite", sprite), "_image", image);
        var localizer = AddInactive("Images", "MyTools.CustomLocalizer.ImageLocalizer", ("localizeList", Of("MyTools.CustomLocalizer.ImageLocalize", item)));
        Assert.Same(en, image.sprite);

        LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("ja");
        Assert.Same(ja, image.sprite);
        LocalizationSettings.SelectedLocale = fr;
        Assert.Same(ja, image.sprite);
        localizer.gameObject.SetActive(false);
        LocalizationSettings.SelectedLocale = LocalizationSettings.AvailableLocales.GetLocale("en");
        Assert.Same(ja, image.sprite);
    }

    [Theory]
    [InlineData(true, "Japanese,English", "English")]
    [InlineData(true, "", "")]
    [InlineData(false, "", null)]
    public void UtageLanguageFollowsTheLanguageAssetWhenAManagerHasLanguages(bool manager, string languages, string expected)
    {
        // Cases: a manager with languages makes CurrentLanguage English, taken from the asset; a
        // manager with an empty list leaves an empty string; no BootCustomProjectSetting means no
        // instance, so the result is null. None of the cases may log a warning.
        var language = Set(So<LocalizeSO>("Lang"), "_language", SystemLanguage.English);
        if (manager)
        {
            var languageManager = So<LanguageManagerBase>();
            // RemoveEmptyEntries makes an empty string give no languages at all.
            languageManager.Languages.AddRange(languages.Split(',', StringSplitOptions.RemoveEmptyEntries));
            var setting = So<CustomProjectSetting>();
            setting.Language = languageManager;
            new GameObject("Boot").AddComponent<BootCustomProjectSetting>().CustomProjectSetting = setting;
        }
        var config = Set(new GameObject("Config").AddComponent<CustomUtageLanguageConfig>(), "_language", language);
        config.SetLanguage();
        Assert.Equal(expected, LanguageManagerBase.Instance?.CurrentLanguage);
        Assert.Empty(Debug.Warnings);
    }
}
