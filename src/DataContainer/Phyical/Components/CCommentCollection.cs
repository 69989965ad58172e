using Office12.Excel.DataContainer.Phyical.ContentStream;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CCommentCollection : AComponents
    {
        private string cellId;
        private string author;
        private CContainerStream contentStream;

        public string CellId
        {
            get { return cellId; }
            set { cellId = value; }
        }

        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        public CContainerStream ContentStream
        {
            get { return contentStream; }
            set { contentStream = value; }
        }
    }
}
