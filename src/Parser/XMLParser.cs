/*
 * Keeps a navigator on the loaded read-only document and a namespace manager built on its name
 * table, so prefixed XPath queries can use both. Navigator and NsManager are null until Parse has
 * run, and each call replaces them.
 */
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Office12.Excel.PlugInFilter.Exceptions;

namespace Office12.Excel.Parser
{
    /// <summary>
    /// Loads an XML document from an embedded resource or a file. The prefix "ns" is bound to the
    /// namespace of the document element.
    /// </summary>
    public class XMLParser
    {
        private XPathNavigator navigator;
        private XmlNamespaceManager nsManager;

        public XPathNavigator Navigator
        {
            get { return navigator; }
        }

        public XmlNamespaceManager NsManager
        {
            get { return nsManager; }
        }

        public void Parse(string name, bool isResource)
        {
            XPathDocument document;
            if (isResource)
            {
                Stream stream = new ResourceManager.Resourcer(ResourceManager.LoadMethod.FromCallingCode).LoadXSL_For_Stream(name);
                if (stream == null)
                {
                    // A missing embedded resource raises the configuration-not-found error; the
                    // stream is disposed once the document is loaded.
                    throw new ExcelException(ExceptionConst.CONFIG_NOT_FOUND);
                }
                using (stream)
                {
                    document = new XPathDocument(stream);
                }
            }
            else
            {
                document = new XPathDocument(name);
            }
            navigator = document.CreateNavigator();
            nsManager = new XmlNamespaceManager(navigator.NameTable);
            // A clone is moved so that Navigator stays at the document root.
            XPathNavigator root = navigator.Clone();
            root.MoveToFirstChild();
            // Skips leading comments and processing instructions, so the prefix takes the document
            // element's namespace.
            while (root.NodeType != XPathNodeType.Element && root.MoveToNext())
            {
            }
            nsManager.AddNamespace("ns", root.NamespaceURI);
        }
    }
}
