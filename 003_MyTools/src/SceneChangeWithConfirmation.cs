/*
 * A button command that asks for confirmation through a localized dialog and loads a configured
 * scene only when the yes button is chosen.
 */
using Cysharp.Threading.Tasks;
using MyTools.AddressablesSceneChanger;
using MyTools.Confirmation;
using UnityEngine;
using static MyTools.CustomLocalizer.LocalizedDictionaly;

public class SceneChangeWithConfirmation : IButtonCommand
{
    [SerializeField] Keyword _question;
    [SerializeField] Keyword _yes;
    [SerializeField] Keyword _no = Keyword.Cancel;
    [SerializeField] SceneName _sceneName;

    public void Execute()
    {
        string _q = Get(_question);
        string _y = Get(_yes);
        string _n = Get(_no);

        // Blank or missing translations fall back to built-in English labels, so none of the three
        // texts is left empty.
        if (string.IsNullOrWhiteSpace(_q))
            _q = "OK?";
        if (string.IsNullOrWhiteSpace(_y))
            _y = "Yes";
        if (string.IsNullOrWhiteSpace(_n))
            _n = "No";

        var _win = Confirmation.Create("ConfirmationWindow", true);
        _win.Initialize(_q);
        // Forget starts the scene load without awaiting it, so the button callback returns at
        // once. The no button gets a null action.
        _win.AddButton(_y, () => { SceneChanger.LoadAsync(_sceneName).Forget();},true, "ConfirmationButton");
        _win.AddButton(_n, null, true, "ConfirmationButton");
    }
}
