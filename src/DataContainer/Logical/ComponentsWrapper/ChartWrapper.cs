/*
 * Carries a chart through the output visitors together with its relationship id, summary, shape
 * list and a previous-collection string. All of these are plain settable fields that start null.
 * Both Accept overloads hand the wrapper to VisitChart and do nothing for a null visitor.
 */
using System.Collections;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.TranslatedDocumentHandlerComponent;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class ChartWrapper : AShapeWrapper
    {
        private string rid;
        private CChartSummaryWrapper chartSummary;
        private Office12.Excel.DataContainer.Phyical.Components.CChart m_Chart;        
        private ArrayList shapeCollection;
        private string previousCollection;

        public string Rid
        {
            get { return rid; }
            set { rid = value; }
        }        

        public CChartSummaryWrapper ChartSummary
        {
            get { return chartSummary; }
            set { chartSummary = value; }
        }

        public Office12.Excel.DataContainer.Phyical.Components.CChart Chart
        {
            get { return m_Chart; }
            set { m_Chart = value; }
        }

        /// <summary>
        /// Untyped list whose contents are not checked here.
        /// </summary>
        public ArrayList ShapeCollection
        {
            get { return shapeCollection; }
            set { shapeCollection = value; }
        }
       
        public string PreviousCollection
        {
            get { return previousCollection; }
            set { previousCollection = value; }
        }

        /// <summary>
        /// This overload passes only the wrapper; the dual overload below also passes a target.
        /// </summary>
        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitChart(this);
            }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                // The target is cast to ChartWrapper, so a target of another type throws
                // InvalidCastException, while a null target reaches the visitor as null.
                dualVisitor.VisitChart(this, (ChartWrapper)targetWrapper);
            }
        }        
    }
}
