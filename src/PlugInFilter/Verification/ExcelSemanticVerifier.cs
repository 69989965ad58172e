/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace Office12.Excel.PlugInFilter.Verification
{
    public class ExcelSemanticVerifier
    {
        public ExcelSemanticVerifier()
        {
        }
    }
}
