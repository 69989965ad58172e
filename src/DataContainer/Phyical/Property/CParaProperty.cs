/*
 * One paragraph of a text body: its paragraph formatting and its run list. The visitor reads a
 * CParaFormatting entry in that list as a line break and any other run as formatted text.
 */
using System.Collections;
using Office12.Excel.DataContainer.Phyical.Formatting;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Property
{
    public class CParaProperty : AResource
    {
        private CParaFormatting paraFormatting;
        private ArrayList runCollection;

        public CParaFormatting ParaFormatting
        {
            get { return paraFormatting; }
            set { paraFormatting = value; }
        }

        public ArrayList RunCollection
        {
            get { return runCollection; }
            set { runCollection = value; }
        }
    }
}
