/*
 * Exercises SaveManager's slot files and the save/load panel built from ReactiveButtons. Savable
 * ScriptableObjects are created through helpers that mark them savable and, optionally, system
 * data. SaveData, LoadData and the lower-level Save/Load calls are then checked by parsing the
 * written JSON under Folder/SAVEDATA directly. Panel tests build a SavePanel prefab in code and
 * open it through CreateSavePrefab. They click slot areas, answer the ConfirmationWindow, and
 * check file contents, Time.timeScale, the active scene, and that Debug.Exceptions stayed empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using ES3Internal;
using MyTools.Confirmation;
using MyTools.CustomLocalizer;
using MyTools.Option;
using MyTools.SaveManager;
using ReactiveUI;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using K = MyTools.CustomLocalizer.LocalizedDictionaly.Keyword;

public class SaveTests : HostTest
{
    /// <summary>
    /// Slot "1" maps to SAVEDATA/Save1.sav, and the entry's "value" member is returned. A missing
    /// key yields null through the null-conditional access, which the Assert.Null checks rely on.
    /// </summary>
    JsonNode Value(string slot, string key) =>
        JsonNode.Parse(File.ReadAllText(Path.Combine(Folder, "SAVEDATA", "Save" + slot + ".sav")))[key]?["value"];

    /// <summary>
    /// OnEnable is invoked after both flags are written, so it runs with isSavable and isSystemData
    /// already set.
    /// </summary>
    static T Savable<T>(string name, bool system = false) where T : ScriptableObject
    {
        var so = Set(Set(So<T>(name), "isSavable", true), "isSystemData", system);
        Call(so, "OnEnable");
        return so;
    }
    /// <summary>
    /// Caps the integer at 100; every value these tests set stays within that cap.
    /// </summary>
    static T Int<T>(string name, bool system = false) where T : ScriptableInt => Set(Savable<T>(name, system), "_maxValue", 100);

    [Fact]
    public void SaveDataWritesEverySavableToItsFileAndLoadDataReadsThemBack()
    {
        var gold = Int<ScriptableInt>("Gold");
        var flag = Savable<ScriptableBool>("Flag");
        var speed = Set(Savable<ScriptableFloat>("Speed"), "_maxValue", 10f);
        var clear = Int<ScriptableInt>("Clear", system: true);
        var se = Int<VolumeSO>("SE");
        gold.SetValue(42); flag.SetValue(true); speed.SetValue(2.5f); clear.SetValue(3); se.SetValue(80); se.Mute();

        SaveManager.SaveData("1");

        // The timestamp must be four digits, comma, two digits, comma, two digits, a space, then
        // hh:mm:ss.
        Assert.Matches(@"^\d{4},\d\d,\d\d \d\d:\d\d:\d\d$", (string)Value("1", "TimeStamp"));
        // Keys are a type prefix plus the asset name, such as Int_Gold, Bool_Flag and Float_Speed.
        Assert.Equal((42, true, 2.5f), ((int)Value("1", "Int_Gold"), (bool)Value("1", "Bool_Flag"), (float)Value("1", "Float_Speed")));
        // System data and the VolumeSO are absent from slot 1 and land in SaveSystem.sav, the
        // VolumeSO even though it was created without system: true. Mute is stored under the
        // separate key Volume_SE_mute.
        Assert.Null(Value("1", "Int_Clear"));
        Assert.Null(Value("1", "Volume_SE"));
        Assert.Equal((3, 80, true), ((int)Value("System", "Int_Clear"), (int)Value("System", "Volume_SE"), (bool)Value("System", "Volume_SE_mute")));

        // Everything is zeroed first, so the assertion after LoadData only passes if each value,
        // system ones included, is restored.
        gold.SetValue(0); flag.SetValue(false); speed.SetValue(0f); clear.SetValue(0); se.SetValue(0); se.UnMute();
        SaveManager.LoadData("1");

        Assert.Equal((42, true, 2.5f, 3, 80, true), (gold.GetValue(), flag.GetValue(), speed.GetValue(), clear.GetValue(), se.GetValue(), se.IsMute.Value));
    }

    [Fact]
    public void LoadingAMissingSlotCreatesItWithATimeStampOnlyAndKeepsLaterData()
    {
        var gold = Set(Int<ScriptableInt>("Gold"), "InitialValue", 5);
        gold.SetValue(42);
        // Before the slot exists, the getters return defaults: FileExists false, an empty
        // timestamp string and 0 for the int.
        Assert.Equal((false, "", 0), (SaveManager.FileExists("3"), SaveManager.GetDataString("TimeStamp", "3"), SaveManager.GetDataInt("Int_Gold", "3")));

        // Loading a missing slot creates the file holding only a TimeStamp. It resets Gold to its
        // InitialValue of 5 rather than keeping 42.
        SaveManager.LoadData("3");

        Assert.True(SaveManager.FileExists("3"));
        Assert.Null(Value("3", "Int_Gold"));
        Assert.NotEqual("", SaveManager.GetDataString("TimeStamp", "3"));
        Assert.Equal(5, gold.GetValue());
        SaveManager.Save("Int_Gold", 9, "3");
        // CreateEmptyData on a file that already exists keeps the Int_Gold of 9 written just
        // before it.
        SaveManager.CreateEmptyData("3");
        Assert.Equal(9, SaveManager.GetDataInt("Int_Gold", "3"));
    }

    [Theory]
    [InlineData("")]
    [InlineData(" ")]
    [InlineData(null)]
    public void ABlankSlotIsTheSystemFile(string slot)
    {
        SaveManager.Save("Int_Gold", 7, slot);
        Assert.Equal(7, (int)Value("System", "Int_Gold"));
    }

    [Fact]
    public void APrefabMarkerIsSavedAsAnEmptyValueAndReadsNull()
    {
        var fallback = new GameObject("Fallback").AddComponent<ES3Prefab>();
        // Saving an ES3Prefab stores its type name under "__type" with an empty value object.
        // Loading it returns null, not the fallback passed in.
        SaveManager.Save("Prefab", new GameObject("Saved").AddComponent<ES3Prefab>(), "1");

        Assert.Equal("ES3Internal.ES3Prefab", (string)JsonNode.Parse(File.ReadAllText(Path.Combine(Folder, "SAVEDATA", "Save1.sav")))["Prefab"]["__type"]);
        Assert.Empty(Value("1", "Prefab").AsObject());
        Assert.Null(SaveManager.Load<ES3Prefab>("Prefab", fallback, "1"));
    }

    /// <summary>
    /// Builds two slots, Slot1 and Slot2, each with a UI child holding a Time text and
    /// Labels/Index, LV and Progress texts. Each slot's ReactiveButton is bound to that UI child,
    /// and SaveClickable's OnValidate is run through Host.CallEditor once the slot's children
    /// exist.
    /// </summary>
    static GameObject PanelPrefab(ScriptableInt lv, ScriptableInt progress)
    {
        var root = Host.CreatePrefab("SavePanel");
        var panel = root.AddComponent<SavePanel>();
        var slots = new GameObject[2];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = Child(root, "Slot" + (i + 1));
            var ui = Child(slots[i], "UI");
            Child(ui, "Time").AddComponent<TextMeshProUGUI>();
            var labels = Child(ui, "Labels");
            foreach (var n in new[] { "Index", "LV", "Progress" }) Child(labels, n).AddComponent<TextMeshProUGUI>();
            Set(slots[i].AddComponent<ReactiveButton>(), "_UI", ui.AddComponent<UIBehaviourComponent>());
            Host.CallEditor(slots[i].AddComponent<SaveClickable>(), "OnValidate");
        }
        Set(panel, "_rootObj", root);
        Set(panel, "_rootCanvasGroup", root.AddComponent<CanvasGroup>());
        Set(panel, "_saveText", Child(root, "SaveText").AddComponent<CanvasGroup>());
        Set(panel, "_loadText", Child(root, "LoadText").AddComponent<CanvasGroup>());
        Set(panel, "_panels", slots);
        Set(panel, "_LVSO", lv);
        return Set(panel, "_progressSO", progress).gameObject;
    }

    /// <summary>
    /// Sets the mode and "_confirm" on CreateSavePrefab, executes it with the built prefab, waits
    /// 0.3 s, then finds the SavePanel that now exists in the scene. When no progress asset is
    /// given, a fresh savable int is used.
    /// </summary>
    static GameObject Open(ScriptableInt lv, SaveLoad mode, bool confirm, ScriptableInt progress = null)
    {
        var command = Set(Set(new CreateSavePrefab(), "saveLoad", mode), "_confirm", confirm);
        Set(command, "OptionPanel", PanelPrefab(lv, progress ?? Int<ScriptableInt>("Progress"))).Execute();
        Host.RunFor(0.3f);
        return Object.FindObjectOfType<SavePanel>().gameObject;
    }

    /// <summary>
    /// Returns the slot's texts in a fixed order: Index, LV, Progress, Time.
    /// </summary>
    static string[] Labels(GameObject panel, int slot) =>
        new[] { "UI/Labels/Index", "UI/Labels/LV", "UI/Labels/Progress", "UI/Time" }
            .Select(p => panel.transform.Find("Slot" + slot + "/" + p).GetComponent<TextMeshProUGUI>().text).ToArray();

    /// <summary>
    /// Returns null when no window exists; otherwise the dialog text followed by each button label,
    /// joined with "|", for example "Overwrite?|Save|No".
    /// </summary>
    static string Dialog()
    {
        var window = Object.FindObjectOfType<ConfirmationWindow>();
        if (window == null) return null;
        var buttons = Get<RectTransform>(window, "_buttonRoot").Cast<Transform>().Select(b => b.GetComponentInChildren<TextMeshProUGUI>().text);
        return string.Join("|", buttons.Prepend(Get<TextMeshProUGUI>(window, "_dialogText").text));
    }

    static void Answer(string label)
    {
        var buttons = Get<RectTransform>(Object.FindObjectOfType<ConfirmationWindow>(), "_buttonRoot").Cast<Transform>();
        // Clicks the first button whose label matches exactly, then waits 0.3 s.
        Click(buttons.First(b => b.GetComponentInChildren<TextMeshProUGUI>().text == label).gameObject);
        Host.RunFor(0.3f);
    }

    [Fact]
    public void SavePanelShowsTheSlotsAndSavingIntoAnEmptySlotClosesIt()
    {
        var lv = Int<ScriptableInt>("LV");
        var progress = Int<ScriptableInt>("Progress");
        lv.SetValue(7);
        progress.SetValue(40);
        SaveManager.SaveData("1");
        lv.SetValue(8);

        var panel = Open(lv, SaveLoad.Save, false, progress);

        // Opening stops time. In save mode SaveText is fully visible while LoadText is dimmed to
        // 0.3.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal((1f, 1f, 0.3f), (panel.GetComponent<CanvasGroup>().alpha, panel.transform.Find("SaveText").GetComponent<CanvasGroup>().alpha, panel.transform.Find("LoadText").GetComponent<CanvasGroup>().alpha));
        // LV was raised to 8 after saving, yet the slot shows the saved "Lv7", "40%" and "Time:"
        // plus the file's TimeStamp.
        Assert.Equal(new[] { "Save1", "Lv7", "40%", "Time:" + (string)Value("1", "TimeStamp") }, Labels(panel, 1));
        // An empty slot shows "NoData" in the Progress label and blanks elsewhere.
        Assert.Equal(new[] { "", "", "NoData", "" }, Labels(panel, 2));

        // Saving into an empty slot writes at once with the current LV of 8. After 0.3 s the panel
        // is gone and time runs again.
        Click(panel.transform.Find("Slot2/UI").gameObject);
        Assert.Equal(8, (int)Value("2", "Int_LV"));
        Host.RunFor(0.3f);

        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(panel == null);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Debug.Exceptions);
    }

    [Fact]
    public void SavingOverDataAsksFirstAndOnlyYesOverwrites()
    {
        // Cancel maps to a single space, yet the dialog shows "No", so a blank entry falls back to
        // default wording.
        SystemDictionary("UI", "en", (K.AskSaveOverride, "Overwrite?"), (K.OKSave, "Save"), (K.Cancel, " "));
        var lv = Int<ScriptableInt>("LV");
        lv.SetValue(7);
        SaveManager.SaveData("1");
        lv.SetValue(9);
        var panel = Open(lv, SaveLoad.Save, false);

        Click(panel.transform.Find("Slot1/UI").gameObject);
        Host.RunFor(0.3f);
        Assert.Equal("Overwrite?|Save|No", Dialog());
        Answer("No");
        // Answering No keeps 7 in the file, leaves the panel open and closes the window.
        Assert.Equal((7, true, null), ((int)Value("1", "Int_LV"), panel != null, Dialog()));

        Click(panel.transform.Find("Slot1/UI").gameObject);
        Host.RunFor(0.3f);
        Answer("Save");
        Assert.Equal((9, true, null), ((int)Value("1", "Int_LV"), panel == null, Dialog()));
        Assert.Empty(Debug.Exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LoadModeLoadsAFilledSlotAndGoesToLoading(bool confirm)
    {
        // All three entries are empty, so the dialog shows the fallback texts "Load OK?", "Yes"
        // and "No".
        SystemDictionary("UI", "en", (K.AskLoad, ""), (K.OKLoad, ""), (K.Cancel, ""));
        var lv = Int<ScriptableInt>("LV");
        lv.SetValue(7);
        SaveManager.SaveData("1");
        lv.SetValue(1);
        var panel = Open(lv, SaveLoad.Load, confirm);

        Assert.Equal((1f, 0.3f), (panel.transform.Find("LoadText").GetComponent<CanvasGroup>().alpha, panel.transform.Find("SaveText").GetComponent<CanvasGroup>().alpha));
        // In load mode, clicking an empty slot does nothing and does not create its file, unlike
        // LoadData on a missing slot.
        Click(panel.transform.Find("Slot2/UI").gameObject);
        Assert.False(SaveManager.FileExists("2"));

        Click(panel.transform.Find("Slot1/UI").gameObject);
        // Without confirmation the load follows the click directly. With it, LV stays 1 until Yes
        // is chosen.
        if (confirm)
        {
            Host.RunFor(0.3f);
            Assert.Equal("Load OK?|Yes|No", Dialog());
            Assert.Equal(1, lv.GetValue());
            Answer("Yes");
        }
        // After three frames the saved LV of 7 is back, the Loading scene is active and time is
        // restored.
        Host.Frames(3);

        Assert.Equal(7, lv.GetValue());
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.Empty(Debug.Exceptions);
    }

    [Fact]
    public void CheckMarkFlashesOnSavingWhileTimeIsStopped()
    {
        var mark = new GameObject("SaveCheckMark").AddComponent<CanvasGroup>();
        Set(mark.gameObject.AddComponent<SaveCheckMark>(), "canvas", mark);
        Host.Frame();
        Assert.Equal(0, mark.alpha);

        // Time is stopped before publishing Saving, yet the mark still fades in and back out. It
        // is part-visible after 0.35 s and hidden again after a further 0.8 s.
        Time.timeScale = 0;
        MessageBroker.Default.Publish(new Saving());
        Host.RunFor(0.35f);
        Assert.InRange(mark.alpha, 0.2f, 0.7f);
        Host.RunFor(0.8f);
        Assert.Equal(0, mark.alpha);
    }
}
