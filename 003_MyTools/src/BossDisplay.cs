/*
 * Shows a boss's localized name with its clear progress, refreshing at start and again whenever
 * the debug subject emits true.
 */
using MyTools.CustomLocalizer;
using TMPro;
using UniRx;
using UnityEngine;

public class BossDisplay : MonoBehaviour
{
    [SerializeField] ScriptableBool _firstClear;
    [SerializeField] ScriptableBool _secondClear;
    [SerializeField] string _bossId;
    [SerializeField] TextMeshProUGUI text;
    [SerializeField] EventSubject OnDebug;
    
    void Start()
    {
        Set();
        OnDebug.Subject.Subscribe(x=>{if(x)Set();}).AddTo(this);
    }
    /// <summary>
    /// The second clear takes priority: with both flags set the text reads "&lt;name&gt; 2/2", with
    /// only the first "&lt;name&gt; 1/2", and with neither, the localized name for ID "99" with no
    /// count.
    /// </summary>
    void Set()
    {
        if(_secondClear.GetValue())
        {
            var type = LocalizedDictionaly.EnemyIDtoLocalizedString(_bossId);
            text.text =type + " 2/2";
            
        }
        else if(_firstClear.GetValue())
        {
            var type = LocalizedDictionaly.EnemyIDtoLocalizedString(_bossId);
            text.text = type + " 1/2";;
            
        }
        else
        {
            var type = LocalizedDictionaly.EnemyIDtoLocalizedString("99");
            text.text = type;
        }
    }
}
