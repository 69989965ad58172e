/*
 * Holds paragraph formatting for drawing text on top of the CCharRun base and renders it in
 * GetXmlString. A paragraph built as a break mark renders only as a:br. Anything else becomes an
 * a:pPr with attributes first and then line spacing, paragraph spacing and bullet children. Emu
 * and AppendSpacing round numbers and drop zero values, and Append is the null-skipping attribute
 * writer that CCharFormatting also calls.
 */
using System;
using System.Globalization;
using System.Text;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Phyical.ContentStream;
using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Formatting
{
    public class CParaFormatting : CCharRun
    {
        private string alignment;
        private string bulletColor;
        private string bulletFace;
        private string bulletChar;
        private int bulletSize;
        private string bulletStartValue;
        private string bulletType;
        private string bulletTypeFace;
        private CEndParaProperty endParaProp;
        private string hAlign;
        private double indent;
        private double leftMargin;
        private double rightMargin;
        private int level;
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

        public CEndParaProperty EndParaProp
        {
            get { return endParaProp; }
            set { endParaProp = value; }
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

        public CParaFormatting()
        {
        }

        /// <summary>
        /// A paragraph mark of the given kind, e.g. "a:br" for a line break inside a run list.
        /// </summary>
        public CParaFormatting(string paraType)
        {
            // Compared with FactoryConst.PARABREAK_NODE in GetXmlString, where a match turns the
            // whole object into a line break.
            this.paraType = paraType;
        }

        /// <summary>
        /// The paragraph mark in drawing units: "&lt;a:br/&gt;" for a line break, else the a:pPr
        /// element ("" when nothing is set), children in schema order.
        /// </summary>
        public string GetXmlString()
        {
            // A break returns at once, so no other property of a break object is ever written.
            if (paraType == FactoryConst.PARABREAK_NODE)
            {
                return "<a:br/>";
            }
            StringBuilder attributes = new StringBuilder();
            Append(attributes, "algn", alignment);
            // Zero margins and indents give null from Emu and are left out; other values are
            // rounded to whole numbers.
            Append(attributes, "marL", Emu(leftMargin));
            Append(attributes, "marR", Emu(rightMargin));
            Append(attributes, "indent", Emu(indent));
            // Level 0 counts as unset and is not written.
            Append(attributes, "lvl", level == 0 ? null : level.ToString(CultureInfo.InvariantCulture));
            Append(attributes, "defTabSz", Emu(tabSize));
            StringBuilder children = new StringBuilder();
            if (!string.IsNullOrEmpty(lineSpacing))
            {
                // The type picks spcPct or spcPts. The value goes out as given, with no rounding
                // or escaping.
                children.Append("<a:lnSpc><a:" + (lineSpacingType == FactoryConst.PARA_LINESPACE_TYPE ? "spcPct" : "spcPts") + " val=\"" + lineSpacing + "\"/></a:lnSpc>");
            }
            // Only positive spacing is written; zero and negative values are dropped.
            AppendSpacing(children, "spcBef", spaceBefore);
            AppendSpacing(children, "spcAft", spaceAfter);
            // Any non-null colour is written, even an empty one, and it is inserted without
            // escaping.
            if (bulletColor != null)
            {
                children.Append("<a:buClr><a:srgbClr val=\"" + bulletColor + "\"/></a:buClr>");
            }
            if (bulletSize > 0)
            {
                children.Append("<a:buSzPct val=\"" + bulletSize + "\"/>");
            }
            if (bulletTypeFace != null)
            {
                children.Append("<a:buFont typeface=\"" + Utility.ConvertHTMLEntityToXMLEntity(bulletTypeFace) + "\"/>");
            }
            // Auto-numbering takes precedence. It writes bulletType and adds startAt only when a
            // start value is set; a character bullet also needs bulletChar, or no bullet element
            // is written.
            if (bulletFace == FactoryConst.BULLET_NUMBER_TYPE)
            {
                children.Append("<a:buAutoNum type=\"" + bulletType + "\"" + (bulletStartValue == null ? "" : " startAt=\"" + bulletStartValue + "\"") + "/>");
            }
            else if (bulletFace == FactoryConst.BULLET_NORMAL_TYPE && bulletChar != null)
            {
                children.Append("<a:buChar char=\"" + Utility.ConvertHTMLEntityToXMLEntity(bulletChar) + "\"/>");
            }
            // Nothing set gives "" rather than an empty pPr, so the caller can leave the element
            // out.
            if (attributes.Length == 0 && children.Length == 0)
            {
                return "";
            }
            return "<a:pPr" + attributes + (children.Length == 0 ? "/>" : ">" + children + "</a:pPr>");
        }

        /// <summary>
        /// Math.Round rounds halves to even here, so 2.5 gives "2" and 3.5 gives "4". Negative
        /// values stay, so an indent of -228600 gives "-228600".
        /// </summary>
        private static string Emu(double value)
        {
            return value == 0 ? null : Math.Round(value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// For example, a value of 12.6 gives &lt;a:spcBef&gt;&lt;a:spcPts
        /// val="13"/&gt;&lt;/a:spcBef&gt;.
        /// </summary>
        private static void AppendSpacing(StringBuilder xml, string element, double value)
        {
            if (value > 0)
            {
                xml.Append("<a:" + element + "><a:spcPts val=\"" + Math.Round(value).ToString(CultureInfo.InvariantCulture) + "\"/></a:" + element + ">");
            }
        }

        /// <summary>
        /// Each attribute carries its own leading space, so the output can follow the element name
        /// directly. Null and empty values write nothing.
        /// </summary>
        internal static void Append(StringBuilder xml, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                xml.Append(" " + name + "=\"" + Utility.ConvertHTMLEntityToXMLEntity(value) + "\"");
            }
        }
    }
}
