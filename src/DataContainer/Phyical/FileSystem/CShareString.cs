using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CShareString : AFileSystem
    {
        private ArrayList stringobjectCollection;

        public ArrayList StringobjectCollection
        {
            get { return stringobjectCollection; }
            set { stringobjectCollection = value; }
        }
    }
}
