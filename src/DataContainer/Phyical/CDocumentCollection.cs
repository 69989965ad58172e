/*
 * Gathers a workbook's physical parts in one place. It holds hashtables of worksheets, macro
 * sheets, chart sheets, tables, comments, drawings, diagram data, OLE objects and charts, plus the
 * style, workbook, shared-string and theme objects. Each member is set from outside and starts
 * null. The one method indexes hyperlinks by the sheet their reference names, building that index
 * on first use.
 */
using System.Collections;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical
{
    public class CDocumentCollection : AResource
    {
        private Hashtable workSheetCollection;
        private Hashtable macroSheetCollection;
        private Hashtable chartSheetCollection;
        private Hashtable tableCollection;
        private CStyle style;
        private CWorkBook workBook;
        private CShareString shareString;
        private Hashtable comment;
        private CThemes theme;
        private Hashtable drawing;
        private Hashtable diagramDataCollection;
        private Hashtable olEobject;
        private Hashtable chartObjectCollection;
        /// <summary>
        /// Maps a sheet name to an ArrayList of CHlinkPropterty. It is filled by
        /// AddSheetNameReferencedHyperLink or replaced through the setter, and stays null until the
        /// first link is listed.
        /// </summary>
        private Hashtable sheetNameReferencedHyperLinkList;
        private Hashtable sheetNameReferenceList;

        public Hashtable WorkSheetCollection
        {
            get { return workSheetCollection; }
            set { workSheetCollection = value; }
        }

        public Hashtable MacroSheetCollection
        {
            get { return macroSheetCollection; }
            set { macroSheetCollection = value; }
        }

        public Hashtable ChartSheetCollection
        {
            get { return chartSheetCollection; }
            set { chartSheetCollection = value; }
        }

        public Hashtable TableCollection
        {
            get { return tableCollection; }
            set { tableCollection = value; }
        }

        public CStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        public CWorkBook WorkBook
        {
            get { return workBook; }
            set { workBook = value; }
        }

        public CShareString ShareString
        {
            get { return shareString; }
            set { shareString = value; }
        }

        public Hashtable Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public CThemes Theme
        {
            get { return theme; }
            set { theme = value; }
        }

        public Hashtable Drawing
        {
            get { return drawing; }
            set { drawing = value; }
        }

        public Hashtable DiagramDataCollection
        {
            get { return diagramDataCollection; }
            set { diagramDataCollection = value; }
        }

        public Hashtable OLEobject
        {
            get { return olEobject; }
            set { olEobject = value; }
        }

        public Hashtable ChartObjectCollection
        {
            get { return chartObjectCollection; }
            set { chartObjectCollection = value; }
        }

        public Hashtable SheetNameReferencedHyperLinkList
        {
            get { return sheetNameReferencedHyperLinkList; }
            set { sheetNameReferencedHyperLinkList = value; }
        }

        public Hashtable SheetNameReferenceList
        {
            get { return sheetNameReferenceList; }
            set { sheetNameReferenceList = value; }
        }

        /// <summary>
        /// Lists a hyperlink under the sheet its reference names (a sheet of the workbook), keyed
        /// as the copy visitor looks it up, so that a rename of that sheet reaches it.
        /// </summary>
        public void AddSheetNameReferencedHyperLink(CHlinkPropterty link, string reference)
        {
            // The sheet name is taken from the reference once, then compared with each summary
            // below.
            string sheetName = Utility.GetSheetNameFromAbsoluteReferences(reference);
            // A missing workbook or sheet summary list is treated as empty, so the link is not
            // listed. Every item of the list must be a CWorkSheetSummary, or the foreach cast
            // throws.
            foreach (CWorkSheetSummary summary in (workBook == null ? null : workBook.SheetSummaryList) ?? new ArrayList())
            {
                // A null reference lists nothing. The link is added once for each summary whose
                // name matches, so two summaries with the same name list it twice.
                if (reference != null && summary.SheetName == sheetName)
                {
                    string key = summary.SheetName;
                    // The table and the per-sheet list are created lazily. Storing the list back
                    // keeps a newly made list; storing an existing one again changes nothing.
                    sheetNameReferencedHyperLinkList = sheetNameReferencedHyperLinkList ?? new Hashtable();
                    ArrayList links = sheetNameReferencedHyperLinkList[key] as ArrayList ?? new ArrayList();
                    links.Add(link);
                    sheetNameReferencedHyperLinkList[key] = links;
                }
            }
        }
    }
}
