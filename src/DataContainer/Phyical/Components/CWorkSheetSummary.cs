namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CWorkSheetSummary : AComponents
    {
        private string sheetName;
        private bool isHidden;
        private string rId;
        private string fileName;

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        public bool IsHidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }

        /// <summary>
        /// The relationship id of the sheet part in the workbook's .rels.
        /// </summary>
        public string RId
        {
            get { return rId; }
            set { rId = value; }
        }

        /// <summary>
        /// The sheet part's file name as the controller names parts ("sheet1.xml",
        /// "macrosheets_sheet1.xml", "ChartSheet_sheet1.xml"); set once the workbook's relations
        /// are attached.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
    }
}
