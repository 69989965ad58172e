/*
 * Wraps a macro sheet, adding its CMacroSheet, a cell list and a shape list to the worksheet
 * wrapper's data. Both Accept overrides route the visitor to its macro-sheet method, so Accept
 * takes the macro-sheet path rather than the worksheet one.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.Sheet
{
    public class CMacroSheetWrapper : CWorkSheetWrapper
    {
        private CMacroSheet macroSheet;
        private ArrayList cellCollection;
        private ArrayList shapeCollection;

        public CMacroSheet MacroSheet
        {
            get { return macroSheet; }
            set { macroSheet = value; }
        }

        public ArrayList CellCollection
        {
            get { return cellCollection; }
            set { cellCollection = value; }
        }

        public ArrayList ShapeCollection
        {
            get { return shapeCollection; }
            set { shapeCollection = value; }
        }

        /// <summary>
        /// A null dual visitor makes this a no-op; otherwise targetWrapper is passed through
        /// unchanged.
        /// </summary>
        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitMacroSheet(this, targetWrapper);
            }
        }

        /// <summary>
        /// Applies the same null check on the build-output path, where the visitor receives only
        /// this wrapper.
        /// </summary>
        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitMacroSheet(this);
            }
        }
    }
}
