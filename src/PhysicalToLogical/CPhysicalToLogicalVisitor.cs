/*
 * Turns the physical workbook model into a tree of logical wrappers. BuildWrapperCollection is the
 * entry point: it reads the settings into flags, then builds cell, hyperlink, header/footer and
 * drawing wrappers for each sheet. Drawing objects are visited through their Accept methods with
 * this visitor, and each Visit method wraps its object and attaches it to the parent wrapper via
 * SetShape(...).AddToParent. The drawing field is shared state: VisitDrawingAndOLEObjects sets it
 * for each sheet and the Visit methods resolve relation Ids against it. VisitChart points it at
 * user-shapes drawings and then restores it.
 */
using System;
using System.Collections;
using System.Globalization;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.DataContainer.Logical.FormattingWrapper;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.DataContainer.Phyical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical.ContentStream;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.DataContainer.Phyical.Formatting;
using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.Factory;

namespace Office12.Excel.PhysicalToLogical
{
    /// <summary>
    /// Builds the logical wrappers of a workbook from its physical model: the sheets in workbook
    /// order, each with the translatable objects in the order the reader sends them. Hidden sheets,
    /// rows and cells are left out unless HiddenContentProcessing is On, as the merge expects; so are
    /// comments, headers and footers, and alternative text when CommentProcessing,
    /// HeaderFooterProcessing or AlternativeTextForGraphics is Off.
    /// </summary>
    public class CPhysicalToLogicalVisitor : IPhysicalToLogicalConversionVisitor
    {
        /// <summary>
        /// The physical collection of the current build; the Visit callbacks and helpers look up
        /// drawings, charts, diagram data, comments and shared strings in it by file name.
        /// </summary>
        private CDocumentCollection documentCollection;
        private bool processHidden;
        private bool processComments;
        private bool processHeaderFooter;
        private bool processAltText;
        /// <summary>
        /// Drawing part of the sheet now being visited, or a chart's user-shapes drawing while
        /// VisitChart walks them; the Visit methods resolve relation Ids against it.
        /// </summary>
        private CDrawing drawing;

        public CDocumentCollectionWrapper BuildWrapperCollection(CDocumentCollection document, SettingWrapper settingWrapper)
        {
            // Stored first because every helper and Visit callback below reads it.
            documentCollection = document;
            // With no settings wrapper, hidden content is dropped while comments, headers/footers
            // and alternative text are kept; any value other than exactly "On" or "Off" counts as
            // the default.
            processHidden = settingWrapper != null && "On".Equals(settingWrapper.HiddenContentProcessing);
            processComments = settingWrapper == null || !"Off".Equals(settingWrapper.CommentProcessing);
            processHeaderFooter = settingWrapper == null || !"Off".Equals(settingWrapper.HeaderFooterProcessing);
            processAltText = settingWrapper == null || !"Off".Equals(settingWrapper.AlternativeTextForGraphics);
            CDocumentCollectionWrapper wrapperCollection = new CDocumentCollectionWrapper();
            wrapperCollection.DocumentCollection = document;
            wrapperCollection.SettingWrapperObj = settingWrapper;
            // The default character property comes from the first style format's character
            // formatting; with no style formats it is left unset.
            if (document.Style != null && document.Style.StyleCollection != null && document.Style.StyleCollection.StyleFormat != null
                && document.Style.StyleCollection.StyleFormat.Count > 0)
            {
                wrapperCollection.DefaultCharProp = GetCharProperty(((CStyleFormat)document.Style.StyleCollection.StyleFormat[0]).CharFormat);
            }
            // Without a workbook or a sheet summary list, the collection is returned holding only
            // the settings and the default formatting.
            if (document.WorkBook == null || document.WorkBook.SheetSummaryList == null)
            {
                return wrapperCollection;
            }
            // Sheets follow the summary list order; a file name present in several collections is
            // taken as a macro sheet first, then a chart sheet, then a worksheet, and one present
            // in none is skipped.
            foreach (CWorkSheetSummary summary in document.WorkBook.SheetSummaryList)
            {
                // A summary without a file name can't be matched to a part.
                if ((summary.IsHidden && !processHidden) || summary.FileName == null)
                {
                    continue;
                }
                // Each branch fills its wrapper in the same order (cells, sheet links,
                // headers/footers, then drawing and OLE objects) as far as that sheet kind has
                // them, before SetSheet names it.
                if (document.MacroSheetCollection != null && document.MacroSheetCollection.ContainsKey(summary.FileName))
                {
                    CMacroSheet macroSheet = (CMacroSheet)document.MacroSheetCollection[summary.FileName];
                    CMacroSheetWrapper macroSheetWrapper = new CMacroSheetWrapper();
                    macroSheetWrapper.MacroSheet = macroSheet;
                    // Passing no worksheet means macro sheet cells get no hyperlinks and no
                    // comments.
                    macroSheetWrapper.CellCollection = GetCellCollection(macroSheet.RowCollection, null);
                    SetHeaderFooter(macroSheetWrapper, macroSheet.HeaderFooter);
                    VisitDrawingAndOLEObjects(macroSheet, macroSheet.RefObjectCollection, macroSheetWrapper);
                    wrapperCollection.MacroSheetCollection = Utility.AddToList(wrapperCollection.MacroSheetCollection, SetSheet(macroSheetWrapper, summary));
                }
                else if (document.ChartSheetCollection != null && document.ChartSheetCollection.ContainsKey(summary.FileName))
                {
                    CChartSheet chartSheet = (CChartSheet)document.ChartSheetCollection[summary.FileName];
                    CChartSheetWrapper chartSheetWrapper = new CChartSheetWrapper();
                    chartSheetWrapper.ChartSheet = chartSheet;
                    SetHeaderFooter(chartSheetWrapper, chartSheet.HeaderFooter);
                    // A chart sheet builds no cells; its drawing relation is still followed, but
                    // with no reference object table no OLE objects are visited.
                    VisitDrawingAndOLEObjects(chartSheet, null, chartSheetWrapper);
                    wrapperCollection.ChartSheetCollection = Utility.AddToList(wrapperCollection.ChartSheetCollection, SetSheet(chartSheetWrapper, summary));
                }
                else if (document.WorkSheetCollection != null && document.WorkSheetCollection.ContainsKey(summary.FileName))
                {
                    CWorkSheet workSheet = (CWorkSheet)document.WorkSheetCollection[summary.FileName];
                    CWorkSheetWrapper workSheetWrapper = new CWorkSheetWrapper();
                    workSheetWrapper.WorkSheet = workSheet;
                    // The empty list is written back to the physical worksheet, so
                    // GetCellCollection still runs its comment pass and adds empty cells for
                    // comments on a sheet without rows.
                    if (workSheet.RowCollection == null)
                    {
                        workSheet.RowCollection = new ArrayList();
                    }
                    workSheetWrapper.CellShapeCollection = GetCellCollection(workSheet.RowCollection, workSheet);
                    // Only range links (a span containing the divider) are attached to the sheet
                    // here; a single-cell link is matched to its cell in GetCellCollection, and
                    // any link for which GetHlink returns null is dropped.
                    foreach (CSheetHlink hlink in workSheet.SheetHlinkCollection ?? new ArrayList())
                    {
                        if (hlink.CellSpan != null && hlink.CellSpan.Contains(FactoryConst.HLINK_SPAN_DIVIDER) && GetHlink(hlink) != null)
                        {
                            workSheetWrapper.SheetHlink = Utility.AddToList(workSheetWrapper.SheetHlink, GetHlink(hlink));
                        }
                    }
                    SetHeaderFooter(workSheetWrapper, workSheet.HeaderFooter);
                    VisitDrawingAndOLEObjects(workSheet, workSheet.RefObjectCollection, workSheetWrapper);
                    wrapperCollection.WorkSheetCollection = Utility.AddToList(wrapperCollection.WorkSheetCollection, SetSheet(workSheetWrapper, summary));
                }
            }
            return wrapperCollection;
        }

        /// <summary>
        /// A connection shape carries no text, so only alternative text and the hyperlink are added
        /// to its wrapper.
        /// </summary>
        public void VisitConnectionShape(CConnectionShape connectionShape, AResourceWrapper parentWrapper)
        {
            CConnectionShapeWrapper connectionShapeWrapper = new CConnectionShapeWrapper();
            connectionShapeWrapper.ConnectionShape = connectionShape;
            SetShape(connectionShapeWrapper, connectionShape).AddToParent(parentWrapper);
        }

        public void VisitShape(CShape shape, AResourceWrapper parentWrapper)
        {
            CShapeWrapper shapeWrapper = new CShapeWrapper();
            shapeWrapper.Shape = shape;
            // The shape's text as GetParaCollection's flat list; text boxes and WordArt get theirs
            // the same way.
            shapeWrapper.ParaCollection = GetParaCollection(shape.ParaCollection);
            SetShape(shapeWrapper, shape).AddToParent(parentWrapper);
        }

        public void VisitTextBox(CTextBox textBox, AResourceWrapper parentWrapper)
        {
            CTextBoxWrapper textBoxWrapper = new CTextBoxWrapper();
            textBoxWrapper.TextBox = textBox;
            textBoxWrapper.ParaCollection = GetParaCollection(textBox.ParaCollection);
            SetShape(textBoxWrapper, textBox).AddToParent(parentWrapper);
        }

        public void VisitWordArt(CWordArt wordArt, AResourceWrapper parentWrapper)
        {
            CWordArtWrapper wordArtWrapper = new CWordArtWrapper();
            wordArtWrapper.WordArt = wordArt;
            wordArtWrapper.ParaCollection = GetParaCollection(wordArt.ParaCollection);
            SetShape(wordArtWrapper, wordArt).AddToParent(parentWrapper);
        }

        public void VisitShapeGroup(CShapeGroup shapeGroup, AResourceWrapper parentWrapper)
        {
            CShapeGroupWrapper shapeGroupWrapper = new CShapeGroupWrapper();
            shapeGroupWrapper.ShapeGrp = shapeGroup;
            // Children are visited before SetShape attaches the group, so each child is added to
            // the group wrapper, with its hyperlink resolved against the same sheet drawing.
            VisitAll(shapeGroup.ShapeCollection, shapeGroupWrapper);
            SetShape(shapeGroupWrapper, shapeGroup).AddToParent(parentWrapper);
        }

        public void VisitPicture(CPicture picture, AResourceWrapper parentWrapper)
        {
            CPictureWrapper pictureWrapper = new CPictureWrapper();
            pictureWrapper.Picture = picture;
            SetShape(pictureWrapper, picture).AddToParent(parentWrapper);
        }

        /// <summary>
        /// The diagram's text nodes come from the diagram data part that its Rdm relation names.
        /// </summary>
        public void VisitSmartArt(CSmartArt smartArt, AResourceWrapper parentWrapper)
        {
            CSmartArtWrapper smartArtWrapper = new CSmartArtWrapper();
            smartArtWrapper.SmartArt = smartArt;
            smartArtWrapper.SmartArtDataWrapper = new ArrayList();
            // Relies on the drawing field set for the current sheet; with no relation, diagram
            // collection or data, the wrapper keeps its empty data list.
            CRelation relation = drawing.RelationsTable == null || smartArt.Rdm == null ? null : drawing.RelationsTable[smartArt.Rdm] as CRelation;
            CDiagramData diagramData = relation == null || documentCollection.DiagramDataCollection == null ? null
                : documentCollection.DiagramDataCollection[Utility.getFileName(relation.Target)] as CDiagramData;
            if (diagramData != null && diagramData.CSmartArtData != null)
            {
                // The physical SmartArt is given the same data list that the wrappers are built
                // from.
                smartArt.SmartArtData = diagramData.CSmartArtData;
                foreach (CSmartArtData smartArtData in diagramData.CSmartArtData)
                {
                    CSmartArtDataWrapper smartArtDataWrapper = new CSmartArtDataWrapper();
                    smartArtDataWrapper.ModelId = smartArtData.ModelId;
                    // Each data node's text goes through GetParaCollection, so it uses the shape
                    // text units and layout.
                    smartArtDataWrapper.ParaCollection = GetParaCollection(smartArtData.ContainerStream);
                    smartArtWrapper.SmartArtDataWrapper.Add(smartArtDataWrapper);
                }
            }
            SetShape(smartArtWrapper, smartArt).AddToParent(parentWrapper);
        }

        public void VisitOLEObject(COLEObjectSummary oleObject, AResourceWrapper parentWrapper)
        {
            COLEObjectSummaryWrapper oleObjectWrapper = new COLEObjectSummaryWrapper();
            oleObjectWrapper.OLE = oleObject;
            SetShape(oleObjectWrapper, oleObject).AddToParent(parentWrapper);
        }

        /// <summary>
        /// The chart's title and axis titles from the chart part that its Rid relation names, and
        /// the objects of that chart's user-shapes drawing.
        /// </summary>
        public void VisitChart(CChart chart, AResourceWrapper parentWrapper)
        {
            ChartWrapper chartWrapper = new ChartWrapper();
            chartWrapper.Chart = chart;
            chartWrapper.Rid = chart.Rid;
            CRelation relation = drawing.RelationsTable == null || chart.Rid == null ? null : drawing.RelationsTable[chart.Rid] as CRelation;
            CChartObject chartObject = relation == null || documentCollection.ChartObjectCollection == null ? null
                : documentCollection.ChartObjectCollection[Utility.getFileName(relation.Target)] as CChartObject;
            // The summary wrapper is always created, so a chart without a chart part still has
            // one, with no label lists set.
            chartWrapper.ChartSummary = new CChartSummaryWrapper();
            if (chartObject != null && chartObject.ChartSummary != null)
            {
                // The physical chart is given the chart part's summary, and its label lists are
                // then read from there.
                chart.ChartSummary = chartObject.ChartSummary;
                chartWrapper.ChartSummary.TitleRunCollection = GetChartLabels(chart.ChartSummary.TitleRunCollection);
                chartWrapper.ChartSummary.XAxisRunCollection = GetChartLabels(chart.ChartSummary.XAxisRunCollection);
                chartWrapper.ChartSummary.YAxisRunCollection = GetChartLabels(chart.ChartSummary.YAxisRunCollection);
                chartWrapper.ChartSummary.ZAxisRunCollection = GetChartLabels(chart.ChartSummary.ZAxisRunCollection);
            }
            // The sheet drawing is saved because the user shapes are visited with the field
            // pointing at their own drawing, so their hyperlinks resolve against it; it is
            // restored before SetShape so the chart's own link uses the sheet drawing's relations.
            CDrawing sheetDrawing = drawing;
            foreach (CRelation chartRelation in chartObject == null || chartObject.RelationsTable == null ? new ArrayList() : new ArrayList(chartObject.RelationsTable.Values))
            {
                // Any relation not of the user-shapes type sets the field to null for that pass
                // and visits nothing.
                drawing = chartRelation.Type != FactoryConst.CHART_USERSHAPE_FILEMAP || documentCollection.Drawing == null ? null
                    : documentCollection.Drawing[Utility.getFileName(chartRelation.Target)] as CDrawing;
                if (drawing != null)
                {
                    // A new shape list is set on the chart wrapper before each user-shapes drawing
                    // is visited into it.
                    chartWrapper.ShapeCollection = new ArrayList();
                    VisitAll(drawing.ShapeCollection, chartWrapper);
                }
            }
            drawing = sheetDrawing;
            SetShape(chartWrapper, chart).AddToParent(parentWrapper);
        }

        /// <summary>
        /// Returns null rather than an empty list when there are no labels; each label's runs, or
        /// an empty stream when it has none, are wrapped as a one-element stream list so they come
        /// out in the GetParaCollection form.
        /// </summary>
        private static ArrayList GetChartLabels(ArrayList labels)
        {
            ArrayList labelWrappers = null;
            foreach (CChartLabel label in labels ?? new ArrayList())
            {
                CChartLabelWrapper labelWrapper = new CChartLabelWrapper();
                labelWrapper.RefPhysicalObject = label;
                labelWrapper.Run = GetParaCollection(new ArrayList { label.RunCollection ?? new CContainerStream() });
                labelWrappers = Utility.AddToList(labelWrappers, labelWrapper);
            }
            return labelWrappers;
        }

        /// <summary>
        /// The objects of the sheet's drawing part (its drawing relation), then its OLE objects by Id.
        /// </summary>
        private void VisitDrawingAndOLEObjects(AResource sheet, Hashtable refObjectCollection, CWorkSheetWrapper sheetWrapper)
        {
            // Reset first so that a sheet without a drawing relation doesn't reuse the previous
            // sheet's drawing.
            drawing = null;
            foreach (CRelation relation in sheet.RelationsTable == null ? new ArrayList() : new ArrayList(sheet.RelationsTable.Values))
            {
                // With several drawing relations, the last one enumerated from the relations table
                // is used.
                if (relation.Type == FactoryConst.DRAWING_TYPE && documentCollection.Drawing != null)
                {
                    drawing = documentCollection.Drawing[Utility.getFileName(relation.Target)] as CDrawing;
                }
            }
            if (drawing != null)
            {
                VisitAll(drawing.ShapeCollection, sheetWrapper);
            }
            if (refObjectCollection != null)
            {
                // Ids are sorted so the visit order doesn't depend on hashtable order; the sort
                // compares strings, so "rId10" comes before "rId2". Each key must be a string and
                // each value an AResource.
                ArrayList ids = new ArrayList(refObjectCollection.Keys);
                ids.Sort();
                foreach (string id in ids)
                {
                    ((AResource)refObjectCollection[id]).Accept(this, sheetWrapper);
                }
            }
        }

        /// <summary>
        /// Calls each shape's Accept with this visitor and the parent wrapper; a null list visits
        /// nothing.
        /// </summary>
        private void VisitAll(ArrayList shapes, AResourceWrapper parentWrapper)
        {
            foreach (AShape shape in shapes ?? new ArrayList())
            {
                shape.Accept(this, parentWrapper);
            }
        }

        /// <summary>
        /// The wrapper's alternative text, and its hyperlink with the target of the drawing's
        /// relation that the link's RId names (an OLE object's link has its target already).
        /// </summary>
        private AShapeWrapper SetShape(AShapeWrapper shapeWrapper, AShape shape)
        {
            // Alternative text is kept only when its setting is not Off and the text is non-empty.
            if (processAltText && shape.AltText != null && !string.IsNullOrEmpty(shape.AltText.Content))
            {
                shapeWrapper.AltText = CContentWrapper.GetContent(shape.AltText.Content);
            }
            CObjectHLink hlink = shape.Hlink;
            if (hlink == null)
            {
                return shapeWrapper;
            }
            // No relation is looked up when the link has no RId, the shape is an OLE object, or
            // the drawing has no relations; the link then keeps its own Target.
            CRelation relation = hlink.RId == null || shape is COLEObjectSummary || drawing.RelationsTable == null ? null : drawing.RelationsTable[hlink.RId] as CRelation;
            CHlinkPropertyWrapper hlinkWrapper = new CHlinkPropertyWrapper();
            if (relation != null)
            {
                hlink.Target = relation.Target;
                // An empty TargetMode is stored as null on the wrapper.
                hlinkWrapper.Type = relation.TargetMode == "" ? null : relation.TargetMode;
            }
            // A target such as "#Sheet2!A1" is registered with the reference "Sheet2!A1", with the
            // '#' stripped.
            if (relation != null && relation.Target != null && relation.Target.StartsWith("#"))
            {
                // A link to a place in the workbook: its drawing is the one whose relation it names.
                foreach (DictionaryEntry entry in documentCollection.Drawing)
                {
                    // Compared by reference; if the drawing sits under several keys, the last
                    // matching key is kept.
                    if (entry.Value == drawing)
                    {
                        hlink.SourceURL = (string)entry.Key;
                    }
                }
                documentCollection.AddSheetNameReferencedHyperLink(hlink, relation.Target.Substring(1));
            }
            hlinkWrapper.RId = hlink.RId;
            hlinkWrapper.Target = CContentWrapper.GetContent(hlink.Target);
            hlinkWrapper.ScreenTip = CContentWrapper.GetContent(Utility.ConvertXMLEntityToHTMLEntity(hlink.ScreenTip));
            shapeWrapper.Hlink = hlinkWrapper;
            return shapeWrapper;
        }

        /// <summary>
        /// The paragraphs of a text body as the reader sends them: per run its formatting (in cell
        /// units, FactoryConst.SHAPE_FORMAT_*) and text, a line break as "\r\n", then the paragraph
        /// mark with the paragraph's formatting.
        /// </summary>
        private static ArrayList GetParaCollection(ArrayList streams)
        {
            // The result is flat: the entries of all streams and paragraphs follow one another,
            // and each paragraph is closed by its mark.
            ArrayList paraCollection = new ArrayList();
            foreach (CContainerStream stream in streams ?? new ArrayList())
            {
                foreach (CParaRun paraRun in stream.ParaRuns ?? new ArrayList())
                {
                    // A paragraph with no property still yields a mark, whose formatting has only
                    // the ParaType set.
                    CParaProperty property = paraRun.Property ?? new CParaProperty();
                    foreach (ACharRun charRun in property.RunCollection ?? new ArrayList())
                    {
                        if (charRun is CParaFormatting)
                        {
                            paraCollection.Add(CContentWrapper.GetContent("\r\n"));
                        }
                        else if (charRun.CharProperty != null && !string.IsNullOrEmpty(charRun.CharProperty.Content))
                        {
                            // Unlike in GetParagraph, every text run gets its own formatting
                            // wrapper, even when consecutive runs share one formatting object.
                            paraCollection.Add(GetShapeCharProperty(charRun.CharProperty.CharFormatting));
                            paraCollection.Add(CContentWrapper.GetContent(charRun.CharProperty.Content));
                        }
                    }
                    CParaPropertyWrapper paraPropertyWrapper = new CParaPropertyWrapper();
                    SetFigureStyle(paraPropertyWrapper.FigureStyle, property.ParaFormatting);
                    paraCollection.Add(paraPropertyWrapper);
                }
            }
            return paraCollection;
        }

        private static CCharPropertyWrapper GetShapeCharProperty(CCharFormatting charFormatting)
        {
            CCharPropertyWrapper charPropertyWrapper = new CCharPropertyWrapper();
            if (charFormatting == null)
            {
                return charPropertyWrapper;
            }
            CCellStyleFormattingWrapper cellStyle = charPropertyWrapper.CellStyle;
            // Language, font, colour, bold, italic and caps values are copied unchanged; only
            // size, spacing, baseline offset, underline and strike are converted.
            cellStyle.Lang = charFormatting.Lang;
            cellStyle.AltLang = charFormatting.AltLang;
            cellStyle.FontName = charFormatting.FontName;
            cellStyle.FontType = charFormatting.FontType;
            cellStyle.FontColor = charFormatting.FontColor;
            cellStyle.UnderLineColor = charFormatting.UnderLineColor;
            // A missing or unparsable size parses as 0 and so stays 0 after scaling.
            cellStyle.FontSize = GetNumber(charFormatting.FontSize) / FactoryConst.SHAPE_FORMAT_FONTSIZE_CONV;
            cellStyle.IsBold = charFormatting.IsBold;
            cellStyle.IsItalic = charFormatting.IsItalic;
            string underLine = charFormatting.UnderLine;
            // Underline values other than single, double and wavy double pass through unchanged.
            cellStyle.UnderLine = underLine == FactoryConst.FORMAT_UNDERLINE_SINGLE ? FactoryConst.TAG_UNDERLINE_SINGLE
                : underLine == FactoryConst.FORMAT_UNDERLINE_DOUBLE ? FactoryConst.TAG_UNDERLINE_DOUBLE
                : underLine == FactoryConst.FORMAT_UNDERLINE_WAVY_DOUBLE ? FactoryConst.TAG_UNDERLINE_WAVY_DOUBLE : underLine;
            // Only "sngStrike" is mapped, to "on"; any other strike value passes through.
            cellStyle.Strike = charFormatting.Strike == "sngStrike" ? "on" : charFormatting.Strike;
            cellStyle.Spacing = charFormatting.Spacing / FactoryConst.SHAPE_FORMAT_CHAR_SPACE_CONV;
            // The scaled offset is truncated toward zero by the int cast.
            cellStyle.BaseLineOffset = (int)(charFormatting.BaseLineOffset / FactoryConst.SHAPE_FORMAT_CHAR_BASELINE_CONV);
            cellStyle.CapsType = charFormatting.CapsType;
            return charPropertyWrapper;
        }

        /// <summary>
        /// Paragraph formatting in inches and points, as ExcelCopyVisitor maps it back; a
        /// paragraph mark always has the ParaType a:pPr.
        /// </summary>
        private static void SetFigureStyle(CFigureStyleFormattingWrapper figureStyle, CParaFormatting paraFormatting)
        {
            figureStyle.ParaType = FactoryConst.PARAPROPERTY_NODE;
            if (paraFormatting == null)
            {
                return;
            }
            string alignment = paraFormatting.Alignment;
            // Only "l", "r" and "ctr" are renamed; other alignment codes pass through as they are.
            figureStyle.Alignment = alignment == "l" ? "left" : alignment == "r" ? "right" : alignment == "ctr" ? "center" : alignment;
            // Indent, margins and tab size share one divisor, and spacing before and after share
            // another.
            figureStyle.Indent = paraFormatting.Indent / FactoryConst.SHAPE_FORMAT_PARA_MARGIN_CONV;
            figureStyle.LeftMargin = paraFormatting.LeftMargin / FactoryConst.SHAPE_FORMAT_PARA_MARGIN_CONV;
            figureStyle.RightMargin = paraFormatting.RightMargin / FactoryConst.SHAPE_FORMAT_PARA_MARGIN_CONV;
            figureStyle.TabSize = paraFormatting.TabSize / FactoryConst.SHAPE_FORMAT_PARA_MARGIN_CONV;
            // A positive level is raised by one, and a level of 0 or below becomes 0; for example,
            // 1 becomes 2, so the result is never 1.
            figureStyle.Level = paraFormatting.Level > 0 ? paraFormatting.Level + 1 : 0;
            figureStyle.SpaceBefore = paraFormatting.SpaceBefore / FactoryConst.SHAPE_FORMAT_PARA_SPC_CONV;
            figureStyle.SpaceAfter = paraFormatting.SpaceAfter / FactoryConst.SHAPE_FORMAT_PARA_SPC_CONV;
            if (!string.IsNullOrEmpty(paraFormatting.LineSpacing))
            {
                // A percentage is a fraction of 1 (150000 is 1.5), as the copy scales it by 100000.
                double scale = paraFormatting.LineSpacingType == FactoryConst.PARA_LINESPACE_TYPE ? FactoryConst.SHAPE_FORMAT_PARA_LNSPC_CONV * 100 : FactoryConst.SHAPE_FORMAT_PARA_LNSPC_CONV;
                // Parsed and written with the invariant culture, so the result uses a decimal
                // point whatever the thread culture.
                figureStyle.LineSpacing = (GetNumber(paraFormatting.LineSpacing) / scale).ToString(CultureInfo.InvariantCulture);
                figureStyle.LineSpacingType = paraFormatting.LineSpacingType;
            }
            figureStyle.BulletFace = paraFormatting.BulletFace;
            // Stored as the decimal code of the bullet's first UTF-16 unit, for example "•" gives
            // "8226"; a null or empty bullet gives null.
            figureStyle.BulletChar = string.IsNullOrEmpty(paraFormatting.BulletChar) ? null : ((int)paraFormatting.BulletChar[0]).ToString(CultureInfo.InvariantCulture);
            // The scaled bullet size is truncated toward zero by the int cast.
            figureStyle.BulletSize = (int)(paraFormatting.BulletSize / FactoryConst.SHAPE_FORMAT_PARA_BULLETSIZE_CONV);
            figureStyle.BulletType = paraFormatting.BulletType;
            figureStyle.BulletStartValue = paraFormatting.BulletStartValue;
            figureStyle.BulletTypeFace = paraFormatting.BulletTypeFace;
            figureStyle.BulletColor = paraFormatting.BulletColor;
        }

        /// <summary>
        /// Float style allows a sign, a decimal point and an exponent but no thousands separator,
        /// so "12.5" gives 12.5 and "1,000" gives 0; null or empty text also gives 0.
        /// </summary>
        private static double GetNumber(string value)
        {
            double number;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
        }

        /// <summary>
        /// Returns the same wrapper so that it can be passed straight to Utility.AddToList.
        /// </summary>
        private static CWorkSheetWrapper SetSheet(CWorkSheetWrapper sheetWrapper, CWorkSheetSummary summary)
        {
            sheetWrapper.SheetName = summary.SheetName;
            sheetWrapper.FileName = summary.FileName;
            return sheetWrapper;
        }

        /// <summary>
        /// One cell wrapper for each shared-string cell, its text as one paragraph; on a worksheet
        /// with its one-cell hyperlink and its comment, and an empty cell wrapper for each comment
        /// on a cell without text.
        /// </summary>
        private ArrayList GetCellCollection(ArrayList rowCollection, CWorkSheet sheet)
        {
            // Stays null until the first cell or comment is added, so a sheet with neither gives
            // null.
            ArrayList cellCollection = null;
            // Without shared strings no cell wrapper is built, not even for comments.
            if (rowCollection == null || documentCollection.ShareString == null || documentCollection.ShareString.StringobjectCollection == null)
            {
                return null;
            }
            ArrayList strings = documentCollection.ShareString.StringobjectCollection;
            CComments comments = GetComments(sheet);
            // Every cell id is recorded, hidden cells too, so a comment on a skipped hidden cell
            // does not get an empty cell wrapper.
            ArrayList cellIds = new ArrayList();
            foreach (CRow row in rowCollection)
            {
                foreach (CCell cell in row.CellCollection ?? new ArrayList())
                {
                    cellIds.Add(cell.CellId);
                    if ((row.IsHidden || cell.IsHidden) && !processHidden)
                    {
                        continue;
                    }
                    CCellWrapper cellWrapper = new CCellWrapper();
                    cellWrapper.Cell = cell;
                    cellWrapper.LocationId = cell.CellId;
                    // StringId is converted to an int and used as an index into the shared string
                    // list; for example, "3" picks the fourth string.
                    CSharedStringobject stringObject = (CSharedStringobject)strings[Convert.ToInt32(cell.StringId)];
                    cellWrapper.CellContent = GetParagraph(stringObject.ContentStreamCollection);
                    // Only a link whose CellSpan equals the cell id is attached; if several match,
                    // the last one is kept.
                    foreach (CSheetHlink hlink in (sheet == null ? null : sheet.SheetHlinkCollection) ?? new ArrayList())
                    {
                        if (hlink.CellSpan == cell.CellId)
                        {
                            cellWrapper.SheetHlink = GetHlink(hlink);
                        }
                    }
                    cellWrapper.CommentWrapper = GetComment(comments, cell.CellId);
                    cellCollection = Utility.AddToList(cellCollection, cellWrapper);
                }
            }
            // Empty cell wrappers for comments on cells without a cell entry come after all real
            // cells, in comment order.
            foreach (CCommentCollection comment in (comments == null ? null : comments.CommentCollection) ?? new ArrayList())
            {
                if (!cellIds.Contains(comment.CellId))
                {
                    CCellWrapper cellWrapper = new CCellWrapper();
                    cellWrapper.IsEmpty = true;
                    cellWrapper.LocationId = comment.CellId;
                    cellWrapper.CommentWrapper = GetComment(comments, comment.CellId);
                    cellCollection = Utility.AddToList(cellCollection, cellWrapper);
                }
            }
            return cellCollection;
        }

        /// <summary>
        /// The comments part that the worksheet's relations name, or null.
        /// </summary>
        private CComments GetComments(CWorkSheet sheet)
        {
            // Comments are found only for a worksheet and only when comment processing is on; a
            // null result leaves every cell without a comment wrapper.
            if (sheet == null || !processComments || sheet.RelationsTable == null || documentCollection.Comment == null)
            {
                return null;
            }
            foreach (CRelation relation in sheet.RelationsTable.Values)
            {
                // The first comments relation enumerated is used.
                if (relation.Type == FactoryConst.COMMENTS_TYPE && relation.Target != null)
                {
                    return documentCollection.Comment[Utility.getFileName(relation.Target)] as CComments;
                }
            }
            return null;
        }

        /// <summary>
        /// The first comment with that cell id wins and its text becomes one paragraph; null means
        /// none matched.
        /// </summary>
        private static CCommentWrapper GetComment(CComments comments, string cellId)
        {
            foreach (CCommentCollection comment in (comments == null ? null : comments.CommentCollection) ?? new ArrayList())
            {
                if (comment.CellId == cellId)
                {
                    CCommentWrapper commentWrapper = new CCommentWrapper();
                    commentWrapper.Author = comment.Author;
                    commentWrapper.ContentStreamCollection = GetParagraph(comment.ContentStream);
                    return commentWrapper;
                }
            }
            return null;
        }

        /// <summary>
        /// The hyperlink's wrapper: an external link's target (from the sheet's relations) and its
        /// screen tip as contents; null when it has neither (the link is kept as it is).
        /// </summary>
        private static CHlinkPropertyWrapper GetHlink(CSheetHlink hlink)
        {
            CHlinkPropertyWrapper hlinkWrapper = new CHlinkPropertyWrapper();
            hlinkWrapper.CellSpan = hlink.CellSpan;
            hlinkWrapper.RId = hlink.RId;
            hlinkWrapper.Type = hlink.Type;
            // An internal link never carries a target, so one without a screen tip gives null.
            hlinkWrapper.Target = FactoryConst.INTERNAL_TYPE.Equals(hlink.Type) ? null : CContentWrapper.GetContent(hlink.Target);
            // The screen tip is wrapped as it is, without the entity conversion that SetShape
            // applies to shape links.
            hlinkWrapper.ScreenTip = CContentWrapper.GetContent(hlink.ScreenTip);
            return hlinkWrapper.Target == null && hlinkWrapper.ScreenTip == null ? null : hlinkWrapper;
        }

        /// <summary>
        /// The sheet's headers and footers in the order of their keys (FactoryConst ORDER_*), each
        /// with its sections' runs.
        /// </summary>
        private void SetHeaderFooter(CWorkSheetWrapper sheetWrapper, Hashtable headerFooterTable)
        {
            if (headerFooterTable == null || !processHeaderFooter)
            {
                return;
            }
            ArrayList keys = new ArrayList(headerFooterTable.Keys);
            // An ordinal sort fixes the order whatever the hashtable's enumeration, and uppercase
            // keys sort before lowercase ones.
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                CHeaderFooter headerFooter = (CHeaderFooter)headerFooterTable[key];
                CHeaderFooterWrapper headerFooterWrapper = new CHeaderFooterWrapper();
                headerFooterWrapper.Type = headerFooter.Type;
                headerFooterWrapper.HFSummaryCollection = new ArrayList();
                foreach (CHeaderFooterSummay summary in headerFooter.HFDetailCollection)
                {
                    CHeaderFooterSummayWrapper summaryWrapper = new CHeaderFooterSummayWrapper();
                    summaryWrapper.HeaderFooterSummay = summary;
                    // Only the run list of each section's paragraph is kept.
                    summaryWrapper.ContentStreamCollection = GetParagraph(summary.ContentStreamCollection).Run;
                    headerFooterWrapper.HFSummaryCollection.Add(summaryWrapper);
                }
                // A type ending in the header suffix goes to the headers; every other type goes to
                // the footers.
                if (headerFooter.Type.EndsWith(FactoryConst.HEADER_TYPE))
                {
                    sheetWrapper.HeaderCollection = Utility.AddToList(sheetWrapper.HeaderCollection, headerFooterWrapper);
                }
                else
                {
                    sheetWrapper.FooterCollection = Utility.AddToList(sheetWrapper.FooterCollection, headerFooterWrapper);
                }
            }
        }

        /// <summary>
        /// The runs of a stream as one paragraph: the formatting of a run, then its text, with
        /// each line break as its own "\r\n" content, or its field (CInsert) as an inset.
        /// </summary>
        private static CParaWrapper GetParagraph(CContainerStream stream)
        {
            // The run list always exists, so callers can read Run even for a null stream.
            CParaWrapper paraWrapper = new CParaWrapper();
            paraWrapper.Run = new ArrayList();
            if (stream == null || stream.CharRuns == null)
            {
                return paraWrapper;
            }
            bool isFormatted = false;
            CCharFormatting lastFormatting = null;
            foreach (ACharRun charRun in stream.CharRuns)
            {
                if (charRun.CharProperty == null)
                {
                    continue;
                }
                // lastFormatting is compared by reference: runs A(f1), B(f1), C(none), D(f2) give
                // f1's wrapper, A, B, an empty wrapper, C, f2's wrapper, D. Unformatted runs
                // before the first formatted one get no wrapper.
                if ((charRun.CharProperty.CharFormatting != null || isFormatted) && (charRun.CharProperty.CharFormatting != lastFormatting || !isFormatted))
                {
                    lastFormatting = charRun.CharProperty.CharFormatting;
                    // An unformatted run after a formatted one gets an empty formatting, which ends the
                    // other's; runs that share a formatting object share one formatting wrapper.
                    paraWrapper.Run.Add(GetCharProperty(charRun.CharProperty.CharFormatting));
                    isFormatted = true;
                }
                // A field run becomes an inset with its raw content and is not split into lines.
                if (charRun is CInsert)
                {
                    CInsetPropertyWrapper insetWrapper = new CInsetPropertyWrapper();
                    insetWrapper.Content = charRun.CharProperty.Content;
                    paraWrapper.Run.Add(insetWrapper);
                    continue;
                }
                // CRLF is folded to LF before splitting: "a\r\nb\n" gives "a", "\r\n", "b",
                // "\r\n", and the empty last piece adds no text.
                string[] lines = (charRun.CharProperty.Content ?? "").Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                    {
                        paraWrapper.Run.Add(CContentWrapper.GetContent("\r\n"));
                    }
                    if (lines[i].Length > 0)
                    {
                        paraWrapper.Run.Add(CContentWrapper.GetContent(lines[i]));
                    }
                }
            }
            return paraWrapper;
        }

        /// <summary>
        /// Cell formatting is copied as it is except the font size, which is parsed (0 when
        /// missing); unlike GetShapeCharProperty, no unit conversion is applied.
        /// </summary>
        private static CCharPropertyWrapper GetCharProperty(CCharFormatting charFormatting)
        {
            CCharPropertyWrapper charPropertyWrapper = new CCharPropertyWrapper();
            if (charFormatting == null)
            {
                return charPropertyWrapper;
            }
            CCellStyleFormattingWrapper cellStyle = charPropertyWrapper.CellStyle;
            cellStyle.FontName = charFormatting.FontName;
            cellStyle.FontSize = GetNumber(charFormatting.FontSize);
            cellStyle.IsBold = charFormatting.IsBold;
            cellStyle.IsItalic = charFormatting.IsItalic;
            cellStyle.UnderLine = charFormatting.UnderLine;
            cellStyle.Strike = charFormatting.Strike;
            cellStyle.BaseLine = charFormatting.BaseLine;
            cellStyle.FontColor = charFormatting.FontColor;
            cellStyle.FontTintColor = charFormatting.FontTintColor;
            cellStyle.IndexedFontColor = charFormatting.IndexedFontColor;
            cellStyle.CharSet = charFormatting.CharSet;
            cellStyle.FontFamily = charFormatting.FontFamily;
            return charPropertyWrapper;
        }
    }
}
