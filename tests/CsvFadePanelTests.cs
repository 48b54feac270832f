/*
 * Checks ScriptableCSV cell lookup, the quoted CSV parsing of CSVReaders, the InfoLog message that
 * slides in and is then destroyed, and the CanvasGroup fades, both through FadeCanvasGroup and
 * through the CanvasGroup extension methods. It also checks the DrawerMenu open and close cycle,
 * TutorialMessage, ShowVersion and GraphicRayCastTarget. Each test builds its objects directly,
 * advances Host time, and asserts on alpha, raycast blocking, text or position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyTools.CustomLocalizer;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CsvFadePanelTests : HostTest
{
    /// <summary>
    /// Wraps the text in a TextAsset and reads it with the given delimiter. The default delimiter
    /// is a comma.
    /// </summary>
    static ScriptableCSV Csv(string text, char delimiter = ',') =>
        Set(Set(So<ScriptableCSV>("Table"), "_textAsset", new TextAsset(text)), "_delimiter", delimiter);

    [Fact]
    public void CsvAssetFindsCellsByRowIdAndHeaderLabel()
    {
        // An '@' in a cell becomes Environment.NewLine. Column labels match regardless of case
        // ("NAME", "price").
        var csv = Csv("ID;Name;Price\nSword;Long@sword;120\nShield;Shield;80", ';');
        var table = csv.GetEntity();
        Assert.Equal("Long" + Environment.NewLine + "sword", table.GetCellData("Sword", "NAME"));
        Assert.Equal("80", table.GetCellData("Shield", "price"));
        // GetEntity returns the same table each time. RowCount is 3 because the header row counts
        // as a row.
        Assert.Same(table, csv.GetEntity());
        Assert.Equal(3, table.RowCount);
        // An unknown row id throws an ArgumentOutOfRangeException or a subclass of it, while an
        // unknown column label throws IndexOutOfRangeException.
        Assert.ThrowsAny<ArgumentOutOfRangeException>(() => table.GetCellData("Axe", "Name"));
        Assert.Throws<IndexOutOfRangeException>(() => table.GetCellData("Sword", "Weight"));
    }

    /// <summary>
    /// Expected output joins rows with "/" and fields with "|". A quoted comma is kept, and a
    /// doubled quote becomes one quote. A quoted newline stays inside its field, while CRLF ends a
    /// row. Leading spaces are trimmed ("   w" gives "w"). A blank line adds no row, a trailing
    /// comma gives an empty last field, and a final newline adds no row.
    /// </summary>
    [Theory]
    [InlineData("a,\"b,c\",d", "a|b,c|d")]
    [InlineData("\"say \"\"hi\"\"\",x", "say \"hi\"|x")]
    [InlineData("\"two\nlines\",z\r\n   w,v", "two\nlines|z/w|v")]
    [InlineData("a,\n\n  b,", "a|/b|")]
    [InlineData("x,y\nz\n", "x|y/z")]
    [InlineData("ab\"c,d\"", "abc,d")]
    [InlineData("", "")]
    public void QuotedCsvParsesFieldsAndRows(string src, string rows)
    {
        var parsed = new CSVReaders().ParseCSV(src);
        Assert.Equal(rows, string.Join("/", parsed.Select(r => string.Join("|", r))));
    }

    [Fact]
    public void InfoLogSlidesInHoldsAndIsReleased()
    {
        InfoLog.ShowInfo("Saved", null);
        Host.Frames(3);
        var canvas = UnityEngine.Object.FindObjectOfType<Canvas>().gameObject;
        Assert.Equal("InfoLogCanvas", canvas.name);
        // The canvas lives in the DontDestroyOnLoad scene.
        Assert.Equal("DontDestroyOnLoad", canvas.scene.name);
        var log = (RectTransform)canvas.transform.GetChild(0);
        Assert.Equal("Saved", log.GetComponentInChildren<TextMeshProUGUI>().text);
        Host.RunFor(0.6f);
        // By .6 s the message has slid to y -50, and it is still there at about 2.4 s.
        Assert.Equal(-50f, log.anchoredPosition.y, 3);
        Host.RunFor(1.8f);
        Assert.Equal(-50f, log.anchoredPosition.y, 3);
        Host.RunFor(0.5f);
        // By about 2.9 s both the message and its canvas are destroyed, and they compare equal to
        // null under Unity's destroyed-object equality.
        Assert.True(log == null && canvas == null);
        Assert.Empty(Debug.Exceptions);
    }

    [Fact]
    public void FadeCanvasGroupTakesInputOnlyOnceFadedIn()
    {
        var go = new GameObject("Panel");
        var group = go.AddComponent<CanvasGroup>();
        var fade = go.AddComponent<FadeCanvasGroup>();
        Host.CallEditor(fade, "Reset");
        int closed = 0;
        fade.FadingOutWithInActivation(0.2f, 0, () => closed++);
        Assert.False(group.blocksRaycasts);
        // Fading in finishes the pending fade-out at once. Its callback runs once and alpha starts
        // again from 0.
        fade.FadingInWithActivation();
        Assert.Equal(1, closed);
        Assert.Equal(0f, group.alpha);
        Host.RunFor(0.1f);
        Assert.InRange(group.alpha, 0.01f, 0.99f);
        // Input stays blocked while alpha is between 0 and 1, and raycasts are taken only once the
        // fade-in reaches 1.
        Assert.False(group.blocksRaycasts);
        Host.RunFor(0.15f);
        Assert.Equal(1f, group.alpha);
        Assert.True(group.blocksRaycasts);
        fade.OffImmediate();
        Assert.Equal(0f, group.alpha);
        Assert.False(group.blocksRaycasts);
    }

    [Fact]
    public void StartingAGroupFadeFinishesTheFadeOfAnotherGroup()
    {
        var a = new GameObject("A").AddComponent<CanvasGroup>();
        var b = new GameObject("B").AddComponent<CanvasGroup>();
        b.OFF();
        int closed = 0;
        a.FadingOutWithInActivation(0.2f, () => closed++);
        Host.RunFor(0.05f);
        b.FadingInWithActivation();
        // A fade started on B finishes the fade still running on A. A jumps to alpha 0 and its
        // callback runs once.
        Assert.Equal(0f, a.alpha);
        Assert.Equal(1, closed);
        Host.RunFor(0.25f);
        Assert.Equal(1f, b.alpha);
        Assert.True(b.blocksRaycasts);
    }

    static GameObject Part(string name, Transform parent, out Image image, out CanvasGroup group)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        group = go.AddComponent<CanvasGroup>();
        image = go.AddComponent<Image>();
        return go;
    }

    [Fact]
    public void DrawerOpensOnTheHandleAndClosesWhenLeavingTheContent()
    {
        var panel = new GameObject("Panel").transform;
        var drawer = new GameObject("Drawer");
        drawer.SetActive(false);
        drawer.transform.SetParent(panel);
        new GameObject("Other").transform.SetParent(panel);
        var handle = Part("Handle", drawer.transform, out var handleImage, out var hg);
        var content = Part("Content", drawer.transform, out var contentImage, out var cg);
        var menu = drawer.AddComponent<DrawerMenu>();
        Set(menu, "_root", drawer.AddComponent<RectTransform>());
        Set(Set(menu, "_hanleRoot", handle), "_contentRoot", content);
        Set(Set(menu, "_handleGraphic", handleImage), "_contentGraphic", contentImage);
        drawer.SetActive(true);
        Host.Frame();
        Assert.Equal(0f, contentImage.fillAmount);
        // The loop runs twice to show that the drawer reopens after its sibling index is put back
        // to 0.
        for (int i = 0; i < 2; i++)
        {
            ExecuteEvents.Execute(handle, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
            Host.RunFor(0.3f);
            // Opening moves the drawer behind Other, from index 0 to index 1, so it is drawn over
            // its sibling.
            Assert.Equal(1, drawer.transform.GetSiblingIndex());
            // Open: the handle fill is 0 and the content fill is 1, and only the content blocks
            // raycasts. Leaving the content swaps both back.
            Assert.Equal((0f, 1f), (handleImage.fillAmount, contentImage.fillAmount));
            Assert.Equal((false, true), (hg.blocksRaycasts, cg.blocksRaycasts));
            ExecuteEvents.Execute(content, new PointerEventData(EventSystem.current), ExecuteEvents.pointerExitHandler);
            Host.RunFor(0.3f);
            Assert.Equal((1f, 0f), (handleImage.fillAmount, contentImage.fillAmount));
            Assert.Equal((true, false), (hg.blocksRaycasts, cg.blocksRaycasts));
            drawer.transform.SetSiblingIndex(0);
        }
        Assert.Empty(Debug.Exceptions);
    }

    [Fact]
    public void TutorialMessageShowsTheLocalizedLineAndClears()
    {
        // Writes the Tutorial01 line straight into the static LocalizeDictionary of
        // LocalizedDictionaly, so no localization tables are needed.
        var words = Get<Dictionary<LocalizedDictionaly.Keyword, string>>(typeof(LocalizedDictionaly), "LocalizeDictionary");
        words[LocalizedDictionaly.Keyword.Tutorial01] = "Click the map";
        var go = new GameObject("Tutorial");
        var group = go.AddComponent<CanvasGroup>();
        group.alpha = 0;
        var text = go.AddComponent<TextMeshProUGUI>();
        var tutorial = Set(Set(go.AddComponent<TutorialMessage>(), "Text", text), "CanvasGroup", group);
        tutorial.Show(LocalizedDictionaly.Keyword.Tutorial01);
        Host.RunFor(0.1f);
        tutorial.ShowOff();
        // ShowOff clears the text at once, while alpha starts its fade from 1 and reaches 0 within
        // .25 s.
        Assert.Equal(1f, group.alpha);
        Assert.Equal("", text.text);
        Host.RunFor(0.25f);
        Assert.Equal(0f, group.alpha);
        tutorial.Show(LocalizedDictionaly.Keyword.Tutorial01);
        Host.RunFor(0.25f);
        // Showing again puts the localized line back and fades alpha up to 1.
        Assert.Equal("Click the map", text.text);
        Assert.Equal(1f, group.alpha);
    }

    [Fact]
    public void VersionLabelAndRaycastTargetSetThemselvesUp()
    {
        Application.version = "1.2";
        var text = new GameObject("Version").AddComponent<TextMeshProUGUI>();
        Set(text.gameObject.AddComponent<ShowVersion>(), "_text", text);
        var target = new GameObject("Hit").AddComponent<GraphicRayCastTarget>();
        Host.CallEditor(target, "Reset");
        Host.Frame();
        // ShowVersion writes "Ver_" followed by Application.version. After Reset,
        // GraphicRayCastTarget has a clear colour.
        Assert.Equal("Ver_1.2", text.text);
        Assert.Equal(Color.clear, target.color);
    }
}
