using System;
using Xunit;

namespace ExcelFilter.Tests
{
    /// <summary>
    /// Extract and merge of Data/Charts.xlsx: sheet "Data" with a chart ("Sales by month", axis titles
    /// "Month" and "Amount", series on 'Data', a text box "Peak month" in its user-shapes drawing) and
    /// the chart sheet "Notes" (header "Chart header") whose chart "Trend" (14 pt, not bold by its
    /// paragraph's default, italic by its run) has a series name in an external workbook, [1]Data!$B$1.
    /// After the chart, "Data" has a shape linked to http://example.com/. Data/ChartAreas.xlsx is the
    /// same but for the sheet's name, "R&amp;D", the chart's title, in three runs "Sales", " " and
    /// "by month", its category formula, two areas ('R&amp;D'!$A$2:$A$3,'R&amp;D'!$A$4), and the
    /// shape's link, to #'R&amp;D'!A1.
    /// </summary>
    [Collection("Pipeline")]
    public class ChartTests : IDisposable
    {
        private const string Tag = WorksheetTests.Tag;
        private readonly WorksheetTests pipeline = new WorksheetTests();
        private string source = WorksheetTests.Source("Charts.xlsx");

        public void Dispose()
        {
            pipeline.Dispose();
        }

        private string Extract()
        {
            return pipeline.Extract(source, WorksheetTests.Defaults);
        }

        /// <summary>
        /// Merges the stream and returns the target's two charts, the chart's drawing, workbook.xml and
        /// the sheet's drawing relations.
        /// </summary>
        private string[] Merge(string stream)
        {
            return pipeline.Merge(source, stream, WorksheetTests.Defaults, "xl/charts/chart1.xml", "xl/charts/chart2.xml",
                "xl/drawings/drawing3.xml", "xl/workbook.xml", "xl/drawings/_rels/drawing1.xml.rels");
        }

        private static string Translate(string stream)
        {
            return stream.Replace("TEXT\tSales by month", "TEXT\tVentes par mois").Replace("TEXT\tMonth\n", "TEXT\tMois\n")
                .Replace("TEXT\tAmount", "TEXT\tMontant").Replace("TEXT\tTrend", "TEXT\tTendance").Replace("TEXT\tPeak month", "TEXT\tMois record")
                .Replace("TEXT\tData\n", "TEXT\tDonnées\n").Replace("TEXT\thttp://example.com/", "TEXT\thttp://example.fr/").Replace("TEXT\tNotes\n", "TEXT\tRemarques\n");
        }

        [Fact]
        public void ExtractSendsTheChartSheetTitlesAxisTitlesAndChartShapes()
        {
            string stream = Extract();
            Assert.Contains(Tag + "<chartshape>\n" + Tag + "<title>\nTEXT\tSales by month\n", stream);
            Assert.Contains(Tag + "<x-axis>\nTEXT\tMonth\n", stream);
            Assert.Contains(Tag + "<y-axis>\nTEXT\tAmount\n", stream);
            Assert.Contains(Tag + "<textbox>\n", stream);
            Assert.Contains(Tag + "<chartsheet>\n" + Tag + "<name>\nTEXT\tNotes\n", stream);
            Assert.Contains("<cf Lang=\"en-US\" FontSize=\"14\" IsBold=\"0\" IsItalic=\"1\">\nTEXT\tTrend\n", stream);
            Assert.Contains(Tag + "<centerheader type=\"oddHeader\">\nTEXT\tChart header\n", stream);
        }

        [Fact]
        public void MergeWritesTitlesSheetNamesAndSeriesFormulasOnTheNewSheetName()
        {
            string[] parts = Merge(Translate(Extract()));
            Assert.Contains("<a:p><a:r><a:t>Ventes par mois</a:t></a:r></a:p>", parts[0]);
            Assert.Contains("<a:t>Mois</a:t>", parts[0]);
            Assert.Contains("<a:t>Montant</a:t>", parts[0]);
            Assert.Contains("<c:f>'Données'!B1</c:f>", parts[0]);
            Assert.Contains("<c:f>'Données'!$A$2:$A$4</c:f>", parts[0]);
            Assert.DoesNotContain("'Data'!", parts[0]);
            Assert.Contains("<a:r><a:rPr lang=\"en-US\" sz=\"1400\" b=\"0\" i=\"1\"/><a:t>Tendance</a:t></a:r>", parts[1]);
            Assert.Contains("<a:t>Mois record</a:t>", parts[2]);
            Assert.Contains("<sheet name=\"Remarques\"", parts[3]);
            Assert.Contains("<sheet name=\"Données\"", parts[3]);
            Assert.Contains("Target=\"http://example.fr/\"", parts[4]);
        }

        [Fact]
        public void FormulaToAnExternalWorkbookIsLeftAsItWas()
        {
            string chart = Merge(Translate(Extract()))[1];
            Assert.Contains("<c:f>[1]Data!$B$1</c:f>", chart);
            Assert.Contains("<c:f>'Données'!$B$2:$B$4</c:f>", chart);
        }

        [Fact]
        public void SpaceOnlyRunsStayAndARenameReachesEveryAreaOfAFormulaAndNamesWithEntities()
        {
            source = WorksheetTests.Source("ChartAreas.xlsx");
            string stream = Extract();
            Assert.Contains("<cf Lang=\"en-US\">\nTEXT\t \n", stream);
            string[] parts = Merge(stream.Replace("TEXT\tR&D\n", "TEXT\tR&D <2>\n"));
            Assert.Contains("<a:t> </a:t>", parts[0]);
            Assert.Contains("<c:f>('R&amp;D &lt;2&gt;'!$A$2:$A$3,'R&amp;D &lt;2&gt;'!$A$4)</c:f>", parts[0]);
            Assert.Contains("<c:f>'R&amp;D &lt;2&gt;'!$B$2:$B$4</c:f>", parts[1]);
            Assert.Contains("Target=\"#'R&amp;D &lt;2&gt;'!A1\"", parts[4]);
        }

        [Fact]
        public void ChartLabelCountMismatchIsRefused()
        {
            string stream = Extract();
            int start = stream.IndexOf(Tag + "<x-axis>");
            string label = stream.Substring(start, stream.IndexOf("</x-axis>\n", start) + "</x-axis>\n".Length - start);
            Exception exception = Assert.ThrowsAny<Exception>(() => Merge(stream.Insert(start, label)));
            Assert.Contains("mismatch", exception.Message);
        }
    }
}
