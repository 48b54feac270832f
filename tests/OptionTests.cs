using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using DarkTonic.MasterAudio;
using MyTools.Option;
using ReactiveUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class OptionTests : HostTest
{
    static VolumeSO Volume(string name, int value)
    {
        var so = Set(Set(So<VolumeSO>(name), "_maxValue", 100), "isSavable", true);
        Call(so, "OnEnable");
        so.SetValue(value);
        return so;
    }

    [Fact]
    public void OptionPanelOpensPausedAndClosingSavesSystemDataAndResumesTime()
    {
        var se = Volume("SE", 100);
        var prefab = Host.CreatePrefab("Option");
        var group = prefab.AddComponent<CanvasGroup>();
        Set(Set(prefab.AddComponent<OptionManager>(), "_rootObj", prefab), "_rootCanvasGroup", group);
        var sliderObject = new GameObject("Slider");
        sliderObject.transform.SetParent(prefab.transform);
        var prefabSlider = sliderObject.AddComponent<Slider>();
        Set(Set(sliderObject.AddComponent<ShowScriptableOnIntaractiveSlider>(), "_volume", se), "_slider", prefabSlider);
        CommandButton(Set(new Mute(), "_target", se), "Mute").transform.SetParent(prefab.transform);
        var mark = new GameObject("SaveCheckMark").AddComponent<CanvasGroup>();
        Set(mark.gameObject.AddComponent<SaveCheckMark>(), "canvas", mark);

        Set(new CreatePrefab(), "OptionPanel", prefab).Execute();
        var option = Object.FindObjectOfType<OptionManager>();
        var canvas = option.GetComponent<CanvasGroup>();
        Assert.Equal((0f, 0f), (Time.timeScale, canvas.alpha));
        Assert.NotNull(Object.FindObjectOfType<EventSystem>().GetComponent<StandaloneInputModule>());
        Host.RunFor(0.25f);
        Assert.Equal((1f, true), (canvas.alpha, canvas.blocksRaycasts));

        var slider = option.GetComponentInChildren<Slider>();
        Assert.Equal((100f, 100f), (slider.maxValue, slider.value));
        slider.value = 30.4f;
        Assert.Equal(30, se.GetValue());
        se.SetValue(45);
        Assert.Equal(45, slider.value);
        Click(option.transform.Find("Mute").gameObject);

        option.SelfDestroy();
        Host.RunFor(0.1f);
        Assert.False(canvas.blocksRaycasts);
        Assert.True(option != null);
        Host.RunFor(0.2f);

        Assert.True(option == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(mark.alpha > 0);
        var file = JsonNode.Parse(File.ReadAllText(Path.Combine(Folder, "SAVEDATA", "SaveSystem.sav")));
        Assert.Equal((45, true), ((int)file["Volume_SE"]["value"], (bool)file["Volume_SE_mute"]["value"]));
        Assert.Empty(Debug.Exceptions);
    }

    [Fact]
    public void VolumeSetterRoutesEachVolumeAndMuteToItsMixerPart()
    {
        GroupBus bgmBus = MasterAudio.AddBus("BGM"), seBus = MasterAudio.AddBus("SE"), voiceBus = MasterAudio.AddBus("Voice");
        var playlist = MasterAudio.AddPlaylistController("Playlist", "Main", "Song");
        VolumeSO master = Volume("Master", 80), bgm = Volume("BGM", 60), se = Volume("SE", 40), voice = Volume("Voice", 20);
        var setter = new GameObject("Managers").AddComponent<ScriptableVolumeSetter>();
        Set(Set(Set(setter, "MasterVolume", master), "BGMVolume", bgm), "OtherVolumes", new[] { se, voice });
        Host.Frame();

        Assert.Equal(0.8f, AudioListener.volume, 4);
        Assert.Equal(0.6f, MasterAudio.PlaylistMasterVolume, 4);
        Assert.Equal(new[] { 0.6f, 0.4f, 0.2f }, new[] { bgmBus, seBus, voiceBus }.Select(b => (float)System.Math.Round(b.volume, 4)));
        Assert.Equal(1f, MasterAudio.MasterVolumeLevel);

        master.Mute(); bgm.Mute(); se.Mute();
        se.SetValue(55);
        Assert.Equal((true, true, true, true, false), (AudioListener.pause, playlist.isMuted, bgmBus.isMuted, seBus.isMuted, voiceBus.isMuted));
        Assert.Equal(0.55f, seBus.volume, 4);

        master.UnMute(); bgm.UnMute(); se.UnMute();
        Assert.Equal((false, false, false, false), (AudioListener.pause, playlist.isMuted, bgmBus.isMuted, seBus.isMuted));
    }

    [Fact]
    public void MuteButtonSwapsTheIconAndDefaultVolumeResetsValueAndMute()
    {
        var se = Set(Volume("SE", 30), "InitialValue", 70);
        Sprite sound = new Sprite(), muted = new Sprite();
        var button = CommandButton(Set(new Mute(), "_target", se), "MuteButton");
        var icon = button.AddComponent<Image>();
        icon.sprite = sound;
        Set(Set(Set(button.AddComponent<ToggleMute>(), "_target", icon), "VolumeSO", se), "_muteImage", muted);
        Host.Frame();

        Click(button);
        Assert.Equal((true, muted), (se.IsMute.Value, icon.sprite));
        Click(button);
        Assert.Equal((false, sound), (se.IsMute.Value, icon.sprite));
        Click(button);

        Set(button.AddComponent<DefaultVolume>(), "SOs", new ScriptableInt[] { se }).DefaultBack();
        Assert.Equal((70, false, sound), (se.GetValue(), se.IsMute.Value, icon.sprite));
    }

    [Theory]
    [InlineData("FullScreenMode", 1920, 1080, "HD", 1280, 720, false)]
    [InlineData("FullScreenMode", 1600, 720, "HD", 1280, 720, true)]
    [InlineData("FullScreenMode", 1280, 720, "FullHD", 1920, 1080, true)]
    [InlineData("WindowMode", 1280, 720, "HDPlus", 1600, 900, false)]
    public void ResolutionGoesWindowedOnlyWhenShrinkingBothSides(string mode, int width, int height, string size, int newWidth, int newHeight, bool full)
    {
        Screen.SetResolution(width, height, mode == "WindowMode");
        var options = new GameObject("Options");
        Call(options.AddComponent<WindowModeChanger>(), mode);
        Call(Set(options.AddComponent<ResolutionChanger>(), "_setting", So<OptionSetting>()), size);
        Assert.Equal((newWidth, newHeight, full), (Screen.width, Screen.height, Screen.fullScreen));
    }
}
