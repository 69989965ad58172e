using System;
using System.Collections;
using System.Reflection;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.Factory
{
    /// <summary>
    /// Base of every physical object. The data manager moves through the tree with the context
    /// members: setContext names the child being built, setContextList and setContextTable name
    /// the list or table that children are added to. By default each name is a property of this
    /// object, created empty on first use.
    /// </summary>
    public abstract class AResource
    {
        protected AResource mContextObj;
        protected ArrayList mContextList;
        protected Hashtable mContextTable;
        private AResource mParent;
        private bool mIsRoot;
        private Hashtable relationsTable;

        /// <summary>
        /// The part's relationships (CRelation by Id), attached by the controller after the part's
        /// forward transform.
        /// </summary>
        public virtual Hashtable RelationsTable
        {
            get { return relationsTable; }
            set { relationsTable = value; }
        }

        public AResource Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        public void setRoot(bool value)
        {
            mIsRoot = value;
        }

        public AResource getContext()
        {
            return mContextObj;
        }

        public ArrayList getContextList()
        {
            return mContextList;
        }

        public Hashtable getContextTable()
        {
            return mContextTable;
        }

        /// <summary>
        /// A null value takes the object in the property of that name, created when it is empty.
        /// </summary>
        public virtual void setContext(string contextName, AResource value)
        {
            if (value == null)
            {
                value = GetOrCreateProperty(contextName) as AResource;
            }
            mContextObj = value;
        }

        public virtual void setContextList(string listName, ArrayList listValue)
        {
            if (listValue == null)
            {
                listValue = GetOrCreateProperty(listName) as ArrayList;
            }
            mContextList = listValue;
        }

        public virtual void setContextTable(string tblName, Hashtable tblValue)
        {
            if (tblValue == null)
            {
                tblValue = GetOrCreateProperty(tblName) as Hashtable;
            }
            mContextTable = tblValue;
        }

        public virtual void hasContent(bool value)
        {
        }

        public virtual void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
        }

        public virtual void Accept()
        {
        }

        /// <summary>
        /// Returns the text of the property of that name, or an empty string when there is none.
        /// </summary>
        public virtual string getAttributeValue(string attribName)
        {
            PropertyInfo property = GetType().GetProperty(attribName);
            if (property == null || !property.CanRead)
            {
                return "";
            }
            object value = property.GetValue(this, null);
            return value == null ? "" : value.ToString();
        }

        private object GetOrCreateProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return null;
            }
            PropertyInfo property = GetType().GetProperty(propertyName);
            if (property == null || !property.CanRead)
            {
                return null;
            }
            object value = property.GetValue(this, null);
            if (value == null && property.CanWrite && !property.PropertyType.IsAbstract)
            {
                value = Activator.CreateInstance(property.PropertyType);
                property.SetValue(this, value, null);
            }
            return value;
        }
    }
}
