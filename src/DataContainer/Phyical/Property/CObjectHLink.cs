namespace Office12.Excel.DataContainer.Phyical.Property
{
    /// <summary>
    /// Hyperlink of a drawing object (a:hlinkClick).
    /// </summary>
    public class CObjectHLink : CHlinkPropterty
    {
        private string screenTip;

        public string ScreenTip
        {
            get { return screenTip; }
            set { screenTip = value; }
        }

        /// <summary>
        /// The relationship id that the object's hlinkClick refers to.
        /// </summary>
        public string GetHyperLinkXmlString()
        {
            return RId == null ? "" : RId;
        }
    }
}
