/*
 * Holds one run's character formatting, mostly as raw strings, and renders it in two forms.
 * GetRunPropertiesXml writes a SpreadsheetML rPr for cell rich text, and GetShapeRunPropertiesXml
 * writes a DrawingML a:rPr for shape text. Both skip unset values and return "" when nothing is
 * written, so callers can leave the element out. Colour is the subtle part: SetThemeColor records
 * a theme index with its resolved colour, and AppendColor writes the theme reference back only
 * while FontColor still equals that colour. Attribute writing in the drawing form reuses
 * CParaFormatting.Append.
 */
using System.Text;
using Office12.Excel.Common;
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
        /// <summary>
        /// Used only as a last colour fallback, and only when greater than zero, so index 0 can
        /// never be written.
        /// </summary>
        private int indexedFontColor;
        private string fontScheme;
        /// <summary>
        /// Theme index recorded by SetThemeColor; null means no theme colour was recorded.
        /// </summary>
        private string themeColor;
        /// <summary>
        /// The colour the theme index resolved to. AppendColor compares it with fontColor to tell
        /// whether the colour was changed since.
        /// </summary>
        private string themeColorValue;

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
        /// The font scheme (scheme/@val: "minor", "major" or "none").
        /// </summary>
        public string FontScheme
        {
            get { return fontScheme; }
            set { fontScheme = value; }
        }

        /// <summary>
        /// Sets FontColor to the colour that a theme index resolves to and remembers the index, so
        /// that an unchanged colour is written back as the theme reference.
        /// </summary>
        public void SetThemeColor(string index, string value)
        {
            // All three are set together, so right after this call fontColor equals
            // themeColorValue and the theme reference will be written.
            themeColor = index;
            themeColorValue = value;
            fontColor = value;
        }

        /// <summary>
        /// The run properties as SpreadsheetML rPr ("" when nothing is set), children in the order
        /// rFont, charset, family, b, i, strike, color, sz, u, vertAlign, scheme. A FontColor of
        /// digits only is a theme index; six hex digits get the alpha "FF".
        /// </summary>
        public string GetRunPropertiesXml()
        {
            // Children are appended in a fixed order, so the output order depends only on these
            // calls and not on which properties were set.
            StringBuilder xml = new StringBuilder();
            AppendValue(xml, "rFont", fontName);
            AppendValue(xml, "charset", charSet);
            AppendValue(xml, "family", fontFamily);
            AppendToggle(xml, "b", isBold);
            AppendToggle(xml, "i", isItalic);
            AppendToggle(xml, "strike", strike);
            AppendColor(xml);
            AppendValue(xml, "sz", fontSize);
            // The value is normalised first. For example, "dbl" gives <u val="double"/>, while
            // "single" or any unknown value gives the bare <u/>.
            if (!string.IsNullOrEmpty(underLine))
            {
                string value = GetUnderlineValue(underLine);
                xml.Append(value == "single" ? "<u/>" : "<u val=\"" + value + "\"/>");
            }
            // Only these three values are written; any other baseLine value is dropped silently.
            if (baseLine == "superscript" || baseLine == "subscript" || baseLine == "baseline")
            {
                AppendValue(xml, "vertAlign", baseLine);
            }
            AppendValue(xml, "scheme", fontScheme);
            // An empty builder gives "" and not an empty rPr element.
            return xml.Length == 0 ? "" : "<rPr>" + xml + "</rPr>";
        }

        private void AppendColor(StringBuilder xml)
        {
            string attributes = null;
            // For example, after SetThemeColor("4", "FF1F497D") with FontColor untouched this
            // writes theme="4". If FontColor is later set to "1F497D", the values differ and it is
            // written as rgb="FF1F497D".
            if (themeColor != null && fontColor == themeColorValue)
            {
                attributes = " theme=\"" + themeColor + "\"";
            }
            else if (!string.IsNullOrEmpty(fontColor))
            {
                attributes = GetColorAttribute(fontColor);
            }
            // Reached when fontColor is empty or GetColorAttribute could not read it.
            if (attributes == null && indexedFontColor > 0)
            {
                attributes = " indexed=\"" + indexedFontColor + "\"";
            }
            // With no colour attribute the tint is dropped too, as there is nothing for it to
            // modify.
            if (attributes == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(fontTintColor))
            {
                // The tint follows whichever colour attribute was chosen, theme, rgb or indexed.
                attributes += " tint=\"" + Utility.ConvertHTMLEntityToXMLEntity(fontTintColor) + "\"";
            }
            xml.Append("<color" + attributes + "/>");
        }

        /// <summary>
        /// Up to five digits give a theme reference ("01" is theme 1), six or eight hex digits an
        /// ARGB value and the system colours windowText and window their RGB value; anything else
        /// gives null.
        /// </summary>
        private static string GetColorAttribute(string color)
        {
            // The length test keeps an all-digit six-character value such as "123456" for the rgb
            // branch below. int.Parse drops leading zeros, so "01" becomes theme="1".
            if (IsMadeOf(color, "0123456789") && color.Length < 6)
            {
                return " theme=\"" + int.Parse(color) + "\"";
            }
            if (color == "windowText")
            {
                return " rgb=\"FF000000\"";
            }
            if (color == "window")
            {
                return " rgb=\"FFFFFFFF\"";
            }
            // Case is normalised: "1f497d" gives rgb="FF1F497D", and an eight-digit value keeps
            // its own alpha.
            if (IsMadeOf(color, "0123456789ABCDEFabcdef") && (color.Length == 6 || color.Length == 8))
            {
                return " rgb=\"" + (color.Length == 6 ? "FF" : "") + color.ToUpperInvariant() + "\"";
            }
            // Null lets AppendColor fall back to the indexed colour or write no color element.
            return null;
        }

        /// <summary>
        /// Maps "dbl" onto "double" and passes the accounting styles and "none" through. Every
        /// other value, null included, becomes "single".
        /// </summary>
        private static string GetUnderlineValue(string value)
        {
            switch (value)
            {
                case "double":
                case "dbl":
                    return "double";
                case "singleAccounting":
                case "doubleAccounting":
                case "none":
                    return value;
                default:
                    return "single";
            }
        }

        /// <summary>
        /// "1", "on" or "true" write the bare element; "0", "off" or "false" write val="0".
        /// </summary>
        private static void AppendToggle(StringBuilder xml, string element, string value)
        {
            // Any other value, null or empty included, writes nothing, so the property is simply
            // left out.
            if (value == "1" || value == "on" || value == "true")
            {
                xml.Append("<" + element + "/>");
            }
            else if (value == "0" || value == "off" || value == "false")
            {
                xml.Append("<" + element + " val=\"0\"/>");
            }
        }

        private static void AppendValue(StringBuilder xml, string element, string value)
        {
            // Null and empty values are skipped. Others go through
            // Utility.ConvertHTMLEntityToXMLEntity before being placed in the attribute.
            if (!string.IsNullOrEmpty(value))
            {
                xml.Append("<" + element + " val=\"" + Utility.ConvertHTMLEntityToXMLEntity(value) + "\"/>");
            }
        }

        /// <summary>
        /// An empty string gives false, so "" is never taken as a theme index or hex colour. The
        /// callers check for null or empty before calling.
        /// </summary>
        private static bool IsMadeOf(string value, string characters)
        {
            foreach (char c in value)
            {
                if (characters.IndexOf(c) < 0)
                {
                    return false;
                }
            }
            return value.Length > 0;
        }

        /// <summary>
        /// The run properties in drawing units as a:rPr ("" when nothing is set): a colour of six
        /// hex digits as srgbClr, any other as schemeClr; the fonts as latin, ea and cs.
        /// </summary>
        public string GetShapeRunPropertiesXml()
        {
            // Attributes go through CParaFormatting.Append, which skips null and empty values, so
            // unset properties add nothing.
            StringBuilder attributes = new StringBuilder();
            CParaFormatting.Append(attributes, "lang", lang);
            CParaFormatting.Append(attributes, "altLang", altLang);
            CParaFormatting.Append(attributes, "sz", fontSize);
            // Bold and italic are normalised to "1" or "0"; unrecognised values give null and are
            // left out.
            CParaFormatting.Append(attributes, "b", GetShapeToggle(isBold));
            CParaFormatting.Append(attributes, "i", GetShapeToggle(isItalic));
            CParaFormatting.Append(attributes, "u", underLine);
            CParaFormatting.Append(attributes, "strike", strike);
            CParaFormatting.Append(attributes, "cap", capsType);
            // Zero counts as unset, so spc="0" or baseline="0" can never be written. The invariant
            // culture keeps a '.' decimal separator whatever the thread culture is.
            CParaFormatting.Append(attributes, "spc", spacing == 0 ? null : spacing.ToString(System.Globalization.CultureInfo.InvariantCulture));
            CParaFormatting.Append(attributes, "baseline", baseLineOffset == 0 ? null : baseLineOffset.ToString(System.Globalization.CultureInfo.InvariantCulture));
            StringBuilder children = new StringBuilder();
            AppendShapeColor(children, "solidFill", fontColor);
            AppendShapeColor(children, "uFill", underLineColor);
            AppendTypeFace(children, "latin", fontName);
            // Without a CFontType no ea or cs typeface is written.
            AppendTypeFace(children, "ea", fontType == null ? null : fontType.EATypeFace);
            AppendTypeFace(children, "cs", fontType == null ? null : fontType.CSTypeFace);
            if (attributes.Length == 0 && children.Length == 0)
            {
                return "";
            }
            // The element is self-closed when there are no fill or typeface children.
            return "<a:rPr" + attributes + (children.Length == 0 ? "/>" : ">" + children + "</a:rPr>");
        }

        private static string GetShapeToggle(string value)
        {
            // Same truth table as AppendToggle, but returns the attribute value: "1", "0" or null
            // when unrecognised.
            return value == "1" || value == "on" || value == "true" ? "1" : value == "0" || value == "off" || value == "false" ? "0" : null;
        }

        private static void AppendShapeColor(StringBuilder xml, string element, string color)
        {
            if (string.IsNullOrEmpty(color))
            {
                return;
            }
            // Only six hex digits count as srgbClr. Anything else, including an eight-digit ARGB
            // value, goes out unchanged as schemeClr; for example "1F497D" gives srgbClr and
            // "accent1" gives schemeClr.
            string fill = "<a:" + (IsMadeOf(color, "0123456789ABCDEFabcdef") && color.Length == 6 ? "srgbClr" : "schemeClr") + " val=\"" + Utility.ConvertHTMLEntityToXMLEntity(color) + "\"/>";
            // The underline colour is nested one level deeper, inside a:uFill, and every other
            // element gets a plain a:solidFill.
            xml.Append(element == "uFill" ? "<a:uFill><a:solidFill>" + fill + "</a:solidFill></a:uFill>" : "<a:solidFill>" + fill + "</a:solidFill>");
        }

        private static void AppendTypeFace(StringBuilder xml, string element, string typeFace)
        {
            if (!string.IsNullOrEmpty(typeFace))
            {
                xml.Append("<a:" + element + " typeface=\"" + Utility.ConvertHTMLEntityToXMLEntity(typeFace) + "\"/>");
            }
        }

        /// <summary>
        /// Chart labels are bold by default, so a run without bold says so explicitly.
        /// </summary>
        public void SetChartLabelDefaultFontBoldValue()
        {
            // Overwrites any earlier bold value. "0" then renders as <b val="0"/> in the cell form
            // and b="0" in the drawing form.
            isBold = "0";
        }
    }
}
