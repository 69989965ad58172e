/*
 * Holds one untyped ArrayList, ColorCollection, on an AComponents subclass; the list is stored and
 * returned by reference.
 */
using System.Collections;
using Office12.Excel.DataContainer.Phyical.Components;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CThemeDetail : AComponents
    {
        private ArrayList colorCollection;

        public ArrayList ColorCollection
        {
            get { return colorCollection; }
            set { colorCollection = value; }
        }
    }
}
