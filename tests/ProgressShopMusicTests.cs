using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using MyTools.Option;
using NodeCanvas.Framework;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static GameRuleTests;

public class ProgressShopMusicTests : HostTest
{
    static PopUpNumberEffect PopUp(out RectTransform root)
    {
        var prefab = new GameObject("PopText");
        var label = new GameObject("Text");
        label.transform.SetParent(prefab.transform);
        Set(Set(prefab.AddComponent<PopText>(), "_canvasGroup", prefab.AddComponent<CanvasGroup>()), "_text", label.AddComponent<TextMeshProUGUI>());
        Host.MakePrefab(prefab);
        root = new GameObject("Root").AddComponent<RectTransform>();
        var pop = Set(So<ScriptablePopObject>(), "prefab", prefab);
        return Set(Set(new GameObject().AddComponent<PopUpNumberEffect>(), "_popObject", pop), "_root", root);
    }

    static LevelUpper Upper(ScriptableInt lv, ScriptableInt exp, ScriptableInt limit, ScriptableInt talk, out RectTransform root)
    {
        MasterAudio.AddGroup("SE", "Sfx", ("Get", 1f), ("Lost", 0.5f));
        var upper = Set(Set(new GameObject().AddComponent<LevelUpper>(), "_lv", lv), "_exp", exp);
        return Set(Set(Set(upper, "_expLimit", limit), "_talkLimit", talk), "_popUpNumberEffect", PopUp(out root));
    }

    [Fact]
    public void ExpFullLevelsUpAlongTheTableShowsThePopUpAndPlaysTheSound()
    {
        ScriptableInt lv = Int(1, 3), exp = Int(2600), limit = Int(), talk = Int(3);
        var upper = Upper(lv, exp, limit, talk, out var root);
        var xp = new GameObject().AddComponent<XpManager>();
        Get<List<XpManager.XPGraph>>(xp, "_graphs").Add(new XpManager.XPGraph { Name = "EXPTable", Values = { 0, 1000, 1500, 3000 } });
        Set(Set(Set(new GameObject().AddComponent<EXPTable>(), "_xpManager", xp), "_LV", lv), "_expLimit", limit);
        Host.Frame();
        Assert.Equal(1000, limit.GetValue());

        upper.OnExpFull();
        Assert.Equal((3, 100, 1500, 5), (lv.GetValue(), exp.GetValue(), limit.GetValue(), talk.GetValue()));
        Assert.Equal("+2", root.GetChild(0).GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.Equal("Get", MasterAudio.PlayingSounds.Single().clip);
        Host.RunFor(2f);
        Assert.Equal(0, root.childCount);
    }

    [Theory]
    [InlineData(1, 10, 3000, 4, 0, 3)]
    [InlineData(4, 5, 2500, 5, 1500, 1)]
    [InlineData(5, 5, 2500, 5, 2500, 0)]
    [InlineData(1, 10, 999, 1, 999, 0)]
    public void LevelUpSpendsWholeLimitsUntilMaxLevel(int lv0, int max, int exp0, int lv1, int exp1, int gained)
    {
        ScriptableInt lv = Int(lv0, max), exp = Int(exp0), talk = Int();
        Upper(lv, exp, Int(1000), talk, out var root).OnExpFull();
        Assert.Equal((lv1, exp1, gained), (lv.GetValue(), exp.GetValue(), talk.GetValue()));
        Assert.Equal(gained > 0 ? 1 : 0, root.childCount);
        Assert.Equal(gained > 0, MasterAudio.IsSoundGroupPlaying("SE"));
        Host.RunFor(2f);
    }

    static Component Shop(Dictionary<string, ScriptableInt> v)
    {
        var shop = new GameObject("Shop").AddComponent(typeof(MapSO).Assembly.GetType("OpenShop"));
        foreach (var (field, so) in v) Set(shop, field, so);
        return shop;
    }

    static Dictionary<string, ScriptableInt> Stock(int money) => new Dictionary<string, ScriptableInt>
    {
        ["_currentMoney"] = Int(money), ["_wantA"] = Int(4), ["_wantB"] = Int(4), ["_priceA"] = Int(100),
        ["_priceB"] = Int(50), ["_hasA"] = Int(1), ["_hasB"] = Int(0),
    };

    [Fact]
    public void ShopTotalsTheBasketAndBuysIt()
    {
        var v = Stock(300);
        var shop = Shop(v);
        Call(shop, "Initialize");
        Assert.Equal(0, (int)Call(shop, "Calculate"));
        v["_wantA"].SetValue(2);
        v["_wantB"].SetValue(1);
        var total = (int)Call(shop, "Calculate");
        Assert.Equal(250, total);
        Assert.Equal(Status.Success, Call(shop, "CanBuy", total));
        Call(shop, "Buy", total);
        Assert.Equal((50, 3, 1), (v["_currentMoney"].GetValue(), v["_hasA"].GetValue(), v["_hasB"].GetValue()));
    }

    [Theory]
    [InlineData(250, Status.Success)]
    [InlineData(249, Status.Failure)]
    [InlineData(1000, Status.Success)]
    public void ShopAffordsUpToTheExactBalance(int money, Status status)
        => Assert.Equal(status, Call(Shop(Stock(money)), "CanBuy", 250));

    [Fact]
    public void ProgressIsThePercentOfFlagsSetRoundedUp()
    {
        var flags = new List<ScriptableBool> { Bool(), Bool(), Bool() };
        var progress = Int(50, 100);
        Set(Set(new GameObject().AddComponent<ProgressCheck>(), "scriptableBools", flags), "_progress", progress);
        Host.Frame();
        Assert.Equal(0, progress.GetValue());
        flags[1].SetValue(true);
        Assert.Equal(34, progress.GetValue());
        flags[0].SetValue(true);
        flags[2].SetValue(true);
        Assert.Equal(100, progress.GetValue());
    }

    static ScriptableBoolList List(params bool[] values)
        => Set(So<ScriptableBoolList>(), "_scriptableBools", values.Select(Bool).ToList());

    [Theory]
    [InlineData(false, true, true, true, false, true)]
    [InlineData(true, true, true, false, true, false)]
    [InlineData(true, false, false, true, false, false)]
    [InlineData(true, true, true, true, true, true)]
    public void IntermissionNeedsTheOpeningBeforeTheTutorialAndBothListsForAllEvents(bool op, bool tutorial, bool h, bool option, bool seenTutorial, bool all)
    {
        var checker = Set(Set(new GameObject().AddComponent<IntermissionFlagChecker>(), "_hasSeenOPEvent", Bool(op)), "_hasSeenTutorial", Bool(tutorial));
        Set(Set(checker, "_allHFlags", List(true, h)), "_allHFlagsOption", List(option, true));
        Assert.Equal((seenTutorial, all), (checker.HasSeenTutorial(), checker.AllEvent()));
    }

    [Fact]
    public void UserCompletesWhenTheSumOfValuesPassesTheTargetAndRestartsOnSet()
    {
        var value = Int(5);
        var user = Set(new GameObject().AddComponent<User>(), "command", Set(Set(new ConditonOverValue(), "_scriptable", value), "_targetValue", 3));
        int done = 0;
        Get<UnityEvent>(user, "_onComplete").AddListener(() => done++);
        user.Set();
        Assert.Equal(0, value.GetValue());
        value.SetValue(2);
        Assert.Equal(0, done);
        value.SetValue(3);
        Assert.Equal(1, done);

        user.Set();
        value.SetValue(3);
        Assert.Equal(1, done);
        value.SetValue(1);
        Assert.Equal(2, done);
    }

    [Fact]
    public void SceneMusicStartsAFrameLaterAndStopsOnTransition()
    {
        var bgm = MasterAudio.AddPlaylistController("BGM", "BGM", "None", "Title", "Cafe");
        var transition = So<EventSubject>();
        var go = new GameObject("Music");
        Set(go.AddComponent<BGMPlayer>(), "_bgm", BGM.Cafe);
        Set(go.AddComponent<OnTransitonBGM>(), "_eventSubject", transition);
        Host.Frame();
        Assert.False(bgm.isPlaying);
        Host.Frame();
        Assert.Equal("Cafe", bgm.currentClip);
        transition.OnNext(false);
        Assert.Equal("Cafe", bgm.currentClip);
        transition.OnNext(true);
        Assert.Equal("None", bgm.currentClip);
    }

    [Theory]
    [InlineData("BF", "BF", 0f)]
    [InlineData("XF", "HF", 0f)]
    [InlineData("XT", "GT", 0f)]
    [InlineData("XF", "XF", 0.8f)]
    public void VoiceBusIsSilencedWhileTheSceneVoicePlays(string current, string voice, float whilePlaying)
    {
        MasterAudio.AddGroup(voice, "Voice", ("v", 1f));
        var bus = MasterAudio.AddBus("BGV");
        var volume = Set(So<VolumeSO>(), "_maxValue", 100);
        volume.SetValue(80);
        var bgv = Set(new GameObject().AddComponent<BGVControll>(), "VoiceVolume", volume);
        bgv.Subscribe(current);
        Assert.Equal(0.8f, bus.volume, 3);
        MasterAudio.PlaySound(voice);
        Host.Frame();
        Assert.Equal(whilePlaying, bus.volume, 3);
        Host.RunFor(1.1f);
        Assert.Equal(0.8f, bus.volume, 3);
        volume.SetValue(50);
        Assert.Equal(0.5f, bus.volume, 3);

        bgv.Dispose();
        volume.SetValue(20);
        MasterAudio.PlaySound(voice);
        Host.Frame();
        Assert.Equal(0.5f, bus.volume, 3);
    }
}
