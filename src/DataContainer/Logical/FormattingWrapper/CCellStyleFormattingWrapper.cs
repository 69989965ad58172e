/*
 * Carries one run's character formatting as plain fields. Most values are strings, FontSize and
 * Spacing are doubles, and nothing here validates or converts them. The East Asian and
 * complex-script typefaces live inside the FontType object, and EATypeFace and CSTypeFace reach
 * it, creating it on first write. GetClone copies every field into a new wrapper.
 */
using Office12.Excel.DataContainer.Phyical.Formatting;

namespace Office12.Excel.DataContainer.Logical.FormattingWrapper
{
    public class CCellStyleFormattingWrapper
    {
        private string lang;
        private string altLang;
        private string fontName;
        private string fontColor;
        private string fontTintColor;
        private double fontSize;
        /// <summary>
        /// Bold and italic are held as text, not bool, so callers compare strings; both fields
        /// start null.
        /// </summary>
        private string isBold;
        private string isItalic;
        private string underLine;
        private string underLineColor;
        private string baseLine;
        private string strike;
        private double spacing;
        private int baseLineOffset;
        private string capsType;
        /// <summary>
        /// Null until FontType is assigned or EATypeFace or CSTypeFace is written; both typeface
        /// properties read and write through this object.
        /// </summary>
        private CFontType fontType;
        private bool equalizeCharHeight;
        private int indexedFontColor;
        private string charSet;
        private string fontFamily;
        private bool isChartLabelFormatting;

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

        public double FontSize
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

        public string BaseLine
        {
            get { return baseLine; }
            set { baseLine = value; }
        }

        public string Strike
        {
            get { return strike; }
            set { strike = value; }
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

        public string CapsType
        {
            get { return capsType; }
            set { capsType = value; }
        }

        public CFontType FontType
        {
            get { return fontType; }
            set { fontType = value; }
        }

        /// <summary>
        /// FontType's East Asian and complex-script typefaces, so the stream's cf tag carries them.
        /// </summary>
        public string EATypeFace
        {
            // With no FontType yet there is no typeface to read, so the getter returns null
            // instead of throwing NullReferenceException.
            get { return fontType == null ? null : fontType.EATypeFace; }
            // Creates the CFontType on first write and stores it in fontType before setting the
            // typeface, so later reads of EATypeFace or FontType see that same object. An existing
            // FontType is reused, so its other values stay.
            set { (fontType = fontType ?? new CFontType()).EATypeFace = value; }
        }

        public string CSTypeFace
        {
            get { return fontType == null ? null : fontType.CSTypeFace; }
            // Uses the same lazy creation as EATypeFace: whichever of the two is written first
            // creates the CFontType they share.
            set { (fontType = fontType ?? new CFontType()).CSTypeFace = value; }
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

        public bool IsChartLabelFormatting
        {
            get { return isChartLabelFormatting; }
            set { isChartLabelFormatting = value; }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Strings and numbers are copied, but the clone and
        /// the original hold the same CFontType, so writing EATypeFace or CSTypeFace on either one
        /// changes both while FontType is non-null. Each side creates its own CFontType on a later
        /// write only if FontType was null.
        /// </summary>
        public CCellStyleFormattingWrapper GetClone()
        {
            return (CCellStyleFormattingWrapper)MemberwiseClone();
        }
    }
}
