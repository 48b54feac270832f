/*
 * Button command that instantiates a new copy of OptionPanel each time it runs.
 */
using UnityEngine;

public class CreatePrefab : IButtonCommand
{
    [SerializeField] GameObject OptionPanel;

    public void Execute()
    {
        CallPanel();
    }

    public void CallPanel()
    {
        var obj = UnityEngine.Object.Instantiate(OptionPanel);
    }
}
