using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi;

namespace Office12.Excel.DataContainer.Document
{
    /// <summary>
    /// Gives the iterator for an element name of the translated stream.
    /// </summary>
    internal class CWriterFactory
    {
        public static AWriterIterator GetIterator(string elementName)
        {
            switch (elementName)
            {
                case "macrosheet":
                    return new CMacroSheetIterator();
            }
            throw new System.Exception(WriterConst.COPYVISITOR_MISMATCH_EXCEPTION);
        }
    }
}
