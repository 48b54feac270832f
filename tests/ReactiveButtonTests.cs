using ReactiveUI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ReactiveButtonTests : HostTest
{
    static void Click(GameObject go) => ExecuteEvents.Execute(go,
        new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left }, ExecuteEvents.pointerClickHandler);

    [Fact]
    public void ClickRunsTheCommandOnlyWhileInteractable()
    {
        var flag = So<ScriptableBool>("Flag");
        var button = new GameObject("Button");
        var ui = button.AddComponent<UIBehaviourComponent>();
        Set(button.AddComponent<ReactiveButton>(), "_UI", ui);
        Set(button.AddComponent<RegisterReactiveUICommand>(), "command", Set(new ReversBool(), "_scriptableBool", flag));
        Host.Frame();

        Click(button);
        Assert.True(flag.GetValue());

        ui.SetInteractable(false);
        Click(button);
        Assert.True(flag.GetValue());
    }
}
