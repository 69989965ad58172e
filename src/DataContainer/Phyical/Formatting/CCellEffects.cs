using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Formatting
{
    /// <summary>
    /// One cell format (xf) of the styles part.
    /// </summary>
    public class CCellEffects : AResource
    {
        private string wrapText;

        public string WrapText
        {
            get { return wrapText; }
            set { wrapText = value; }
        }

        public CCellEffects GetClone()
        {
            return (CCellEffects)MemberwiseClone();
        }

        public void CreateWrapAttribute()
        {
            wrapText = "1";
        }
    }
}
