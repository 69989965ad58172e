/*
 * A second run kind that adds nothing beyond ACharRun's character property.
 */
namespace Office12.Excel.DataContainer.Phyical.ContentStream
{
    public class CInsert : ACharRun
    {
    }
}
