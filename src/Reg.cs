/*
 * Wraps a registry root key to read and write values under a subkey that defaults to
 * Software\company\product, taken from Misc. LocalMachine and CurrentUser are shared instances
 * created lazily. The write methods catch any exception, store it in Exception and return false,
 * so callers check the bool before reading Exception. GetValue does not catch. The Run helpers
 * target the Windows startup Run key under the same root.
 */
using System;

namespace UtilityLib
{
    public class Reg
    {
        /// <summary>
        /// Both shared instances are created on first access without locking.
        /// </summary>
        private static Reg _localMachine;
        private static Reg _currentUser;
        private Microsoft.Win32.RegistryKey _rootKey;
        public static Reg LocalMachine
        {
            get
            {
                if (_localMachine == null) _localMachine = new Reg(Microsoft.Win32.Registry.LocalMachine);
                return _localMachine;
            }
        }
        public static Reg CurrentUser
        {
            get
            {
                if (_currentUser == null) _currentUser = new Reg(Microsoft.Win32.Registry.CurrentUser);
                return _currentUser;
            }
        }

        public Reg(Microsoft.Win32.RegistryKey rootKey)
        {
            _rootKey = rootKey;
        }

        public bool CreateKey(string name, string basePath = null)
        {
            try
            {
                // CreateKey always starts from the base path and never takes a keyName.
                string subKey = GetSubKey(null, basePath);
                Microsoft.Win32.RegistryKey key = _rootKey.OpenSubKey(subKey, true);
                // Opens the key writable, or creates the whole path if it is absent; the using
                // below closes it either way.
                if (key == null) key = _rootKey.CreateSubKey(subKey);
                using (key)
                    key.CreateSubKey(name)?.Close();
                return true;
            }
            catch (Exception ex)
            {
                Exception = ex;
                return false;
            }
        }

        public bool DeleteValue(string name, string basePath = null)
        {
            try
            {
                string subKey = GetSubKey(null, basePath);
                using (Microsoft.Win32.RegistryKey key = _rootKey.OpenSubKey(subKey, true))
                    if (key != null) key.DeleteValue(name, false);
                return true;
            }
            catch (Exception ex)
            {
                Exception = ex;
                return false;
            }
        }

        public bool SetValue(string name, object value, string keyName = null, string basePath = null)
        {
            try
            {
                string subKey = GetSubKey(keyName, basePath);
                Microsoft.Win32.RegistryKey key = _rootKey.OpenSubKey(subKey, true);
                if (key == null) key = _rootKey.CreateSubKey(subKey);
                // Null becomes an empty string before it is written.
                if (value == null) value = string.Empty;
                using (key)
                    key.SetValue(name, value);
                return true;
            }
            catch (Exception ex)
            {
                Exception = ex;
                return false;
            }
        }

        public T GetValue<T>(string name, T defaultValue, string keyName = null, string basePath = null)
        {
            // Opened read-only; a missing key or a missing value returns defaultValue.
            using (Microsoft.Win32.RegistryKey key = _rootKey.OpenSubKey(GetSubKey(keyName, basePath), false))
            {
                if (key != null)
                {
                    object result = key.GetValue(name);
                    if (result != null)
                        return (T)Convert.ChangeType(result, typeof(T));
                }
            }
            return defaultValue;
        }

        public bool SetValueToRun(string name, string value)
        {
            // The basePath replaces the company and product path entirely, so the value lands
            // directly in the Run key of this instance's root.
            return SetValue(name, value, null, @"Software\Microsoft\Windows\CurrentVersion\Run");
        }

        public T GetValueFromRun<T>(string name, T defaultValue)
        {
            return GetValue<T>(name, defaultValue, null, @"Software\Microsoft\Windows\CurrentVersion\Run");
        }

        public bool DeleteValueFromRun(string name)
        {
            return DeleteValue(name, @"Software\Microsoft\Windows\CurrentVersion\Run");
        }

        private string GetSubKey(string keyName = null, string basePath = null)
        {
            // With keyName "Window" this gives Software\company\product\Window; a blank keyName
            // leaves the base path unchanged.
            string subKey = basePath ?? string.Format(@"Software\{0}\{1}", Misc.CompanyName, Misc.ProductName);
            if (!string.IsNullOrWhiteSpace(keyName))
                subKey = subKey + "\\" + keyName;
            return subKey;
        }

        /// <summary>
        /// The last caught exception; a later success does not clear it.
        /// </summary>
        public Exception Exception { get; set; }
    }
}
