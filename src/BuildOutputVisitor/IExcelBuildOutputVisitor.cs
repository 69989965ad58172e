/*
 * Declares one Visit method for each kind of workbook item: worksheets, chart and macro sheets,
 * cells, headers and footers, comments, OLE objects, shapes, pictures, charts and SmartArt. An
 * implementation decides how each kind reaches the output.
 */
using Office12.Excel.DataContainer.Logical;

namespace Office12.Excel.BuildOutputVisitor
{
    /// <summary>
    /// Walks the logical wrappers of a parsed workbook and sends them to the output.
    /// </summary>
    public interface IExcelBuildOutputVisitor
    {
        /// <summary>
        /// Every method takes the same IExcelLogicalMarkup parameter, so the kind of item is told
        /// by which method is called, not by the parameter's type.
        /// </summary>
        void VisitWorkSheet(IExcelLogicalMarkup wrapper);
        void VisitHeaderFooter(IExcelLogicalMarkup wrapper);
        void VisitCell(IExcelLogicalMarkup wrapper);
        void VisitHeaderFooterSummary(IExcelLogicalMarkup wrapper);
        void VisitOLEObject(IExcelLogicalMarkup wrapper);
        void VisitComment(IExcelLogicalMarkup wrapper);
        void VisitShapeGroup(IExcelLogicalMarkup wrapper);
        void VisitShape(IExcelLogicalMarkup wrapper);
        void VisitTextBox(IExcelLogicalMarkup wrapper);
        void VisitWordArt(IExcelLogicalMarkup wrapper);
        void VisitConnectionShape(IExcelLogicalMarkup wrapper);
        void VisitPicture(IExcelLogicalMarkup wrapper);
        void VisitChart(IExcelLogicalMarkup wrapper);
        void VisitSmartArt(IExcelLogicalMarkup wrapper);
        void VisitChartSheet(IExcelLogicalMarkup wrapper);
        void VisitMacroSheet(IExcelLogicalMarkup wrapper);
    }
}
