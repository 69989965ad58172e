using Office12.Excel.BuildOutputVisitor;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.Factory
{
    /// <summary>
    /// Base of every logical wrapper. A wrapper with no visit method of its own is skipped by both
    /// visitors.
    /// </summary>
    public abstract class AResourceWrapper : IExcelLogicalMarkup
    {
        private bool isForPreview;

        public bool IsForPreview
        {
            get { return isForPreview; }
            set { isForPreview = value; }
        }

        public virtual void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
        }

        public virtual void Accept(IExcelBuildOutputVisitor wrapperVisitor)
        {
        }
    }
}
