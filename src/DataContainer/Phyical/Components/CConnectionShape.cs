/*
 * Physical connection shape that hands itself, with the target wrapper, to the physical-to-logical
 * visitor's VisitConnectionShape and does nothing for a null visitor. Its two string getters
 * return the alternative-text content and the hyperlink's XML, or an empty string when either is
 * missing.
 */
using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// Purpose: To store the information of ConnectionShape object within .Net environment
    /// </summary>

    public class CConnectionShape : AShape
    {
        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            if (plVisitor != null)
            {
                plVisitor.VisitConnectionShape(this, objResource);
            }
        }

        public override string GetAlternativeTextXmlString()
        {
            string xmlString = "";

            if ((AltText != null) && (AltText.Content != null))
            {
                // The content is appended as stored, without escaping.
                xmlString += AltText.Content;
            }

            return xmlString;
        }

        public override string GetHyperLinkXmlString()
        {
            string xmlString = "";

            if (Hlink != null)
            {
                xmlString += Hlink.GetHyperLinkXmlString();
            }

            return xmlString;
        }
    }
}
