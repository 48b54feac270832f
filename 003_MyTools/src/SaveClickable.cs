/*
 * A save-slot panel that shows a slot's stored timestamp, level and progress, and saves to or
 * loads from that slot when clicked. Initialize must run first: it clears the labels, stores the
 * mode and slot index, and reads stored values only when existData is true. In Save mode a click
 * asks for confirmation only when the slot already has data; in Load mode it asks when confirm was
 * passed. Either way the action ends in a SaveManager call for the slot, followed by the onSave or
 * onLoad callback.
 */
using MyTools.Confirmation;
using MyTools.CustomLocalizer;
using MyTools.SaveManager;
using ReactiveUI;
using System;
using TMPro;
using UnityEngine;

public class SaveClickable : MonoBehaviour, ISavePanel, IPointerClickArea
{
    [SerializeField] TextMeshProUGUI _indextext;
    [SerializeField] TextMeshProUGUI _timeStamp;
    [SerializeField] TextMeshProUGUI _lv;
    [SerializeField] TextMeshProUGUI _progress;

    string _index;
    SaveLoad _saveLoad;
    bool _enableConfirm;
    bool _existData;

    string _key_lv;
    string _key_progress;

    public Action onSave { get ; set ; }
    public Action onLoad { get ; set ; }

    /// <summary>
    /// key_lv and key_progress are stored only when existData is true; otherwise the fields keep
    /// whatever they held before.
    /// </summary>
    public void Initialize(SaveLoad saveLoad,  string index ,bool confirm,bool existData,string key_lv,string key_progress)
    {
        _indextext.text = string.Empty;
        _lv.text = string.Empty;
        _progress.text = string.Empty;
        _timeStamp.text = string.Empty;

        _saveLoad =saveLoad;
        _index = index;
        if (existData)
        {
            _key_lv = key_lv;
            _key_progress =key_progress;
            DisplayData(_index);
        }
        else
        {
            // For an empty slot only the progress label shows a marker; the index, level and time
            // labels stay empty.
            _progress.text = "NoData";
        }
        _enableConfirm = confirm;
        _existData = existData;
    }

    /// <summary>
    /// Reads the slot's TimeStamp string and the two integers under the keys given to Initialize.
    /// E.g. slot "2" with level 5 and progress 40 shows Save2, Lv5 and 40%.
    /// </summary>
    void DisplayData(string index)
    {
        string timeStamp = SaveManager.GetDataString("TimeStamp", index);
        string lv = SaveManager.GetDataInt(_key_lv,index ).ToString();
        string progress = SaveManager.GetDataInt(_key_progress,index).ToString();

        _indextext.text = "Save" + index;
        _lv.text = "Lv" + lv;
        _progress.text = progress + "%";
        _timeStamp.text = "Time:"+timeStamp;
    }

    public void OnClickArea()
    {
        // Overwriting existing data goes through a dialog whose OK button runs ExeSave; an empty
        // slot saves at once.
        if (_saveLoad == SaveLoad.Save)
        {
            if (_existData)
            {
                string ask = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.AskSaveOverride);
                string ok = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.OKSave);
                string cancel = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.Cancel);

                // Empty or whitespace localized strings fall back to English defaults, so no
                // prompt or button label is left blank.
                if(string.IsNullOrWhiteSpace(ask)) ask = "Save OK?";
                if(string.IsNullOrWhiteSpace(ok)) ok = "Yes";
                if(string.IsNullOrWhiteSpace(cancel)) cancel = "No";

                var modals = Confirmation.Create("ConfirmationWindow",true);
                modals.Initialize(ask);
                modals.AddButton(ok , () => ExeSave(),true,"ConfirmationButton");
                modals.AddButton(cancel ,null,true,"ConfirmationButton");
            }
            else
            {
                ExeSave();
            }
        }
        else
        {
            // Load confirmation depends only on the confirm flag, not on whether the slot holds
            // data.
            if (_enableConfirm)
            {
                string ask = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.AskLoad);
                string ok = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.OKLoad);
                string cancel = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.Cancel);

                if(string.IsNullOrWhiteSpace(ask)) ask = "Load OK?";
                if(string.IsNullOrWhiteSpace(ok)) ok = "Yes";
                if(string.IsNullOrWhiteSpace(cancel)) cancel = "No";

                var modals = Confirmation.Create("ConfirmationWindow",true);
                modals.Initialize(ask);
                modals.AddButton(ok , () => ExeLoad(),true,"ConfirmationButton");
                modals.AddButton(cancel ,null,true,"ConfirmationButton");
            }
            else
            {
                ExeLoad();
            }
        }
    }

    /// <summary>
    /// The slot is loaded before onLoad fires, so listeners see the loaded state.
    /// </summary>
    void ExeLoad()
    {
        SaveManager.LoadData(_index);
        onLoad?.Invoke();
    }

    void ExeSave()
    {
        SaveManager.SaveData(_index);
        onSave?.Invoke();
    }

    /// <summary>
    /// Editor-time wiring: finds the label children under the ReactiveButton's UI object by the
    /// fixed paths Time, Labels/Index, Labels/Progress and Labels/LV, then overwrites the
    /// serialized references. A missing child leaves its field null.
    /// </summary>
    void OnValidate()
    {
        var self = this.GetComponent<ReactiveButton>()?.GetUIBehaviourComponent().transform;
        _timeStamp =self.Find("Time")?.GetComponent<TextMeshProUGUI>();
        _indextext =self.Find("Labels/Index")?.GetComponent<TextMeshProUGUI>();
        _progress =self.Find("Labels/Progress")?.GetComponent<TextMeshProUGUI>();
        _lv =self.Find("Labels/LV")?.GetComponent<TextMeshProUGUI>();
    }

}
