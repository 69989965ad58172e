/*
 * Turns a drawing object element back into its shape wrapper and attaches it to its parent. For
 * the text-bearing kinds (autoshape, textbox, wordart), BuildRuns fills a paragraph list, which
 * SetLineBreaks then adjusts. The other kinds read into a throwaway list, so only their child
 * elements take effect, through BuildChild. BuildChild sets alternative text and builds a chart's
 * title and axis labels into its chart summary. Everything else it hands to the iterator of its
 * name, with the shape as parent.
 */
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
    /// connectionshape, picture, oleobject, chartshape): its text as paragraphs, or its members (a
    /// chart's labels and objects), then its alternative text and hyperlink; in its sheet's,
    /// group's, diagram's or chart's list.
    /// </summary>
    internal class CShapeIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            AShapeWrapper shapeObj;
            ArrayList paraCollection = null;
            // Names other than the six listed, such as picture, are passed to the factory directly
            // as the wrapper name.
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
                case "chartshape":
                    shapeObj = (AShapeWrapper)factory.getWrapper(FactoryConst.CHART_WRAPPER);
                    ((ChartWrapper)shapeObj).ChartSummary = new CChartSummaryWrapper();
                    break;
                default:
                    shapeObj = (AShapeWrapper)factory.getWrapper(navObj.Name);
                    break;
            }
            // Children are built with this shape as parent before the shape itself is attached, so
            // its hyperlink, alternative text and members are in place when AddToParent runs.
            BuildRuns(paraCollection ?? new ArrayList(), navObj, factory, shapeObj);
            SetLineBreaks(paraCollection);
            // A false result aborts with the mismatch exception, leaving the shape and its
            // children unattached.
            if (!shapeObj.AddToParent(parentObj))
            {
                throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
        }

        /// <summary>
        /// A line break in shape text is a paragraph mark of the kind a:br.
        /// </summary>
        private static void SetLineBreaks(ArrayList paraCollection)
        {
            // The null check in the loop condition makes this do nothing for kinds without a
            // paragraph list.
            for (int i = 0; paraCollection != null && i < paraCollection.Count; i++)
            {
                // A br element yields this content in BuildRuns, but a text node of exactly "\r\n"
                // matches too. For example, runs [A, "\r\n", B] become [A, break mark, B].
                if (paraCollection[i] is CContentWrapper && ((CContentWrapper)paraCollection[i]).Content == "\r\n")
                {
                    CParaPropertyWrapper lineBreak = new CParaPropertyWrapper();
                    lineBreak.FigureStyle.ParaType = FactoryConst.PARABREAK_NODE;
                    paraCollection[i] = lineBreak;
                }
            }
        }

        /// <summary>
        /// The object's alternative text; any other element (its hyperlink, a group's or a diagram's
        /// member) is built by its own iterator.
        /// </summary>
        protected override void BuildChild(AResourceWrapper owner, XPathNavigator child, AFilterFactory factory)
        {
            // Non-null only for a chart owner; a chart label being read below is not a chart, so
            // its nested elements never take the label branch.
            CChartSummaryWrapper chartSummary = owner is ChartWrapper ? ((ChartWrapper)owner).ChartSummary : null;
            // Checked first, so alternative text is taken the same way for every shape kind,
            // charts included.
            if (child.Name == WriterConst.ALTERNATIVETEXT)
            {
                ((AShapeWrapper)owner).AltText = CContentWrapper.GetContent(child.Value);
            }
            else if (chartSummary != null && (child.Name == FactoryConst.CHART_TITLE || child.Name == FactoryConst.CHART_XAXIS
                || child.Name == FactoryConst.CHART_YAXIS || child.Name == FactoryConst.CHART_ZAXIS))
            {
                CChartLabelWrapper label = new CChartLabelWrapper();
                label.Run = new ArrayList();
                BuildRuns(label.Run, child, factory, label);
                // Labels get the same break conversion as shape paragraphs.
                SetLineBreaks(label.Run);
                switch (child.Name)
                {
                    case FactoryConst.CHART_TITLE:
                        // The result of Utility.AddToList is stored back into the summary.
                        chartSummary.TitleRunCollection = Utility.AddToList(chartSummary.TitleRunCollection, label);
                        break;
                    case FactoryConst.CHART_XAXIS:
                        chartSummary.XAxisRunCollection = Utility.AddToList(chartSummary.XAxisRunCollection, label);
                        break;
                    case FactoryConst.CHART_YAXIS:
                        chartSummary.YAxisRunCollection = Utility.AddToList(chartSummary.YAxisRunCollection, label);
                        break;
                    // Only the Z axis name can reach this case, since the condition above admits
                    // just four names.
                    default:
                        chartSummary.ZAxisRunCollection = Utility.AddToList(chartSummary.ZAxisRunCollection, label);
                        break;
                }
            }
            else
            {
                // Hyperlinks and the members of groups and diagrams go to their own iterators,
                // with this shape as parent.
                base.BuildChild(owner, child, factory);
            }
        }
    }
}
