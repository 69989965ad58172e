using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CWorkSheet : AFileSystem
    {
        private ArrayList rowCollection;
        private ArrayList sheetHlinkCollection;
        private Hashtable refObjectCollection;

        public ArrayList RowCollection
        {
            get { return rowCollection; }
            set { rowCollection = value; }
        }

        public ArrayList SheetHlinkCollection
        {
            get { return sheetHlinkCollection; }
            set { sheetHlinkCollection = value; }
        }

        public Hashtable RefObjectCollection
        {
            get { return refObjectCollection; }
            set { refObjectCollection = value; }
        }
    }
}
