using System;
using System.Collections;
using Office12.Excel.Common;
using Office12.Excel.Parser;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical.FileSystem;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    /// <summary>
    /// CFontMappingProcessor doing font mapping 
    /// </summary>
    public class CFontMappingProcessor
    {
        /// <summary>
        /// Applies each rule to every style format. An "AllFonts" rule replaces any set font name;
        /// any other rule replaces only fonts whose name equals its key. Rules are applied in table
        /// order, so a later rule can remap a font an earlier rule produced.
        /// </summary>
        public void UpdateStyles(Hashtable FontMappingrules, CStyle Style)
        {
            // No rules, or an empty table, leaves the styles unchanged.
            if(FontMappingrules==null || FontMappingrules.Count ==0 )
                return;

            foreach( System.Collections.DictionaryEntry entry in FontMappingrules)
            {
                if(entry.Key.Equals("AllFonts"))
                {
                    // A missing style tree ends the whole method, not only this rule, so later
                    // rules are skipped too.
                    if( Style == null || Style.StyleCollection == null || Style.StyleCollection.StyleFormat == null)
                        return;

                    ArrayList stylesList = Style.StyleCollection.StyleFormat;

                    foreach( CStyleFormat currentStyle in stylesList)
                    {
                        // Formats with no font name are left alone, so "AllFonts" never adds a
                        // font where none was set.
                        if( currentStyle.CharFormat == null || currentStyle.CharFormat.FontName == null)
                            continue;

                        currentStyle.CharFormat.FontName = entry.Value.ToString();
                        // The family is cleared so it cannot contradict the newly assigned font
                        // name.
                        currentStyle.CharFormat.FontFamily = null;
                    }

                    continue;
                }

                // Same early exit as for "AllFonts": without a style tree no rule can apply.
                if( Style == null || Style.StyleCollection == null || Style.StyleCollection.StyleFormat == null)
                    return;

                ArrayList stylesLists = Style.StyleCollection.StyleFormat;

                foreach( CStyleFormat currentStyle in stylesLists)
                {
                   if( currentStyle.CharFormat == null || currentStyle.CharFormat.FontName == null )
                       continue;
                   // Key comparison uses Equals, so it is case-sensitive and must match the stored
                   // font name exactly.
                   if( !entry.Key.Equals(currentStyle.CharFormat.FontName))
                       continue;

                    currentStyle.CharFormat.FontName = entry.Value.ToString();
                    currentStyle.CharFormat.FontFamily = null;
                }
            }
        }
        
    }
    class WriterConst
    {

        public const string NODE_CHAR = "cf";
        public const string BR_CHAR = "br";
        public const string ALTERNATIVETEXT = "alternativetext";
        public const string HLINKBLOCK = "hlinkblock";
        public const string HYPERLINK = "hyperlink";
        public const string ADDRESS="address";
        public const string SCREENTIP="screentip";
        public const string EMAIL="emailsubject";

        /// <summary>
        /// User-facing messages raised while copying the translation back into the source
        /// structure.
        /// </summary>
        public const string COPYVISITOR_MISMATCH_EXCEPTION = "The target document cannot be created because a mismatch " +
                                                             "with the source document has been detected.";
        public const string SHEET_LENGTH_EXCEED_START_EXCEPTION="The translated text length for the worksheet name(";
        public const string SHEET_LENGTH_EXCEED_END_EXCEPTION=")"+
                                                         "is longer than the allowed 31 characters. Please change the text and try again.";
        public const string SHEET_NAME_START_EXCEPTION = "The worksheet name uses imported data" +
                                    " from an external source, therefore the sheet name cannot be changed for the following sheet: ";
        public const string SHEET_NAME_FUNCTION_START_EXCEPTION ="The worksheet contains a function. Therefore the sheet name could not be changed for the following sheet: ";
        public const string SHEET_NAME_CHART_START_EXCEPTION ="The worksheet uses data in charts; therefore the sheet name could"
                                                            +" not be changed for the following sheet: ";
        public const string SHEET_NAME_EMPTY_EXCEPTION = "The worksheet cannot be empty for the following sheet: ";

        public const string SHEET_NAME_HAS_INVALID_CHARACTER = "The worksheet name has invalid characters" + 
                                    " like :\\/?*[] for the following sheet: ";

        public const string SHEET_NAME_HAS_QUOT_BEGIN_END = "The worksheet name has invalid character Quot at the start or end" + 
                                    " for the following sheet: ";

        /// <summary>
        /// Pairs of raw character and escaped entity used when appending translated text to the XML
        /// stream.
        /// </summary>
        public const string HTML_SPC_AMPER = "&";
        public const string XML_UNDERS_AMPER = "&amp;";
        public const string HTML_SPC_GRTHN = ">";
        public const string XML_UNDERS_GRTHN = "&gt;";
        public const string HTML_SPC_LESSTHN = "<";
        public const string XML_UNDERS_LESSTHN = "&lt;";
        public const string HTML_SPC_QUOT = "\"";
        public const string XML_UNDERS_QUOT = "&quot;";



        /// <summary>
        /// Tag names of the header and footer parts of a sheet.
        /// </summary>
        public const string NODE_LEFTHEADER = "leftheader";
        public const string NODE_CENTERHEADER = "centerheader";
        public const string NODE_RIGHTHEADER = "rightheader";
        public const string NODE_LEFTFOOTER = "leftfooter";
        public const string NODE_CENTERFOOTER = "centerfooter";
        public const string NODE_RIGHTFOOTER = "rightfooter";

        public const string NODE_FILED = "field";
        public const string ATTRIB_VALUE = "value";
        public const string BRACK_OPEN = "[";
        public const string BRACK_CLOSE = "]";

        public const string STR_BACKSLASH = "\\";
        public const string STR_FRONTSLASH = "/";
    }
}
