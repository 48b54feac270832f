/*
 * Keeps a UI element's interactable state in step with a ScriptableBool's value. It subscribes at
 * Start and drops the subscription when this object is destroyed.
 */
using UniRx;
using UnityEngine;
using ReactiveUI;

using ReactiveUIIntergration;

public class BoolSOToUI:MonoBehaviour
{
    [SerializeField] UIBehaviourComponent _ui;

    [SerializeField] ScriptableBool _so;

    private void Start()
    { 
       var _st = _so;
        if (_st is null)
            return;

        _st.RuntimeValue.Subscribe(x=> _ui?.SetInteractable(x)).AddTo(this);
    }
}
