/*
 * One sheet row: an untyped ArrayList of cells and a hidden flag. The properties only store and
 * return their fields, so either may be left unset.
 */
using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CRow : AComponents
    {
        private ArrayList cellCollection;
        private bool isHidden;

        public ArrayList CellCollection
        {
            get { return cellCollection; }
            set { cellCollection = value; }
        }

        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }
    }
}
