/*
 * Wraps a physical text box with its paragraph pieces, along with the alt text and hyperlink from
 * AShapeWrapper. AddToParent files it among its parent's shapes like any non-OLE drawing object.
 * Both Accept overloads route it to VisitTextBox unless the visitor is null.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CTextBoxWrapper : AShapeWrapper
    {
        /// <summary>
        /// This is an untyped list that stays null until set.
        /// </summary>
        private ArrayList paraCollection;
        private CTextBox textBox;

        public ArrayList ParaCollection
        {
            get { return paraCollection; }
            set { paraCollection = value; }
        }

        public CTextBox TextBox
        {
            get { return textBox; }
            set { textBox = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitTextBox(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitTextBox(this);
            }
        }
    }
}
