/*
 * Runs the example host's extract, preview and merge paths on sample workbooks and checks the
 * sheet a preview shows, the messages for files and settings that cannot be used, and where the
 * log is written. Each test gets its own temporary folder, made in the constructor and deleted
 * with its contents in Dispose. Most tests first extract TwoSheets.xlsx into stream.txt in that
 * folder with locale 1036, then merge or replay that stream. The refusal tests call Main and
 * capture what it prints on the error output, while the logging test points TEMP at the folder for
 * the length of one merge.
 */
using System;
using System.IO;
using System.Text;
using Drarovex.Interop.Excel;
using ExampleHost;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;
using Xunit;

namespace ExcelFilter.Tests
{
    /// <summary>
    /// WriterImpl's logging settings, the Excel stand-in's record and the console are shared by the
    /// whole process, so these tests run on their own.
    /// </summary>
    [CollectionDefinition("Process-wide state", DisableParallelization = true)]
    public class ProcessWideState
    {
    }

    /// <summary>
    /// Preview, refusal of bad files and logging, through the example host on Data/TwoSheets.xlsx
    /// (worksheets "Sales" and "Notes") and Data/MacroSheet.xlsx (its second sheet, "Notes", a macro sheet).
    /// </summary>
    [Collection("Process-wide state")]
    public class PreviewAndRefusalTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix gives each test instance a folder of its own, so files left by one test
        /// never meet another's.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "xlsxpreviewtest" + Guid.NewGuid().ToString("N"));
        private static readonly string Defaults = WorksheetTests.Defaults;
        private static readonly string Source = WorksheetTests.Source("TwoSheets.xlsx");

        public PreviewAndRefusalTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes the extraction of Source to stream.txt and returns the file's path, not its text;
        /// each call overwrites the same file.
        /// </summary>
        private string Stream()
        {
            string stream = Path.Combine(folder, "stream.txt");
            Program.Extract(Source, stream, Defaults, 1036);
            return stream;
        }

        [Theory]
        [InlineData("TwoSheets.xlsx")]
        [InlineData("MacroSheet.xlsx")]
        [InlineData("Charts.xlsx")]
        public void PreviewShowsTheCursorSheetOfTheTemporaryTargetAndTidyUpDeletesIt(string name)
        {
            string source = WorksheetTests.Source(name);
            string stream = Path.Combine(folder, "stream.txt");
            Program.Extract(source, stream, Defaults, 1036);
            // Only the extracted text of the sheet name "Notes" changes, to a name with &, < and >
            // that is 43 characters long. The file is written back as UTF-8 without a byte order
            // mark.
            File.WriteAllText(stream, File.ReadAllText(stream, Encoding.UTF8).Replace("TEXT\tNotes\n", "TEXT\tR&D <notes> and more than 31 characters\n"), new UTF8Encoding(false));
            // Shown collects across calls, so it is cleared here for Assert.Single to see only
            // this preview.
            ApplicationClass.Shown.Clear();
            // The settings swap BreakConversion for MakeShorter, and the pattern below expects the
            // long name cut to its first 31 characters, "R&D <notes> and more than 31 ch".
            Program.Preview(source, stream, Defaults.Replace(">BreakConversion<", ">MakeShorter<"), 1033, false, false, 2);
            string shown = Assert.Single(ApplicationClass.Shown);
            Assert.Matches(@"^Excel: showing sheet R&D <notes> and more than 31 ch of .*xlsxpreview.~\w+\.drarovex\.preview\.xlsx$", shown);
            // The text after " of " is the path of the temporary target, which must be gone once
            // Preview returns.
            Assert.False(File.Exists(shown.Substring(shown.IndexOf(" of ") + 4)));
        }

        [Fact]
        public void PreviewInAFolderWithATildeDeletesTheOldPreviewsThere()
        {
            string previews = Path.Combine(folder, "a~1");
            Directory.CreateDirectory(previews);
            // An earlier preview file with the same suffix, left in the folder whose name holds a
            // tilde.
            File.WriteAllText(Path.Combine(previews, "~old.drarovex.preview.xlsx"), "");
            WriterImpl writer = new WriterImpl(Path.Combine(previews, "~new.drarovex.preview.xlsx"), Defaults, 1033, 0, "", null, true);
            StreamFile.Replay(Stream(), Source, writer, 1);
            writer.TidyUp();
            // Both the old preview and the writer's own target must be gone after TidyUp.
            Assert.Empty(Directory.GetFiles(previews));
        }

        [Theory]
        [InlineData("extract", "encrypted", "This file could not be opened because it is password protected.")]
        [InlineData("merge", "encrypted", "This file could not be opened because it is password protected.")]
        [InlineData("extract", "text", "Unable to open the file, since it is not in Microsoft Office Excel file format.")]
        [InlineData("merge", "text", "Unable to open the file, since it is not in Microsoft Office Excel file format.")]
        [InlineData("extract", "settings", "The settings could not be loaded.")]
        [InlineData("merge", "settings", "The settings could not be loaded.")]
        public void EncryptedAndTextFilesAndBrokenSettingsAreRefusedWithTheFiltersMessage(string command, string kind, string message)
        {
            // The stream comes from the good source, so in the merge cases only the input file or
            // the settings is wrong.
            string stream = Stream();
            string bad = Path.Combine(folder, "bad.xlsx");
            string settings = Path.Combine(folder, "bad.xml");
            // For the settings case the XML ends with an unclosed element and cannot be parsed;
            // the other cases use the defaults unchanged.
            File.WriteAllText(settings, kind == "settings" ? "<Logging>On</Logging><Broken>" : Defaults);
            if (kind == "settings")
            {
                // A good workbook, so that the broken settings are the only cause of the refusal.
                File.Copy(Source, bad);
            }
            else if (kind == "encrypted")
            {
                byte[] oleHeader = new byte[512];
                // The first 8 bytes are the signature that PasswordVerifier.ValidateFile maps to
                // PasswordProtected; the rest of the 512 bytes stay zero.
                new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 }.CopyTo(oleHeader, 0);
                File.WriteAllBytes(bad, oleHeader);
            }
            else
            {
                // Plain text begins with neither the OLE nor the zip signature, so ValidateFile
                // gives CorruptFile, whose message is the default one.
                File.WriteAllText(bad, "Name;Sales\n");
            }
            // Extract takes source, output and settings, while merge takes source, stream, target
            // and settings. Both are expected to end with exit code 1.
            string[] args = command == "extract" ? new[] { command, bad, Path.Combine(folder, "out.txt"), settings }
                                                 : new[] { command, bad, stream, Path.Combine(folder, "out.xlsx"), settings };
            Assert.Equal(message, RunHost(args, 1).Trim());
        }

        [Fact]
        public void MergeOntoAReadOnlySourceIsRefused()
        {
            string target = Path.Combine(folder, "target.xlsx");
            File.Copy(Source, target);
            File.SetAttributes(target, FileAttributes.ReadOnly);
            // Source and target are the same read-only file, so the merge cannot write its result.
            Assert.Equal("The file could not be accessed because it is read-only.", RunHost(new[] { "merge", target, Stream(), target }, 1).Trim());
            // Clears the flag so that Dispose's recursive delete can remove the copy.
            File.SetAttributes(target, FileAttributes.Normal);
        }

        /// <summary>
        /// Runs the host's Main and returns what it printed on the error output.
        /// </summary>
        private static string RunHost(string[] args, int exitCode)
        {
            // Console.Error is swapped for a StringWriter and restored in finally, even when the
            // exit-code assert fails; this shared state is why the class runs outside parallel
            // collections.
            TextWriter error = Console.Error;
            StringWriter printed = new StringWriter();
            Console.SetError(printed);
            try
            {
                Assert.Equal(exitCode, Program.Main(args));
            }
            finally
            {
                Console.SetError(error);
            }
            return printed.ToString();
        }

        [Theory]
        [InlineData("\\")]
        [InlineData("/")]
        [InlineData(null)]
        public void MergeWithLoggingOnWritesToLogPathOrToTemp(string separator)
        {
            // With a separator the log path is the folder, that separator and filter.log, so "\\"
            // and "/" must both reach the same file. With null, LogPath stays empty and the log is
            // expected as XLSX_LOG.txt in TEMP.
            string log = Path.Combine(folder, separator != null ? "filter.log" : "XLSX_LOG.txt");
            // The path is inserted right after the opening LogPath tag, so Defaults must contain
            // "<Logging>Off" and "<LogPath>" for these replacements to take effect.
            string settings = Defaults.Replace("<Logging>Off", "<Logging>On")
                .Replace("<LogPath>", "<LogPath>" + (separator != null ? folder + separator + "filter.log" : ""));
            string temp = Environment.GetEnvironmentVariable("TEMP");
            // TEMP points at the test folder only for this merge and is restored in finally, so
            // the fallback log lands where it can be read and deleted.
            Environment.SetEnvironmentVariable("TEMP", folder);
            try
            {
                Program.Merge(Source, Stream(), Path.Combine(folder, "target.xlsx"), settings, 1036);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEMP", temp);
            }
            string lines = File.ReadAllText(log);
            // Lines from both the writer and the copy visitor show that the whole merge was logged
            // to this file.
            Assert.Contains(": CWriterImpl:: StartOfInput : End.", lines);
            Assert.Contains(": CExcelCopyVisitor:: End of VisitWrapperCollection.", lines);
        }
    }
}
