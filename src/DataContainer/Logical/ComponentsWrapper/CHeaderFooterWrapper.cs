/*
 * Stands for one header or footer, named by Type, and holds its summaries in an untyped list. Both
 * Accept overloads pass it to VisitHeaderFooter and do nothing for a null visitor.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CHeaderFooterWrapper : AComponentsWrapper
    {
        /// <summary>
        /// This is null until set, and nothing here checks that its entries are summary wrappers.
        /// </summary>
        private ArrayList hfSummaryCollection;
        private string type;

        /// <summary>
        /// The header or footer it stands for (oddHeader ... firstFooter).
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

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

        /// <summary>
        /// The output-building visitor receives only this wrapper, with no target.
        /// </summary>
        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitHeaderFooter(this);
            }
        }
    }
}
