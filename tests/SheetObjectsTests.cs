/*
 * Runs full extract and merge passes over a workbook with comments, headers, footers and
 * hyperlinks, and checks both the extracted stream text and the XML parts of the merged target. It
 * borrows a `WorksheetTests` instance for its temporary folder, its `Extract` and `Merge` helpers
 * and its default settings. Each test edits the stream by replacing whole `TEXT` lines before
 * merging. Sharing the "Pipeline" collection with `WorksheetTests` keeps xUnit from running the
 * two classes in parallel.
 */
using System;
using Xunit;

namespace ExcelFilter.Tests
{
    /// <summary>
    /// Comments, headers and footers and hyperlinks through extract and merge, on
    /// Data/SheetObjects.xlsx: sheet "Data" with A1 commented "Check this value" (by Ann), A2 linked
    /// to http://example.com/page (tip "Open the page"), A3:B3 linked to a mail address with a
    /// subject (tip "Write to us"), A4 linked to Notes!A1, header "&amp;C&amp;"Arial,Bold"&amp;14
    /// Report &amp;P of &amp;N" and footer "&amp;LPrinted &amp;D&amp;R&amp;F"; macro sheet "Notes".
    /// </summary>
    [Collection("Pipeline")]
    public class SheetObjectsTests : IDisposable
    {
        private const string Tag = WorksheetTests.Tag;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary folder
        /// through this object, and `Dispose` deletes it.
        /// </summary>
        private readonly WorksheetTests pipeline = new WorksheetTests();
        private readonly string source = WorksheetTests.Source("SheetObjects.xlsx");

        public void Dispose()
        {
            pipeline.Dispose();
        }

        /// <summary>
        /// Merges against this class's source workbook with the default settings and returns the
        /// named parts in the order given.
        /// </summary>
        private string[] Merge(string stream, params string[] parts)
        {
            return pipeline.Merge(source, stream, WorksheetTests.Defaults, parts);
        }

        [Fact]
        public void ExtractSendsCommentsHeadersFootersAndHyperlinks()
        {
            string stream = pipeline.Extract(source, WorksheetTests.Defaults);
            // A comment follows the text of its cell in the stream, as a `comment` tag holding the
            // comment text.
            Assert.Contains("TEXT\tCommented\n" + Tag + "<comment>\nTEXT\tCheck this value\n", stream);
            // A hyperlink over a range is wrapped in an `hlinkblock` tag; the mail subject arrives
            // separately and still percent-encoded.
            Assert.Contains(Tag + "<hlinkblock ref=\"A3:B3\">\n" + Tag + "<hyperlink CellSpan=\"A3:B3\" RId=\"rId2\" Type=\"External\">\n" + Tag + "<address>\nTEXT\tmailto:info@example.com\n", stream);
            Assert.Contains(Tag + "<emailsubject>\nTEXT\tPrice%20list\n", stream);
            Assert.Contains("TEXT\tWeb link\n" + Tag + "<hyperlink CellSpan=\"A2\" RId=\"rId1\" Type=\"External\">\n" + Tag + "<address>\nTEXT\thttp://example.com/page\n", stream);
            Assert.Contains(Tag + "<screentip>\nTEXT\tOpen the page\n", stream);
            // The header codes `&C&"Arial,Bold"&14` become one internal `cf` tag with font, size
            // and bold attributes. The literal text follows, and `&P` becomes a standalone
            // `[Page]` field.
            Assert.Contains(Tag + "<centerheader type=\"oddHeader\">\nTAG\tffTagEdgeOpen\tffTagEdgeClose\tffTagInternal\t<cf FontName=\"Arial\" FontSize=\"14\" IsBold=\"1\">\n"
                + "TEXT\t Report \nTAG\tffTagEdgeOpen\tffTagEdgeOpen\tffTagInternal\t<field value=\"[Page]\"/>\n", stream);
            // In the footer, the right section's `&F` becomes a standalone `[File]` field.
            Assert.Contains(Tag + "<rightfooter type=\"oddFooter\">\nTAG\tffTagEdgeOpen\tffTagEdgeOpen\tffTagInternal\t<field value=\"[File]\"/>\n", stream);
        }

        [Fact]
        public void MergeWritesTheTranslatedCommentHeaderFooterAndHyperlinks()
        {
            string stream = pipeline.Extract(source, WorksheetTests.Defaults);
            // "Notes\n" includes the newline, so only the line holding exactly the sheet name is
            // renamed, not longer texts that start with Notes.
            foreach (string[] pair in new string[][] { new[] { "Check this value", "Vérifiez cette valeur" }, new[] { " Report ", " Rapport " },
                new[] { "Printed ", "Imprimé le " }, new[] { "Open the page", "Ouvrir la page" }, new[] { "http://example.com/page", "http://example.fr/page" },
                new[] { "Price%20list", "Liste des prix" }, new[] { "Notes\n", "Remarques\n" } })
            {
                // Prefixing with `TEXT\t` limits each replacement to translatable text lines and
                // leaves tag lines alone.
                stream = stream.Replace("TEXT\t" + pair[0], "TEXT\t" + pair[1]);
            }
            string[] parts = Merge(stream, "xl/comments1.xml", "xl/worksheets/sheet1.xml", "xl/worksheets/_rels/sheet1.xml.rels");
            Assert.Contains("<comment ref=\"A1\" authorId=\"0\" shapeId=\"0\"><text><t>Vérifiez cette valeur</t></text></comment>", parts[0]);
            // The header codes are rebuilt around the translated text. " of " was not replaced in
            // the stream, so it stays as it is.
            Assert.Contains("<oddHeader>&amp;C&amp;\"Arial,Bold\"&amp;14 Rapport &amp;P of &amp;N</oddHeader><oddFooter>&amp;LImprimé le &amp;D&amp;R&amp;F</oddFooter>", parts[1]);
            // The changed address gets a new relationship id, rId6, rather than having the old
            // relationship edited, which is why the old address is gone from the rels part.
            Assert.Contains("ref=\"A2\" r:id=\"rId6\" tooltip=\"Ouvrir la page\"/>", parts[1]);
            // An internal link's location follows the renamed sheet, written quoted.
            Assert.Contains("ref=\"A4\" location=\"'Remarques'!A1\" display=\"Go to notes\"/>", parts[1]);
            // The translated subject is joined back onto the mail link, with spaces
            // percent-encoded: "Liste des prix" becomes "Liste%20des%20prix".
            Assert.Contains("Id=\"rId5\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"mailto:info@example.com?subject=Liste%20des%20prix\" TargetMode=\"External\"", parts[2]);
            Assert.Contains("Id=\"rId6\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"http://example.fr/page\" TargetMode=\"External\"", parts[2]);
            Assert.DoesNotContain("http://example.com/page", parts[2]);
        }

        [Fact]
        public void CommentsHeadersFootersAndAltTextsStayAsTheyAreWhenTheirSettingsAreOff()
        {
            // The switches are turned off by text replacement, so this relies on the default
            // settings holding each of them with the exact value "On".
            string off = WorksheetTests.Defaults.Replace("<CommentProcessing>On", "<CommentProcessing>Off")
                .Replace("<HeaderFooterProcessing>On", "<HeaderFooterProcessing>Off").Replace("<AlternativeTextForGraphics>On", "<AlternativeTextForGraphics>Off");
            string stream = pipeline.Extract(source, off);
            Assert.DoesNotContain("<comment>", stream);
            // A regular expression rules out any header or footer tag name in the stream.
            Assert.DoesNotMatch("header|footer", stream);
            // Cell text is still extracted and merged while comments and headers keep their source
            // text.
            string[] parts = pipeline.Merge(source, stream.Replace("TEXT\tCommented", "TEXT\tCommenté"), off, "xl/comments1.xml", "xl/worksheets/sheet1.xml", "xl/sharedStrings.xml");
            Assert.Contains("<t>Check this value</t>", parts[0]);
            Assert.Contains("<oddHeader>&amp;C&amp;\"Arial,Bold\"&amp;14 Report &amp;P of &amp;N</oddHeader><oddFooter>&amp;LPrinted &amp;D&amp;R&amp;F</oddFooter>", parts[1]);
            Assert.Contains("<t>Commenté</t>", parts[2]);
            // Alternative texts are checked on a second workbook that holds drawings.
            string drawings = WorksheetTests.Source("Drawings.xlsx");
            stream = pipeline.Extract(drawings, off);
            Assert.DoesNotContain("<alternativetext>", stream);
            parts = pipeline.Merge(drawings, stream.Replace("TEXT\tFirst paragraph", "TEXT\tPremier paragraphe"), off, "xl/drawings/drawing1.xml", "xl/worksheets/sheet1.xml");
            Assert.Contains("Premier paragraphe", parts[0]);
            // The connector's description and the embedded file's alternative text survive
            // unchanged, while the drawing's paragraph text is translated.
            Assert.Contains("descr=\"A connector\"", parts[0]);
            Assert.Contains("altText=\"An embedded file\"", parts[1]);
        }

        [Fact]
        public void HeaderOver255CharactersIsRefusedOrCutWithMakeShorterOrLeftWithSkip()
        {
            // 240 x characters replace " Report ". The header grows from 18 code characters + 8 +
            // 9 = 35 characters to 18 + 240 + 9 = 267, which is over the 255 limit.
            string stream = pipeline.Extract(source, WorksheetTests.Defaults).Replace("TEXT\t Report ", "TEXT\t" + new string('x', 240));
            // With the default limit setting, BreakConversion, the merge fails.
            Exception exception = Assert.ThrowsAny<Exception>(() => Merge(stream));
            Assert.Contains("cannot be longer than 255 characters", exception.Message);
            string shorter = WorksheetTests.Defaults.Replace(">BreakConversion<", ">MakeShorter<");
            string sheet = pipeline.Merge(source, stream, shorter, "xl/worksheets/sheet1.xml")[0];
            // Un-escaping `&amp;` and `&quot;` lets the pattern count raw header characters,
            // exactly 255 after cutting with MakeShorter.
            Assert.Matches("<oddHeader>[^<]{255}</oddHeader>", sheet.Replace("&amp;", "&").Replace("&quot;", "\""));
            string skip = WorksheetTests.Defaults.Replace(">BreakConversion<", ">Skip<");
            // With Skip, the over-long translation is dropped and the source header is written
            // back.
            Assert.Contains("<oddHeader>&amp;C&amp;\"Arial,Bold\"&amp;14 Report &amp;P of &amp;N</oddHeader>", pipeline.Merge(source, stream, skip, "xl/worksheets/sheet1.xml")[0]);
        }

        [Fact]
        public void FieldSurvivesAsItsCode()
        {
            // The `[Date]` field tag is swapped for `[Tab]`, and the footer text gets a literal
            // "&&".
            string stream = pipeline.Extract(source, WorksheetTests.Defaults).Replace("<field value=\"[Date]\"/>", "<field value=\"[Tab]\"/>")
                .Replace("TEXT\tPrinted ", "TEXT\tA && B ");
            // Each literal ampersand in text is doubled to stay literal, so "A && B " becomes "A
            // &&&& B ". `[Tab]` is written as the code `&A`, and everything is then XML-escaped in
            // the part.
            Assert.Contains("<oddFooter>&amp;LA &amp;&amp;&amp;&amp; B &amp;A&amp;R&amp;F</oddFooter>", Merge(stream, "xl/worksheets/sheet1.xml")[0]);
        }
    }
}
