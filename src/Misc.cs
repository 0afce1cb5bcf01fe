/*
 * Static helpers built around the entry assembly's identity. The product name and company name
 * feed the per-user data folder here, and the folder paths in CommonAppData and Reg. AppPath
 * resolves this library's own folder and steps out of bin\Debug or bin\Release. AppDataFolder is
 * created once and then cached. The class also provides a deep copy through binary serialization
 * and a DateTime maximum.
 */
using System;
using System.Windows;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;

namespace UtilityLib
{
    public static class Misc
    {
        private static string s_appDataFolder;

        public static string ProductName
        {
            get
            {
                return Assembly.GetEntryAssembly().GetName().Name;
            }
        }

        public static string ProductVersion
        {
            get
            {
                return System.Text.RegularExpressions.Regex.Replace(Assembly.GetEntryAssembly().GetName().Version.ToString(), @"(\.0)+$", "");
            }
        }

        public static string CompanyName
        {
            get
            {
                object[] objs = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (objs.Length > 0)
                    return ((AssemblyCompanyAttribute)objs[0]).Company;
                // Empty when the entry assembly has no company attribute, which leaves an empty
                // company segment in the folder and registry paths built from this.
                return string.Empty;
            }
        }

        public static string AppPath()
        {
            return AppPath(null);
        }
        public static string AppPath(string fileName)
        {
            return AppPath(fileName, true);
        }
        public static string AppPath(string fileName, bool rootPath)
        {
            // Uses the executing assembly, the one holding this code, rather than the entry
            // assembly used by the properties above.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (rootPath)
            {
                // Strips the 9 or 11 characters of bin\Debug or bin\Release, keeping the separator
                // before them: C:\Proj\bin\Debug becomes C:\Proj\.
                if (path.EndsWith(@"bin\Debug")) path = path.Substring(0, path.Length - 9);
                else if (path.EndsWith(@"bin\Release")) path = path.Substring(0, path.Length - 11);
            }
            if (!string.IsNullOrWhiteSpace(fileName)) path = Path.Combine(path, fileName);
            return path;

        }

        public static string AppDataFolder
        {
            get
            {
                // The path is built and the folder created on first access only, then cached for
                // the process; there is no locking.
                if (s_appDataFolder == null)
                {
                    s_appDataFolder = string.Format("{0}\\{1}\\{2}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CompanyName, ProductName);
                    if (!Directory.Exists(s_appDataFolder)) Directory.CreateDirectory(s_appDataFolder);
                }

                return s_appDataFolder;
            }
        }

        public static string AppDataPath(string fileName)
        {
            return string.Format("{0}\\{1}", AppDataFolder, fileName);
        }

        public static string CommonAppDataPath(string fileName)
        {
            try
            {
                // Constructing CommonAppData creates folders and sets permissions; any failure
                // there makes this return null.
                CommonAppData appDataFolder = new CommonAppData();
                return Path.Combine(appDataFolder.AppFolderPath, fileName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static T DeepClone<T>(T source)
        {
            // A non-null source must have a serializable runtime type; a null source returns
            // default(T) without serializing.
            if (!Object.ReferenceEquals(source, null) && !source.GetType().IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                // Rewinds so that deserialization reads from the start of what was just written.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        public static DateTime Max(DateTime time1, DateTime time2)
        {
            // Returns time2 when the two are equal.
            if (time1 > time2) return time1;
            else return time2;
        }
    }
}
