using System.Collections;
using Office12.Excel.DataContainer.Phyical.ContentStream;
using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CShape : AShape
    {
        private ArrayList paraCollection;

        /// <summary>
        /// The text body: one CContainerStream whose ParaRuns are the paragraphs.
        /// </summary>
        public ArrayList ParaCollection
        {
            get { return paraCollection; }
            set { paraCollection = value; }
        }

        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            plVisitor.VisitShape(this, objResource);
        }

        /// <summary>
        /// The a:p elements of the text body.
        /// </summary>
        public override string GetXmlString()
        {
            return CContainerStream.GetParagraphsXmlString(paraCollection);
        }
    }
}
