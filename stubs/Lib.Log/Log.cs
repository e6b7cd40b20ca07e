// Stand-in for the maker's Lib.Log logging library: writes lines to a log file.
using System;
using System.IO;

namespace Lib.Log
{
    public partial class LogWrapper
    {
        private static readonly object Sync = new object();
        private readonly string _name;

        public LogWrapper(string name, bool async = true)
        {
            _name = name;
        }

        public static string Folder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

        public void Debug(string message, Exception ex = null) => Write("DEBUG", message, ex);

        public void Info(string message, Exception ex = null) => Write("INFO", message, ex);

        public void Warn(string message, Exception ex = null) => Write("WARN", message, ex);

        public void Error(string message, Exception ex = null) => Write("ERROR", message, ex);

        public void Error(Exception ex) => Write("ERROR", ex?.Message, ex);

        private void Write(string level, string message, Exception ex)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{(ex == null ? "" : Environment.NewLine + ex)}{Environment.NewLine}";
            try
            {
                lock (Sync)
                {
                    Directory.CreateDirectory(Folder);
                    File.AppendAllText(Path.Combine(Folder, _name + ".log"), line);
                }
            }
            catch (IOException)
            {
            }
        }
    }

    public static partial class Log
    {
        private static readonly LogWrapper Default = new LogWrapper("Log");

        public static void Debug(string message, Exception ex = null) => Default.Debug(message, ex);

        public static void Info(string message, Exception ex = null) => Default.Info(message, ex);

        public static void Warn(string message, Exception ex = null) => Default.Warn(message, ex);

        public static void Error(string message, Exception ex = null) => Default.Error(message, ex);

        public static void Error(Exception ex) => Default.Error(ex);
    }
}
