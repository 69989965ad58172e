/*
 * Gathers in one place the literal text and numbers that the Excel conversion code shares. These
 * are object and wrapper key names, collection keys, XML element and attribute names, OOXML
 * content types and relationship-type URIs, XPath fragments, converter setting names with their
 * defaults, and unit factors. No member runs code, and every member is a const except the three
 * public static string fields of the chart label group. Many values are pieces meant to be joined
 * to other pieces or to data, so their exact leading and trailing characters matter. Several pairs
 * hold identical text under different names.
 */
using System;

namespace Office12.Excel.Factory
{
    /// <summary>
    /// A non-static class with only constants and static fields, so members are read as
    /// FactoryConst.NAME and no instance is needed. Because const values are copied into every
    /// calling assembly at compile time, changing one here takes effect elsewhere only after those
    /// assemblies are rebuilt.
    /// </summary>
    public class FactoryConst
    {
        #region Property Constant
        /// <summary>
        /// The two data manager names differ only in text, so a lookup keyed on one never finds an
        /// entry stored under the other.
        /// </summary>
        public const string DATA_MGR_CURRENT = "Current";
        public const string DATA_MGR_CONTEXT = "Context";
        /// <summary>
        /// Equals typeof(bool).FullName, so it can be compared against a runtime type's full name
        /// to detect boolean values.
        /// </summary>
        public const string SYSTEM_BOOLEAN = "System.Boolean";
        public const string SYSTEM_NULL_VALUE = "null";
        public const string SYSTEM_ZERO_VALUE = "0";
        /// <summary>
        /// Lower case, unlike bool.ToString(), which yields "True"; an ordinal comparison between
        /// this and ToString output does not match unless case is ignored.
        /// </summary>
        public const string SYSTEM_TRUE_VALUE = "true";
        public const string SYSTEM_FALSE_VALUE = "false";

        /*Style Class*/
        public const string STYLE = "CStyle";
        public const string STYLE_COllECTION = "CStyleDetail";
        public const string STYLE_FORMAT = "StyleFormat";
        public const string STYLE_CLASS_FORMAT = "CStyleFormat";
        public const string FONT_NAME = "FontName";
        public const string CELL_EFFECTS = "CellEffects";

        /*Content Wrapper for Content Template*/
        public const string CONTENT_WRAPPER = "CContentWrapper";

        /*Insert Property*/
        public const string INSERT_PROP_WRAPPER = "CInsetPropertyWrapper";

        /*Document Collection for tu fill tu class*/
        public const string DOC_COLL_WRAPPER = "CDocumentCollectionWrapper";

        /*Themes*/
        public const string THEMES = "CThemes";
        public const string THEMES_DETAIL = "CThemeDetail";
        public const string FONT_TYPE_CLASS = "CFontType";
        public const string COLOR_CLASS = "CColor";

        /*Row */
        public const string ROWID = "rowId";
        public const string STYLEID = "styleId";
        public const string VALUE = "value";
        public const string PHYSICAL_COLLECTION = "physicalCollection";
        #endregion

        #region  Component Constant
        /*CWorkBook Class*/
        public const string WORKBOOK = "CWorkBook";
        /// <summary>
        /// Unlike the C-prefixed names around it, this key is upper case with underscores, and that
        /// text is what a keyed lookup must use exactly.
        /// </summary>
        public const string SHEETNAME_LIST = "SHEETNAME_LIST";
        public const string CELL_EFFECT = "CCellEffects";

        /*CWorkSheet Class*/
        public const string WORKSHEET = "CWorkSheet";
        public const string MACROSHEET = "CMacroSheet";

        /// <summary>
        /// These two collection keys differ from SHAPE_COLLECTION and CELL_COLLECTION further down
        /// only in letter case, so an ordinal lookup treats them as separate keys.
        /// </summary>
        public const string SheetHlinkCollection = "SheetHlinkCollection";
        public const string SHAPE_Collection = "shapeColl";
        public const string CELL_Collection = "cellColl";

        /*CWorkSheet Wrapper for Content Template*/
        public const string WORKSHEET_WRAPPER = "CWorkSheetWrapper";
        public const string MACROSHEET_WRAPPER = "CMacroSheetWrapper";

        public const string ROW = "CRow";
        public const string CELL = "CCell";

        /*CWorkSheet Wrapper for Content Template*/
        public const string CELL_WRAPPER = "CCellWrapper";

        public const string COLUMNHIDDEN = "CColumnHidden";

        /*Worksheet Collection  Wrapper for Content Template*/
        public const string WORKSHEET_COLLECTION = "Worksheetcollection";

        /*CWorkSheetSummary Class*/
        public const string SHEET_SUMMARY = "CWorkSheetSummary";
        public const string SHEET_SUMMARY_COLLECTION = "SheetSummaryCollection";

        public const string STRIKE_SHAPE = "sngStrike";
        public const string SHEET_NAME = "SHEETNAME";

        /*CChartsheet Class*/
        public const string CHARTSHEET = "CChartSheet";
        public const string CHARTSHEET_WRAPPER = "CChartSheetWrapper";
        /// <summary>
        /// Both prefixes end in an underscore, so a suffix appended directly, such as an index 3,
        /// gives "ChartSheet_3" or "macrosheets_3".
        /// </summary>
        public const string CHARTSHEET_COLLECTION_FILE_NAME_PREFIX = "ChartSheet_";
        public const string MACROSHEET_COLLECTION_FILE_NAME_PREFIX = "macrosheets_";

        /*Ssheet Hlink Class*/
        public const string SHEET_HLINK = "CSheetHlink";
        public const string HLINK_PROPERTY = "CHlinkProperty";
        /// <summary>
        /// Separates the two corners of a cell range, so joining "A1", this and "B4" gives "A1:B4".
        /// </summary>
        public const string HLINK_SPAN_DIVIDER = ":";
        public const string HLINK_PROP_WRAPPER = "CHlinkPropertyWrapper";
        /// <summary>
        /// Appended after a mail target to begin the subject query of a mailto link.
        /// HLINK_EMAILSUBJECT below holds the same text, so editing one leaves the other unchanged.
        /// </summary>
        public const string HLINK_EMAIL_SUBJECT = "?subject=";
        public const string HLINK_EXTERNAL_TYPE = "External";
        /// <summary>
        /// Splits a sheet from a cell in a hyperlink location, so "Sheet2" joined with this and
        /// "A1" gives "Sheet2!A1".
        /// </summary>
        public const string HLINK_DEST_DELIMITER = "!";


        public const string XELEMENT_HLINK = "hyperlink";
        public const string ATTRIB_HLINK_REF = "ref";
        /// <summary>
        /// A prefixed attribute name. The r prefix only resolves when an xmlns:r declaration
        /// (XATTRIB_XMLNS_CONSTANT) binds it, conventionally to RELATION_NAMESPACE.
        /// </summary>
        public const string ATTRIB_HLINK_RID = "r:id";
        public const string ATTRIB_LOCATION = "location";
        public const string ATTRIB_HLINK_DISPLAY = "display";
        public const string ATTRIB_HLINK_TOOLTIPS = "tooltip";
        /// <summary>
        /// Same text as HLINK_EMAIL_SUBJECT.
        /// </summary>
        public const string HLINK_EMAILSUBJECT = "?subject=";
        public const string INTERNAL_TYPE = "Internal";
        /// <summary>
        /// INTERNAL_TYPE and INTERNAL_CONST hold the same text, as HLINK_EXTERNAL_TYPE's
        /// counterpart for internal links.
        /// </summary>
        public const string INTERNAL_CONST = "Internal";
        public const string SUBADDRESS = "subaddress";


        /*CWorkSheetWrapper*/
        public const string CHARTSHEET_COLLECTION = "ChartSheetCollection";

        /*CChart Class*/
        public const string CHART_TITLE_DEF_CHAR_FORMAT = "DefChartTitleRpr";
        public const string CHART_OBJECT = "CChart";
        public const string CHART_COLLECTION = "CHART_COLLECTION";
        public const string CHART_OBJECT_NEW = "CChartObject";
        /*CChartSummary Class*/
        public const string CHART_SUMMARY_OBJECT = "CChartsummary";
        public const string TITLE_RUN_COLLECTION = "TITLE_RUN_COLLECTION";
        public const string XAXIS_RUN_COLLECTION = "XAXIS_RUN_COLLECTION";
        public const string YAXIS_RUN_COLLECTION = "YAXIS_RUN_COLLECTION";
        public const string ZAXIS_RUN_COLLECTION = "ZAXIS_RUN_COLLECTION";

        public const string CHART_TITLE = "title";
        public const string CHART_XAXIS = "x-axis";
        public const string CHART_YAXIS = "y-axis";
        public const string CHART_ZAXIS = "z-axis";

        /// <summary>
        /// Despite the FILEMAP suffix, this is a relationship-type URI, not a content type. Both
        /// kinds carry that suffix here, so check the value's form before matching it against a
        /// Type or ContentType attribute.
        /// </summary>
        public const string CHART_USERSHAPE_FILEMAP = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes";

        /*CSharedStringobject Class*/
        public const string SHARED_STRING = "CShareString";
        public const string SHARED_STRING_COLLECTION = "StringobjectCollection";
        public const string SHARED_STRING_OBJECT = "CSharedStringobject";
        public const string CONTAINERSTREAM_OBJECT = "CContainerStream";

        /*Shared String Collection Class*/
        public const string SHARED_STRING_OBJECT_COLLECTION = "ContentStreamCollection";

        /*CCharFormat Class*/
        public const string CHAR_PROPERTY = "CCharProperty";
        public const string CHAR_RUN = "CCharRun";
        public const string CHAR_RUN_COLLECTION = "CharRuns";
        public const string CHAR_RUNCOLLECTION = "CHAR_RUNCOLLECTION";
        public const string CHAR_FORMAT = "CCharFormatting";
        public const string CHAR_PROP_WRAPPER = "CCharPropertyWrapper";
        public const string INSERT_RUN = "CInsert";
        /// <summary>
        /// SpreadsheetML underline values. The ATTRIB_PHY_ group below repeats the same four texts
        /// under separate names, so the two groups do not follow each other's edits.
        /// </summary>
        public const string ATTRIB_SINGLE = "single";
        public const string ATTRIB_SINGLE_ACCOUNTING = "singleaccounting";
        public const string ATTRIB_DOUBLE = "double";
        public const string ATTRIB_double_ACCOUNTING = "doubleaccounting";

        /*Physical collection*/
        public const string ATTRIB_PHY_SINGLE = "single";
        public const string ATTRIB_PHY_SINGLE_ACCOUNTING = "singleaccounting";
        public const string ATTRIB_PHY_DOUBLE = "double";
        public const string ATTRIB_PHY_double_ACCOUNTING = "doubleaccounting";

        /*ParaRun Class*/
        public const string PARAPROPERTY_NODE = "a:pPr";
        /// <summary>
        /// Unlike its neighbours, this name has no a: prefix, while the chart variant
        /// DEF_PARAPROPERTY_NODE_CHART has one. Matching by qualified name therefore treats the two
        /// forms differently.
        /// </summary>
        public const string DEF_PARAPROPERTY_NODE = "defpPr";
        public const string DEF_PARAPROPERTY_NODE_CHART = "a:defRPr";
        public const string ENDPARAPROPERTY_NODE = "a:endParaRPr";
        public const string PARABREAK_NODE = "a:br";

        public const string ENDPARAPROPERTY_OBJECT = "CEndParaProperty";

        public const string BULLET_NORMAL_TYPE = "NormalType";
        public const string BULLET_NUMBER_TYPE = "NumberType";
        public const string BULLET_PICTURE_TYPE = "PictureType";
        public const string PARA_TYPE = "PARA_TYPE";
        public const string PARA_LINESPACE_TYPE = "percent";
        public const string PHAR_RUN_COLLECTION = "ParaRuns";
        public const string PARA_RUN_COLLECTION = "PARA_RUN_COLLECTION";
        public const string PARA_RUN = "CParaRun";
        public const string PARA_PROPERTY = "CParaProperty";
        public const string PARA_FORMATTING = "CParaFormatting";
        public const string PARA_WRAPPER = "CParaWrapper";
        public const string PARA_PROP_WRAPPER = "CParaPropertyWrapper";

        /* Ref Object */
        public const string REF_OBJECT_COLLECTION = "REF_OBJECT_COLLECTION";
        public const string REF_OBJECT = "CRefObject";

        /* OLE Object */
        public const string OLE_OBJECT_COLLECTION = "OLE_OBJECT_COLLECTION";
        public const string OLE_OBJECT = "COleObject";
        public const string OLE_COLLECTION = "OLE_COLLECTION";
        public const string OLE_OBJECT_SUMMARY = "COLEObjectSummary";

        public const string XATTRIB_OLE_ALT = "alt";
        public const string XATTRIB_OLE_HREF = "href";
        public const string XATTRIB_OLE_TITLE = "title";

        /*CDrawing Class*/
        /*CShapePoint*/
        public const string CSHAPEPOINT = "CShapePoints";
        public const string SHAPE_OBJECT = "CShape";
        public const string DRAWING_OBJECT = "CDrawing";
        public const string TEXTBOX_OBJECT = "CTextBox";
        public const string ALTERNATETEXT_OBJECT = "CAltTextProperty";
        public const string HYPERLINK_OBJECT = "CObjectHLink";
        public const string DRAWING_COLLECTION = "DRAWING_COLLECTION";
        public const string SHAPE_COLLECTION = "SHAPE_COLLECTION";
        public const string SMARTART_COLLECTION = "SMARTART_COLLECTION";
        public const string CELL_COLLECTION = "CELL_COLLECTION";
        public const string WORKSHEET_COLLECTIONS = "WORKSHEET_COLLECTION";
        public const string PARA_COLLECTION = "PARA_COLLECTION";
        public const string PICTURE_OBJECT = "CPicture";
        public const string CONNECTION_SHAPE_OBJECT = "CConnectionShape";
        public const string SMARTART_OBJECT = "CSmartArt";
        public const string SMARTART_DATA_OBJECT = "CSmartArtData";
        public const string DIAGRAM_DATA_COLLECTION = "DIAGRAM_DATA_COLLECTION";
        public const string DIAGRAM_DATA_OBJECT = "CDiagramData";
        public const string SMARTART_DATA_COLLECTION = "SMARTART_DATA_COLLECTION";
        public const string CONTAINERSTREAM_OBJECT_COLLECTION = "CONTAINERSTREAM_OBJECT_COLLECTION";
        public const string SHAPEGROUP_OBJECT = "CShapeGroup";
        public const string WORDART_OBJECT = "CWordArt";
        public const string DEFINED_NAME_OBJECT = "CDefinedName";

        /*CComments Class*/
        /*Defined Name Class*/
        public const string COMMENT_COLLECTION = "CommentCollection";
        /// <summary>
        /// Holds the same text as SHARED_STRING_OBJECT_COLLECTION, so comment and shared string
        /// collections stored under these keys share one key name.
        /// </summary>
        public const string COMMENT_COLLECTION_OBJECT = "ContentStreamCollection";
        public const string COMMENT = "CComments";
        public const string COMMENTCOLLECTION = "CCommentCollection";
        public const string AUTHOR = "CAuthor";
        public const string AUTHORCOLLECTION = "AUTHORCOLLECTION";
        public const string COMMENTSUMMARY = "CCommentSummary";
        public const string COMMENTSUMMARYCOLLECTION = "CommentSummaryCollection";
        /// <summary>
        /// Same text as PARA_FORMATTING.
        /// </summary>
        public const string PARAFORMAT = "CParaFormatting";
        public const string BREAKPARAOBJECT = "BreakParaObj";
        /*Document Comment Collection Wrapper*/
        public const string DOC_COMMENT_COLLECTION = "DOCCOMMENTCOLL";
        public const string VML_DRAWING_COLLECTION = "VMLDRAWCOL";
        /*Comment Wrapper*/
        public const string COMMENT_WRAPPER = "CCommentWrapper";
        #endregion

        #region  Constant
        public const string DEFAULT_FONT = "-";
        /// <summary>
        /// Carriage return followed by line feed, two characters long, so trimming or splitting on
        /// it must treat the pair as one unit.
        /// </summary>
        public const string CCARRIAGE_RETURN = "\r\n";
        public const string LESSTHAN = "<";
        public const string LESSTHAN_CLOSING = "</";
        public const string GREATERTHAN = ">";
        /// <summary>
        /// The zero-digit strings have fixed lengths of three, two and one, and SINGLEZERO matches
        /// SYSTEM_ZERO_VALUE.
        /// </summary>
        public const string ZERO = "000";
        public const string ZEROZERO = "00";
        public const string ZEROONE = "01";
        public const string ZEROTWO = "02";
        public const string ZEROTHREE = "03";
        public const string SINGLEZERO = "0";

        /*Office Themes*/
        public const string DK2_RGB_COLOR = "1F497D";
        /// <summary>
        /// Six hex digits with no leading '#', as RGB values appear in OOXML colour attributes.
        /// </summary>
        public const string LT2_RGB_COLOR = "EEECE1";
        /// <summary>
        /// An int, unlike the string values around it, so it can be compared directly with numeric
        /// style ids.
        /// </summary>
        public const int DEFAULT_STYLEID = 0;
        public const string OLE_KEY_CONSTANT = "_x0000_s";
        #endregion

        #region File Path Constant for Spreadsheet,Drawing,Presentation and Wordprocessing Filters

        /// <summary>
        /// Leading // makes these XPath expressions select filemap elements under any root element
        /// named root, wherever root sits in the document.
        /// </summary>
        public const string FORWARD_FILE_PATH = "//root/forward/filemap";
        public const string BACKWARD_FILE_PATH = "//root/backward/filemap";
        /// <summary>
        /// A verbatim string whose backslashes are literal and which ends in a separator, so a file
        /// name such as CONFIG_FILE can be appended directly.
        /// </summary>
        public const string BASE_DIRECTORY = @"filters\office12\excel\";
        public const string CONFIG_FILE = "Excel_XML_XSL_Mapping_Config.xml";
        /// <summary>
        /// In a regular string \\ is one backslash, so the value is \[Content_Types].xml, ready to
        /// append to a folder path that has no trailing separator.
        /// </summary>
        public const string CONTENT_TYPE_XML = "\\[Content_Types].xml";
        public const string DATA_MANAGER_URN = "urn:DataManager";
        public const string CONTENT_TYPE_FILTER = "ns:Types/ns:Override[@ContentType='";
        public const string RELATION_TYPE_FILTER = "ns:Relationships/ns:Relationship[@Type='";
        /// <summary>
        /// Has no predicate, so it selects every Relationship element, while RELATION_TYPE_FILTER
        /// narrows the selection by Type.
        /// </summary>
        public const string RELATION_FILTER = "ns:Relationships/ns:Relationship";
        public const string XPATH_CLOSE_STRING = "']";

        public const string ATTRIB_PART_NAME = "PartName";
        public const string ATTRIB_TARGET = "Target";
        public const string ATTRIB_TARGET_MODE = "TargetMode";
        public const string ATTRIB_TYPE = "Type";
        public const string ATTRIB_ID = "Id";
        public const string ATTRIB_CONTENT_TYPE = "ContentType";
        public const string ATTRIB_STYPE = "type";
        public const string ATTRIB_XSLT = "xslt";


        /*Theme attribute const*/
        public const string XATTRIB_TYPEFACE = "typeface";

        public const string XATTRIB_CHAR = "char";
        public const string XATTRIB_STARTLEVEL = "startAt";
        public const string XATTRIB_TABSIZE = "defTabSz";

        public const string XATTRIB_EMBED = "r:embed";
        public const string XATTRIB_RID = "r:id";
        public const string XATTRIB_SHAPE_HLINKCLICK = "a:hlinkClick";

        /// <summary>
        /// Attribute names that declare the r and a prefixes. RELATION_NAMESPACE and
        /// DRAWINGML_NAMESPACE are the URIs normally bound to them.
        /// </summary>
        public const string XATTRIB_XMLNS_CONSTANT = "xmlns:r";
        public const string XATTRIB_XMLNS_A_CONSTANT = "xmlns:a";

        //celltype will be defined by formula or otherwise and changed later
        public const string ATTRIB_CELL_TYPE = "celltype";

        public const string RELATION_NAMESPACE = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        public const string DRAWINGML_NAMESPACE = "http://schemas.openxmlformats.org/drawingml/2006/main";

        /// <summary>
        /// DrawingML algn values are abbreviated (l, r, ctr, dist), not full words.
        /// </summary>
        public const string ATTRIB_LEFT_ALIGN_VALUE = "l";
        public const string ATTRIB_RIGHT_ALIGN_VALUE = "r";
        public const string ATTRIB_CENTER_ALIGN_VALUE = "ctr";
        public const string ATTRIB_DIST_ALIGN_VALUE = "dist";
        public const string ATTRIB_ALIGNMENT = "algn";
        public const string ATTRIB_MARGIN_LEFT = "marL";
        public const string ATTRIB_MARGIN_RIGHT = "marR";
        public const string ATTRIB_INDENT = "indent";
        public const string ATTRIB_LEVEL = "lvl";
        public const string ATTRIB_RIGHTTOLEFT = "rtl";
        public const string ATTRIB_FONT_NAME = "fontName";
        public const string XELEMENT_LINE_SPACING = "a:lnSpc";
        public const string XELEMENT_SPACE_BEFORE = "a:spcBef";
        public const string XELEMENT_SPACE_AFTER = "a:spcAft";
        public const string XELEMENT_SPACE_POINTS = "a:spcPts";
        public const string XELEMENT_SPACE_PCT = "a:spcPct";
        public const string XELEMENT_SPACE_PTS = "a:spcPts";
        public const string XELEMENT_BULLET_COLOR = "a:buClr";
        public const string XELEMENT_SCHEME_CLR = "a:schemeClr";
        public const string XELEMENT_BULLET_SIZE = "a:buSzPct";
        public const string XELEMENT_BULLET_FONT = "a:buFont";
        public const string XELEMENT_BULLET_CHAR = "a:buChar";
        public const string XELEMENT_BULLET_NUMBERED = "a:buAutoNum";
        public const string XELEMENT_BULLET_PICTURE = "a:buBlip";
        public const string XELEMENT_PICTURE = "a:blip";

        // Excel-Specific XML-XML-XML
        public const string SHEETNAME_REFERENCE = "CSheetNameReference";
        public const string NODE_OVERRIDE = "Override";
        public const string PARENT_DELIM = "../";
        public const string FILE_SEPARATE_DELIM = "/";
        public const string RELS_FOLDER = "/_rels";
        public const string RELS_FILE_EXT = ".rels";
        /// <summary>
        /// The theme elements that hold the major and minor font schemes. The +mj and +mn typefaces
        /// below point into them.
        /// </summary>
        public const string THEME_MAJOR_FONT = "a:majorFont";
        public const string THEME_MINOR_FONT = "a:minorFont";
        /// <summary>
        /// Typeface placeholders that DrawingML resolves from the theme rather than naming a font:
        /// mj for major, mn for minor, and lt, cs or ea for Latin, complex script or East Asian
        /// text.
        /// </summary>
        public const string MAJOR_LATIN = "+mj-lt";
        public const string MINOR_LATIN = "+mn-lt";
        public const string MAJOR_CS = "+mj-cs";
        public const string MINOR_CS = "+mn-cs";
        public const string MAJOR_EA = "+mj-ea";
        public const string MINOR_EA = "+mn-ea";

        // Comments, Summary
        public const string COMMENT_SUMMARY_FILEMAP = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing";
        /// <summary>
        /// A content type for the comments part, while COMMENTS_TYPE just below is the relationship
        /// type for the same part. A content types lookup needs the former, and a .rels lookup
        /// needs the latter.
        /// </summary>
        public const string COMMENTS_FILEMAP = @"application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml";
        public const string COMMENTS_TYPE = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments";
        public const string DRAWING_TYPE = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing";
        public const string CHART_TYPE = @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
        public const string DRAWING_FILEMAP = @"application/vnd.openxmlformats-officedocument.drawing+xml";
        public const string CHART_FILEMAP = @"application/vnd.openxmlformats-officedocument.drawingml.chart+xml";
        public const string CHARTSHEET_FILEMAP = @"application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml";
        public const string DIAGRAMDATA_FILEMAP = @"application/vnd.openxmlformats-officedocument.drawingml.diagramData+xml";
        public const string CHARTDRAWING_FILEMAP = @"application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml";
        // Macro Sheets
        public const string MACROSHEET_FILEMAP = @"application/vnd.ms-excel.macrosheet+xml";

        /* 2007 to 2003 */
        public const string WINDOWS_TEXT_COLOR = "windowText";
        /// <summary>
        /// Names paired with the values on the next lines: windowText goes with "1" and window goes
        /// with "0".
        /// </summary>
        public const string WINDOW_COLOR = "window";
        public const string BG2_COLOR = "bg2";
        public const string BG1_COLOR = "bg1";
        public const string TX2_COLOR = "tx2";
        public const string TX1_COLOR = "tx1";
        public const string WINDOWS_TEXT_COLOR_VALUE = "1";
        public const string WINDOW_COLOR_VALUE = "0";

        // Chart
        public const string WORKBOOK_DEFTBLE_SHEET_DELIM = "!";
        /// <summary>
        /// Quotes a sheet name that contains spaces. "'" + "My Sheet" + "'" + CELL_REFERENCE_DELIM
        /// + "A$1" gives 'My Sheet'!$A$1.
        /// </summary>
        public const string WORKBOOK_DEFTBLE_SPACE_DELIM = "'";
        /// <summary>
        /// Joins the sheet part to an absolute column reference, so it must be followed by the
        /// column letters, as in !$A.
        /// </summary>
        public const string CELL_REFERENCE_DELIM = "!$";

        #region Backward Converter Settings

        /// <summary>
        /// A char, not a string, so it can be passed straight to String.Split(params char[]).
        /// </summary>
        public const char ATTRIB_DELIM_CHAR = ',';
        /// <summary>
        /// Despite its name, this is a five-character string, so splitting on it needs a string
        /// separator overload, not a char one.
        /// </summary>
        public const string KEYVALUE_DELIM_CHAR = "@1234";
        /// <summary>
        /// The doubled backslashes make this hold the escape sequences as literal text, not the
        /// characters they would stand for. ATTRIBUTE_ACTUAL_DELIM_CHAR below holds identical text.
        /// </summary>
        public const string ATTRIBUTE_DELIM_CHAR = "Split\\u03a3\\u03a0\\u03a3\\u03a6\\u03a9BY";
        public const string ATTRIBUTE_ACTUAL_DELIM_CHAR = "Split\\u03a3\\u03a0\\u03a3\\u03a6\\u03a9BY";
        /// <summary>
        /// Values a backward converter setting may take. The names that follow are the setting keys
        /// those values belong to.
        /// </summary>
        public const string SETTING_ON = "On";
        public const string SETTING_DEFAULT = "Default";
        public const string SETTING_OFF = "Off";
        public const string SETTING_ALLTO_BLACK = "AllToBlack";
        public const string SETTING_DARKENEND_LIGHT_COLORS = "DarkenedLightColours";
        public const string SETTING_ALLTO_SINGLE_SIZE = "AllToSingleSize";
        public const string SETTING_RESIZETO_VISIBLE = "ResizeToVisible";

        public const string SETTING_HIDDEN_PROCESS = "HiddenContentProcessing";
        public const string SETTING_COMMENT_PROCESS = "CommentProcessing";
        public const string SETTING_HEADFOOT_PROCESS = "HeaderFooterProcessing";
        public const string SETTING_DISPLAY_FORMATTING = "DisplayFormatting";
        public const string SETTING_COLOR_ADAPTATION = "ColourAdaptation";
        public const string SETTING_FONT_ADAPTATION = "FontAdaptation";
        /// <summary>
        /// Same text as MIN_FONT_SIZE, MAX_FONT_SIZE and SINGLE_FONT_SIZE near the end, whose
        /// default values are defined there.
        /// </summary>
        public const string SETTING_MIN_FONTSIZE = "MinFontSize";
        public const string SETTING_MAX_FONTSIZE = "MaxFontSize";
        public const string SETTING_SINGLE_SIZE = "SingleSize";
        public const string SETTING_FONT_MAPPING = "FontMapping";
        public const string SETTING_FONT_MAPPINGRULES = "FontMappingRules";
        public const string SETTING_SHEETS_IN_WORKBOOK_ORDER = "SheetsInWorkbookOrder";
        public const string SETTING_CELLSANDSHAPES_IN_WORKSHEETORDER = "CellsAndShapesOnWorksheetOrder";
        public const string SETTING_SHAPES_IN_GROUP_ORDER = "ShapesInGroupOrder";
        public const string SETTING_SHAPES_IN_CHARTSHEET_ORDER = "ShapesInChartSheetOrder";
        public const string SETTING_SHAPES_IN_CHARTSHAPE_ORDER = "ShapesInChartShapeOrder";
        /// <summary>
        /// Each ordering value combines a start corner and an end corner with a scan direction, by
        /// column or by row.
        /// </summary>
        public const string SETTING_TOPLEFT_BOTTOMRIGHT_BYCOL = "TopLeftBottomRightByCol";
        public const string SETTING_TOPLEFT_BOTTOMRIGHT_BYROW = "TopLeftBottomRightByRow";
        public const string SETTING_TOPRIGHT_BOTTOMLEFT_BYCOL = "TopRightBottomLeftByCol";
        public const string SETTING_TOPRIGHT_BOTTOMLEFT_BYROW = "TopRightBottomLeftByRow";
        public const string SETTING_BYINDEX = "ByIndex";
        public const string SETTING_CHARTSHEET_AFTER_WORKSHEET = "ChartsheetAfterWorksheet";
        public const string SETTING_WORKSHEET_AFTER_CHARTSHEET = "WorksheetAfterChartsheet";
        public const string SETTING_ALLFONT = "AllFonts";
        public const string SETTING_FONT = "Font";
        public const string SETTING_APPLY_FONT = "ApplyFont";
        public const string SETTING_SEGMENTATION_AFTER_BREAK_TAGS = "SegmentationAfterBreakTags";
        public const string SETTING_BREAKTAG_TO_EXTERNAL = "BreakTagToExternal";
        public const string SETTING_ALTERNATIVE_TEXT_FOR_GRAPHICS = "AlternativeTextForGraphics";
        public const string SETTING_TEXT_EXCEEDING_EXCEL_LIMIT = "TextExceedingMSExcelLimitsBackwardConversion";
        public const string SETTING_BREAK_CONVERSION = "BreakConversion";
        public const string SETTING_SKIP = "Skip";
        public const string SETTING_MAKE_SHORTTER = "MakeShorter";
        /// <summary>
        /// The setting key is lower case, unlike the other PascalCase keys here, so a
        /// case-sensitive lookup must use it exactly.
        /// </summary>
        public const string SETTING_LCID = "lcid";
        public const string SETTING_LOGPATH = "LogPath";
        public const string SETTING_LOGGING = "Logging";

        // File Split
        public const string PLUS_CONST = "+";
        public const string MINUS_CONST = "-";
        /// <summary>
        /// Char twins of PLUS_CONST and MINUS_CONST, for Split and IndexOf overloads that take a
        /// char.
        /// </summary>
        public const char CHAR_PLUS_CONST = '+';
        public const char CHAR_MINUS_CONST = '-';
        /// <summary>
        /// Wrapping concatenated fragments between these two tags gives them the single root
        /// element that an XML parser requires.
        /// </summary>
        public const string ROOT_START_ELEMENT = "<root>";
        public const string ROOT_END_ELEMENT = "</root>";
        #endregion
        #endregion

        /// <summary>
        /// Header and footer kinds. The Odd, Even and First type names further down refine them
        /// into the six SpreadsheetML element names.
        /// </summary>
        public const string HEADER_TYPE = "Header";
        public const string FOOTER_TYPE = "Footer";

        public const string HEADER_FOOTER = "CHeaderFooter";
        public const string HEADER_FOOTER_COLLECTION = "HFDetailCollection";
        public const string HEADER_FOOTER_DETAIL = "CHeaderFooterDetail";

        /*CWorkSheetSummary Class*/
        public const string HEADER_FOOTER_SUMMARY = "CHeaderFooterSummay";
        public const string HEADER_FOOTER_COLL = "HeaderFooter";
        /// <summary>
        /// Labels naming what a segment holds: character runs, inserts, or both ("Both").
        /// </summary>
        public const string CHARRUN_OBJECT = "CharRun";
        public const string INSERT_OBJECT = "Insert";
        public const string CHARRUNANDINSERT_OBJECT = "Both";
        /// <summary>
        /// Header and footer segment names. Each pairs with an XATTRIB_SEGMENT code: Left with
        /// &amp;L, Center with &amp;C, Right with &amp;R.
        /// </summary>
        public const string SEGMENT_LEFT = "Left";
        public const string SEGMENT_CENTER = "Center";
        public const string SEGMENT_RIGHT = "Right";
        public const string FIELD_TYPE_HEADERFOOTER = "HeaderFooter";
        public const string HEADER_FOOTER_WRAPPER = "CHeaderFooterWrapper";
        public const string HEADER_FOOTER_SUMMARY_WRAPPER = "CHeaderFooterSummayWrapper";
        public const string CHART_SUMMARY_WRAPPER = "CChartSummaryWrapper";

        /* Field Constant */

        public const string FIELDNAME_DATE = "Date";
        public const string FIELDNAME_TIME = "Time";
        public const string FIELDNAME_PAGE = "Page";
        public const string FIELDNAME_PAGES = "Pages";
        public const string FIELDNAME_FILE = "File";
        public const string FIELDNAME_PATH = "Path";
        public const string FIELDNAME_TAB = "Tab";
        public const string FIELDNAME_PICTURE = "Picture";

        /// <summary>
        /// Single-letter field codes paired by suffix with the FIELDNAME values above: Date with D,
        /// Time with T, Page with P, Pages with N, File with F, Path with Z, Tab with A, Picture
        /// with G.
        /// </summary>
        public const string XATTRIB_FIELDNAME_DATE = "D";
        public const string XATTRIB_FIELDNAME_TIME = "T";
        public const string XATTRIB_FIELDNAME_PAGE = "P";
        public const string XATTRIB_FIELDNAME_PAGES = "N";
        public const string XATTRIB_FIELDNAME_FILE = "F";
        public const string XATTRIB_FIELDNAME_PATH = "Z";
        public const string XATTRIB_FIELDNAME_TAB = "A";
        public const string XATTRIB_FIELDNAME_PICTURE = "G";

        /// <summary>
        /// Font style words. Bold and Italic are separate values, so a combined style has to be
        /// built from them.
        /// </summary>
        public const string BOLD = "Bold";
        public const string ITALIC = "Italic";
        public const string REGULAR = "Regular";
        public const string STRIKE = "Strike";
        public const string ATTRIB_SUPERSCRIPT = "superscript";
        public const string ATTRIB_SUBSCRIPT = "subscript";

        public const string HREF_NS = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";

        // Excel-Specific XML-XML-XML
        public const string XELEMENT_OPEN = "<";
        /// <summary>
        /// Pieces for writing XML by concatenation. "&lt;" + NODE_SHEET + " " + XATTRIB_NAME +
        /// ATTRIB_START_CHAR + "Sheet1" + XATTR_CLOSE + "/&gt;" gives &lt;sheet name="Sheet1"/&gt;.
        /// Concatenation does not escape &amp;, &lt; or quotes in the inserted value.
        /// </summary>
        public const string XATTRIB_NAME = "name";
        public const string SPACE_VALUE = " ";
        public const string EQUAL_VALUE = "=";
        public const string XATTR_CLOSE = "\"";
        public const string XSTANDELEMENT_CLOSE = "/>";
        public const string XELEMENT_CLOSE = ">";
        public const string XELEMENT__CLOSE_START = "</";
        public const string OPEN_BRACKET = "[";
        public const string NODE_SHEET = "sheet";
        public const string EMPTY_STRING = "";
        public const string ATTRIB_VAL_ON = "on";
        public const string ATTRIB_VAL_OFF = "off";
        public const string ATTRIB_VAL_NULL = "Null";
        /// <summary>
        /// In a verbatim string "" is one quote character, so the value is the two characters ="
        /// that open an attribute value.
        /// </summary>
        public const string ATTRIB_START_CHAR = @"=""";

        // Comments
        public const string NODE_COMMENT = "comment";
        public const string NODE_STYLE = "style";
        public const string XATTRIB_REF = "ref";
        public const string XATTRIB_AUTHORID = "authorId";
        public const string NODE_TEXT = "text";
        /// <summary>
        /// Unprefixed names are SpreadsheetML run elements, and the a: forms are their DrawingML
        /// counterparts in shapes.
        /// </summary>
        public const string NODE_RUN = "r";
        public const string NODE_SHAPE_RUN = "a:r";
        public const string NODE_PARA_RUN = "a:p";
        public const string NODE_CHAR_PROP = "rPr";
        public const string NODE_SHAPE_CHAR_PROP = "a:rPr";
        public const string NODE_PARA_PROP = "a:pPr";
        public const string NODE_CONTENT = "t";
        public const string NODE_SHAPE_CONTENT = "a:t";
        /// <summary>
        /// With XATTRIB_PRESERVE this forms xml:space="preserve", which keeps leading and trailing
        /// spaces of text content.
        /// </summary>
        public const string XML_SPACE_PRESERVE = "xml:space";
        public const string XATTRIB_PRESERVE = "preserve";

        public const string NODE_BOLD = "b";
        public const string NODE_SIZE = "sz";
        public const string NODE_COLOR = "color";
        public const string NODE_RUN_FONT = "rFont";
        public const string NODE_CHAR_SET = "charset";
        public const string NODE_ITALIC = "i";
        public const string NODE_STRIKE = "strike";
        public const string NODE_UNDERLINE = "u";
        public const string NODE_VERT_ALIGN = "vertAlign";
        /// <summary>
        /// Attribute names read from run property children. A colour uses theme and tint, rgb, or
        /// indexed.
        /// </summary>
        public const string XATTRIB_VAL = "val";
        public const string XATTRIB_THEME = "theme";
        public const string XATTRIB_TINT = "tint";
        public const string XATTRIB_RGB = "rgb";
        public const string XATTRIB_INDEXED = "indexed";
        public const string NODE_FAMILY = "family";
        public const string NODE_CAPS = "cap";
        public const string NODE_SPACING = "spc";
        public const string NODE_EQUALIZE_CHARACTER_HEIGHT = "normalizeH";
        public const string NODE_BASELINE = "baseline";
        public const string NODE_SOLID_COLOR = "a:solidFill";
        public const string NODE_SRGB_COLOR = "a:srgbClr";
        public const string NODE_SCHEME_COLOR = "a:schemeClr";
        public const string NODE_UNDERLINE_COLOR = "a:uFill";
        public const string NODE_LATIN = "a:latin";
        public const string NODE_EA_FONT = "a:ea";
        public const string NODE_CS_FONT = "a:cs";

        /// <summary>
        /// Charset and family values are both "1" but defined separately, so each can change on its
        /// own.
        /// </summary>
        public const string XATTRIB_CHARSET_VALUE = "1";
        public const string XATTRIB_FAMILY_VALUE = "1";

        /// <summary>
        /// The element name of one entry in the shared string table.
        /// </summary>
        public const string NODE_SHARED_STRING = "si";

        // Headers/Footers
        public const string NODE_HEADER_FOOTER = "headerFooter";
        public const string XATTRIB_DIFF_ODD_EVENT = "differentOddEven";
        public const string XATTRIB_DIFF_FIRST = "differentFirst";
        /// <summary>
        /// Header and footer format codes as they appear once parsed, while XATTRIB_HEADER_LEFT and
        /// its neighbours are the same codes with &amp; written as its XML escape &amp;amp;.
        /// </summary>
        public const string XATTRIB_SEGMENT_LEFT = "&L";
        public const string XATTRIB_SEGMENT_RIGHT = "&R";
        public const string XATTRIB_SEGMENT_CENTER = "&C";
        public const string XATTRIB_AMBERSAND = "&amp;";
        public const string XATTRIB_COMMA = ",";
        public const string XATTRIB_SINGLE = "single";
        public const string XATTRIB_DOUBLE = "double";

        /// <summary>
        /// Letter codes that follow &amp; inside header and footer text to switch formatting, such
        /// as &amp;U for single underline and &amp;K for colour.
        /// </summary>
        public const string XATTRIB_HEADER_UNDERLINE_SINGLE = "U";
        public const string XATTRIB_HEADER_UNDERLINE_DOUBLE = "E";
        public const string XATTRIB_HEADER_STRIKE = "S";
        public const string XATTRIB_HEADER_SUPERSCRIPT = "X";
        public const string XATTRIB_HEADER_SUBSCRIPT = "Y";
        public const string XATTRIB_HEADER_COLOR = "K";
        /// <summary>
        /// The XML-escaped forms of &amp;L, &amp;R and &amp;C, for matching raw attribute text
        /// before it is unescaped.
        /// </summary>
        public const string XATTRIB_HEADER_LEFT = "&amp;L";
        public const string XATTRIB_HEADER_RIGHT = "&amp;R";
        public const string XATTRIB_HEADER_CENTER = "&amp;C";

        public const string XATTRIB_RELATIONSHIP = "Relationship";

        /* Please Dont change the order as the order which is present in the idx */
        public const int SHEET_NAME_LENGTH = 31;
        public const string HEADER_FOOTER_MAX = "01+000";
        /// <summary>
        /// Ordinal sorting puts these prefixes in a to f order. Prefixed keys therefore sort as odd
        /// header, odd footer, even header, even footer, first header, first footer.
        /// </summary>
        public const string ORDER_ODD_HEADER_STRING = "aaaaa-";
        public const string ORDER_ODD_FOOTER_STRING = "bbbbb-";
        public const string ORDER_EVEN_HEADER_STRING = "ccccc-";
        public const string ORDER_EVEN_FOOTER_STRING = "ddddd-";
        public const string ORDER_FIRST_HEADER_STRING = "eeeee-";
        public const string ORDER_FIRST_FOOTER_STRING = "fffff-";

        /* Odd Even First */
        public const string ODD_HEADER_TYPE = "oddHeader";
        /// <summary>
        /// The six element names under headerFooter. The prefix letters above follow the same odd,
        /// even, first order.
        /// </summary>
        public const string ODD_FOOTER_TYPE = "oddFooter";
        public const string EVEN_HEADER_TYPE = "evenHeader";
        public const string EVEN_FOOTER_TYPE = "evenFooter";
        public const string FIRST_HEADER_TYPE = "firstHeader";
        public const string FIRST_FOOTER_TYPE = "firstFooter";


        /// <summary>
        /// The message on the next line states 255 in its text, so changing this limit also
        /// requires editing that message.
        /// </summary>
        public const int HEADER_FOOTER_LENGTH = 255;
        public const string HEADER_FOOTER_LENGTH_EXCEPTION =
            "The header or footer cannot be longer than 255 characters including formatting tokens and other characters.";
        /* Used for spliting */
        public const string AMBERSAND = "&";

        /// <summary>
        /// The language attribute and the value written for it.
        /// </summary>
        public const string XATTRIB_LANG = "lang";
        public const string XATTRIB_LANG_VALUE = "en-US";


        /// <summary>
        /// A stylesheet file name with no folder, resolved against whatever base directory the
        /// caller supplies.
        /// </summary>
        public const string WRITER_RELATIONSHIP_FILE = "writerelationship.xsl";
        public const string NODE_TEMPLATE = "template";
        public const string NODE_STANDALONE_UNDERLINE = "u";

        public const string SHAPE_WRAPPER = "CShapeWrapper";
        public const string TEXTBOX_WRAPPER = "CTextBoxWrapper";
        public const string CONNECTION_SHAPE_WRAPPER = "CConnectionShapeWrapper";
        public const string PICTURE_WRAPPER = "CPictureWrapper";
        public const string CHART_WRAPPER = "ChartWrapper";
        public const string WORDART_WRAPPER = "CWordArtWrapper";
        public const string SMARTART_WRAPPER = "CSmartArtWrapper";
        public const string SHAPEGROUP_WRAPPER = "CShapeGroupWrapper";
        public const string OLE_OBJECT_SUMMARY_WRAPPER = "COLEObjectSummaryWrapper";

        /// <summary>
        /// Unit factors typed long, so scaling stays in 64-bit arithmetic. Integer division
        /// truncates: 1150 / 100 gives 11, and 11 * 100 gives back 1100, not 1150.
        /// </summary>
        public const long SHAPE_FORMAT_FONTSIZE_CONV = 100;
        public const long SHAPE_FORMAT_CHAR_SPACE_CONV = 100;
        public const long SHAPE_FORMAT_CHAR_BASELINE_CONV = 1000;
        public const long SHAPE_FORMAT_PARA_LNSPC_CONV = 1000;
        public const long SHAPE_FORMAT_PARA_LNSPC_CONV_BACKWARD = 1000;
        public const long SHAPE_FORMAT_PARA_SPC_CONV = 100;
        /// <summary>
        /// Typed long because large multiples exceed int: 3000 * 914400 = 2743200000, which is
        /// above int.MaxValue.
        /// </summary>
        public const long SHAPE_FORMAT_PARA_MARGIN_CONV = 914400;
        public const long SHAPE_FORMAT_PARA_BULLETSIZE_CONV = 1000;
        /// <summary>
        /// 5 * 100000 is 500000. The divisor is large, so integer division of any value under
        /// 100000 gives 0.
        /// </summary>
        public const long SHAPE_FORMAT_PARA_LEVEL_CONV = 100000;
        /// <summary>
        /// Superscript is positive and subscript is negative, so the sign alone tells which way the
        /// text shifts.
        /// </summary>
        public const long SHAPE_FORMAT_SUPERSCRIPT = 30;
        public const long SHAPE_FORMAT_SUBSCRIPT = -25;

        /// <summary>
        /// Lower-case shape kind names. AUTO_SHAPE just below is upper case, so the two sets are
        /// not interchangeable in case-sensitive comparisons.
        /// </summary>
        public const string AUTOSHAPE_TYPE_SHAPE = "shape";
        public const string AUTOSHAPE_TYPE_CONNECTION_SHAPE = "connectionshape";
        public const string AUTOSHAPE_TYPE_PICTURE = "picture";
        public const string AUTOSHAPE_TYPE_OLEOBJECT = "oleobject";
        public const string AUTO_SHAPE = "SHAPE";
        /// <summary>
        /// SpreadsheetML spells underline styles out in full (single, double), while the FORMAT_
        /// values below are the DrawingML short forms.
        /// </summary>
        public const string TAG_UNDERLINE_SINGLE = "single";
        public const string TAG_UNDERLINE_NONE = "none";
        public const string TAG_STRIKE_NO = "noStrike";
        /// <summary>
        /// Pairs with TAG_UNDERLINE_SINGLE: single maps to sng, double to dbl, and wavydouble to
        /// wavyDbl.
        /// </summary>
        public const string FORMAT_UNDERLINE_SINGLE = "sng";
        public const string TAG_UNDERLINE_DOUBLE = "double";
        public const string FORMAT_UNDERLINE_DOUBLE = "dbl";
        public const string TAG_UNDERLINE_WAVY_DOUBLE = "wavydouble";
        public const string FORMAT_UNDERLINE_WAVY_DOUBLE = "wavyDbl";
        public const string FORMAT_UNDERLINE_VALUE = "u";

        // CHART LABEL
        public static string CHART_LABEL = "chartlabel";
        /// <summary>
        /// These three are static fields, not const, so they are read at run time, can be
        /// reassigned, and cannot serve as switch case labels or attribute arguments.
        /// </summary>
        public static string CHART_LABEL_COLLECTION = "chartlabelcollection";
        public static string CHART_LABEL_WRAPPER = "CChartLabelWrapper";
        /// <summary>
        /// Setting names paired with the defaults below. The defaults are stored as strings, "20",
        /// "40" and "40", so they need parsing before numeric use.
        /// </summary>
        public const string MIN_FONT_SIZE = "MinFontSize";
        public const string MAX_FONT_SIZE = "MaxFontSize";
        public const string SINGLE_FONT_SIZE = "SingleSize";
        public const string MIN_FONT_SIZE_DEF_VALUE = "20";
        public const string MAX_FONT_SIZE_DEF_VALUE = "40";
        public const string SINGLE_FONT_SIZE_DEF_VALUE = "40";
        public const string OTHER_SETTING_DEF_VALUE = "Default";

        /// <summary>
        /// Keys for table parts, their tables and table columns. The collection key is camel case
        /// while the column collection key is upper case.
        /// </summary>
        public const string TABLE_COLLECTION = "tableCollection";
        public const string TABLE_PART = "CTablePart";
        public const string TABLE = "CTable";
        public const string TABLE_COLUMN_COLLECTION = "TABLE_COLUMN_COLLECTION";
        public const string TABLE_COLUMN = "CTableColumn";

    }
}
