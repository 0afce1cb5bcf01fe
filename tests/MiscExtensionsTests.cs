/*
 * Tests the extension methods. These are XML and binary round trips checked with the property-wise
 * IsSameAs, XmlDeserialize giving null and logging an Error for files it can't read, and
 * TimeSpan.ToStr formatting. They also cover the Skip and Each sequence helpers and the GetMonday
 * and IsBetween date helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UtilityLib;
using Xunit;

namespace UtilityLib.Tests
{
    /// <summary>
    /// Marked Serializable so the binary round trip can take the class as well as the XML one.
    /// </summary>
    [Serializable]
    public class Sample
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    public class MiscExtensionsTests
    {
        static string NewPath(string fileName)
        {
            // The GUID subfolder does not exist yet, so a round trip only works if XmlSerialize
            // creates the folder.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "\\" + fileName;
        }

        [Fact]
        public void XmlRoundTrips()
        {
            // The non-ASCII character checks that the text encoding survives the round trip.
            var sample = new Sample { Name = "Zo\u00eb", Count = 2 };
            string file = NewPath("sample.xml");
            sample.XmlSerialize(file);
            var back = (Sample)typeof(Sample).XmlDeserialize(file);
            Assert.True(back.IsSameAs(sample));
            back.Count = 3;
            // One changed property makes IsSameAs false, so it compares values and not only types.
            Assert.False(back.IsSameAs(sample));

            string plainName = Guid.NewGuid().ToString("N") + ".xml";
            // A bare file name resolves against the working directory, so the test deletes it
            // afterwards.
            sample.XmlSerialize(plainName);
            Assert.True(((Sample)typeof(Sample).XmlDeserialize(plainName)).IsSameAs(sample));
            File.Delete(plainName);
        }

        [Fact]
        public void IsSameAsComparesNullProperties()
        {
            Assert.True(new Sample().IsSameAs(new Sample()));
            // A null property against a set one counts as different. Two nulls count as the same.
            Assert.False(new Sample().IsSameAs(new Sample { Name = "a" }));
        }

        [Fact]
        public void XmlDeserializeGivesNullForMissingOrBrokenFiles()
        {
            // Error level lets the failure line through; a level-1 line naming the file is
            // expected from at least one of the two failed reads.
            Log.Instance.LogLevel = LogLevel.Error;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            Assert.Null(typeof(Sample).XmlDeserialize(file));
            // Truncated XML that can't be parsed, as opposed to the missing file above.
            File.WriteAllText(file, "<Sample><Name>");
            Assert.Null(typeof(Sample).XmlDeserialize(file));
            Assert.Contains(" 1 MiscExtensions.XmlDeserialize fileName='" + file + "'", LogTests.LogText());
        }

        [Fact]
        public void BinRoundTrip()
        {
            var sample = new Sample { Name = "b", Count = 5 };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");
            sample.BinSerialize(file);
            Assert.True(((Sample)typeof(Sample).BinDeserialize(file)).IsSameAs(sample));
        }

        [Fact]
        public void ToStrBranches()
        {
            Assert.Equal("1h2m3s", new TimeSpan(1, 2, 3).ToStr());
            // Below one second one significant digit is kept: 450, 45 and 5 ms give 0.4s, 0.04s
            // and 0.005s, with 0.45 not rounded up.
            Assert.Equal("0.4s", TimeSpan.FromMilliseconds(450).ToStr());
            Assert.Equal("0.04s", TimeSpan.FromMilliseconds(45).ToStr());
            Assert.Equal("0.005s", TimeSpan.FromMilliseconds(5).ToStr());
            Assert.Equal("-2s", TimeSpan.FromSeconds(-2).ToStr());
        }

        [Fact]
        public void SequenceHelpers()
        {
            // Skip(2, 3) drops 3 items starting at index 2: from 0..6 it removes 2, 3 and 4,
            // leaving 0, 1, 5 and 6.
            Assert.Equal(new[] { 0, 1, 5, 6 }, Enumerable.Range(0, 7).Skip(2, 3));
            var seen = new List<int>();
            new[] { 1, 2, 3 }.Each(seen.Add);
            Assert.Equal(new[] { 1, 2, 3 }, seen);
        }

        [Fact]
        public void DateHelpers()
        {
            var monday = new DateTime(2026, 12, 7);
            // A Sunday six days later maps back to this Monday, so weeks run Monday to Sunday.
            Assert.Equal(monday, new DateTime(2026, 12, 13).GetMonday());
            Assert.Equal(monday, monday.GetMonday());
            Assert.Equal(monday, new DateTime(2026, 12, 9).GetMonday());
            // IsBetween includes both ends: the start and the end day are inside, the day after
            // the end is not.
            Assert.True(monday.IsBetween(monday, monday.AddDays(1)));
            Assert.True(monday.AddDays(1).IsBetween(monday, monday.AddDays(1)));
            Assert.False(monday.AddDays(2).IsBetween(monday, monday.AddDays(1)));
        }
    }
}
