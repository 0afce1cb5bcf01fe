/*
 * Tests Reg.CurrentUser against HKEY_CURRENT_USER. Values go under Software\Company\Product, and
 * an optional last argument names a subkey below it. GetValue gives the caller's default when the
 * value or subkey is missing. The Run helpers work on the Windows Run key instead. GUID-based
 * names keep test values from clashing with existing ones.
 */
using System;
using UtilityLib;
using Xunit;

namespace UtilityLib.Tests
{
    public class RegTests
    {
        [Fact]
        public void SetGetAndDeleteUnderTheProductKey()
        {
            string name = "Test" + Guid.NewGuid().ToString("N");
            Assert.True(Reg.CurrentUser.SetValue(name, 42));
            Assert.True(Reg.CurrentUser.SetValue(name, "under key", "Sub"));
            Assert.Equal(42, Reg.CurrentUser.GetValue(name, 0));
            Assert.Equal("under key", Reg.CurrentUser.GetValue(name, "", "Sub"));
            // Reads the key directly with Microsoft.Win32 to confirm where SetValue put the value.
            Assert.Equal(42, Microsoft.Win32.Registry.CurrentUser.OpenSubKey(string.Format(@"Software\{0}\{1}", Misc.CompanyName, Misc.ProductName)).GetValue(name));

            Assert.True(Reg.CurrentUser.DeleteValue(name));
            // After the delete, the default comes back, and a missing subkey also gives the
            // default rather than failing.
            Assert.Equal(-1, Reg.CurrentUser.GetValue(name, -1));
            Assert.Equal("missing", Reg.CurrentUser.GetValue(name, "missing", "NoSuchKey"));
        }

        [Fact]
        public void RunKeyHoldsTheValue()
        {
            string name = "Test" + Guid.NewGuid().ToString("N");
            Assert.True(Reg.CurrentUser.SetValueToRun(name, "app.exe"));
            Assert.Equal("app.exe", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue(name));
            Assert.Equal("app.exe", Reg.CurrentUser.GetValueFromRun(name, ""));
            Assert.True(Reg.CurrentUser.DeleteValueFromRun(name));
            // With the value gone, the null default is returned; the type argument is needed since
            // null gives no type to infer.
            Assert.Null(Reg.CurrentUser.GetValueFromRun<string>(name, null));
        }
    }
}
