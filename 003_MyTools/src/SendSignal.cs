/*
 * Invokes the NodeCanvas signal from _sender toward _owner's transform, passing false as its third
 * argument.
 */
using NodeCanvas.Framework;
using UnityEngine;

public class SendSignal : IButtonCommand
{
    [SerializeField] Transform _sender;
    [SerializeField] SignalDefinition _signal;
    [SerializeField] GraphOwner _owner;

    public void Execute()
    {
        _signal.Invoke(_sender, _owner.transform, false);
    }
}
