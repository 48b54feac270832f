/*
 * Instantiates OptionPanel each time it runs and hands saveLoad and _confirm to its first
 * SavePanel, so the prefab must contain one.
 */
using MyTools.SaveManager;
using UnityEngine;

public class CreateSavePrefab : IButtonCommand
{
    [SerializeField] GameObject OptionPanel;
    [SerializeField] SaveLoad saveLoad;
    [SerializeField] bool _confirm;
    public void Execute()
    {
        CallPanel();
    }

    public void CallPanel()
    {
        var obj = UnityEngine.Object.Instantiate(OptionPanel);
        obj.GetComponentInChildren<SavePanel>().Initialize(saveLoad,_confirm);
    }
}
