/*
 * Holds a paragraph's layout: alignment, bullet settings, margins, indent, spacing, tab size,
 * level and paragraph type, plus the formatting of its end mark in a separate
 * CEndParaFormatWrapper. Values are stored as given with no checks. String fields start null and
 * numeric fields start at zero, so an unset margin and a margin of zero look the same.
 */
namespace Office12.Excel.DataContainer.Logical.FormattingWrapper
{
    public class CFigureStyleFormattingWrapper
    {
        /// <summary>
        /// Alignment, HAlign and VAlign are three independent strings; setting one changes neither
        /// of the others.
        /// </summary>
        private string alignment;
        private string bulletColor;
        private string bulletFace;
        private string bulletChar;
        /// <summary>
        /// An int, unlike the double margins and spacing, so a fractional bullet size cannot be
        /// stored here.
        /// </summary>
        private int bulletSize;
        private string bulletStartValue;
        private string bulletType;
        private string bulletTypeFace;
        /// <summary>
        /// Held by reference and null until assigned, so callers must check for null before reading
        /// the end mark's values through it.
        /// </summary>
        private CEndParaFormatWrapper endParaFormatWrap;
        private string hAlign;
        private double indent;
        private double leftMargin;
        private double rightMargin;
        /// <summary>
        /// Starts at zero and has no range check here.
        /// </summary>
        private int level;
        /// <summary>
        /// Line spacing is text kept apart from LineSpacingType; both are stored as given, and
        /// nothing here ties the value to its type.
        /// </summary>
        private string lineSpacing;
        private string lineSpacingType;
        private double spaceAfter;
        private double spaceBefore;
        private double tabSize;
        private string vAlign;
        private string paraType;

        public string Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        public string BulletColor
        {
            get { return bulletColor; }
            set { bulletColor = value; }
        }

        public string BulletFace
        {
            get { return bulletFace; }
            set { bulletFace = value; }
        }

        public string BulletChar
        {
            get { return bulletChar; }
            set { bulletChar = value; }
        }

        public int BulletSize
        {
            get { return bulletSize; }
            set { bulletSize = value; }
        }

        public string BulletStartValue
        {
            get { return bulletStartValue; }
            set { bulletStartValue = value; }
        }

        public string BulletType
        {
            get { return bulletType; }
            set { bulletType = value; }
        }

        public string BulletTypeFace
        {
            get { return bulletTypeFace; }
            set { bulletTypeFace = value; }
        }

        public CEndParaFormatWrapper EndParaFormatWrap
        {
            get { return endParaFormatWrap; }
            set { endParaFormatWrap = value; }
        }

        public string HAlign
        {
            get { return hAlign; }
            set { hAlign = value; }
        }

        public double Indent
        {
            get { return indent; }
            set { indent = value; }
        }

        public double LeftMargin
        {
            get { return leftMargin; }
            set { leftMargin = value; }
        }

        public double RightMargin
        {
            get { return rightMargin; }
            set { rightMargin = value; }
        }

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public string LineSpacing
        {
            get { return lineSpacing; }
            set { lineSpacing = value; }
        }

        public string LineSpacingType
        {
            get { return lineSpacingType; }
            set { lineSpacingType = value; }
        }

        public double SpaceAfter
        {
            get { return spaceAfter; }
            set { spaceAfter = value; }
        }

        public double SpaceBefore
        {
            get { return spaceBefore; }
            set { spaceBefore = value; }
        }

        public double TabSize
        {
            get { return tabSize; }
            set { tabSize = value; }
        }

        public string VAlign
        {
            get { return vAlign; }
            set { vAlign = value; }
        }

        public string ParaType
        {
            get { return paraType; }
            set { paraType = value; }
        }
    }
}
