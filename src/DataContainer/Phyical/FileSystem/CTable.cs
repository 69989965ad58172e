/*
 * Table file that gathers its auto-filter range, a table of columns and a list of column ids while
 * it is parsed. setContext hands the parser a new CTableColumn for "CTableColumn" content. For the
 * column collection name, setContextTable points mContextTable at the table's own column table,
 * created once and reused.
 */
using System.Collections;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CTable : AFileSystem
    {
        private string autoFilterRef;       
        private Hashtable tableColumns;
        private ArrayList columnIds;

        public ArrayList ColumnIds
        {
            get { return this.columnIds; }
            set { this.columnIds = value; }
        }

        public string ColumnId
        {
            // Write-only: each assignment appends, so setting "1" twice leaves two entries; the
            // list is created on the first one.
            set
            {
                if (this.columnIds == null)
                {
                    this.columnIds = new ArrayList();
                }
                this.columnIds.Add(value);
            }
        }

        public string AutoFilterRef
        {
            get { return this.autoFilterRef; }
            set { this.autoFilterRef = value; }
        }

        public Hashtable TableColumns
        {
            get { return this.tableColumns; }
            set { this.tableColumns = value; }
        }      

        public override void setContext(string contextName, Factory.AResource value)
        {
            if (contextName.Equals("CTableColumn"))
            {
                value = new CTableColumn();
            }
            mContextObj = value;
        }

        public override void setContextTable(string tblName, System.Collections.Hashtable tblValue)
        {
            // A null or empty name returns before mContextTable is touched, while any other
            // unknown name replaces it with the table passed in.
            if (string.IsNullOrEmpty(tblName))
            {
                return;
            }

            if (tblName.Equals("TABLE_COLUMN_COLLECTION"))
            {
                if (this.tableColumns == null)
                {
                    this.tableColumns = new Hashtable();
                }
                tblValue = this.tableColumns;
            }

            this.mContextTable = tblValue;
        }       
    }
}
