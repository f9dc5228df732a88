// A plain stand-in for Unity's UnityEngine, so that src/Logger.cs builds and runs outside Unity.
// It holds only the members Logger.cs uses. Debug writes to the console: Log to standard output,
// LogWarning and LogError to standard error, each followed by the current stack trace unless
// Application.stackTraceLogType is None. The settings start as a development build on a device.
using System;
using System.IO;

namespace UnityEngine
{
    public enum StackTraceLogType
    {
        None,
        ScriptOnly
    }

    public static class Application
    {
        public static bool isEditor { get; set; } = false;

        public static StackTraceLogType stackTraceLogType { get; set; } = StackTraceLogType.ScriptOnly;
    }

    public static class Debug
    {
        /// <summary>
        /// Unity's isDebugBuild is read-only; this stub adds a setter so tests can switch builds.
        /// </summary>
        public static bool isDebugBuild { get; set; } = true;

        public static void Log(object message) => Write(Console.Out, message);

        public static void LogWarning(object message) => Write(Console.Error, message);

        public static void LogError(object message) => Write(Console.Error, message);

        static void Write(TextWriter writer, object message)
        {
            writer.WriteLine(message);
            if (Application.stackTraceLogType != StackTraceLogType.None)
            {
                writer.WriteLine(Environment.StackTrace);
            }
        }
    }
}
