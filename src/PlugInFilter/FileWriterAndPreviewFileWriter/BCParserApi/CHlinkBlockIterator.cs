using System.Xml.XPath;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds a range hyperlink: its hyperlink goes to the worksheet's list of range links.
    /// </summary>
    internal class CHlinkBlockIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            if (!(parentObj is CWorkSheetWrapper))
            {
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            IterateComponentList(parentObj, navObj, factory);
        }
    }
}
