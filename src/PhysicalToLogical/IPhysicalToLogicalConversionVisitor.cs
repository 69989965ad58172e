/*
 * Declares one visit method for each of nine kinds of physical drawing component, from connection
 * shapes and plain shapes through WordArt, groups, SmartArt and OLE object summaries to charts.
 * Every method pairs the component with an AResourceWrapper passed as parentWrapper and returns
 * nothing, so an implementation keeps its own results.
 */
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.Factory;

namespace Office12.Excel.PhysicalToLogical
{
    public interface IPhysicalToLogicalConversionVisitor
    {
        void VisitConnectionShape(CConnectionShape connectionShape, AResourceWrapper parentWrapper);
        void VisitShape(CShape shape, AResourceWrapper parentWrapper);
        void VisitTextBox(CTextBox textBox, AResourceWrapper parentWrapper);
        void VisitWordArt(CWordArt wordArt, AResourceWrapper parentWrapper);
        void VisitShapeGroup(CShapeGroup shapeGroup, AResourceWrapper parentWrapper);
        void VisitPicture(CPicture picture, AResourceWrapper parentWrapper);
        void VisitSmartArt(CSmartArt smartArt, AResourceWrapper parentWrapper);
        void VisitOLEObject(COLEObjectSummary oleObject, AResourceWrapper parentWrapper);
        void VisitChart(CChart chart, AResourceWrapper parentWrapper);
    }
}
