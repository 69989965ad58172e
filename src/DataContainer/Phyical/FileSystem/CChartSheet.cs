/*
 * A chart sheet part that holds only its header and footer table, stored as given.
 */
using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CChartSheet : AFileSystem
    {
        private Hashtable headerFooter;

        public Hashtable HeaderFooter
        {
            get { return headerFooter; }
            set { headerFooter = value; }
        }
    }
}
