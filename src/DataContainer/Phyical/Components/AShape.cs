using Office12.Excel.DataContainer.Phyical.Property;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// Base of the drawing objects, each with its alternative text and hyperlink.
    /// </summary>
    public abstract class AShape : AComponents
    {
        private string id;
        private CAltTextProperty altText;
        private CObjectHLink hlink;

        /// <summary>
        /// The object's id in its part (cNvPr/@id; for OLE objects the VML shape id).
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public CAltTextProperty AltText
        {
            get { return altText; }
            set { altText = value; }
        }

        public CObjectHLink Hlink
        {
            get { return hlink; }
            set { hlink = value; }
        }

        public virtual string GetAlternativeTextXmlString()
        {
            return (altText == null || altText.Content == null) ? "" : altText.Content;
        }

        public virtual string GetHyperLinkXmlString()
        {
            return hlink == null ? "" : hlink.GetHyperLinkXmlString();
        }
    }
}
