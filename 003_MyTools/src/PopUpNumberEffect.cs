/*
 * Spawns a pop-up under a root transform that shows a formatted number, both before and after a
 * value change. The max and min hooks do nothing.
 */
using UnityEngine;
public class PopUpNumberEffect : MonoBehaviour, IValueChangedEvent
{
    [SerializeField] ScriptablePopObject _popObject;
    [SerializeField] RectTransform _root;
    [SerializeField] bool _plus = true;
    [SerializeField] bool _minus = true;
    [SerializeField] bool _addPlusSuffix = true;
    [SerializeField] string _prefix;
    [SerializeField] string _suffic;

    public void BeforeChange(float value)
    {
        var obj = _popObject.Instance(_root);
        obj.SetText(Fix(value));
        obj.Execute();
    }
    public void AfterChanged(float value)
    {
        var obj = _popObject.Instance(_root);
        obj.SetText(Fix(value));
        

        obj.Execute();
    }

    public void OnMax(float value)
    {

    }

    public void OnMin(float value)
    {
    }
    /// <summary>
    /// Formats the sign according to the settings: with plus allowed and the plus sign on, 5
    /// becomes "+5". When the value's sign side is disabled, the result is empty and no prefix or
    /// suffix is added.
    /// </summary>
    string Fix(float value)
    {
        string rep = "";
        if(_plus && value >= 0)//0以上で+が許可されてるなら
        {
            string plus = _addPlusSuffix ? "+" : "";
            rep = $"{plus}{value}";
        }
        else if(_minus && value < 0)//0より小さくて-が許可されてるなら
        {
            rep = value.ToString();
        }

        // The pop-up is still created and run, but with empty text.
        if(rep == string.Empty)//空なら出さない
        return rep;

        return $"{_prefix}{rep}{_suffic}";
    }

}
