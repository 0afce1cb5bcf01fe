using System;
using System.Linq;
using System.Text;
using System.IO;

namespace UtilityLib
{
    public class Log
    {
        private string _fileName;
        private DateTime _lastLogTime;
        private bool _addedKey;
        public static Log Instance { get; private set; }
        public LogLevel LogLevel { get; set; }
        static Log()
        {
            Instance = new Log();
        }

        private Log()
        {
            _lastLogTime = DateTime.Now;
            _fileName = GetFileName();
            Load();
        }

        public void Load()
        {
            LogLevel = (LogLevel)Reg.CurrentUser.GetValue<int>("LogLevel", (int)UtilityLib.LogLevel.Error);
        }


        public void Save()
        {
            Reg.CurrentUser.SetValue("LogLevel", (int)LogLevel);
        }
        private string GetFileName()
        {
            return Path.Combine(Path.GetTempPath(), string.Format("{0}_{1:yyyyMMdd}.log", Misc.ProductName, DateTime.Now));
        }


        public void AddMsg(LogLevel level, bool addSeparator, string format, params object[] args)
        {
            AddMsg(level, addSeparator, string.Format(format, args));
        }
        public void AddMsg(LogLevel level, string format, params object[] args)
        {
            AddMsg(level, string.Format(format, args));
        }
        public void AddMsg(LogLevel level, string msg)
        {
            AddMsg(level, false, msg);
        }

        public void AddMsg(LogLevel level, bool addSeparator, string msg)
        {
            if (level > LogLevel) return;
            if (DateTime.Now.Date != _lastLogTime.Date) _fileName = GetFileName();
            StringBuilder sb = new StringBuilder();
            if (_addedKey)
            {
                sb.Append("\n"); _addedKey = false;
            }
            if (level == UtilityLib.LogLevel.None)
            {
                sb.AppendFormat("{0:HH:mm:ss.fff} {1}\n", DateTime.Now, new string('*', 100));
            }
            else if (addSeparator)
            {
                sb.AppendFormat("{0:HH:mm:ss.fff} {1}\n", DateTime.Now, new string('-', 100));
            }
            sb.AppendFormat("{0:HH:mm:ss.fff} {1} {2}\n", DateTime.Now, (int)level, msg);
            Save(sb.ToString());
            _lastLogTime = DateTime.Now;
        }
        public void AddKey(LogLevel level, string key)
        {
            if (level > LogLevel) return;
            Save(key);
            _addedKey = true;
        }

        public void Save(string text)
        {
            try
            {
                StreamWriter logWriter = File.AppendText(_fileName);
                logWriter.Write(text);
                logWriter.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
