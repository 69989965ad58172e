/*
 * Appends one time-stamped line to a log file when logging is asked for. LogMessageToFile picks
 * the target path and moves it to the TEMP folder, keeping only the file name, when no path is
 * given, when its folder does not exist, or when the folder's attributes equal ReadOnly exactly.
 * It then appends to the file or creates it, and closes the writer. The three private helpers each
 * split the path at its last backslash or slash.
 */
using System.IO;

namespace Office12.Excel.Common
{
    public class Logging
    {
        // A log path may separate its folders with backslashes or slashes.
        private static readonly char[] PathSeparators = { '\\', '/' };

        /// <summary>
        /// Logs a given message to the given file, or to the Temp folder
        /// </summary>
        /// <param name="message">Message that has to be logged</param>
        public static void LogMessageToFile(bool isLoggingRequired, string filePath, string message)
        {
            if (isLoggingRequired)
            {
                StreamWriter streamWriter;

                if (string.IsNullOrEmpty(filePath))
                {
                    // With no path, the default name is kept without its folder, so the log goes
                    // to the TEMP folder.
                    filePath = GetTempPath(@"C:\XLSX_LOG.txt");
                }

                // A bare file name has no folder, so it goes to TEMP.
                if (!CheckDirectoryExists(filePath))
                {
                    filePath = GetTempPath(filePath);
                }

                filePath = CheckAccessRightToPath(filePath);

                // Appending keeps earlier entries; when there is no file yet, CreateText makes a
                // new one.
                if (File.Exists(filePath))
                {
                    streamWriter = File.AppendText(filePath);
                }
                else
                {
                    streamWriter = File.CreateText(filePath);
                }

                // The writer is closed in finally, so a failing write does not leave the file
                // open.
                try
                {
                    string logMessage = string.Format("{0:G}: {1}.", System.DateTime.Now, message);
                    streamWriter.WriteLine(logMessage);

                }
                finally
                {
                    streamWriter.Close();
                }
            }
        }

        private static bool CheckDirectoryExists(string filePath)
        {
            // For "C:\logs\a.txt" this takes "C:\logs". With no separator, Max turns -1 into 0,
            // the folder is empty and Directory.Exists returns false.
            string directoryPath = filePath.Substring(0, System.Math.Max(0, filePath.LastIndexOfAny(PathSeparators)));
            return (Directory.Exists(directoryPath));
        }

        private static string CheckAccessRightToPath(string filePath)
        {
            string directoryPath = filePath.Substring(0, System.Math.Max(0, filePath.LastIndexOfAny(PathSeparators)));
            DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);
            if (dirInfo.Attributes == FileAttributes.ReadOnly)
            {
                filePath = GetTempPath(filePath);
            }
            return filePath;
        }

        private static string GetTempPath(string filePath)
        {
            string tempFilePath = System.Environment.GetEnvironmentVariable("TEMP");

            if (!tempFilePath.EndsWith(@"\"))
            {
                tempFilePath += @"\";

            }

            // For "C:\logs\a.txt" this appends "a.txt". With no separator, -1 + 1 is 0 and the
            // whole name is kept.
            tempFilePath += filePath.Substring(filePath.LastIndexOfAny(PathSeparators) + 1);
            return tempFilePath;
        }
    }
}
