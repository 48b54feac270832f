/*
 * Button command that calls Application.Quit, which has no effect inside the Editor.
 */
using UnityEngine;

public class QuitGame : IButtonCommand
{
    public void Execute()
    {
        Application.Quit();
    }
}
