using System.Collections;
using System.Collections.Generic;
using Drarovex.Interop.FilterFrameworkComApi;
using ExcelFilter.Excel.PlugInFilter.LabelPieces;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Logical.FormattingWrapper;

namespace Office12.Excel.PlugInFilter.LabelPieces
{
    /// <summary>
    /// Represents a tagLabelPiece class that represents a tag.It derives from ALabelPiece base class.
    /// </summary>
    public class TagLabelPiece : ALabelPiece
    {
        #region Private Member variables

        /// <summary>
        /// Private member variable to hold m_strDisplayText value.
        /// </summary>
        private string m_strDisplayText;

        /// <summary>
        /// Private member variable to hold m_strTagContent value.
        /// </summary>
        private string m_strTagContent = null;

        /// <summary>
        /// Private member variable to hold m_eStartEdge value.
        /// </summary>
        private ffTagEdge m_eStartEdge;

        /// <summary>
        /// Private member variable to hold m_eEndEdge value.
        /// </summary>
        private ffTagEdge m_eEndEdge;

        /// <summary>
        /// Private member variable to hold the tag properties.
        /// </summary>
        private TagProperties tagproperties;

        /// <summary>
        /// Weight of the tag.
        /// </summary>
        protected short m_Weight;

        /// <summary>
        /// Private member variable to hold the tag handling value.
        /// </summary>
        private ffTagHandling m_eTagHandling;

        /// <summary>
        /// Minimum font size used when resizing fonts to visible.
        /// </summary>
        private byte m_minFontSize;

        /// <summary>
        /// Maximum font size used when resizing fonts to visible.
        /// </summary>
        private byte m_maxFontSize = byte.MaxValue;
        #endregion


        public int GetWeight()
        {
            return this.m_Weight;
        }

        public TagProperties GetTagProperty()
        {
            return tagproperties;
        }

        #region Constructor
        /// <summary>
        /// Overloaded constructor
        /// Constructs the TagLabelPiece with given tagContent, displayText and tagType.
        /// </summary>
        /// <param name="tagContent">content of the tag.</param>
        /// <param name="displayText">display text associated with tag</param>
        /// <param name="tagType">type of tag</param>
        public TagLabelPiece(string tagContent, string displayText, short tagType)
        {
            //Create tag properties.
            tagproperties = new TagPropertiesClass();
            //Set the tags with the tag parameters.
            SetTagProperties(tagContent, displayText, tagType);
        }

        /// <summary>
        /// Overloaded constructor.
        /// Constructs the TagLabelPiece with a given TagProperties.
        /// </summary>
        /// <param name="tagProperties">Object that holds the tag properties.</param>
        public TagLabelPiece(TagProperties tagProperties)
        {
            this.m_strDisplayText = tagProperties.DisplayText;
            this.m_strTagContent = tagProperties.TagContent;
            this.m_eStartEdge = tagProperties.StartEdge;
            this.m_eEndEdge = tagProperties.EndEdge;
            this.tagproperties = tagProperties;
            this.m_eTagHandling = tagProperties.TagHandling;
            //After Initializing properties, set the display text from the tag content.
            SetDisplayText();
            //CorrectEndEdge Corrects the end edge with a "/" found as the last charracter in the Tag.
            CorrectEndEdge();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Derives the element name from the raw tag content. For example "&lt;row r=\"12\"
        /// ht=\"17.25\"&gt;" gives "row" and "&lt;/cell&gt;" gives "cell". The content must have at
        /// least two characters.
        /// </summary>
        public void SetDisplayText()
        {
            //For Correction if the tag string is :- "<row r="12" ht="17.25" customHeight="1">"
            string tagStr = m_strTagContent;
            this.m_strDisplayText = tagStr.Remove(0, 1);
            if (this.m_strDisplayText.IndexOf("/") == 0)
            {
                this.m_strDisplayText = this.m_strDisplayText.Remove(0, 1);
            }
            // The index is cast to short, so positions above 32767 would wrap around.
            short index = (short)tagStr.IndexOf(" ");
            if (index != -1)
            {
                // The space index is taken from the original string, so subtracting one makes up
                // for the leading '<' already removed. When the tag is a close tag ("</x y>"), the
                // extra removed '/' shifts the cut one character too far.
                this.m_strDisplayText = this.m_strDisplayText.Substring(0, index - " ".Length);
            }
            else
            {
                // With no attributes, the trailing '>' is removed, and then a trailing '/' from a
                // self-closing form such as "<br/>" is removed too.
                this.m_strDisplayText = this.m_strDisplayText.Remove(this.m_strDisplayText.Length - 1, 1);
                if (this.m_strDisplayText.IndexOf("/") == this.m_strDisplayText.Length - 1)
                {
                    this.m_strDisplayText = this.m_strDisplayText.Remove(this.m_strDisplayText.Length - 1, 1);
                }
            }

        }

        /// <summary>
        /// When the content ends in "/&gt;", the end edge is reopened, which turns an opening tag
        /// into a standalone one. It must run after the edges have been copied from the tag
        /// properties.
        /// </summary>
        public void CorrectEndEdge()
        {
            // LastIndexOf returns -1 when "/>" is absent. Only a one-character content would then
            // equal Length - 2.
            int lastIndex = m_strTagContent.LastIndexOf("/>");
            if (lastIndex == (m_strTagContent.Length - "/>".Length))
            {
                this.m_eEndEdge = ffTagEdge.ffTagEdgeOpen;
            }
        }

        /// <summary>
        /// The edges decide which weight table is used. An end edge of Close means an opening tag,
        /// a start edge of Close means a closing tag, and anything else counts as standalone.
        /// </summary>
        public override void SetWeight()
        {
            // Tag is an open tag
            if ( this.m_eEndEdge == ffTagEdge.ffTagEdgeClose)
            {
                
                    m_Weight = TagConst.GetOpenTagWeight(this.m_strDisplayText);

            }
            // Tag is a close tag
            else if ( this.m_eStartEdge == ffTagEdge.ffTagEdgeClose)
            {

                    m_Weight = TagConst.GetCloseTagWeight(this.m_strDisplayText);

            }
            // Tag is a standalone a tag
            else
            {

                    m_Weight = TagConst.GetStandaloneTagWeight(this.m_strDisplayText);

            }
        }

        /// <summary>
        /// Identifies whether itis Open tag with single type close tag.
        /// </summary>
        /// <returns>bool - true if open tag</returns>
        public bool IsOpenTag()
        {
            if (this.m_eStartEdge == ffTagEdge.ffTagEdgeOpen && this.m_eEndEdge == ffTagEdge.ffTagEdgeClose)
            {
                return true;
            }
            return false;
        }

        public bool IsExternalTag()
        {
            if (this.IsOpenTag() && this.m_eTagHandling == ffTagHandling.ffTagExternal)
            {
                return true;
            }
            return false;
        }

        public bool IsExternalCloseTag()
        {
            if (this.IsCloseTag() && this.m_eTagHandling == ffTagHandling.ffTagExternal)
            {
                return true;
            }
            return false;
        }

        public bool IsInternalTag()
        {
            if (this.m_eTagHandling == ffTagHandling.ffTagInternal)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// "br" counts as a segment start whatever its edges are. Every other name in the list must
        /// also be an open tag. The comparison is case-sensitive and ordinal-like.
        /// </summary>
        public bool IsItSegmentOpenTag()
        {
            if (this.m_strDisplayText.CompareTo("br") == 0)
            {
                return true;
            }

            if (!this.IsOpenTag())
            {
                return false;
            }

            if (   this.m_strDisplayText.CompareTo("name") == 0
                || this.m_strDisplayText.CompareTo("cell") == 0
                || this.m_strDisplayText.CompareTo("cf") == 0
                || this.m_strDisplayText.CompareTo("comment") == 0
                || this.m_strDisplayText.CompareTo("leftfooter") == 0
                || this.m_strDisplayText.CompareTo("leftheader") == 0
                || this.m_strDisplayText.CompareTo("rightfooter") == 0
                || this.m_strDisplayText.CompareTo("rightheader") == 0
                || this.m_strDisplayText.CompareTo("centerfooter") == 0
                || this.m_strDisplayText.CompareTo("centerheader") == 0
                || this.m_strDisplayText.CompareTo("textbox") == 0
                || this.m_strDisplayText.CompareTo("autoshape") == 0
                || this.m_strDisplayText.CompareTo("alternativetext") == 0
                || this.m_strDisplayText.CompareTo("group") == 0
                || this.m_strDisplayText.CompareTo("wordart") == 0
				|| this.m_strDisplayText.CompareTo("hyperlink") == 0
				|| this.m_strDisplayText.CompareTo("address") == 0
				|| this.m_strDisplayText.CompareTo("screentip") == 0
				|| this.m_strDisplayText.CompareTo("emailsubject") == 0
				|| this.m_strDisplayText.CompareTo("chartshape") == 0
                || this.m_strDisplayText.CompareTo("chartsheet") == 0
                || this.m_strDisplayText.CompareTo("title") == 0
                || this.m_strDisplayText.CompareTo("x-axis") == 0
                || this.m_strDisplayText.CompareTo("y-axis") == 0
                || this.m_strDisplayText.CompareTo("z-axis") == 0)
            {
                return true;
            }
            return false;

        }

        public void SetBold(bool isBold)
        {
            if (isBold)
            {
                tagproperties.Formatting.Bold = ffValue.ffValueOn;
            }
            else
            {
                tagproperties.Formatting.Bold = ffValue.ffValueOff;
            }
        }

        public void SetItalic(bool isItalic)
        {
            if (isItalic)
            {
                tagproperties.Formatting.Italic = ffValue.ffValueOn;
            }
            else
            {
                tagproperties.Formatting.Italic = ffValue.ffValueOff;
            }
        }

        public void SetUnderline(bool isUnderline)
        {
            if (isUnderline)
            {
                tagproperties.Formatting.Underline = ffValue.ffValueOn;
            }
            else
            {
                tagproperties.Formatting.Underline = ffValue.ffValueOff;
            }
        }

        public void SetFontSize(byte fontSize)
        {
            tagproperties.Formatting.FontSize = fontSize;
        }

        /// <summary>
        /// An empty font name leaves the formatting unchanged. When mapping is "On" or "Default",
        /// the name is applied only if the table maps it, so an unmapped font keeps its current
        /// name. Any other mapping value applies the name as given.
        /// </summary>
        public void SetFontName(string fontName, string fontMapping, Hashtable fontTable)
        {
            if (fontName.Length < 1)
            {
                return;
            }

            if (fontMapping == "On" || fontMapping == "Default")
            {
                if (fontTable != null && fontTable.Contains(fontName))
                {
                    tagproperties.Formatting.FontName = (string)fontTable[fontName];
                    return;
                }
            }
            else
            {
                tagproperties.Formatting.FontName = fontName;
            }
        }


        /// <summary>
        /// Sets the color for fonts having property "color" in tags of chartsheet parts(chart1.xml etc)
        /// </summary>
        /// <param name="RGBValue"></param>
        public void SetColor(string RGBValue)
        {
            // Reorders the hex pairs of RRGGBB or AARRGGBB into BBGGRR, with any alpha byte
            // dropped. For example "FF0000" becomes "0000FF", which is 0x0000FF. Other lengths,
            // and parse errors, leave the colour unchanged.
            try
            {
                string colorHexValue = "";
                if (RGBValue.Length == 6)
                {
                    colorHexValue = RGBValue.Substring(4, 2) + RGBValue.Substring(2, 2) + RGBValue.Substring(0, 2);
                }
                else if (RGBValue.Length == 8)
                {
                    colorHexValue =  RGBValue.Substring(6, 2) + RGBValue.Substring(4, 2) + RGBValue.Substring(2, 2);
                }
                if (!string.IsNullOrEmpty(colorHexValue))
                {
                    tagproperties.Formatting.Colour = uint.Parse(colorHexValue, System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Sets the postion for subscript and suerscript 
        /// </summary>
        /// <param name="charPosition">Specifies the relative baseline shift for this run in half-points</param>
        public void SetPosition(int charPosition)
        {
            // A value of zero sets nothing, so a super/subscript position already set is kept.
            if (charPosition > 0)
            {
                tagproperties.Formatting.TextPosition = ffTextPosition.ffTextPositionSuperscript;
            }
            if (charPosition < 0)
            {
                tagproperties.Formatting.TextPosition = ffTextPosition.ffTextPositionSubscript;
            }
            
        }

        /// <summary>
        /// Sets the postion for subscript and suerscript for chart1.xml etc
        /// </summary>
        /// <param name="baseLineValue">Specifies the relative baseline shift for fonts in Axises in chartsheet</param>
        public void SetPosition(string baseLineValue)
        {
            // The match is exact and case-sensitive. Other values leave the position unchanged.
            if (baseLineValue == "superscript")
            {
                tagproperties.Formatting.TextPosition = ffTextPosition.ffTextPositionSuperscript;
            }
            if (baseLineValue == "subscript")
            {
                tagproperties.Formatting.TextPosition = ffTextPosition.ffTextPositionSubscript;
            }

        }


        /// <summary>
        /// Writes both the COM tag properties and the cached members, because later checks read
        /// only the members. An unknown tagType leaves the edges and handling as they are.
        /// </summary>
        public void SetTagProperties(string tagContent, string displayText, short tagType)
        {
            //Set the content and display text initially.
            tagproperties.TagContent = tagContent;
            tagproperties.DisplayText = displayText;

            //Put the displaytxt as well to member variables
            this.m_strTagContent = tagContent;
            this.m_strDisplayText = displayText;

            //Based on the type set the properties.
            switch ((TagConst.TagType)tagType)
            {
                case TagConst.TagType.TAG_EXTERNAL_OPEN:
                    tagproperties.StartEdge = ffTagEdge.ffTagEdgeOpen;
                    tagproperties.EndEdge = ffTagEdge.ffTagEdgeClose;
                    tagproperties.TagHandling = ffTagHandling.ffTagExternal;
                    break;
                case TagConst.TagType.TAG_EXTERNAL_CLOSE:
                    tagproperties.StartEdge = ffTagEdge.ffTagEdgeClose;
                    tagproperties.EndEdge = ffTagEdge.ffTagEdgeOpen;
                    tagproperties.TagHandling = ffTagHandling.ffTagExternal;
                    break;
                case TagConst.TagType.TAG_EXTERNAL_STANDALONE:
                    tagproperties.StartEdge = ffTagEdge.ffTagEdgeOpen;
                    tagproperties.EndEdge = ffTagEdge.ffTagEdgeOpen;
                    tagproperties.TagHandling = ffTagHandling.ffTagExternal;
                    break;
                case TagConst.TagType.TAG_INTERNAL_OPEN:
                    tagproperties.StartEdge = ffTagEdge.ffTagEdgeOpen;
                    tagproperties.EndEdge = ffTagEdge.ffTagEdgeClose;
                    tagproperties.TagHandling = ffTagHandling.ffTagInternal;
                    break;
                case TagConst.TagType.TAG_INTERNAL_CLOSE:
                    tagproperties.StartEdge = ffTagEdge.ffTagEdgeClose;
                    tagproperties.EndEdge = ffTagEdge.ffTagEdgeOpen;
                    tagproperties.TagHandling = ffTagHandling.ffTagInternal;
                    break;
                case TagConst.TagType.TAG_INTERNAL_STANDALONE:
                    tagproperties.StartEdge = ffTagEdge.ffTagEdgeOpen;
                    tagproperties.EndEdge = ffTagEdge.ffTagEdgeOpen;
                    tagproperties.TagHandling = ffTagHandling.ffTagInternal;
                    break;
            }
            this.m_eStartEdge = tagproperties.StartEdge;
            this.m_eEndEdge = tagproperties.EndEdge;
            this.m_eTagHandling = tagproperties.TagHandling;
        }

        /// <summary>
        /// Quantises each channel to 0 (below 128) or 128, so the colour is shown no lighter than
        /// mid grey. For example "FFC040" gives "808000". Text that does not parse gives black.
        /// </summary>
        private static string GetDarkenedLightColours(string fontColor)
        {
            uint colorUint = 0;

            try
            {
                colorUint = uint.Parse(fontColor, System.Globalization.NumberStyles.HexNumber);

            }
            catch (System.Exception ex)
            {
                //In case the value in header footer is say 'Automatic', we default to black.
                return "000000";
            }


            uint red = TagLabelPiece.getRed(colorUint);
            uint green = TagLabelPiece.getGreen(colorUint);
            uint blue = TagLabelPiece.GetBlue(colorUint);

            uint newRed = 0;
            uint newGreen = 0;
            uint newBlue = 0;

            // The lower-bound checks are always true for uint. Only the 128 threshold decides the
            // outcome.
            if ((red >= 0) && (red < 128))
                newRed = 0;  //black
            if ((green >= 0) && (green < 128))
                newGreen = 0; //black
            if ((blue >= 0)  && (blue < 128))
                newBlue = 0; //black

            if ((red >= 128) && (red <= 255))
                newRed = 128; //grey
            if ((green >= 128) && (green <= 255))
                newGreen = 128; //grey
            if ((blue >= 128) && (blue <= 255))
                newBlue = 128; //grey

            string rhex = string.Format("{0:x2}", newRed); //return hex lowercase representation
            string ghex = string.Format("{0:x2}", newGreen); //return hex lowercase representation
            string bhex = string.Format("{0:x2}", newBlue); //return hex lowercase representation

            return rhex + ghex + bhex;
        }

        private static uint getRed(uint fontColor)
        {
            // Takes bits 16 to 23 of an RRGGBB value, and ignores any alpha byte above them.
            return (fontColor & 0x00ff0000) >> 16;
        }

        private static uint getGreen(uint fontColor)
        {
            return (fontColor & 0x0000ff00) >> 8;
        }

        private static uint GetBlue(uint fontColor)
        {
            return fontColor & 0x000000ff;
        }


        #endregion

        #region Private  Methods
        /// <summary>
        /// Identifies whether it is a close tag.
        /// </summary>
        /// <returns>bool – true if close tag</returns>
        public bool IsCloseTag()
        {
            if (this.m_eStartEdge == ffTagEdge.ffTagEdgeClose && this.m_eEndEdge == ffTagEdge.ffTagEdgeOpen)
            {
                return true;
            }
            return false;
        }

        public bool IsCfOpenTag()
        {
            if (this.IsInternalOpenTag() && this.m_strDisplayText.Equals("cf"))
            {
                return true;
            }
            return false;
        }

        public bool IsWorkSheetOpenTag()
        {
            if (this.IsExternalTag() && this.m_strDisplayText.Equals("worksheet"))
            {
                return true;
            }
            return false;
        }

        public bool IsWorkSheetCloseTag()
        {
            if (this.IsCloseTag() && this.m_strDisplayText.Equals("worksheet"))
            {
                return true;
            }
            return false;
        }

        public bool IsChartSheetOpenTag()
        {
            if (this.IsExternalTag() && this.m_strDisplayText.Equals("chartsheet"))
            {
                return true;
            }
            return false;
        }

        public bool IsChartSheetCloseTag()
        {
            if (this.IsCloseTag() && this.m_strDisplayText.Equals("chartsheet"))
            {
                return true;
            }
            return false;
        }

        public bool IsCellOpenTag()
        {
            if (this.IsExternalTag() && this.m_strDisplayText.Equals("cell"))
            {
                return true;
            }
            return false;
        }

        public bool IsCellCloseTag()
        {
            if (this.IsCloseTag() && this.m_strDisplayText.Equals("cell"))
            {
                return true;
            }
            return false;
        }

        public bool IsInternalOpenTag()
        {
            if (this.IsInternalTag() && this.IsOpenTag())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Clamps the size into the configured minimum and maximum. A setting that does not parse
        /// keeps the previously cached bound, which starts at 0 for the minimum and 255 for the
        /// maximum. With a minimum of 8 and a maximum of 72, a size of 0 becomes 8 and 100 becomes 72.
        /// </summary>
        private byte ResizeFontToVisible(byte fontSize, SettingWrapper settingWrapper)
        {
            try
            {
                m_minFontSize = System.Convert.ToByte(settingWrapper.MinFontSize);
            }
            catch (System.Exception e)
            {
            }
            try
            {
                m_maxFontSize = System.Convert.ToByte(settingWrapper.MaxFontSize);
            }
            catch (System.Exception e)
            {
            }

            // Uses <= so a missing size (0) is lifted to the minimum.
            if (fontSize <= m_minFontSize)
            {
                return m_minFontSize;
            }
            else if (fontSize > m_maxFontSize)
            {
                return m_maxFontSize;
            }
            else
            {
                return fontSize;
            }
        }
        /// <summary>
        /// Order matters. The size and colour are adapted first, and only then are they applied
        /// when DisplayFormatting is "On" or "Default". Any other value, including "Off", leaves
        /// the tag unformatted.
        /// </summary>
        public void ApplyFormatting(CCellStyleFormattingWrapper charFormat, SettingWrapper settingWrapper)
        {
            //No formatting should be applied to Tags
            if (settingWrapper.DisplayFormatting == "Off")
            {
                return;
            }

            // Stays 0 when there is no format, the size is zero, or conversion fails.
            byte fontSize = 0;
            try
            {
                if (charFormat != null && charFormat.FontSize != 0)
                {
                    fontSize = System.Convert.ToByte(charFormat.FontSize);
                }
            }
            catch (System.Exception e)
            {
            }
            //==== Implement font adaptation 
            if (settingWrapper.FontAdaptation == "AllToSingleSize")
            {
                // This conversion is not guarded, so a single size that is not numeric or lies
                // outside 0 to 255 throws.
                fontSize = System.Convert.ToByte(settingWrapper.SingleSize);
            }
            if (settingWrapper.FontAdaptation == "ResizeToVisible"
                || settingWrapper.FontAdaptation == "Default")
            {
                fontSize = ResizeFontToVisible(fontSize, settingWrapper);
            }
            // Black is the fallback for "AllToBlack", and also when no colour adaptation applies.
            string fontColor =  "000000";
            if (settingWrapper.ColorAdaptation == "AllToBlack")
            {
                fontColor = "000000";
            }
            if (settingWrapper.ColorAdaptation == "DarkenedLightColours"
                || settingWrapper.ColorAdaptation == "Default")
            {
                if (charFormat != null && charFormat.FontColor != null)
                {
                    fontColor = GetDarkenedLightColours(charFormat.FontColor);
                }
            }
            if (settingWrapper.ColorAdaptation == "Off" && charFormat != null)
            {
                // This can be null. SetColor is only reached when the format colour is not null.
                fontColor = charFormat.FontColor;
            }
            
            //Apply formatting to tag 

            if (settingWrapper.DisplayFormatting == "On"
                || settingWrapper.DisplayFormatting == "Default")
            {
                bool isBold = false;
                bool isItalic = false;

                if (charFormat != null)
                {
                    // Bold, like italic, is on for "on" or "1".
                    if (charFormat.IsBold != null && (charFormat.IsBold.Equals("on") || charFormat.IsBold.Equals("1")))
                    {
                        isBold = true;
                        SetBold(isBold);
                    }
                    else
                    {
                        isBold = false;
                        SetBold(isBold);
                    }

                    if (charFormat.IsItalic != null)
                    {
                        if (charFormat.IsItalic.Equals("on") || charFormat.IsItalic.Equals("1"))
                        {
                            isItalic = true;
                            SetItalic(isItalic);
                        }
                        else
                        {
                            isItalic = false;
                            SetItalic(isItalic);
                        }
                    }
                    else
                    {
                        isItalic = false;
                        SetItalic(isItalic);
                    }

                    // Underline is only ever switched on here, never explicitly off.
                    if (charFormat.UnderLine != null && !(charFormat.UnderLine.Equals("off")))
                    {
                        SetUnderline(true);
                    }
                    SetFontSize(fontSize);

                    if (charFormat.FontColor != null)
                    {
                        SetColor(fontColor);
                    }

                    if (charFormat.FontName != null)
                    {
                        SetFontName(charFormat.FontName, settingWrapper.FontMapping, settingWrapper.FontMappingRules);
                    }

                    if (charFormat.BaseLine != null)
                    {
                        SetPosition(charFormat.BaseLine);
                    }
                    
                }
            }
        }
        #endregion
    }
}
