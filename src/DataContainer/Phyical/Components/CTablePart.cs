/*
 * Records the relationship id of one table part. All parser hooks and both Accept overrides have
 * empty bodies, so content, list, table and visitor calls leave the object unchanged, and only RId
 * carries data.
 */
using System.Collections;
using Office12.Excel.PhysicalToLogical;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CTablePart : AResource
    {
        /// <summary>
        /// Null until assigned through RId.
        /// </summary>
        private string rId;

        public string RId
        {
            get { return this.rId; }
            set { this.rId = value; }
        }

        public override void setContext(string contextName, Factory.AResource value)
        {
            //dummy
        }

        public override void setContextList(string listName, System.Collections.ArrayList listValue)
        {
            //dummy
        }

        public override void setContextTable(string tblName, System.Collections.Hashtable tblValue)
        {
            //dummy
        }

        public override void hasContent(bool value)
        {
            //dummy
        }

        /// <summary>
        /// The visitor argument is ignored.
        /// </summary>
        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            //dummy
        }

        public override void Accept()
        {
            //dummy
        }
    }
}
