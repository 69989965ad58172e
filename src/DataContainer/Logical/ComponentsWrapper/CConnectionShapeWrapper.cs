/*
 * Carries a connection shape to the visitors that build output. Both Accept overloads hand the
 * wrapper to the visitor's VisitConnectionShape, and a null visitor makes them do nothing.
 */
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    /// <summary>
    /// Purpose: Wrapper class to carry the relevant information of ConnectionShape object to the next level.
    /// </summary>
    public class CConnectionShapeWrapper: AShapeWrapper
    {
        private CConnectionShape m_cxnShape;

        /// <summary>
        /// Null until set; the Accept methods pass the wrapper on without checking it.
        /// </summary>
        public CConnectionShape ConnectionShape
        {
            get { return m_cxnShape; }
            set { m_cxnShape = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup trgPresentationWrapper)
        {
            if (dualVisitor != null)
            {
                // The target wrapper is passed on as given, without a cast.
                dualVisitor.VisitConnectionShape(this, trgPresentationWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitConnectionShape(this);
            }
        }
    }
}
