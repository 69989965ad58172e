/*
 * Holds one alt-text string, Content, on an AResource subclass, unvalidated.
 */
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Property
{
    public class CAltTextProperty : AResource
    {
        private string content;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
