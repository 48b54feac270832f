/*
 * Button command that invokes the _onClick UnityEvent set in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class RegiseterUnityEvent : IButtonCommand
{
    [SerializeField] UnityEvent _onClick;
    public void Execute()
    {
        _onClick.Invoke();
    }
}
