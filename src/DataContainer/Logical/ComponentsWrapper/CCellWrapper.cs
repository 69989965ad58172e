/*
 * Carries one cell's logical data: an emptiness flag, its content, a sheet hyperlink, the physical
 * cell, its comment and a location id. Both Accept overloads hand the cell to the visitor's
 * VisitCell, so the visitor, not this class, decides how the cell is copied or written.
 */
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.Factory;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CCellWrapper : AComponentsWrapper
    {
        /// <summary>
        /// This is false until set, because the field has no initializer.
        /// </summary>
        private bool isEmpty;
        private AResourceWrapper cellContent;
        private AResourceWrapper sheetHlink;
        private CCell cell;
        private CCommentWrapper commentWrapper;
        private string locationId;

        public bool IsEmpty
        {
            get { return isEmpty; }
            set { isEmpty = value; }
        }

        public AResourceWrapper CellContent
        {
            get { return cellContent; }
            set { cellContent = value; }
        }

        public AResourceWrapper SheetHlink
        {
            get { return sheetHlink; }
            set { sheetHlink = value; }
        }

        public CCell Cell
        {
            get { return cell; }
            set { cell = value; }
        }

        public CCommentWrapper CommentWrapper
        {
            get { return commentWrapper; }
            set { commentWrapper = value; }
        }

        public string LocationId
        {
            get { return locationId; }
            set { locationId = value; }
        }

        /// <summary>
        /// Passes the target wrapper through unchanged. A null visitor makes the call do nothing
        /// rather than raise an error.
        /// </summary>
        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitCell(this, targetWrapper);
            }
        }

        /// <summary>
        /// Has the same null guard as the dual-visitor overload, but serves the output-building
        /// visitor, which takes no target.
        /// </summary>
        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitCell(this);
            }
        }
    }
}
