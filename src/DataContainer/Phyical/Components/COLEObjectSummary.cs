namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class COLEObjectSummary : AShape
    {
        private string id;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
