// Stand-in for Unity's UnityEngine.Screen, Application, SystemLanguage and AudioListener: plain
// state that the host sets and tests read (Quit is recorded, not performed).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size applies at once, while in Unity a resolution change takes effect only
            // after the current frame ends.
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }

        internal static void ResetState() => SetResolution(1920, 1080, true);
    }

    public static class Application
    {
        /// <summary>
        /// Unity's version and dataPath are read-only; here the host sets them.
        /// </summary>
        public static string version { get; set; }
        public static string dataPath { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static bool isPlaying => true;
        public static int QuitCount { get; private set; }
        public static void Quit() => QuitCount++;

        internal static void ResetState()
        {
            version = "1.0";
            dataPath = Path.Combine(AppContext.BaseDirectory, "Game_Data").Replace('\\', '/');
            systemLanguage = SystemLanguage.English;
            QuitCount = 0;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
        internal static void ResetState() { volume = 1f; pause = false; }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown,
    }
}
