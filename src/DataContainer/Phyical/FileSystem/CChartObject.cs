using System.Collections;
using Office12.Excel.DataContainer.Phyical.Components;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CChartObject : AFileSystem
    {
        private ArrayList absoluteReferenceList;
        private CChartsummary chartSummary;

        public ArrayList AbsoluteReferenceList
        {
            get { return absoluteReferenceList; }
            set { absoluteReferenceList = value; }
        }

        public CChartsummary ChartSummary
        {
            get { return chartSummary; }
            set { chartSummary = value; }
        }
    }
}
