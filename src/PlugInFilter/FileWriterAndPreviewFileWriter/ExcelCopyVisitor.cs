using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Office12.Excel.Common;
using Office12.Excel.Factory;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.DataContainer.Logical.Sheet;
using Office12.Excel.DataContainer.Logical.FormattingWrapper;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.DataContainer.Logical.ComponentsWrapper;
using Office12.Excel.DataContainer.Phyical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.DataContainer.Phyical.Formatting;
using Office12.Excel.DataContainer.Phyical.ContentStream;
using System.Text.RegularExpressions;
using System.Xml.XPath;
namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    /// <summary>
    /// Fields set by one visit are read by later ones, such as the current sheet's relations,
    /// drawing and comments part, so the Visit methods rely on the order in which
    /// VisitWrapperCollection walks the trees; SheetType and SheetNameForPreview are filled as a
    /// side effect of that walk.
    /// </summary>
    public class ExcelCopyVisitor : IDualVisitor
    {
        #region Data Members

        /// <summary>
        /// Sheet summaries keyed by the sheet's file name; each sheet visit writes the translated
        /// name into its entry, and while this is null the sheet visits return before renaming or
        /// visiting any content.
        /// </summary>
        Hashtable sheetSummaryCollection = null;
        /// <summary>
        /// Shared strings as read from the document, indexed by a cell's numeric StringId; only
        /// read, to carry hidden cells' original text into the rebuilt list.
        /// </summary>
        ArrayList shareStringCollection = null;
        /// <summary>
        /// Shared-string list rebuilt during the run: every translated cell and every kept hidden
        /// cell appends one entry and takes its index as the new StringId, so after three appends
        /// the next cell gets StringId "3". It replaces the original list at the end.
        /// </summary>
        ArrayList updatedshareStringCollection = null;
        /// <summary>
        /// Comments parts keyed by file name, which is the last path segment of a sheet's comments
        /// relation target.
        /// </summary>
        Hashtable commentCollection = null;
        /// <summary>
        /// Comments part of the sheet being visited, or null; enumerateComment swaps rebuilt
        /// comments into its list in place.
        /// </summary>
        CComments worksheetComments = null;
        /// <summary>
        /// Theme colors; a color's position in this list is what resolveThemeColor turns into a
        /// theme reference, and getThemeColorKey searches it by RGB value.
        /// </summary>
        ArrayList themeColorCollection = null;
        /// <summary>
        /// Settings from the source wrapper, read for hidden-content handling and for the policy on
        /// text over Excel's limits.
        /// </summary>
        SettingWrapper settingWrapper = null;
        /// <summary>
        /// File name of the comments part found for the current sheet, used as the key when that
        /// sheet's comments are stored back.
        /// </summary>
        string m_target = null;
        /// <summary>
        /// Drawing parts keyed by file name; drawingTarget selects the one in use.
        /// </summary>
        Hashtable drawing = null;
        /// <summary>
        /// Chart parts keyed by file name, reached through the chart relation of the sheet's
        /// drawing.
        /// </summary>
        Hashtable chartObjectCollection = null;
        /// <summary>
        /// OLE objects keyed by their Id; VisitOLEObject writes the updated object back under an
        /// existing key.
        /// </summary>
        Hashtable oleObjectCollection = null;
        /// <summary>
        /// File name of the drawing whose relations receive new shape hyperlinks; set from each
        /// sheet's drawing relation, switched to a chart's user-shapes drawing inside VisitChart
        /// and set back afterwards.
        /// </summary>
        string drawingTarget = null;
        /// <summary>
        /// Reference objects of the current sheet; only tested for null, to decide whether the
        /// sheet's OLE summaries are visited.
        /// </summary>
        Hashtable refObjectCollection = null;
        /// <summary>
        /// Relations of the sheet being visited; getMaxRid reads it for the next free id and cell
        /// hyperlinks add their relations to it.
        /// </summary>
        Hashtable m_relationTable = null;
        /// <summary>
        /// Relations of the current drawing; getHLink takes the next free id from it and adds each
        /// shape hyperlink relation there.
        /// </summary>
        Hashtable relationTable_Drawing = null;
        /// <summary>
        /// Diagram data parts keyed by file name; VisitSmartArt stores the translated smart-art
        /// text in the matching entry.
        /// </summary>
        Hashtable diagramDataCollection = null;
        /// <summary>
        /// Physical worksheet of the current sheet visit; VisitCell searches its hyperlinks for the
        /// one whose CellSpan matches the translated link.
        /// </summary>
        CWorkSheet m_workSheet = null;
        /// <summary>
        /// Workbook default character formatting; used when building cell, comment and header text,
        /// and in shape text a run value equal to it is dropped so the default applies.
        /// </summary>
        CCharPropertyWrapper defaultCharProp = null;
        /// <summary>
        /// Defined names, each a CDefinedName whose Content is rewritten as soon as a sheet visit
        /// finds the sheet renamed.
        /// </summary>
        ArrayList workBookDefTable = null;
        /// <summary>
        /// Scratch values for the size conversions in copyCharFormatingFromLogicalToPhy and
        /// copyParaFormatingFromLogicalToPhy; every use overwrites them, so they carry nothing from
        /// one call to the next.
        /// </summary>
        double endParaSize = 0.0, finalSize = 0.0, size = 0.0, actualSize = 0.0;
        /// <summary>
        /// Translated name of the sheet marked for preview; when several are marked, the last one
        /// in walk order wins.
        /// </summary>
        string m_SheetNameForPreview = null;
        /// <summary>
        /// Kind of the previewed sheet, "worksheet", "chartsheet" or "macrosheet"; stays null when
        /// no sheet is marked.
        /// </summary>
        string sheetType = null;
        /// <summary>
        /// Assigned from the same SettingWrapperObj property as settingWrapper, but at the very
        /// start of VisitWrapperCollection; DeriveFontName reads its font-mapping rules.
        /// </summary>
        SettingWrapper mSettingWrapper = null;
        CStyle style = null;
        /// <summary>
        /// Chart title default: a wrapper built from defaultCharProp, set to size 18 and bold, and
        /// flagged as chart label formatting.
        /// </summary>
        CCharPropertyWrapper defaultChartTitleCharProp = null;
        /// <summary>
        /// Chart axis default: built the same way but with size 10, used for the X, Y and Z axis
        /// labels.
        /// </summary>
        CCharPropertyWrapper defaultChartAxisCharProp = null;
        /// <summary>
        /// Hyperlinks that point into a sheet, each list stored under that sheet's name in
        /// XML-entity form and rewritten after all sheets are visited; seeded from the document and
        /// extended by IsThisOLEHyperLinkHasSheetReferences.
        /// </summary>
        Hashtable destSheetCollection = null;
        /// <summary>
        /// References that name a sheet, listed under that sheet's name in XML-entity form;
        /// UpdateSheetNameInSheetNameReferenceList rewrites them.
        /// </summary>
        Hashtable sheetNameReferencesList = null;
        /// <summary>
        /// Source sheet name mapped to its translated name; it starts with every name mapped to
        /// itself, so sheets that were never renamed compare equal in UpdateNewSheetName.
        /// </summary>
        Hashtable sheetNameList = null;


        #endregion

        #region Methods

        /// <summary>
        /// Set during enumerateCollection when a target sheet wrapper is marked for preview.
        /// </summary>
        public string SheetType
        {
            get { return sheetType; }
            set { sheetType = value; }
        }
        /// <summary>
        /// Translated name of the previewed sheet as the target wrapper holds it, after any
        /// shortening in the sheet visit.
        /// </summary>
        public string SheetNameForPreview
        {
            get { return m_SheetNameForPreview; }
            set { m_SheetNameForPreview = value; }
        }
        # region Collection related methods

        /// <summary>
        /// Caches the document's parts into fields, each only when that part exists, so a field set
        /// by an earlier run on the same instance stays when the part is missing. A new empty
        /// shared-string list is always started, and the settings and default formatting are taken
        /// as they are, even when null.
        /// </summary>
        private void collectAllDocCollection(CDocumentCollectionWrapper srcCollectionWrapper)
        {
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.WorkBook.SheetSummaryCollection != null)
            {
                sheetSummaryCollection = srcCollectionWrapper.DocumentCollection.WorkBook.SheetSummaryCollection;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.ShareString != null && srcCollectionWrapper.DocumentCollection.ShareString.StringobjectCollection != null)
            {
                shareStringCollection = srcCollectionWrapper.DocumentCollection.ShareString.StringobjectCollection;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.Comment != null)
            {
                commentCollection = srcCollectionWrapper.DocumentCollection.Comment;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.Theme != null && srcCollectionWrapper.DocumentCollection.Theme.ThemesCollection != null && srcCollectionWrapper.DocumentCollection.Theme.ThemesCollection.ColorCollection != null)
            {
                themeColorCollection = srcCollectionWrapper.DocumentCollection.Theme.ThemesCollection.ColorCollection;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.Drawing != null)
            {
                drawing = srcCollectionWrapper.DocumentCollection.Drawing;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.DiagramDataCollection != null)
            {
                diagramDataCollection = srcCollectionWrapper.DocumentCollection.DiagramDataCollection;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.OLEobject != null)
            {
                oleObjectCollection = srcCollectionWrapper.DocumentCollection.OLEobject;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.WorkBook != null && srcCollectionWrapper.DocumentCollection.WorkBook.SheetName != null)
            {
                workBookDefTable = srcCollectionWrapper.DocumentCollection.WorkBook.SheetName;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.ChartObjectCollection != null)
            {
                chartObjectCollection = srcCollectionWrapper.DocumentCollection.ChartObjectCollection;
            }
            updatedshareStringCollection = new ArrayList();
            settingWrapper = srcCollectionWrapper.SettingWrapperObj;
            defaultCharProp = srcCollectionWrapper.DefaultCharProp;
        }
        #endregion
        /// <summary>
        /// Writes the cached parts back into the document after all visits. Each is written only
        /// when it was found at the start; for shared strings, the presence of the original list
        /// decides, but the rebuilt list is what gets written.
        /// </summary>
        private void reAssignAllCollToDocColl(CDocumentCollectionWrapper srcCollectionWrapper)
        {
            if (sheetSummaryCollection != null)
            {
                srcCollectionWrapper.DocumentCollection.WorkBook.SheetSummaryCollection = sheetSummaryCollection;
            }
            if (shareStringCollection != null)
            {
                // The rebuilt list replaces the original outright, so a string that no translated
                // cell and no hidden cell re-added is dropped, while every rewritten StringId
                // already points into the new list.
                srcCollectionWrapper.DocumentCollection.ShareString.StringobjectCollection = updatedshareStringCollection;
            }
            if (commentCollection != null)
            {
                srcCollectionWrapper.DocumentCollection.Comment = commentCollection;
            }
            if (drawing != null)
            {
                srcCollectionWrapper.DocumentCollection.Drawing = drawing;
            }
            if (diagramDataCollection != null)
            {
                srcCollectionWrapper.DocumentCollection.DiagramDataCollection = diagramDataCollection;
            }
            if (oleObjectCollection != null)
            {
                srcCollectionWrapper.DocumentCollection.OLEobject = oleObjectCollection;
            }
            if (chartObjectCollection != null)
            {
                srcCollectionWrapper.DocumentCollection.ChartObjectCollection = chartObjectCollection;
            }
            if (srcCollectionWrapper.DocumentCollection != null && srcCollectionWrapper.DocumentCollection.TableCollection != null)
            {
                ReassignTableColumnCollectionKeyToId(srcCollectionWrapper.DocumentCollection);
            }

        }

        /// <summary>
        /// Re-keys the column table of every table by column Id; an empty table collection returns
        /// at once, and tables without columns are left as they are.
        /// </summary>
        private void ReassignTableColumnCollectionKeyToId(CDocumentCollection cDocumentCollection)
        {
            if (cDocumentCollection.TableCollection.Count == 0)
            {
                return;
            }
            foreach (CTable cTable in cDocumentCollection.TableCollection.Values)
            {
                if (cTable.TableColumns != null && cTable.TableColumns.Count != 0)
                {
                    cTable.TableColumns = ReassignTableColumnCollectionKeyToId(cTable.TableColumns);
                }
            }
        }

        /// <summary>
        /// Builds a new table holding the same columns under their Id. Entries that are not
        /// CTableColumn or have an empty Id are left out, and two columns with the same Id make
        /// Hashtable.Add throw ArgumentException.
        /// </summary>
        private Hashtable ReassignTableColumnCollectionKeyToId(Hashtable tableColumns)
        {
            Hashtable newCollection = new Hashtable();
            IDictionaryEnumerator enumerator = tableColumns.GetEnumerator();
            while (enumerator.MoveNext())
            {
                CTableColumn column = enumerator.Value as CTableColumn;
                if (column != null && !string.IsNullOrEmpty(column.Id))
                {
                    newCollection.Add(column.Id, column);
                }
            }
            return newCollection;
        }

        # region Visitor functions

        /// <summary>
        /// Walks two lists in step and hands each source/target pair to the source's Accept. The
        /// lists must have the same count and each pair the same runtime type, or the mismatch
        /// exception is thrown; a type clash found after earlier pairs were processed leaves those
        /// earlier changes in place.
        /// </summary>
        private void enumerateCollection(ArrayList srcCollection, ArrayList tgtCollection)
        {
            if (srcCollection.Count == tgtCollection.Count)
            {
                IEnumerator srcenum = srcCollection.GetEnumerator();
                IEnumerator tgtenum = tgtCollection.GetEnumerator();

                while (srcenum.MoveNext())
                {
                    if (tgtenum.MoveNext())
                    {

                        AResourceWrapper srcWrapObj = (AResourceWrapper)srcenum.Current;
                        AResourceWrapper tgtWrapObj = (AResourceWrapper)tgtenum.Current;

                        // Exact runtime types are compared, so a subclass paired with its base
                        // type also counts as a mismatch.
                        if (!srcWrapObj.GetType().Equals(tgtWrapObj.GetType()))
                        {
                            throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
                        }

                        // The call is made on the source object, so the visit methods receive the
                        // source first and the translated target second. It comes first, so a
                        // previewed sheet's name is the one the visit checked and cut.
                        srcWrapObj.Accept(this, tgtWrapObj);

                        // Only the three sheet wrapper kinds carry a preview flag that is
                        // recorded; the test compares simple type names.
                        if (tgtWrapObj.GetType().Name.Equals("CWorkSheetWrapper") || tgtWrapObj.GetType().Name.Equals("CChartSheetWrapper") || tgtWrapObj.GetType().Name.Equals("CMacroSheetWrapper"))
                        {

                            // When more than one sheet is marked, each overwrites the name and
                            // type, so the last one in walk order is reported.
                            if (tgtWrapObj.IsForPreview)
                            {
                                srcWrapObj.IsForPreview = tgtWrapObj.IsForPreview;
                                m_SheetNameForPreview = ((ASheet)tgtWrapObj).SheetName;
                                if (tgtWrapObj.GetType().Name.Equals("CWorkSheetWrapper"))
                                {
                                    sheetType = "worksheet";
                                }
                                else if (tgtWrapObj.GetType().Name.Equals("CChartSheetWrapper"))
                                {
                                    sheetType = "chartsheet";
                                }
                                else
                                {
                                    sheetType = "macrosheet";
                                }
                            }
                        }

                    }
                    else
                    {
                        return;
                    }
                }
            }
            else
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }

        }

        /// <summary>
        /// Copies translated hyperlink targets and screen tips onto the sheet's physical
        /// hyperlinks. Each source/target pair is applied to every physical hyperlink with the same
        /// CellSpan, which gets a fresh relation id, and non-internal links also get a new relation
        /// in m_relationTable. Null lists on either side skip everything; different counts throw.
        /// </summary>
        private void enumerateBlockHlinkCollection(ArrayList srcBlockHlink, ArrayList tgtBlockHlink, ArrayList workSheetHlinkColl)
        {
            string m_RId = null;
            if (srcBlockHlink != null && tgtBlockHlink != null)
            {
                if (srcBlockHlink.Count == tgtBlockHlink.Count)
                {
                    IEnumerator srcenum = srcBlockHlink.GetEnumerator();
                    IEnumerator tgtenum = tgtBlockHlink.GetEnumerator();
                    while (srcenum.MoveNext())
                    {
                        if (tgtenum.MoveNext())
                        {

                            AResourceWrapper srcHlinkWrapper = (AResourceWrapper)srcenum.Current;
                            AResourceWrapper tgtHlinkWrapper = (AResourceWrapper)tgtenum.Current;
                            if (!srcHlinkWrapper.GetType().Equals(tgtHlinkWrapper.GetType()))
                            {
                                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
                            }

                            // A CellSpan shared by several physical links updates each of them,
                            // each with its own new id.
                            foreach (CSheetHlink shlink in workSheetHlinkColl)
                            {
                                if (shlink.CellSpan == ((CHlinkPropertyWrapper)srcHlinkWrapper).CellSpan)
                                {
                                    if (m_relationTable != null)
                                    {
                                        // Called afresh for every match, so after each Add the
                                        // next match gets the following number: with rId1 and rId2
                                        // present, the first match gets rId3 and the second rId4.
                                        m_RId = getMaxRid(m_relationTable);
                                    }
                                    if (m_RId != null)
                                    {
                                        shlink.RId = m_RId;
                                    }

                                    if (((CHlinkPropertyWrapper)tgtHlinkWrapper).Target != null)
                                    {
                                        string target = ((CHlinkPropertyWrapper)tgtHlinkWrapper).Target.Content;



                                        // Every whitespace character becomes %20, one for one: "my
                                        // report.xlsx" becomes "my%20report.xlsx", and two spaces
                                        // give %20%20.
                                        Regex reg = new Regex(@"\s");
                                        target = reg.Replace(target, "%20");

                                        shlink.Target = target;

                                    }


                                    if (((CHlinkPropertyWrapper)tgtHlinkWrapper).ScreenTip != null)
                                    {
                                        shlink.ScreenTip = ((CHlinkPropertyWrapper)tgtHlinkWrapper).ScreenTip.Content;
                                    }



                                    // Internal links point inside the workbook and get no
                                    // relation; every other type gets a hyperlink relation keyed
                                    // by the new id.
                                    if (!shlink.Type.Equals("Internal"))
                                    {
                                        m_relationTable.Add(m_RId, new CRelation(shlink.RId, @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", shlink.Target, shlink.Type));
                                    }
                                }
                            }

                        }
                        else
                        {
                            return;
                        }


                    }
                }
                else
                {
                    throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
                }
            }


        }
        /// <summary>
        /// Visits shapes pairwise. Both lists null passes and does nothing; exactly one null throws
        /// the mismatch exception, as do different counts inside enumerateCollection.
        /// </summary>
        private void enumerateShapeCollection(ArrayList srcShapeCollection, ArrayList tgtShapeCollection)
        {
            if (srcShapeCollection == null && tgtShapeCollection != null)
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (tgtShapeCollection == null && srcShapeCollection != null)
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (srcShapeCollection != null)
            {
                enumerateCollection(srcShapeCollection, tgtShapeCollection);
            }
        }



        /// <summary>
        /// For hidden cells, or any cell in a hidden row, puts the original shared string back: it
        /// is appended to the rebuilt list and the cell's StringId is pointed at the new entry.
        /// </summary>
        private void enumerateHiddenRowCollection(ArrayList rowCollection)
        {

            foreach (CRow row in rowCollection)
            {
                if (row.CellCollection != null)
                {
                    foreach (CCell cell in row.CellCollection)
                    {
                        // A hidden row makes all of its cells count as hidden, whatever each
                        // cell's own flag says.
                        if (cell.IsHidden || row.IsHidden)
                        {
                            // The cell's current StringId is read as an index into the original
                            // list. Example: a cell with StringId "7" while the rebuilt list holds
                            // 20 entries gets string 7 appended and StringId "20".
                            CSharedStringobject str = (CSharedStringobject)shareStringCollection[Convert.ToInt32(cell.StringId)];
                            updatedshareStringCollection.Add(str);
                            cell.StringId = Convert.ToString(updatedshareStringCollection.Count - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after all sheets, only under the Default or Off hidden-content settings: every cell
        /// of each hidden macro sheet or worksheet gets its original string re-appended. A key
        /// found among the macro sheets is not looked up again among worksheets.
        /// </summary>
        private void UpdateHiddentSheetsCollection(CDocumentCollection phyDocumentCollection)
        {
            if (sheetSummaryCollection == null)
            {
                return;
            }
            IDictionaryEnumerator sheetSummaryEnum = sheetSummaryCollection.GetEnumerator();
            while (sheetSummaryEnum.MoveNext())
            {
                CWorkSheetSummary workSheetSummary = (CWorkSheetSummary)sheetSummaryEnum.Value;
                if (workSheetSummary.IsHidden)
                {

                    // The summary table's keys are also the keys of the macro sheet and worksheet
                    // tables, so one key finds the sheet in either.
                    if (phyDocumentCollection.MacroSheetCollection != null && phyDocumentCollection.MacroSheetCollection.ContainsKey(sheetSummaryEnum.Key))
                    {
                        CMacroSheet macroSheet = (CMacroSheet)phyDocumentCollection.MacroSheetCollection[sheetSummaryEnum.Key];
                        enumerateHiddenSheetRowCollection(macroSheet.RowCollection);
                    }
                    else if (phyDocumentCollection.WorkSheetCollection != null && phyDocumentCollection.WorkSheetCollection.ContainsKey(sheetSummaryEnum.Key))
                    {
                        CWorkSheet workSheet = (CWorkSheet)phyDocumentCollection.WorkSheetCollection[sheetSummaryEnum.Key];
                        enumerateHiddenSheetRowCollection(workSheet.RowCollection);
                    }
                }
            }
        }

        /// <summary>
        /// Same re-append as enumerateHiddenRowCollection, but for every cell with no hidden test;
        /// a null or empty row list does nothing.
        /// </summary>
        private void enumerateHiddenSheetRowCollection(ArrayList rowCollection)
        {
            if (rowCollection == null || rowCollection.Count == 0)
            {
                return;
            }
            foreach (CRow row in rowCollection)
            {
                if (row.CellCollection != null)
                {
                    foreach (CCell cell in row.CellCollection)
                    {
                        CSharedStringobject str = (CSharedStringobject)shareStringCollection[Convert.ToInt32(cell.StringId)];
                        updatedshareStringCollection.Add(str);
                        cell.StringId = Convert.ToString(updatedshareStringCollection.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Same null and count rules as enumerateShapeCollection, applied to a macro sheet's cells.
        /// </summary>
        private void enumerateCellCollection(ArrayList srcCellCollection, ArrayList tgtCellCollection)
        {
            if (srcCellCollection == null && tgtCellCollection != null)
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (tgtCellCollection == null && srcCellCollection != null)
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (srcCellCollection != null)
            {
                enumerateCollection(srcCellCollection, tgtCellCollection);
            }
        }

        /// <summary>
        /// Same rules for header or footer lists; a sheet with the list missing on both sides
        /// passes.
        /// </summary>
        private void enumerateHeaderFooterCollection(ArrayList srcHeaderFooterCollection, ArrayList tgtHeaderFooterCollection)
        {
            if (srcHeaderFooterCollection == null && tgtHeaderFooterCollection != null)
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (tgtHeaderFooterCollection == null && srcHeaderFooterCollection != null)
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (srcHeaderFooterCollection != null)
            {
                enumerateCollection(srcHeaderFooterCollection, tgtHeaderFooterCollection);
            }
        }

        /// <summary>
        /// Rebuilds a cell's comment from the translated text and swaps it into the current
        /// comments part at the position of the old entry with the same cell id. When no entry has
        /// that id, or no comments part was found for the sheet, the rebuilt comment is discarded.
        /// </summary>
        private void enumerateComment(CCommentWrapper commentWrap, string locationId)
        {
            CParaWrapper tgt_ParaWrapper = (CParaWrapper)(commentWrap.ContentStreamCollection);
            CCommentCollection newComment = new CCommentCollection();
            newComment.CellId = locationId;
            newComment.Author = commentWrap.Author;
            CContainerStream stream = new CContainerStream();
            if (stream.CharRuns == null)
            {
                stream.CharRuns = new ArrayList();
            }
            // Comment text is built like cell text: cell-style formatting against the workbook
            // default, with the soft-return result ignored.
            BuildContent(stream.CharRuns, tgt_ParaWrapper.Run, false, defaultCharProp);
            newComment.ContentStream = stream;
            if (worksheetComments != null && worksheetComments.CommentCollection != null)
            {
                ArrayList list = worksheetComments.CommentCollection;

                int index = -1;
                // Only the first entry for the cell is replaced; RemoveAt followed by Insert at
                // the same index keeps the list's order.
                for (int i = 0; i <= list.Count - 1; i++)
                {
                    if (((CCommentCollection)list[i]).CellId.Equals(locationId))
                    {
                        index = i;
                        break;
                    }
                }

                if (index >= 0)
                {
                    list.RemoveAt(index);
                    list.Insert(index, newComment);
                }

                worksheetComments.CommentCollection = list;
            }
        }
        /// <summary>
        /// Finds the sheet's comments part by walking its relations until the comments relation,
        /// whose target's file name keys commentCollection. Both fields are reset first so nothing
        /// from the previous sheet carries over.
        /// </summary>
        void getWorksheetComments(CWorkSheet workSheet)
        {
            m_target = null;
            worksheetComments = null;

            if (workSheet.RelationsTable != null)
            {
                foreach (CRelation value in workSheet.RelationsTable.Values)
                {
                    m_target = value.Target;

                    //get the file name from the path
                    if (m_target.Contains(@"/"))
                    {
                        m_target = m_target.Substring(m_target.LastIndexOf("/") + 1);
                    }

                    // The relationship type URI is compared exactly, including case.
                    if (value.Type.Equals(@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments"))
                    {
                        worksheetComments = (CComments)commentCollection[m_target];
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the next free relation id: the largest number after "rId" among the table's ids,
        /// plus one. For rId1, rId7 and rId3 it returns "rId8"; ids compare as numbers, so rId10
        /// beats rId9. Nothing is added to the table, so two calls without an Add in between return
        /// the same id.
        /// </summary>
        private static string getMaxRid(Hashtable relationTable)
        {
            IDictionaryEnumerator relationTableEnum = relationTable.GetEnumerator();
            int iCount = 0;
            string maxRid = null;
            while (relationTableEnum.MoveNext())
            {
                if (iCount == 0)
                {
                    maxRid = ((CRelation)relationTable[relationTableEnum.Key]).Id;
                }
                else
                {
                    // Splitting on "rId" leaves the number as the second piece; the "<=" means a
                    // tie just re-picks an equal id.
                    if (Convert.ToInt32(maxRid.Split(new String[] { "rId" }, StringSplitOptions.None)[1]) <= Convert.ToInt32(((CRelation)relationTable[relationTableEnum.Key]).Id.Split(new String[] { "rId" }, StringSplitOptions.None)[1]))
                    {
                        maxRid = ((CRelation)relationTable[relationTableEnum.Key]).Id;
                    }
                }
                iCount++;
            }
            return "rId" + (Convert.ToInt32(maxRid.Split(new string[] { "rId" }, StringSplitOptions.None)[1]) + 1);
        }
        /// <summary>
        /// For every run that carries a tint, replaces its font color with the theme reference from
        /// resolveThemeColor, which is null when nothing matches.
        /// </summary>
        private void CheckFontTintColor(ArrayList runList)
        {
            foreach (ACharRun charRun in runList)
            {
                if (charRun != null && charRun.CharProperty != null && charRun.CharProperty.CharFormatting != null && charRun.CharProperty.CharFormatting.FontTintColor != null)
                { 
                    charRun.CharProperty.CharFormatting.FontColor = resolveThemeColor(charRun.CharProperty.CharFormatting.FontColor);
                }
            }
        }
        /// <summary>
        /// Folds the formats queued since the last text into one. The newest format is the base and
        /// is changed in place; each older one only fills fields still null, so per field the
        /// latest setting wins. Example: [A bold on, size 11] then [B italic on] gives B with
        /// italic on, bold on and size 11.
        /// </summary>
        private CCharFormatting MergeCF(ArrayList tempCFList)
        {
            CCharFormatting mergedCF = null;
            for (int i = tempCFList.Count - 1; i >= 0; i--)
            {
                if (mergedCF == null)
                {
                    // No copy is made: the object returned is the last list entry itself.
                    mergedCF = (CCharFormatting)tempCFList[i];
                }
                else
                {
                    CCharFormatting earlierCF = (CCharFormatting)tempCFList[i];
                    if (mergedCF.FontName == null && earlierCF.FontName != null)
                    {
                        // A font name borrowed from an older format goes through font mapping
                        // again.
                        mergedCF.FontName = DeriveFontName(earlierCF.FontName);
                    }
                    if (mergedCF.FontSize == null && earlierCF.FontSize != null)
                    {
                        mergedCF.FontSize = earlierCF.FontSize;
                    }
                    if (mergedCF.FontColor == null && earlierCF.FontColor != null)
                    {
                        mergedCF.FontColor = earlierCF.FontColor;
                    }
                    if (mergedCF.FontTintColor == null && earlierCF.FontTintColor != null)
                    {
                        mergedCF.FontTintColor = earlierCF.FontTintColor;
                    }
                    if (mergedCF.IsBold == null && earlierCF.IsBold != null)
                    {
                        mergedCF.IsBold = earlierCF.IsBold;
                    }
                    if (mergedCF.IsItalic == null && earlierCF.IsItalic != null)
                    {
                        mergedCF.IsItalic = earlierCF.IsItalic;
                    }
                    if (mergedCF.UnderLine == null && earlierCF.UnderLine != null)
                    {
                        mergedCF.UnderLine = earlierCF.UnderLine;
                    }
                    if (mergedCF.Strike == null && earlierCF.Strike != null)
                    {
                        mergedCF.Strike = earlierCF.Strike;
                    }
                    if (mergedCF.BaseLine == null && earlierCF.BaseLine != null)
                    {
                        mergedCF.BaseLine = earlierCF.BaseLine;
                    }
                    if (mergedCF.CharSet == null && earlierCF.CharSet != null)
                    {
                        mergedCF.CharSet = earlierCF.CharSet;
                    }
                    if (mergedCF.FontFamily == null && earlierCF.FontFamily != null)
                    {
                        mergedCF.FontFamily = earlierCF.FontFamily;
                    }
                }
            }

            // An "off" flag is cleared to null so the written run carries no such attribute. This
            // happens only here; a single queued format bypasses MergeCF and keeps its "off"
            // values.
            if (mergedCF != null)
            {
                if (mergedCF.IsBold != null && mergedCF.IsBold == "off")
                {
                    mergedCF.IsBold = null;
                }
                if (mergedCF.IsItalic != null && mergedCF.IsItalic == "off")
                {
                    mergedCF.IsItalic = null;
                }
                if (mergedCF.UnderLine != null && mergedCF.UnderLine == "off")
                {
                    mergedCF.UnderLine = null;
                }
                if (mergedCF.Strike != null && mergedCF.Strike == "off")
                {
                    mergedCF.Strike = null;
                }
                if (mergedCF.BaseLine != null && mergedCF.BaseLine == "off")
                {
                    mergedCF.BaseLine = null;
                }
            }
            return mergedCF;
        }

        // theme color methods
        private String resolveThemeColor(String fontColor)
        {
            // Maps a font color to a theme reference. An RGB match gives "0" followed by its list
            // index, so index 3 gives "03"; window, windowText and two fixed RGB strings map to
            // fixed references. Every test sits inside the loop, so with no theme colors, or no
            // match, the result is null.
            String themeColorRef = null;
            if (themeColorCollection != null)
            {
                foreach (CColor color in themeColorCollection)
                {
                    if (color.RGBValue == fontColor)
                    {
                        // IndexOf returns the first equal entry; when several colors match, the
                        // last match in the loop sets the result.
                        themeColorRef = "0" + themeColorCollection.IndexOf(color).ToString();
                    }


                    if (fontColor == "window")
                        themeColorRef = "01";

                    if (fontColor == "windowText")
                        themeColorRef = "00";

                    if (fontColor == "1F497D")
                        themeColorRef = "02";

                    if (fontColor == "EEECE1")
                        themeColorRef = "03";
                }
            }
            return themeColorRef;
        }


        /// <summary>
        /// Turns translated runs into physical runs for a cell, comment, header section or one
        /// paragraph. Formatting wrappers are converted and queued; the next text or inset takes
        /// the queue, merged when it holds more than one, and empties it. Formatting after the last
        /// text is dropped. Returns true when some text run is exactly a carriage return and line
        /// feed.
        /// </summary>
        private bool BuildContent(ArrayList srcCharRuns, ArrayList tgtParaRun, bool isShape, CCharPropertyWrapper defCharPropWrap)
        {
            bool isSoftReturn = false;

            ArrayList tempCFList = new ArrayList();
            for (int j = 0; j <= tgtParaRun.Count - 1; j++)
            {
                if (tgtParaRun[j].GetType().Name.Equals("CContentWrapper"))
                {
                    CCharRun charRun = new CCharRun();
                    charRun.CharProperty = new CCharProperty();
                    charRun.CharProperty.Content = ((CContentWrapper)tgtParaRun[j]).Content;

                    // Only a run that is exactly this pair counts; text that merely contains one
                    // does not.
                    if (charRun.CharProperty.Content == "\r\n")
                    {
                        isSoftReturn = true;
                    }

                    if (tempCFList.Count > 0)
                    {
                        if (tempCFList.Count > 1)
                        {
                            charRun.CharProperty.CharFormatting = MergeCF(tempCFList);
                        }
                        else
                        {
                            charRun.CharProperty.CharFormatting = (CCharFormatting)tempCFList[0];
                        }
                        tempCFList.RemoveRange(0, tempCFList.Count);
                    }
                    srcCharRuns.Add(charRun);
                }

                else if (tgtParaRun[j].GetType().Name.Equals("CInsetPropertyWrapper"))
                {
                    CInsert insert = new CInsert();
                    String val = ((CInsetPropertyWrapper)tgtParaRun[j]).Content;
                    // A leading "[" and a trailing "]" are stripped, so "[Page]" becomes "Page";
                    // the closing test uses the first "]", so "[a]b]" loses only its opening
                    // bracket.
                    if (val.IndexOf(@"[") == 0) { val = val.Substring(val.IndexOf(@"[") + 1); }
                    if (val.IndexOf(@"]") == (val.Length - 1)) { val = val.Substring(0, val.IndexOf(@"]")); }

                    insert.CharProperty = new CCharProperty();
                    insert.CharProperty.Content = val;

                    if (tempCFList.Count > 0)
                    {
                        if (tempCFList.Count > 1)
                        {
                            insert.CharProperty.CharFormatting = MergeCF(tempCFList);
                        }
                        else
                        {
                            insert.CharProperty.CharFormatting = (CCharFormatting)tempCFList[0];
                        }
                        tempCFList.RemoveRange(0, tempCFList.Count);
                    }
                    srcCharRuns.Add(insert);
                }

                else if (tgtParaRun[j].GetType().Name.Equals("CParaPropertyWrapper"))
                {
                    // Any paragraph wrapper inside the run list is written as an a:br line break,
                    // whatever its own formatting.
                    CParaFormatting lineBreak = new CParaFormatting("a:br");
                    srcCharRuns.Add(lineBreak);
                }
                else if (tgtParaRun[j].GetType().Name.Equals("CCharPropertyWrapper"))
                {
                    CCharFormatting charFormatting = new CCharFormatting();
                    // isShape picks DrawingML-style values for shape text or spreadsheet values
                    // for cells, comments and headers.
                    copyCharFormatingFromLogicalToPhy(((CCharPropertyWrapper)tgtParaRun[j]).CellStyle, charFormatting, isShape, defCharPropWrap);
                    tempCFList.Add(charFormatting);
                }
            }
            return isSoftReturn;
        }
        /// <summary>
        /// Returns the name of the first theme color whose RGB value equals the given string
        /// exactly, or null when none does or there are no theme colors.
        /// </summary>
        private String getThemeColorKey(string themeColorValue)
        {
            // iterate through the theme color collection to find the key for the 
            // 'themeColorValue' which will be passed as the font color
            string fontColor = null;
            if (themeColorCollection != null)
            {
                foreach (CColor color in themeColorCollection)
                {
                    if (color.RGBValue.Equals(themeColorValue))
                    {
                        fontColor = color.Name;
                        break;
                    }
                }
            }
            return fontColor;
        }

        /// <summary>
        /// Copies the set character attributes from a logical format onto a physical one, in one of
        /// two vocabularies. Unset values, null or zero for most numbers, are skipped, so the
        /// physical object keeps its own. In the shape branch, values equal to the default are
        /// cleared on the logical format itself, so the wrapper passed in is changed by this call.
        /// </summary>
        private void copyCharFormatingFromLogicalToPhy(CCellStyleFormattingWrapper logicalFormat, CCharFormatting phyFormat, bool isShape, CCharPropertyWrapper defCharPropWrap)
        {
            if (isShape)
            {
                if (logicalFormat.Lang != null)
                {
                    phyFormat.Lang = logicalFormat.Lang;
                }
                if (logicalFormat.AltLang != null)
                {
                    phyFormat.AltLang = logicalFormat.AltLang;
                }

                // A font name equal to the default is set to null on the logical format and
                // therefore not written, letting the run inherit the default.
                if (defCharPropWrap != null && defCharPropWrap.CellStyle != null && logicalFormat.FontName != null && defCharPropWrap.CellStyle.FontName == logicalFormat.FontName)
                {
                    logicalFormat.FontName = null;
                }
                if (logicalFormat.FontName != null)
                {
                    phyFormat.FontName = DeriveFontName(logicalFormat.FontName);
                }
                if (logicalFormat.FontColor != null)
                {
                    string fontColor = logicalFormat.FontColor;

                    // windowText means the default text color, so no color is written; window
                    // becomes the theme color named for it and is flagged as a scheme color.
                    if (fontColor.Equals(@"windowText"))
                        fontColor = null;
                    else if (fontColor.Equals(@"window"))
                    {
                        fontColor = getThemeColorKey(fontColor);
                        phyFormat.IsFontSchemeClr = true;
                    }
                    phyFormat.FontColor = fontColor;
                    phyFormat.FontTintColor = logicalFormat.FontTintColor;
                }

                // Shape font size is 100 times the excel font size
                if (defCharPropWrap != null && defCharPropWrap.CellStyle != null && defCharPropWrap.CellStyle.FontSize == logicalFormat.FontSize)
                {
                    // Same default test for size: a size equal to the default becomes 0 and is not
                    // written. With the chart title default of 18, an 18-point title run writes no
                    // size.
                    logicalFormat.FontSize = 0;
                }
                if (logicalFormat.FontSize > 0)
                {
                    size = logicalFormat.FontSize * FactoryConst.SHAPE_FORMAT_FONTSIZE_CONV;
                    // Math.Round rounds halves to even, so if the factor is 100, 10.125 gives
                    // 1012.5 and then 1012.
                    actualSize = Math.Round(size, 0);
                    phyFormat.FontSize = actualSize.ToString();
                }
                if (logicalFormat.IsBold != null)
                {
                    phyFormat.IsBold = logicalFormat.IsBold;
                }
                else if (defCharPropWrap.CellStyle.IsChartLabelFormatting)
                {
                    // A chart label with no explicit bold gets the chart label default bold value
                    // on the physical format instead.
                    phyFormat.SetChartLabelDefaultFontBoldValue();
                }
                if (logicalFormat.IsItalic != null)
                {
                    phyFormat.IsItalic = logicalFormat.IsItalic;
                }
                if (logicalFormat.UnderLine != null)
                {
                    // Underline names map to their short forms, single to sng, double to dbl and
                    // wavydouble to wavyDbl; other names pass through unchanged.
                    if (logicalFormat.UnderLine == "single")
                    {
                        phyFormat.UnderLine = "sng";
                    }
                    else if (logicalFormat.UnderLine == "double")
                    {
                        phyFormat.UnderLine = "dbl";
                    }
                    else if (logicalFormat.UnderLine == "wavydouble")
                    {
                        phyFormat.UnderLine = "wavyDbl";
                    }
                    else
                    {
                        phyFormat.UnderLine = logicalFormat.UnderLine;
                    }
                }
                if (logicalFormat.UnderLineColor != null)
                {
                    string underLineColor = logicalFormat.UnderLineColor;

                    if (underLineColor.Equals(@"windowText"))
                        underLineColor = null;
                    else if (underLineColor.Equals(@"window"))
                    {
                        underLineColor = getThemeColorKey(underLineColor);
                        phyFormat.IsUnderlineSchemeClr = true;
                    }
                    phyFormat.UnderLineColor = underLineColor;
                }
                if (logicalFormat.BaseLine != null)
                {
                    phyFormat.BaseLine = logicalFormat.BaseLine;
                }
                if (logicalFormat.Strike != null)
                {
                    // A plain "on" strike becomes a single strike; any other strike value is kept
                    // as it is.
                    if (logicalFormat.Strike == "on")
                    {
                        phyFormat.Strike = "sngStrike";
                    }
                    else
                    {
                        phyFormat.Strike = logicalFormat.Strike;
                    }
                }
                if (logicalFormat.Spacing > 0)
                {
                    // convert the spacing value into hundredth of a point
                    phyFormat.Spacing = logicalFormat.Spacing * FactoryConst.SHAPE_FORMAT_CHAR_SPACE_CONV;
                }
                if (logicalFormat.BaseLineOffset != 0)
                {
                    // Scaled by 1000, so 30 becomes 30000 and -25 becomes -25000; unlike the sizes
                    // and spacing, a negative offset is written.
                    phyFormat.BaseLineOffset = logicalFormat.BaseLineOffset * 1000;
                }
                if (logicalFormat.CapsType != null)
                {
                    phyFormat.CapsType = logicalFormat.CapsType;
                }
                if (logicalFormat.FontType != null)
                {
                    CFontType phyFontType = new CFontType();

                    if (logicalFormat.FontType.EATypeFace != null)
                    {
                        phyFontType.EATypeFace = DeriveFontName(logicalFormat.FontType.EATypeFace);
                    }
                    if (logicalFormat.FontType.CSTypeFace != null)
                    {
                        phyFontType.CSTypeFace = DeriveFontName(logicalFormat.FontType.CSTypeFace);
                    }

                    phyFormat.FontType = phyFontType;
                }

                // Copied every time, whatever its value, unlike the other attributes.
                phyFormat.EqualizeCharHeight = logicalFormat.EqualizeCharHeight;
            }
            else
            {
                if (logicalFormat.Lang != null)
                {
                    phyFormat.Lang = logicalFormat.Lang;
                }
                if (logicalFormat.AltLang != null)
                {
                    phyFormat.AltLang = logicalFormat.AltLang;
                }
                if (logicalFormat.FontName != null)
                {
                    phyFormat.FontName = DeriveFontName(logicalFormat.FontName);
                }
                if (logicalFormat.FontColor != null)
                {
                    string fontColor = logicalFormat.FontColor;

                    // Cell-style text uses numbered colors instead: windowText becomes "1" and
                    // window "0"; other values pass through.
                    if (fontColor.Equals(@"windowText"))
                        fontColor = "1";
                    else if (fontColor.Equals(@"window"))
                        fontColor = "0";
                    phyFormat.FontColor = fontColor;
                    phyFormat.FontTintColor = logicalFormat.FontTintColor;
                }
                // Only an index above 65 is copied; 65 or less leaves the physical index as it
                // was.
                if (logicalFormat.IndexedFontColor > 65)
                {
                    phyFormat.IndexedFontColor = logicalFormat.IndexedFontColor;
                }
                if (logicalFormat.FontSize > 0)
                {
                    // Cell-style sizes are written unscaled, so 11 stays "11".
                    phyFormat.FontSize = logicalFormat.FontSize.ToString();
                }
                if (logicalFormat.IsBold != null)
                {
                    phyFormat.IsBold = logicalFormat.IsBold;
                }
                if (logicalFormat.IsItalic != null)
                {
                    phyFormat.IsItalic = logicalFormat.IsItalic;
                }
                if (logicalFormat.UnderLine != null)
                {
                    phyFormat.UnderLine = logicalFormat.UnderLine;
                }
                if (logicalFormat.BaseLine != null)
                {
                    phyFormat.BaseLine = logicalFormat.BaseLine;
                }
                if (logicalFormat.Strike != null)
                {
                    phyFormat.Strike = logicalFormat.Strike;
                }


                if (logicalFormat.FontType != null)
                {
                    CFontType phyFontType = new CFontType();

                    if (logicalFormat.FontType.EATypeFace != null)
                    {
                        phyFontType.EATypeFace = DeriveFontName(logicalFormat.FontType.EATypeFace);
                    }
                    if (logicalFormat.FontType.CSTypeFace != null)
                    {
                        phyFontType.CSTypeFace = DeriveFontName(logicalFormat.FontType.CSTypeFace);
                    }

                    phyFormat.FontType = phyFontType;
                }



                if (logicalFormat.CharSet != null)
                {
                    phyFormat.CharSet = logicalFormat.CharSet;
                }
                if (logicalFormat.FontFamily != null)
                {
                    phyFormat.FontFamily = logicalFormat.FontFamily;
                }
            }
        }

        /// <summary>
        /// Applies a translated shape hyperlink to the physical link and registers it in the
        /// current drawing's relations under a new id. The id is taken first, and a relation is
        /// added whenever the physical link exists, with the link type for non-internal links and
        /// an empty type otherwise. Returns the same object it was given; callers ignore it.
        /// </summary>
        private CObjectHLink getHLink(CObjectHLink objectHLink_Src, CHlinkPropertyWrapper objectHLink_Trg)
        {
            string maxRid = getMaxRid(relationTable_Drawing);
            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                if (objectHLink_Trg.ScreenTip != null)
                {
                    // Screen tips are converted from HTML to XML entities here, while
                    // VisitOLEObject copies them as they are.
                    objectHLink_Src.ScreenTip = Utility.ConvertHTMLEntityToXMLEntity(objectHLink_Trg.ScreenTip.Content);
                }

                if (objectHLink_Trg.Target != null && objectHLink_Trg.Target.Content != null)
                {
                    string target = objectHLink_Trg.Target.Content;

                    // Whitespace becomes %20, one for one, as for cell hyperlinks.
                    Regex reg = new Regex(@"\s");
                    target = reg.Replace(target, "%20");

                    objectHLink_Src.Target = target;
                }
            }
            if (objectHLink_Src != null && maxRid != null)
            {
                objectHLink_Src.RId = maxRid;
                // Internal or untyped links still get a relation entry, only with an empty type
                // string.
                if (objectHLink_Trg != null && objectHLink_Trg.Type != null && !objectHLink_Trg.Type.Equals("Internal"))
                {
                    relationTable_Drawing.Add(maxRid, new CRelation(objectHLink_Src.RId, @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", objectHLink_Src.Target, objectHLink_Trg.Type));
                }
                else
                {
                    relationTable_Drawing.Add(maxRid, new CRelation(objectHLink_Src.RId, @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", objectHLink_Src.Target, ""));
                }
            }




            return objectHLink_Src;
        }

        /// <summary>
        /// Groups translated runs into paragraphs. Text, insets, formatting and a:br breaks collect
        /// in a pending list; any other paragraph wrapper closes a paragraph with its own
        /// formatting and the pending runs. Runs after the last one form a final paragraph without
        /// formatting. Example: A, a:br, B, paragraph P, C gives a P paragraph holding A, a break
        /// and B, then a plain paragraph holding C.
        /// </summary>
        private void BuildRunCollection(ArrayList ParaCollection, ArrayList paraRuns, CCharPropertyWrapper defaultCharWrapper)
        {
            ArrayList collection = null;

            foreach (ACharWrapper runObj in ParaCollection)
            {
                if (runObj.GetType().Name.Equals("CParaPropertyWrapper"))
                {
                    // An a:br wrapper stays in the pending list, so BuildContent turns it into a
                    // line break inside the paragraph.
                    if (((CParaPropertyWrapper)runObj).FigureStyle != null && ((CParaPropertyWrapper)runObj).FigureStyle.ParaType.Equals("a:br"))
                    {
                        if (collection == null)
                        {
                            collection = new ArrayList();
                        }
                        collection.Add(runObj);
                        continue;
                    }

                    CParaFormatting formatting = new CParaFormatting();
                    CParaProperty property = new CParaProperty();
                    CParaRun paraRun = new CParaRun();
                    ArrayList runColl = new ArrayList();




                    copyParaFormatingFromLogicalToPhy(((CParaPropertyWrapper)runObj).FigureStyle, formatting);



                    property.ParaFormatting = formatting;
                    // A paragraph wrapper with nothing pending still produces a paragraph, with
                    // formatting but no run collection.
                    if (collection != null)
                    {
                        BuildContent(runColl, collection, true, defaultCharWrapper);
                        property.RunCollection = runColl;
                    }
                    collection = null;
                    // paraRuns is a by-value parameter, so a list created here stays local; the
                    // callers shown pass a list they created beforehand.
                    if (paraRuns == null)
                    {
                        paraRuns = new ArrayList();
                    }
                    paraRun.Property = property;
                    paraRuns.Add(paraRun);
                }
                else
                {
                    if (collection == null)
                    {
                        collection = new ArrayList();
                    }
                    collection.Add(runObj);
                }
            }
            // Flushes runs left over after the last paragraph wrapper into a paragraph without
            // formatting.
            if (collection != null)
            {
                CParaProperty property = new CParaProperty();
                CParaRun paraRun = new CParaRun();
                ArrayList runColl = new ArrayList();
                if (collection != null)
                {
                    BuildContent(runColl, collection, true, defaultCharWrapper);
                    property.RunCollection = runColl;
                }
                collection = null;
                if (paraRuns == null)
                {
                    paraRuns = new ArrayList();
                }
                paraRun.Property = property;
                paraRuns.Add(paraRun);
            }
        }

        /// <summary>
        /// Maps logical paragraph properties to those used in shape text; unset values are skipped
        /// so the physical object keeps its own.
        /// </summary>
        private void copyParaFormatingFromLogicalToPhy(CFigureStyleFormattingWrapper logicalProperty, CParaFormatting physicalProperty)
        {
            if (logicalProperty.Alignment != null)
            {
                // Left, right and center become l, r and ctr; any other alignment passes through.
                if (logicalProperty.Alignment == "left")
                {
                    physicalProperty.Alignment = "l";
                }
                else if (logicalProperty.Alignment == "right")
                {
                    physicalProperty.Alignment = "r";
                }
                else if (logicalProperty.Alignment == "center")
                {
                    physicalProperty.Alignment = "ctr";
                }
                else
                {
                    physicalProperty.Alignment = logicalProperty.Alignment;
                }
            }
            if (logicalProperty.BulletColor != null)
            {
                physicalProperty.BulletColor = logicalProperty.BulletColor;
            }
            if (logicalProperty.BulletFace != null)
            {
                physicalProperty.BulletFace = logicalProperty.BulletFace;
                if (logicalProperty.BulletFace == "NormalType")
                {
                    if (logicalProperty.BulletChar != null)
                    {
                        // The bullet character arrives as a number and becomes that character, so
                        // "65" gives "A". Only done for the NormalType face; uint.Parse throws on
                        // non-digits and Convert.ToChar on values over 65535.
                        physicalProperty.BulletChar = System.Convert.ToChar(uint.Parse(logicalProperty.BulletChar)).ToString();
                    }
                }
            }
            if (logicalProperty.BulletSize > 0)
            {
                // Bullet size is multiplied by 1000, so 80 becomes 80000.
                physicalProperty.BulletSize = logicalProperty.BulletSize * 1000;
            }
            if (logicalProperty.BulletStartValue != null)
            {
                physicalProperty.BulletStartValue = logicalProperty.BulletStartValue;
            }
            if (logicalProperty.BulletType != null)
            {
                physicalProperty.BulletType = logicalProperty.BulletType;
            }
            if (logicalProperty.BulletTypeFace != null)
            {
                physicalProperty.BulletTypeFace = logicalProperty.BulletTypeFace;
            }
            if (logicalProperty.EndParaFormatWrap != null)
            {
                CEndParaProperty endParaProperty = new CEndParaProperty();
                if (logicalProperty.EndParaFormatWrap.EndParaALtLang != null)
                {
                    endParaProperty.EndParaALtLang = logicalProperty.EndParaFormatWrap.EndParaALtLang;
                }
                if (logicalProperty.EndParaFormatWrap.EndParaCsTypeFace != null)
                {
                    endParaProperty.EndParaCsTypeFace = logicalProperty.EndParaFormatWrap.EndParaCsTypeFace;
                }
                if (logicalProperty.EndParaFormatWrap.EndParaEaTypeFace != null)
                {
                    endParaProperty.EndParaEaTypeFace = logicalProperty.EndParaFormatWrap.EndParaEaTypeFace;
                }
                if (logicalProperty.EndParaFormatWrap.EndParaLang != null)
                {
                    endParaProperty.EndParaLang = logicalProperty.EndParaFormatWrap.EndParaLang;
                }
                if (logicalProperty.EndParaFormatWrap.EndParaLatinTypeFace != null)
                {
                    endParaProperty.EndParaLatinTypeFace = logicalProperty.EndParaFormatWrap.EndParaLatinTypeFace;
                }
                if (logicalProperty.EndParaFormatWrap.EndParaSize != null)
                {
                    endParaSize = Convert.ToDouble(logicalProperty.EndParaFormatWrap.EndParaSize);
                    finalSize = endParaSize * FactoryConst.SHAPE_FORMAT_FONTSIZE_CONV;
                    endParaProperty.EndParaSize = finalSize.ToString();
                }
                physicalProperty.EndParaProp = endParaProperty;
            }
            if (logicalProperty.HAlign != null)
            {
                physicalProperty.HAlign = logicalProperty.HAlign;
            }
            if (logicalProperty.Indent != 0)
            {
                physicalProperty.Indent = logicalProperty.Indent * FactoryConst.SHAPE_FORMAT_PARA_MARGIN_CONV;
            }
            if (logicalProperty.LeftMargin > 0)
            {
                physicalProperty.LeftMargin = logicalProperty.LeftMargin * FactoryConst.SHAPE_FORMAT_PARA_MARGIN_CONV;
            }
            if (logicalProperty.RightMargin > 0)
            {
                physicalProperty.RightMargin = logicalProperty.RightMargin * FactoryConst.SHAPE_FORMAT_PARA_MARGIN_CONV;
            }

            // Level 1 stays 1 and higher levels drop by one, so 2 also becomes 1 and 3 becomes 2;
            // zero or less is not set.
            if (logicalProperty.Level > 0)
            {
                if (logicalProperty.Level != 1)
                {
                    physicalProperty.Level = logicalProperty.Level - 1;
                }
                else
                {
                    physicalProperty.Level = logicalProperty.Level;
                }
            }
            if (!String.IsNullOrEmpty(logicalProperty.LineSpacing))
            {
                // Any failure here, such as a value that does not parse or a null spacing type, is
                // swallowed and leaves both spacing fields unset.
                try
                {
                    // Percent spacing is multiplied by 100000, so "1.5" becomes 150000; other
                    // types use the backward line-spacing factor.
                    if (logicalProperty.LineSpacingType.Equals("percent"))
                    {
                        double lineSpace = Convert.ToDouble(logicalProperty.LineSpacing);
                        lineSpace = lineSpace * 100000;
                        physicalProperty.LineSpacing = lineSpace.ToString();
                        physicalProperty.LineSpacingType = logicalProperty.LineSpacingType;
                    }
                    else
                    {
                        double lineSpace = Convert.ToDouble(logicalProperty.LineSpacing);
                        lineSpace = lineSpace * FactoryConst.SHAPE_FORMAT_PARA_LNSPC_CONV_BACKWARD;
                        physicalProperty.LineSpacing = lineSpace.ToString();
                        physicalProperty.LineSpacingType = logicalProperty.LineSpacingType;
                    }
                }
                catch
                {
                }
            }
            if (logicalProperty.SpaceAfter > 0)
            {
                physicalProperty.SpaceAfter = logicalProperty.SpaceAfter * FactoryConst.SHAPE_FORMAT_PARA_SPC_CONV;
            }
            if (logicalProperty.SpaceBefore > 0)
            {
                physicalProperty.SpaceBefore = logicalProperty.SpaceBefore * FactoryConst.SHAPE_FORMAT_PARA_SPC_CONV;
            }
            if (logicalProperty.TabSize > 0)
            {
                physicalProperty.TabSize = logicalProperty.TabSize * FactoryConst.SHAPE_FORMAT_PARA_MARGIN_CONV;
            }
            if (logicalProperty.VAlign != null)
            {
                physicalProperty.VAlign = logicalProperty.VAlign;
            }
            if (logicalProperty.ParaType != null)
            {
                // Only the two default-properties types are carried over; any other paragraph type
                // is dropped.
                if (logicalProperty.ParaType.Equals("defpPr") || logicalProperty.ParaType.Equals("a:defRPr"))
                {
                    physicalProperty.ParaType = logicalProperty.ParaType;
                }
            }
        }


        /// <summary>
        /// Rebuilds a chart's title and axis label text, each only when both source and target have
        /// that label list; the title uses the title defaults and the three axes the axis defaults.
        /// </summary>
        private void visitChartSummary(CChartSummaryWrapper srcChartSummaryWrapper, CChartSummaryWrapper tgtChartSummaryWrapper)
        {
            if (srcChartSummaryWrapper.TitleRunCollection != null && tgtChartSummaryWrapper.TitleRunCollection != null)
            {
                visitChartLabelCollection(srcChartSummaryWrapper.TitleRunCollection, tgtChartSummaryWrapper.TitleRunCollection, false);
            }
            if (srcChartSummaryWrapper.XAxisRunCollection != null && tgtChartSummaryWrapper.XAxisRunCollection != null)
            {
                visitChartLabelCollection(srcChartSummaryWrapper.XAxisRunCollection, tgtChartSummaryWrapper.XAxisRunCollection, true);
            }
            if (srcChartSummaryWrapper.YAxisRunCollection != null && tgtChartSummaryWrapper.YAxisRunCollection != null)
            {
                visitChartLabelCollection(srcChartSummaryWrapper.YAxisRunCollection, tgtChartSummaryWrapper.YAxisRunCollection, true);
            }
            if (srcChartSummaryWrapper.ZAxisRunCollection != null && tgtChartSummaryWrapper.ZAxisRunCollection != null)
            {
                visitChartLabelCollection(srcChartSummaryWrapper.ZAxisRunCollection, tgtChartSummaryWrapper.ZAxisRunCollection, true);
            }
        }
        /// <summary>
        /// The label lists must have equal counts; pairs are visited in order.
        /// </summary>
        private void visitChartLabelCollection(ArrayList srcChartLabelCollection, ArrayList tgtChartLabelCollection, bool isAxisLabel)
        {
            if (srcChartLabelCollection.Count != tgtChartLabelCollection.Count)
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            IEnumerator srcEnumerator = srcChartLabelCollection.GetEnumerator();
            IEnumerator tgtEnumerator = tgtChartLabelCollection.GetEnumerator();
            while (srcEnumerator.MoveNext() && tgtEnumerator.MoveNext())
            {
                visitChartLabel((CChartLabelWrapper)srcEnumerator.Current, (CChartLabelWrapper)tgtEnumerator.Current, isAxisLabel);
            }
        }

        /// <summary>
        /// Replaces a label's physical run collection with paragraphs built from the translated
        /// runs. A target without runs, or a source without a physical object, is left as it is.
        /// </summary>
        private void visitChartLabel(CChartLabelWrapper srcChartLabelWrapper, CChartLabelWrapper tgtChartLabelWrapper, bool isAxisLabel)
        {
            #region Validations
            if (tgtChartLabelWrapper.Run == null)
            {
                return;
            }
            if (srcChartLabelWrapper.RefPhysicalObject == null)
            {
                return;
            }
            #endregion
            CContainerStream containerStream = new CContainerStream();
            containerStream.ParaRuns = new ArrayList();
            CCharPropertyWrapper defaultCharWrapper;
            if (isAxisLabel)
            {
                defaultCharWrapper = defaultChartAxisCharProp;
            }
            else
            {
                defaultCharWrapper = defaultChartTitleCharProp;
            }
            BuildRunCollection(tgtChartLabelWrapper.Run, containerStream.ParaRuns, defaultCharWrapper);
            srcChartLabelWrapper.RefPhysicalObject.RunCollection = containerStream;
        }

        private void GetChartsDefaultCharProperty()
        {
            if (defaultCharProp == null || defaultCharProp.CellStyle == null)
            {
                return;
            }
            // Both chart defaults are built from the workbook default and then given their own
            // size and bold; without a workbook default or its cell style, both stay null.
            defaultChartTitleCharProp = new CCharPropertyWrapper(defaultCharProp);
            defaultChartTitleCharProp.CellStyle.FontSize = 18;
            defaultChartTitleCharProp.CellStyle.IsBold = "1";
            defaultChartTitleCharProp.CellStyle.IsChartLabelFormatting = true;

            defaultChartAxisCharProp = new CCharPropertyWrapper(defaultCharProp);
            defaultChartAxisCharProp.CellStyle.FontSize = 10;
            defaultChartAxisCharProp.CellStyle.IsBold = "1";
            defaultChartAxisCharProp.CellStyle.IsChartLabelFormatting = true;
        }
        # endregion
        #region IDualVisitor Members

        /// <summary>
        /// Entry point for the whole copy. Parts are cached, sheet names seeded and chart defaults
        /// prepared before any sheet is visited; worksheets, chart sheets and macro sheets are then
        /// visited in that order; only after all of them are sheet references rewritten, hidden
        /// sheets' strings restored and the parts written back.
        /// </summary>
        public void VisitWrapperCollection(CDocumentCollectionWrapper srcCollectionWrapper, CDocumentCollectionWrapper tgtCollectionWrapper)
        {
            mSettingWrapper = srcCollectionWrapper.SettingWrapperObj;
            style = srcCollectionWrapper.DocumentCollection.Style;
            // Seeded from the document; IsThisOLEHyperLinkHasSheetReferences adds to it, creating
            // it when the document had none.
            if (srcCollectionWrapper.DocumentCollection.SheetNameReferencedHyperLinkList != null)
                destSheetCollection = srcCollectionWrapper.DocumentCollection.SheetNameReferencedHyperLinkList;
            if (srcCollectionWrapper.DocumentCollection.SheetNameReferenceList != null)
                sheetNameReferencesList = srcCollectionWrapper.DocumentCollection.SheetNameReferenceList;
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitWrapperCollection");

            if (tgtCollectionWrapper == null)
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            // Must run first: every later step reads the fields it fills, and it starts the empty
            // rebuilt shared-string list.
            collectAllDocCollection(srcCollectionWrapper);

            // local collection holding the original and translated sheet names
            InilializeSheetNameList();
            // Must follow collectAllDocCollection, which sets the default formatting these are
            // built from.
            GetChartsDefaultCharProperty();

            if (srcCollectionWrapper.WorkSheetCollection != null)
            {
                // A source sheet list with no target list is a mismatch; a target list with no
                // source list is ignored.
                if (tgtCollectionWrapper.WorkSheetCollection == null)
                {
                    throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
                }
                enumerateCollection(srcCollectionWrapper.WorkSheetCollection, tgtCollectionWrapper.WorkSheetCollection);
            }
            if (srcCollectionWrapper.ChartSheetCollection != null)
            {
                if (tgtCollectionWrapper.ChartSheetCollection == null)
                {
                    throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
                }
                enumerateCollection(srcCollectionWrapper.ChartSheetCollection, tgtCollectionWrapper.ChartSheetCollection);
            }

            if (srcCollectionWrapper.MacroSheetCollection != null)
            {
                if (tgtCollectionWrapper.MacroSheetCollection == null)
                {
                    throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
                }
                enumerateCollection(srcCollectionWrapper.MacroSheetCollection, tgtCollectionWrapper.MacroSheetCollection);
            }

            // Update all the possible places where the new sheet name should be updated
            UpdateNewSheetName();

            // Hidden sheets get their original strings back unless hidden content is processed;
            // this must come before reAssignAllCollToDocColl publishes the rebuilt list.
            if (mSettingWrapper.HiddenContentProcessing == "Default" || mSettingWrapper.HiddenContentProcessing == "Off")
            {
                UpdateHiddentSheetsCollection(srcCollectionWrapper.DocumentCollection);
            }
            // Table columns are re-keyed here too, after the cell visits have renamed them.
            reAssignAllCollToDocColl(srcCollectionWrapper);
            // Publishes the over-long text policy to WriterImpl for later stages.
            WriterImpl.textExceedingExcelLimitSetting = settingWrapper.TextExceedingExcelLimit;

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of VisitWrapperCollection");

        }

        /// <summary>
        /// Applies one translated worksheet: checks and, if needed, shortens the new name, records
        /// it, updates defined names and the sheet summary, then copies comments, hyperlinks,
        /// headers, footers, hidden strings, shapes and OLE objects. Per-sheet fields are reset
        /// first so nothing from the previous sheet leaks in.
        /// </summary>
        public void VisitWorkSheet(IExcelLogicalMarkup srcworkSheetWrapper, IExcelLogicalMarkup tgtworkSheetWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitWorkSheet");
            drawingTarget = null;
            m_relationTable = null;
            // The translated name is checked in HTML-entity form and converted back to XML
            // entities wherever it is written.
            string worksheetName = Utility.ConvertXMLEntityToHTMLEntity(((CWorkSheetWrapper)tgtworkSheetWrapper).SheetName);
            
            // source worksheet name
            string srcSheetName = ((CWorkSheetWrapper)srcworkSheetWrapper).SheetName;
            string fileName = ((CWorkSheetWrapper)srcworkSheetWrapper).FileName;

            

            if (string.IsNullOrEmpty(worksheetName))
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }

            // Without sheet summaries, nothing else in the sheet is renamed or visited.
            if (sheetSummaryCollection == null)
            {
                return;
            }
            
            // Throws for forbidden characters or an apostrophe at either end, before any part of
            // the document is changed for this sheet.
            CheckSheetNameIsValid(worksheetName);

            // Depending on the over-long text setting, this throws, cuts the name to the maximum
            // length, or falls back to the source name.
            String newSheetname = CheckForSheetNameLengthExceeded(worksheetName, srcSheetName);
            if (!newSheetname.Equals(worksheetName))
            {
                worksheetName = newSheetname;
                ((CWorkSheetWrapper)tgtworkSheetWrapper).SheetName = Utility.ConvertHTMLEntityToXMLEntity(worksheetName);
            }
            // Keyed by the source name as read; the value is in HTML-entity form, which
            // UpdateNewSheetName takes into account.
            sheetNameList[srcSheetName] = worksheetName;

            // Defined names are rewritten right away, while formula references and hyperlinks wait
            // for UpdateNewSheetName after all sheets.
            if (!srcSheetName.Equals(worksheetName) && workBookDefTable != null)
                UpdateNewSheetName(ref workBookDefTable, srcSheetName, worksheetName);

            ((CWorkSheetSummary)sheetSummaryCollection[fileName]).SheetName = ((CWorkSheetWrapper)tgtworkSheetWrapper).SheetName;

            // Cleared so a sheet without a comments part does not reuse the previous sheet's
            // comments.
            worksheetComments = null;

            if (commentCollection != null)
            {
                // Sets m_target and worksheetComments for this sheet; enumerateComment swaps
                // rebuilt comments into that part.
                getWorksheetComments(((CWorkSheetWrapper)srcworkSheetWrapper).WorkSheet);
            }

            m_workSheet = ((CWorkSheetWrapper)srcworkSheetWrapper).WorkSheet;

            m_relationTable = ((CWorkSheetWrapper)srcworkSheetWrapper).WorkSheet.RelationsTable;

            // Needs m_relationTable and m_workSheet from just above, since new hyperlink ids come
            // from this sheet's relations.
            enumerateBlockHlinkCollection(((CWorkSheetWrapper)srcworkSheetWrapper).SheetHlink, ((CWorkSheetWrapper)tgtworkSheetWrapper).SheetHlink, m_workSheet.SheetHlinkCollection);


            // Stores the comments part back under its file name.
            if (m_target != null)
            {
                commentCollection[m_target] = worksheetComments;
            }


            enumerateHeaderFooterCollection(((CWorkSheetWrapper)srcworkSheetWrapper).HeaderCollection, ((CWorkSheetWrapper)tgtworkSheetWrapper).HeaderCollection);

            enumerateHeaderFooterCollection(((CWorkSheetWrapper)srcworkSheetWrapper).FooterCollection, ((CWorkSheetWrapper)tgtworkSheetWrapper).FooterCollection);

            // Hidden rows get their original strings unless hidden content is processed, which the
            // "On" setting selects.
            if (!settingWrapper.HiddenContentProcessing.Equals("On"))
            {
                enumerateHiddenRowCollection(((CWorkSheetWrapper)srcworkSheetWrapper).WorkSheet.RowCollection);
            }

            // Kept apart from drawingTarget so the sheet's own drawing can be restored after the
            // nested visits.
            string sheetDrawingTarget = null;
            if (((CWorkSheetWrapper)srcworkSheetWrapper).WorkSheet.RelationsTable != null)
                foreach (CRelation value in ((CWorkSheetWrapper)srcworkSheetWrapper).WorkSheet.RelationsTable.Values)
                {
                    // The drawing relation's file name selects the drawing whose relations shape
                    // hyperlinks go into; if several relations match, the last one the Hashtable
                    // enumeration meets is used.
                    if (value.Type.Equals(@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing"))
                    {
                        sheetDrawingTarget = value.Target;

                        //get the file name from the path
                        if (sheetDrawingTarget != null && sheetDrawingTarget.Contains(@"/"))
                            sheetDrawingTarget = sheetDrawingTarget.Substring(sheetDrawingTarget.LastIndexOf("/") + 1);
                        drawingTarget = sheetDrawingTarget;
                    }
                }

            if (drawingTarget != null)
            {
                // relationTable_Drawing must be set before the shapes are visited, because
                // getHLink takes ids from it and adds to it.
                relationTable_Drawing = ((CDrawing)drawing[drawingTarget]).RelationsTable;
            }

            enumerateShapeCollection(((CWorkSheetWrapper)srcworkSheetWrapper).CellShapeCollection, ((CWorkSheetWrapper)tgtworkSheetWrapper).CellShapeCollection);

            // Only tested for null below, as the gate for visiting OLE summaries.
            refObjectCollection = ((CWorkSheetWrapper)srcworkSheetWrapper).WorkSheet.RefObjectCollection;

            // OLE summaries are visited only when the sheet has reference objects and both sides
            // have summaries.
            if (refObjectCollection != null && ((CWorkSheetWrapper)srcworkSheetWrapper).OleSummaryWrapperCollection != null && ((CWorkSheetWrapper)tgtworkSheetWrapper).OleSummaryWrapperCollection != null)
            {
                enumerateCollection(((CWorkSheetWrapper)srcworkSheetWrapper).OleSummaryWrapperCollection, ((CWorkSheetWrapper)tgtworkSheetWrapper).OleSummaryWrapperCollection);
            }
            // Puts drawingTarget back to this sheet's drawing in case a nested visit changed it.
            if (sheetDrawingTarget != null)
            {
                drawingTarget = sheetDrawingTarget;
            }

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitWorkSheet");

        }

        

        /// <summary>
        /// Visits the summaries of one header or footer pairwise, only when both sides have them.
        /// </summary>
        public void VisitHeaderFooter(IExcelLogicalMarkup srcheaderFooterWrapper, IExcelLogicalMarkup tgtheaderFooterWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitHeaderFooter");
            CHeaderFooterWrapper srcheaderFooterWrap = (CHeaderFooterWrapper)srcheaderFooterWrapper;
            CHeaderFooterWrapper tgtheaderFooterWrap = (CHeaderFooterWrapper)tgtheaderFooterWrapper;
            if (srcheaderFooterWrap.HFSummaryCollection != null && tgtheaderFooterWrap.HFSummaryCollection != null)
            {
                enumerateCollection(srcheaderFooterWrap.HFSummaryCollection, tgtheaderFooterWrap.HFSummaryCollection);
            }

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitHeaderFooter");
          }

        /// <summary>
        /// Copies one translated cell: its hyperlink, its text as a new shared string, its table
        /// column name and its comment. The next free relation id is computed up front; it is only
        /// used up when a non-internal link adds a relation, so a cell without one leaves the id
        /// free for the next cell.
        /// </summary>
        public void VisitCell(IExcelLogicalMarkup srcCellWrapper, IExcelLogicalMarkup tgtCellWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitCell");
            string newRelationId = null;
            CCellWrapper srcCellWrap = (CCellWrapper)srcCellWrapper;
            // Example: with rId1 to rId4 in the sheet's relations this is "rId5"; once a link adds
            // it, the next cell gets "rId6".
            if (m_relationTable != null)
            {
                newRelationId = getMaxRid(m_relationTable);
            }

            CParaWrapper tgt_ParaWrapper = null;
            CHlinkPropertyWrapper tgt_HLinkWrapper = null;

            if (tgtCellWrapper != null)
            {
                // An empty target cell yields neither text nor hyperlink, so the source cell keeps
                // its StringId.
                if (!((CCellWrapper)tgtCellWrapper).IsEmpty)
                {
                    tgt_ParaWrapper = (CParaWrapper)(((CCellWrapper)tgtCellWrapper).CellContent);
                    tgt_HLinkWrapper = (CHlinkPropertyWrapper)(((CCellWrapper)tgtCellWrapper).SheetHlink);
                }
            }

            if (tgt_HLinkWrapper != null)
            {
                CContentWrapper targetContentWrapper = null;
                // The translated link takes the new id and the source link's type and cell span;
                // its target and screen tip come from the translation.
                tgt_HLinkWrapper.RId = newRelationId;
                tgt_HLinkWrapper.Type = ((CHlinkPropertyWrapper)((CCellWrapper)srcCellWrapper).SheetHlink).Type;
                tgt_HLinkWrapper.CellSpan = ((CHlinkPropertyWrapper)((CCellWrapper)srcCellWrapper).SheetHlink).CellSpan;


                ((CCellWrapper)srcCellWrapper).SheetHlink = tgt_HLinkWrapper;
                // The translated target text feeds the relation added below.
                targetContentWrapper = tgt_HLinkWrapper.Target;


                // this condition to hold good only in case of external references and not
                //in case of the local references
                if (!tgt_HLinkWrapper.Type.Equals("Internal"))
                {

                    if (m_relationTable != null)
                    {
                        if (targetContentWrapper != null)
                        {
                            string hyperlinkAddress = targetContentWrapper.Content;
                            // Whitespace becomes %20, one for one, as in
                            // enumerateBlockHlinkCollection.
                            Regex reg = new Regex(@"\s");
                            hyperlinkAddress = reg.Replace(hyperlinkAddress, "%20");

                            m_relationTable.Add(newRelationId, new CRelation(tgt_HLinkWrapper.RId, @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", hyperlinkAddress, tgt_HLinkWrapper.Type));
                        }
                        else
                        {
                            // A link without a target still gets a relation, with a null target.
                            m_relationTable.Add(newRelationId, new CRelation(tgt_HLinkWrapper.RId, @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", null, tgt_HLinkWrapper.Type));

                        }
                    }




                }

                // Only the first physical hyperlink with the same CellSpan is updated; internal
                // links also get the new id even though no relation was added for them.
                for (int i = 0; i < m_workSheet.SheetHlinkCollection.Count; i++)
                {
                    if (((CSheetHlink)m_workSheet.SheetHlinkCollection[i]).CellSpan == tgt_HLinkWrapper.CellSpan)
                    {
                        ((CSheetHlink)m_workSheet.SheetHlinkCollection[i]).RId = newRelationId;
                        if (tgt_HLinkWrapper.ScreenTip != null)
                        {
                            ((CSheetHlink)m_workSheet.SheetHlinkCollection[i]).ScreenTip = Utility.ConvertHTMLEntityToXMLEntity(tgt_HLinkWrapper.ScreenTip.Content);
                        }
                        break;
                    }
                }
            }



            if (tgtCellWrapper != null && !((CCellWrapper)tgtCellWrapper).IsEmpty)
            {
                CSharedStringobject stringObject = new CSharedStringobject();
                CContainerStream stream = new CContainerStream();
                if (stream.CharRuns == null)
                {
                    stream.CharRuns = new ArrayList();
                }
                // Built with cell-style formatting against the workbook default; the result tells
                // whether a line break run was found.
                bool isSoftReturn = BuildContent(stream.CharRuns, tgt_ParaWrapper.Run, false, defaultCharProp);

                // A carriage-return and line-feed run needs wrapped text to show as a line break,
                // so the cell is moved to a style that wraps.
                if (isSoftReturn)
                {
                    int newStyleId = CheckStyleForSoftReturn(srcCellWrap.Cell.StyleId);
                    srcCellWrap.Cell.StyleId = newStyleId;
                }

                stringObject.ContentStreamCollection = stream;
                // Example: with 12 strings already in the rebuilt list, this cell's string goes to
                // index 12 and StringId becomes "12".
                updatedshareStringCollection.Add(stringObject);
                srcCellWrap.Cell.StringId = Convert.ToString(updatedshareStringCollection.Count - 1);



                // A table header cell also renames its table column.
                if (srcCellWrap.Cell != null && srcCellWrap.Cell.RefTableColumn != null)
                {
                    SetTranslatedTableColumnName(srcCellWrap.Cell.RefTableColumn, stream);
                }

            }


            // The author is copied from the source comment onto the translated one, so translation
            // never changes the author.
            if (((CCellWrapper)tgtCellWrapper).CommentWrapper != null && ((CCellWrapper)srcCellWrapper).CommentWrapper.Author != null)
            {
                ((CCellWrapper)tgtCellWrapper).CommentWrapper.Author = ((CCellWrapper)srcCellWrapper).CommentWrapper.Author;
            }

            // The source cell takes the translated comment wrapper, which enumerateComment then
            // turns into a physical comment at this cell's location.
            srcCellWrap.CommentWrapper = ((CCellWrapper)tgtCellWrapper).CommentWrapper;
            if (srcCellWrap.CommentWrapper != null)
            {
                enumerateComment(srcCellWrap.CommentWrapper, srcCellWrap.LocationId);
            }


            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitCell");
        }

        /// <summary>
        /// Sets a table column's name to the joined text of the built runs; runs without text are
        /// skipped, and empty joined text leaves the name as it was. Runs "Total" and " Sales" give
        /// "Total Sales".
        /// </summary>
        private void SetTranslatedTableColumnName(CTableColumn cTableColumn, CContainerStream containerStream)
        {
            if (containerStream == null || containerStream.CharRuns == null)
            {
                return;
            }
            StringBuilder stringBuilder = new StringBuilder();
            foreach (CCharRun characterRun in containerStream.CharRuns)
            {
                if (characterRun.CharProperty != null && characterRun.CharProperty.Content != null)
                {
                    stringBuilder.Append(characterRun.CharProperty.Content);
                }
            }
            if (string.IsNullOrEmpty(stringBuilder.ToString()))
            {
                return;
            }
            cTableColumn.Name = stringBuilder.ToString();
        }

        /// <summary>
        /// Rebuilds one header or footer section from its translated runs. Formatting equal to the
        /// default and formatting repeated from earlier runs are removed from the target runs
        /// first; the runs are then built and tinted colors turned into theme references.
        /// </summary>
        public void VisitHeaderFooterSummary(IExcelLogicalMarkup srcheaderFooterSummaryWrapper, IExcelLogicalMarkup tgtheaderFooterSummaryWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitHeaderFooterSummary");

            CHeaderFooterSummayWrapper tgtheaderFooterSummaryWrap = (CHeaderFooterSummayWrapper)tgtheaderFooterSummaryWrapper;

            ArrayList runColl = tgtheaderFooterSummaryWrap.ContentStreamCollection;
            if (runColl != null)
            {
                CContainerStream stream = new CContainerStream();
                if (stream.CharRuns == null)
                {
                    stream.CharRuns = new ArrayList();
                }
                // These two calls change the target's run list before it is built, so their order
                // relative to BuildContent matters.
                tgtheaderFooterSummaryWrap.RemoveDefaultFormatting(defaultCharProp, runColl);
                tgtheaderFooterSummaryWrap.RemoveRepeatedFormatttingInfo(defaultCharProp, runColl);
                BuildContent(stream.CharRuns, runColl, false, defaultCharProp);
                // Works on the built physical runs, so it has to follow BuildContent.
                CheckFontTintColor(stream.CharRuns);
                ((CHeaderFooterSummayWrapper)srcheaderFooterSummaryWrapper).HeaderFooterSummay.ContentStreamCollection = stream;
            }

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitHeaderFooterSummary");
        }

        /// <summary>
        /// Copies alt text and hyperlink text onto an OLE object. No relation is created here,
        /// unlike getHLink: only the screen tip and, unless the link points into a sheet, the
        /// target are replaced. The updated object is written back into oleObjectCollection when
        /// its Id is already a key.
        /// </summary>
        public void VisitOLEObject(IExcelLogicalMarkup srcOLEWrapper, IExcelLogicalMarkup tgtOLEWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitOLEObject");

            COLEObjectSummary ole = null;
            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcOLEWrapper != null)
            {
                ole = ((COLEObjectSummaryWrapper)srcOLEWrapper).OLE;
            }
            if (srcOLEWrapper != null && ((COLEObjectSummaryWrapper)srcOLEWrapper).OLE != null)
            {
                objectHLink_Src = ((COLEObjectSummaryWrapper)srcOLEWrapper).OLE.Hlink;
            }
            if (tgtOLEWrapper != null && ((AShapeWrapper)tgtOLEWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtOLEWrapper).Hlink;
            }
            // Alt text is copied only when the translation has content for it.
            if (((COLEObjectSummaryWrapper)tgtOLEWrapper).AltText != null && ((COLEObjectSummaryWrapper)tgtOLEWrapper).AltText.Content != null)
            {
                ole.AltText.Content = ((COLEObjectSummaryWrapper)tgtOLEWrapper).AltText.Content;
            }

            if (objectHLink_Src != null && objectHLink_Trg != null)
            {

                if (objectHLink_Trg.ScreenTip != null)
                {
                    objectHLink_Src.ScreenTip = objectHLink_Trg.ScreenTip.Content;
                }

                // A target naming a sheet keeps its source text and is queued in
                // destSheetCollection, so UpdateNewSheetName can put in the translated sheet name
                // later.
                if (objectHLink_Trg.Target != null && !IsThisOLEHyperLinkHasSheetReferences(objectHLink_Src))
                {
                    objectHLink_Src.Target = objectHLink_Trg.Target.Content;
                }
            }
            // update the ole object list before we exit
            if (oleObjectCollection != null)
            {
                String id = ole.Id;
                // Only an existing key is updated; an unknown Id adds nothing.
                if (oleObjectCollection.ContainsKey(id))
                {
                    oleObjectCollection[id] = ole;
                }
            }

            ((COLEObjectSummaryWrapper)srcOLEWrapper).OLE = ole;

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitOLEObject");
        }

        public void VisitComment(IExcelLogicalMarkup srcCommentWrapper, IExcelLogicalMarkup tgtCommentWrapper)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Visits the group's child shapes before its own alt text and hyperlink, so the children
        /// register their hyperlink relations first and take the lower ids.
        /// </summary>
        public void VisitShapeGroup(IExcelLogicalMarkup srcShapeGroupWrapper, IExcelLogicalMarkup tgtShapeGroupWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitShapeGroup");

            CShapeGroup srcShapeGroup = ((CShapeGroupWrapper)srcShapeGroupWrapper).ShapeGrp;


            //Copying all the shapes of the shapegroup
            enumerateCollection(((CShapeGroupWrapper)srcShapeGroupWrapper).ShapeCollection, ((CShapeGroupWrapper)tgtShapeGroupWrapper).ShapeCollection);




            if (((AShapeWrapper)tgtShapeGroupWrapper).AltText != null && ((AShapeWrapper)tgtShapeGroupWrapper).AltText.Content != null)
            {
                srcShapeGroup.AltText.Content = ((AShapeWrapper)tgtShapeGroupWrapper).AltText.Content;
            }



            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcShapeGroupWrapper != null && ((CShapeGroupWrapper)srcShapeGroupWrapper).ShapeGrp.Hlink != null)
            {
                objectHLink_Src = ((CShapeGroupWrapper)srcShapeGroupWrapper).ShapeGrp.Hlink;
            }
            if (tgtShapeGroupWrapper != null && ((AShapeWrapper)tgtShapeGroupWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtShapeGroupWrapper).Hlink;
            }

            // A hyperlink is applied only when both the physical and the translated link exist.
            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                getHLink(objectHLink_Src, objectHLink_Trg);
            }


            ((CShapeGroupWrapper)srcShapeGroupWrapper).ShapeGrp = srcShapeGroup;

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitShapeGroup");
        }

        /// <summary>
        /// Replaces the shape's paragraphs with one container stream built from the translated
        /// paragraphs, then applies alt text and the hyperlink; the old paragraph list is
        /// discarded.
        /// </summary>
        public void VisitShape(IExcelLogicalMarkup srcShapeWrapper, IExcelLogicalMarkup tgtShapeWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitShape");

            ArrayList paraCollection = ((CShapeWrapper)tgtShapeWrapper).ParaCollection;
            CShape shape = ((CShapeWrapper)srcShapeWrapper).Shape;

            if (((AShapeWrapper)tgtShapeWrapper).AltText != null && ((AShapeWrapper)tgtShapeWrapper).AltText.Content != null)
            {
                shape.AltText.Content = ((AShapeWrapper)tgtShapeWrapper).AltText.Content;
            }



            CContainerStream stream = new CContainerStream();
            if (stream.ParaRuns == null)
            {
                stream.ParaRuns = new ArrayList();
            }
            shape.ParaCollection = new ArrayList();
            BuildRunCollection(paraCollection, stream.ParaRuns, defaultCharProp);
            shape.ParaCollection.Add(stream);

            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcShapeWrapper != null && ((CShapeWrapper)srcShapeWrapper).Shape.Hlink != null)
            {
                objectHLink_Src = ((CShapeWrapper)srcShapeWrapper).Shape.Hlink;
            }
            if (tgtShapeWrapper != null && ((AShapeWrapper)tgtShapeWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtShapeWrapper).Hlink;
            }

            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                getHLink(objectHLink_Src, objectHLink_Trg);
            }
            ((CShapeWrapper)srcShapeWrapper).Shape = shape;

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitShape");
        }

        /// <summary>
        /// Same steps as VisitShape, applied to a text box.
        /// </summary>
        public void VisitTextBox(IExcelLogicalMarkup srcTextBoxWrapper, IExcelLogicalMarkup tgtTextBoxWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitTextBox");

            ArrayList paraCollection = ((CTextBoxWrapper)tgtTextBoxWrapper).ParaCollection;
            CTextBox textBox = ((CTextBoxWrapper)srcTextBoxWrapper).TextBox;

            if (((AShapeWrapper)tgtTextBoxWrapper).AltText != null && ((AShapeWrapper)tgtTextBoxWrapper).AltText.Content != null)
            {
                textBox.AltText.Content = ((AShapeWrapper)tgtTextBoxWrapper).AltText.Content;
            }



            CContainerStream stream = new CContainerStream();
            if (stream.ParaRuns == null)
            {
                stream.ParaRuns = new ArrayList();
            }
            BuildRunCollection(paraCollection, stream.ParaRuns, defaultCharProp);

            textBox.ParaCollection = new ArrayList();
            textBox.ParaCollection.Add(stream);

            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcTextBoxWrapper != null)
            {
                CTextBoxWrapper srcTextBoxWrap = srcTextBoxWrapper as CTextBoxWrapper;
                if (srcTextBoxWrap != null && srcTextBoxWrap.TextBox.Hlink != null)
                {
                    objectHLink_Src = srcTextBoxWrap.TextBox.Hlink;
                }
            }
            if (tgtTextBoxWrapper != null && ((AShapeWrapper)tgtTextBoxWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtTextBoxWrapper).Hlink;
            }


            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                getHLink(objectHLink_Src, objectHLink_Trg);
            }
            ((CTextBoxWrapper)srcTextBoxWrapper).TextBox = textBox;

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitTextBox");
        }

        /// <summary>
        /// Same steps as VisitShape, applied to word art.
        /// </summary>
        public void VisitWordArt(IExcelLogicalMarkup srcWordWrapper, IExcelLogicalMarkup tgtWordWrapper)
        {
            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitWordArt");

            ArrayList paraCollection = ((CWordArtWrapper)tgtWordWrapper).ParaCollection;
            CWordArt wordArt = ((CWordArtWrapper)srcWordWrapper).WordArt;

            if (((AShapeWrapper)tgtWordWrapper).AltText != null && ((AShapeWrapper)tgtWordWrapper).AltText.Content != null)
            {
                wordArt.AltText.Content = ((AShapeWrapper)tgtWordWrapper).AltText.Content;
            }



            CContainerStream stream = new CContainerStream();
            if (stream.ParaRuns == null)
            {
                stream.ParaRuns = new ArrayList();
            }
            BuildRunCollection(paraCollection, stream.ParaRuns, defaultCharProp);

            wordArt.ParaCollection = new ArrayList();
            wordArt.ParaCollection.Add(stream);

            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcWordWrapper != null && ((CWordArtWrapper)srcWordWrapper).WordArt.Hlink != null)
            {
                objectHLink_Src = ((CWordArtWrapper)srcWordWrapper).WordArt.Hlink;
            }
            if (tgtWordWrapper != null && ((AShapeWrapper)tgtWordWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtWordWrapper).Hlink;
            }

            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                getHLink(objectHLink_Src, objectHLink_Trg);
            }

            ((CWordArtWrapper)srcWordWrapper).WordArt = wordArt;

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitWordArt");
        }

        /// <summary>
        /// Connectors carry no text here: only alt text and the hyperlink are applied.
        /// </summary>
        public void VisitConnectionShape(IExcelLogicalMarkup srcConnectionShapeWrapper, IExcelLogicalMarkup tgtConnectionShapeWrapper)
        {

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitConnectionShape");

            CConnectionShape srcConnectionShape = ((CConnectionShapeWrapper)srcConnectionShapeWrapper).ConnectionShape;

            if (((AShapeWrapper)tgtConnectionShapeWrapper).AltText != null && ((AShapeWrapper)tgtConnectionShapeWrapper).AltText.Content != null)
            {
                srcConnectionShape.AltText.Content = ((AShapeWrapper)tgtConnectionShapeWrapper).AltText.Content;
            }



            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcConnectionShapeWrapper != null && ((CConnectionShapeWrapper)srcConnectionShapeWrapper).ConnectionShape.Hlink != null)
            {
                objectHLink_Src = ((CConnectionShapeWrapper)srcConnectionShapeWrapper).ConnectionShape.Hlink;
            }
            if (tgtConnectionShapeWrapper != null && ((AShapeWrapper)tgtConnectionShapeWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtConnectionShapeWrapper).Hlink;
            }

            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                getHLink(objectHLink_Src, objectHLink_Trg);
            }
            ((CConnectionShapeWrapper)srcConnectionShapeWrapper).ConnectionShape = srcConnectionShape;

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitConnectionShape");
        }

        /// <summary>
        /// Pictures carry no text here: only alt text and the hyperlink are applied.
        /// </summary>
        public void VisitPicture(IExcelLogicalMarkup srcPictureWrapper, IExcelLogicalMarkup tgtPictureWrapper)
        {

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitPicture");

            CPicture srcPicture = ((CPictureWrapper)srcPictureWrapper).Picture;

            if (((AShapeWrapper)tgtPictureWrapper).AltText != null && ((AShapeWrapper)tgtPictureWrapper).AltText.Content != null)
            {
                srcPicture.AltText.Content = ((AShapeWrapper)tgtPictureWrapper).AltText.Content;
            }



            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcPictureWrapper != null && ((CPictureWrapper)srcPictureWrapper).Picture.Hlink != null)
            {
                objectHLink_Src = ((CPictureWrapper)srcPictureWrapper).Picture.Hlink;
            }
            if (tgtPictureWrapper != null && ((AShapeWrapper)tgtPictureWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtPictureWrapper).Hlink;
            }

            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                getHLink(objectHLink_Src, objectHLink_Trg);
            }

            ((CPictureWrapper)srcPictureWrapper).Picture = srcPicture;

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitPicture");
        }

        /// <summary>
        /// Applies a translated chart: title and axis labels, alt text, the chart's own hyperlink
        /// and the shapes drawn on it. The sheet's drawing fields are saved first and restored at
        /// the end, since the chart's shapes may belong to another drawing.
        /// </summary>
        public void VisitChart(IExcelLogicalMarkup srcChartWrapper, IExcelLogicalMarkup tgtChartWrapper)
        {

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitChart");

            CChart srcChart = ((ChartWrapper)srcChartWrapper).Chart;
            string sheetDrawingTarget = drawingTarget;
            Hashtable sheetRelationTable = relationTable_Drawing;

            if (((ChartWrapper)tgtChartWrapper).ChartSummary != null)
            {
                visitChartSummary(((ChartWrapper)srcChartWrapper).ChartSummary, ((ChartWrapper)tgtChartWrapper).ChartSummary);

                // Finding the chart part needs the sheet's drawing: the chart's relation id is
                // looked up in that drawing's relations, and the target's file name keys
                // chartObjectCollection.
                if (drawingTarget != null)
                {
                    if (drawing != null && ((CDrawing)drawing[drawingTarget]).RelationsTable != null)
                    {
                        if (((CDrawing)drawing[drawingTarget]).RelationsTable.ContainsKey(srcChart.Rid))
                        {
                            CRelation drawingRel = (CRelation)((CDrawing)drawing[drawingTarget]).RelationsTable[srcChart.Rid];
                            string target = drawingRel.Target;
                            //get the file name from the path
                            if (target != null && target.Contains(@"/"))
                            {
                                target = target.Substring(target.LastIndexOf("/") + 1);
                            }
                            if (target != null && chartObjectCollection != null && chartObjectCollection.ContainsKey(target))
                            {
                                CChartObject chartObj = (CChartObject)chartObjectCollection[target];
                                // The chart part is given the source chart's summary, whose labels
                                // were rebuilt just above.
                                chartObj.ChartSummary = srcChart.ChartSummary;
                                if (chartObj.RelationsTable != null)
                                {
                                    foreach (CRelation value in chartObj.RelationsTable.Values)
                                    {
                                        if (value.Type != null && value.Type.Equals(@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/chartUserShapes"))
                                        {
                                            string userShapesTarget = value.Target;
                                            if (userShapesTarget != null && userShapesTarget.Contains(@"/"))
                                            {
                                                // drawingTarget is switched to the chart's
                                                // user-shapes drawing, so shapes on the chart
                                                // register hyperlinks in that drawing's table. The
                                                // sheet's drawing is restored at the end.
                                                drawingTarget = userShapesTarget.Substring(userShapesTarget.LastIndexOf("/") + 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (((AShapeWrapper)tgtChartWrapper).AltText != null && ((AShapeWrapper)tgtChartWrapper).AltText.Content != null)
            {
                srcChart.AltText.Content = ((AShapeWrapper)tgtChartWrapper).AltText.Content;
            }

            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcChartWrapper != null && ((ChartWrapper)srcChartWrapper).Chart.Hlink != null)
            {
                objectHLink_Src = ((ChartWrapper)srcChartWrapper).Chart.Hlink;
            }
            if (tgtChartWrapper != null && ((AShapeWrapper)tgtChartWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtChartWrapper).Hlink;
            }

            // The chart's own hyperlink goes into relationTable_Drawing, which at this point still
            // holds the sheet's drawing relations even if drawingTarget was switched.
            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                getHLink(objectHLink_Src, objectHLink_Trg);
            }


            // the exclution of the below check is due to the fact that though the cell "shapes" will be present in the
            // logical structure of an excel file but these will not be present in the actual xml(all other structures will
            // be present like the hexa codes etc...) this leads to the TagMap raising the exception when an accept is issued
            // on the structure that is present in the Logical structure and absent in the phyiscal structure
            if (((ChartWrapper)tgtChartWrapper).ShapeCollection != null)
            {
                if (((ChartWrapper)srcChartWrapper).ShapeCollection != null)
                {
                    // Only here does the relation table follow drawingTarget, so shapes on the
                    // chart add their links to the user-shapes drawing.
                    if (drawingTarget != null)
                    {
                        relationTable_Drawing = ((CDrawing)drawing[drawingTarget]).RelationsTable;
                    }
                    enumerateShapeCollection(((ChartWrapper)srcChartWrapper).ShapeCollection, ((ChartWrapper)tgtChartWrapper).ShapeCollection);
                }
            }
            // Restoring both fields lets the next object on the sheet use the sheet's own drawing
            // again.
            drawingTarget = sheetDrawingTarget;
            relationTable_Drawing = sheetRelationTable;


            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitChart");

        }

        /// <summary>
        /// Rebuilds smart-art text: each translated node becomes a CSmartArtData with the source
        /// node's ModelId at the same index and one container stream of paragraphs. The same list
        /// is given to the smart art and, through the drawing's relation for its data part, to the
        /// matching diagram data.
        /// </summary>
        public void VisitSmartArt(IExcelLogicalMarkup srcSmarArtWrapper, IExcelLogicalMarkup tgtSmartArtWrapper)
        {

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitSmartArt");

            ArrayList translatedSmartArtData = new ArrayList();
            ArrayList tgt_smartArt = ((CSmartArtWrapper)tgtSmartArtWrapper).SmartArtDataWrapper;
            ArrayList src_smartArt = ((CSmartArtWrapper)srcSmarArtWrapper).SmartArtDataWrapper;

            // Driven by the target count while indexing the source list in step, so the source
            // must have at least as many nodes as the target.
            for (int i = 0; i < tgt_smartArt.Count; i++)
            {
                CSmartArtData data = new CSmartArtData();
                ArrayList containerStreams = new ArrayList();
                CContainerStream stream = new CContainerStream();
                if (stream.ParaRuns == null)
                {
                    stream.ParaRuns = new ArrayList();
                }
                data.ModelId = ((CSmartArtDataWrapper)src_smartArt[i]).ModelId;
                BuildRunCollection(((CShapeWrapper)tgt_smartArt[i]).ParaCollection, stream.ParaRuns, defaultCharProp);
                containerStreams.Add(stream);
                data.ContainerStream = containerStreams;
                translatedSmartArtData.Add(data);
            }


            ((CSmartArtWrapper)srcSmarArtWrapper).SmartArt.SmartArtData = translatedSmartArtData;

            CSmartArt smartArt = ((CSmartArtWrapper)srcSmarArtWrapper).SmartArt;

            if (smartArt.Rdm != null)
            {
                // Uses the current drawingTarget, the drawing of the sheet being visited.
                if (drawing != null && ((CDrawing)drawing[drawingTarget]).RelationsTable != null)
                {
                    if (((CDrawing)drawing[drawingTarget]).RelationsTable.ContainsKey(smartArt.Rdm))
                    {
                        CRelation drawingRel = (CRelation)((CDrawing)drawing[drawingTarget]).RelationsTable[smartArt.Rdm];

                        string target = drawingRel.Target;
                        //get the file name from the path
                        if (target != null && target.Contains(@"/"))
                        {
                            target = target.Substring(target.LastIndexOf("/") + 1);
                        }
                        if (target != null && diagramDataCollection != null && diagramDataCollection.ContainsKey(target))
                        {
                            ((CDiagramData)diagramDataCollection[target]).CSmartArtData = translatedSmartArtData;
                        }
                    }
                }
            }
            if (((AShapeWrapper)tgtSmartArtWrapper).AltText != null && ((AShapeWrapper)tgtSmartArtWrapper).AltText.Content != null)
            {
                smartArt.AltText.Content = ((AShapeWrapper)tgtSmartArtWrapper).AltText.Content;
            }




            CObjectHLink objectHLink_Src = null;
            CHlinkPropertyWrapper objectHLink_Trg = null;
            if (srcSmarArtWrapper != null && ((CSmartArtWrapper)srcSmarArtWrapper).SmartArt.Hlink != null)
            {
                objectHLink_Src = ((CSmartArtWrapper)srcSmarArtWrapper).SmartArt.Hlink;
            }
            if (tgtSmartArtWrapper != null && ((AShapeWrapper)tgtSmartArtWrapper).Hlink != null)
            {
                objectHLink_Trg = (CHlinkPropertyWrapper)((AShapeWrapper)tgtSmartArtWrapper).Hlink;
            }

            if (objectHLink_Src != null && objectHLink_Trg != null)
            {
                getHLink(objectHLink_Src, objectHLink_Trg);
            }

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitSmartArt");
        }

        /// <summary>
        /// Applies a translated chart sheet: the same name handling as VisitWorkSheet, then
        /// headers, footers and the shapes of its drawing; no cells, comments, hidden rows or OLE
        /// objects are visited for it.
        /// </summary>
        public void VisitChartSheet(IExcelLogicalMarkup srcchartSheetWrapper, IExcelLogicalMarkup tgtchartSheetWrapper)
        {

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitChartSheet");

            drawingTarget = null;
            string sheetName = Utility.ConvertXMLEntityToHTMLEntity(((CChartSheetWrapper)tgtchartSheetWrapper).SheetName);
            string fileName = ((CChartSheetWrapper)srcchartSheetWrapper).FileName;

            string srcSheetName = ((CChartSheetWrapper)srcchartSheetWrapper).SheetName;

            if (string.IsNullOrEmpty(sheetName))
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (sheetSummaryCollection == null)
            {
                return;
            }

            CheckSheetNameIsValid(sheetName);
            string newSheetname = CheckForSheetNameLengthExceeded(sheetName, srcSheetName);
            if (!newSheetname.Equals(sheetName))
            {
                sheetName = newSheetname;
                ((CWorkSheetWrapper)tgtchartSheetWrapper).SheetName = Utility.ConvertHTMLEntityToXMLEntity(sheetName);
            }
            sheetNameList[srcSheetName] = sheetName;

            if (!srcSheetName.Equals(sheetName) && workBookDefTable != null)
                UpdateNewSheetName(ref workBookDefTable, srcSheetName, sheetName);

            ((CWorkSheetSummary)sheetSummaryCollection[fileName]).SheetName = ((CChartSheetWrapper)tgtchartSheetWrapper).SheetName;

            // The chart sheet's relations become m_relationTable for id lookups during this
            // sheet's nested visits.
            m_relationTable = ((CChartSheetWrapper)srcchartSheetWrapper).ChartSheet.RelationsTable;

            enumerateHeaderFooterCollection(((CChartSheetWrapper)srcchartSheetWrapper).HeaderCollection, ((CChartSheetWrapper)tgtchartSheetWrapper).HeaderCollection);

            enumerateHeaderFooterCollection(((CChartSheetWrapper)srcchartSheetWrapper).FooterCollection, ((CChartSheetWrapper)tgtchartSheetWrapper).FooterCollection);

            string sheetDrawingTarget = null;
            if (((CChartSheetWrapper)srcchartSheetWrapper).ChartSheet.RelationsTable != null)
            {
                foreach (CRelation value in ((CChartSheetWrapper)srcchartSheetWrapper).ChartSheet.RelationsTable.Values)
                {
                    if (value.Type.Equals(@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing"))
                    {
                        sheetDrawingTarget = value.Target;

                        //get the file name from the path
                        if (sheetDrawingTarget != null && sheetDrawingTarget.Contains(@"/"))
                            sheetDrawingTarget = sheetDrawingTarget.Substring(sheetDrawingTarget.LastIndexOf("/") + 1);
                        drawingTarget = sheetDrawingTarget;
                    }
                }
            }
            if (drawingTarget != null)
            {
                relationTable_Drawing = ((CDrawing)drawing[drawingTarget]).RelationsTable;
            }
            enumerateShapeCollection(((CChartSheetWrapper)srcchartSheetWrapper).ShapeCollection, ((CChartSheetWrapper)tgtchartSheetWrapper).ShapeCollection);
            if (sheetDrawingTarget != null)
            {
                drawingTarget = sheetDrawingTarget;
                // Both drawing fields are set back to this sheet's drawing once its shapes are
                // done.
                relationTable_Drawing = ((CDrawing)drawing[drawingTarget]).RelationsTable;
            }

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitChartSheet");

        }

        /// <summary>
        /// Applies a translated macro sheet: the same naming steps as VisitWorkSheet, then its
        /// cells, headers, footers, hidden rows, shapes and OLE objects; unlike a worksheet, its
        /// cells are visited here through enumerateCellCollection.
        /// </summary>
        public void VisitMacroSheet(IExcelLogicalMarkup srcmacroSheetWrapper, IExcelLogicalMarkup tgtmacroSheetWrapper)
        {

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: Start of visitMacroSheet");

            drawingTarget = null;
            string srcSheetName = ((CMacroSheetWrapper)srcmacroSheetWrapper).SheetName;
            string fileName = ((CMacroSheetWrapper)srcmacroSheetWrapper).FileName;
            string sheetName = Utility.ConvertXMLEntityToHTMLEntity(((CMacroSheetWrapper)tgtmacroSheetWrapper).SheetName);
            if (string.IsNullOrEmpty(sheetName))
            {
                throw new Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
            if (sheetSummaryCollection == null)
            {
                return;
            }
            CheckSheetNameIsValid(sheetName);
            String newSheetname = CheckForSheetNameLengthExceeded(sheetName, srcSheetName);
            if (!newSheetname.Equals(sheetName))
            {
                sheetName = newSheetname;
                ((CWorkSheetWrapper)tgtmacroSheetWrapper).SheetName = Utility.ConvertHTMLEntityToXMLEntity(sheetName);
            }
            sheetNameList[srcSheetName] = sheetName;
            if (!srcSheetName.Equals(sheetName) && workBookDefTable != null)
                UpdateNewSheetName(ref workBookDefTable, srcSheetName, sheetName);


            ((CWorkSheetSummary)sheetSummaryCollection[fileName]).SheetName = ((CWorkSheetWrapper)tgtmacroSheetWrapper).SheetName;
            // Comment state is cleared so the previous sheet's comments part is not used for this
            // sheet.
            worksheetComments = null;
            m_target = null;


            // Cell hyperlinks in this sheet take their ids from, and add their relations to, these
            // relations.
            m_relationTable = ((CMacroSheetWrapper)srcmacroSheetWrapper).MacroSheet.RelationsTable;

            enumerateCellCollection(((CMacroSheetWrapper)srcmacroSheetWrapper).CellCollection, ((CMacroSheetWrapper)tgtmacroSheetWrapper).CellCollection);


            if (m_target != null)
            {
                commentCollection[m_target] = worksheetComments;
            }

            enumerateHeaderFooterCollection(((CMacroSheetWrapper)srcmacroSheetWrapper).HeaderCollection, ((CMacroSheetWrapper)tgtmacroSheetWrapper).HeaderCollection);

            enumerateHeaderFooterCollection(((CMacroSheetWrapper)srcmacroSheetWrapper).FooterCollection, ((CMacroSheetWrapper)tgtmacroSheetWrapper).FooterCollection);

            // Hidden rows get their original strings back here, as on a worksheet.
            if (!settingWrapper.HiddenContentProcessing.Equals("On"))
            {
                enumerateHiddenRowCollection(((CMacroSheetWrapper)srcmacroSheetWrapper).MacroSheet.RowCollection ?? new ArrayList());
            }

            string sheetDrawingTarget = null;
            if (((CMacroSheetWrapper)srcmacroSheetWrapper).MacroSheet.RelationsTable != null)
                foreach (CRelation value in ((CMacroSheetWrapper)srcmacroSheetWrapper).MacroSheet.RelationsTable.Values)
                {
                    if (value.Type.Equals(@"http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing"))
                    {
                        sheetDrawingTarget = value.Target;

                        //get the file name from the path
                        if (sheetDrawingTarget != null && sheetDrawingTarget.Contains(@"/"))
                            sheetDrawingTarget = sheetDrawingTarget.Substring(sheetDrawingTarget.LastIndexOf("/") + 1);
                        drawingTarget = sheetDrawingTarget;
                    }
                }

            if (drawingTarget != null)
            {
                relationTable_Drawing = ((CDrawing)drawing[drawingTarget]).RelationsTable;
            }

            enumerateShapeCollection(((CMacroSheetWrapper)srcmacroSheetWrapper).ShapeCollection, ((CMacroSheetWrapper)tgtmacroSheetWrapper).ShapeCollection);

            refObjectCollection = ((CMacroSheetWrapper)srcmacroSheetWrapper).MacroSheet.RefObjectCollection;

            if (refObjectCollection != null && ((CMacroSheetWrapper)srcmacroSheetWrapper).OleSummaryWrapperCollection != null && ((CMacroSheetWrapper)tgtmacroSheetWrapper).OleSummaryWrapperCollection != null)
            {
                enumerateCollection(((CMacroSheetWrapper)srcmacroSheetWrapper).OleSummaryWrapperCollection, ((CMacroSheetWrapper)tgtmacroSheetWrapper).OleSummaryWrapperCollection);
            }

            if (sheetDrawingTarget != null)
            {
                drawingTarget = sheetDrawingTarget;
            }

            Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelCopyVisitor:: End of visitMacroSheet");
        }


        #endregion

        #region other utility functions
        /// <summary>
        /// This function will check the size of the string representing the style id inside the 
        /// CellEffects of the Style collection in the logical structure.
        /// </summary>
        /// <param name="styleId"></param>
        /// <returns></returns>
        public int CheckStyleForSoftReturn(int styleId)
        {
            // Without a style part, a style list or cell effects, the cell keeps its style.
            if (style == null)
            {
                return styleId;
            }
            if (style.StyleCollection == null)
            {
                return styleId;
            }
            if (style.StyleCollection.CellEffects == null)
            {
                return styleId;
            }
            // Style ids index CellEffects directly.
            CCellEffects cellEffects = (CCellEffects)style.StyleCollection.CellEffects[styleId];
            if (cellEffects.WrapText != null)
            {
                return styleId;
            }
            // Each call for a non-wrapping style appends a new clone with wrap set and returns its
            // index, even when an earlier call cloned the same style: with 12 entries, style 3
            // gives 12 and the next such cell gives 13.
            CCellEffects newCellEffect = cellEffects.GetClone();
            newCellEffect.CreateWrapAttribute();
            style.StyleCollection.CellEffects.Add(newCellEffect);
            return style.StyleCollection.CellEffects.Count - 1;
        }



        #endregion

        #region Methods for Font Mapping
        /// <param name="actualFontName">The actual font name in the formatting info from 
        /// the source document obtained from AbstractReader. 
        /// <para>There are no known constraints on how this value should be between the docx and 
        /// source document</para></param>
        /// <returns>The substitute font name to use in the Excel Logical Document, from Drarovex.
        /// If the font mapping setting is off or no mapping option found then returns the same 
        /// font name passed as parameter
        /// </returns>
        private String DeriveFontName(String actualFontName)
        {
            // With font mapping on, an "AllFonts" rule replaces every name; otherwise a rule keyed
            // by this exact name applies. A null or "Off" mapping setting, or no matching rule,
            // returns the name unchanged. With rules {FontA: FontB}, "FontA" becomes "FontB" and
            // "FontC" stays "FontC".
            if (mSettingWrapper != null
                && mSettingWrapper.FontMapping != null
                && (!mSettingWrapper.FontMapping.Equals("Off"))
                && mSettingWrapper.FontMappingRules != null
                && mSettingWrapper.FontMappingRules.Contains("AllFonts"))
            {
                return (String)mSettingWrapper.FontMappingRules["AllFonts"];
            }

            if (mSettingWrapper != null
                && mSettingWrapper.FontMapping != null
                && (!mSettingWrapper.FontMapping.Equals("Off"))
                && mSettingWrapper.FontMappingRules != null
                && mSettingWrapper.FontMappingRules.Contains(actualFontName))
            {
                return (String)mSettingWrapper.FontMappingRules[actualFontName];
            }

            return actualFontName;
        }


        #endregion
        #region SheetName Validations
        /// <summary>
        /// True when the name holds any of * : ? \ [ ] /; a null or empty name gives false.
        /// </summary>
        private bool CheckForNonAllowedCharactersInSheetName(string sheetName)
        {
            bool checkResult = false;

            if (String.IsNullOrEmpty(sheetName))
            {
                return checkResult;
            }

            if (sheetName.Contains("*") || sheetName.Contains(":") || sheetName.Contains("?") || sheetName.Contains(@"\") || sheetName.Contains("[") || sheetName.Contains("]") || sheetName.Contains(@"/"))
            {
                return true;
            }
            return checkResult;
        }

        /// <summary>
        /// A name is rejected when its first or its last character is an apostrophe.
        /// </summary>
        private bool CheckForQuotAtBeginEndOfSheetName(string sheetName)
        {
            bool checkResult = false;

            if (String.IsNullOrEmpty(sheetName))
            {
                return checkResult;
            }
            //"'" is valid at any point inside the sheet name (after transaltion)
            // it should not have "'" during first/last character.
            int lastQuoteIndex = sheetName.LastIndexOf("'");
            // No apostrophe at all leaves nothing to reject.
            if (lastQuoteIndex == -1)
            {
                return false;
            }

            if (((sheetName.IndexOf("'") == 0) || (lastQuoteIndex == (sheetName.Length - 1))))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Names over 31 characters either throw or are cut to their first 31 characters. With
        /// "MakeShorter", a 40-character name keeps characters 0 to 30. With "Skip" the source name
        /// is kept. Any other setting value leaves the long name as it is.
        /// </summary>
        private String CheckForSheetNameLengthExceeded(String newSheetName, String srcsheetName)
        {
            if (newSheetName.Length > FactoryConst.SHEET_NAME_LENGTH)
            {
                // BreakConversion and Default both stop the conversion; the exception text names
                // the source sheet, not the translation.
                if (settingWrapper.TextExceedingExcelLimit.Equals("BreakConversion") || settingWrapper.TextExceedingExcelLimit.Equals("Default"))
                {
                    throw new Exception(WriterConst.SHEET_LENGTH_EXCEED_START_EXCEPTION + srcsheetName + WriterConst.SHEET_LENGTH_EXCEED_END_EXCEPTION);
                }
                else if (settingWrapper.TextExceedingExcelLimit.Equals("MakeShorter"))
                {
                    newSheetName = newSheetName.Substring(0, FactoryConst.SHEET_NAME_LENGTH);
                }
                else if (settingWrapper.TextExceedingExcelLimit.Equals(FactoryConst.SETTING_SKIP))
                {
                    newSheetName = Utility.ConvertXMLEntityToHTMLEntity(srcsheetName);
                }
            }
            return newSheetName;
        }
        /// <summary>
        /// Throws on forbidden characters first, then on an apostrophe at either end; the message
        /// ends with the rejected name.
        /// </summary>
        private void CheckSheetNameIsValid(String newSheetName)
        {
            if (CheckForNonAllowedCharactersInSheetName(newSheetName))
            {
                throw new Exception(WriterConst.SHEET_NAME_HAS_INVALID_CHARACTER + newSheetName);
            }
            if (CheckForQuotAtBeginEndOfSheetName(newSheetName))
            {
                throw new Exception(WriterConst.SHEET_NAME_HAS_QUOT_BEGIN_END + newSheetName);
            }
        }
        # endregion

        #region Apadting the Reference With Translated Text
        /// <summary>
        /// Runs once after all sheets: for each sheet whose translated name differs, rewrites
        /// stored references and queued hyperlinks that name the old sheet.
        /// </summary>
        private void UpdateNewSheetName()
        {
            if (sheetNameList == null)
            {
                return;
            }
            IDictionaryEnumerator sheetNameEnumerator = sheetNameList.GetEnumerator();
            while (sheetNameEnumerator.MoveNext())
            {
                // Keys are turned into HTML-entity form first, because the translated values were
                // stored that way, so a name that was never renamed but holds entities still
                // compares equal.
                string oldSheetName = Utility.ConvertXMLEntityToHTMLEntity((string)sheetNameEnumerator.Key);
                string newSheetName = (string)sheetNameEnumerator.Value;
                if (!oldSheetName.Equals(newSheetName))
                {
                    UpdateSheetNameInSheetNameReferenceList(oldSheetName, newSheetName);
                    UpdateTranslatedSheetNameInHyperlinkDestCollection(oldSheetName, newSheetName);
                }
            }
        }

        /// <summary>
        /// Decides whether an OLE hyperlink points at a known sheet. If so, the link is added to
        /// destSheetCollection under that sheet's name, so its target is rewritten after renaming,
        /// and true is returned.
        /// </summary>
        private bool IsThisOLEHyperLinkHasSheetReferences(CObjectHLink hLink)
        {
            string target = hLink.Target;

            if (sheetNameList == null)
            {
                return false;
            }
            bool isItOleHasSheetReferences = false;
            string srcsheetName = Utility.GetSheetNameFromAbsoluteReferences(target);
            // A leading # marks a location inside the workbook and is not part of the name.
            if (srcsheetName.StartsWith("#"))
            {
                srcsheetName = srcsheetName.Substring(1);
            }
            // A target with no sheet part comes back whole (entity-escaped); it refers to no sheet.
            if (srcsheetName.Equals(Utility.ConvertHTMLEntityToXMLEntity(target)))
            {
                return false;
            }
            // Keys are compared in XML-entity form; the first matching sheet name records the link
            // and ends the search.
            foreach (string keyString in sheetNameList.Keys)
            {
                if (srcsheetName.Equals(Utility.ConvertHTMLEntityToXMLEntity(keyString)))
                {
                    if (destSheetCollection == null)
                    {
                        destSheetCollection = new Hashtable();
                    }
                    ArrayList hyperlinkList;
                    if (destSheetCollection.ContainsKey(srcsheetName))
                    {
                        hyperlinkList = (ArrayList)destSheetCollection[srcsheetName];
                    }
                    else
                    {
                        hyperlinkList = new ArrayList();
                        destSheetCollection.Add(srcsheetName, hyperlinkList);
                    }

                    hyperlinkList.Add(hLink);
                    isItOleHasSheetReferences = true;
                    break;
                }
            }
            return isItOleHasSheetReferences;
        }
        /// <summary>
        /// Starts every sheet with itself as its translation; sheet visits overwrite the entries of
        /// renamed sheets.
        /// </summary>
        private void InilializeSheetNameList()
        {
            if (sheetSummaryCollection == null)
            {
                return;
            }
            sheetNameList = new Hashtable();
            foreach (CWorkSheetSummary workSheetSummary in sheetSummaryCollection.Values)
            {
                sheetNameList.Add(workSheetSummary.SheetName, workSheetSummary.SheetName);
            }
        }
        /// <summary>
        /// Tells which kind of object a sheet-referencing hyperlink belongs to, checked in this
        /// order: a location means a cell link, an id plus a source URL a shape link, a target
        /// flagged as OLE an OLE link; otherwise null and the link is skipped.
        /// </summary>
        private string GetHyperlinkReferencedObject(CHlinkPropterty hlinkProp)
        {
            if (!string.IsNullOrEmpty(hlinkProp.Location))
            {
                return "CCell";
            }
            if (!string.IsNullOrEmpty(hlinkProp.RId) && !string.IsNullOrEmpty(hlinkProp.SourceURL))
            {
                return "CShape";
            }
            if (!string.IsNullOrEmpty(hlinkProp.Target) && hlinkProp.IsItOleObjectLink)
            {
                return "COleObject";
            }
            return null;
        }
        /// <summary>
        /// Rewrites the hyperlinks queued under one sheet name. Cell locations use plain-text
        /// names; shape relation targets and OLE targets use XML-entity names, with the new name's
        /// apostrophes doubled.
        /// </summary>
        private void UpdateTranslatedSheetNameInHyperlinkDestCollection(string srcsheetName, string newSheetName)
        {
            if (destSheetCollection == null)
            {
                return;
            }
            // An empty translated name for a sheet that had a name throws.
            if (srcsheetName != null && string.IsNullOrEmpty(newSheetName))
            {
                throw new Exception(WriterConst.SHEET_NAME_EMPTY_EXCEPTION + srcsheetName);
            }
            // A cell link's location is held as the sheet gave it, so its names are plain text.
            string locationSourceName = Utility.ConvertXMLEntityToHTMLEntity(srcsheetName);
            string locationSheetName = newSheetName;
            newSheetName = Utility.ConvertHTMLEntityToXMLEntity(newSheetName);
            srcsheetName = Utility.ConvertHTMLEntityToXMLEntity(srcsheetName);
            if (srcsheetName.Equals(newSheetName))
            {
                return;
            }
            // Apostrophes in the new name are doubled for quoted references, so "Bob's" becomes
            // "Bob''s"; a name starting with one is rejected earlier by CheckSheetNameIsValid.
            int pos = newSheetName.IndexOf("'");
            if (pos > 0)
            {
                newSheetName = newSheetName.Replace("'", "''");
            }
            if (!destSheetCollection.Contains(srcsheetName))
            {
                return;
            }
            ArrayList hyperlinkList = (ArrayList)destSheetCollection[srcsheetName];

            foreach (CHlinkPropterty hlinkProp in hyperlinkList)
            {
                string referenceObject = GetHyperlinkReferencedObject(hlinkProp);
                if (referenceObject != null)
                {
                    if (referenceObject.Equals("CCell"))
                    {
                        hlinkProp.Location = ReplaceOldSheetNameWithNew(hlinkProp.Location, locationSourceName, locationSheetName);
                    }
                    else if (referenceObject.Equals("CShape"))
                    {
                        // The shape link's SourceURL keys the drawing, and its RId selects the
                        // relation whose target is rewritten.
                        if (drawing.ContainsKey(hlinkProp.SourceURL))
                        {
                            Hashtable relationTable = ((CDrawing)drawing[hlinkProp.SourceURL]).RelationsTable;
                            if (relationTable != null)
                            {
                                CRelation shapeRel = (CRelation)relationTable[hlinkProp.RId];
                                shapeRel.Target = ReplaceOldSheetNameToNewSheetNameForRelationHyperLink(srcsheetName, newSheetName, Utility.ConvertHTMLEntityToXMLEntity(shapeRel.Target));
                            }
                        }
                    }
                    else if (referenceObject.Equals("COleObject"))
                    {
                        // OLE targets are rewritten in the same "#"-prefixed form as shape
                        // relation targets.
                        hlinkProp.Target = ReplaceOldSheetNameToNewSheetNameForRelationHyperLink(srcsheetName, newSheetName, Utility.ConvertHTMLEntityToXMLEntity(hlinkProp.Target));
                    }

                }
            }
        }

        /// <summary>
        /// Rewrites a relation-style target such as "#Sheet1!A1": the # is removed, doubled
        /// apostrophes are undone, the first occurrence of the old name is replaced with a quoted
        /// new one, entities are converted back and # is put in front, so new name Hoja gives
        /// "#'Hoja'!A1".
        /// </summary>
        private static string ReplaceOldSheetNameToNewSheetNameForRelationHyperLink(string srcsheetName, string newSheetName, string absoluteReference)
        {
            if (absoluteReference.StartsWith("#"))
            {
                absoluteReference = absoluteReference.Substring(1);
            }
            // Undoing doubled apostrophes first lets an old name that contains an apostrophe be
            // found in its quoted form.
            absoluteReference = absoluteReference.Replace("''", "'");
            absoluteReference = ReplaceOldSheetNameWithNewSheetName(srcsheetName, newSheetName, absoluteReference);
            absoluteReference = Utility.ConvertXMLEntityToHTMLEntity(absoluteReference);
            absoluteReference = "#" + absoluteReference;
            return absoluteReference;
        }
        /// <summary>
        /// Replaces the first occurrence of the source name in a hyperlink location. The name
        /// always ends up between apostrophes. For example, "Sheet1!A1" with new name "Hoja" gives
        /// pos = 0, prefix = "'" and suffix = "'!A1", so the result is "'Hoja'!A1".
        /// "'Sheet1'!A1" gives the same result because the existing apostrophes are reused, not
        /// added again.
        /// </summary>
        private static string ReplaceOldSheetNameWithNewSheetName(string srcsheetName, string newSheetName, string absoluteReference)
        {
            // Only the first occurrence is replaced; text without the old name comes back
            // unchanged.
            int pos = absoluteReference.IndexOf(srcsheetName);
            if (pos == -1)
            {
                return absoluteReference;
            }
            string prefix = "'";
            string suffix = absoluteReference.Substring(pos + srcsheetName.Length);
            if (pos > 0)
            {
                prefix = absoluteReference.Substring(0, pos);
            }
            if (!prefix.EndsWith("'"))
            {
                prefix = prefix + "'";
            }
            if (!suffix.StartsWith("'"))
            {
                suffix = "'" + suffix;
            }
            absoluteReference = prefix + newSheetName + suffix;
            return absoluteReference;
        }

        /// <summary>
        /// Rewrites every stored reference to a renamed sheet and marks those that changed. Both
        /// names are brought to XML-entity form, the form the list is keyed by and the references
        /// are compared in.
        /// </summary>
        private void UpdateSheetNameInSheetNameReferenceList(string oldSheetName, string newSheetName)
        {
            oldSheetName = Utility.ConvertHTMLEntityToXMLEntity(oldSheetName);
            if (sheetNameReferencesList == null || !sheetNameReferencesList.ContainsKey(oldSheetName))
            {
                return;
            }
            newSheetName = Utility.ConvertHTMLEntityToXMLEntity(newSheetName);
            ArrayList sheetReferences = (ArrayList)sheetNameReferencesList[oldSheetName];
            foreach (CSheetNameReference sheetNameReference in sheetReferences)
            {
                string referenceText = Utility.ConvertHTMLEntityToXMLEntity(sheetNameReference.Content);
                referenceText = ReplaceOldSheetNameWithNew(referenceText, oldSheetName, newSheetName);
                // IsChanged is set only when the text really changed, so a reference that named
                // the sheet in a form the pattern does not match stays unmarked.
                if (!referenceText.Equals(Utility.ConvertHTMLEntityToXMLEntity(sheetNameReference.Content)))
                {
                    sheetNameReference.Content = referenceText;
                    sheetNameReference.IsChanged = true;
                }
            }
        }
        /// <summary>
        /// Renames a sheet inside every defined name except those Utility flags as external
        /// workbook formulas; entries with null content are skipped.
        /// </summary>
        private void UpdateNewSheetName(ref ArrayList refSheetNameList, string oldSheetName, string newSheetName)
        {

            newSheetName = Utility.ConvertHTMLEntityToXMLEntity(newSheetName);
            foreach (CDefinedName definedName in refSheetNameList)
            {
                string absoluteReferences = definedName.Content;
                if (absoluteReferences != null && !Utility.IsItAExternalWorkBookFunction(absoluteReferences))
                {
                    absoluteReferences = ReplaceOldSheetNameWithNew(absoluteReferences, oldSheetName, newSheetName);
                    definedName.Content = absoluteReferences;
                }
            }
        }
        /// <summary>
        /// Rewrites the sheet part of each reference in a formula or defined name that names the
        /// old sheet, quoted (apostrophes doubled inside) or not, before its "!". The new name is
        /// always wrapped in apostrophes, with any apostrophes inside it doubled. For example,
        /// "SUM(Sheet1!A1,'Sheet1'!B1)" with old "Sheet1" and new "Bob's" gives
        /// "SUM('Bob''s'!A1,'Bob''s'!B1)". Other text comes back unchanged.
        /// </summary>
        private static string ReplaceOldSheetNameWithNew(string absoluteReferences, string oldSheetName, string newSheetName)
        {
            // The replacement is built once: the new name in apostrophes, inner apostrophes
            // doubled, followed by "!".
            string quotedName = "'" + newSheetName.Replace("'", "''") + "'!";
            // Group 1 matches either a quoted name, allowing doubled apostrophes inside, or an
            // unquoted run without whitespace, apostrophes, operators, brackets or $, followed by
            // "!"; its unquoted text must equal the old name exactly. Example:
            // "=Sheet1!A1+Data!B2" with old "Data" and new "Hoja" gives "=Sheet1!A1+'Hoja'!B2".
            return Regex.Replace(absoluteReferences, @"('(?:[^']|'')+'|[^\s'!,;:(){}=+\-*/^<>&""\[\]$]+)!",
                match => match.Groups[1].Value.Trim('\'').Replace("''", "'") == oldSheetName ? quotedName : match.Value);
        }
        #endregion


        #endregion
    }
}
