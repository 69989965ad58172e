using System.Xml.XPath;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds the name segment of a sheet; the name is kept in XML-escaped form, as on the
    /// source side.
    /// </summary>
    internal class CSheetNameIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            ASheet sheetObj = parentObj as ASheet;
            if (sheetObj == null)
            {
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            sheetObj.SheetName = Utility.ConvertHTMLEntityToXMLEntity(navObj.Value);
        }
    }
}
