/*
 * Turns a field element inside a header or footer section into an inset whose content is the
 * element's value attribute, an empty string when it is absent.
 */
using System.Xml.XPath;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds a field of a header or footer section as an inset holding its value.
    /// </summary>
    internal class CFieldIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            CHeaderFooterSummayWrapper summaryObj = parentObj as CHeaderFooterSummayWrapper;
            if (summaryObj == null)
            {
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            CInsetPropertyWrapper insetObj = new CInsetPropertyWrapper();
            insetObj.Content = navObj.GetAttribute(WriterConst.ATTRIB_VALUE, "");
            // CHeaderFooterIterator creates this list before reading the section's runs, so the
            // inset lands in document order among the surrounding text.
            summaryObj.ContentStreamCollection.Add(insetObj);
        }
    }
}
