using Office12.Excel.DataContainer.Phyical.ContentStream;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CSharedStringobject : AComponents
    {
        private CContainerStream contentStreamCollection;

        public CContainerStream ContentStreamCollection
        {
            get { return contentStreamCollection; }
            set { contentStreamCollection = value; }
        }
    }
}
