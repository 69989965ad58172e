namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CShapeGroup : AShape
    {
    }
}
