using System.Xml;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Formatting
{
    /// <summary>
    /// One cell format (xf) of the styles part.
    /// </summary>
    public class CCellEffects : AResource
    {
        private const string SpreadsheetNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private string wrapText;
        private string xfXml;

        public string WrapText
        {
            get { return wrapText; }
            set { wrapText = value; }
        }

        /// <summary>
        /// The source xf element as XML, kept so that a clone can be written as a new xf.
        /// </summary>
        public string XfXml
        {
            get { return xfXml; }
            set { xfXml = value; }
        }

        public CCellEffects GetClone()
        {
            return (CCellEffects)MemberwiseClone();
        }

        public void CreateWrapAttribute()
        {
            wrapText = "1";
        }

        /// <summary>
        /// The kept xf with its alignment's wrapText set from WrapText (an alignment is added when
        /// there is none).
        /// </summary>
        public string GetXmlString()
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(string.IsNullOrEmpty(xfXml) ? "<xf xmlns=\"" + SpreadsheetNamespace + "\"/>" : xfXml);
            XmlElement xf = document.DocumentElement;
            if (wrapText != null)
            {
                XmlElement alignment = null;
                foreach (XmlNode child in xf.ChildNodes)
                {
                    if (child.LocalName == "alignment")
                    {
                        alignment = (XmlElement)child;
                    }
                }
                if (alignment == null)
                {
                    alignment = document.CreateElement("alignment", xf.NamespaceURI);
                    xf.PrependChild(alignment);
                }
                alignment.SetAttribute("wrapText", wrapText);
                xf.SetAttribute("applyAlignment", "1");
            }
            return xf.OuterXml;
        }
    }
}
