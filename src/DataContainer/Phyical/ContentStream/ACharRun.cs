/*
 * Base of the runs inside a container stream. Each run's text and formatting sit in its
 * CCharProperty, which may be null.
 */
using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.ContentStream
{
    public abstract class ACharRun : AResource
    {
        private CCharProperty charProperty;

        public CCharProperty CharProperty
        {
            get { return charProperty; }
            set { charProperty = value; }
        }
    }
}
