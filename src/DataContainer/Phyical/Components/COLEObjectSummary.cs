using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// An OLE object of a sheet; its Id is FactoryConst.OLE_KEY_CONSTANT with the shape id.
    /// </summary>
    public class COLEObjectSummary : AShape
    {
        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            plVisitor.VisitOLEObject(this, objResource);
        }
    }
}
