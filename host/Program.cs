// The example host: does the host program's part and no more. It runs the filter's reader and
// stores the stream of tags and texts in a file a translator can edit, and replays a stored stream
// into the filter's writer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Drarovex.Interop.FilterFrameworkComApi;
using Office12.Excel.PlugInFilter.FileParser;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace ExampleHost
{
    public class Program
    {
        private const string Usage = "usage: ExampleHost extract SOURCE.xlsx STREAM [SETTINGS] [LCID]\n" +
                                     "       ExampleHost merge SOURCE.xlsx STREAM TARGET.xlsx [SETTINGS] [LCID]\n" +
                                     "       ExampleHost preview SOURCE.xlsx STREAM [SETTINGS] [LCID] [--dual] [--source]";

        /// <summary>
        /// The folder of the preview targets; WriterImpl deletes the old previews in it.
        /// </summary>
        public static readonly string PreviewFolder = Path.Combine(Path.GetTempPath(), "xlsxpreview");

        public static int Main(string[] args)
        {
            // As on Windows, TEMP names the folder where the filter logs when no log path is given.
            if (Environment.GetEnvironmentVariable("TEMP") == null)
            {
                Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
            }
            try
            {
                if (args.Length >= 3 && args[0] == "extract")
                {
                    Extract(args[1], args[2], Settings(args, 3), Lcid(args, 4));
                    return 0;
                }
                if (args.Length >= 4 && args[0] == "merge")
                {
                    Merge(args[1], args[2], args[3], Settings(args, 4), Lcid(args, 5));
                    return 0;
                }
                List<string> rest = new List<string>(args);
                bool dual = rest.Remove("--dual");
                bool sourcePreview = rest.Remove("--source");
                if (rest.Count >= 3 && rest[0] == "preview")
                {
                    string[] positional = rest.ToArray();
                    Preview(positional[1], positional[2], Settings(positional, 3), Lcid(positional, 4), dual, sourcePreview, 1);
                    return 0;
                }
                Console.Error.WriteLine(Usage);
                return 2;
            }
            catch (Exception exception)
            {
                // The filter's ExcelException keeps its message out of Message; its ToString is the message alone.
                Console.Error.WriteLine(exception.GetType().Name == "ExcelException" ? exception.ToString() : exception.Message);
                return 1;
            }
        }

        public static void Extract(string source, string stream, string settings, int lcid)
        {
            using (StreamFile output = new StreamFile(stream))
            {
                new CParser().Parse(Path.GetFullPath(source), settings, lcid, output);
            }
        }

        public static void Merge(string source, string stream, string target, string settings, int lcid)
        {
            WriterImpl writer = new WriterImpl(Path.GetFullPath(target), settings, lcid, 0, "", null, false);
            StreamFile.Replay(stream, Path.GetFullPath(source), writer);
        }

        /// <summary>
        /// Replays STREAM into WriterImpl with preview on, as the host does: the temporary target is
        /// "~...drarovex.preview.xlsx" in PreviewFolder, the "Cursor Position" custom info goes before
        /// the tags of sheet cursorSheet (1 = the first), and TidyUp deletes the target at the end.
        /// A source preview is written in the stream's own language, which is how WriterImpl tells it
        /// from a target preview.
        /// </summary>
        public static void Preview(string source, string stream, string settings, int lcid, bool dual, bool sourcePreview, int cursorSheet)
        {
            Directory.CreateDirectory(PreviewFolder);
            string target = Path.Combine(PreviewFolder, "~" + Guid.NewGuid().ToString("N") + ".drarovex.preview.xlsx");
            if (sourcePreview)
            {
                lcid = int.Parse(File.ReadLines(stream, Encoding.UTF8).First().Split('\t')[1]);
            }
            WriterImpl writer = new WriterImpl(target, settings, lcid, 0, "", null, true);
            writer.SetIsDual(dual);
            try
            {
                StreamFile.Replay(stream, Path.GetFullPath(source), writer, cursorSheet);
            }
            finally
            {
                writer.TidyUp();
            }
        }

        private static string Settings(string[] args, int index)
        {
            string path = args.Length > index ? args[index] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DefaultSettings.xml");
            return File.ReadAllText(path);
        }

        private static int Lcid(string[] args, int index)
        {
            return args.Length > index ? int.Parse(args[index]) : 1033;
        }
    }

    /// <summary>
    /// The stream as a text file, one piece a line: "START lcid", "TAG start end handling content"
    /// or "TEXT text" (fields split by tabs; backslash, tab and line breaks in a text escaped).
    /// </summary>
    public class StreamFile : IOutput, IDisposable
    {
        private StreamWriter writer;

        public StreamFile(string path)
        {
            writer = new StreamWriter(path, false, new UTF8Encoding(false));
        }

        public void StartOfInput(InputProperties inputProperties)
        {
            writer.WriteLine("START\t" + inputProperties.SourceLcid);
        }

        public void Tag(TagProperties tagProperties)
        {
            writer.WriteLine("TAG\t" + tagProperties.StartEdge + "\t" + tagProperties.EndEdge + "\t" + tagProperties.TagHandling + "\t" + tagProperties.TagContent);
        }

        public void Text(TextProperties textProperties)
        {
            writer.WriteLine("TEXT\t" + textProperties.Text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n"));
        }

        public void CustomInfo(CustomInfoProperties info)
        {
        }

        public void EndOfInput()
        {
            writer.Flush();
        }

        public void Dispose()
        {
            writer.Dispose();
        }

        /// <summary>
        /// Sends the "Cursor Position" custom info before the tags of sheet cursorSheet (0: none).
        /// </summary>
        public static void Replay(string path, string source, WriterImpl writer, int cursorSheet = 0)
        {
            int sheets = 0;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] fields = line.Split('\t');
                if (fields[0] == "START")
                {
                    InputPropertiesClass input = new InputPropertiesClass();
                    input.OriginalFilename = source;
                    input.SourceLcid = int.Parse(fields[1]);
                    writer.StartOfInput(input);
                }
                else if (fields[0] == "TAG")
                {
                    TagPropertiesClass tag = new TagPropertiesClass();
                    tag.StartEdge = (ffTagEdge)Enum.Parse(typeof(ffTagEdge), fields[1]);
                    tag.EndEdge = (ffTagEdge)Enum.Parse(typeof(ffTagEdge), fields[2]);
                    tag.TagHandling = (ffTagHandling)Enum.Parse(typeof(ffTagHandling), fields[3]);
                    tag.TagContent = string.Join("\t", fields, 4, fields.Length - 4);
                    if ((tag.TagContent == "<worksheet>" || tag.TagContent == "<chartsheet>" || tag.TagContent == "<macrosheet>") && ++sheets == cursorSheet)
                    {
                        CustomInfoPropertiesClass info = new CustomInfoPropertiesClass();
                        info.Category = "Cursor Position";
                        writer.CustomInfo(info);
                    }
                    writer.Tag(tag);
                }
                else if (fields[0] == "TEXT")
                {
                    TextPropertiesClass text = new TextPropertiesClass();
                    text.Text = Unescape(line.Substring(5));
                    writer.Text(text);
                }
            }
            writer.EndOfInput();
        }

        private static string Unescape(string text)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    char next = text[++i];
                    result.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next == 't' ? '\t' : next);
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }
    }
}
