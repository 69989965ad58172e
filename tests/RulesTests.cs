/*
 * Tests the settings parser, sheet-name extraction from references, chart reference updates, tag
 * label pieces and font mapping, each directly against its own class and without the file
 * pipeline. Settings are parsed from an XML fragment plus a language id 1031, and the results are
 * read back from the `Settings` hashtable. Tag pieces are built either from a `TagPropertiesClass`
 * or from a content, name and type code. Formatting is then read back from the piece's tag
 * property. Font mapping edits a `CStyle` tree in place, and the test inspects the same
 * `CStyleFormat` objects afterwards.
 */
using System.Collections;
using System.Xml;
using Drarovex.Interop.FilterFrameworkComApi;
using ExcelFilter.Excel.PlugInFilter.LabelPieces;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Logical.FormattingWrapper;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.DataContainer.Phyical.Formatting;
using Office12.Excel.Parser;
using Office12.Excel.PlugInFilter.Exceptions;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;
using Office12.Excel.PlugInFilter.LabelPieces;
using Xunit;

namespace ExcelFilter.Tests
{
    /// <summary>
    /// Each case builds a `SettingIterator` from a settings fragment and checks the parsed values
    /// in its `Settings` hashtable, or the error it throws.
    /// </summary>
    public class SettingIteratorTests
    {
        /// <summary>
        /// Empty size values come back as defaults: MinFontSize 20, MaxFontSize 40 and SingleSize
        /// 40. Empty DisplayFormatting becomes "Default", but a given value such as "On" is kept
        /// unchanged.
        /// </summary>
        [Theory]
        [InlineData("MinFontSize", "", "20")]
        [InlineData("MaxFontSize", "", "40")]
        [InlineData("SingleSize", "", "40")]
        [InlineData("DisplayFormatting", "", "Default")]
        [InlineData("DisplayFormatting", "On", "On")]
        public void EmptyValuesGetDefaults(string key, string value, string expected)
        {
            // The key under test is followed by a sibling `<X>` element, so the fragment has no
            // single root and must still parse as a sequence of elements.
            var it = new SettingIterator("<" + key + ">" + value + "</" + key + "><X>1</X>", 1031);
            Assert.Equal(expected, it.Settings[key]);
        }

        [Fact]
        public void FontMappingRulesMergeForRepeatedLcidWithoutOverwriting()
        {
            // Each `FontMapping` element maps the font names in its `Font` children to the font in
            // its `ApplyFont` element, for the given lcid.
            string rule = "<FontMapping lcid=\"1031\"><Font>{0}</Font><ApplyFont>{1}</ApplyFont></FontMapping>";
            // The first format argument closes and reopens `Font`, so rule one lists Arial twice
            // and maps it to Tahoma. Rule two maps Calibri to Verdana and rule three maps Arial to
            // Courier, all three for lcid 1031.
            var it = new SettingIterator("<FontMappingRules>" + string.Format(rule, "Arial</Font><Font>Arial", "Tahoma")
                + string.Format(rule, "Calibri", "Verdana") + string.Format(rule, "Arial", "Courier")
                + "</FontMappingRules>", 1031);
            // Rules are stored as a hashtable keyed by the lcid string, whose value is a hashtable
            // from source font to applied font.
            var map = (Hashtable)((Hashtable)it.Settings["FontMappingRules"])["1031"];
            // Two entries, not four: the repeated Arial inside rule one and the later
            // Arial-to-Courier rule are merged into one entry. The first mapping, Tahoma, is kept
            // rather than overwritten.
            Assert.Equal(2, map.Count);
            Assert.Equal("Tahoma", map["Arial"]);
            Assert.Equal("Verdana", map["Calibri"]);
        }

        [Fact]
        public void MalformedSettingsThrowWithSettingsMessage()
        {
            // The mismatched tags make the fragment invalid XML, and the failure surfaces as an
            // `ExcelException` carrying a fixed message.
            var ex = Assert.Throws<ExcelException>(() => new SettingIterator("<A>On</B>", 1031));
            Assert.Equal("The settings could not be loaded.", ex.ErrMessage);
        }
    }

    /// <summary>
    /// `GetSheetNameFromAbsoluteReferences` reduces a reference to its sheet name, and the result
    /// comes back XML-escaped.
    /// </summary>
    public class UtilityTests
    {
        /// <summary>
        /// Quotes around a sheet name are removed and doubled apostrophes become single ones; a
        /// function wrapper such as SUM is stripped. An ampersand is returned as `&amp;amp;`.
        /// </summary>
        [Theory]
        [InlineData("'My Sheet'!$A$1", "My Sheet")]
        [InlineData("'My ''Sheet'''!$A$1:$B$2", "My 'Sheet'")]
        [InlineData("SUM(Sheet1!$A$1)", "Sheet1")]
        [InlineData("'A&B'!$A$1", "A&amp;B")]
        public void ExtractsSheetName(string reference, string expected)
        {
            Assert.Equal(expected, Utility.GetSheetNameFromAbsoluteReferences(reference));
        }

        /// <summary>
        /// String constants are returned whole, including their quotes. External-book references
        /// keep their [index] or [book] prefix and cell part, though a surrounding SUM is still
        /// removed.
        /// </summary>
        [Theory]
        [InlineData("\"Sheet1!$A$1\"", "\"Sheet1!$A$1\"")]
        [InlineData("[1]Sheet1!$A$1", "[1]Sheet1!$A$1")]
        [InlineData("SUM([Book.xlsx]Sheet1!$A$1)", "[Book.xlsx]Sheet1!$A$1")]
        public void ConstantsAndExternalReferencesAreNotReduced(string reference, string expected)
        {
            Assert.Equal(expected, Utility.GetSheetNameFromAbsoluteReferences(reference));
        }
    }

    public class ChartReferenceTests
    {
        /// <summary>
        /// A chart part holding one string reference formula, S!A1, and one number reference
        /// formula, S!B1.
        /// </summary>
        private const string Chart = "<c:chartSpace xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\">"
            + "<c:strRef><c:f>S!A1</c:f></c:strRef><c:numRef><c:f>S!B1</c:f></c:numRef></c:chartSpace>";

        [Fact]
        public void EachUpdateWritesTheChangedReferenceToItsOwnFormula()
        {
            // Collecting references fills `chart.AbsoluteReferenceList` in document order, so
            // index 1 is the number reference S!B1.
            var chart = new CChartObject();
            var iterator = new CChartObjectIterator();
            var doc = new XmlDocument();
            doc.LoadXml(Chart);
            iterator.BuildAbsoluteReferences(doc.CreateNavigator(), chart);
            var reference = (CSheetNameReference)chart.AbsoluteReferenceList[1];
            // Both the new content and the `IsChanged` flag are set, so the update step writes
            // this reference back.
            reference.Content = "T!B1";
            reference.IsChanged = true;
            // Two passes run with the same chart object on a freshly loaded document. The second
            // pass shows the update repeats correctly instead of acting only once.
            for (int i = 0; i < 2; i++)
            {
                doc.LoadXml(Chart);
                iterator.UpdateAbsoluteReferences(doc.CreateNavigator(), chart);
                // `InnerText` joins the two formula texts: the first stays S!A1 and only the
                // second becomes T!B1.
                Assert.Equal("S!A1T!B1", doc.DocumentElement.InnerText);
            }
        }

        [Fact]
        public void ShapeReferenceIsDecodedOnceHoweverOftenItIsRead()
        {
            // Content is escaped twice and marked as coming from a shape object; two reads must
            // return equal strings, so reading does not alter the stored content.
            var reference = new CSheetNameReference { Content = "A&amp;amp;B", IsItFromShapeObject = true };
            Assert.Equal(reference.GetXmlString(), reference.GetXmlString());
        }
    }

    public class TagLabelPieceTests
    {
        /// <summary>
        /// Builds an external tag piece from raw tag content and its two edges.
        /// </summary>
        private static TagLabelPiece Piece(string content, ffTagEdge start, ffTagEdge end)
        {
            return new TagLabelPiece(new TagPropertiesClass
            {
                TagContent = content, StartEdge = start, EndEdge = end, TagHandling = ffTagHandling.ffTagExternal
            });
        }

        // The weight is looked up by the derived display text, so it shows the name was extracted.
        [Theory]
        [InlineData("<cell r=\"A1\">", ffTagEdge.ffTagEdgeOpen, ffTagEdge.ffTagEdgeClose, true, 2)]
        [InlineData("</cell>", ffTagEdge.ffTagEdgeClose, ffTagEdge.ffTagEdgeOpen, false, 2)]
        [InlineData("<br/>", ffTagEdge.ffTagEdgeOpen, ffTagEdge.ffTagEdgeClose, true, 3)]
        [InlineData("<worksheet>", ffTagEdge.ffTagEdgeOpen, ffTagEdge.ffTagEdgeClose, false, 1)]
        public void DerivesDisplayTextAndSegmentOpen(string content, ffTagEdge start, ffTagEdge end, bool segmentOpen, int weight)
        {
            // An opening cell tag with attributes and a closing `</cell>` both weigh 2, but only
            // the opening one opens a segment. `<br/>` weighs 3 and opens a segment, while
            // `<worksheet>` weighs 1 and does not, so the edge alone does not decide it.
            var piece = Piece(content, start, end);
            // `SetWeight` computes the weight that `GetWeight` then returns; the test calls them
            // in that order.
            piece.SetWeight();
            Assert.Equal(segmentOpen, piece.IsItSegmentOpenTag());
            Assert.Equal(weight, piece.GetWeight());
        }

        [Theory]
        [InlineData(TagConst.TagType.TAG_EXTERNAL_OPEN, ffTagEdge.ffTagEdgeOpen, ffTagEdge.ffTagEdgeClose, ffTagHandling.ffTagExternal)]
        [InlineData(TagConst.TagType.TAG_EXTERNAL_CLOSE, ffTagEdge.ffTagEdgeClose, ffTagEdge.ffTagEdgeOpen, ffTagHandling.ffTagExternal)]
        [InlineData(TagConst.TagType.TAG_INTERNAL_STANDALONE, ffTagEdge.ffTagEdgeOpen, ffTagEdge.ffTagEdgeOpen, ffTagHandling.ffTagInternal)]
        public void TagTypeSetsEdgesAndHandling(TagConst.TagType type, ffTagEdge start, ffTagEdge end, ffTagHandling handling)
        {
            // The constructor takes the tag type as a short code, hence the cast from the enum.
            var piece = new TagLabelPiece("<cf>", "cf", (short)type);
            var p = piece.GetTagProperty();
            // Packing the five properties into object arrays checks them all in one assertion.
            // External open gives Open/Close, external close gives Close/Open, and internal
            // standalone gives Open/Open with internal handling.
            Assert.Equal(new object[] { "<cf>", "cf", start, end, handling },
                new object[] { p.TagContent, p.DisplayText, p.StartEdge, p.EndEdge, p.TagHandling });
            // `IsExternalTag` is true only for the external open type, not for external close.
            // `IsInternalTag` follows the handling value.
            Assert.Equal(new[] { type == TagConst.TagType.TAG_EXTERNAL_OPEN, handling == ffTagHandling.ffTagInternal },
                new[] { piece.IsExternalTag(), piece.IsInternalTag() });
        }

        /// <summary>
        /// Applies one fixed cell style to a fresh tag: bold "1", italic "on", the given font size
        /// and RGB colour FF8000. Colour adaptation is off, and the sizes are SingleSize 40,
        /// MinFontSize 20 and MaxFontSize 40. Returns the resulting formatting.
        /// </summary>
        private static FormattingProperties Apply(string display, string adaptation, double size)
        {
            var piece = Piece("<cf>", ffTagEdge.ffTagEdgeOpen, ffTagEdge.ffTagEdgeClose);
            // Bold and italic use two different spellings of "true", "1" and "on", and both must
            // come out as `ffValueOn`.
            piece.ApplyFormatting(
                new CCellStyleFormattingWrapper { IsBold = "1", IsItalic = "on", FontSize = size, FontColor = "FF8000" },
                new SettingWrapper { DisplayFormatting = display, FontAdaptation = adaptation, ColorAdaptation = "Off",
                    SingleSize = "40", MinFontSize = "20", MaxFontSize = "40" });
            return piece.GetTagProperty().Formatting;
        }

        [Fact]
        public void DisplayFormattingOffSetsNothing()
        {
            // With display formatting off, every field keeps its default: `ffValueDefault` flags,
            // size 0 and colour 0.
            var f = Apply("Off", "Off", 11);
            Assert.Equal(ffValue.ffValueDefault, f.Bold);
            Assert.Equal(ffValue.ffValueDefault, f.Italic);
            Assert.Equal(0, f.FontSize);
            Assert.Equal(0u, f.Colour);
        }

        [Fact]
        public void DisplayFormattingOnSetsBoldItalicSizeAndBgrColour()
        {
            var f = Apply("On", "Off", 11);
            Assert.Equal(ffValue.ffValueOn, f.Bold);
            Assert.Equal(ffValue.ffValueOn, f.Italic);
            Assert.Equal(11, f.FontSize);
            // The RGB hex FF8000 is stored in BGR order: red FF goes to the low byte and blue 00
            // to the high byte, giving 0x0080FF.
            Assert.Equal(0x0080FFu, f.Colour);
        }

        /// <summary>
        /// AllToSingleSize replaces size 11 with SingleSize 40. ResizeToVisible clamps into the
        /// range [20, 40]: 5 rises to 20, 30 is kept and 50 drops to 40.
        /// </summary>
        [Theory]
        [InlineData("AllToSingleSize", 11, 40)]
        [InlineData("ResizeToVisible", 5, 20)]
        [InlineData("ResizeToVisible", 30, 30)]
        [InlineData("ResizeToVisible", 50, 40)]
        public void FontAdaptationAdjustsSize(string adaptation, double size, int expected)
        {
            Assert.Equal(expected, Apply("On", adaptation, size).FontSize);
        }
    }

    public class FontMappingProcessorTests
    {
        /// <summary>
        /// With key "AllFonts" every named font becomes Arial. With key "Calibri" only Calibri is
        /// replaced and Tahoma stays. A format with no font name is left alone in both cases.
        /// </summary>
        [Theory]
        [InlineData("AllFonts", "Arial", "Arial")]
        [InlineData("Calibri", "Arial", "Tahoma")]
        public void UpdateStylesReplacesMatchingFontsAndClearsFamily(string key, string first, string second)
        {
            var formats = new ArrayList();
            // The null name checks that a format without a font is skipped rather than mapped.
            foreach (string name in new[] { "Calibri", "Tahoma", null })
                formats.Add(new CStyleFormat { CharFormat = new CCharFormatting { FontName = name, FontFamily = "2" } });
            var style = new CStyle { StyleCollection = new CStyleDetail { StyleFormat = formats } };

            // The mapping table goes from source font, or "AllFonts", to the font to apply; the
            // style's formats are changed in place.
            new CFontMappingProcessor().UpdateStyles(new Hashtable { { key, "Arial" } }, style);

            string[] expected = { first, second, null };
            for (int i = 0; i < 3; i++)
            {
                var cf = ((CStyleFormat)formats[i]).CharFormat;
                Assert.Equal(expected[i], cf.FontName);
                // `FontFamily` is cleared only where the font name was replaced; untouched formats
                // keep family "2".
                Assert.Equal(expected[i] == "Arial" ? null : "2", cf.FontFamily);
            }
        }
    }
}
