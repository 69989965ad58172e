using System.Collections;
using System.Xml.XPath;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds a worksheet element of the translated stream.
    /// </summary>
    internal class CWorkSheetIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            CDocumentCollectionWrapper docObj = parentObj as CDocumentCollectionWrapper;
            if (docObj == null)
            {
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (docObj.WorkSheetCollection == null)
            {
                docObj.WorkSheetCollection = new ArrayList();
            }
            CWorkSheetWrapper worksheetObj = (CWorkSheetWrapper)factory.getWrapper("CWorkSheetWrapper");
            IterateComponentList(worksheetObj, navObj, factory);
            docObj.WorkSheetCollection.Add(worksheetObj);
        }
    }
}
