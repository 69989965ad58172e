/*
 * Converts an Open XML spreadsheet package by unzipping it to a folder and running its XML parts
 * through compiled XSLT stylesheets. Each filemap rule in a mapping config pairs a content or
 * relationship type with a stylesheet. Parts matching a rule, found in [Content_Types].xml or in a
 * .rels file, are transformed with a shared CDataManager passed in as the urn:DataManager
 * extension object. The forward pass loads part data into the data manager's resource tree and
 * follows each part's relationships recursively; the backward pass rewrites each part file in
 * place from the transform output. Intialize must run first, then ServiceForward, which sets the
 * extraction folder and parent part path that backward path resolution reuses.
 */
using ResourceManager;
using SDLZipUtil;
using SdlOffice12PasswordVerifier;
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Office12.Excel.DataContainer;
using Office12.Excel.DataContainer.Phyical;
using Office12.Excel.Factory;
using Office12.Excel.Parser;
using Office12.Excel.PlugInFilter.Exceptions;
namespace Office12.Excel.FilterControllerFramework
{
    /// <summary>
    /// Holds the state for one package: the extraction folder, the last top-level part path, and
    /// the data manager that every stylesheet writes into or reads from.
    /// </summary>
    public class OfficeController
    {
        /// <summary>
        /// Set only by Extract, with backslashes turned into forward slashes; while it is null,
        /// IsInsideZipFolder rejects every path.
        /// </summary>
        private string m_ZipFolderPath = null;
		private AResource m_PhysicalCollection = null;
        private string m_FileName;
        /// <summary>
        /// Holds the last PartName loaded in the forward pass. Its first segment resolves "../"
        /// targets, e.g. "/xl/worksheets/sheet1.xml" gives "xl".
        /// </summary>
        private string zipParentFolderPath;
        /// <summary>
        /// Every Rule that AddRules builds is appended here, across both passes and all recursive
        /// calls.
        /// </summary>
        ArrayList m_ForwardRule = null;
        CDataManager m_DataManager;
        XMLParser m_ConfigParser;
        AFilterFactory m_Factory;
        private ZipUtils m_zipUtil=null;
        ResourceManager.Resourcer rcManager=null;
        XsltSettings m_settings;
        EmbeddedXslResolver m_resolver;
        /// <summary>
        /// Static, so a stylesheet compiled by one controller is reused by every later instance in
        /// the process.
        /// </summary>
        public static Hashtable m_XslTransformTable = null;

        /// <summary>
        /// Builds the factory and a root physical collection, then makes that collection both the
        /// data manager's Root and its Current, so the first transform starts at the root.
        /// XsltSettings(true, true) enables the document() function and embedded script in
        /// stylesheets.
        /// </summary>
        public void Intialize(string fileName)
		{
			m_FileName = fileName;
			m_Factory = new Office12.Excel.Factory.ExcelFilterFactory();
			PhysicalCollection = m_Factory.getAbstractResource("physicalCollection");
			m_DataManager = new CDataManager();
			m_DataManager.Factory = m_Factory;
			m_DataManager.PhysicalCollection = PhysicalCollection;
			PhysicalCollection.setRoot(true);
			m_DataManager.Root = PhysicalCollection;
			m_DataManager.Current = PhysicalCollection;
            rcManager = new ResourceManager.Resourcer(ResourceManager.LoadMethod.FromCallingCode);
            m_settings = new XsltSettings(true, true);
            m_resolver = new EmbeddedXslResolver();
		}

        /// <summary>
        /// Extraction must come first because part paths are built from ZipFolderPath. Parts are
        /// then matched by Override ContentType and located through their PartName.
        /// </summary>
        public void ServiceForward()
        {
            Extract();
            IterateContentType("//root/forward/filemap", false, ZipFolderPath + "\\[Content_Types].xml", "ns:Types/ns:Override[@ContentType='", "PartName");
        }

        /// <summary>
        /// Relies on a folder already extracted by ServiceForward. It matches the same content
        /// types but uses the backward filemaps, which rewrite files instead of loading them.
        /// </summary>
        public void serviceBackward()
        {
            IterateContentType("//root/backward/filemap", true, ZipFolderPath + "\\[Content_Types].xml", "ns:Types/ns:Override[@ContentType='", "PartName");
        }

        /// <summary>
        /// The mapping config is parsed again on every call, including the nested calls made for
        /// .rels files. For each filemap under xslFileNamesPath, it builds an XPath from filterStr
        /// and the rule's type and selects the matching nodes in the document at filePath. Each
        /// match is then loaded or updated with that rule's stylesheet. The same argument list, and
        /// so the same data manager, is shared by all transforms in the call.
        /// </summary>
        private void IterateContentType(string xslFileNamesPath,bool isUpdate,string filePath, string filterStr, string pathAttributeName)
        {
            if(m_ConfigParser==null)
            {
                m_ConfigParser = new XMLParser();
            }
            m_ConfigParser.Parse("Excel_XML_XSL_Mapping_Config.xml",true);
            XMLParser typeContentParser = new XMLParser();
            typeContentParser.Parse(filePath,false); 
            
            XsltArgumentList argsList = new XsltArgumentList();
            argsList.AddExtensionObject("urn:DataManager", m_DataManager);
            XslCompiledTransform stylesheetScript=null;
            XPathNodeIterator partNodes = null;
            Rule rule = null;
            string keyString=null;
            XPathNodeIterator fileMapNodes = m_ConfigParser.Navigator.Select(xslFileNamesPath, m_ConfigParser.NsManager);
            foreach (XPathNavigator fileMap in fileMapNodes)
            {
                rule = AddRules(fileMap);
                // For example, filterStr "ns:Relationships/ns:Relationship[@Type='" with type
                // "…/vmlDrawing" gives "ns:Relationships/ns:Relationship[@Type='…/vmlDrawing']".
                keyString = filterStr + rule.FileType + "']";
                partNodes = typeContentParser.Navigator.Select(keyString, typeContentParser.NsManager);
                foreach (XPathNavigator child in partNodes)
                {
                    // Looked up for each node, but GetXslTransform compiles a given name only once
                    // per process.
                    stylesheetScript = GetXslTransform(rule.XslFile);
                    if (!isUpdate)
                        LoadDocumentFile(argsList, stylesheetScript, child, pathAttributeName, rule.FileType);
                    else
                        UpdateDocumentFile(argsList, stylesheetScript, child);
                    stylesheetScript = null;
                }
            }
            argsList = null;
            fileMapNodes = null;
            typeContentParser = null;
            GC.Collect();
        }

        /// <summary>
        /// Resolves the part's file path, transforms the file into a memory buffer, and replaces
        /// the file with that output. If the current resource holds relationships, it first
        /// rewrites the part's .rels file through writerelationship.xsl. It then runs the backward
        /// pass on the related parts through SetRelationsTable.
        /// </summary>
        private void UpdateDocumentFile(XsltArgumentList argsList, XslCompiledTransform xslTransform, XPathNavigator child)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                FileStream writer=null;
                try
                {
                    // Content-types Override nodes carry PartName, while Relationship nodes carry
                    // Target, so either attribute can hold the path.
                    string tpath = "";
                        if (string.IsNullOrEmpty(child.GetAttribute("PartName", "")))
                            tpath = child.GetAttribute("Target", "");
                        else
                        tpath = child.GetAttribute("PartName", "");

                    int strPos = tpath.LastIndexOf("/");
                    string fileType = child.GetAttribute("ContentType", "");
                    string strFileName = tpath.Substring(strPos + 1);
                    // The prefixes keep chartsheet and macrosheet names apart from a worksheet
                    // with the same file name, e.g. sheet1.xml becomes ChartSheet_sheet1.xml.
                    if (fileType.Equals("application/vnd.openxmlformats-officedocument.spreadsheetml.chartsheet+xml"))
                        m_DataManager.FileName = "ChartSheet_" + strFileName;                          
                    else if(fileType.Equals("application/vnd.ms-excel.macrosheet+xml"))
                        m_DataManager.FileName = "macrosheets_" + strFileName;
                    else
                        m_DataManager.FileName = strFileName;
                    XmlDocument xpathDoc = new XmlDocument();
                    xpathDoc.PreserveWhitespace = true;
                    string path="";
                    // A "../" target is resolved against the first segment of the last top-level
                    // part. With parent "/xl/worksheets/sheet1.xml" and target
                    // "../drawings/drawing1.xml", this gives ZipFolderPath +
                    // "/xl/drawings/drawing1.xml".
                    if (tpath.Contains("../"))
                    {
                        string[] parts = zipParentFolderPath.Split(new string[1] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                        path = ZipFolderPath + "/" + parts[0] + tpath.Substring(2);
                    }
                    else
                    {
                        path = ZipFolderPath + tpath;
                    }
                    // Rejects any resolved path whose full form leaves the extraction folder,
                    // before the file is read or later overwritten.
                    EnsureInsideZipFolder(path);
                    xpathDoc.Load(path);
                    // Sheet references in a chart are updated in the XML before the stylesheet
                    // sees it.
                    if (fileType.Equals("application/vnd.openxmlformats-officedocument.drawingml.chart+xml"))
                    {
                        UpdateSheetReferencesInChart(xpathDoc);
                    }
                    
                    xslTransform.Transform(xpathDoc, argsList, buffer);
                    if (m_DataManager.Current.RelationsTable != null)
                    {
                        XslCompiledTransform relsTransform = GetXslTransform("writerelationship.xsl");
                        string relsPath = GetRelsFilePath(path);
                        EnsureInsideZipFolder(relsPath);
                        xpathDoc.PreserveWhitespace = true;
                        xpathDoc.Load(relsPath);
                        MemoryStream relsBuffer = new MemoryStream();
                        relsTransform.Transform(xpathDoc, argsList, relsBuffer);

                        // File.OpenWrite does not truncate, so the file is deleted first;
                        // otherwise a shorter output would leave old bytes at the end.
                        File.Delete(relsPath);
                        FileStream relsWriter = File.OpenWrite(relsPath);
                        relsWriter.Write(relsBuffer.ToArray(), 0, (int)relsBuffer.Length);
                        relsWriter.Flush();
                        relsWriter.Close();

                        // Recurses into the related parts, restoring Current afterwards. The table
                        // it builds from the rewritten .rels then replaces the current resource's
                        // table.
                        Hashtable relationsTable = SetRelationsTable(path);
                        File.Delete(path);
                        writer = File.OpenWrite(path);
                        writer.Write(buffer.ToArray(), 0, (int)buffer.Length);

                        relsBuffer.Flush();
                        relsBuffer.Close();
                        relsBuffer.Dispose();
                        writer.Flush();
                        writer.Close();

                        if(relationsTable != null && m_DataManager.Current != null)
                            m_DataManager.Current.RelationsTable = relationsTable;     
                    }
                    // Writes the final content of the part; the writer opened here is closed in
                    // the finally block.
                    File.Delete(path);
                    writer = File.OpenWrite(path);
                    writer.Write(buffer.ToArray(), 0, (int)buffer.Length);
                }
                catch (Exception ex)
                {
                    // Surfaces the wrapped exception, such as one thrown inside an extension
                    // object during Transform, instead of its wrapper.
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    throw;
                }
                finally
                {
                    buffer.Flush();
                    buffer.Close();
                    buffer.Dispose();
                    if (writer != null)
                    {
                        writer.Flush();
                        writer.Close();
                    }
                }
            }
               
        }

        /// <summary>
        /// Any extraction failure is treated as a possibly protected file.
        /// CheckPasswordProtectedFile always throws, so a failed extraction never returns normally.
        /// </summary>
        private void Extract()
        {
            try
            {
                if(m_zipUtil==null)
                    m_zipUtil= new ZipUtils();
                this.m_ZipFolderPath = m_zipUtil.Extract(this.m_FileName);
                // Normalises the separators so the folder path joins cleanly with part names,
                // which always use "/".
                this.m_ZipFolderPath = m_ZipFolderPath.Replace(@"\", "/");
            }
            catch (System.Exception)
            {
                CheckPasswordProtectedFile(m_FileName);
            }            
        }

        /// <summary>
        /// Always throws, with the verifier's message for whatever result it reports.
        /// </summary>
        private void CheckPasswordProtectedFile(string fileName)
        {
            PasswordVerifier verifier = new PasswordVerifier();
            PasswordVerifier.VerifierResult err = verifier.ValidateFile(fileName);
            throw new Exception(verifier.GetErrorMessage(err));
        }

        /// <summary>
        /// Removes the extracted folder; it does nothing if extraction never set the path.
        /// </summary>
        public void Delete()
        {
            if (m_zipUtil == null)
                m_zipUtil = new ZipUtils();
            if(!string.IsNullOrEmpty(this.m_ZipFolderPath))
            m_zipUtil.delete(this.m_ZipFolderPath);
        }

        /// <summary>
        /// Resolves the part's path, transforms it, and throws away the text output, because the
        /// data reaches the model through the data manager extension object. It then loads related
        /// parts recursively through GetRelationsTable. Finally, it attaches the current resource
        /// according to the rule's type.
        /// </summary>
        private void LoadDocumentFile(XsltArgumentList argsList, XslCompiledTransform xslTransform, XPathNavigator child, 
                                    string pathAttributeName, string fileMapType)
        {
            StringWriter buffer = null;
            XmlDocument xpathDoc = null;
            Hashtable relationsTable = null;
            try
            {
                buffer = new StringWriter();
                string tpath = child.GetAttribute(pathAttributeName, "");
                string path;
                // Only top-level parts come through PartName, so this records the parent that
                // later "../" relationship targets are resolved against.
                if (pathAttributeName.Equals("PartName"))
                {
                    zipParentFolderPath = tpath;
                    path = ZipFolderPath + tpath;
                }
                else if (tpath.Contains("../"))
                {
                    string[] parts = zipParentFolderPath.Split(new string[1] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                    path = ZipFolderPath + "/" + parts[0] + tpath.Substring(2);
                }
                else
                {
                    path = ZipFolderPath + tpath;
                }
                EnsureInsideZipFolder(path);
                xpathDoc = new XmlDocument();
                xpathDoc.PreserveWhitespace = true;
                xpathDoc.Load(path);
                int indexOfSlash = tpath.LastIndexOf("/");
                string strSheetName = tpath.Substring(indexOfSlash + 1);
                // Chooses the prefix by folder name in the path, unlike UpdateDocumentFile, which
                // chooses it by content type.
                if (tpath.Contains("chartsheets"))
                {
                    m_DataManager.StrSheetname = "ChartSheet_" + strSheetName;
                }
                else if (tpath.Contains("macrosheets"))
                {
                    m_DataManager.StrSheetname = "macrosheets_" + strSheetName;
                }
                else
                {
                    m_DataManager.StrSheetname = strSheetName;
                }
                xslTransform.Transform(xpathDoc, argsList, buffer);
                // Recurses into the part's .rels file, if one exists, restoring Current before
                // returning.
                relationsTable = GetRelationsTable(path);
                if (relationsTable != null && m_DataManager.Current != null)
                    m_DataManager.Current.RelationsTable = relationsTable;

                // A VML drawing is added to the set table only when the current resource already
                // has a context table.
                if (fileMapType.Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing") && m_DataManager.Current != null && m_DataManager.Current.getContextTable() != null)
                {
                    m_DataManager.addCurrentToSetTable(strSheetName, "VMLDRAWCOL");
                }

                if (fileMapType.Equals("application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml") && m_DataManager.Current != null)
                {
                    m_DataManager.addToParent(strSheetName);
                }

                if (fileMapType.Equals("application/vnd.openxmlformats-officedocument.drawing+xml") && m_DataManager.Current != null)
                {
                    m_DataManager.addToParent(strSheetName);
                }

                // Builds absolute references from the chart XML against the current resource
                // before the chart is attached to its parent.
                if (fileMapType.Equals("application/vnd.openxmlformats-officedocument.drawingml.chart+xml") && m_DataManager.Current != null)
                {
                    CChartObjectIterator chartObjectIterator = new CChartObjectIterator();
                    chartObjectIterator.BuildAbsoluteReferences(xpathDoc.CreateNavigator(), m_DataManager.Current);
                    m_DataManager.addToParent(strSheetName);
                }

                if (fileMapType.Equals("application/vnd.openxmlformats-officedocument.drawingml.diagramData+xml") && m_DataManager.Current != null)
                {
                    m_DataManager.addToParent(strSheetName);
                }

                if (fileMapType.Equals("application/vnd.openxmlformats-officedocument.drawingml.chartshapes+xml") && m_DataManager.Current != null)
                {
                    m_DataManager.addToParent(strSheetName);
                }
            }
            catch (XsltException)
            {
                throw new ExcelException(ExceptionConst.INVALID_FILE_FORMAT);
            }
            catch (Exception)
            {
                throw new ExcelException(ExceptionConst.CORRUPT_FILE_FORMAT);
            }
            finally
            {
                xpathDoc = null;
                relationsTable = null;
                buffer.Flush();
                buffer.Close();
                buffer.Dispose();
                GC.Collect();
            }            
        }

        /// <summary>
        /// Compiles a stylesheet from a file path with debugging enabled and the standard URL
        /// resolver, bypassing both the embedded resources and the cache.
        /// </summary>
        private static XslCompiledTransform GetXslTransformDebug(string xsltpath)
        {
            XslCompiledTransform tr2 = new XslCompiledTransform(true);
            XsltSettings st = new XsltSettings(true, true);
            tr2.Load(xsltpath,st,new XmlUrlResolver());
            return tr2;
        }

        /// <summary>
        /// Compares full paths without regard to case. The root gets a trailing separator, so a
        /// folder such as "C:\tmp\x" does not match "C:\tmp\x2\a.xml".
        /// </summary>
        private bool IsInsideZipFolder(string path)
        {
            if (string.IsNullOrEmpty(ZipFolderPath))
                return false;
            string root = Path.GetFullPath(ZipFolderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private void EnsureInsideZipFolder(string path)
        {
            if (!IsInsideZipFolder(path))
                throw new ExcelException(ExceptionConst.INVALID_FILE_FORMAT);
        }

        /// <summary>
        /// Returns null when the part has no .rels file or that file lies outside the extraction
        /// folder. Otherwise it saves Current, runs the forward pass on the relationship targets,
        /// and restores Current. It then returns the relationships keyed by Id; a duplicate Id
        /// makes Hashtable.Add throw.
        /// </summary>
        private Hashtable GetRelationsTable(string filePath)
        {
            string path = GetRelsFilePath(filePath);
            if (!File.Exists(path) || !IsInsideZipFolder(path))
            {
                return null;
            }
            Hashtable relationsTable = new Hashtable();
            XMLParser parser = new XMLParser();
            parser.Parse(path, false);
            AResource current = m_DataManager.Current;            
            IterateContentType("//root/forward/filemap", false, path, "ns:Relationships/ns:Relationship[@Type='", "Target");
            XPathNodeIterator nodeIterator = parser.Navigator.Select("ns:Relationships/ns:Relationship", parser.NsManager);
            m_DataManager.Current = current;
            foreach (XPathNavigator nav in nodeIterator)
            {
                relationsTable.Add(nav.GetAttribute("Id", ""), new CRelation(nav.GetAttribute("Id", ""), nav.GetAttribute("Type", ""), nav.GetAttribute("Target", ""), nav.GetAttribute("TargetMode", "")));
            }
            return relationsTable;
        }

        /// <summary>
        /// Same as GetRelationsTable, except the nested pass uses the backward filemaps and
        /// rewrites the related files.
        /// </summary>
        private Hashtable SetRelationsTable(string filePath)
        {
            string path = GetRelsFilePath(filePath);
            if (!File.Exists(path) || !IsInsideZipFolder(path))
            {
                return null;
            }
            Hashtable relationsTable = new Hashtable();
            XMLParser parser = new XMLParser();
            parser.Parse(path, false);
            AResource current = m_DataManager.Current;
            IterateContentType("//root/backward/filemap", true, path, "ns:Relationships/ns:Relationship[@Type='", "Target");
            XPathNodeIterator nodeIterator = parser.Navigator.Select("ns:Relationships/ns:Relationship", parser.NsManager);
            m_DataManager.Current = current;
            foreach (XPathNavigator nav in nodeIterator)
            {
                relationsTable.Add(nav.GetAttribute("Id", ""), new CRelation(nav.GetAttribute("Id", ""), nav.GetAttribute("Type", ""), nav.GetAttribute("Target", ""), nav.GetAttribute("TargetMode", "")));
            }
            return relationsTable;
        }

        /// <summary>
        /// Takes the rule's type and stylesheet name from the filemap's "type" and "xslt"
        /// attributes; a missing attribute yields an empty string.
        /// </summary>
        private Rule AddRules(XPathNavigator filemap)
        {
            string fileType = filemap.GetAttribute("type","");
            string xslFileName = filemap.GetAttribute("xslt",""); 
            Rule rule = new Rule(fileType, xslFileName);
            if (m_ForwardRule == null)
            {
                m_ForwardRule = new ArrayList();
            }
            m_ForwardRule.Add(rule);
            return rule;
        }

        /// <summary>
        /// On a cache miss, the stylesheet is read from embedded resources by name, compiled with
        /// debugging enabled, and stored under that exact name. Includes and imports go through
        /// EmbeddedXslResolver.
        /// </summary>
        private XslCompiledTransform GetXslTransform(string xsltpath)
        {
            XmlTextReader reader = null;
            try
            {
                XslCompiledTransform xt;
                if (m_XslTransformTable != null && m_XslTransformTable.Contains(xsltpath))
                {
                    xt = (XslCompiledTransform)m_XslTransformTable[xsltpath];
                }
                else
                {
                    if (m_XslTransformTable == null)
                    {
                        m_XslTransformTable = new Hashtable();
                    }
                    xt = new XslCompiledTransform(true);
                    reader = rcManager.LoadXSL_For_TextReader(xsltpath);
                    xt.Load(reader, m_settings, m_resolver);
                    reader.Close();
                    m_XslTransformTable.Add(xsltpath, xt);
                }
                return xt;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

        }
        /// <summary>
        /// Moves to the first child of the ChartObjectCollection table and updates the chart's
        /// references only when that child is a CHART_OBJECT_NEW object. Both paths leave Current
        /// at the root.
        /// </summary>
        private void UpdateSheetReferencesInChart(XmlDocument xpathDoc)
        {
            if (m_DataManager == null)
            {
                return;
            }
            m_DataManager.moveToRoot();
            m_DataManager.refTableContext("ChartObjectCollection");
            m_DataManager.moveToTableChild();
            if (m_DataManager.Current == null || !m_DataManager.isItCurrentObject("CHART_OBJECT_NEW"))
            {
                m_DataManager.moveToRoot();
                return;
            }
            CChartObjectIterator chartObjectIterator = new CChartObjectIterator();
            chartObjectIterator.UpdateAbsoluteReferences(xpathDoc.CreateNavigator(), m_DataManager.Current);
            m_DataManager.moveToRoot();
       }

        /// <summary>
        /// Inserts "/_rels" before the last slash and appends ".rels", e.g.
        /// ".../xl/worksheets/sheet1.xml" becomes ".../xl/worksheets/_rels/sheet1.xml.rels". A path
        /// with no slash makes Insert throw.
        /// </summary>
        private static string GetRelsFilePath(string filePath)
        {
            int index = filePath.LastIndexOf("/");
            return filePath.Insert(index, "/_rels") + ".rels";
        }

        #region Properties
        public string ZipFolderPath
        {
            get
            {
                return m_ZipFolderPath;
            }
        }

        public AResource PhysicalCollection
        {
            get
            {
                return m_PhysicalCollection;
            }
            set
            {
                m_PhysicalCollection = value;
            }
        }
        #endregion   

        /// <summary>
        /// Resolves stylesheet includes and imports by taking the URI's file name and loading the
        /// embedded resource with that name. It returns null when there is no URI.
        /// </summary>
        class EmbeddedXslResolver : XmlUrlResolver
        {
            public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
            {
                Stream entity = null;
                if ((absoluteUri != null) && !string.IsNullOrEmpty(absoluteUri.AbsoluteUri))
                {
                    Resourcer rcManager = new Resourcer(LoadMethod.FromCallingCode);
                    string path = Path.GetFileName(absoluteUri.AbsoluteUri);
                    entity = rcManager.LoadXSL_For_Stream(path);
                }
                return entity;
            }
        }
    }    
    
    /// <summary>
    /// Pairs a content or relationship type with the name of the stylesheet that handles it. The
    /// two-argument constructor leaves LoadPriority at zero.
    /// </summary>
    public class Rule
    {
        private string m_fileType;
        private string m_xslFile;
        private int m_loadPriority;

        public string FileType
        {
            get { return m_fileType; }
            set { m_fileType = value; }
        }

        public string XslFile
        {
            get { return m_xslFile; }
            set { m_xslFile = value; }
        }

        public int LoadPriority
        {
            get { return m_loadPriority; }
            set { m_loadPriority = value; }
        }

        public Rule()
        {
        }

        public Rule(string fileType, string xslFileName)
        {
            this.FileType = fileType;
            this.XslFile = xslFileName;
        }
    }          
}
