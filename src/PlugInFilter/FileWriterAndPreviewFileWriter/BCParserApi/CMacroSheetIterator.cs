using System;
using Office12.Excel.Factory;
using System.Xml.XPath;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Logical.Sheet;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
	/// <summary>
	/// This class reconstructs the .Net object model for Macro sheet element
	/// </summary>
	internal class CMacroSheetIterator : AWriterIterator
	{
		/// <summary>
		/// This method reconstructs the .Net object model for CMacroSheetIterator
		/// </summary>
		/// <param name="parentObj">parentObj</param>
		/// <param name="navObj">navObj</param>
		/// <param name="factory">factory</param>
		public override void BuildObj(AResourceWrapper parentObj,XPathNavigator navObj, AFilterFactory factory)
		{
			// The check compares the exact runtime type name, so a subclass of
			// CDocumentCollectionWrapper is rejected too.
			if(parentObj.GetType().Name.Equals("CDocumentCollectionWrapper"))
			{
				CDocumentCollectionWrapper docObj = (CDocumentCollectionWrapper)parentObj;
				// The collection is created lazily on the first macro sheet, so it stays null when
				// the document has none.
				if(docObj.MacroSheetCollection == null)
                {
					docObj.MacroSheetCollection = new System.Collections.ArrayList();
                }
				CMacroSheetWrapper macrosheetObj = (CMacroSheetWrapper)factory.getWrapper("CMacroSheetWrapper");
				// Children are built before the sheet is added, so a failure while iterating
				// leaves the collection without a partial sheet.
				IterateComponentList(macrosheetObj,navObj,factory);
				docObj.MacroSheetCollection.Add(macrosheetObj); 
			}
			else
            {
				// Raised when a macro sheet element appears under anything other than the document
				// collection.
				throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
            }
		}
	}
}
