using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.Factory;

namespace Office12.Excel.PhysicalToLogical
{
    public interface IPhysicalToLogicalConversionVisitor
    {
        void VisitConnectionShape(CConnectionShape connectionShape, AResourceWrapper parentWrapper);
    }
}
