using System;
using System.Collections;
using System.Globalization;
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
using Office12.Excel.Factory;

namespace Office12.Excel.PhysicalToLogical
{
    /// <summary>
    /// Builds the logical wrappers of a workbook from its physical model: the sheets in workbook
    /// order, each with the translatable objects in the order the reader sends them. Hidden sheets,
    /// rows and cells are left out unless HiddenContentProcessing is On, as the merge expects.
    /// </summary>
    public class CPhysicalToLogicalVisitor : IPhysicalToLogicalConversionVisitor
    {
        private CDocumentCollection documentCollection;
        private bool processHidden;

        public CDocumentCollectionWrapper BuildWrapperCollection(CDocumentCollection document, SettingWrapper settingWrapper)
        {
            documentCollection = document;
            processHidden = settingWrapper != null && "On".Equals(settingWrapper.HiddenContentProcessing);
            CDocumentCollectionWrapper wrapperCollection = new CDocumentCollectionWrapper();
            wrapperCollection.DocumentCollection = document;
            wrapperCollection.SettingWrapperObj = settingWrapper;
            if (document.Style != null && document.Style.StyleCollection != null && document.Style.StyleCollection.StyleFormat != null
                && document.Style.StyleCollection.StyleFormat.Count > 0)
            {
                wrapperCollection.DefaultCharProp = GetCharProperty(((CStyleFormat)document.Style.StyleCollection.StyleFormat[0]).CharFormat);
            }
            if (document.WorkBook == null || document.WorkBook.SheetSummaryList == null)
            {
                return wrapperCollection;
            }
            foreach (CWorkSheetSummary summary in document.WorkBook.SheetSummaryList)
            {
                if ((summary.IsHidden && !processHidden) || summary.FileName == null)
                {
                    continue;
                }
                if (document.MacroSheetCollection != null && document.MacroSheetCollection.ContainsKey(summary.FileName))
                {
                    CMacroSheet macroSheet = (CMacroSheet)document.MacroSheetCollection[summary.FileName];
                    CMacroSheetWrapper macroSheetWrapper = new CMacroSheetWrapper();
                    macroSheetWrapper.MacroSheet = macroSheet;
                    macroSheetWrapper.CellCollection = GetCellCollection(macroSheet.RowCollection, null);
                    SetHeaderFooter(macroSheetWrapper, macroSheet.HeaderFooter);
                    wrapperCollection.MacroSheetCollection = AddToList(wrapperCollection.MacroSheetCollection, SetSheet(macroSheetWrapper, summary));
                }
                else if (document.WorkSheetCollection != null && document.WorkSheetCollection.ContainsKey(summary.FileName))
                {
                    CWorkSheet workSheet = (CWorkSheet)document.WorkSheetCollection[summary.FileName];
                    CWorkSheetWrapper workSheetWrapper = new CWorkSheetWrapper();
                    workSheetWrapper.WorkSheet = workSheet;
                    if (workSheet.RowCollection == null)
                    {
                        workSheet.RowCollection = new ArrayList();
                    }
                    workSheetWrapper.CellShapeCollection = GetCellCollection(workSheet.RowCollection, workSheet);
                    foreach (CSheetHlink hlink in workSheet.SheetHlinkCollection ?? new ArrayList())
                    {
                        if (hlink.CellSpan != null && hlink.CellSpan.Contains(FactoryConst.HLINK_SPAN_DIVIDER) && GetHlink(hlink) != null)
                        {
                            workSheetWrapper.SheetHlink = AddToList(workSheetWrapper.SheetHlink, GetHlink(hlink));
                        }
                    }
                    SetHeaderFooter(workSheetWrapper, workSheet.HeaderFooter);
                    wrapperCollection.WorkSheetCollection = AddToList(wrapperCollection.WorkSheetCollection, SetSheet(workSheetWrapper, summary));
                }
            }
            return wrapperCollection;
        }

        public void VisitConnectionShape(CConnectionShape connectionShape, AResourceWrapper parentWrapper)
        {
            CConnectionShapeWrapper connectionShapeWrapper = new CConnectionShapeWrapper();
            connectionShapeWrapper.ConnectionShape = connectionShape;
            connectionShapeWrapper.AltText = GetContent(connectionShape.AltText == null ? null : connectionShape.AltText.Content);
            AddShape(parentWrapper, connectionShapeWrapper);
        }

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
            ArrayList cellCollection = null;
            if (rowCollection == null || documentCollection.ShareString == null || documentCollection.ShareString.StringobjectCollection == null)
            {
                return null;
            }
            ArrayList strings = documentCollection.ShareString.StringobjectCollection;
            CComments comments = GetComments(sheet);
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
                    CSharedStringobject stringObject = (CSharedStringobject)strings[Convert.ToInt32(cell.StringId)];
                    cellWrapper.CellContent = GetParagraph(stringObject.ContentStreamCollection);
                    foreach (CSheetHlink hlink in (sheet == null ? null : sheet.SheetHlinkCollection) ?? new ArrayList())
                    {
                        cellWrapper.SheetHlink = hlink.CellSpan == cell.CellId ? GetHlink(hlink) : cellWrapper.SheetHlink;
                    }
                    cellWrapper.CommentWrapper = GetComment(comments, cell.CellId);
                    cellCollection = AddToList(cellCollection, cellWrapper);
                }
            }
            foreach (CCommentCollection comment in (comments == null ? null : comments.CommentCollection) ?? new ArrayList())
            {
                if (!cellIds.Contains(comment.CellId))
                {
                    CCellWrapper cellWrapper = new CCellWrapper();
                    cellWrapper.IsEmpty = true;
                    cellWrapper.LocationId = comment.CellId;
                    cellWrapper.CommentWrapper = GetComment(comments, comment.CellId);
                    cellCollection = AddToList(cellCollection, cellWrapper);
                }
            }
            return cellCollection;
        }

        /// <summary>
        /// The comments part that the worksheet's relations name, or null.
        /// </summary>
        private CComments GetComments(CWorkSheet sheet)
        {
            if (sheet == null || sheet.RelationsTable == null || documentCollection.Comment == null)
            {
                return null;
            }
            foreach (CRelation relation in sheet.RelationsTable.Values)
            {
                if (relation.Type == FactoryConst.COMMENTS_TYPE && relation.Target != null)
                {
                    return documentCollection.Comment[relation.Target.Substring(relation.Target.LastIndexOf('/') + 1)] as CComments;
                }
            }
            return null;
        }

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
            hlinkWrapper.Target = FactoryConst.INTERNAL_TYPE.Equals(hlink.Type) ? null : GetContent(hlink.Target);
            hlinkWrapper.ScreenTip = GetContent(hlink.ScreenTip);
            return hlinkWrapper.Target == null && hlinkWrapper.ScreenTip == null ? null : hlinkWrapper;
        }

        /// <summary>
        /// The sheet's headers and footers in the order of their keys (FactoryConst ORDER_*), each
        /// with its sections' runs.
        /// </summary>
        private static void SetHeaderFooter(CWorkSheetWrapper sheetWrapper, Hashtable headerFooterTable)
        {
            if (headerFooterTable == null)
            {
                return;
            }
            ArrayList keys = new ArrayList(headerFooterTable.Keys);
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
                    summaryWrapper.ContentStreamCollection = GetParagraph(summary.ContentStreamCollection).Run;
                    headerFooterWrapper.HFSummaryCollection.Add(summaryWrapper);
                }
                if (headerFooter.Type.EndsWith(FactoryConst.HEADER_TYPE))
                {
                    sheetWrapper.HeaderCollection = AddToList(sheetWrapper.HeaderCollection, headerFooterWrapper);
                }
                else
                {
                    sheetWrapper.FooterCollection = AddToList(sheetWrapper.FooterCollection, headerFooterWrapper);
                }
            }
        }

        /// <summary>
        /// The runs of a stream as one paragraph: the formatting of a run, then its text, with
        /// each line break as its own "\r\n" content, or its field (CInsert) as an inset.
        /// </summary>
        private static CParaWrapper GetParagraph(CContainerStream stream)
        {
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
                if ((charRun.CharProperty.CharFormatting != null || isFormatted) && (charRun.CharProperty.CharFormatting != lastFormatting || !isFormatted))
                {
                    lastFormatting = charRun.CharProperty.CharFormatting;
                    // An unformatted run after a formatted one gets an empty formatting, which ends the
                    // other's; runs that share a formatting object share one formatting wrapper.
                    paraWrapper.Run.Add(GetCharProperty(charRun.CharProperty.CharFormatting));
                    isFormatted = true;
                }
                if (charRun is CInsert)
                {
                    CInsetPropertyWrapper insetWrapper = new CInsetPropertyWrapper();
                    insetWrapper.Content = charRun.CharProperty.Content;
                    paraWrapper.Run.Add(insetWrapper);
                    continue;
                }
                string[] lines = (charRun.CharProperty.Content ?? "").Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                    {
                        paraWrapper.Run.Add(GetContent("\r\n"));
                    }
                    if (lines[i].Length > 0)
                    {
                        paraWrapper.Run.Add(GetContent(lines[i]));
                    }
                }
            }
            return paraWrapper;
        }

        private static CCharPropertyWrapper GetCharProperty(CCharFormatting charFormatting)
        {
            CCharPropertyWrapper charPropertyWrapper = new CCharPropertyWrapper();
            if (charFormatting == null)
            {
                return charPropertyWrapper;
            }
            CCellStyleFormattingWrapper cellStyle = charPropertyWrapper.CellStyle;
            cellStyle.FontName = charFormatting.FontName;
            double fontSize;
            if (double.TryParse(charFormatting.FontSize, NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize))
            {
                cellStyle.FontSize = fontSize;
            }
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

        private static CContentWrapper GetContent(string content)
        {
            if (content == null)
            {
                return null;
            }
            CContentWrapper contentWrapper = new CContentWrapper();
            contentWrapper.Content = content;
            return contentWrapper;
        }

        private static void AddShape(AResourceWrapper parentWrapper, AResourceWrapper shapeWrapper)
        {
            CMacroSheetWrapper macroSheetWrapper = parentWrapper as CMacroSheetWrapper;
            if (macroSheetWrapper != null)
            {
                macroSheetWrapper.ShapeCollection = AddToList(macroSheetWrapper.ShapeCollection, shapeWrapper);
            }
            else if (parentWrapper is CWorkSheetWrapper)
            {
                ((CWorkSheetWrapper)parentWrapper).CellShapeCollection = AddToList(((CWorkSheetWrapper)parentWrapper).CellShapeCollection, shapeWrapper);
            }
        }

        private static ArrayList AddToList(ArrayList list, object item)
        {
            if (list == null)
            {
                list = new ArrayList();
            }
            list.Add(item);
            return list;
        }
    }
}
