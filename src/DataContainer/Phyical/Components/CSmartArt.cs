/*
 * A SmartArt shape carrying an Rdm string and an ArrayList of SmartArtData. Both properties store
 * whatever they are given, and Accept passes the object and the resource wrapper on to
 * VisitSmartArt.
 */
using System.Collections;
using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CSmartArt : AShape
    {
        private string rdm;
        private ArrayList smartArtData;

        public string Rdm
        {
            get { return rdm; }
            set { rdm = value; }
        }

        public ArrayList SmartArtData
        {
            get { return smartArtData; }
            set { smartArtData = value; }
        }

        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            plVisitor.VisitSmartArt(this, objResource);
        }
    }
}
