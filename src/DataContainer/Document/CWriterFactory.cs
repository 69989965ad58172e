/*
 * Maps the element names of the translated stream to the iterator that walks each one, and hands
 * back a new instance on every call. Several names share one iterator type: worksheets and
 * chartsheets, the six header and footer nodes, and the nine drawing object kinds.
 */
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi;

namespace Office12.Excel.DataContainer.Document
{
    /// <summary>
    /// Gives the iterator for an element name of the translated stream.
    /// </summary>
    internal class CWriterFactory
    {
        public static AWriterIterator GetIterator(string elementName)
        {
            // Matching is exact and case-sensitive. A null name matches no case, so it reaches the
            // throw below.
            switch (elementName)
            {
                case "worksheet":
                case "chartsheet":
                    return new CWorkSheetIterator();
                case "macrosheet":
                    return new CMacroSheetIterator();
                case "name":
                    return new CSheetNameIterator();
                case "cell":
                    return new CCellIterator();
                case "previewtag":
                    return new CPreviewTagIterator();
                case WriterConst.HLINKBLOCK:
                    return new CHlinkBlockIterator();
                case WriterConst.HYPERLINK:
                    return new CHyperlinkIterator();
                case "comment":
                    return new CCommentIterator();
                case WriterConst.NODE_FILED:
                    return new CFieldIterator();
                case WriterConst.NODE_LEFTHEADER:
                case WriterConst.NODE_CENTERHEADER:
                case WriterConst.NODE_RIGHTHEADER:
                case WriterConst.NODE_LEFTFOOTER:
                case WriterConst.NODE_CENTERFOOTER:
                case WriterConst.NODE_RIGHTFOOTER:
                    return new CHeaderFooterIterator();
                // Every drawing object kind, from plain shapes to charts and OLE objects, is
                // walked by the same shape iterator.
                case "autoshape":
                case "textbox":
                case "wordart":
                case "group":
                case "smartart":
                case "connectionshape":
                case "picture":
                case "oleobject":
                case "chartshape":
                    return new CShapeIterator();
            }
            // Any name not listed above ends here, so a new element in the stream needs its own
            // case in this switch.
            throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
        }
    }
}
