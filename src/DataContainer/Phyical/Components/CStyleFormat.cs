/*
 * Holds a single character formatting for a style; the property passes straight through to its
 * field.
 */
using Office12.Excel.DataContainer.Phyical.Formatting;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CStyleFormat : AComponents
    {
        private CCharFormatting charFormat;

        public CCharFormatting CharFormat
        {
            get { return charFormat; }
            set { charFormat = value; }
        }
    }
}
