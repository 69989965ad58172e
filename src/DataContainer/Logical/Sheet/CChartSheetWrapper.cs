/*
 * Wraps a chart sheet, adding its CChartSheet and a shape list to everything a worksheet wrapper
 * holds. Both Accept overrides send the visitor to its chart-sheet method instead of the worksheet
 * one.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.Sheet
{
    public class CChartSheetWrapper : CWorkSheetWrapper
    {
        private CChartSheet chartSheet;
        private ArrayList shapeCollection;

        public CChartSheet ChartSheet
        {
            get { return chartSheet; }
            set { chartSheet = value; }
        }

        public ArrayList ShapeCollection
        {
            get { return shapeCollection; }
            set { shapeCollection = value; }
        }

        /// <summary>
        /// Overrides the worksheet dispatch so a dual visitor reaches VisitChartSheet; a null
        /// visitor is ignored rather than throwing.
        /// </summary>
        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitChartSheet(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitChartSheet(this);
            }
        }
    }
}
