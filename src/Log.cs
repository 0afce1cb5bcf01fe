/*
 * Keeps a single process-wide logger that appends timestamped, level-filtered lines to a per-day
 * file in the user's temp folder. The static constructor creates the one instance, and its
 * constructor reads the verbosity and a local-settings flag from the current user's registry
 * through Reg. The Write* helpers format a line and pass it to Write, which opens, appends and
 * closes the file on each call. Text added with AddKey is buffered and goes out at the start of
 * the next formatted line.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace UtilityLib
{
    public partial class Log
    {
        public static Log Instance { get; private set; }

        public LogLevel LogLevel { get; set; }
        public bool LocalSettings { get; set; }

        string _fileName;
        /// <summary>
        /// Pending text shared by AddKey and WriteLine; it is cleared after each formatted line is
        /// written.
        /// </summary>
        StringBuilder _sb;
        /// <summary>
        /// Time of the last successful write. It is set only after the file append succeeds, and
        /// only its date is compared to decide when to switch files.
        /// </summary>
        DateTime _lastLogTime;

        static Log()
        {
            Instance = new Log();
        }

        private Log()
        {
            _sb = new StringBuilder();
            _lastLogTime = DateTime.Now;
            _fileName = GetFileName();
            Load();
        }

        public void Load()
        {
            // Without stored values, the logger starts at Warning verbosity with LocalSettings
            // off.
            LogLevel = (LogLevel)Reg.CurrentUser.GetValue<int>("LogLevel", (int)LogLevel.Warning, null, null);
            LocalSettings = Reg.CurrentUser.GetValue<bool>("LocalSettings", false, null, null);
        }

        public void Save()
        {
            Reg.CurrentUser.SetValue("LogLevel", (int)LogLevel, null, null);
            Reg.CurrentUser.SetValue("LocalSettings", LocalSettings, null, null);
        }

        public void WriteError(string format, params object[] args) { if (LogLevel >= LogLevel.Error) WriteLine(LogLevel.Error, format, args); }
        public void WriteWarning(string format, params object[] args) { if (LogLevel >= LogLevel.Warning) WriteLine(LogLevel.Warning, format, args); }
        public void WriteInfo(string format, params object[] args) { if (LogLevel >= LogLevel.Info) WriteLine(LogLevel.Info, format, args); }
        public void WriteDebug(string format, params object[] args) { if (LogLevel >= LogLevel.Debug) WriteLine(LogLevel.Debug, format, args); }

        void WriteLine(LogLevel level, string format, params object[] args)
        {
            // Buffered AddKey text is ended with a newline, so it sits on its own line above the
            // new entry.
            if (_sb.Length > 0)
                _sb.Append('\n');
            // Each entry holds time to milliseconds, the numeric level and the formatted message,
            // for example "14:03:07.125 <level> message".
            _sb.AppendFormat("{0:HH:mm:ss.fff} {1} {2}\n", DateTime.Now, (int)level, string.Format(format, args));
            Write(level, _sb.ToString());
            _sb.Clear();
        }

        public void Write(LogLevel level, string msg)
        {
            // A higher level value means more verbose output, so a message is dropped when its
            // level is above the configured one.
            if (level > LogLevel)
                return;
            try
            {
                // When a write falls on a later calendar day than the previous one, the file name
                // is rebuilt so that day's entries go to a new dated file.
                if (DateTime.Now.Date != _lastLogTime.Date)
                    _fileName = GetFileName();
                using (StreamWriter f = File.AppendText(_fileName))
                    f.Write(msg);
                _lastLogTime = DateTime.Now;
            }
            catch (Exception e)
            {
                // Failures go only to the debugger output, so logging never throws into the
                // caller.
                Debug.WriteLine(e.ToString());
            }
        }

        public void AddKey(LogLevel level, string key)
        {
            if (level > LogLevel)
                return;
            _sb.Append(key);
        }

        string GetFileName()
        {
            // The name is the product name plus today's date as yyyyMMdd with a .log extension,
            // under the temp path.
            return Path.Combine(Path.GetTempPath(), string.Format("{0}_{1:yyyyMMdd}.log", Misc.ProductName, DateTime.Now));
        }
    }
}
