/*
 * Forwards click-area events to an IButtonCommand chosen in the Inspector, such as QuitGame or
 * SceneChange.
 */
using ReactiveUI;
using UnityEngine;
using UnityEngine.UI;

public class RegisterReactiveUICommand : MonoBehaviour, IPointerClickArea
{
    [SerializeReference, SubclassSelector] IButtonCommand command;
    public void OnClickArea()
    => command.Execute();
}
