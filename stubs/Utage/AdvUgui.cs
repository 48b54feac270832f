// Stand-in for Utage's uGUI layer: AdvUguiManager (UI status, input to the engine), the backlog
// and selection item bases (AdvUguiBacklog, AdvUguiSelection) with their data (AdvBacklog,
// AdvSelection) and the engine's lists of them (AdvBacklogManager, AdvSelectionManager), and
// UguiNovelTextEventTrigger (click events on a text's hit areas, e.g. a voice).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Utage
{
    public class AdvUguiManager : MonoBehaviour
    {
        public enum UiStatus { Default, Backlog, HideMessageWindow }

        [SerializeField] protected AdvEngine engine;
        UiStatus status = UiStatus.Default;

        public AdvEngine Engine
        {
            get
            {
                if (engine == null) engine = FindObjectOfType<AdvEngine>();
                return engine;
            }
        }

        public UiStatus Status
        {
            get => status;
            set => ChangeStatus(value);
        }

        // The message window shows while a text page waits and the UI is in its default status.
        public bool IsShowingMessageWindow => status == UiStatus.Default && Engine != null && Engine.Page.IsWaitInput;

        protected virtual void ChangeStatus(UiStatus newStatus) { status = newStatus; }

        // Space or Return in the default status is the same input as a click.
        protected virtual void Update()
        {
            if (status == UiStatus.Default && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)))
                Engine?.Next();
        }

        // A press on the screen: advances the page in the default status, brings a hidden
        // message window back.
        public virtual void OnPointerDown(BaseEventData data)
        {
            if (status == UiStatus.HideMessageWindow) Status = UiStatus.Default;
            else if (status == UiStatus.Default) Engine?.Next();
        }
    }

    public class AdvBacklog
    {
        readonly List<(string text, string name, string voice)> entries = new List<(string, string, string)>();

        public void AddData(string logText, string characterName, string voiceFile)
        {
            entries.Add((logText ?? "", characterName ?? "", voiceFile ?? ""));
        }

        public string Text => string.Join("\n", entries.ConvertAll(e => e.text));
        public string MainCharacterNameText => entries.Count > 0 ? entries[0].name : "";
        public int CountVoice => entries.FindAll(e => e.voice != "").Count;
        public string MainVoiceFileName => entries.Find(e => e.voice != "").voice ?? "";
    }

    public class AdvBacklogManager
    {
        public List<AdvBacklog> Backlogs { get; } = new List<AdvBacklog>();
        public void Add(AdvBacklog log) { Backlogs.Add(log); }
    }

    public abstract class AdvUguiBacklog : MonoBehaviour
    {
        public bool isMultiTextInPage;
        public GameObject soundIcon;
        public Graphic text;
        protected AdvBacklog data;

        protected Button Button => GetComponent<Button>();

        public abstract void Init(AdvBacklog data);

        protected void OnClickHitArea(UguiNovelTextHitArea hitArea, Action<string> onClicked)
        {
            if (hitArea != null && !string.IsNullOrEmpty(hitArea.Arg)) onClicked(hitArea.Arg);
        }

        // Plays the voice file again through the engine's sound system.
        protected void OnClicked(string voiceFileName)
        {
            var engine = FindObjectOfType<AdvEngine>();
            if (engine == null || string.IsNullOrEmpty(voiceFileName)) return;
            string label = Path.GetFileNameWithoutExtension(voiceFileName);
            var asset = engine.LoadSound("Voice", label, voiceFileName);
            if (asset.IsLoadEnd) { engine.PlaySound("Voice", label, asset); return; }
            Host.AddTicker(() =>
            {
                if (!asset.IsLoadEnd) return true;
                engine.PlaySound("Voice", label, asset);
                return false;
            });
        }
    }

    public class AdvSelection
    {
        public string Text { get; }
        public string JumpLabel { get; }
        public AdvSelection(string text, string jumpLabel) { Text = text ?? ""; JumpLabel = jumpLabel; }
    }

    public class AdvSelectionManager
    {
        public List<AdvSelection> Selections { get; } = new List<AdvSelection>();
        public bool IsWaitInput { get; set; }
        public AdvSelection Selected { get; private set; }

        public void Add(AdvSelection selection) { Selections.Add(selection); }

        public void Clear()
        {
            Selections.Clear();
            IsWaitInput = false;
        }

        // The host's (or a selection button's) choice; the player then jumps to its label.
        public bool Select(AdvSelection selection)
        {
            if (!IsWaitInput || !Selections.Contains(selection)) return false;
            Selected = selection;
            Clear();
            return true;
        }
    }

    public abstract class AdvUguiSelection : MonoBehaviour
    {
        protected AdvSelection data;
        public AdvSelection Data => data;
        public abstract void Init(AdvSelection data, Action<AdvUguiSelection> ButtonClickedEvent);
        public abstract void OnInitSelected(Color color);
    }

    public class UguiNovelTextHitArea
    {
        public string Arg { get; }
        public UguiNovelTextHitArea(string arg) { Arg = arg; }
    }

    public class UguiNovelTextEventTrigger : MonoBehaviour
    {
        public UnityEvent<UguiNovelTextHitArea> OnClick = new UnityEvent<UguiNovelTextHitArea>();
    }
}
