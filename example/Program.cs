/*
 * Runs the library's features end to end from the command line. It builds a Settings object from
 * the optional name and seconds arguments and prints the product identity and its per-user data
 * path. It then stores the name in the per-user registry, writes two Info log lines and prints the
 * log file's path. Last, it saves the settings to XML, reads them back and prints the seconds as a
 * short duration.
 */
using System;
using System.IO;
using UtilityLib;

namespace Example
{
    /// <summary>
    /// Public type with public settable properties and a default constructor, which XmlSerializer
    /// needs to write and rebuild it.
    /// </summary>
    public class Settings
    {
        public string Name { get; set; }
        public double Seconds { get; set; }
    }

    class Program
    {
        // Usage: Example.exe [name] [seconds]
        static void Main(string[] args)
        {
            var settings = new Settings
            {
                Name = args.Length > 0 ? args[0] : "example",
                Seconds = args.Length > 1 ? double.Parse(args[1]) : 3725.5
            };

            Console.WriteLine("Product: {0} {1}, company: {2}", Misc.ProductName, Misc.ProductVersion, Misc.CompanyName);
            string file = Misc.AppDataPath("settings.xml");
            Console.WriteLine("AppDataPath: {0}", file);

            Reg.CurrentUser.SetValue("Name", settings.Name);
            Console.WriteLine("Registry Name: {0}", Reg.CurrentUser.GetValue("Name", ""));

            Log.Instance.LogLevel = LogLevel.Info;
            Log.Instance.WriteInfo("Example run for {0}", settings.Name);
            Log.Instance.AddMsg(LogLevel.Info, true, "AddMsg for {0}", settings.Name);
            Console.WriteLine("Log file: {0}", Path.Combine(Path.GetTempPath(), string.Format("{0}_{1:yyyyMMdd}.log", Misc.ProductName, DateTime.Now)));

            settings.XmlSerialize(file);
            // XmlDeserialize returns object, so the result must be cast back to Settings.
            var loaded = (Settings)typeof(Settings).XmlDeserialize(file);
            Console.WriteLine("XML round trip: {0}, {1}", loaded.Name, loaded.Seconds);

            Console.WriteLine("ToStr: {0}", TimeSpan.FromSeconds(settings.Seconds).ToStr());
        }
    }
}
