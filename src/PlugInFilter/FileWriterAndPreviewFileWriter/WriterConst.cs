/*
 * Holds the string constants that the writer and preview code share. These are the element and
 * attribute names of the translated markup, the user-facing error messages about copy mismatches
 * and worksheet names, the XML entity replacements for text, and bracket and slash characters.
 */
namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    class WriterConst
    {

        /// <summary>
        /// Lowercase element names used in the translated markup.
        /// </summary>
        public const string NODE_CHAR = "cf";
        public const string BR_CHAR = "br";
        public const string ALTERNATIVETEXT = "alternativetext";
        public const string HLINKBLOCK = "hlinkblock";
        public const string HYPERLINK = "hyperlink";
        public const string ADDRESS="address";
        public const string SCREENTIP="screentip";
        public const string EMAIL="emailsubject";

        public const string COPYVISITOR_MISMATCH_EXCEPTION = "The target document cannot be created because a mismatch " +
                                                             "with the source document has been detected.";
        /// <summary>
        /// START ends with '(' and END starts with ')', so a sheet name placed between them appears
        /// in parentheses, followed by the 31-character limit text.
        /// </summary>
        public const string SHEET_LENGTH_EXCEED_START_EXCEPTION="The translated text length for the worksheet name(";
        public const string SHEET_LENGTH_EXCEED_END_EXCEPTION=")"+
                                                         "is longer than the allowed 31 characters. Please change the text and try again.";
        /// <summary>
        /// These messages end with "the following sheet: ", so the sheet name is expected to be
        /// appended after them.
        /// </summary>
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
        /// Each raw character is paired with its XML entity. WriterImpl.Text applies the ampersand,
        /// greater-than and less-than pairs, ampersand first so that the '&amp;' of the new
        /// entities is not escaped a second time.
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
        /// Element names for the six header and footer sections, left, center and right of each.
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
