/*
 * Wraps a physical SmartArt object and its data list, along with the alt text and hyperlink from
 * AShapeWrapper. Both Accept overloads route it to VisitSmartArt and skip a null visitor.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CSmartArtWrapper : AShapeWrapper
    {
        /// <summary>
        /// AShapeWrapper.AddToParent calls Add on this list directly, not through
        /// Utility.AddToList. The list must therefore be set before any child is filed under this
        /// object, or that call throws.
        /// </summary>
        private ArrayList smartArtDataWrapper;
        private CSmartArt smartArt;

        public ArrayList SmartArtDataWrapper
        {
            get { return smartArtDataWrapper; }
            set { smartArtDataWrapper = value; }
        }

        public CSmartArt SmartArt
        {
            get { return smartArt; }
            set { smartArt = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitSmartArt(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitSmartArt(this);
            }
        }
    }
}
