using System.Collections;
using Office12.Excel.BuildOutputVisitor;
using Office12.Excel.DataContainer.Logical;

namespace Office12.Excel.PlugInFilter.TranslatedDocumentHandlerComponent
{
    /// <summary>
    /// Turns the logical wrappers of a workbook into the pieces of the stream sent to the host.
    /// </summary>
    public class CExcelOutputVisitor : IExcelBuildOutputVisitor
    {
        private ArrayList pieces = new ArrayList();

        public ArrayList Pieces
        {
            get { return pieces; }
        }

        public void VisitWorkSheet(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitHeaderFooter(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitCell(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitHeaderFooterSummary(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitOLEObject(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitComment(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitShapeGroup(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitShape(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitTextBox(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitWordArt(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitConnectionShape(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitPicture(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitChart(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitSmartArt(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitChartSheet(IExcelLogicalMarkup wrapper)
        {
        }

        public void VisitMacroSheet(IExcelLogicalMarkup wrapper)
        {
        }
    }
}
