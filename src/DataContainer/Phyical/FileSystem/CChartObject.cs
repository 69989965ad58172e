/*
 * A chart part holding its summary and the absolute references its formulas use. Setting
 * AbsoluteReferenceList also indexes each reference by sheet name in the parent
 * CDocumentCollection's SheetNameReferenceList. Parent must therefore be set before the list, or
 * the index stays unfilled. When Parent is not a CDocumentCollection, only the field is stored.
 */
using System.Collections;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Phyical.Components;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CChartObject : AFileSystem
    {
        private ArrayList absoluteReferenceList;
        private CChartsummary chartSummary;

        /// <summary>
        /// The references of the chart's formulas (CSheetNameReference); set, each is listed also
        /// in the document's SheetNameReferenceList under each sheet its areas name, so a rename reaches it.
        /// </summary>
        public ArrayList AbsoluteReferenceList
        {
            get { return absoluteReferenceList; }
            set
            {
                absoluteReferenceList = value;
                CDocumentCollection document = Parent as CDocumentCollection;
                foreach (CSheetNameReference reference in (document == null ? null : value) ?? new ArrayList())
                {
                    foreach (string area in Utility.SplitAreas(reference.Content))
                    {
                        // Each area's leading '(' is trimmed before the sheet name is read. An
                        // area with no sheet name is filed under the empty-string key.
                        string sheetName = Utility.GetSheetNameFromAbsoluteReferences(area.TrimStart('(')) ?? "";
                        document.SheetNameReferenceList = document.SheetNameReferenceList ?? new Hashtable();
                        ArrayList references = document.SheetNameReferenceList[sheetName] as ArrayList ?? new ArrayList();
                        // A reference that names the same sheet in two areas is listed once under
                        // it, and setting a list again adds no duplicates. Entries from an earlier
                        // list are never removed here.
                        if (!references.Contains(reference))
                        {
                            references.Add(reference);
                        }
                        document.SheetNameReferenceList[sheetName] = references;
                    }
                }
            }
        }

        public CChartsummary ChartSummary
        {
            get { return chartSummary; }
            set { chartSummary = value; }
        }
    }
}
