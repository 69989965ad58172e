using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    /// <summary>
    /// Base of the drawing object wrappers: the alternative text and the hyperlink of the object.
    /// </summary>
    public abstract class AShapeWrapper : AComponentsWrapper
    {
        private CContentWrapper altText;
        private AResourceWrapper hlink;

        public CContentWrapper AltText
        {
            get { return altText; }
            set { altText = value; }
        }

        public AResourceWrapper Hlink
        {
            get { return hlink; }
            set { hlink = value; }
        }

        /// <summary>
        /// Adds the object to its parent's list: an OLE object to its sheet's OLE objects, any other
        /// to the sheet's, chart's, group's or diagram's objects. False when the parent holds none.
        /// </summary>
        public bool AddToParent(AResourceWrapper parent)
        {
            if (this is COLEObjectSummaryWrapper && parent is CWorkSheetWrapper)
            {
                ((CWorkSheetWrapper)parent).OleSummaryWrapperCollection = Utility.AddToList(((CWorkSheetWrapper)parent).OleSummaryWrapperCollection, this);
            }
            else if (parent is CMacroSheetWrapper)
            {
                ((CMacroSheetWrapper)parent).ShapeCollection = Utility.AddToList(((CMacroSheetWrapper)parent).ShapeCollection, this);
            }
            else if (parent is CChartSheetWrapper)
            {
                ((CChartSheetWrapper)parent).ShapeCollection = Utility.AddToList(((CChartSheetWrapper)parent).ShapeCollection, this);
            }
            else if (parent is ChartWrapper)
            {
                ((ChartWrapper)parent).ShapeCollection = Utility.AddToList(((ChartWrapper)parent).ShapeCollection, this);
            }
            else if (parent is CWorkSheetWrapper)
            {
                ((CWorkSheetWrapper)parent).CellShapeCollection = Utility.AddToList(((CWorkSheetWrapper)parent).CellShapeCollection, this);
            }
            else if (parent is CShapeGroupWrapper)
            {
                ((CShapeGroupWrapper)parent).ShapeCollection = Utility.AddToList(((CShapeGroupWrapper)parent).ShapeCollection, this);
            }
            else if (parent is CSmartArtWrapper)
            {
                ((CSmartArtWrapper)parent).SmartArtDataWrapper.Add(this);
            }
            else
            {
                return false;
            }
            return true;
        }
    }
}
