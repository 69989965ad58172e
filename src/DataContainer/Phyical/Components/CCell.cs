/*
 * Holds one cell's data: its reference, shared-string id, style index, hidden flag and the table
 * column it belongs to. Values are stored unchecked; StyleId starts at 0, IsHidden at false, and
 * the others at null.
 */
namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CCell : AComponents
    {
        private bool isHidden;
        private string stringId;
        private int styleId;
        private CTableColumn refTableColumn;
        private string cellId;

        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }

        /// <summary>
        /// StringId is a string, not an int as StyleId is.
        /// </summary>
        public string StringId
        {
            get { return stringId; }
            set { stringId = value; }
        }

        public int StyleId
        {
            get { return styleId; }
            set { styleId = value; }
        }

        public CTableColumn RefTableColumn
        {
            get { return refTableColumn; }
            set { refTableColumn = value; }
        }

        /// <summary>
        /// The cell reference, e.g. "A1".
        /// </summary>
        public string CellId
        {
            get { return cellId; }
            set { cellId = value; }
        }
    }
}
