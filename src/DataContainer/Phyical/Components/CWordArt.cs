using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// A shape whose text body is WordArt (the same ParaCollection and text as CShape).
    /// </summary>
    public class CWordArt : CShape
    {
        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            plVisitor.VisitWordArt(this, objResource);
        }
    }
}
