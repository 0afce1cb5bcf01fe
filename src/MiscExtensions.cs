/*
 * Extension helpers used across the library: XML and binary file persistence, WPF window handle
 * lookup, reflection-based equality, compact TimeSpan text, and small enumeration and date
 * utilities. Each persistence method catches its own exceptions and reports them through
 * Log.Instance.WriteError instead of throwing. The deserializers return null when the file is
 * missing or reading fails, so callers must check for null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Windows.Media;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.Serialization.Formatters.Binary;

namespace UtilityLib
{
    public static class MiscExtensions
    {
        #region XmlSerialize
        public static void XmlSerialize(this object obj, string fileName)
        {
            try
            {
                string dir = Path.GetDirectoryName(fileName);
                // A missing parent folder is created first, so saving to a new settings path
                // works. A bare file name has no directory part and skips this step.
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                XmlSerializer x = new XmlSerializer(obj.GetType());
                // The file is written as UTF-8 with indentation. Any existing content is replaced.
                using (XmlTextWriter w = new XmlTextWriter(fileName, Encoding.UTF8))
                {
                    w.Formatting = Formatting.Indented;
                    x.Serialize(w, obj);
                }
            }
            catch (Exception e)
            {
                Log.Instance.WriteError("MiscExtensions.XmlSerialize fileName='{0}'\n{1}", fileName, e);
            }
        }

        public static object XmlDeserialize(this Type type, string fileName)
        {
            if (!File.Exists(fileName))
                return null;

            try
            {
                XmlSerializer x = new XmlSerializer(type);

                using (XmlReader r = new XmlTextReader(fileName))
                    return x.Deserialize(r);
            }
            catch (Exception e)
            {
                Log.Instance.WriteError("MiscExtensions.XmlDeserialize fileName='{0}'\n{1}", fileName, e);
            }

            return null;
        }
        #endregion


        public static void BinSerialize(this object obj, string fileName)
        {
            try
            {
                // FileMode.Create truncates an existing file, so a failed serialize can leave it
                // empty or partly written.
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, obj);
                }
            }
            catch (Exception e)
            {
                Log.Instance.WriteError("MiscExtensions.BinSerialize fileName='{0}'\n{1}", fileName, e);
            }
        }

        public static object BinDeserialize(this Type type, string fileName)
        {
            if (!File.Exists(fileName))
                return null;

            try
            {
                // FileShare.ReadWrite lets the file be read while another handle has it open for
                // writing.
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    return formatter.Deserialize(stream);
                }
            }
            catch (Exception e)
            {
                Log.Instance.WriteError("MiscExtensions.BinDerialize fileName='{0}'\n{1}", fileName, e);
            }

            return null;
        }

        public static IntPtr GetWindowHandle(this Visual visual)
        {
            // FromVisual must return an HwndSource. If it returns null, reading Handle throws. If
            // it returns another source type, the cast throws.
            return ((HwndSource)PresentationSource.FromVisual(visual)).Handle;
        }

        /// <summary>
        /// Two objects match when they have the same runtime type and every public property gives
        /// the same ToString text. Two null property values count as equal.
        /// </summary>
        public static bool IsSameAs(this object obj1, object obj2)
        {
            if (obj1.GetType() != obj2.GetType())
                return false;

            foreach (var pi in obj1.GetType().GetProperties())
            {
                string s1 = pi.GetValue(obj1, null)?.ToString();
                string s2 = pi.GetValue(obj2, null)?.ToString();
                if (s1 != s2)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Builds compact text such as "1h30m0s". Example: 90 minutes gives TotalHours 1.5 → "1h",
        /// Minutes 30 → "30m", then TotalSeconds ≥ 1 → "0s". Below one second, a single leading
        /// digit is kept, so 0.25s gives "0.2s" and 0.03s gives "0.03s".
        /// </summary>
        public static string ToStr(this TimeSpan ts)
        {
            string s = null;
            if (ts.TotalSeconds < 0)
            {
                s += "-";
                ts = -ts;
            }
            // TotalHours is truncated, so days are folded into the hour count, for example 26h.
            if (ts.TotalHours >= 1)
                s += (int)ts.TotalHours + "h";
            if (ts.Minutes > 0)
                s += ts.Minutes + "m";

            if (ts.TotalSeconds >= 1)
                s += ts.Seconds + "s";
            else if (ts.TotalSeconds >= 0.1)
                s += string.Format("0.{0}s", ts.Milliseconds / 100);
            else if (ts.TotalSeconds >= 0.01)
                s += string.Format("0.0{0}s", ts.Milliseconds / 10);
            else
                s += string.Format("0.00{0}s", ts.Milliseconds);

            return s;
        }

        /// <summary>
        /// A void single-argument callback declared in this class, so Each uses it rather than
        /// System.Func&lt;T&gt;.
        /// </summary>
        public delegate void Func<T>(T value);

        public static void Each<T>(this IEnumerable<T> values, Func<T> func)
        {
            // A null sequence is treated as empty.
            if (values != null)
            {
                foreach (var value in values)
                {
                    func(value);
                }
            }
        }

        /// <summary>
        /// Yields the first start elements, leaves out the next count, and then yields the rest.
        /// For example, start 2 and count 3 over 0..9 gives 0,1,5,6,7,8,9. It stops early if the
        /// source runs out.
        /// </summary>
        public static IEnumerable<T> Skip<T>(this IEnumerable<T> source, int start, int count)
        {
            using (var e = source.GetEnumerator())
            {
                for (var i = 0; i < start; i++)
                {
                    if (!e.MoveNext())
                        yield break;
                    yield return e.Current;
                }

                for (var i = 0; i < count; i++)
                {
                    if (!e.MoveNext())
                        yield break;
                }

                while (e.MoveNext())
                    yield return e.Current;
            }
        }

        /// <summary>
        /// Weeks run Monday to Sunday. DayOfWeek numbers Sunday as 0, so Sunday is handled apart.
        /// Wednesday (3) gives AddDays(1-3), two days back. The time of day is kept.
        /// </summary>
        public static DateTime GetMonday(this DateTime dt)
        {
            if (dt.DayOfWeek == DayOfWeek.Monday)
                return dt;

            if (dt.DayOfWeek == DayOfWeek.Sunday)
                return dt.AddDays(-6);

            return dt.AddDays(1 - (int)dt.DayOfWeek);
        }

        public static bool IsBetween(this DateTime dt, DateTime dt1, DateTime dt2)
        {
            // Both ends are inclusive.
            return dt >= dt1 && dt <= dt2;
        }
    }
}
