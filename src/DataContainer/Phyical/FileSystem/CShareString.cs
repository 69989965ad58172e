using System.Collections;
using System.Text;
using Office12.Excel.DataContainer.Phyical.Components;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CShareString : AFileSystem
    {
        private ArrayList stringobjectCollection;

        public ArrayList StringobjectCollection
        {
            get { return stringobjectCollection; }
            set { stringobjectCollection = value; }
        }

        /// <summary>
        /// The si elements of every string, in order.
        /// </summary>
        public string GetXmlString()
        {
            StringBuilder xml = new StringBuilder();
            if (stringobjectCollection != null)
            {
                foreach (CSharedStringobject stringObject in stringobjectCollection)
                {
                    xml.Append(stringObject.GetXmlString());
                }
            }
            return xml.ToString();
        }
    }
}
