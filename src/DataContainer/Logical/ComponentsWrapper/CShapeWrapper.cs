/*
 * Wraps a physical shape and its text, held as an untyped list of paragraph pieces, along with the
 * alt text and hyperlink from AShapeWrapper. Both Accept overloads route it to VisitShape and do
 * nothing for a null visitor.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CShapeWrapper : AShapeWrapper
    {
        /// <summary>
        /// This is null until set, and the element types are not checked here.
        /// </summary>
        private ArrayList paraCollection;
        private CShape shape;

        public ArrayList ParaCollection
        {
            get { return paraCollection; }
            set { paraCollection = value; }
        }

        public CShape Shape
        {
            get { return shape; }
            set { shape = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitShape(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitShape(this);
            }
        }
    }
}
