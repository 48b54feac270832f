/*
 * Copies true values from each entry of Bools to the Bools_System entry at the same index. False
 * is not copied, so from this component a system flag only ever turns on.
 */
using MyTools.SaveManager;
using System.Linq;
using UniRx;
using UnityEngine;

public class ToSystemData : MonoBehaviour
{
    [SerializeField] CustomScriptable<bool>[] Bools;
    [SerializeField] CustomScriptable<bool>[] Bools_System;

    void Start()
    {
        foreach (var (item,index) in Bools.Select((item,index)=>(item,index)))
        {
            Subscribe(item,index);
        }
    }

    public void Subscribe(CustomScriptable<bool> scriptable,int index)
    {
        scriptable.RuntimeValue.Subscribe(x =>
        {
            if (x)
            {
                // Bools_System must have at least as many entries as Bools, because the index is
                // shared.
                Bools_System[index].SetValue(x);
            }
        }).AddTo(this);
    }
}
