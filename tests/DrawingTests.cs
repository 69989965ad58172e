using System;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace ExcelFilter.Tests
{
    /// <summary>
    /// Extract and merge of Data/Drawings.xlsx, sheet "Shapes": a text box (two paragraphs, the first
    /// centred and bold, alt text "Box alt"), an autoshape "Click here" linked to http://example.com/
    /// (tip "Go there"), a group of "Member one" and "Member two", a picture ("A picture"), a connector
    /// ("A connector"), a SmartArt diagram ("Step one", "Step two", "Diagram alt") and an OLE object
    /// ("An embedded file", its VML shape linked to http://example.org/ole). The pipeline classes
    /// share a collection: the controller caches its stylesheets in one static table, so two
    /// extracts must not run at once.
    /// </summary>
    [Collection("Pipeline")]
    public class DrawingTests : IDisposable
    {
        private const string Tag = WorksheetTests.Tag;
        private readonly WorksheetTests pipeline = new WorksheetTests();
        private string source = WorksheetTests.Source("Drawings.xlsx");

        public void Dispose()
        {
            pipeline.Dispose();
        }

        private string Extract()
        {
            return pipeline.Extract(source, WorksheetTests.Defaults);
        }

        /// <summary>
        /// Merges the stream and returns the target's drawing, its .rels, the diagram data, the sheet and its VML.
        /// </summary>
        private string[] Merge(string stream)
        {
            return pipeline.Merge(source, stream, WorksheetTests.Defaults, "xl/drawings/drawing1.xml", "xl/drawings/_rels/drawing1.xml.rels",
                "xl/diagrams/data1.xml", "xl/worksheets/sheet1.xml", "xl/drawings/vmlDrawing1.vml");
        }

        [Fact]
        public void ExtractSendsDrawingTextsAltTextsAndHyperlinks()
        {
            string stream = Extract();
            Assert.Contains(Tag + "<textbox>\nTAG\tffTagEdgeOpen\tffTagEdgeClose\tffTagInternal\t<cf Lang=\"en-US\" FontSize=\"11\" IsBold=\"1\">\nTEXT\tFirst paragraph\n", stream);
            Assert.Contains("<paragraph Alignment=\"center\" ParaType=\"a:pPr\"/>", stream);
            Assert.Contains(Tag + "<hyperlink RId=\"rId1\" Type=\"External\">\n" + Tag + "<address>\nTEXT\thttp://example.com/\n", stream);
            Assert.Contains(Tag + "<group>\n" + Tag + "<autoshape>", stream);
            Assert.Contains(Tag + "<connectionshape>\n" + Tag + "<alternativetext>\nTEXT\tA connector\n", stream);
            Assert.Contains("TEXT\tStep two", stream);
            Assert.Contains(Tag + "<oleobject>\n" + Tag + "<alternativetext>\nTEXT\tAn embedded file\n", stream);
            Assert.Contains(Tag + "<address>\nTEXT\thttp://example.org/ole\n", stream);
        }

        [Fact]
        public void MergeWritesTextsAltTextsAndTheNewHyperlinkRelation()
        {
            string stream = Extract().Replace("TEXT\tSecond paragraph", "TEXT\tDeuxième & paragraphe").Replace("TEXT\tA connector", "TEXT\tUn connecteur")
                .Replace("TEXT\thttp://example.com/", "TEXT\thttp://example.fr/").Replace("TEXT\tGo there", "TEXT\tAllez-y")
                .Replace("TEXT\tMember two", "TEXT\tMembre deux").Replace("TEXT\tA picture", "TEXT\tUne image")
                .Replace("TEXT\tStep one", "TEXT\tÉtape un").Replace("TEXT\tAn embedded file", "TEXT\tUn fichier")
                .Replace("TEXT\thttp://example.org/ole", "TEXT\thttp://example.org/objet");
            string[] parts = Merge(stream);
            Assert.Contains("<a:p><a:pPr algn=\"ctr\"/><a:r><a:rPr lang=\"en-US\" b=\"1\"/><a:t>First paragraph</a:t></a:r></a:p><a:p><a:r><a:rPr lang=\"en-US\"/><a:t>Deuxième &amp; paragraphe</a:t></a:r></a:p>", parts[0]);
            Assert.Contains("<a:hlinkClick r:id=\"rId7\" tooltip=\"Allez-y\"", parts[0]);
            Assert.Contains("<a:t>Membre deux</a:t>", parts[0]);
            Assert.Contains("descr=\"Une image\"", parts[0]);
            Assert.Contains("descr=\"Un connecteur\"", parts[0]);
            Assert.Contains("<Relationship Id=\"rId7\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"http://example.fr/\" TargetMode=\"External\"/>", parts[1]);
            Assert.Contains("<a:t>Étape un</a:t>", parts[2]);
            Assert.Contains("altText=\"Un fichier\"", parts[3]);
            Assert.Contains("href=\"http://example.org/objet\"", parts[4]);
        }

        [Fact]
        public void ParagraphFormattingMapsToDrawingUnits()
        {
            string stream = Extract().Replace("<paragraph Alignment=\"center\" ParaType=\"a:pPr\"/>",
                "<paragraph Alignment=\"right\" Indent=\"0.5\" LeftMargin=\"1\" SpaceBefore=\"6\" LineSpacing=\"1.5\" LineSpacingType=\"percent\" Level=\"2\" ParaType=\"a:pPr\"/>");
            Assert.Contains("<a:pPr algn=\"r\" marL=\"914400\" indent=\"457200\" lvl=\"1\"><a:lnSpc><a:spcPct val=\"150000\"/></a:lnSpc><a:spcBef><a:spcPts val=\"600\"/></a:spcBef></a:pPr>", Merge(stream)[0]);
        }

        [Fact]
        public void ShapeCountMismatchIsRefused()
        {
            string stream = Extract();
            int member = stream.IndexOf(Tag + "<autoshape>", stream.IndexOf("<group>"));
            stream = stream.Remove(member, stream.IndexOf("</autoshape>\n", member) + "</autoshape>\n".Length - member);
            Exception exception = Assert.ThrowsAny<Exception>(() => Merge(stream));
            Assert.Contains("mismatch", exception.Message);
        }

        /// <summary>
        /// Makes the source a copy of Drawings.xlsx with texts replaced in that part (old, new, ...).
        /// </summary>
        private void ChangeSource(string name, params string[] replacements)
        {
            string changed = Path.Combine(pipeline.folder, "changed.xlsx");
            File.Copy(source, changed);
            using (ZipArchive zip = ZipFile.Open(changed, ZipArchiveMode.Update))
            {
                string xml;
                using (StreamReader reader = new StreamReader(zip.GetEntry(name).Open()))
                {
                    xml = reader.ReadToEnd();
                }
                zip.GetEntry(name).Delete();
                for (int i = 0; i < replacements.Length; i += 2)
                {
                    xml = xml.Replace(replacements[i], replacements[i + 1]);
                }
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
                {
                    writer.Write(xml);
                }
            }
            source = changed;
        }

        [Fact]
        public void RunTypefacesStayAndAPresetColourIsNotWrittenAsASchemeColour()
        {
            ChangeSource("xl/drawings/drawing1.xml", "<a:rPr lang=\"en-US\" sz=\"1100\"/><a:t>Member two", "<a:rPr lang=\"en-US\" sz=\"1100\"><a:solidFill>"
                + "<a:prstClr val=\"black\"/></a:solidFill><a:ea typeface=\"Serif EA\"/><a:cs typeface=\"Sans CS\"/></a:rPr><a:t>Member two");
            Assert.Contains("<a:rPr lang=\"en-US\"><a:ea typeface=\"Serif EA\"/><a:cs typeface=\"Sans CS\"/></a:rPr><a:t>Member two", Merge(Extract())[0]);
        }
    }
}
