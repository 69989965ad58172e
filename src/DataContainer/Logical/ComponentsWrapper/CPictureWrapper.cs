/*
 * Wraps the physical picture as a drawing object, with alt text and a hyperlink from
 * AShapeWrapper. AddToParent files it with the other shapes of whatever parent it gets, including
 * a worksheet's cell shapes. Both Accept overloads route it to VisitPicture unless the visitor is
 * null.
 */
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CPictureWrapper : AShapeWrapper
    {
        private CPicture picture;

        public CPicture Picture
        {
            get { return picture; }
            set { picture = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitPicture(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitPicture(this);
            }
        }
    }
}
