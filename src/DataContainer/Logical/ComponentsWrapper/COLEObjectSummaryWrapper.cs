/*
 * Wraps the physical OLE object summary as a drawing object. As an AShapeWrapper it gains alt
 * text, a hyperlink and AddToParent, which files it under a worksheet's OLE summary list instead
 * of the worksheet's cell shapes. Both Accept overloads go to VisitOLEObject and ignore a null
 * visitor.
 */
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class COLEObjectSummaryWrapper : AShapeWrapper
    {
        private COLEObjectSummary ole;

        public COLEObjectSummary OLE
        {
            get { return ole; }
            set { ole = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitOLEObject(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitOLEObject(this);
            }
        }
    }
}
