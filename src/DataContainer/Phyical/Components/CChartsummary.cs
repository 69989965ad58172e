/*
 * Holds the text runs of a chart's title and its X, Y and Z axis titles as four untyped lists that
 * start null. Lists arrive by name through setContextList, which renames the factory's constants
 * to this class's property names before handing them to the base setContextList.
 */
using System.Collections;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// A chart's title and axis titles, each a list of CChartLabel in document order.
    /// </summary>
    public class CChartsummary : AComponents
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

        /// <summary>
        /// The FactoryConst names TITLE/XAXIS/YAXIS/ZAXIS_RUN_COLLECTION name the label lists.
        /// </summary>
        public override void setContextList(string listName, ArrayList listValue)
        {
            // The conditions are tried in order and the first equal constant wins. The string
            // comparison is ordinal and case-sensitive, and a name matching none of the four is
            // passed on as it came.
            listName = listName == FactoryConst.TITLE_RUN_COLLECTION ? "TitleRunCollection"
                : listName == FactoryConst.XAXIS_RUN_COLLECTION ? "XAxisRunCollection"
                : listName == FactoryConst.YAXIS_RUN_COLLECTION ? "YAxisRunCollection"
                : listName == FactoryConst.ZAXIS_RUN_COLLECTION ? "ZAxisRunCollection" : listName;
            base.setContextList(listName, listValue);
        }
    }
}
