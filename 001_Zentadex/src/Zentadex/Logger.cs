using System;
using System.IO;
using System.Reflection;

namespace Zentadex
{
    /// <summary>
    /// Appends time-stamped lines to one log file per program in the user's local application data
    /// folder (Zentadex\&lt;program&gt;.log).
    /// </summary>
    internal static class Logger
    {
        private static readonly object gate = new object();
        internal static readonly string LogFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zentadex",
            (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name + ".log");

        internal static void WriteLine(string line)
        {
            lock (gate)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + line + Environment.NewLine);
            }
        }
    }
}
