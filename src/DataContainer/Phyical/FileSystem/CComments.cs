using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CComments : AFileSystem
    {
        private ArrayList commentCollection;

        public ArrayList CommentCollection
        {
            get { return commentCollection; }
            set { commentCollection = value; }
        }
    }
}
