/*
 * Declares a paired walk in which each of its seventeen methods takes a source wrapper and the
 * target wrapper at the same place. They cover the same kinds that CExcelOutputVisitor visits one
 * at a time. Only the collection method is typed to CDocumentCollectionWrapper. Every other method
 * takes IExcelLogicalMarkup, so an implementation must cast each argument to the kind its method
 * names, as CExcelOutputVisitor does.
 */
using Office12.Excel.DataContainer.Logical;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    /// <summary>
    /// Visits a source wrapper together with the target wrapper at the same position.
    /// </summary>
    public interface IDualVisitor
    {
        void VisitWrapperCollection(CDocumentCollectionWrapper srcCollectionWrapper, CDocumentCollectionWrapper tgtCollectionWrapper);

        void VisitWorkSheet(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        /// <summary>
        /// A header or footer and its summaries are separate visits. Each summary is one section of
        /// a header or footer, which CExcelOutputVisitor reaches through VisitHeaderFooter.
        /// </summary>
        void VisitHeaderFooter(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitCell(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitHeaderFooterSummary(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitOLEObject(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitComment(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitShapeGroup(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitShape(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitTextBox(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitWordArt(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitConnectionShape(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitPicture(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitChart(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitSmartArt(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitChartSheet(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
        void VisitMacroSheet(IExcelLogicalMarkup srcWrapper, IExcelLogicalMarkup tgtWrapper);
    }
}
