/*
 * Lists the scene keys and turns each into an Addressables address built from the
 * SceneChangerSettings asset.
 */
using MyTools.AddressablesSceneChanger;
using UnityEngine;

/// <summary>
/// シーン名
/// </summary>
public enum SceneName
{
    In_Build,
    Initialize,
    Audio,
    SaveCheck,
    Title,
    Intermission,
    ADV,
    Play,
    Pazzle,
    Select,
    Gallery,
    CityMap,
    Interval,
    ADVScene,
    MapScene,
    Init,
    System,
    UI,
    Loading,
    SystemScene,
    Managers,
    Dead
}

public static class SceneNameExtension
{
    public static SceneChangerSettings SceneChangerSettings;
    /// <summary>
    /// Loaded once from Resources under the name SceneChangerSettings, then cached in the public
    /// field.
    /// </summary>
    public static SceneChangerSettings GetSettings() => SceneChangerSettings ?? (SceneChangerSettings = UnityEngine.Resources.Load<SceneChangerSettings>(nameof(SceneChangerSettings)));
    /// <summary>
    /// Uses the enum name verbatim: Title with the default settings gives
    /// Assets/Scenes/Title.unity.
    /// </summary>
    public static string GetAddress(this SceneName self) => $"{GetSettings().Prefix}{self}{GetSettings().Extention}";
}
