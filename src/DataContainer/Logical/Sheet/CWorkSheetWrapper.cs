/*
 * Wraps a worksheet for the visitors. It holds the file name, the physical CWorkSheet, and lists
 * of hyperlinks, headers, footers, cell shapes and OLE summaries, each an untyped ArrayList that
 * starts null. The two Accept overrides are the double dispatch: each calls the visitor's
 * worksheet method with this wrapper. The chart-sheet and macro-sheet wrappers derive from this
 * class and override both, so the visitor method reached depends on the runtime type.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.Sheet
{
    public class CWorkSheetWrapper : ASheet
    {
        private string fileName;
        private CWorkSheet workSheet;
        private ArrayList sheetHlink;
        private ArrayList headerCollection;
        private ArrayList footerCollection;
        private ArrayList cellShapeCollection;
        private ArrayList oleSummaryWrapperCollection;

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public CWorkSheet WorkSheet
        {
            get { return workSheet; }
            set { workSheet = value; }
        }

        public ArrayList SheetHlink
        {
            get { return sheetHlink; }
            set { sheetHlink = value; }
        }

        public ArrayList HeaderCollection
        {
            get { return headerCollection; }
            set { headerCollection = value; }
        }

        public ArrayList FooterCollection
        {
            get { return footerCollection; }
            set { footerCollection = value; }
        }

        public ArrayList CellShapeCollection
        {
            get { return cellShapeCollection; }
            set { cellShapeCollection = value; }
        }

        public ArrayList OleSummaryWrapperCollection
        {
            get { return oleSummaryWrapperCollection; }
            set { oleSummaryWrapperCollection = value; }
        }

        /// <summary>
        /// Passes targetWrapper through untouched; a null visitor skips the call without error.
        /// </summary>
        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitWorkSheet(this, targetWrapper);
            }
        }

        /// <summary>
        /// Build-output path: the visitor receives only this wrapper, with the same null check as
        /// above.
        /// </summary>
        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitWorkSheet(this);
            }
        }
    }
}
