using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Formatting
{
    public class CCharFormatting : AResource
    {
        private string lang;
        private string altLang;
        private string fontName;
        private string fontColor;
        private string fontTintColor;
        private string fontSize;
        private string isBold;
        private string isItalic;
        private string underLine;
        private string underLineColor;
        private string strike;
        private string baseLine;
        private string charSet;
        private string fontFamily;
        private string capsType;
        private bool isFontSchemeClr;
        private bool isUnderlineSchemeClr;
        private double spacing;
        private int baseLineOffset;
        private CFontType fontType;
        private bool equalizeCharHeight;
        private int indexedFontColor;

        public string Lang
        {
            get { return lang; }
            set { lang = value; }
        }

        public string AltLang
        {
            get { return altLang; }
            set { altLang = value; }
        }

        public string FontName
        {
            get { return fontName; }
            set { fontName = value; }
        }

        public string FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }

        public string FontTintColor
        {
            get { return fontTintColor; }
            set { fontTintColor = value; }
        }

        public string FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        public string IsBold
        {
            get { return isBold; }
            set { isBold = value; }
        }

        public string IsItalic
        {
            get { return isItalic; }
            set { isItalic = value; }
        }

        public string UnderLine
        {
            get { return underLine; }
            set { underLine = value; }
        }

        public string UnderLineColor
        {
            get { return underLineColor; }
            set { underLineColor = value; }
        }

        public string Strike
        {
            get { return strike; }
            set { strike = value; }
        }

        public string BaseLine
        {
            get { return baseLine; }
            set { baseLine = value; }
        }

        public string CharSet
        {
            get { return charSet; }
            set { charSet = value; }
        }

        public string FontFamily
        {
            get { return fontFamily; }
            set { fontFamily = value; }
        }

        public string CapsType
        {
            get { return capsType; }
            set { capsType = value; }
        }

        public bool IsFontSchemeClr
        {
            get { return isFontSchemeClr; }
            set { isFontSchemeClr = value; }
        }

        public bool IsUnderlineSchemeClr
        {
            get { return isUnderlineSchemeClr; }
            set { isUnderlineSchemeClr = value; }
        }

        public double Spacing
        {
            get { return spacing; }
            set { spacing = value; }
        }

        public int BaseLineOffset
        {
            get { return baseLineOffset; }
            set { baseLineOffset = value; }
        }

        public CFontType FontType
        {
            get { return fontType; }
            set { fontType = value; }
        }

        public bool EqualizeCharHeight
        {
            get { return equalizeCharHeight; }
            set { equalizeCharHeight = value; }
        }

        public int IndexedFontColor
        {
            get { return indexedFontColor; }
            set { indexedFontColor = value; }
        }

        /// <summary>
        /// Chart labels are bold by default, so a run without bold says so explicitly.
        /// </summary>
        public void SetChartLabelDefaultFontBoldValue()
        {
            isBold = "0";
        }
    }
}
