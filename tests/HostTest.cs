// Test helpers: every test starts from a fresh stand-in host (one scene, no objects) with
// Application.dataPath in a temporary folder, and with the project's static state cleared.
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using MyTools.AddressablesSceneChanger;
using MyTools.CustomLocalizer;
using MyTools.SaveManager;
using ReactiveUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected HostTest()
    {
        Host.Reset();
        Directory.CreateDirectory(Path.Combine(Folder, "Data"));
        Application.dataPath = Path.Combine(Folder, "Data");
        Set(typeof(SceneChanger), "_instacne", null);
        SceneNameExtension.SceneChangerSettings = null;
        GameStatic.IsEditor = false;
        ScriptableSaveList.HashSet.Clear();
        ScriptablePersistanceList.HashSet.Clear();
        Get<IDictionary>(typeof(LocalizedDictionaly), "LocalizeDictionary").Clear();
    }

    public void Dispose()
    {
        if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
    }

    /// <summary>Sets a (private) field as a scene file or the inspector would; a Type sets a static field.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        var type = target as Type ?? target.GetType();
        for (var t = type; t != null; t = t.BaseType)
        {
            var f = t.GetField(field, All);
            if (f != null) { f.SetValue(f.IsStatic ? null : target, value); return target; }
        }
        throw new MissingFieldException(type.Name, field);
    }

    public static TValue Get<TValue>(object target, string field)
    {
        var type = target as Type ?? target.GetType();
        for (var t = type; t != null; t = t.BaseType)
        {
            var f = t.GetField(field, All);
            if (f != null) return (TValue)f.GetValue(f.IsStatic ? null : target);
        }
        throw new MissingFieldException(type.Name, field);
    }

    /// <summary>Calls a (private) method as Unity or another part would.</summary>
    public static object Call(object target, string method, params object[] args)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var m = t.GetMethod(method, All | BindingFlags.DeclaredOnly);
            if (m != null) return m.Invoke(target, args);
        }
        throw new MissingMethodException(target.GetType().Name, method);
    }

    /// <summary>A left click, delivered as the event system delivers it.</summary>
    public static void Click(GameObject go) => ExecuteEvents.Execute(go,
        new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left }, ExecuteEvents.pointerClickHandler);

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>A ReactiveButton on its own object, wired to its area as a scene wires it.</summary>
    public static GameObject Clickable(string name = "Button")
    {
        var go = new GameObject(name);
        Set(go.AddComponent<ReactiveButton>(), "_UI", go.AddComponent<UIBehaviourComponent>());
        return go;
    }

    /// <summary>A button whose click runs the command.</summary>
    public static GameObject CommandButton(IButtonCommand command, string name = "Button")
    {
        var go = Clickable(name);
        Set(go.AddComponent<RegisterReactiveUICommand>(), "command", command);
        return go;
    }

    /// <summary>LocalizedDictionaly set up as the System scene does: one item a keyword, read from
    /// the string table entry registered here for the locale.</summary>
    protected static LocalizedDictionaly SystemDictionary(string table, string locale, params (LocalizedDictionaly.Keyword key, string text)[] entries)
    {
        var itemType = typeof(LocalizedDictionaly).Assembly.GetType("MyTools.CustomLocalizer.LocalizedItem");
        var items = Array.CreateInstance(itemType, entries.Length);
        for (int i = 0; i < entries.Length; i++)
        {
            LocalizationSettings.AddEntry(table, entries[i].key.ToString(), locale, entries[i].text);
            var item = Set(Activator.CreateInstance(itemType, true), "_keyword", entries[i].key);
            items.SetValue(Set(item, "_localizedString", new LocalizedString(table, entries[i].key.ToString())), i);
        }
        var system = new GameObject("System");
        system.SetActive(false);
        var dictionary = Set(system.AddComponent<LocalizedDictionaly>(), "_localizedItemList", items);
        system.SetActive(true);
        return dictionary;
    }

    protected static T So<T>(string name = null) where T : ScriptableObject
    {
        var so = ScriptableObject.CreateInstance<T>();
        if (name != null) so.name = name;
        return so;
    }
}
