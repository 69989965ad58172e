namespace Office12.Excel.PlugInFilter.FileParser
{
    /// <summary>
    /// The service controller type of the filter factory, which hands none out.
    /// </summary>
    public class CDocumentParser
    {
    }
}
