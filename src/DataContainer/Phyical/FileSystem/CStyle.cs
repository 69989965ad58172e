/*
 * Holds a single CStyleDetail, settable and readable, on an AFileSystem subclass; nothing is
 * validated or copied.
 */
namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CStyle : AFileSystem
    {
        private CStyleDetail styleCollection;

        public CStyleDetail StyleCollection
        {
            get { return styleCollection; }
            set { styleCollection = value; }
        }
    }
}
