using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;

namespace UtilityLib
{
    public static class MiscExtensions
    {
        public delegate void Func<T>(T value);

        #region Serialization Extensions
        public static void XmlSerialize(this object obj, string fileName)
        {
            try
            {
                string path = fileName.Substring(0, fileName.LastIndexOf(@"\"));
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                XmlSerializer xs = new XmlSerializer(obj.GetType());
                using (XmlTextWriter xtw = new XmlTextWriter(fileName, Encoding.ASCII))
                {
                    xtw.Formatting = Formatting.Indented;
                    xs.Serialize(xtw, obj);
                }
            }
            catch (Exception ex)
            {
                Log.Instance.AddMsg(LogLevel.Error, "MiscExtensions.XmlSerialize fileName='{0}'\n{1}", fileName, ex);
            }
        }

        public static object XmlDeserialize(this Type type, string fileName)
        {
            if (!File.Exists(fileName))
                return null;

            try
            {
                XmlSerializer xs = new XmlSerializer(type);
                using (XmlReader xtr = new XmlTextReader(fileName) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null })
                {
                    return xs.Deserialize(xtr);
                }
            }
            catch (Exception ex)
            {
                Log.Instance.AddMsg(LogLevel.Error, "MiscExtensions.XmlDeserialize fileName='{0}'\n{1}", fileName, ex);
            }
            return null;
        }

        public static void BinSerialize(this object obj, string fileName)
        {
            try
            {
                using (FileStream writer = new FileStream(fileName, FileMode.Create))
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    serializer.Serialize(writer, obj);
                }
            }
            catch (Exception ex)
            {
                Log.Instance.AddMsg(LogLevel.Error, "MiscExtensions.BinSerialize fileName='{0}'\n{1}", fileName, ex);
            }
        }

        public static object BinDeserialize(this Type type, string fileName)
        {
            if (!File.Exists(fileName))
                return null;

            try
            {
                using (FileStream reader = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    BinaryFormatter serializer = new BinaryFormatter();
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Log.Instance.AddMsg(LogLevel.Error, "MiscExtensions.BinDerialize fileName='{0}'\n{1}", fileName, ex);
            }
            return null;
        }
        #endregion

        public static IntPtr GetWindowHandle(this Visual visual)
        {
            PresentationSource source = PresentationSource.FromVisual(visual);
            HwndSource hwnd = (HwndSource)source;
            return hwnd.Handle;
        }

        public static bool IsSameAs(this object obj1, object obj2)
        {
            if (obj1.GetType() != obj2.GetType()) return false;
            var properties = obj1.GetType().GetProperties();
            foreach (var p in properties)
            {
                string value1 = p.GetValue(obj1, null).ToString();
                string value2 = p.GetValue(obj2, null).ToString();
                if (value1 != value2) return false;
            }
            return true;
        }

        public static string ToStr(this TimeSpan ts)
        {
            string msg = null;

            if (ts.TotalSeconds < 0)
            {
                msg += "-";
                ts = -ts;
            }

            if (ts.Hours > 0) msg += ts.Hours + "h";
            if (ts.Minutes > 0) msg += ts.Minutes + "m";
            if (ts.TotalSeconds >= 1)
            {
                msg += ts.Seconds + "s";
            }
            else if (ts.TotalSeconds >= .1)
            {
                msg += string.Format("0.{0}s", ts.Milliseconds / 100);
            }
            else if (ts.TotalSeconds >= .01)
            {
                msg += string.Format("0.{0}s", ts.Milliseconds / 10);
            }
            else
            {
                msg += string.Format("0.{0}s", ts.Milliseconds);
            }
            return msg;
        }

        public static void Each<T>(this IEnumerable<T> values, Func<T> func)
        {
            if (values != null)
                foreach (T v in values) func(v);
        }

        #region Extra
        public static IEnumerable<T> Skip<T>(this IEnumerable<T> source, int start, int count)
        {
            using (IEnumerator<T> enumerator = source.GetEnumerator())
            {
                for (int i = 0; i < start; i++)
                {
                    if (!enumerator.MoveNext()) yield break;
                    yield return enumerator.Current;
                }
                for (int i = 0; i < count; i++)
                {
                    if (!enumerator.MoveNext()) yield break;
                }
                while (enumerator.MoveNext())
                {
                    yield return enumerator.Current;
                }
            }
        }
        #endregion
    }
}
