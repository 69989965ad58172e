using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CTextBox : AShape
    {
        private ArrayList paraCollection;

        public ArrayList ParaCollection
        {
            get { return paraCollection; }
            set { paraCollection = value; }
        }
    }
}
