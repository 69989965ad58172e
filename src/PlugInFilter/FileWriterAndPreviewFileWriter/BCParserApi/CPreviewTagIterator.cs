using System.Xml.XPath;
using Office12.Excel.Factory;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter.BCParserApi
{
    /// <summary>
    /// The marker WriterImpl puts in the sheet that the preview shows.
    /// </summary>
    internal class CPreviewTagIterator : AWriterIterator
    {
        public override void BuildObj(AResourceWrapper parentObj, XPathNavigator navObj, AFilterFactory factory)
        {
            parentObj.IsForPreview = true;
        }
    }
}
