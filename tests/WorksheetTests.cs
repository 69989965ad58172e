/*
 * Drives `Program.Extract` and `Program.Merge` from the example host on sample workbooks from the
 * Data folder. Both calls use the default settings file and language id 1036. Each instance
 * creates its own temporary folder, and `Dispose` removes it. `Extract` writes the stream to a
 * file and reads it back as a string. `Merge` writes an edited stream without a byte order mark,
 * merges it into target.xlsx and returns the requested zip entries as text. Tests change settings
 * by replacing exact substrings of the default settings XML, and `SheetObjectsTests` reuses these
 * helpers.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using ExampleHost;
using Xunit;

namespace ExcelFilter.Tests
{
    /// <summary>
    /// Extract and merge as the example host joins the reader and WriterImpl, on Data/TwoSheets.xlsx:
    /// sheets "Sales" (A1 "Name" heads table T1, A3 rich text "Bold"+" plain", row 4 hidden with
    /// "Hidden text") and "Notes" (A1 "Second sheet"), defined name MyRange = Notes!$A$1.
    /// </summary>
    [Collection("Pipeline")]
    public class WorksheetTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format, 32 hex digits with no hyphens, makes each folder name unique, so
        /// concurrent or leftover runs do not collide.
        /// </summary>
        internal readonly string folder = Path.Combine(Path.GetTempPath(), "xlsxtest" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The start of an external open tag's line in a stored stream.
        /// </summary>
        internal const string Tag = "TAG\tffTagEdgeOpen\tffTagEdgeClose\tffTagExternal\t";
        /// <summary>
        /// Read once for all tests. Variants are made with `string.Replace` on element text, so
        /// those replacements depend on the file's exact wording, such as
        /// "&gt;BreakConversion&lt;".
        /// </summary>
        internal static readonly string Defaults = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DefaultSettings.xml"));

        public WorksheetTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // A recursive delete removes the stream files and the merged target together.
            Directory.Delete(folder, true);
        }

        internal static string Source(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        internal string Extract(string source, string settings)
        {
            // Every call writes the same file name, so a later extract overwrites an earlier one.
            string stream = Path.Combine(folder, "stream.txt");
            // 1036 is the language id passed to the extract step; the stream's START line echoes
            // it.
            Program.Extract(source, stream, settings, 1036);
            return File.ReadAllText(stream, Encoding.UTF8);
        }

        /// <summary>
        /// Merges the edited stream and returns the target's parts named.
        /// </summary>
        internal string[] Merge(string source, string stream, string settings, params string[] parts)
        {
            string streamFile = Path.Combine(folder, "translated.txt");
            string target = Path.Combine(folder, "target.xlsx");
            // `UTF8Encoding(false)` writes no byte order mark, so the merge reads the edited
            // stream as plain UTF-8.
            File.WriteAllText(streamFile, stream, new UTF8Encoding(false));
            Program.Merge(source, streamFile, target, settings, 1036);
            string[] texts = new string[parts.Length];
            using (ZipArchive zip = ZipFile.OpenRead(target))
            {
                for (int i = 0; i < parts.Length; i++)
                {
                    // Part names must be exact entry paths inside the target archive; each is read
                    // whole as text.
                    using (StreamReader reader = new StreamReader(zip.GetEntry(parts[i]).Open()))
                    {
                        texts[i] = reader.ReadToEnd();
                    }
                }
            }
            // The texts come back in the same order as the requested part names.
            return texts;
        }

        [Fact]
        public void ExtractSendsSheetNamesCellsAndFormattingButNotHiddenRows()
        {
            string stream = Extract(Source("TwoSheets.xlsx"), Defaults);
            // The stream opens with a START line carrying the language id 1036.
            Assert.StartsWith("START\t1036", stream);
            // A sheet name travels inside a `name` tag nested in the `worksheet` tag.
            Assert.Contains("<worksheet>\nTAG\tffTagEdgeOpen\tffTagEdgeClose\tffTagExternal\t<name>\nTEXT\tSales\n", stream);
            Assert.Contains("<cell ref=\"A2\">\nTEXT\tHello world\n", stream);
            // Rich text is split by internal `cf` tags: the bold run sits between the open and
            // close tags, and the plain run follows outside them.
            Assert.Contains("IsBold=\"1\">\nTEXT\tBold\nTAG\tffTagEdgeClose\tffTagEdgeOpen\tffTagInternal\t</cf>\nTEXT\t plain\n", stream);
            Assert.Contains("TEXT\tSecond sheet", stream);
            // Row 4 is hidden and the defaults have HiddenContentProcessing Off, so its text is
            // not extracted.
            Assert.DoesNotContain("Hidden text", stream);
        }

        [Fact]
        public void MergeWritesTranslatedTextsAndSheetNames()
        {
            string source = Source("TwoSheets.xlsx");
            // Each match includes the trailing newline, so only lines holding exactly that text
            // change. Renaming "Name" also changes the header of table T1.
            string stream = Extract(source, Defaults).Replace("TEXT\tHello world", "TEXT\tBonjour le monde")
                .Replace("TEXT\tNotes\n", "TEXT\tRemarques\n").Replace("TEXT\tName\n", "TEXT\tNom\n");
            string[] parts = Merge(source, stream, Defaults, "xl/sharedStrings.xml", "xl/workbook.xml", "xl/tables/table1.xml");
            Assert.Contains("<t>Bonjour le monde</t>", parts[0]);
            // An untouched rich text string keeps its run properties when the part is rewritten.
            Assert.Contains("<rPr><rFont val=\"Calibri\"/><b/><color theme=\"1\"/><sz val=\"11\"/></rPr><t>Bold</t></r><r><t xml:space=\"preserve\"> plain</t>", parts[0]);
            Assert.Contains("<sheet name=\"Remarques\"", parts[1]);
            // The defined name follows the renamed sheet and is written quoted.
            Assert.Contains("<definedName name=\"MyRange\">'Remarques'!$A$1</definedName>", parts[1]);
            Assert.Contains("<tableColumn id=\"1\" name=\"Nom\" />", parts[2]);
        }

        /// <summary>
        /// Data/SheetNames.xlsx: sheets "Sales &amp; 'Q1' data" and "Notes" (A1 links to the first),
        /// print titles of two ranges and a name summing a cell of each sheet.
        /// </summary>
        [Fact]
        public void RenamedSheetsReachEveryReferenceToThem()
        {
            string source = Source("SheetNames.xlsx");
            // The extracted name is unescaped, "Sales & 'Q1' data". The new name "Ventes d'été"
            // contains an apostrophe, and "Notes & co" contains a space and an ampersand.
            string stream = Extract(source, Defaults).Replace("TEXT\tSales & 'Q1' data\n", "TEXT\tVentes d'été\n")
                .Replace("TEXT\tNotes\n", "TEXT\tNotes & co\n");
            string[] parts = Merge(source, stream, Defaults, "xl/workbook.xml", "xl/worksheets/sheet2.xml");
            // In formulas the apostrophe is doubled and the name quoted: Ventes d'été becomes
            // 'Ventes d''été'.
            Assert.Contains(">'Ventes d''été'!$A:$A,'Ventes d''été'!$1:$1</definedName>", parts[0]);
            // The ampersand in the quoted name is XML-escaped as `&amp;` inside the part.
            Assert.Contains(">SUM('Notes &amp; co'!$B$1,'Ventes d''été'!$B$1)</definedName>", parts[0]);
            Assert.Contains("location=\"'Ventes d''été'!A1\"", parts[1]);
        }

        /// <summary>
        /// Data/SharedStrings.xlsx: A1 "東京", A2 "大阪" and, in a hidden row, A3 "京都", each with its
        /// reading; A4 "Red" in indexed colour 10 (red) and " plain".
        /// </summary>
        [Fact]
        public void TextsKeepTheirReadingsWhenUnchangedAndTheirIndexedColours()
        {
            string source = Source("SharedStrings.xlsx");
            // Only A2 is changed, so A1 and the hidden A3 keep their readings while A2 loses its
            // own.
            string stream = Extract(source, Defaults).Replace("TEXT\t大阪\n", "TEXT\tOsaka\n");
            string strings = Merge(source, stream, Defaults, "xl/sharedStrings.xml")[0];
            Assert.Contains("<t>東京</t><rPh sb=\"0\" eb=\"2\"", strings);
            Assert.Contains("<t>キョウト</t></rPh><phoneticPr fontId=\"1\"", strings);
            Assert.Contains("<si><t>Osaka</t></si>", strings);
            Assert.DoesNotContain("オオサカ", strings);
            // The indexed colour comes back as an explicit ARGB value, FFFF0000.
            Assert.Contains("<color rgb=\"FFFF0000\"/><sz val=\"11\"/></rPr><t>Red</t>", strings);
        }

        /// <summary>
        /// Data/MacroSheet.xlsx: TwoSheets.xlsx with "Notes" a macro sheet, its hidden row 2 holding
        /// "Hidden macro text".
        /// </summary>
        [Fact]
        public void MacroSheetIsExtractedAndMerged()
        {
            string source = Source("MacroSheet.xlsx");
            string stream = Extract(source, Defaults);
            // A macro sheet is tagged `macrosheet` rather than `worksheet`.
            Assert.Contains("<macrosheet>\nTAG\tffTagEdgeOpen\tffTagEdgeClose\tffTagExternal\t<name>\nTEXT\tNotes\n", stream);
            string[] parts = Merge(source, stream.Replace("TEXT\tSecond sheet", "TEXT\tZweites Blatt"), Defaults, "xl/sharedStrings.xml", "xl/macrosheets/sheet1.xml");
            // The hidden macro row's text is not extracted, yet its shared string survives after
            // the translated one.
            Assert.Contains("<t>Zweites Blatt</t></si><si><t>Hidden macro text</t></si></sst>", parts[0]);
            // The hidden cell A2 still points at its shared string after the merge.
            Assert.Contains("<c r=\"A2\" t=\"s\"><v>7</v></c>", parts[1]);
        }

        [Theory]
        [InlineData("Ven:tes", "BreakConversion", "invalid characters")]
        [InlineData("'Ventes", "BreakConversion", "invalid character Quot")]
        [InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", "BreakConversion", "longer than the allowed 31 characters")]
        [InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", "MakeShorter", null)]
        [InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", "Skip", null)]
        public void SheetNamesAreCheckedAndCut(string name, string limitSetting, string error)
        {
            string source = Source("TwoSheets.xlsx");
            // Swaps the length-limit action, BreakConversion by default, for the one under test.
            string settings = Defaults.Replace(">BreakConversion<", ">" + limitSetting + "<");
            string stream = Extract(source, settings).Replace("TEXT\tSales\n", "TEXT\t" + name + "\n");
            if (error != null)
            {
                // Under BreakConversion, a colon, a leading apostrophe or a 36-character name each
                // stops the merge with its own message.
                Exception exception = Assert.ThrowsAny<Exception>(() => Merge(source, stream, settings));
                Assert.Contains(error, exception.Message);
            }
            else
            {
                // MakeShorter keeps the first 31 characters, "ABCDEFGHIJKLMNOPQRSTUVWXYZ01234".
                // Skip keeps the source name "Sales".
                Assert.Contains("<sheet name=\"" + (limitSetting == "Skip" ? "Sales" : name.Substring(0, 31)) + "\"", Merge(source, stream, settings, "xl/workbook.xml")[0]);
            }
        }

        [Fact]
        public void HiddenRowsAreTranslatedWhenHiddenContentProcessingIsOn()
        {
            string source = Source("TwoSheets.xlsx");
            // The defaults have HiddenContentProcessing Off; turning it on brings hidden row 4
            // into the stream.
            string settings = Defaults.Replace("<HiddenContentProcessing>Off", "<HiddenContentProcessing>On");
            string stream = Extract(source, settings).Replace("TEXT\tHidden text", "TEXT\tTexte caché");
            Assert.Contains("<t>Texte caché</t>", Merge(source, stream, settings, "xl/sharedStrings.xml")[0]);
        }

        [Theory]
        [InlineData("On", "Arial")]
        [InlineData("Off", "Calibri")]
        public void FontMappingRulesForTheTargetLanguageApplyOnlyWhenFontMappingIsOn(string mapping, string font)
        {
            string source = Source("TwoSheets.xlsx");
            // Adds a Calibri-to-Arial rule for lcid 1036, the merge language, at the start of the
            // rules. The rule takes effect only when the FontMapping switch is On.
            string settings = Defaults.Replace("<FontMapping>Off", "<FontMapping>" + mapping).Replace("<FontMappingRules>",
                "<FontMappingRules><FontMapping lcid=\"1036\"><Font>Calibri</Font><ApplyFont>Arial</ApplyFont></FontMapping>");
            // The stream is merged untranslated, so only font mapping can change the fonts.
            string[] parts = Merge(source, Extract(source, settings), settings, "xl/styles.xml", "xl/sharedStrings.xml");
            // Mapping reaches both the style fonts and the run fonts of rich text.
            Assert.Contains("<name val=\"" + font + "\"", parts[0]);
            Assert.Contains("<rFont val=\"" + font + "\"", parts[1]);
        }

        [Fact]
        public void SoftReturnGivesTheCellAWrapTextStyle()
        {
            string source = Source("TwoSheets.xlsx");
            // A soft return is an internal standalone `<br/>` tag placed between two text lines.
            string stream = Extract(source, Defaults).Replace("TEXT\tSecond sheet\n",
                "TEXT\tDeuxième\nTAG\tffTagEdgeOpen\tffTagEdgeOpen\tffTagInternal\t<br/>\nTEXT\tfeuille\n");
            string[] parts = Merge(source, stream, Defaults, "xl/sharedStrings.xml", "xl/worksheets/sheet2.xml", "xl/styles.xml");
            // The tag is written as a newline inside the shared string.
            Assert.Contains(">Deuxième\nfeuille</t>", parts[0]);
            // The cell now points to style 1, a new cell format with wrap text, which raises the
            // `cellXfs` count to 2.
            Assert.Contains("<c r=\"A1\" t=\"s\" s=\"1\">", parts[1]);
            Assert.Contains("<cellXfs count=\"2\">", parts[2]);
            Assert.Contains("<alignment wrapText=\"1\" />", parts[2]);
        }

        [Fact]
        public void StreamThatDoesNotMatchItsSourceIsRefused()
        {
            string source = Source("TwoSheets.xlsx");
            // The complete tag and text block of cell B2, open tag, text and close tag, as it
            // appears in the stream.
            string cell = "TAG\tffTagEdgeOpen\tffTagEdgeClose\tffTagExternal\t<cell ref=\"B2\">\nTEXT\tNorth\nTAG\tffTagEdgeClose\tffTagEdgeOpen\tffTagExternal\t</cell>\n";
            string stream = Extract(source, Defaults);
            Assert.Contains(cell, stream);
            // Removing the whole block leaves a stream that no longer matches the source cells, so
            // the merge fails.
            Exception exception = Assert.ThrowsAny<Exception>(() => Merge(source, stream.Replace(cell, ""), Defaults));
            Assert.Contains("mismatch with the source document", exception.Message);
        }
    }
}
