// The example host: does the host program's part and no more. It runs the filter's reader and
// stores the stream of tags and texts in a file a translator can edit, and replays a stored stream
// into the filter's writer.
using System;
using System.IO;
using System.Text;
using Drarovex.Interop.FilterFrameworkComApi;
using Office12.Excel.PlugInFilter.FileParser;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace ExampleHost
{
    public class Program
    {
        private const string Usage = "usage: ExampleHost extract SOURCE.xlsx STREAM [SETTINGS] [LCID]\n" +
                                     "       ExampleHost merge SOURCE.xlsx STREAM TARGET.xlsx [SETTINGS] [LCID]";

        public static int Main(string[] args)
        {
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
                Console.Error.WriteLine(Usage);
                return 2;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception.Message);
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

        public static void Replay(string path, string source, WriterImpl writer)
        {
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
