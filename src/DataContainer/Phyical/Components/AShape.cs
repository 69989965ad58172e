using Office12.Excel.DataContainer.Phyical.Property;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// Base of the drawing objects, each with its alternative text and hyperlink.
    /// </summary>
    public abstract class AShape : AComponents
    {
        private CAltTextProperty altText;
        private CObjectHLink hlink;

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
