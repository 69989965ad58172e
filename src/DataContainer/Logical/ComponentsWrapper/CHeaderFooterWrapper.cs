using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CHeaderFooterWrapper : AComponentsWrapper
    {
        private ArrayList hfSummaryCollection;

        public ArrayList HFSummaryCollection
        {
            get { return hfSummaryCollection; }
            set { hfSummaryCollection = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitHeaderFooter(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitHeaderFooter(this);
            }
        }
    }
}
