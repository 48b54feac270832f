// Stand-in for Utage's AdvScenarioPlayer: runs a labelled scenario's commands in order, one batch
// per frame (called by the engine's frame ticker), stopping at waits (text page input, sound file
// loading, selection input, pause). Begin/end events as UnityEvents.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Utage
{
    public class AdvScenarioPlayer : MonoBehaviour
    {
        public UnityEvent<AdvScenarioPlayer> onBeginScenario = new UnityEvent<AdvScenarioPlayer>();
        public UnityEvent<AdvScenarioPlayer> onEndScenario = new UnityEvent<AdvScenarioPlayer>();
        // Receives SendMessage("OnDoCommand", AdvCommandSendMessage) for each SendMessage command.
        public GameObject SendMessageTarget;

        List<AdvImportCommand> commands;
        int index;
        Func<bool> wait; // true while still waiting
        float autoTime;
        readonly HashSet<string> readPages = new HashSet<string>();

        public AdvEngine Engine
        {
            get
            {
                var e = GetComponent<AdvEngine>();
                return e != null ? e : FindObjectOfType<AdvEngine>();
            }
        }

        public string CurrentLabel { get; private set; } = "";
        public bool IsPlaying { get; private set; }
        public bool IsEndScenario { get; private set; }
        public bool IsPausing { get; private set; }

        public void StartScenario(string label)
        {
            var engine = Engine;
            CurrentLabel = label;
            commands = engine.FindScenario(label);
            index = 0;
            wait = null;
            engine.Page.Clear();
            engine.SelectionManager.Clear();
            IsPlaying = true;
            IsEndScenario = false;
            IsPausing = false;
            onBeginScenario.Invoke(this);
        }

        public void Pause() { if (IsPlaying) IsPausing = true; }

        // Continues inside the current run with another label's commands (selection jumps).
        public void JumpInside(string label)
        {
            var list = Engine.FindScenario(label);
            if (list == null) { Debug.LogError("Utage: scenario label not found: " + label); return; }
            CurrentLabel = label;
            commands = list;
            index = 0;
        }

        public void Step()
        {
            if (!IsPlaying || IsPausing) return;
            if (wait != null)
            {
                if (wait()) return;
                wait = null;
            }
            while (IsPlaying && !IsPausing && wait == null)
            {
                if (index >= commands.Count) { End(); return; }
                Execute(commands[index++]);
            }
        }

        void End()
        {
            IsPlaying = false;
            IsEndScenario = true;
            Engine.Page.Clear();
            onEndScenario.Invoke(this);
        }

        void Execute(AdvImportCommand c)
        {
            var engine = Engine;
            switch (c.Type)
            {
                case AdvImportCommandType.Text:
                    ShowPage(engine, c);
                    break;
                case AdvImportCommandType.SendMessage:
                    if (SendMessageTarget == null) Debug.LogWarning("Utage: no SendMessageTarget for " + c.Name);
                    else SendMessageTarget.SendMessage("OnDoCommand", new AdvCommandSendMessage(c.Name, c.Args));
                    break;
                case AdvImportCommandType.Sound:
                    PlayWhenLoaded(engine, c.Group, c.Label, c.File);
                    break;
                case AdvImportCommandType.StopSound:
                    engine.StopSound(c.Group, c.Label);
                    break;
                case AdvImportCommandType.Selection:
                    engine.SelectionManager.Add(new AdvSelection(c.Text, c.Label));
                    bool last = index >= commands.Count || commands[index].Type != AdvImportCommandType.Selection;
                    if (last)
                    {
                        engine.SelectionManager.IsWaitInput = true;
                        wait = () =>
                        {
                            if (engine.SelectionManager.IsWaitInput) return true;
                            var chosen = engine.SelectionManager.Selected;
                            if (chosen != null && !string.IsNullOrEmpty(chosen.JumpLabel)) JumpInside(chosen.JumpLabel);
                            return false;
                        };
                    }
                    break;
                case AdvImportCommandType.Pause:
                    IsPausing = true;
                    break;
            }
        }

        void PlayWhenLoaded(AdvEngine engine, string group, string label, string file)
        {
            var asset = engine.LoadSound(group, label, file);
            if (asset.IsLoadEnd) { engine.PlaySound(group, label, asset); return; }
            wait = () =>
            {
                if (!asset.IsLoadEnd) return true;
                engine.PlaySound(group, label, asset);
                return false;
            };
        }

        void ShowPage(AdvEngine engine, AdvImportCommand c)
        {
            string voiceLabel = string.IsNullOrEmpty(c.Voice) ? "" : System.IO.Path.GetFileNameWithoutExtension(c.Voice);
            engine.Page.Show(c.Text, c.CharacterName, c.Voice);
            var log = new AdvBacklog();
            log.AddData(engine.Page.TextData.MakeLogText(), c.CharacterName, c.Voice);
            engine.BacklogManager.Add(log);
            if (!string.IsNullOrEmpty(c.Voice)) PlayWhenLoaded(engine, "Voice", voiceLabel, c.Voice);

            string key = CurrentLabel + "#" + (index - 1);
            bool read = !readPages.Add(key);
            autoTime = 0;
            var pageWait = (Func<bool>)(() =>
            {
                if (!engine.Page.IsWaitInput) return false;
                var config = engine.Config;
                if (config.IsSkip && (config.IsSkipUnread || read)) { engine.Page.IsWaitInput = false; return false; }
                if (config.IsAutoBrPage)
                {
                    autoTime += Time.deltaTime;
                    if (autoTime >= (1f - config.AutoBrPageSpeed) * AdvConfig.AutoWaitMax) { engine.Page.IsWaitInput = false; return false; }
                }
                return true;
            });
            // A voice still loading is waited on first, then the page.
            if (wait == null) wait = pageWait;
            else
            {
                var loadWait = wait;
                bool loaded = false;
                wait = () =>
                {
                    if (!loaded) { if (loadWait()) return true; loaded = true; }
                    return pageWait();
                };
            }
        }
    }
}
