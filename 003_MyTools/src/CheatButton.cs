/*
 * A button command that opens a localized confirmation dialog and invokes its serialized
 * UnityEvent only when the yes button is chosen. The no button is added with no action.
 */
using MyTools.Confirmation;
using UnityEngine;
using UnityEngine.Events;
using MyTools.CustomLocalizer;

public class CheatButton : IButtonCommand
{
    [SerializeField] UnityEvent UnityEvent;
    public void Execute()
    {
        string _question = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.AskCheatOn);
        string _yes = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.OKCheat);
        string _no = LocalizedDictionaly.Get(LocalizedDictionaly.Keyword.Cancel);
 

        // Blank or missing translations are replaced by English defaults so each of the three
        // labels has text.
        if (string.IsNullOrWhiteSpace(_question))
            _question = "Unlock All Scenes?";
        if (string.IsNullOrWhiteSpace(_yes))
            _yes = "Yes";
        if (string.IsNullOrWhiteSpace(_no))
            _no = "No";

        var _win = Confirmation.Create("ConfirmationWindow", true);
        _win.Initialize(_question);
        _win.AddButton(_yes, () => { UnityEvent.Invoke();},true, "ConfirmationButton");
        _win.AddButton(_no, null, true, "ConfirmationButton");
    }
}
