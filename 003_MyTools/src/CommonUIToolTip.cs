/*
 * Tooltip showing the Name cell of the CSV row keyed by _animState; OnEnterArea calls SetText
 * first, so Instance receives that text.
 */
using UnityEngine;

public class CommonUIToolTip : ShowToolTips
{
    [SerializeField] private ScriptableCSV _scriptableCsv1;
    private string playDisctiption;
    [SerializeField] private UIElementName _animState;
    public override void SetText()
    {
        playDisctiption = _scriptableCsv1.GetEntity().GetCellData(_animState.ToString(), "Name");

    }

    public override void Instance()
    {
        base.Instance();
        _chache = _manager.InstanceObject(_prefab, _reference, root, playDisctiption);
    }
}
