using Office12.Excel.Common;
using Office12.Excel.DataContainer.Phyical.Property;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// A sheet's hyperlink element; as a CHlinkPropterty its Location follows a sheet rename.
    /// </summary>
    public class CSheetHlink : CHlinkPropterty
    {
        private string cellSpan;
        private string screenTip;
        private string type;
        private string display;

        public string CellSpan
        {
            get { return cellSpan; }
            set { cellSpan = value; }
        }

        public string ScreenTip
        {
            get { return screenTip; }
            set { screenTip = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Display
        {
            get { return display; }
            set { display = value; }
        }

        /// <summary>
        /// The hyperlink element; r:id only for an external link. Location and tooltip may be held
        /// plain or XML-escaped (the copy visitor stores them so) and are written escaped once.
        /// </summary>
        public string GetXmlString()
        {
            string xml = "<hyperlink xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"" + GetAttribute("ref", cellSpan);
            if (!"Internal".Equals(type))
            {
                xml += GetAttribute("r:id", RId);
            }
            return xml + GetAttribute("location", Location) + GetAttribute("display", display) + GetAttribute("tooltip", screenTip) + "/>";
        }

        private static string GetAttribute(string name, string value)
        {
            return string.IsNullOrEmpty(value) ? "" : " " + name + "=\"" + Utility.ConvertHTMLEntityToXMLEntity(Utility.ConvertXMLEntityToHTMLEntity(value)) + "\"";
        }
    }
}
