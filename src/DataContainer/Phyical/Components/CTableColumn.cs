/*
 * Describes one table column by id, name and related cell id. Every parser hook is overridden with
 * an empty body, so content calls aimed at a column are ignored, and getAttributeValue exposes
 * only the name.
 */
using System.Collections;
using Office12.Excel.PhysicalToLogical;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CTableColumn : AResource
    {
        private string id;
        private string name;
        private string relatedCellId;

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string RelatedCellId
        {
            get { return this.relatedCellId; }
            set { this.relatedCellId = value; }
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
        /// The visitor argument is ignored and nothing is passed on.
        /// </summary>
        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            //dummy
        }

        public override void Accept()
        {
            //dummy
        }

        public override string getAttributeValue(string attribName)
        {
            // Equals is case-sensitive, so only "NAME" matches and every other name gives an empty
            // string. A null name throws NullReferenceException before the comparison.
            if (attribName.Equals("NAME"))
                return this.name;

            return "";            
        }
    }
}
