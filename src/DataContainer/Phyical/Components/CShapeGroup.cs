/*
 * A shape that nests other shapes in ShapeCollection. Accept dispatches to VisitShapeGroup and
 * passes only the group itself, so any walk into its members is left to the visitor.
 */
using System.Collections;
using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CShapeGroup : AShape
    {
        private ArrayList shapeCollection;

        /// <summary>
        /// The group's members in document order.
        /// </summary>
        public ArrayList ShapeCollection
        {
            get { return shapeCollection; }
            set { shapeCollection = value; }
        }

        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            plVisitor.VisitShapeGroup(this, objResource);
        }
    }
}
