/*
 * Keeps _scriptableBool true from pointer down until pointer up on this UI area, tracking a
 * press-and-hold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ReactiveUI;
using UniRx;
using Cysharp.Threading.Tasks;

public class HoldOn : MonoBehaviour ,IPointerDownUPUIArea
{
    [SerializeField] ScriptableBool _scriptableBool;

    public void PointerDownArea()
    {
        _scriptableBool.SetValue(true);
    }

    public void PointerUPArea()
    {
        _scriptableBool.SetValue(false);
    }
}
