/*
 * Wraps a physical shape group and the drawing objects inside it. When a child's AddToParent is
 * given this group as its parent, the child joins ShapeCollection, so groups inside groups build a
 * tree of wrappers. Both Accept overloads route the group to VisitShapeGroup and skip a null
 * visitor.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CShapeGroupWrapper : AShapeWrapper
    {
        /// <summary>
        /// AddToParent stores back whatever list Utility.AddToList returns for it.
        /// </summary>
        private ArrayList shapeCollection;
        private CShapeGroup shapeGrp;

        public ArrayList ShapeCollection
        {
            get { return shapeCollection; }
            set { shapeCollection = value; }
        }

        public CShapeGroup ShapeGrp
        {
            get { return shapeGrp; }
            set { shapeGrp = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitShapeGroup(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitShapeGroup(this);
            }
        }
    }
}
