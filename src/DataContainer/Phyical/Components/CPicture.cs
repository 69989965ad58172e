/*
 * A picture shape whose only behavior is dispatch: Accept hands itself and the resource wrapper to
 * the visitor's VisitPicture.
 */
using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CPicture : AShape
    {
        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            plVisitor.VisitPicture(this, objResource);
        }
    }
}
