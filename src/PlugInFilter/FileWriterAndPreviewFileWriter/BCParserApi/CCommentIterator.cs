/*
 * Turns a comment element into a comment wrapper, whose single paragraph holds the element's runs,
 * and sets it as the comment of the enclosing cell.
 */
using System.Collections;
using System.Xml.XPath;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds a comment segment: its text as one paragraph, the comment of its cell.
    /// </summary>
    internal class CCommentIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            CCellWrapper cellObj = parentObj as CCellWrapper;
            if (cellObj == null)
            {
                // Thrown before anything is built when the parent is not a cell.
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            CCommentWrapper commentObj = (CCommentWrapper)factory.getWrapper("CCommentWrapper");
            CParaWrapper paraObj = (CParaWrapper)factory.getWrapper("CParaWrapper");
            paraObj.Run = new ArrayList();
            BuildRuns(paraObj.Run, navObj, factory, commentObj);
            commentObj.ContentStreamCollection = paraObj;
            // A second comment element in the same cell replaces the first.
            cellObj.CommentWrapper = commentObj;
        }
    }
}
