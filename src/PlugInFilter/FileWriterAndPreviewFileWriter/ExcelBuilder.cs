#region Using Directive
using System;
using System.Collections;
using System.IO;
using System.Xml.XPath;
using System.Xml;
using System.Text;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.Factory;
using Office12.Excel.DataContainer.Document;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi;

#endregion
namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    /// <summary>
    /// This class iterates the segmented xml and build the c#.net object model
    /// </summary>
    public class ExcelBuilder
    {
        private CDocumentCollectionWrapper mWrapperCollection;
        private ExcelFilterFactory mFactory;
        public ArrayList tempWorkSheetListForPreview;
        public ArrayList tempChartSheetListForPreview;
        /// <summary>
        /// This method iterates the child element of the xml and rebuild the CNetObject in memory.
        /// </summary>
        /// <param name="nav">nav-xpath navigator</param>
		private void IterateChildren(XPathNavigator nav)
		{
			// Only element children are visited; text, comments and processing instructions
			// between them are ignored.
			XPathNodeIterator iterChildren = nav.SelectChildren(XPathNodeType.Element);
			while(iterChildren.MoveNext())
			{
				AWriterIterator writerObj;
				// Each element name selects its own iterator, and every iterator receives the same
				// root collection as parent, so all top-level elements attach to one document.
				writerObj = CWriterFactory.GetIterator(iterChildren.Current.Name);
				// The "After" and "Before" labels in these two log lines are the reverse of where
				// they run.
				Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelBuilder::" + iterChildren.Current.Name + " IterateChildren : After BuildObj()");
				writerObj.BuildObj(mWrapperCollection,iterChildren.Current, mFactory);
				Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelBuilder:: IterateChildren : Before BuildObj()");
			}
		}
        /// <summary>
        /// This method build the XML wrapper collection.
        /// </summary>
        /// <param name="xmlString">xmlString-XML String</param>
		public void buildWrapperCollection(string xmlString)
		{
			MemoryStream inputStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString));
			XmlTextReader txtReader = new XmlTextReader(inputStream);
			// Clearing the resolver stops the reader from fetching external DTDs or entities named
			// in the XML.
			txtReader.XmlResolver = null;
			// Whitespace is preserved so that spacing inside cell text survives the round trip
			// into the translated file.
			XPathDocument doc = new XPathDocument(txtReader,System.Xml.XmlSpace.Preserve);
			XPathNavigator nav = doc.CreateNavigator();
			// Moves from the document root onto the top element, so IterateChildren walks that
			// element's children.
			nav.MoveToFirstChild();
			mFactory = new ExcelFilterFactory();
			// A new collection is created on every call, so any collection returned earlier by
			// getWrapperCollection is not updated by a later build.
			mWrapperCollection = new CDocumentCollectionWrapper();
			Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelBuilder:: IterateChildren : Before IterateChildren()"); 
            IterateChildren(nav);
			Logging.LogMessageToFile(WriterImpl.isLoggingRequired, WriterImpl.logFilePath, "CExcelBuilder:: IterateChildren : After IterateChildren()");  
		}
		/// <summary>
		/// This method gives the wrapper collection.
		/// </summary>
		/// <remarks>CDocumentCollectionWrapper</remarks>
		public CDocumentCollectionWrapper getWrapperCollection()
		{
			// Null until buildWrapperCollection has run.
			return mWrapperCollection;
		}
		/// <summary>
		/// This method sets the WorkSheetList for Preview.
		/// </summary>
		/// <param name="list">list</param>
		public void SetWorkSheetListForPreview(ArrayList list)
		{
			tempWorkSheetListForPreview = list;
		}
		/// <summary>
		/// This method sets the ChartSheetList for Preview.
		/// </summary>
		/// <param name="list">list</param>
		public void SetChartSheetListForPreview(ArrayList list)
		{
			tempChartSheetListForPreview = list;
		}
	}
}
