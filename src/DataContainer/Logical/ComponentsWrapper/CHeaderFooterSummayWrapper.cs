using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CHeaderFooterSummayWrapper : AComponentsWrapper
    {
        private ArrayList contentStreamCollection;
        private CHeaderFooterSummay headerFooterSummay;

        public ArrayList ContentStreamCollection
        {
            get { return contentStreamCollection; }
            set { contentStreamCollection = value; }
        }

        public CHeaderFooterSummay HeaderFooterSummay
        {
            get { return headerFooterSummay; }
            set { headerFooterSummay = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitHeaderFooterSummary(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitHeaderFooterSummary(this);
            }
        }

        public void RemoveDefaultFormatting(CCharPropertyWrapper defaultCharProp, ArrayList runCollection)
        {
        }

        public void RemoveRepeatedFormatttingInfo(CCharPropertyWrapper defaultCharProp, ArrayList runCollection)
        {
        }
    }
}
