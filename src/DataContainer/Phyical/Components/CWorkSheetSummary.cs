namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CWorkSheetSummary : AComponents
    {
        private string sheetName;
        private bool isHidden;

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
    }
}
