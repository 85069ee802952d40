// Stand-in for HandyFrame's DebugHelper and RecordManager: time-stamped lines in log files
// beside the program (Debug.log and Record.log).
using System;
using System.IO;

namespace HandyFrame
{
    public static class DebugHelper
    {
        public static void WriteLine(string text)
        {
            LogFile.Append("Debug.log", text);
        }

        public static void WriteLine(string format, params object[] args)
        {
            LogFile.Append("Debug.log", string.Format(format, args));
        }

        public static void WriteException(string text, string type)
        {
            LogFile.Append("Debug.log", "[" + type + "] " + text);
        }
    }

    public static class RecordManager
    {
        public static void LogInformation(string text)
        {
            LogFile.Append("Record.log", "[Information] " + text);
        }

        public static void LogWarning(string text)
        {
            LogFile.Append("Record.log", "[Warning] " + text);
        }
    }

    internal static class LogFile
    {
        private static readonly object sync = new object();

        internal static void Append(string name, string text)
        {
            lock (sync)
            {
                File.AppendAllText(Helpers.GetAbsolutePath(name), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + text + Environment.NewLine);
            }
        }
    }
}
