/*
 * Tests the shared Log.Instance by reading what it writes to disk. LogText finds today's log in
 * the temp folder by product name and date. Because every test shares the one instance, each test
 * sets LogLevel before it writes. The tests cover level filtering, held keys that print only
 * before a message that passes the level, separator lines, and saving and loading of the settings.
 */
using System;
using System.IO;
using UtilityLib;
using Xunit;

namespace UtilityLib.Tests
{
    public class LogTests
    {
        internal static string LogText()
        {
            // The file name takes the current date, e.g. Product_yyyyMMdd.log, so each day gets a
            // new file.
            string file = Path.Combine(Path.GetTempPath(), string.Format("{0}_{1:yyyyMMdd}.log", Misc.ProductName, DateTime.Now));
            // Gives an empty string when nothing has been logged yet, so DoesNotContain still
            // passes.
            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        [Fact]
        public void WritesOnlyMessagesAtOrUnderTheLevel()
        {
            Log.Instance.LogLevel = LogLevel.Warning;
            string error = Guid.NewGuid().ToString(), info = Guid.NewGuid().ToString();
            Log.Instance.WriteError("error {0}", error);
            Log.Instance.WriteInfo("info {0}", info);
            Log.Instance.AddMsg(LogLevel.Debug, info);
            // At Warning (2), Error (1) is kept while Info (3) and Debug (4) are dropped. Each
            // line holds the level number, then the message, ending in "\n".
            Assert.Contains(" 1 error " + error + "\n", LogText());
            Assert.DoesNotContain(info, LogText());
        }

        [Fact]
        public void HeldKeyStandsBeforeTheNextLineOfEitherFamily()
        {
            Log.Instance.LogLevel = LogLevel.Info;
            string key = Guid.NewGuid().ToString(), skipped = Guid.NewGuid().ToString();
            // A key above the current level is never written, not even when a later message does
            // pass.
            Log.Instance.AddKey(LogLevel.Debug, skipped);
            Log.Instance.AddKey(LogLevel.Info, key + "-write");
            Log.Instance.WriteInfo("first");
            Log.Instance.AddKey(LogLevel.Info, key + "-add");
            Log.Instance.AddMsg(LogLevel.Info, "second {0}", 2);
            string text = LogText();
            // The held key has a line of its own, directly above the next message, which starts
            // with an hh:mm:ss.fff time.
            Assert.Matches(key + "-write\n\\d\\d:\\d\\d:\\d\\d\\.\\d{3} 3 first\n", text);
            Assert.Matches(key + "-add\n\\d\\d:\\d\\d:\\d\\d\\.\\d{3} 3 second 2\n", text);
            Assert.DoesNotContain(skipped, text);
        }

        [Fact]
        public void AddMsgPutsASeparatorLineBeforeTheMessage()
        {
            Log.Instance.LogLevel = LogLevel.Info;
            string plain = Guid.NewGuid().ToString(), marked = Guid.NewGuid().ToString();
            Log.Instance.AddMsg(LogLevel.Info, true, "{0}", plain);
            // Level None (0) is always at or under the set level. Its separator is 100 asterisks,
            // while the flagged AddMsg above gets 100 dashes.
            Log.Instance.AddMsg(LogLevel.None, marked);
            string text = LogText();
            Assert.Matches(new string('-', 100) + "\n\\S+ 3 " + plain + "\n", text);
            Assert.Matches("\\*{100}\n\\S+ 0 " + marked + "\n", text);
        }

        [Fact]
        public void SaveThenLoadKeepsTheSettings()
        {
            Log.Instance.LogLevel = LogLevel.Debug;
            Log.Instance.LocalSettings = true;
            Log.Instance.Save();
            Log.Instance.LogLevel = LogLevel.None;
            Log.Instance.LocalSettings = false;
            // Load must restore what Save stored, overwriting the None and false set just before.
            Log.Instance.Load();
            Assert.Equal(LogLevel.Debug, Log.Instance.LogLevel);
            Assert.True(Log.Instance.LocalSettings);
        }
    }
}
