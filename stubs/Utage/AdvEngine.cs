// Stand-in for Utage's AdvEngine (booting from export data, scenario jumps, managers), AdvConfig,
// AdvDataManager and AdvPage (the text page on screen, waiting for the host's input).
using System;
using System.Collections.Generic;
using UnityEngine;
using UtageExtensions;

namespace Utage
{
    public class AdvEngine : MonoBehaviour
    {
        [SerializeField] AdvConfig config = new AdvConfig();
        [SerializeField] SoundManager soundManager;

        readonly AdvDataManager dataManager = new AdvDataManager();
        readonly AdvParamManager param = new AdvParamManager();
        readonly AdvPage page = new AdvPage();
        readonly AdvSelectionManager selectionManager = new AdvSelectionManager();
        readonly AdvBacklogManager backlogManager = new AdvBacklogManager();
        readonly Dictionary<string, List<AdvImportCommand>> scenarios = new Dictionary<string, List<AdvImportCommand>>();
        bool booting;

        public AdvConfig Config => config;
        public AdvDataManager DataManager => dataManager;
        public AdvParamManager Param => param;
        public AdvPage Page => page;
        public AdvSelectionManager SelectionManager => selectionManager;
        public AdvBacklogManager BacklogManager => backlogManager;
        public bool IsStarted { get; private set; }
        public string RootResourceDir { get; private set; } = "";

        public AdvScenarioPlayer ScenarioPlayer
        {
            get
            {
                var p = GetComponentInChildren<AdvScenarioPlayer>();
                return p != null ? p : gameObject.GetComponentCreateIfMissing<AdvScenarioPlayer>();
            }
        }

        public SoundManager SoundManager
        {
            get
            {
                if (soundManager == null) soundManager = GetComponentInChildren<SoundManager>();
                if (soundManager == null) soundManager = FindObjectOfType<SoundManager>();
                return soundManager;
            }
        }

        // Loads the labelled scenarios and declared parameters now; IsStarted becomes true on the
        // next frame, from then on the scenario player runs once per frame.
        public void BootFromExportData(AdvImportScenarios data, string rootResourceDir)
        {
            RootResourceDir = rootResourceDir ?? "";
            scenarios.Clear();
            foreach (var s in data.Scenarios)
            {
                if (scenarios.ContainsKey(s.Label)) Debug.LogError("Utage: scenario label redefined: " + s.Label);
                scenarios[s.Label] = s.Commands;
            }
            param.Define(data.Parameters);
            if (booting || IsStarted) return;
            booting = true;
            Host.AddTicker(Tick);
        }

        bool Tick()
        {
            if (this == null) return false;
            if (!IsStarted) { IsStarted = true; return true; }
            // A failing command is logged and skipped, as an exception in Unity's Update would be.
            try { ScenarioPlayer.Step(); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        public List<AdvImportCommand> FindScenario(string label)
        {
            return label != null && scenarios.TryGetValue(label, out var list) ? list : null;
        }

        public void JumpScenario(string label)
        {
            if (!IsStarted) { Debug.LogError("Utage: JumpScenario before the engine started: " + label); return; }
            if (FindScenario(label) == null) { Debug.LogError("Utage: scenario label not found: " + label); return; }
            ScenarioPlayer.StartScenario(label);
        }

        // The host's input on a waiting text page (a click or key). Returns false if no page waits.
        public bool Next()
        {
            if (!page.IsWaitInput) return false;
            page.IsWaitInput = false;
            if (config.VoiceStopType == VoiceStopType.StopCurrent && !string.IsNullOrEmpty(page.Voice))
                SoundManager?.System?.StopGroupIgnoreLoop("Voice", 0);
            return true;
        }

        // Loads the file through AssetFileManager (its OnFindAsset hooks pick the asset class).
        public AssetFile LoadSound(string group, string label, string file)
        {
            string path = string.IsNullOrEmpty(RootResourceDir) ? file : RootResourceDir + "/" + file;
            return AssetFileManager.Load(path, new AdvSoundSettingData(group, label, file));
        }

        public void PlaySound(string group, string label, AssetFile file)
        {
            var system = SoundManager?.System;
            if (system == null) { Debug.LogError("Utage: no sound system for " + group + "/" + label); return; }
            system.Play(group, label, new SoundData(file), 0, 0);
        }

        public void StopSound(string group, string label)
        {
            var system = SoundManager?.System;
            if (system == null) { Debug.LogError("Utage: no sound system for " + group); return; }
            system.Stop(group, label, 0);
        }
    }

    public enum VoiceStopType { StopCurrent, KeepPlay }

    // Player settings. Used here: IsSkip (+IsSkipUnread) skips pages, IsAutoBrPage advances a page
    // after (1 - AutoBrPageSpeed) * AutoWaitMax seconds, VoiceStopType on input. The others are kept
    // for the host to read.
    [Serializable]
    public class AdvConfig
    {
        public const float AutoWaitMax = 3f;
        public float MessageSpeed = 0.5f;
        public float AutoBrPageSpeed = 0.5f;
        public float MessageWindowTransparency = 0f;
        public bool IsSkip;
        public bool IsSkipUnread;
        public bool IsAutoBrPage;
        public VoiceStopType VoiceStopType = VoiceStopType.StopCurrent;
    }

    public class AdvDataManager
    {
        public bool IsBackGroundDownload = true;
    }

    // The current text page. Text is the page's text as the parser made it (TextData), what the
    // message window shows; IsWaitInput while it waits for Next().
    public class AdvPage
    {
        public TextData TextData { get; private set; }
        public string Text => TextData == null ? "" : TextData.OriginalText;
        public string CharacterName { get; private set; } = "";
        public string Voice { get; private set; } = "";
        public bool IsWaitInput { get; set; }

        public void Show(string text, string characterName, string voice)
        {
            TextData = new TextData(text);
            CharacterName = characterName ?? "";
            Voice = voice ?? "";
            IsWaitInput = true;
        }

        public void Clear()
        {
            TextData = null;
            CharacterName = Voice = "";
            IsWaitInput = false;
        }
    }
}
