namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CSheetHlink : AComponents
    {
        private string cellSpan;
        private string rId;
        private string target;
        private string screenTip;
        private string type;

        public string CellSpan
        {
            get { return cellSpan; }
            set { cellSpan = value; }
        }

        public string RId
        {
            get { return rId; }
            set { rId = value; }
        }

        public string Target
        {
            get { return target; }
            set { target = value; }
        }

        public string ScreenTip
        {
            get { return screenTip; }
            set { screenTip = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
