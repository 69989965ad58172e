/*
 * Turns a workbook's logical wrappers into one flat, ordered list of tag and text pieces. Each
 * Visit method writes its opening tag and the texts it owns. It then hands each child wrapper to
 * Accept with this visitor, and last writes its closing tag, so nested tags stay balanced and
 * pieces follow the document's order. All output goes into the one pieces list, read through
 * Pieces after the walk. A reused visitor appends to what it already holds. headerFooterType is
 * shared state, set by VisitHeaderFooter and read by the summaries walked inside it.
 */
using System.Collections;
using ExcelFilter.Excel.PlugInFilter.LabelPieces;
using Office12.Excel.BuildOutputVisitor;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.Factory;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi;
using Office12.Excel.PlugInFilter.LabelPieces;

namespace Office12.Excel.PlugInFilter.TranslatedDocumentHandlerComponent
{
    /// <summary>
    /// Turns the logical wrappers of a workbook into the pieces of the stream sent to the host.
    /// Each sheet is an external tag holding its name segment and its objects; each translatable
    /// text is a segment whose formatting runs are internal `cf` tags and whose line breaks are
    /// internal `br` tags. The writer iterators read the same form back.
    /// </summary>
    public class CExcelOutputVisitor : IExcelBuildOutputVisitor
    {
        /// <summary>
        /// The output, in the order the pieces were emitted. Every tag passes through AddTag and
        /// every non-empty text through AddText.
        /// </summary>
        private ArrayList pieces = new ArrayList();
        /// <summary>
        /// Used only when a `cf` tag is opened, as the second argument of ApplyFormatting.
        /// </summary>
        private SettingWrapper settingWrapper;
        /// <summary>
        /// The Type of the header or footer being walked, overwritten by each VisitHeaderFooter. It
        /// is null until the first one, so visiting a summary on its own would throw
        /// NullReferenceException at EndsWith.
        /// </summary>
        private string headerFooterType;

        public CExcelOutputVisitor(SettingWrapper settingWrapper)
        {
            this.settingWrapper = settingWrapper;
        }

        public ArrayList Pieces
        {
            get { return pieces; }
        }

        /// <summary>
        /// Sheets come out as all worksheets, then all chart sheets, then all macro sheets,
        /// whatever their order in the workbook. VisitAll skips a null collection.
        /// </summary>
        public void VisitWrapperCollection(CDocumentCollectionWrapper wrapperCollection)
        {
            VisitAll(wrapperCollection.WorkSheetCollection);
            VisitAll(wrapperCollection.ChartSheetCollection);
            VisitAll(wrapperCollection.MacroSheetCollection);
        }

        public void VisitWorkSheet(IExcelLogicalMarkup wrapper)
        {
            CWorkSheetWrapper workSheetWrapper = (CWorkSheetWrapper)wrapper;
            AddTag("worksheet", "", TagConst.TagType.TAG_EXTERNAL_OPEN);
            AddSheetName(workSheetWrapper);
            // A null SheetHlink gives an empty list and so no blocks. Each sheet-level link
            // becomes a block whose ref attribute holds its cell span, for example ref="A1:B2",
            // with the hyperlink inside it.
            foreach (CHlinkPropertyWrapper hlink in workSheetWrapper.SheetHlink ?? new ArrayList())
            {
                AddTag(WriterConst.HLINKBLOCK, " ref=\"" + hlink.CellSpan + "\"", TagConst.TagType.TAG_EXTERNAL_OPEN);
                AddHyperlink(hlink);
                AddTag(WriterConst.HLINKBLOCK, "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
            }
            // Inside a worksheet the order is: name, sheet links, cells and shapes together, OLE
            // summaries, headers, footers.
            VisitAll(workSheetWrapper.CellShapeCollection);
            VisitAll(workSheetWrapper.OleSummaryWrapperCollection);
            VisitAll(workSheetWrapper.HeaderCollection);
            VisitAll(workSheetWrapper.FooterCollection);
            AddTag("worksheet", "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        public void VisitMacroSheet(IExcelLogicalMarkup wrapper)
        {
            CMacroSheetWrapper macroSheetWrapper = (CMacroSheetWrapper)wrapper;
            AddTag("macrosheet", "", TagConst.TagType.TAG_EXTERNAL_OPEN);
            AddSheetName(macroSheetWrapper);
            // Unlike a worksheet, a macro sheet walks its cells and its shapes as two separate
            // collections, cells first.
            VisitAll(macroSheetWrapper.CellCollection);
            VisitAll(macroSheetWrapper.ShapeCollection);
            VisitAll(macroSheetWrapper.OleSummaryWrapperCollection);
            VisitAll(macroSheetWrapper.HeaderCollection);
            VisitAll(macroSheetWrapper.FooterCollection);
            AddTag("macrosheet", "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        public void VisitCell(IExcelLogicalMarkup wrapper)
        {
            CCellWrapper cellWrapper = (CCellWrapper)wrapper;
            // For a cell "B3" that IsEmpty, the tag is <cell ref="B3" empty="1">. A non-empty cell
            // gets no empty attribute. Its text, hyperlink and comment all nest inside this tag.
            AddTag("cell", " ref=\"" + cellWrapper.LocationId + "\"" + (cellWrapper.IsEmpty ? " empty=\"1\"" : ""), TagConst.TagType.TAG_EXTERNAL_OPEN);
            if (cellWrapper.CellContent != null)
            {
                // CellContent must be a CParaWrapper, or the cast throws InvalidCastException.
                AddRuns(((CParaWrapper)cellWrapper.CellContent).Run);
            }
            if (cellWrapper.SheetHlink != null)
            {
                AddHyperlink((CHlinkPropertyWrapper)cellWrapper.SheetHlink);
            }
            if (cellWrapper.CommentWrapper != null)
            {
                // Accept with this visitor emits the comment inside the cell's tag, before the
                // cell closes.
                cellWrapper.CommentWrapper.Accept(this);
            }
            AddTag("cell", "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        public void VisitHeaderFooter(IExcelLogicalMarkup wrapper)
        {
            // Stored for the summaries walked next, which need it both for their tag name and for
            // their type attribute.
            headerFooterType = ((CHeaderFooterWrapper)wrapper).Type;
            VisitAll(((CHeaderFooterWrapper)wrapper).HFSummaryCollection);
        }

        /// <summary>
        /// A section as the segment of its place and kind (leftheader ... rightfooter) that names
        /// its header or footer.
        /// </summary>
        public void VisitHeaderFooterSummary(IExcelLogicalMarkup wrapper)
        {
            CHeaderFooterSummayWrapper summaryWrapper = (CHeaderFooterSummayWrapper)wrapper;
            // The tag name is the section's Segment followed by the header or footer constant,
            // picked by how Type ends, all lowercased. A Segment of "Center" under a header gives
            // "center" plus the lowercased header constant. The result must match a name such as
            // centerheader in TagConst, or the tag gets the unknown weight.
            string name = (summaryWrapper.HeaderFooterSummay.Segment + (headerFooterType.EndsWith(FactoryConst.HEADER_TYPE) ? FactoryConst.HEADER_TYPE : FactoryConst.FOOTER_TYPE)).ToLowerInvariant();
            // Only the open tag carries the type attribute, because AddTag never writes attributes
            // on a close tag.
            AddTag(name, " type=\"" + headerFooterType + "\"", TagConst.TagType.TAG_EXTERNAL_OPEN);
            AddRuns(summaryWrapper.ContentStreamCollection);
            AddTag(name, "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        public void VisitOLEObject(IExcelLogicalMarkup wrapper)
        {
            // OLE objects, connection shapes and pictures pass no text and no members. AddShape
            // still emits their alternative text and hyperlink.
            AddShape(FactoryConst.AUTOSHAPE_TYPE_OLEOBJECT, (AShapeWrapper)wrapper, null, null);
        }

        public void VisitComment(IExcelLogicalMarkup wrapper)
        {
            AddTag("comment", "", TagConst.TagType.TAG_EXTERNAL_OPEN);
            AddRuns(((CParaWrapper)((CCommentWrapper)wrapper).ContentStreamCollection).Run);
            AddTag("comment", "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        public void VisitShapeGroup(IExcelLogicalMarkup wrapper)
        {
            // The group's shapes are visited inside the group tag, so nested groups recurse
            // through AddShape.
            AddShape("group", (AShapeWrapper)wrapper, null, ((CShapeGroupWrapper)wrapper).ShapeCollection);
        }

        public void VisitShape(IExcelLogicalMarkup wrapper)
        {
            AddShape("autoshape", (AShapeWrapper)wrapper, ((CShapeWrapper)wrapper).ParaCollection, null);
        }

        public void VisitTextBox(IExcelLogicalMarkup wrapper)
        {
            AddShape("textbox", (AShapeWrapper)wrapper, ((CTextBoxWrapper)wrapper).ParaCollection, null);
        }

        public void VisitWordArt(IExcelLogicalMarkup wrapper)
        {
            AddShape("wordart", (AShapeWrapper)wrapper, ((CWordArtWrapper)wrapper).ParaCollection, null);
        }

        public void VisitConnectionShape(IExcelLogicalMarkup wrapper)
        {
            AddShape(FactoryConst.AUTOSHAPE_TYPE_CONNECTION_SHAPE, (AShapeWrapper)wrapper, null, null);
        }

        public void VisitPicture(IExcelLogicalMarkup wrapper)
        {
            AddShape(FactoryConst.AUTOSHAPE_TYPE_PICTURE, (AShapeWrapper)wrapper, null, null);
        }

        /// <summary>
        /// The title and axis titles as title, x-axis, y-axis and z-axis segments, then the
        /// chart's own objects.
        /// </summary>
        public void VisitChart(IExcelLogicalMarkup wrapper)
        {
            AddShape("chartshape", (AShapeWrapper)wrapper, null, ((ChartWrapper)wrapper).ShapeCollection);
        }

        /// <summary>
        /// Each text node of the diagram is an autoshape segment.
        /// </summary>
        public void VisitSmartArt(IExcelLogicalMarkup wrapper)
        {
            // The SmartArt data wrapper is passed as the member list. AddShape turns each
            // CSmartArtDataWrapper in it into its own autoshape segment.
            AddShape("smartart", (AShapeWrapper)wrapper, null, ((CSmartArtWrapper)wrapper).SmartArtDataWrapper);
        }

        public void VisitChartSheet(IExcelLogicalMarkup wrapper)
        {
            CChartSheetWrapper chartSheetWrapper = (CChartSheetWrapper)wrapper;
            AddTag("chartsheet", "", TagConst.TagType.TAG_EXTERNAL_OPEN);
            AddSheetName(chartSheetWrapper);
            VisitAll(chartSheetWrapper.ShapeCollection);
            VisitAll(chartSheetWrapper.HeaderCollection);
            VisitAll(chartSheetWrapper.FooterCollection);
            AddTag("chartsheet", "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        /// <summary>
        /// Every element must be an AResourceWrapper, or the foreach cast throws
        /// InvalidCastException.
        /// </summary>
        private void VisitAll(ArrayList wrappers)
        {
            if (wrappers == null)
            {
                return;
            }
            foreach (AResourceWrapper wrapper in wrappers)
            {
                wrapper.Accept(this);
            }
        }

        /// <summary>
        /// The sheet name is kept in XML-escaped form; the host gets it as plain text.
        /// </summary>
        private void AddSheetName(ASheet sheet)
        {
            AddTag("name", "", TagConst.TagType.TAG_EXTERNAL_OPEN);
            // AddText drops an empty string, so a sheet whose name is empty still gets its name
            // tags, with nothing between them.
            AddText(Utility.ConvertXMLEntityToHTMLEntity(sheet.SheetName));
            AddTag("name", "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        /// <summary>
        /// A hyperlink's address (a mail address without its subject), e-mail subject and screen
        /// tip as segments.
        /// </summary>
        private void AddHyperlink(CHlinkPropertyWrapper hlink)
        {
            AddTag(WriterConst.HYPERLINK, AttributeReader.Write(hlink), TagConst.TagType.TAG_EXTERNAL_OPEN);
            if (hlink.Target != null && hlink.Target.Content != null)
            {
                string address = hlink.Target.Content;
                // Only "mailto:" addresses are split at the subject marker. For "mailto:X"
                // followed by the marker and "Hi", the address segment holds "mailto:X" and the
                // e-mail segment holds "Hi". Any other address stays whole, even if it contains
                // the marker.
                int subjectIndex = address.StartsWith("mailto:") ? address.IndexOf(FactoryConst.HLINK_EMAIL_SUBJECT) : -1;
                AddSegment(WriterConst.ADDRESS, subjectIndex < 0 ? address : address.Substring(0, subjectIndex));
                if (subjectIndex >= 0)
                {
                    AddSegment(WriterConst.EMAIL, address.Substring(subjectIndex + FactoryConst.HLINK_EMAIL_SUBJECT.Length));
                }
            }
            if (hlink.ScreenTip != null)
            {
                // A null ScreenTip Content still emits the screentip tags, since AddText just
                // drops the text.
                AddSegment(WriterConst.SCREENTIP, hlink.ScreenTip.Content);
            }
            AddTag(WriterConst.HYPERLINK, "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        /// <summary>
        /// The tags are emitted even when the text is null or empty, so the segment is always
        /// present.
        /// </summary>
        private void AddSegment(string name, string text)
        {
            AddTag(name, "", TagConst.TagType.TAG_EXTERNAL_OPEN);
            AddText(text);
            AddTag(name, "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        /// <summary>
        /// A drawing object as an external tag holding its text (or its members), then its
        /// alternative text and hyperlink (address, screen tip) segments.
        /// </summary>
        private void AddShape(string name, AShapeWrapper shape, ArrayList paraCollection, ArrayList members)
        {
            AddTag(name, "", TagConst.TagType.TAG_EXTERNAL_OPEN);
            if (paraCollection != null)
            {
                AddRuns(paraCollection);
            }
            // Only a ChartWrapper has a summary. Its labels come in a fixed order — title, x-axis,
            // y-axis, z-axis — before any member objects.
            CChartSummaryWrapper chartSummary = shape is ChartWrapper ? ((ChartWrapper)shape).ChartSummary : null;
            if (chartSummary != null)
            {
                AddChartLabels(FactoryConst.CHART_TITLE, chartSummary.TitleRunCollection);
                AddChartLabels(FactoryConst.CHART_XAXIS, chartSummary.XAxisRunCollection);
                AddChartLabels(FactoryConst.CHART_YAXIS, chartSummary.YAxisRunCollection);
                AddChartLabels(FactoryConst.CHART_ZAXIS, chartSummary.ZAxisRunCollection);
            }
            // A null member list gives no members. A SmartArt node is written directly as an
            // autoshape segment. Any other member goes through Accept, so it is emitted by its own
            // Visit method inside this shape's tag.
            foreach (AResourceWrapper member in members ?? new ArrayList())
            {
                CSmartArtDataWrapper node = member as CSmartArtDataWrapper;
                if (node != null)
                {
                    AddTag("autoshape", "", TagConst.TagType.TAG_EXTERNAL_OPEN);
                    AddRuns(node.ParaCollection);
                    AddTag("autoshape", "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
                }
                else
                {
                    member.Accept(this);
                }
            }
            // Alternative text and the hyperlink come last, after the text and members, but still
            // inside the shape's tag.
            if (shape.AltText != null)
            {
                AddSegment(WriterConst.ALTERNATIVETEXT, shape.AltText.Content);
            }
            if (shape.Hlink != null)
            {
                AddHyperlink((CHlinkPropertyWrapper)shape.Hlink);
            }
            AddTag(name, "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
        }

        private void AddChartLabels(string name, ArrayList labels)
        {
            // Each label gets its own segment with the same tag name. A null list emits none.
            foreach (CChartLabelWrapper label in labels ?? new ArrayList())
            {
                AddTag(name, "", TagConst.TagType.TAG_EXTERNAL_OPEN);
                AddRuns(label.Run);
                AddTag(name, "", TagConst.TagType.TAG_EXTERNAL_CLOSE);
            }
        }

        /// <summary>
        /// A formatting wrapper opens a `cf` tag that holds the texts after it, up to the next
        /// formatting wrapper, paragraph mark or the end of the paragraph; an empty one opens none.
        /// A paragraph mark (shape text) is an internal `paragraph` tag with its formatting. A field is a
        /// `field` tag whose value is its name in brackets.
        /// </summary>
        private void AddRuns(ArrayList runs)
        {
            // Tracks whether a `cf` tag is open, so that it is closed before the next formatting
            // wrapper, before a paragraph mark, and at the end. This keeps the internal tags
            // balanced.
            bool isFormattingOpen = false;
            // runs must not be null, or the foreach throws NullReferenceException. A run of a kind
            // not tested below emits nothing.
            foreach (ACharWrapper run in runs)
            {
                CCharPropertyWrapper charProperty = run as CCharPropertyWrapper;
                CContentWrapper content = run as CContentWrapper;
                CInsetPropertyWrapper inset = run as CInsetPropertyWrapper;
                CParaPropertyWrapper paraProperty = run as CParaPropertyWrapper;
                if (paraProperty != null)
                {
                    if (isFormattingOpen)
                    {
                        AddTag(WriterConst.NODE_CHAR, "", TagConst.TagType.TAG_INTERNAL_CLOSE);
                    }
                    isFormattingOpen = false;
                    AddTag(AWriterIterator.PARAGRAPH_NODE, AttributeReader.Write(paraProperty.FigureStyle), TagConst.TagType.TAG_INTERNAL_STANDALONE);
                }
                else if (charProperty != null)
                {
                    if (isFormattingOpen)
                    {
                        AddTag(WriterConst.NODE_CHAR, "", TagConst.TagType.TAG_INTERNAL_CLOSE);
                    }
                    string attributes = AttributeReader.Write(charProperty.CellStyle);
                    // An empty attribute string opens no `cf`, so the texts after it stay
                    // unformatted. For example, the runs [bold, "Hi", empty format, "there"] give
                    // an open `cf` tag, "Hi", a close tag, then plain "there".
                    isFormattingOpen = attributes.Length > 0;
                    if (isFormattingOpen)
                    {
                        // AddTag returns the tag it added, so the formatting is applied to the
                        // very piece already in the list.
                        AddTag(WriterConst.NODE_CHAR, attributes, TagConst.TagType.TAG_INTERNAL_OPEN).ApplyFormatting(charProperty.CellStyle, settingWrapper);
                    }
                }
                else if (inset != null)
                {
                    // The bracketed field name is escaped as a whole before it goes into the value
                    // attribute, so a quote or an angle bracket in the name cannot end the
                    // attribute early.
                    AddTag(WriterConst.NODE_FILED, " " + WriterConst.ATTRIB_VALUE + "=\"" + Utility.ConvertHTMLEntityToXMLEntity(WriterConst.BRACK_OPEN + inset.Content + WriterConst.BRACK_CLOSE) + "\"", TagConst.TagType.TAG_INTERNAL_STANDALONE);
                }
                else if (content != null && content.Content == "\r\n")
                {
                    AddTag(WriterConst.BR_CHAR, "", TagConst.TagType.TAG_INTERNAL_STANDALONE);
                }
                else if (content != null)
                {
                    AddText(content.Content);
                }
            }
            // Closes a `cf` still open after the last run, for example when a paragraph ends on
            // formatted text.
            if (isFormattingOpen)
            {
                AddTag(WriterConst.NODE_CHAR, "", TagConst.TagType.TAG_INTERNAL_CLOSE);
            }
        }

        private TagLabelPiece AddTag(string name, string attributes, TagConst.TagType tagType)
        {
            string content;
            // Close tags never carry attributes. Attributes are joined straight after the name, so
            // each must start with a space: "cell" with ' ref="B3"' gives <cell ref="B3">, and a
            // standalone "br" gives <br/>.
            if (tagType == TagConst.TagType.TAG_EXTERNAL_CLOSE || tagType == TagConst.TagType.TAG_INTERNAL_CLOSE)
            {
                content = "</" + name + ">";
            }
            else if (tagType == TagConst.TagType.TAG_EXTERNAL_STANDALONE || tagType == TagConst.TagType.TAG_INTERNAL_STANDALONE)
            {
                content = "<" + name + attributes + "/>";
            }
            else
            {
                content = "<" + name + attributes + ">";
            }
            // The tag kind is stored as its enum number, and SetWeight runs before the piece joins
            // the list.
            TagLabelPiece tag = new TagLabelPiece(content, name, (short)tagType);
            tag.SetWeight();
            pieces.Add(tag);
            return tag;
        }

        private void AddText(string text)
        {
            // Null and empty texts are dropped, so no empty text piece is ever emitted.
            if (!string.IsNullOrEmpty(text))
            {
                pieces.Add(new TextLabelPiece(text));
            }
        }
    }
}
