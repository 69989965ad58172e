/*
 * Physical chart label whose setContext decides which object receives the parser's next content.
 * "CContainerStream" gets a new empty stream. The chart-label collection name gets the label's own
 * RunCollection, created on first use and reused after that. Any other name keeps the value passed
 * in, and every case stores the result in mContextObj.
 */
using System;
using Office12.Excel.DataContainer.Phyical.ContentStream;
using Office12.Excel.Factory;
using Office12.Excel.Common;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CChartLabel : AComponents
    {
        private CContainerStream runCollection;
        public CContainerStream RunCollection
        {
            get
            {
                return runCollection;
            }
            set
            {
                runCollection = value;
            }
        }

        public override void setContext(string contextName, AResource value)
        {
            if (contextName.Equals("CContainerStream"))
            {
                value = new CContainerStream();
            }
            else if (contextName.Equals(FactoryConst.CHART_LABEL_COLLECTION))
            {
                if (this.runCollection == null)
                {
                    this.runCollection = new CContainerStream();
                }
                value = this.runCollection;
            }
            mContextObj = value;
        }     

    }


}
