/*
 * Part of Log that formats a timestamped entry and appends it to the current log file. Every
 * overload funnels into the four-argument AddMsg. That method drops messages above the configured
 * LogLevel, picks a new file name when the day changes, and puts any text buffered in _sb first.
 * It adds a line of asterisks for LogLevel.None, or a dash separator on request. Save opens,
 * appends to and closes the file on each call, and swallows any error.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace UtilityLib
{
    public partial class Log
    {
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
            // A message whose level compares greater than LogLevel is dropped.
            if (level > LogLevel) return;
            if (DateTime.Now.Date != _lastLogTime.Date) _fileName = GetFileName();
            StringBuilder sb = new StringBuilder();
            if (_sb.Length > 0)
            {
                // Buffered text is written first and the buffer is cleared, so it appears only
                // once.
                sb.Append(_sb).Append("\n"); _sb.Clear();
            }
            if (level == UtilityLib.LogLevel.None)
            {
                sb.AppendFormat("{0:HH:mm:ss.fff} {1}\n", DateTime.Now, new string('*', 100));
            }
            else if (addSeparator)
            {
                sb.AppendFormat("{0:HH:mm:ss.fff} {1}\n", DateTime.Now, new string('-', 100));
            }
            // Example line: "14:03:07.125 2 Started" for a message of level value 2.
            sb.AppendFormat("{0:HH:mm:ss.fff} {1} {2}\n", DateTime.Now, (int)level, msg);
            Save(sb.ToString());
            // Used on the next call to detect that the date has changed.
            _lastLogTime = DateTime.Now;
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
