/*
 * Holds an inset as a bare string among the pieces of a paragraph.
 */
namespace Office12.Excel.DataContainer.Logical.ContentStreamWrapper
{
    public class CInsetPropertyWrapper : ACharWrapper
    {
        private string content;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
