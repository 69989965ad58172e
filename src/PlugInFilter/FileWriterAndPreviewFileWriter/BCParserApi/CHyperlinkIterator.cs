using System.Collections;
using System.Xml.XPath;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// Rebuilds a hyperlink: its attributes (Type, CellSpan, RId), its address (with "?subject=" and the e-mail subject when there is
    /// one) as Target and its screen tip, as the link of its cell, its object or, in an
    /// hlinkblock, of the worksheet's list of range links.
    /// </summary>
    internal class CHyperlinkIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            CHlinkPropertyWrapper hlinkObj = (CHlinkPropertyWrapper)factory.getWrapper("CHlinkPropertyWrapper");
            AttributeReader.Read(hlinkObj, navObj);
            XPathNodeIterator children = navObj.SelectChildren(XPathNodeType.Element);
            while (children.MoveNext())
            {
                CContentWrapper content = CContentWrapper.GetContent(children.Current.Value);
                if (children.Current.Name == WriterConst.ADDRESS)
                {
                    hlinkObj.Target = content;
                }
                else if (children.Current.Name == WriterConst.EMAIL && hlinkObj.Target != null)
                {
                    hlinkObj.Target.Content += FactoryConst.HLINK_EMAIL_SUBJECT + content.Content;
                }
                else if (children.Current.Name == WriterConst.SCREENTIP)
                {
                    hlinkObj.ScreenTip = content;
                }
            }
            if (parentObj is CCellWrapper)
            {
                ((CCellWrapper)parentObj).SheetHlink = hlinkObj;
            }
            else if (parentObj is AShapeWrapper)
            {
                ((AShapeWrapper)parentObj).Hlink = hlinkObj;
            }
            else if (parentObj is CWorkSheetWrapper)
            {
                CWorkSheetWrapper workSheetObj = (CWorkSheetWrapper)parentObj;
                workSheetObj.SheetHlink = workSheetObj.SheetHlink ?? new ArrayList();
                workSheetObj.SheetHlink.Add(hlinkObj);
            }
            else
            {
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
        }
    }
}
