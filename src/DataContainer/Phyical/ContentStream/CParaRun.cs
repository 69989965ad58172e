using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.ContentStream
{
    public class CParaRun : AResource
    {
        private CParaProperty property;

        public CParaProperty Property
        {
            get { return property; }
            set { property = value; }
        }
    }
}
