/*
 * Button command that destroys the assigned _target GameObject when executed.
 */
using UnityEngine;

public class Destroy : IButtonCommand
{
    [SerializeField] GameObject _target;

    public void Execute()
    {
        UnityEngine.Object.Destroy(_target);
    }
}
