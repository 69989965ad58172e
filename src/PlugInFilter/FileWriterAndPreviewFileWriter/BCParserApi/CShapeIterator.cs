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
    /// Rebuilds a drawing object element (autoshape, textbox, wordart, group, smartart,
    /// connectionshape, picture, oleobject): its text as paragraphs, or its members, then its
    /// alternative text and hyperlink; in its sheet's, group's or diagram's list.
    /// </summary>
    internal class CShapeIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            AShapeWrapper shapeObj;
            ArrayList paraCollection = null;
            switch (navObj.Name)
            {
                case "autoshape":
                    shapeObj = (AShapeWrapper)factory.getWrapper(FactoryConst.SHAPE_WRAPPER);
                    ((CShapeWrapper)shapeObj).ParaCollection = paraCollection = new ArrayList();
                    break;
                case "textbox":
                    shapeObj = (AShapeWrapper)factory.getWrapper(FactoryConst.TEXTBOX_WRAPPER);
                    ((CTextBoxWrapper)shapeObj).ParaCollection = paraCollection = new ArrayList();
                    break;
                case "wordart":
                    shapeObj = (AShapeWrapper)factory.getWrapper(FactoryConst.WORDART_WRAPPER);
                    ((CWordArtWrapper)shapeObj).ParaCollection = paraCollection = new ArrayList();
                    break;
                case "group":
                    shapeObj = (AShapeWrapper)factory.getWrapper(FactoryConst.SHAPEGROUP_WRAPPER);
                    break;
                case "smartart":
                    shapeObj = (AShapeWrapper)factory.getWrapper(FactoryConst.SMARTART_WRAPPER);
                    ((CSmartArtWrapper)shapeObj).SmartArtDataWrapper = new ArrayList();
                    break;
                default:
                    shapeObj = (AShapeWrapper)factory.getWrapper(navObj.Name);
                    break;
            }
            BuildRuns(paraCollection ?? new ArrayList(), navObj, factory, shapeObj);
            // A line break in shape text is a paragraph mark of the kind a:br.
            for (int i = 0; paraCollection != null && i < paraCollection.Count; i++)
            {
                if (paraCollection[i] is CContentWrapper && ((CContentWrapper)paraCollection[i]).Content == "\r\n")
                {
                    CParaPropertyWrapper lineBreak = new CParaPropertyWrapper();
                    lineBreak.FigureStyle.ParaType = FactoryConst.PARABREAK_NODE;
                    paraCollection[i] = lineBreak;
                }
            }
            AddShape(parentObj, shapeObj);
        }

        /// <summary>
        /// The object's alternative text; any other element (its hyperlink, a group's or a diagram's
        /// member) is built by its own iterator.
        /// </summary>
        protected override void BuildChild(AResourceWrapper owner, XPathNavigator child, AFilterFactory factory)
        {
            if (child.Name == WriterConst.ALTERNATIVETEXT)
            {
                ((AShapeWrapper)owner).AltText = GetContent(child.Value);
            }
            else
            {
                base.BuildChild(owner, child, factory);
            }
        }

        private static void AddShape(AResourceWrapper parentObj, AShapeWrapper shapeObj)
        {
            if (shapeObj is COLEObjectSummaryWrapper && parentObj is CWorkSheetWrapper)
            {
                ((CWorkSheetWrapper)parentObj).OleSummaryWrapperCollection = Add(((CWorkSheetWrapper)parentObj).OleSummaryWrapperCollection, shapeObj);
            }
            else if (parentObj is CMacroSheetWrapper)
            {
                ((CMacroSheetWrapper)parentObj).ShapeCollection = Add(((CMacroSheetWrapper)parentObj).ShapeCollection, shapeObj);
            }
            else if (parentObj is CWorkSheetWrapper)
            {
                ((CWorkSheetWrapper)parentObj).CellShapeCollection = Add(((CWorkSheetWrapper)parentObj).CellShapeCollection, shapeObj);
            }
            else if (parentObj is CShapeGroupWrapper)
            {
                ((CShapeGroupWrapper)parentObj).ShapeCollection = Add(((CShapeGroupWrapper)parentObj).ShapeCollection, shapeObj);
            }
            else if (parentObj is CSmartArtWrapper)
            {
                ((CSmartArtWrapper)parentObj).SmartArtDataWrapper.Add(shapeObj);
            }
            else
            {
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
        }
    }
}
