using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Phyical;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical.ContentStream;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.DataContainer.Phyical.Formatting;
using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer
{
    /// <summary>
    /// The cursor over the physical tree that the forward and backward stylesheets work through
    /// (extension object urn:DataManager). Current is the object being built or read; its context
    /// members name the child, list or table that the next call works on.
    /// </summary>
    public class CDataManager
    {
        private AFilterFactory factory;
        private AResource physicalCollection;
        private AResource root;
        private AResource current;
        private string fileName;
        private string strSheetname;
        private List<int[]> hiddenColumns = new List<int[]>();
        private Dictionary<string, CCell> cellIndex;
        private static Dictionary<string, Type> resourceTypes = new Dictionary<string, Type>();

        public AFilterFactory Factory
        {
            get { return factory; }
            set { factory = value; }
        }

        public AResource PhysicalCollection
        {
            get { return physicalCollection; }
            set { physicalCollection = value; }
        }

        public AResource Root
        {
            get { return root; }
            set { root = value; }
        }

        public AResource Current
        {
            get { return current; }
            set { current = value; }
        }

        /// <summary>
        /// The part's file name during the backward pass.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// The part's file name during the forward pass ("sheet1.xml", "macrosheets_sheet1.xml",
        /// "ChartSheet_sheet1.xml").
        /// </summary>
        public string StrSheetname
        {
            get { return strSheetname; }
            set { strSheetname = value; }
        }

        public void moveToRoot()
        {
            current = root;
        }

        /// <summary>
        /// Makes the table of that name on the current object its context table.
        /// </summary>
        public void refTableContext(string tableName)
        {
            if (current != null)
            {
                current.setContextTable(tableName, null);
            }
        }

        /// <summary>
        /// Moves to the entry of the context table kept under the part's file name, or to the
        /// first entry when there is none under that name.
        /// </summary>
        public void moveToTableChild()
        {
            Hashtable table = current == null ? null : current.getContextTable();
            if (table == null || table.Count == 0)
            {
                current = null;
                return;
            }
            AResource child = null;
            if (fileName != null && table.ContainsKey(fileName))
            {
                child = table[fileName] as AResource;
            }
            if (child == null)
            {
                IEnumerator values = table.Values.GetEnumerator();
                values.MoveNext();
                child = values.Current as AResource;
            }
            if (child != null)
            {
                child.Parent = current;
            }
            current = child;
        }

        /// <summary>
        /// Tells whether the current object is of the class that is named directly or by a
        /// FactoryConst field (e.g. "CHART_OBJECT_NEW").
        /// </summary>
        public bool isItCurrentObject(string objectName)
        {
            if (current == null)
            {
                return false;
            }
            FieldInfo constant = typeof(FactoryConst).GetField(objectName);
            if (constant != null)
            {
                objectName = (string)constant.GetValue(null);
            }
            return current.GetType().Name.Equals(objectName);
        }

        /// <summary>
        /// Adds the current object to its parent's context table under the key, and moves to the
        /// parent.
        /// </summary>
        public void addToParent(string key)
        {
            AResource parent = current == null ? null : current.Parent;
            if (parent == null || parent.getContextTable() == null)
            {
                return;
            }
            parent.getContextTable()[key] = current;
            current = parent;
        }

        /// <summary>
        /// Adds the current object to its own table of that name under the key.
        /// </summary>
        public void addCurrentToSetTable(string key, string tableName)
        {
            if (current == null)
            {
                return;
            }
            current.setContextTable(tableName, null);
            Hashtable table = current.getContextTable();
            if (table != null)
            {
                table[key] = current;
            }
        }

        #region Forward calls

        /// <summary>
        /// Creates a part object of that class and makes it current: a root Hashtable of that
        /// name keeps it under StrSheetname, any other root member is set to it.
        /// </summary>
        public void createPart(string tableName, string className)
        {
            AResource part = CreateResource(className);
            part.Parent = root;
            PropertyInfo property = GetProperty(root, tableName);
            if (property.PropertyType == typeof(Hashtable))
            {
                root.setContextTable(tableName, null);
                root.getContextTable()[strSheetname] = part;
            }
            else
            {
                property.SetValue(root, part, null);
            }
            hiddenColumns.Clear();
            current = part;
        }

        /// <summary>
        /// Creates an object of that class (through the factory, or by class name) as a child of
        /// the current object and makes it current.
        /// </summary>
        public void createChild(string className)
        {
            AResource child = CreateResource(className);
            child.Parent = current;
            current = child;
        }

        /// <summary>
        /// Makes the current object's context of that name current (setContext with no value:
        /// by default the same-named member, created when empty).
        /// </summary>
        public void moveToContext(string contextName)
        {
            current.setContext(contextName, null);
            AResource child = current.getContext();
            if (child == null)
            {
                throw new InvalidOperationException(current.GetType().Name + " has no context " + contextName);
            }
            child.Parent = current;
            current = child;
        }

        /// <summary>
        /// Sets a member of the current object, converting the text to the member's type
        /// (an empty number is 0; "1", "true" and "on" are true).
        /// </summary>
        public void setProperty(string name, string value)
        {
            PropertyInfo property = GetProperty(current, name);
            property.SetValue(current, ConvertValue(value, property.PropertyType), null);
        }

        /// <summary>
        /// Sets a CCharFormatting member of the current object from an rPr or font element; an
        /// empty node-set leaves it null.
        /// </summary>
        public void setFormatting(string name, XPathNodeIterator nodes)
        {
            if (nodes.MoveNext())
            {
                GetProperty(current, name).SetValue(current, ReadCharFormatting(nodes.Current), null);
            }
        }

        /// <summary>
        /// Sets a string member of the current object to the XML of the element.
        /// </summary>
        public void setOuterXml(string name, XPathNodeIterator nodes)
        {
            if (nodes.MoveNext())
            {
                GetProperty(current, name).SetValue(current, GetOuterXml(nodes.Current), null);
            }
        }

        private static string GetOuterXml(XPathNavigator node)
        {
            StringBuilder xml = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            using (XmlWriter writer = XmlWriter.Create(xml, settings))
            {
                writer.WriteNode(node.Clone(), true);
            }
            return xml.ToString();
        }

        /// <summary>
        /// Adds the current object to its parent's list of that name and moves to the parent.
        /// </summary>
        public void addToList(string listName)
        {
            AResource parent = current.Parent;
            parent.setContextList(listName, null);
            parent.getContextList().Add(current);
            current = parent;
        }

        /// <summary>
        /// Adds the current object to its parent's table of that name under the key and moves to
        /// the parent.
        /// </summary>
        public void addToTable(string tableName, string key)
        {
            AResource parent = current.Parent;
            parent.setContextTable(tableName, null);
            parent.getContextTable()[key] = current;
            current = parent;
        }

        public void moveToParent()
        {
            if (current != null && current.Parent != null)
            {
                current = current.Parent;
            }
        }

        /// <summary>
        /// The text in XML-escaped form (Utility.ConvertHTMLEntityToXMLEntity).
        /// </summary>
        public string escape(string text)
        {
            return Utility.ConvertHTMLEntityToXMLEntity(text);
        }

        /// <summary>
        /// Marks the columns min..max (1-based) of the sheet being read as hidden.
        /// </summary>
        public void hideColumns(string min, string max)
        {
            int first;
            int last;
            if (int.TryParse(min, out first))
            {
                hiddenColumns.Add(new int[] { first, int.TryParse(max, out last) ? last : first });
            }
        }

        /// <summary>
        /// Tells whether the column of the cell reference ("C7") was marked hidden.
        /// </summary>
        public bool isColumnHidden(string cellRef)
        {
            int column = GetColumnNumber(cellRef);
            foreach (int[] range in hiddenColumns)
            {
                if (column >= range[0] && column <= range[1])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Points the header cells of the current table (first row of its range) at the table
        /// column in the same position, on the worksheet whose relations target this table part.
        /// </summary>
        public void linkTableHeader(string reference, string headerRowCount)
        {
            CTable table = current as CTable;
            CDocumentCollection document = root as CDocumentCollection;
            if (table == null || headerRowCount == "0" || string.IsNullOrEmpty(reference) || document.WorkSheetCollection == null)
            {
                return;
            }
            string[] corners = reference.Split(':');
            int firstColumn = GetColumnNumber(corners[0]);
            int lastColumn = GetColumnNumber(corners[corners.Length - 1]);
            string headerRow = GetRowNumber(corners[0]);
            ArrayList columns = GetTableColumnsInOrder(table);
            foreach (CWorkSheet sheet in document.WorkSheetCollection.Values)
            {
                if (!HasRelationTo(sheet, strSheetname) || sheet.RowCollection == null)
                {
                    continue;
                }
                foreach (CRow row in sheet.RowCollection)
                {
                    foreach (CCell cell in row.CellCollection ?? new ArrayList())
                    {
                        int column = GetColumnNumber(cell.CellId);
                        if (GetRowNumber(cell.CellId) == headerRow && column >= firstColumn && column <= lastColumn
                            && column - firstColumn < columns.Count)
                        {
                            cell.RefTableColumn = (CTableColumn)columns[column - firstColumn];
                            cell.RefTableColumn.RelatedCellId = cell.CellId;
                        }
                    }
                }
            }
        }

        #endregion

        #region Backward calls

        /// <summary>
        /// Makes current the part object that createPart made for the part named FileName, or
        /// the root (whose RelationsTable is null) when there is none.
        /// </summary>
        public void moveToPart(string tableName)
        {
            object value = GetProperty(root, tableName).GetValue(root, null);
            Hashtable table = value as Hashtable;
            if (table != null)
            {
                value = fileName == null ? null : table[fileName];
            }
            current = value as AResource ?? root;
            cellIndex = null;
        }

        /// <summary>
        /// The current workbook's (unescaped) name of the sheet with that r:id, or the original.
        /// </summary>
        public string sheetName(string rId, string original)
        {
            CWorkBook workBook = current as CWorkBook;
            if (workBook != null && workBook.SheetSummaryList != null)
            {
                foreach (CWorkSheetSummary summary in workBook.SheetSummaryList)
                {
                    if (summary.RId == rId && summary.SheetName != null)
                    {
                        return Utility.ConvertXMLEntityToHTMLEntity(summary.SheetName);
                    }
                }
            }
            return original;
        }

        /// <summary>
        /// The XML-escaped text of the defined name with that name and scope, or the original
        /// text escaped.
        /// </summary>
        public string definedNameText(string name, string localSheetId, string original)
        {
            CWorkBook workBook = current as CWorkBook;
            if (workBook != null && workBook.SheetName != null)
            {
                foreach (CDefinedName definedName in workBook.SheetName)
                {
                    if (definedName.Name == name && (definedName.LocalSheetId ?? "") == localSheetId)
                    {
                        return definedName.GetXmlString();
                    }
                }
            }
            return Utility.ConvertHTMLEntityToXMLEntity(original);
        }

        /// <summary>
        /// The shared-string index of the current sheet's cell, or the original.
        /// </summary>
        public string cellString(string cellRef, string original)
        {
            CCell cell = GetCell(cellRef);
            return cell == null || cell.StringId == null ? original : cell.StringId;
        }

        /// <summary>
        /// The style index of the current sheet's cell, or the original ("" when none).
        /// </summary>
        public string cellStyle(string cellRef, string original)
        {
            CCell cell = GetCell(cellRef);
            if (cell == null || (original == "" && cell.StyleId == 0))
            {
                return original;
            }
            return cell.StyleId.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The si elements of the current shared strings, given the phonetic runs and properties
        /// (rPh, phoneticPr) of the source si elements by their text.
        /// </summary>
        public string sharedStringsXml(XPathNodeIterator sourceStrings)
        {
            Dictionary<string, string> phonetics = new Dictionary<string, string>();
            while (sourceStrings.MoveNext())
            {
                StringBuilder text = new StringBuilder();
                StringBuilder phonetic = new StringBuilder();
                foreach (XPathNavigator child in sourceStrings.Current.SelectChildren(XPathNodeType.Element))
                {
                    bool isText = child.LocalName == "t" || child.LocalName == "r";
                    (isText ? text : phonetic).Append(isText ? child.Value : GetOuterXml(child));
                }
                if (phonetic.Length > 0 && !phonetics.ContainsKey(text.ToString()))
                {
                    phonetics[text.ToString()] = phonetic.ToString();
                }
            }
            return ((CShareString)current).GetXmlString(phonetics);
        }

        /// <summary>
        /// The number of entries in the current object's list of that name.
        /// </summary>
        public string listCount(string listName)
        {
            ICollection list = GetProperty(current, listName).GetValue(current, null) as ICollection;
            return (list == null ? 0 : list.Count).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The font name of the styles' font at that index, or the original.
        /// </summary>
        public string fontName(double index, string original)
        {
            CCharFormatting format = GetFont(index);
            return format == null || format.FontName == null ? original : format.FontName;
        }

        /// <summary>
        /// False when the font at that index was renamed and lost its family, so its family and
        /// scheme elements are dropped.
        /// </summary>
        public bool keepFontFamily(double index, string originalName)
        {
            CCharFormatting format = GetFont(index);
            return format == null || format.FontName == null || format.FontName == originalName || format.FontFamily != null;
        }

        /// <summary>
        /// The number of cell formats: the original count or more when formats were added.
        /// </summary>
        public string cellXfCount(double originalCount)
        {
            ArrayList cellEffects = GetCellEffects();
            return Math.Max((int)originalCount, cellEffects == null ? 0 : cellEffects.Count).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The xf elements of the cell formats added beyond the original count.
        /// </summary>
        public string addedCellXfs(double originalCount)
        {
            StringBuilder xml = new StringBuilder();
            ArrayList cellEffects = GetCellEffects();
            for (int i = (int)originalCount; cellEffects != null && i < cellEffects.Count; i++)
            {
                xml.Append(((CCellEffects)cellEffects[i]).GetXmlString());
            }
            return xml.ToString();
        }

        /// <summary>
        /// The name of the current table's column with that id, or the original.
        /// </summary>
        public string tableColumnName(string id, string original)
        {
            CTable table = current as CTable;
            if (table != null && table.TableColumns != null)
            {
                foreach (CTableColumn column in table.TableColumns.Values)
                {
                    if (column.Id == id && column.Name != null)
                    {
                        return column.Name;
                    }
                }
            }
            return original;
        }

        /// <summary>
        /// One Relationship element for each relation of the current object, sorted by Id.
        /// </summary>
        public string relationsXml()
        {
            StringBuilder xml = new StringBuilder();
            if (current == null || current.RelationsTable == null)
            {
                return "";
            }
            List<CRelation> relations = new List<CRelation>();
            foreach (object value in current.RelationsTable.Values)
            {
                if (value is CRelation)
                {
                    relations.Add((CRelation)value);
                }
            }
            relations.Sort(CompareRelationIds);
            foreach (CRelation relation in relations)
            {
                xml.Append("<Relationship Id=\"" + Utility.ConvertHTMLEntityToXMLEntity(relation.Id) + "\" Type=\"" + Utility.ConvertHTMLEntityToXMLEntity(relation.Type)
                    + "\" Target=\"" + Utility.ConvertHTMLEntityToXMLEntity(relation.Target) + "\"");
                if ("External".Equals(relation.TargetMode))
                {
                    xml.Append(" TargetMode=\"External\"");
                }
                xml.Append("/>");
            }
            return xml.ToString();
        }

        #endregion

        #region Helpers

        private AResource CreateResource(string className)
        {
            Type type;
            if (!resourceTypes.TryGetValue(className, out type))
            {
                try
                {
                    return factory.getAbstractResource(className);
                }
                catch (Exception)
                {
                    type = FindResourceType(className);
                    resourceTypes[className] = type;
                }
            }
            return (AResource)Activator.CreateInstance(type);
        }

        private static Type FindResourceType(string className)
        {
            foreach (Type type in typeof(AResource).Assembly.GetTypes())
            {
                if (type.Name == className && typeof(AResource).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    return type;
                }
            }
            throw new InvalidOperationException("Physical resource type not found: " + className);
        }

        private static PropertyInfo GetProperty(AResource resource, string name)
        {
            PropertyInfo property = resource == null ? null : resource.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                throw new InvalidOperationException((resource == null ? "null" : resource.GetType().Name) + " has no member " + name);
            }
            return property;
        }

        private static object ConvertValue(string value, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
            {
                return value;
            }
            if (type == typeof(bool))
            {
                return value == "1" || value == "true" || value == "on";
            }
            if (string.IsNullOrEmpty(value))
            {
                return Activator.CreateInstance(type);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A CCharFormatting from an rPr (rFont) or font (name) element; a theme colour takes
        /// its value from the theme's colour at that index.
        /// </summary>
        private CCharFormatting ReadCharFormatting(XPathNavigator node)
        {
            CCharFormatting format = new CCharFormatting();
            XPathNavigator child = node.Clone();
            if (!child.MoveToFirstChild())
            {
                return format;
            }
            do
            {
                if (child.NodeType != XPathNodeType.Element)
                {
                    continue;
                }
                string value = child.GetAttribute("val", "");
                switch (child.LocalName)
                {
                    case "rFont":
                    case "name":
                        format.FontName = value;
                        break;
                    case "sz":
                        format.FontSize = value;
                        break;
                    case "b":
                        format.IsBold = GetToggle(value);
                        break;
                    case "i":
                        format.IsItalic = GetToggle(value);
                        break;
                    case "strike":
                        format.Strike = GetToggle(value);
                        break;
                    case "u":
                        format.UnderLine = value == "" ? "single" : value;
                        break;
                    case "vertAlign":
                        format.BaseLine = value;
                        break;
                    case "charset":
                        format.CharSet = value;
                        break;
                    case "family":
                        format.FontFamily = value;
                        break;
                    case "scheme":
                        format.FontScheme = value;
                        break;
                    case "color":
                        ReadColor(child, format);
                        break;
                }
            }
            while (child.MoveToNext());
            return format;
        }

        /// <summary>
        /// The RGB values of the indexed colours 0 to 63 (the copy keeps only indexes above 65, so
        /// these are read as their colour).
        /// </summary>
        private const string IndexedColors = "000000FFFFFFFF000000FF000000FFFFFF00FF00FF00FFFF000000FFFFFFFF000000FF000000FFFFFF00FF00FF00FFFF"
            + "800000008000000080808000800080008080C0C0C08080809999FF993366FFFFCCCCFFFF660066FF80800066CCCCCCFF000080FF00FFFFFF0000FFFF"
            + "8000808000000080800000FF00CCFFCCFFFFCCFFCCFFFF9999CCFFFF99CCCC99FFFFCC993366FF33CCCC99CC00FFCC00FF9900FF6600666699969696"
            + "003366339966003300333300993300993366333399333333";

        private void ReadColor(XPathNavigator color, CCharFormatting format)
        {
            string theme = color.GetAttribute("theme", "");
            string rgb = color.GetAttribute("rgb", "");
            string indexed = color.GetAttribute("indexed", "");
            string tint = color.GetAttribute("tint", "");
            if (rgb != "")
            {
                format.FontColor = rgb;
            }
            else if (theme != "")
            {
                format.SetThemeColor(theme, GetThemeColor(theme));
            }
            int indexedValue;
            if (int.TryParse(indexed, out indexedValue))
            {
                format.IndexedFontColor = indexedValue;
                if (rgb == "" && theme == "" && indexedValue >= 0 && indexedValue < IndexedColors.Length / 6)
                {
                    format.FontColor = IndexedColors.Substring(indexedValue * 6, 6);
                }
            }
            if (tint != "")
            {
                format.FontTintColor = tint;
            }
        }

        private string GetThemeColor(string index)
        {
            CDocumentCollection document = root as CDocumentCollection;
            int position;
            if (document == null || document.Theme == null || document.Theme.ThemesCollection == null
                || document.Theme.ThemesCollection.ColorCollection == null || !int.TryParse(index, out position))
            {
                return null;
            }
            ArrayList colors = document.Theme.ThemesCollection.ColorCollection;
            // Theme indexes 0-3 name lt1, dk1, lt2, dk2, which the scheme lists as dk1, lt1, dk2, lt2.
            position = position < 4 ? position ^ 1 : position;
            return position >= 0 && position < colors.Count ? ((CColor)colors[position]).RGBValue : null;
        }

        private static string GetToggle(string value)
        {
            return value == "0" || value == "false" ? "off" : "1";
        }

        /// <summary>
        /// The 1-based column of a cell reference: "A1" is 1, "AB3" is 28.
        /// </summary>
        private static int GetColumnNumber(string cellRef)
        {
            int column = 0;
            foreach (char c in (cellRef ?? "").ToUpperInvariant())
            {
                if (c < 'A' || c > 'Z')
                {
                    break;
                }
                column = column * 26 + (c - 'A' + 1);
            }
            return column;
        }

        private static string GetRowNumber(string cellRef)
        {
            return (cellRef ?? "").TrimStart('$').TrimStart("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".ToCharArray()).Replace("$", "");
        }

        /// <summary>
        /// The table's columns in document order (ColumnIds), whatever TableColumns is keyed by.
        /// </summary>
        private static ArrayList GetTableColumnsInOrder(CTable table)
        {
            ArrayList columns = new ArrayList();
            if (table.ColumnIds == null || table.TableColumns == null)
            {
                return columns;
            }
            foreach (string id in table.ColumnIds)
            {
                foreach (CTableColumn column in table.TableColumns.Values)
                {
                    if (column.Id == id)
                    {
                        columns.Add(column);
                        break;
                    }
                }
            }
            return columns;
        }

        private static bool HasRelationTo(AResource part, string partFileName)
        {
            if (part.RelationsTable == null)
            {
                return false;
            }
            foreach (object value in part.RelationsTable.Values)
            {
                CRelation relation = value as CRelation;
                if (relation != null && relation.Target != null
                    && ("/" + relation.Target.Replace('\\', '/')).EndsWith("/" + partFileName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The current sheet's cell with that reference, through an index built on first use.
        /// </summary>
        private CCell GetCell(string cellRef)
        {
            if (cellIndex == null)
            {
                cellIndex = new Dictionary<string, CCell>();
                ArrayList rows = current is CWorkSheet ? ((CWorkSheet)current).RowCollection
                    : current is CMacroSheet ? ((CMacroSheet)current).RowCollection : null;
                foreach (CRow row in rows ?? new ArrayList())
                {
                    foreach (CCell cell in row.CellCollection ?? new ArrayList())
                    {
                        if (cell.CellId != null)
                        {
                            cellIndex[cell.CellId] = cell;
                        }
                    }
                }
            }
            CCell found;
            return cellRef != null && cellIndex.TryGetValue(cellRef, out found) ? found : null;
        }

        private CCharFormatting GetFont(double index)
        {
            CStyle style = current as CStyle;
            if (style == null || style.StyleCollection == null || style.StyleCollection.StyleFormat == null
                || index < 0 || index >= style.StyleCollection.StyleFormat.Count)
            {
                return null;
            }
            return ((CStyleFormat)style.StyleCollection.StyleFormat[(int)index]).CharFormat;
        }

        private ArrayList GetCellEffects()
        {
            CStyle style = current as CStyle;
            return style == null || style.StyleCollection == null ? null : style.StyleCollection.CellEffects;
        }

        /// <summary>
        /// Orders "rId2" before "rId10": by the text before the trailing digits, then by number.
        /// </summary>
        private static int CompareRelationIds(CRelation first, CRelation second)
        {
            string a = first.Id ?? "";
            string b = second.Id ?? "";
            string prefixA = a.TrimEnd("0123456789".ToCharArray());
            string prefixB = b.TrimEnd("0123456789".ToCharArray());
            int result = string.CompareOrdinal(prefixA, prefixB);
            if (result != 0)
            {
                return result;
            }
            string digitsA = a.Substring(prefixA.Length).TrimStart('0');
            string digitsB = b.Substring(prefixB.Length).TrimStart('0');
            result = digitsA.Length.CompareTo(digitsB.Length);
            return result != 0 ? result : string.CompareOrdinal(a, b);
        }

        #endregion

        #region Comments, headers and footers, hyperlinks

        private static readonly string[] HeaderFooterTypes = { FactoryConst.ODD_HEADER_TYPE, FactoryConst.ODD_FOOTER_TYPE,
            FactoryConst.EVEN_HEADER_TYPE, FactoryConst.EVEN_FOOTER_TYPE, FactoryConst.FIRST_HEADER_TYPE, FactoryConst.FIRST_FOOTER_TYPE };
        private static readonly string[] HeaderFooterOrders = { FactoryConst.ORDER_ODD_HEADER_STRING, FactoryConst.ORDER_ODD_FOOTER_STRING,
            FactoryConst.ORDER_EVEN_HEADER_STRING, FactoryConst.ORDER_EVEN_FOOTER_STRING, FactoryConst.ORDER_FIRST_HEADER_STRING, FactoryConst.ORDER_FIRST_FOOTER_STRING };

        /// <summary>
        /// Adds a hyperlink to the current worksheet: External with its r:id, else Internal. An
        /// internal link whose location names a sheet of the workbook is listed under that sheet
        /// in SheetNameReferencedHyperLinkList, keyed as the copy visitor looks it up.
        /// </summary>
        public void addHyperlink(string reference, string rId, string location, string display, string tooltip)
        {
            CWorkSheet sheet = current as CWorkSheet;
            if (sheet == null)
            {
                return;
            }
            CSheetHlink hlink = new CSheetHlink();
            hlink.Parent = sheet;
            hlink.CellSpan = reference;
            hlink.RId = rId == "" ? null : rId;
            hlink.Location = location == "" ? null : location;
            hlink.Display = display == "" ? null : display;
            hlink.ScreenTip = tooltip == "" ? null : tooltip;
            hlink.Type = hlink.RId == null ? FactoryConst.INTERNAL_TYPE : FactoryConst.HLINK_EXTERNAL_TYPE;
            sheet.SheetHlinkCollection = sheet.SheetHlinkCollection ?? new ArrayList();
            sheet.SheetHlinkCollection.Add(hlink);
            if (hlink.Type == FactoryConst.INTERNAL_TYPE)
            {
                ((CDocumentCollection)root).AddSheetNameReferencedHyperLink(hlink, hlink.Location);
            }
        }

        /// <summary>
        /// Reads a header or footer string of that type (oddHeader ... firstFooter) into the
        /// current sheet's HeaderFooter table, under its FactoryConst ORDER_* prefix.
        /// </summary>
        public void addHeaderFooter(string type, string text)
        {
            int index = Array.IndexOf(HeaderFooterTypes, type);
            PropertyInfo property = GetProperty(current, FactoryConst.HEADER_FOOTER_COLL);
            Hashtable table = property.GetValue(current, null) as Hashtable ?? new Hashtable();
            if (index >= 0)
            {
                table[HeaderFooterOrders[index] + type] = CHeaderFooter.Parse(type, text);
            }
            property.SetValue(current, table, null);
        }

        /// <summary>
        /// Sets the current comment's author to the author at that index of its comments' list.
        /// </summary>
        public void setAuthor(string authorId)
        {
            CComments comments = current.Parent as CComments;
            int index;
            if (comments != null && comments.AuthorCollection != null && int.TryParse(authorId, out index) && index >= 0
                && index < comments.AuthorCollection.Count)
            {
                ((CCommentCollection)current).Author = ((CAuthor)comments.AuthorCollection[index]).Name;
            }
        }

        /// <summary>
        /// The hyperlink elements of the current worksheet; hyperlink relations that none of them
        /// refers to any more (the copy visitor gave translated links new ones) are dropped.
        /// </summary>
        public string hyperlinksXml()
        {
            CWorkSheet sheet = current as CWorkSheet;
            StringBuilder xml = new StringBuilder();
            List<string> ids = new List<string>();
            foreach (CSheetHlink hlink in (sheet == null ? null : sheet.SheetHlinkCollection) ?? new ArrayList())
            {
                xml.Append(hlink.GetXmlString());
                ids.Add(hlink.RId);
            }
            List<string> unused = new List<string>();
            foreach (object value in (sheet == null ? null : sheet.RelationsTable) ?? new Hashtable())
            {
                CRelation relation = ((DictionaryEntry)value).Value as CRelation;
                if (relation != null && relation.Type == FactoryConst.HREF_NS && !ids.Contains(relation.Id))
                {
                    unused.Add((string)((DictionaryEntry)value).Key);
                }
            }
            foreach (string id in unused)
            {
                sheet.RelationsTable.Remove(id);
            }
            return xml.ToString();
        }

        /// <summary>
        /// The current sheet's header or footer string of that type rebuilt from its runs, or the
        /// original; longer than FactoryConst.HEADER_FOOTER_LENGTH it is cut with MakeShorter, the
        /// original with Skip, else refused.
        /// </summary>
        public string headerFooterText(string type, string original)
        {
            int index = Array.IndexOf(HeaderFooterTypes, type);
            PropertyInfo property = current == null ? null : current.GetType().GetProperty(FactoryConst.HEADER_FOOTER_COLL);
            Hashtable table = property == null ? null : property.GetValue(current, null) as Hashtable;
            CHeaderFooter headerFooter = table == null || index < 0 ? null : table[HeaderFooterOrders[index] + type] as CHeaderFooter;
            if (headerFooter == null)
            {
                return original;
            }
            CDocumentCollection document = root as CDocumentCollection;
            ArrayList fonts = document.Style == null || document.Style.StyleCollection == null ? null : document.Style.StyleCollection.StyleFormat;
            CCharFormatting font = fonts == null || fonts.Count == 0 ? null : ((CStyleFormat)fonts[0]).CharFormat;
            string text = headerFooter.GetHeaderFooterString(font == null || font.FontSize == null ? "11" : font.FontSize);
            if (text.Length > FactoryConst.HEADER_FOOTER_LENGTH)
            {
                string limit = Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.WriterImpl.textExceedingExcelLimitSetting;
                if (limit == FactoryConst.SETTING_MAKE_SHORTTER)
                {
                    return text.Substring(0, FactoryConst.HEADER_FOOTER_LENGTH);
                }
                if (limit == FactoryConst.SETTING_SKIP)
                {
                    return original;
                }
                throw new Exception(FactoryConst.HEADER_FOOTER_LENGTH_EXCEPTION);
            }
            return text;
        }

        /// <summary>
        /// The text element of the current comments part's comment at that cell, or "".
        /// </summary>
        public string commentText(string cellRef)
        {
            CComments comments = current as CComments;
            foreach (CCommentCollection comment in (comments == null ? null : comments.CommentCollection) ?? new ArrayList())
            {
                if (comment.CellId == cellRef)
                {
                    return comment.GetXmlString();
                }
            }
            return "";
        }

        #endregion

        #region Drawings

        private static XmlNamespaceManager drawingNamespaces;

        /// <summary>
        /// Sets a CCharFormatting member of the current object from a drawing run's a:rPr, in
        /// drawing units as they are (a colour as RGB, scheme or system colour, others not); an empty
        /// node-set leaves it null.
        /// </summary>
        public void setShapeFormatting(string name, XPathNodeIterator nodes)
        {
            if (!nodes.MoveNext())
            {
                return;
            }
            XPathNavigator rPr = nodes.Current;
            CCharFormatting format = new CCharFormatting();
            format.Lang = GetDrawingValue(rPr, "@lang");
            format.AltLang = GetDrawingValue(rPr, "@altLang");
            format.FontSize = GetDrawingValue(rPr, "@sz");
            format.IsBold = GetDrawingValue(rPr, "@b");
            format.IsItalic = GetDrawingValue(rPr, "@i");
            format.UnderLine = GetDrawingValue(rPr, "@u");
            format.Strike = GetDrawingValue(rPr, "@strike");
            format.CapsType = GetDrawingValue(rPr, "@cap");
            format.Spacing = GetDrawingNumber(rPr, "@spc");
            format.BaseLineOffset = (int)GetDrawingNumber(rPr, "@baseline");
            format.FontColor = GetDrawingValue(rPr, "a:solidFill/a:srgbClr/@val | a:solidFill/a:schemeClr/@val | a:solidFill/a:sysClr/@val");
            format.UnderLineColor = GetDrawingValue(rPr, "a:uFill/a:solidFill/a:srgbClr/@val | a:uFill/a:solidFill/a:schemeClr/@val | a:uFill/a:solidFill/a:sysClr/@val");
            format.FontName = GetDrawingValue(rPr, "a:latin/@typeface");
            if (rPr.SelectSingleNode("a:ea | a:cs", drawingNamespaces) != null)
            {
                format.FontType = new CFontType();
                format.FontType.EATypeFace = GetDrawingValue(rPr, "a:ea/@typeface");
                format.FontType.CSTypeFace = GetDrawingValue(rPr, "a:cs/@typeface");
            }
            GetProperty(current, name).SetValue(current, format, null);
        }

        /// <summary>
        /// Sets the current CParaFormatting from a paragraph's a:pPr, in drawing units as they are.
        /// </summary>
        public void setParaFormatting(XPathNodeIterator nodes)
        {
            CParaFormatting format = current as CParaFormatting;
            if (format == null || !nodes.MoveNext())
            {
                return;
            }
            XPathNavigator pPr = nodes.Current;
            format.Alignment = GetDrawingValue(pPr, "@algn");
            format.LeftMargin = GetDrawingNumber(pPr, "@marL");
            format.RightMargin = GetDrawingNumber(pPr, "@marR");
            format.Indent = GetDrawingNumber(pPr, "@indent");
            format.TabSize = GetDrawingNumber(pPr, "@defTabSz");
            format.Level = (int)GetDrawingNumber(pPr, "@lvl");
            format.LineSpacing = GetDrawingValue(pPr, "a:lnSpc/*/@val");
            format.LineSpacingType = format.LineSpacing == null ? null : GetDrawingValue(pPr, "a:lnSpc/a:spcPct") != null ? FactoryConst.PARA_LINESPACE_TYPE : "points";
            format.SpaceBefore = GetDrawingNumber(pPr, "a:spcBef/a:spcPts/@val");
            format.SpaceAfter = GetDrawingNumber(pPr, "a:spcAft/a:spcPts/@val");
            format.BulletColor = GetDrawingValue(pPr, "a:buClr/a:srgbClr/@val");
            format.BulletSize = (int)GetDrawingNumber(pPr, "a:buSzPct/@val");
            format.BulletTypeFace = GetDrawingValue(pPr, "a:buFont/@typeface");
            format.BulletType = GetDrawingValue(pPr, "a:buAutoNum/@type");
            format.BulletStartValue = GetDrawingValue(pPr, "a:buAutoNum/@startAt");
            format.BulletChar = GetDrawingValue(pPr, "a:buChar/@char");
            format.BulletFace = format.BulletType != null ? FactoryConst.BULLET_NUMBER_TYPE : format.BulletChar != null ? FactoryConst.BULLET_NORMAL_TYPE : null;
        }

        /// <summary>
        /// Gives the current OLE object the Id FactoryConst.OLE_KEY_CONSTANT + shapeId (its VML
        /// shape's id), adds it to the root's OLEobject table and to its sheet's
        /// RefObjectCollection under that Id, and moves to the sheet.
        /// </summary>
        public void addOleObject(string shapeId)
        {
            CDocumentCollection document = (CDocumentCollection)root;
            AShape oleObject = (AShape)current;
            oleObject.Id = FactoryConst.OLE_KEY_CONSTANT + shapeId;
            if (document.OLEobject == null)
            {
                document.OLEobject = new Hashtable();
            }
            document.OLEobject[oleObject.Id] = oleObject;
            addToTable("RefObjectCollection", oleObject.Id);
        }

        /// <summary>
        /// Gives the OLE object whose VML shape has that id the shape's alternative text (alt, when
        /// the sheet gave it none), hyperlink (href) and screen tip (title); other shapes are left
        /// alone.
        /// </summary>
        public void setOleShape(string id, string alt, string href, string title)
        {
            CDocumentCollection document = (CDocumentCollection)root;
            AShape oleObject = document.OLEobject == null ? null : document.OLEobject[id] as AShape;
            if (oleObject == null)
            {
                return;
            }
            if (alt != "" && oleObject.AltText == null)
            {
                oleObject.AltText = new CAltTextProperty();
                oleObject.AltText.Content = alt;
            }
            if (href != "")
            {
                oleObject.Hlink = new CObjectHLink();
                oleObject.Hlink.Target = href;
                oleObject.Hlink.ScreenTip = title == "" ? null : title;
                oleObject.Hlink.IsItOleObjectLink = true;
            }
        }

        /// <summary>
        /// The alternative text of the current part's object with that id, or the original.
        /// </summary>
        public string shapeAltText(string id, string original)
        {
            AShape shape = FindObject(id) as AShape;
            return shape == null || shape.AltText == null || shape.AltText.Content == null ? original : shape.GetAlternativeTextXmlString();
        }

        /// <summary>
        /// The relationship id of the current drawing's object's hyperlink, or the original.
        /// </summary>
        public string shapeHyperlinkId(string id, string original)
        {
            AShape shape = FindObject(id) as AShape;
            return shape == null || shape.Hlink == null || shape.Hlink.RId == null ? original : shape.GetHyperLinkXmlString();
        }

        /// <summary>
        /// The hyperlink target of the OLE object with that (VML shape) id, or the original.
        /// </summary>
        public string shapeHyperlinkTarget(string id, string original)
        {
            AShape shape = FindObject(id) as AShape;
            return shape == null || shape.Hlink == null || shape.Hlink.Target == null ? original : shape.Hlink.Target;
        }

        /// <summary>
        /// The (unescaped) screen tip of the current drawing's object's hyperlink, or the original.
        /// </summary>
        public string shapeScreenTip(string id, string original)
        {
            AShape shape = FindObject(id) as AShape;
            return shape == null || shape.Hlink == null || shape.Hlink.ScreenTip == null ? original : Utility.ConvertXMLEntityToHTMLEntity(shape.Hlink.ScreenTip);
        }

        /// <summary>
        /// The a:p elements of the text of the current drawing's object, or of the current diagram
        /// data's node, with that id ("" when there is none).
        /// </summary>
        public string shapeText(string id)
        {
            AComponents component = FindObject(id);
            return component == null ? "" : component.GetXmlString();
        }

        /// <summary>
        /// The object with that id: a node (by ModelId) of the current diagram data, an OLE object
        /// (by shape id) of the current sheet or (by VML shape id) of the root, or an object of the
        /// current drawing, in groups too.
        /// </summary>
        private AComponents FindObject(string id)
        {
            if (current is CDocumentCollection)
            {
                Hashtable oleObjectTable = ((CDocumentCollection)current).OLEobject;
                return oleObjectTable == null ? null : oleObjectTable[id] as AComponents;
            }
            if (current is CDiagramData)
            {
                foreach (CSmartArtData smartArtData in ((CDiagramData)current).CSmartArtData ?? new ArrayList())
                {
                    if (smartArtData.ModelId == id)
                    {
                        return smartArtData;
                    }
                }
                return null;
            }
            Hashtable oleObjects = current is CWorkSheet ? ((CWorkSheet)current).RefObjectCollection
                : current is CMacroSheet ? ((CMacroSheet)current).RefObjectCollection : null;
            if (oleObjects != null)
            {
                return oleObjects[FactoryConst.OLE_KEY_CONSTANT + id] as AComponents;
            }
            return current is CDrawing ? FindShape(((CDrawing)current).ShapeCollection, id) : null;
        }

        private static AShape FindShape(ArrayList shapes, string id)
        {
            foreach (AShape shape in shapes ?? new ArrayList())
            {
                AShape found = shape.Id == id ? shape : shape is CShapeGroup ? FindShape(((CShapeGroup)shape).ShapeCollection, id) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static string GetDrawingValue(XPathNavigator node, string path)
        {
            if (drawingNamespaces == null)
            {
                XmlNamespaceManager namespaces = new XmlNamespaceManager(new NameTable());
                namespaces.AddNamespace("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
                drawingNamespaces = namespaces;
            }
            XPathNavigator found = node.SelectSingleNode(path, drawingNamespaces);
            return found == null ? null : found.Value;
        }

        private static double GetDrawingNumber(XPathNavigator node, string path)
        {
            double value;
            return double.TryParse(GetDrawingValue(node, path), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        #endregion

        #region Charts

        private AResource chartLabelPart;
        private Dictionary<string, int> chartLabelCounts = new Dictionary<string, int>();

        /// <summary>
        /// The chart summary list (FactoryConst *_RUN_COLLECTION) of a c:title: the chart's own
        /// title, else by its axis: a series axis gives the z-axis, a category or date axis or a
        /// value axis at the bottom or top the x-axis, any other the y-axis.
        /// </summary>
        public string chartLabelList(XPathNodeIterator title)
        {
            XPathNavigator axis = title.MoveNext() ? title.Current.Clone() : null;
            if (axis == null || !axis.MoveToParent() || axis.LocalName == "chart")
            {
                return FactoryConst.TITLE_RUN_COLLECTION;
            }
            XPathNodeIterator position = axis.SelectChildren("axPos", axis.NamespaceURI);
            string side = position.MoveNext() ? position.Current.GetAttribute("val", "") : "";
            return axis.LocalName == "serAx" ? FactoryConst.ZAXIS_RUN_COLLECTION
                : axis.LocalName != "valAx" || side == "b" || side == "t" ? FactoryConst.XAXIS_RUN_COLLECTION : FactoryConst.YAXIS_RUN_COLLECTION;
        }

        /// <summary>
        /// Sets a chart label run's CCharFormatting member from its a:rPr laid over its paragraph's
        /// a:defRPr (attributes and child elements of the run's own replace the default's).
        /// </summary>
        public void setChartRunFormatting(string name, XPathNodeIterator defRPr, XPathNodeIterator rPr)
        {
            XmlElement merged = null;
            foreach (XPathNodeIterator nodes in new XPathNodeIterator[] { defRPr, rPr })
            {
                XmlDocument document = new XmlDocument();
                if (!nodes.MoveNext())
                {
                    continue;
                }
                document.LoadXml(nodes.Current.OuterXml);
                if (merged == null)
                {
                    merged = document.DocumentElement;
                    continue;
                }
                foreach (XmlAttribute attribute in document.DocumentElement.Attributes)
                {
                    merged.SetAttribute(attribute.Name, attribute.Value);
                }
                foreach (XmlNode child in document.DocumentElement.ChildNodes)
                {
                    for (int i = merged.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        if (merged.ChildNodes[i].Name == child.Name)
                        {
                            merged.RemoveChild(merged.ChildNodes[i]);
                        }
                    }
                    merged.AppendChild(merged.OwnerDocument.ImportNode(child, true));
                }
            }
            if (merged != null)
            {
                setShapeFormatting(name, merged.CreateNavigator().Select("."));
            }
        }

        /// <summary>
        /// The a:p elements of the current chart's next label of that list (in document order, as
        /// the forward pass read them), or "" when it has none.
        /// </summary>
        public string chartLabelText(string listName)
        {
            CChartObject chart = current as CChartObject;
            if (chart != chartLabelPart)
            {
                chartLabelPart = chart;
                chartLabelCounts.Clear();
            }
            int index;
            chartLabelCounts.TryGetValue(listName, out index);
            chartLabelCounts[listName] = index + 1;
            if (chart == null || chart.ChartSummary == null)
            {
                return "";
            }
            chart.ChartSummary.setContextList(listName, null);
            ArrayList labels = chart.ChartSummary.getContextList();
            CChartLabel label = labels == null || index >= labels.Count ? null : labels[index] as CChartLabel;
            return label == null || label.RunCollection == null ? "" : CContainerStream.GetParagraphsXmlString(new ArrayList { label.RunCollection });
        }

        #endregion
    }
}
