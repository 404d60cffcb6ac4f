// Stand-in for the Unity engine: Debug, the engine log, printed to the console and written to the
// player's log file (Application.consoleLogPath), as a desktop player does.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Every line the log prints also goes here (the host and tests may listen).</summary>
        public static event Action<LogType, string> LogWritten;

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string line = type == LogType.Log ? text : type + ": " + text;
            if (type == LogType.Log) Console.Out.WriteLine(line);
            else Console.Error.WriteLine(line);
            WriteToFile(line);
            LogWritten?.Invoke(type, text);
        }

        static readonly object s_fileLock = new object();
        static System.IO.StreamWriter s_file;
        static bool s_fileFailed;

        static void WriteToFile(string line)
        {
            lock (s_fileLock)
            {
                if (s_fileFailed) return;
                try
                {
                    if (s_file == null)
                    {
                        // A new run starts a new log, as the player's does.
                        s_file = new System.IO.StreamWriter(Application.consoleLogPath, false) { AutoFlush = true };
                    }
                    s_file.WriteLine(line);
                }
                catch (Exception)
                {
                    s_fileFailed = true;
                }
            }
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        /// <summary>Logs the message when the condition does not hold, as an assertion would.</summary>
        public static void Log(bool condition, string message)
        {
            if (!condition) Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        /// <summary>Logs an error message followed by its detail (an error text from a device, say).</summary>
        public static void LogError(string message, string detail) { Write(LogType.Error, message + " " + detail); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }

        public static void Assert(bool condition)
        {
            if (!condition) Write(LogType.Assert, "Assertion failed");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) Write(LogType.Assert, message);
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class StackTraceUtility
    {
        /// <summary>The managed stack of the caller, as the log prints it.</summary>
        public static string ExtractStackTrace()
        {
            return Environment.StackTrace;
        }
    }
}
