// Stand-in for GenLib's logger (GenLib can't be had here): writes one file a day into LogFolder.
using System;
using System.IO;

namespace GenLib.Utils
{
    public static class Logger
    {
        private static readonly object _locker = new object();

        /// <summary>
        /// The folder of the log files; nothing is written while it is null.
        /// </summary>
        public static string LogFolder { get; set; }

        public static bool DebugEnabled { get; set; }

        public static void Debug(string source, string msg)
        {
            if (DebugEnabled)
                Write("DEBUG", source, msg);
        }

        public static void Debug(string source, string format, params object[] args)
        {
            if (DebugEnabled)
                Write("DEBUG", source, string.Format(format, args));
        }

        public static void Info(string source, string msg)
        {
            Write("INFO", source, msg);
        }

        public static void Warn(string source, string msg)
        {
            Write("WARN", source, msg);
        }

        public static void Error(string source, string msg)
        {
            Write("ERROR", source, msg);
        }

        private static void Write(string level, string source, string msg)
        {
            if (LogFolder == null)
                return;

            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2,-5} {3}: {4}{5}",
                DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, level, source, msg, Environment.NewLine);
            lock (_locker)
            {
                try
                {
                    File.AppendAllText(Path.Combine(LogFolder, string.Format("{0:yyyyMMdd}.log", DateTime.Today)), line);
                }
                catch (IOException)
                {
                }
            }
        }
    }

    public static class Log
    {
        public static void Add(string msg, string source)
        {
            Logger.Info(source, msg);
        }
    }

    /// <summary>
    /// Stand-in for GenLib's crash and usage reporting service, which can't be had here: events go to the log.
    /// </summary>
    public static class CrashReporter
    {
        public static void TrackEvent(string name)
        {
            Logger.Info("CrashReporter", string.Format("Event: {0}", name));
        }
    }
}
