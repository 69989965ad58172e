/*
 * Holds one comment: its cell, its author and its text stream. GetXmlString borrows the
 * shared-string writer to render the text.
 */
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

        /// <summary>
        /// The comment's text element, its runs written as a shared string's are.
        /// </summary>
        public override string GetXmlString()
        {
            CSharedStringobject text = new CSharedStringobject();
            text.ContentStreamCollection = contentStream;
            string xml = text.GetXmlString();
            // Strips the leading <si> and trailing </si> by length, so the shared-string output
            // must start and end with them. For example, "<si><t>Hi</t></si>" (18 chars) gives
            // Substring(4, 9) = "<t>Hi</t>", which is returned as "<text><t>Hi</t></text>".
            return "<text>" + xml.Substring("<si>".Length, xml.Length - "<si></si>".Length) + "</text>";
        }
    }
}
