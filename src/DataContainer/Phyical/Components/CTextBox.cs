using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// A shape whose text body is a text box (the same ParaCollection and text as CShape).
    /// </summary>
    public class CTextBox : CShape
    {
        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            plVisitor.VisitTextBox(this, objResource);
        }
    }
}
