/*
 * Holds the East Asian and complex-script typefaces that CCharFormatting writes as the ea and cs
 * elements of a shape run.
 */
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Formatting
{
    public class CFontType : AResource
    {
        private string eaTypeFace;
        private string csTypeFace;

        public string EATypeFace
        {
            get { return eaTypeFace; }
            set { eaTypeFace = value; }
        }

        public string CSTypeFace
        {
            get { return csTypeFace; }
            set { csTypeFace = value; }
        }
    }
}
