using System.Collections;
using System.Xml.XPath;
using Office12.Excel.DataContainer.Document;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds the wrapper of one element of the translated stream.
    /// </summary>
    internal abstract class AWriterIterator
    {
        /// <summary>
        /// The paragraph mark of shape text in the stream (an internal tag with the paragraph's
        /// formatting as attributes).
        /// </summary>
        public const string PARAGRAPH_NODE = "paragraph";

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

        /// <summary>
        /// Reads the text of a segment into runs: each text as content, each `cf` element as the
        /// formatting of each text, break and field inside it (the copy gives a formatting to the
        /// next run only), each `br` as a "\r\n" content, each `paragraph` as a paragraph mark.
        /// Any other element is built by BuildChild under owner.
        /// </summary>
        protected void BuildRuns(ArrayList runs, XPathNavigator navObj, AFilterFactory factory, AResourceWrapper owner, XPathNavigator format = null)
        {
            XPathNodeIterator children = navObj.SelectChildren(XPathNodeType.All);
            while (children.MoveNext())
            {
                XPathNavigator child = children.Current;
                bool isText = child.NodeType == XPathNodeType.Text || child.NodeType == XPathNodeType.Whitespace || child.NodeType == XPathNodeType.SignificantWhitespace;
                if (format != null && (isText || (child.NodeType == XPathNodeType.Element && child.Name != WriterConst.NODE_CHAR)))
                {
                    runs.Add(factory.getWrapper(format, null, "CCharPropertyWrapper", false));
                }
                if (isText)
                {
                    runs.Add(CContentWrapper.GetContent(child.Value));
                }
                else if (child.NodeType != XPathNodeType.Element)
                {
                    continue;
                }
                else if (child.Name == WriterConst.NODE_CHAR)
                {
                    BuildRuns(runs, child, factory, owner, child);
                }
                else if (child.Name == WriterConst.BR_CHAR)
                {
                    runs.Add(CContentWrapper.GetContent("\r\n"));
                }
                else if (child.Name == PARAGRAPH_NODE)
                {
                    runs.Add(factory.getWrapper(child, "CParaPropertyWrapper"));
                }
                else
                {
                    BuildChild(owner, child, factory);
                }
            }
        }

        /// <summary>
        /// Builds a child element of a segment with the iterator of its name.
        /// </summary>
        protected virtual void BuildChild(AResourceWrapper owner, XPathNavigator child, AFilterFactory factory)
        {
            CWriterFactory.GetIterator(child.Name).BuildObj(owner, child, factory);
        }
    }
}
