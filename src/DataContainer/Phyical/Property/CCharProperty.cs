/*
 * Pairs a run's text, Content, with the CCharFormatting that styles it; either may be null.
 */
using Office12.Excel.DataContainer.Phyical.Formatting;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Property
{
    public class CCharProperty : AResource
    {
        private string content;
        private CCharFormatting charFormatting;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public CCharFormatting CharFormatting
        {
            get { return charFormatting; }
            set { charFormatting = value; }
        }
    }
}
