/*
 * Checks scene changes, boot sequencing, the fade cover, the save check and quit-time saving in
 * the test host, where Main is the scene open at start. Addressables scene registrations count or
 * log each build of a scene. Open lists every loaded scene name in load order and Active names the
 * active one, so asserts compare whole scene sets as comma-joined strings. Press sends scene
 * commands through a real clicked button, the way the UI invokes them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cysharp.Threading.Tasks;
using MyTools.AddressablesSceneChanger;
using MyTools.AddressablesSceneChangerIntegration;
using MyTools.Initializer;
using MyTools.SaveManager;
using ReactiveUI;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneStartupTests : HostTest
{
    static string Open() => string.Join(",", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
    static string Active() => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Builds a button for the command and waits one frame for it to be set up. It then clicks and
    /// waits two frames for the asynchronous load to finish.
    /// </summary>
    static void Press(IButtonCommand command)
    {
        var go = CommandButton(command);
        Host.Frame();
        Click(go);
        Host.Frames(2);
    }

    static ScriptableInt Score()
    {
        // Score is savable, system data and capped at 99. OnEnable is invoked by reflection so the
        // asset registers for saving, and a save under Int_Score reaches it.
        var score = Set(Set(Set(So<ScriptableInt>("Score"), "isSavable", true), "isSystemData", true), "_maxValue", 99);
        Call(score, "OnEnable");
        return score;
    }

    [Fact]
    public void SceneCommandsReplaceTheOpenScenesAndRecordThePreviousOne()
    {
        var log = new List<string>();
        // The hooks log the active scene when they run: before the change it is still Main, and
        // after it is Play.
        SceneChanger.RegisterBeforeLoadEvent(() => log.Add("before " + Active()));
        SceneChanger.RegisterAfterLoadEvent(() => log.Add("after " + Active()));
        int playBuilds = 0;
        Addressables.RegisterScene("Play", () => playBuilds++);
        var old = new GameObject("Old");
        // The extra scene and the Old object show that a single-mode change unloads every open
        // scene.
        SceneManager.CreateScene("Extra");

        Press(Set(new SceneChange(), "_sceneName", SceneName.Play));
        Assert.Equal("Play", Open());
        Assert.True(old == null);
        Assert.Equal(SceneName.Play, SceneChanger.GetCurrentActiveSceneName());
        Assert.Equal(new[] { "before Main", "after Play" }, log);

        // The current name starts as Title, so the first back goes to Title. Going back also
        // records Play as previous, so the second back returns to Play.
        Press(new SceneBack());
        Assert.Equal("Title", Open());
        Press(new SceneBack());
        Assert.Equal("Play", Open());
        Press(new ResetScene());
        Assert.Equal("Play", Open());
        // Play was built three times: by the first change, by the second back and by the reset.
        Assert.Equal(3, playBuilds);
        Assert.Equal(SceneName.Play, SceneChanger.GetCurrentActiveSceneName());
        Assert.Empty(Debug.Exceptions);
        Assert.Empty(Debug.Errors);
    }

    [Theory]
    [InlineData(LoadSceneType.Additive)]
    [InlineData(LoadSceneType.MODAL)]
    [InlineData(LoadSceneType.IgnoreLoadingMode)]
    public void OtherModesAddTheSceneAndRunNoHooks(LoadSceneType mode)
    {
        int hooks = 0, completed = 0;
        SceneNameExtension.SceneChangerSettings = ScriptableObject.CreateInstance<SceneChangerSettings>();
        SceneChanger.RegisterBeforeLoadEvent(() => hooks++);
        SceneChanger.RegisterAfterLoadEvent(() => hooks++);
        var keep = new GameObject("Keep");
        // Additive, modal and ignore-loading modes keep Main active and its objects alive. They
        // skip the before and after hooks, call the completion callback once, and leave the
        // current scene name at Title.
        SceneChanger.LoadAsync(SceneName.Managers, mode, () => completed++).Forget();
        Host.Frames(2);
        Assert.Equal("Main,Managers", Open());
        Assert.Equal("Main", Active());
        Assert.True(keep != null);
        Assert.Equal((0, 1), (hooks, completed));
        Assert.Equal(SceneName.Title, SceneChanger.GetCurrentActiveSceneName());
    }

    [Fact]
    public void SceneLoadCoversTheScreenAndUncoversItAfter()
    {
        var subject = So<EventSubject>("Fade");
        var go = new GameObject("Fade");
        go.AddComponent<DontDestroy>();
        var group = go.AddComponent<CanvasGroup>();
        (group.alpha, group.blocksRaycasts) = (1, false);
        // Register and FadeTranstion share the Fade subject, and scene loads are expected to reach
        // the cover through it. One frame after setup the cover is hidden whatever its starting
        // alpha.
        Set(go.AddComponent<Register>(), "_eventSubject", subject);
        Set(Set(go.AddComponent<FadeTranstion>(), "_canvasGroup", group), "_eventSubject", subject);
        Host.Frame();
        Assert.Equal((0f, false), (group.alpha, group.blocksRaycasts));

        SceneChanger.LoadAsync(SceneName.Title).Forget();
        // Raycasts are blocked as soon as the load starts, before any frame runs.
        Assert.True(group.blocksRaycasts);
        Host.Frame();
        Assert.Equal("Title", Open());
        Assert.True(group.alpha > 0.9f && group.blocksRaycasts);
        // After 0.3 s the fade-out has finished and raycasts are released.
        Host.RunFor(0.3f);
        Assert.Equal((0f, false), (group.alpha, group.blocksRaycasts));
    }

    [Fact]
    public void CoverFadesInOverItsDurationAndFreesRaycastsOnlyWhenFadedOut()
    {
        var subject = So<EventSubject>("Fade");
        var go = new GameObject("Fade");
        var group = go.AddComponent<CanvasGroup>();
        Set(Set(go.AddComponent<FadeTranstion>(), "_canvasGroup", group), "_eventSubject", subject);
        Host.Frame();
        subject.OnNext(true);
        Host.RunFor(0.1f);
        // The fade takes between 0.1 s and 0.25 s: alpha is partway at 0.1 s and reaches 1 by 0.25
        // s.
        Assert.InRange(group.alpha, 0.2f, 0.8f);
        Host.RunFor(0.15f);
        Assert.Equal((1f, true), (group.alpha, group.blocksRaycasts));
        subject.OnNext(false);
        Host.RunFor(0.1f);
        // Raycasts stay blocked during the fade-out and clear only once alpha reaches 0.
        Assert.True(group.blocksRaycasts);
        Host.RunFor(0.15f);
        Assert.Equal((0f, false), (group.alpha, group.blocksRaycasts));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BootLogsAndBuiltInSceneLoadsInitAndSystemThenUiOutsideTheEditor(bool editor)
    {
        GameStatic.IsEditor = editor;
        Host.Boot();
        var order = new List<string>();
        // Each registration logs the scenes open when it is built. Outside the editor, Init and
        // System load additively and UI then loads alone; in the editor nothing loads and Main
        // stays.
        foreach (var n in new[] { "Init", "System", "UI" }) Addressables.RegisterScene(n, () => order.Add(n + ":" + Open()));
        new GameObject("BuiltIn").AddComponent<OnBuiltInScene>();
        Host.Frames(4);
        Assert.Equal("* Entry Point *", Debug.Logs[0]);
        Assert.Equal(!editor, Debug.Logs.Contains("System Language: English"));
        Assert.Equal(editor ? "" : "Init:Main,Init|System:Main,Init,System|UI:UI", string.Join("|", order));
        Assert.Equal(editor ? "Main" : "UI", Open());
        Assert.Empty(Debug.Exceptions);
    }

    [Theory]
    [InlineData("", "Main,SystemScene,Managers")]
    [InlineData("SystemScene", "Main,SystemScene,Managers")]
    [InlineData("Managers", "Main,Managers,SystemScene")]
    [InlineData("Managers,SystemScene", "Main,Managers,SystemScene")]
    public void EditorStartAddsTheSharedScenesNotYetOpen(string open, string expected)
    {
        // Scenes opened beforehand keep their place. ForEidtorMode appends only the missing ones,
        // SystemScene before Managers, keeps Main active and sets the editor flag.
        foreach (var n in open.Split(',', System.StringSplitOptions.RemoveEmptyEntries)) SceneManager.CreateScene(n);
        GameInitialize.ForEidtorMode();
        Host.Frames(2);
        Assert.True(GameStatic.IsEditor);
        Assert.Equal(expected, Open());
        Assert.Equal("Main", Active());
    }

    [Fact]
    public void IntervalSceneAddsTheIntermissionScene()
    {
        new GameObject("Interval").AddComponent<IntervalScene>();
        Host.Frames(3);
        Assert.Equal("Main,Intermission", Open());
        Assert.Equal("Main", Active());
    }

    [Fact]
    public void SaveCheckShowsItsStatusLoadsTheSaveThenGoesToTitle()
    {
        var score = Score();
        SaveManager.Save("Int_Score", 7);
        var text = new GameObject("Status").AddComponent<TextMeshProUGUI>();
        Set(new GameObject("Check").AddComponent<OnSaveCheck>(), "textMesh", text);
        var seen = new List<string>();
        for (int i = 0; i < 20; i++)
        {
            Host.Frame();
            // Twenty frames record each status change once. The null check is needed because the
            // text object is destroyed when Title replaces the scene.
            if (text != null && seen.LastOrDefault() != text.text) seen.Add(text.text);
        }
        Assert.Equal(new[] { "Checking Save Files", "Completed", "Loading SaveData" }, seen);
        Assert.Equal(7, score.GetValue());
        Assert.Equal("Title", Open());
        Assert.Empty(Debug.Exceptions);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void QuitSavesOutsideTheEditorOnly(bool editor)
    {
        GameStatic.IsEditor = editor;
        Score().SetValue(5);
        new GameObject("Quit").AddComponent<OnQuitGame>();
        Host.Frame();
        Host.Quit();
        Assert.Equal(!editor, File.Exists(SaveManager.GetSaveDataPath()));
        // In the editor no file is written and GetDataInt reads 0.
        Assert.Equal(editor ? 0 : 5, SaveManager.GetDataInt("Int_Score"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DontDestroyKeepsItsObjectAcrossASceneChangeWhenEnabled(bool enabled)
    {
        var go = new GameObject("Keep");
        // The object is inactive while the field is set, so isEnable is in place before the
        // component's Awake runs on activation.
        go.SetActive(false);
        Set(go.AddComponent<DontDestroy>(), "isEnable", enabled);
        go.SetActive(true);
        SceneChanger.LoadAsync(SceneName.Title).Forget();
        Host.Frames(2);
        Assert.Equal(enabled, go != null);
    }

    [Fact]
    public void ActiveOffHidesItsObjectOnAwake()
    {
        var go = new GameObject("Hidden");
        // Awake runs inside AddComponent on an active object, so the object is already hidden on
        // the next line.
        go.AddComponent<OnAwakeActiveOff>();
        Assert.False(go.activeSelf);
    }
}
