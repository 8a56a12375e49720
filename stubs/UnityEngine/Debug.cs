// Stand-in for the Unity engine (UnityEngine): Debug, logging to standard output and Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message, null);
        /// <summary>
        /// The context argument is ignored in this stub, here and in the other overloads that take
        /// one, so only the message is logged. In Unity, the context ties the Console entry to that
        /// object, and selecting the entry highlights the object.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) =>
            Write(LogType.Exception, $"{exception.GetType().Name}: {exception.Message}", exception.StackTrace);
        public static void LogException(Exception exception, Object context) => LogException(exception);

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message?.ToString() ?? "Null";
            string prefix = type switch { LogType.Warning => "[Warning] ", LogType.Log => "", _ => "[Error] " };
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLogMessage(text, stackTrace ?? "", type);
        }
    }
}
