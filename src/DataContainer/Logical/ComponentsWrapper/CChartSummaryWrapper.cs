/*
 * Keeps a chart's text as four separate run lists: one for the title and one for each of the x, y
 * and z axes. Each list is an untyped ArrayList that starts null, and the class overrides no
 * Accept method.
 */
using System.Collections;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CChartSummaryWrapper : AComponentsWrapper
    {
        private ArrayList titleRunCollection;
        private ArrayList xAxisRunCollection;
        private ArrayList yAxisRunCollection;
        private ArrayList zAxisRunCollection;

        public ArrayList TitleRunCollection
        {
            get { return titleRunCollection; }
            set { titleRunCollection = value; }
        }

        public ArrayList XAxisRunCollection
        {
            get { return xAxisRunCollection; }
            set { xAxisRunCollection = value; }
        }

        public ArrayList YAxisRunCollection
        {
            get { return yAxisRunCollection; }
            set { yAxisRunCollection = value; }
        }

        public ArrayList ZAxisRunCollection
        {
            get { return zAxisRunCollection; }
            set { zAxisRunCollection = value; }
        }
    }
}
