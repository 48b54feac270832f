/*
 * Process-wide mutable settings: current language, Japanese by default, and an editor flag.
 */
using UnityEngine;

public static class GameStatic
{
    public static SystemLanguage CurrentLanguage = SystemLanguage.Japanese;
    public static bool IsEditor;
}
