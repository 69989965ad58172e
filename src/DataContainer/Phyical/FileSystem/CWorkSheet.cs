/*
 * Holds a worksheet's rows, hyperlinks, referenced objects and header/footer entries as untyped
 * collections. Setting RelationsTable also fills in hyperlink targets. Because of that, the
 * hyperlinks must already be in SheetHlinkCollection when the relations are assigned; hyperlinks
 * added later get no target.
 */
using System.Collections;
using Office12.Excel.DataContainer.Phyical.Components;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CWorkSheet : AFileSystem
    {
        private ArrayList rowCollection;
        private ArrayList sheetHlinkCollection;
        private Hashtable refObjectCollection;
        private Hashtable headerFooter;

        public ArrayList RowCollection
        {
            get { return rowCollection; }
            set { rowCollection = value; }
        }

        public ArrayList SheetHlinkCollection
        {
            get { return sheetHlinkCollection; }
            set { sheetHlinkCollection = value; }
        }

        public Hashtable RefObjectCollection
        {
            get { return refObjectCollection; }
            set { refObjectCollection = value; }
        }

        /// <summary>
        /// The CHeaderFooter entries keyed by FactoryConst ORDER_* prefix and type.
        /// </summary>
        public Hashtable HeaderFooter
        {
            get { return headerFooter; }
            set { headerFooter = value; }
        }

        /// <summary>
        /// Setting the relations gives each hyperlink with an r:id its relation's target.
        /// </summary>
        public override Hashtable RelationsTable
        {
            get { return base.RelationsTable; }
            set
            {
                base.RelationsTable = value;
                // A null hyperlink list counts as empty. Each entry is cast to CSheetHlink by the
                // foreach, so an entry of any other type throws InvalidCastException.
                foreach (CSheetHlink hlink in sheetHlinkCollection ?? new ArrayList())
                {
                    // A null table, a hyperlink without an r:id, no matching key or a value that
                    // is not a CRelation all give null. The hyperlink then keeps whatever Target
                    // it already had.
                    CRelation relation = value == null || hlink.RId == null ? null : value[hlink.RId] as CRelation;
                    if (relation != null)
                    {
                        hlink.Target = relation.Target;
                    }
                }
            }
        }
    }
}
