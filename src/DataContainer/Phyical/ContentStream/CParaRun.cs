/*
 * One paragraph of shape or SmartArt text. GetXmlString writes it as DrawingML: the paragraph
 * formatting first, then each run in collection order.
 */
using System.Collections;
using System.Text;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Phyical.Formatting;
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

        /// <summary>
        /// The paragraph as an a:p element: its a:pPr, then each run as a:r (a line break as a:br).
        /// </summary>
        public string GetXmlString()
        {
            StringBuilder xml = new StringBuilder("<a:p>");
            // A missing property or formatting just leaves out a:pPr. A null property also means
            // there are no runs, giving an empty <a:p></a:p>.
            if (property != null && property.ParaFormatting != null)
            {
                xml.Append(property.ParaFormatting.GetXmlString());
            }
            foreach (ACharRun run in (property == null ? null : property.RunCollection) ?? new ArrayList())
            {
                // A CParaFormatting found among the runs writes its own XML at its position in the
                // sequence instead of being treated as text.
                if (run is CParaFormatting)
                {
                    xml.Append(((CParaFormatting)run).GetXmlString());
                }
                else if (run.CharProperty != null && !string.IsNullOrEmpty(run.CharProperty.Content))
                {
                    // A run with null or empty content writes nothing, not even its properties.
                    // Content passes through ConvertHTMLEntityToXMLEntity before it goes into a:t.
                    xml.Append("<a:r>" + (run.CharProperty.CharFormatting == null ? "" : run.CharProperty.CharFormatting.GetShapeRunPropertiesXml())
                        + "<a:t>" + Utility.ConvertHTMLEntityToXMLEntity(run.CharProperty.Content) + "</a:t></a:r>");
                }
            }
            return xml.Append("</a:p>").ToString();
        }
    }
}
