// The example plays Unity's part for the project's code: it boots the host (running the
// RuntimeInitializeOnLoadMethod entry), builds one small scene from the project's real components
// as a scene file would, runs frames, clicks the button, and prints what the project's code changed.
using System;
using System.Reflection;
using ReactiveUI;
using UnityEngine;
using UnityEngine.EventSystems;

static class Program
{
    static void Set(object target, string field, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) { f.SetValue(target, value); return; }
        }
    }

    static void Main()
    {
        Debug.Echo = true;
        Host.Boot();

        // A shared flag asset, and a button whose click command flips it.
        var flag = ScriptableObject.CreateInstance<ScriptableBool>();
        flag.name = "Flag";
        var button = new GameObject("Button");
        var ui = button.AddComponent<UIBehaviourComponent>();
        Set(button.AddComponent<ReactiveButton>(), "_UI", ui);
        var command = new ReversBool();
        Set(command, "_scriptableBool", flag);
        Set(button.AddComponent<RegisterReactiveUICommand>(), "command", command);
        Host.Frames(2);
        Console.WriteLine($"Flag before the click: {flag.GetValue()}");

        var click = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
        ExecuteEvents.Execute(button, click, ExecuteEvents.pointerClickHandler);
        Host.Frame();
        Console.WriteLine($"Flag after one click: {flag.GetValue()}");

        ui.SetInteractable(false);
        ExecuteEvents.Execute(button, click, ExecuteEvents.pointerClickHandler);
        Host.Frame();
        Console.WriteLine($"Flag after a click while not interactable: {flag.GetValue()}");
    }
}
