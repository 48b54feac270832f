/*
 * Logs a marker, then pauses the Unity Editor through Debug.Break when executed.
 */
using UnityEngine;

public class PauseEditor : IButtonCommand
{
    public void Execute()
    {
        Debug.Log("--PAUSE--");
        Debug.Break();
    }
}
