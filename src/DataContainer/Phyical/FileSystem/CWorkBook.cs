using System.Collections;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Phyical.Components;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CWorkBook : AFileSystem
    {
        private Hashtable sheetSummaryCollection;
        private ArrayList sheetSummaryList;
        private ArrayList sheetName;

        /// <summary>
        /// The sheet summaries keyed by their part's file name (see CWorkSheetSummary.FileName);
        /// rebuilt from SheetSummaryList whenever RelationsTable is set.
        /// </summary>
        public Hashtable SheetSummaryCollection
        {
            get { return sheetSummaryCollection; }
            set { sheetSummaryCollection = value; }
        }

        /// <summary>
        /// The sheet summaries in workbook order.
        /// </summary>
        public ArrayList SheetSummaryList
        {
            get { return sheetSummaryList; }
            set { sheetSummaryList = value; }
        }

        /// <summary>
        /// The workbook's defined names (CDefinedName) in document order.
        /// </summary>
        public ArrayList SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        /// <summary>
        /// Setting the relations resolves each summary's part file name from its r:id.
        /// </summary>
        public override Hashtable RelationsTable
        {
            get { return base.RelationsTable; }
            set
            {
                base.RelationsTable = value;
                BuildSheetSummaryCollection();
            }
        }

        private void BuildSheetSummaryCollection()
        {
            if (sheetSummaryCollection == null)
            {
                sheetSummaryCollection = new Hashtable();
            }
            else
            {
                sheetSummaryCollection.Clear();
            }
            Hashtable relations = base.RelationsTable;
            if (sheetSummaryList == null || relations == null)
            {
                return;
            }
            foreach (CWorkSheetSummary summary in sheetSummaryList)
            {
                CRelation relation = summary.RId == null ? null : relations[summary.RId] as CRelation;
                if (relation == null || string.IsNullOrEmpty(relation.Target))
                {
                    continue;
                }
                summary.FileName = GetPartFileName(relation.Target);
                sheetSummaryCollection[summary.FileName] = summary;
            }
        }

        /// <summary>
        /// "worksheets/sheet1.xml" gives "sheet1.xml", "macrosheets/sheet1.xml"
        /// "macrosheets_sheet1.xml" and "chartsheets/sheet1.xml" "ChartSheet_sheet1.xml", as the
        /// controller names the parts it loads.
        /// </summary>
        private static string GetPartFileName(string target)
        {
            string path = target.Replace('\\', '/');
            string fileName = Utility.getFileName(path);
            if (path.Contains("chartsheets/"))
            {
                return "ChartSheet_" + fileName;
            }
            if (path.Contains("macrosheets/"))
            {
                return "macrosheets_" + fileName;
            }
            if (path.Contains("dialogsheets/"))
            {
                return "dialogsheets_" + fileName;
            }
            return fileName;
        }
    }
}
