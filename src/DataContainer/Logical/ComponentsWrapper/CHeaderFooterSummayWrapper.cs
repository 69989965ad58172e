/*
 * Wraps the physical header and footer summary with a content list, and dispatches to the
 * visitor's VisitHeaderFooterSummary. Its two clean-up methods work in place on any run list they
 * are given, where character property wrappers sit among other pieces. One blanks a font name and
 * size that match a default, and the other keeps only the last of each row of adjacent character
 * properties.
 */
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using System.Collections;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CHeaderFooterSummayWrapper : AComponentsWrapper
    {
        private ArrayList contentStreamCollection;
        private CHeaderFooterSummay headerFooterSummay;

        public ArrayList ContentStreamCollection
        {
            get { return contentStreamCollection; }
            set { contentStreamCollection = value; }
        }

        public CHeaderFooterSummay HeaderFooterSummay
        {
            get { return headerFooterSummay; }
            set { headerFooterSummay = value; }
        }

        public override void Accept(IDualVisitor dualVisitor, IExcelLogicalMarkup targetWrapper)
        {
            if (dualVisitor != null)
            {
                dualVisitor.VisitHeaderFooterSummary(this, targetWrapper);
            }
        }

        public override void Accept(Office12.Excel.BuildOutputVisitor.IExcelBuildOutputVisitor wrapperVisitor)
        {
            if (wrapperVisitor != null)
            {
                wrapperVisitor.VisitHeaderFooterSummary(this);
            }
        }

        /// <summary>
        /// Clears the font name and size that equal the default's, which a header or footer
        /// string need not name.
        /// </summary>
        public void RemoveDefaultFormatting(CCharPropertyWrapper defaultCharProp, ArrayList runCollection)
        {
            // With no default, or a default that has no style, every run is left untouched.
            if (defaultCharProp == null || defaultCharProp.CellStyle == null)
            {
                return;
            }
            // runCollection must not be null. Entries that are not character properties, or that
            // have no style, are skipped.
            foreach (object run in runCollection)
            {
                CCharPropertyWrapper charProperty = run as CCharPropertyWrapper;
                if (charProperty != null && charProperty.CellStyle != null)
                {
                    // Example: the default is font A at size 11 and a run has font A at size 14.
                    // The run's font name becomes null and its size stays 14.
                    if (charProperty.CellStyle.FontName == defaultCharProp.CellStyle.FontName)
                    {
                        charProperty.CellStyle.FontName = null;
                    }
                    if (charProperty.CellStyle.FontSize == defaultCharProp.CellStyle.FontSize)
                    {
                        charProperty.CellStyle.FontSize = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Drops each formatting that another follows with no text between: only the later one
        /// holds for the text after them, where merging both would mix the two.
        /// </summary>
        public void RemoveRepeatedFormatttingInfo(CCharPropertyWrapper defaultCharProp, ArrayList runCollection)
        {
            // The loop walks back from the second-to-last entry. A removal at i moves entry i+1
            // down to i, and that entry is then compared with i-1, so a row of any length shrinks
            // to its last member. A list with fewer than two entries skips the loop. Example: cf
            // A, cf B, text, cf C, cf D becomes cf B, text, cf D.
            for (int i = runCollection.Count - 2; i >= 0; i--)
            {
                if (runCollection[i] is CCharPropertyWrapper && runCollection[i + 1] is CCharPropertyWrapper)
                {
                    runCollection.RemoveAt(i);
                }
            }
        }
    }
}
