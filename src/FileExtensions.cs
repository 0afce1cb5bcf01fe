/*
 * String extension helpers that write text to a named file or a temporary file, reduce a list of
 * paths to their file names, and start a process on a file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows;

namespace UtilityLib
{
    public static class FileExtensions
    {
        public static void SaveToFile(this string msg, string fileName)
        {
            File.WriteAllText(fileName, msg);
        }

        public static string SaveToTempFile(this string content, string fileExt = null)
        {
            // GetTempFileName creates an empty .tmp file; when an extension is given, that file is
            // deleted and the text goes to the renamed path instead, e.g. tmp1A.tmp with ".txt"
            // becomes tmp1A.txt.
            string tempFile = Path.GetTempFileName();
            // The extension must include its dot, since it directly replaces ".tmp".
            if (fileExt != null)
            {
                File.Delete(tempFile);
                tempFile = tempFile.Replace(".tmp", fileExt);
            }
            File.WriteAllText(tempFile, content);
            return tempFile;
        }
        public static List<string> GetFileNames(this string[] files, bool includingExt = true)
        {
            List<string> names = new List<string>();
            foreach (string file in files)
            {
                if (includingExt)
                {
                    names.Add(Path.GetFileName(file));
                }
                else
                {
                    names.Add(Path.GetFileNameWithoutExtension(file));
                }
            }
            return names;
        }


        public static void OpenFile(this string fileName)
        {
            // A null or empty name does nothing; a missing file shows a message box instead of
            // throwing.
            if (!string.IsNullOrEmpty(fileName))
            {
                if (!File.Exists(fileName))
                {
                    MessageBox.Show(string.Format("Cannot find the file '{0}'", fileName));
                    return;
                }
                // Disposing the Process object releases only its handle; the started program keeps
                // running.
                using (Process myProcess = new Process())
                {
                    myProcess.StartInfo.FileName = fileName;
                    // A failure to start shows a system error dialog.
                    myProcess.StartInfo.ErrorDialog = true;
                    myProcess.Start();
                }
            }
        }
    }
}
