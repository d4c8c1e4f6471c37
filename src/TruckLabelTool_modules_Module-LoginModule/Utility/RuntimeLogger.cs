/*
 * Appends lines to a log file for each day, named by date, in a Log folder beside the application,
 * creating the folder when needed. Each line holds the time, class.method and the message.
 * LogException puts the exception text after the message.
 */
using System;
using System.IO;

namespace LabelWorkStation.Utility
{
    public static class RuntimeLogger
    {
        public static void LogInfo(string message, string className, string methodName)
        {
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(dir);
            File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                DateTime.Now.ToString("HH:mm:ss") + " " + className + "." + methodName + " " + message + Environment.NewLine);
        }

        public static void LogException(Exception ex, string message, string className, string methodName)
        {
            LogInfo(message + Environment.NewLine + ex, className, methodName);
        }
    }
}
