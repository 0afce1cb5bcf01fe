/*
 * Tests the Misc static helpers and CommonAppData. AppDataPath must give
 * LocalApplicationData\Company\Product\file and create that folder. DeepClone must copy
 * serializable objects, pass null through and reject other types. CommonAppData must build and
 * create its app folder under a company folder in CommonApplicationData. The temp-file and
 * file-name string helpers are tested too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UtilityLib;
using Xunit;

namespace UtilityLib.Tests
{
    public class MiscTests
    {
        /// <summary>
        /// Lacks [Serializable], so DeepClone is expected to throw ArgumentException for it.
        /// </summary>
        class NotSerializable { }

        [Fact]
        public void AppDataPathIsUnderCompanyThenProductAndTheFolderIsMade()
        {
            string folder = string.Format("{0}\\{1}\\{2}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Misc.CompanyName, Misc.ProductName);
            Assert.Equal(folder + "\\a.xml", Misc.AppDataPath("a.xml"));
            Assert.True(Directory.Exists(folder));
        }

        [Fact]
        public void DeepCloneCopiesSerializableObjectsOnly()
        {
            var source = new List<string> { "a", "b" };
            List<string> clone = Misc.DeepClone(source);
            Assert.Equal(source, clone);
            Assert.NotSame(source, clone);
            // The explicit type argument is needed because a bare null gives no type to infer.
            Assert.Null(Misc.DeepClone<List<string>>(null));
            Assert.Throws<ArgumentException>(() => Misc.DeepClone(new NotSerializable()));
        }

        [Fact]
        public void CommonAppDataMakesTheAppFolderUnderAnExistingCompanyFolder()
        {
            string company = "TestCompany" + Guid.NewGuid().ToString("N");
            string companyFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), company);
            // The company folder is created first, and the finally block removes it recursively,
            // together with the App folder inside it.
            Directory.CreateDirectory(companyFolder);
            try
            {
                var data = new CommonAppData(company, "App");
                // ToString gives the full app folder path, company folder plus app name.
                Assert.Equal(Path.Combine(companyFolder, "App"), data.ToString());
                Assert.True(Directory.Exists(data.AppFolderPath));
            }
            finally
            {
                Directory.Delete(companyFolder, true);
            }
        }

        [Fact]
        public void SaveToTempFileAndGetFileNames()
        {
            // The returned temp path ends with the given extension and holds the text unchanged.
            string file = "content".SaveToTempFile(".txt");
            Assert.EndsWith(".txt", file);
            Assert.Equal("content", File.ReadAllText(file));
            File.Delete(file);

            string[] files = { Path.Combine("dir", "a.txt"), "b.log" };
            Assert.Equal(new[] { "a.txt", "b.log" }, files.GetFileNames());
            // Passing false drops the extensions, and the folder part is stripped either way.
            Assert.Equal(new[] { "a", "b" }, files.GetFileNames(false));
        }
    }
}
