/*
 * Plain holder for one header or footer section: the Segment string saying which part it fills and
 * the CContainerStream carrying its content. Both properties read and write their fields directly,
 * with no checks.
 */
using Office12.Excel.DataContainer.Phyical.ContentStream;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CHeaderFooterSummay : AComponents
    {
        private CContainerStream contentStreamCollection;
        private string segment;

        /// <summary>
        /// The section: FactoryConst SEGMENT_LEFT, SEGMENT_CENTER or SEGMENT_RIGHT.
        /// </summary>
        public string Segment
        {
            get { return segment; }
            set { segment = value; }
        }

        public CContainerStream ContentStreamCollection
        {
            get { return contentStreamCollection; }
            set { contentStreamCollection = value; }
        }
    }
}
