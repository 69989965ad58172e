/*
 * A comments part holding the comments and the authors list. Comments refer to authors by position
 * in that list, so reordering or removing authors changes which author a comment names.
 */
using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CComments : AFileSystem
    {
        private ArrayList commentCollection;
        private ArrayList authorCollection;

        public ArrayList CommentCollection
        {
            get { return commentCollection; }
            set { commentCollection = value; }
        }

        /// <summary>
        /// The authors (CAuthor) in the order that authorId counts.
        /// </summary>
        public ArrayList AuthorCollection
        {
            get { return authorCollection; }
            set { authorCollection = value; }
        }
    }
}
