/*
 * Turns a cell element back into a cell wrapper. Its text, formatting and breaks become the runs
 * of one paragraph, and nested elements are built with the cell as their parent. The finished cell
 * is then appended to its sheet's list.
 */
using System.Collections;
using System.Xml.XPath;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds a cell segment: its text as one paragraph, in the sheet's list of cells; a cell
    /// marked empty="1" has no text of its own (only its comment).
    /// </summary>
    internal class CCellIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            CCellWrapper cellObj = (CCellWrapper)factory.getWrapper("CCellWrapper");
            // Only the exact value "1" marks the cell empty; a missing attribute reads as an empty
            // string, so the cell counts as not empty.
            cellObj.IsEmpty = navObj.GetAttribute("empty", "") == "1";
            CParaWrapper paraObj = (CParaWrapper)factory.getWrapper("CParaWrapper");
            paraObj.Run = new ArrayList();
            // The cell is the owner, so a nested comment or hyperlink attaches to it while its
            // runs are read.
            BuildRuns(paraObj.Run, navObj, factory, cellObj);
            cellObj.CellContent = paraObj;
            if (parentObj is CMacroSheetWrapper)
            {
                CMacroSheetWrapper macroSheetObj = (CMacroSheetWrapper)parentObj;
                macroSheetObj.CellCollection = Utility.AddToList(macroSheetObj.CellCollection, cellObj);
            }
            else if (parentObj is CWorkSheetWrapper)
            {
                CWorkSheetWrapper workSheetObj = (CWorkSheetWrapper)parentObj;
                workSheetObj.CellShapeCollection = Utility.AddToList(workSheetObj.CellShapeCollection, cellObj);
            }
            else
            {
                // Reached for any other parent, after the cell and its children have already been
                // built.
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
        }
    }
}
