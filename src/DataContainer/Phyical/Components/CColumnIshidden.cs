/*
 * An AComponents subclass that adds no members to its base.
 */
namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CColumnIshidden : AComponents
    {
    }
}
