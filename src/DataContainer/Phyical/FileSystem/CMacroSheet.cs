/*
 * A macro sheet part with its rows, a table of referenced objects and a header and footer table.
 * All three are plain field access, so each stays null unless it is set.
 */
using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CMacroSheet : AFileSystem
    {
        private ArrayList rowCollection;
        private Hashtable refObjectCollection;
        private Hashtable headerFooter;

        public ArrayList RowCollection
        {
            get { return rowCollection; }
            set { rowCollection = value; }
        }

        public Hashtable RefObjectCollection
        {
            get { return refObjectCollection; }
            set { refObjectCollection = value; }
        }

        public Hashtable HeaderFooter
        {
            get { return headerFooter; }
            set { headerFooter = value; }
        }
    }
}
