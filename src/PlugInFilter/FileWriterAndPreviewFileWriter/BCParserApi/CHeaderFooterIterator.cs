/*
 * Rebuilds one header or footer section into a summary of its runs and fields and files it under
 * the sheet's header or footer list. Consecutive sections that share a type attribute are grouped
 * into one header/footer wrapper.
 */
using System.Collections;
using System.Xml.XPath;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds a header or footer section (leftheader ... rightfooter): its runs and fields, in
    /// the sheet's header or footer of the type it names, started anew when the type changes.
    /// </summary>
    internal class CHeaderFooterIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            CWorkSheetWrapper sheetObj = parentObj as CWorkSheetWrapper;
            if (sheetObj == null)
            {
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            // Any element name ending in "header" goes to the header list; every other name goes
            // to the footer list.
            bool isHeader = navObj.Name.EndsWith("header");
            ArrayList list = (isHeader ? sheetObj.HeaderCollection : sheetObj.FooterCollection) ?? new ArrayList();
            string type = navObj.GetAttribute("type", "");
            // Only the last wrapper is compared, so the types "first", "first", "even", "first" in
            // sequence give three wrappers, the first holding two sections.
            CHeaderFooterWrapper headerFooterObj = list.Count == 0 ? null : (CHeaderFooterWrapper)list[list.Count - 1];
            if (headerFooterObj == null || headerFooterObj.Type != type)
            {
                headerFooterObj = (CHeaderFooterWrapper)factory.getWrapper("CHeaderFooterWrapper");
                headerFooterObj.Type = type;
                headerFooterObj.HFSummaryCollection = new ArrayList();
                list.Add(headerFooterObj);
            }
            CHeaderFooterSummayWrapper summaryObj = (CHeaderFooterSummayWrapper)factory.getWrapper("CHeaderFooterSummayWrapper");
            summaryObj.ContentStreamCollection = new ArrayList();
            // The summary is the owner, so field elements inside the section are appended to this
            // same list by CFieldIterator.
            BuildRuns(summaryObj.ContentStreamCollection, navObj, factory, summaryObj);
            headerFooterObj.HFSummaryCollection.Add(summaryObj);
            if (isHeader)
            {
                // Stored back because the list may have been created above when the sheet had
                // none.
                sheetObj.HeaderCollection = list;
            }
            else
            {
                sheetObj.FooterCollection = list;
            }
        }
    }
}
