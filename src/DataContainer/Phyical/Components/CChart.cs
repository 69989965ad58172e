/*
 * A drawing shape that points at its chart part by relationship id and carries the chart's title
 * and axis text.
 */
using Office12.Excel.Factory;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CChart : AShape
    {
        private string rid;
        private CChartsummary chartSummary;

        public string Rid
        {
            get { return rid; }
            set { rid = value; }
        }

        public CChartsummary ChartSummary
        {
            get { return chartSummary; }
            set { chartSummary = value; }
        }

        /// <summary>
        /// There is no null check here, so a null plVisitor throws NullReferenceException.
        /// </summary>
        public override void Accept(IPhysicalToLogicalConversionVisitor plVisitor, AResourceWrapper objResource)
        {
            plVisitor.VisitChart(this, objResource);
        }
    }
}
