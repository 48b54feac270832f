/*
 * Button command that toggles the mute state of the _target volume setting.
 */
using MyTools.Option;
using UnityEngine;

public class Mute : IButtonCommand
{
    [SerializeField] VolumeSO _target;

    public void Execute()
    {
        _target.ToggleMute();
    }
}
