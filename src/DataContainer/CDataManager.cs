using System;
using System.Collections;
using System.Reflection;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer
{
    /// <summary>
    /// The cursor over the physical tree that the forward and backward stylesheets work through
    /// (extension object urn:DataManager). Current is the object being built or read; its context
    /// members name the child, list or table that the next call works on.
    /// </summary>
    public class CDataManager
    {
        private AFilterFactory factory;
        private AResource physicalCollection;
        private AResource root;
        private AResource current;
        private string fileName;
        private string strSheetname;

        public AFilterFactory Factory
        {
            get { return factory; }
            set { factory = value; }
        }

        public AResource PhysicalCollection
        {
            get { return physicalCollection; }
            set { physicalCollection = value; }
        }

        public AResource Root
        {
            get { return root; }
            set { root = value; }
        }

        public AResource Current
        {
            get { return current; }
            set { current = value; }
        }

        /// <summary>
        /// The part's file name during the backward pass.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// The part's file name during the forward pass ("sheet1.xml", "macrosheets_sheet1.xml",
        /// "ChartSheet_sheet1.xml").
        /// </summary>
        public string StrSheetname
        {
            get { return strSheetname; }
            set { strSheetname = value; }
        }

        public void moveToRoot()
        {
            current = root;
        }

        /// <summary>
        /// Makes the table of that name on the current object its context table.
        /// </summary>
        public void refTableContext(string tableName)
        {
            if (current != null)
            {
                current.setContextTable(tableName, null);
            }
        }

        /// <summary>
        /// Moves to the entry of the context table kept under the part's file name, or to the
        /// first entry when there is none under that name.
        /// </summary>
        public void moveToTableChild()
        {
            Hashtable table = current == null ? null : current.getContextTable();
            if (table == null || table.Count == 0)
            {
                current = null;
                return;
            }
            AResource child = null;
            if (fileName != null && table.ContainsKey(fileName))
            {
                child = table[fileName] as AResource;
            }
            if (child == null)
            {
                IEnumerator values = table.Values.GetEnumerator();
                values.MoveNext();
                child = values.Current as AResource;
            }
            if (child != null)
            {
                child.Parent = current;
            }
            current = child;
        }

        /// <summary>
        /// Tells whether the current object is of the class that is named directly or by a
        /// FactoryConst field (e.g. "CHART_OBJECT_NEW").
        /// </summary>
        public bool isItCurrentObject(string objectName)
        {
            if (current == null)
            {
                return false;
            }
            FieldInfo constant = typeof(FactoryConst).GetField(objectName);
            if (constant != null)
            {
                objectName = (string)constant.GetValue(null);
            }
            return current.GetType().Name.Equals(objectName);
        }

        /// <summary>
        /// Adds the current object to its parent's context table under the key, and moves to the
        /// parent.
        /// </summary>
        public void addToParent(string key)
        {
            AResource parent = current == null ? null : current.Parent;
            if (parent == null || parent.getContextTable() == null)
            {
                return;
            }
            parent.getContextTable()[key] = current;
            current = parent;
        }

        /// <summary>
        /// Adds the current object to its own table of that name under the key.
        /// </summary>
        public void addCurrentToSetTable(string key, string tableName)
        {
            if (current == null)
            {
                return;
            }
            current.setContextTable(tableName, null);
            Hashtable table = current.getContextTable();
            if (table != null)
            {
                table[key] = current;
            }
        }
    }
}
