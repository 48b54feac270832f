// Stand-in for Unity's UnityEngine.Debug: every log, warning, error, exception and Break is kept in
// readable lists (and echoed to the console when Echo is true).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<string> Warnings = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static int BreakCount { get; private set; }
        public static bool Echo { get; set; }

        static void Add(List<string> list, object message, string kind)
        {
            var text = message?.ToString() ?? "Null";
            list.Add(text);
            if (Echo) Console.WriteLine(kind + text);
        }

        /// <summary>
        /// Unity's Debug also has context-object overloads, format methods and asserts; none are
        /// given here.
        /// </summary>
        public static void Log(object message) => Add(Logs, message, "");
        public static void LogWarning(object message) => Add(Warnings, message, "Warning: ");
        public static void LogError(object message) => Add(Errors, message, "Error: ");

        public static void LogException(Exception exception)
        {
            Exceptions.Add(exception);
            if (Echo) Console.WriteLine("Exception: " + exception);
        }
        /// <summary>
        /// Break only counts calls here, where Unity's Debug.Break pauses the Editor.
        /// </summary>
        public static void Break() => BreakCount++;

        internal static void ResetState()
        {
            Logs.Clear(); Warnings.Clear(); Errors.Clear(); Exceptions.Clear(); BreakCount = 0;
        }
    }
}
