using System.Collections;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.ContentStream
{
    public class CContainerStream : AResource
    {
        private ArrayList charRuns;
        private ArrayList paraRuns;

        public ArrayList CharRuns
        {
            get { return charRuns; }
            set { charRuns = value; }
        }

        public ArrayList ParaRuns
        {
            get { return paraRuns; }
            set { paraRuns = value; }
        }
    }
}
