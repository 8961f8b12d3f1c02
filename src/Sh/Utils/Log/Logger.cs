/*
 * Forwards messages to Unity's Debug log at info, warning or error level. The Format variants
 * build the text with string.Format first, so a format string whose placeholders don't match the
 * arguments throws here.
 */
using UnityEngine;

namespace Sh.Utils.Log
{
    /// <summary>
    /// The game's log: each message goes to the engine's log at its level.
    /// </summary>
    public static class Logger
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Debug.Log(string.Format(format, args));
        }

        public static void Warning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void WarningFormat(string format, params object[] args)
        {
            Debug.LogWarning(string.Format(format, args));
        }

        public static void Error(object message)
        {
            Debug.LogError(message);
        }

        public static void ErrorFormat(string format, params object[] args)
        {
            Debug.LogError(string.Format(format, args));
        }
    }
}
