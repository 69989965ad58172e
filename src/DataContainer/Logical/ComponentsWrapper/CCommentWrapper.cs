/*
 * Holds a cell comment's author and its content, and hands itself to the visitor's VisitComment. A
 * cell links to it through CCellWrapper.CommentWrapper.
 */
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.Factory;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CCommentWrapper : AComponentsWrapper
    {
        /// <summary>
        /// This is typed as one AResourceWrapper, so it holds a single resource.
        /// </summary>
        private AResourceWrapper contentStreamCollection;
        private string author;

        public AResourceWrapper ContentStreamCollection
        {
            get { return contentStreamCollection; }
            set { contentStreamCollection = value; }
        }

        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        /// <summary>
        /// Does nothing when the visitor is null. Otherwise the target wrapper is passed on
        /// unchanged.
        /// </summary>
        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitComment(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitComment(this);
            }
        }
    }
}
