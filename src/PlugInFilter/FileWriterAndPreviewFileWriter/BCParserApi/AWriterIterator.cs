using System.Xml.XPath;
using Office12.Excel.DataContainer.Document;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds the wrapper of one element of the translated stream.
    /// </summary>
    internal abstract class AWriterIterator
    {
        public abstract void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory);

        /// <summary>
        /// Hands each child element to the iterator of its name, with parentObj as its parent.
        /// </summary>
        public void IterateComponentList(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            XPathNodeIterator children = navObj.SelectChildren(XPathNodeType.Element);
            while (children.MoveNext())
            {
                CWriterFactory.GetIterator(children.Current.Name).BuildObj(parentObj, children.Current, factory);
            }
        }
    }
}
