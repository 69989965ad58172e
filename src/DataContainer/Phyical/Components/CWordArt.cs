using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CWordArt : AShape
    {
        private ArrayList paraCollection;

        public ArrayList ParaCollection
        {
            get { return paraCollection; }
            set { paraCollection = value; }
        }
    }
}
