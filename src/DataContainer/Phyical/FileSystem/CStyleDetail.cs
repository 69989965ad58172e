/*
 * Holds two untyped ArrayList collections, StyleFormat and CellEffects, on an AComponents
 * subclass; the lists are stored and returned as given, so callers share them.
 */
using System.Collections;
using Office12.Excel.DataContainer.Phyical.Components;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CStyleDetail : AComponents
    {
        private ArrayList styleFormat;
        /// <summary>
        /// Nothing here checks element types; code that reads this list must cast each entry
        /// itself.
        /// </summary>
        private ArrayList cellEffects;

        public ArrayList StyleFormat
        {
            get { return styleFormat; }
            set { styleFormat = value; }
        }

        public ArrayList CellEffects
        {
            get { return cellEffects; }
            set { cellEffects = value; }
        }
    }
}
