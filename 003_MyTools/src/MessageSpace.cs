/*
 * Shows help messages received over the message broker and hides the panel when a message is
 * blank. Names wrapped in asterisks are replaced with the current values of the matching integer
 * assets.
 */
using UnityEngine;
using TMPro;
using UniRx;

public class MessageSpace : MonoBehaviour
{
    [SerializeField] CanvasGroup _canvas;
    [SerializeField] TextMeshProUGUI _text;
    [SerializeField] ScriptableInt[] intSOs;

    void Start()
    {
        _text.text= "";
        _canvas.OFF();

        MessageBroker.Default.Receive<HelpMessageClass>().Subscribe(x=>{
            OnMessageReceive(x.Value);

        })
        .AddTo(this);

    }
    void OnMessageReceive(string message)
    {
        if(string.IsNullOrWhiteSpace(message))
        {
             _text.text= "";
            _canvas.OFF();
            return;
        }

        // Substitution runs only when the message contains an asterisk.
        if(message.Contains("*"))
        {
            _text.text = Translation(message);
        }
        else
        {
            _text.text = message;
        }
        _canvas.ON();
    }
    /// <summary>
    /// Each asset whose name appears is substituted as *name*: with an asset "Gold" holding 50,
    /// "Have *Gold*" becomes "Have 50". Markers with no matching asset stay as written.
    /// </summary>
    string Translation(string original)
    {
        var result = original;
        foreach (var item in intSOs)
        {
            if(original.Contains(item.name))
            {
                result = result.Replace("*" + item.name + "*",item.GetValue().ToString());
            }
        }

        return result;
    }
}
public class HelpMessageClass
{
    public string Value;
}
