/*
 * Wraps a physical WordArt object with its paragraph pieces, along with the alt text and hyperlink
 * from AShapeWrapper. Like the text box, it holds its text as an untyped list. Both Accept
 * overloads route it to VisitWordArt and do nothing when the visitor is null.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CWordArtWrapper : AShapeWrapper
    {
        /// <summary>
        /// This is null until set, and nothing checks what the list holds.
        /// </summary>
        private ArrayList paraCollection;
        private CWordArt wordArt;

        public ArrayList ParaCollection
        {
            get { return paraCollection; }
            set { paraCollection = value; }
        }

        public CWordArt WordArt
        {
            get { return wordArt; }
            set { wordArt = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitWordArt(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitWordArt(this);
            }
        }
    }
}
