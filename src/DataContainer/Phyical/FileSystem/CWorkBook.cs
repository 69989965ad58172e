using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CWorkBook : AFileSystem
    {
        private Hashtable sheetSummaryCollection;
        private ArrayList sheetName;

        public Hashtable SheetSummaryCollection
        {
            get { return sheetSummaryCollection; }
            set { sheetSummaryCollection = value; }
        }

        public ArrayList SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }
    }
}
