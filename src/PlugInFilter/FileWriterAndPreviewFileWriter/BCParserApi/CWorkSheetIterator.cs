/*
 * Rebuilds one sheet element and adds it to the document collection. The parent must be the
 * CDocumentCollectionWrapper, or the mismatch exception is thrown. The element's name picks the
 * wrapper the factory builds and the collection it joins. "chartsheet" goes to
 * ChartSheetCollection, and every other name becomes a CWorkSheetWrapper in WorkSheetCollection.
 * The children are read into the new wrapper before it is added.
 */
using System.Collections;
using System.Xml.XPath;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds a worksheet or chartsheet element of the translated stream.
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
            bool isChartSheet = navObj.Name == "chartsheet";
            // Both branches cast to CWorkSheetWrapper, so the factory's chart sheet wrapper must
            // derive from it, or this line throws InvalidCastException.
            CWorkSheetWrapper worksheetObj = (CWorkSheetWrapper)factory.getWrapper(isChartSheet ? FactoryConst.CHARTSHEET_WRAPPER : "CWorkSheetWrapper");
            IterateComponentList(worksheetObj, navObj, factory);
            if (isChartSheet)
            {
                docObj.ChartSheetCollection = Utility.AddToList(docObj.ChartSheetCollection, worksheetObj);
            }
            else
            {
                docObj.WorkSheetCollection = Utility.AddToList(docObj.WorkSheetCollection, worksheetObj);
            }
        }
    }
}
