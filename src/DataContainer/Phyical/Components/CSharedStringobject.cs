/*
 * Builds the shared-string si element for one string from its container stream's character runs.
 * GetXmlString first collects the runs that carry a character property and checks whether any has
 * non-empty run properties. If none does, all the text is joined into a single t element;
 * otherwise each run becomes an r element with its own properties. GetTextXml handles the text for
 * both paths: it normalizes line breaks, escapes the text and chooses xml:space.
 */
using System.Collections;
using System.Text;
using Office12.Excel.DataContainer.Phyical.ContentStream;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CSharedStringobject : AComponents
    {
        private CContainerStream contentStreamCollection;

        public CContainerStream ContentStreamCollection
        {
            get { return contentStreamCollection; }
            set { contentStreamCollection = value; }
        }

        /// <summary>
        /// The si element: one t when no run is formatted, else one r per run with its rPr. A
        /// "\r\n" (line break) is written as "\n".
        /// </summary>
        public override string GetXmlString()
        {
            ArrayList runs = new ArrayList();
            bool isFormatted = false;
            if (contentStreamCollection != null && contentStreamCollection.CharRuns != null)
            {
                foreach (ACharRun charRun in contentStreamCollection.CharRuns)
                {
                    // A run with no property adds no text and cannot make the string formatted.
                    if (charRun == null || charRun.CharProperty == null)
                    {
                        continue;
                    }
                    runs.Add(charRun.CharProperty);
                    // One run whose rPr XML is non-empty switches the whole string to rich form;
                    // an empty result from GetRunPropertiesXml counts as unformatted.
                    if (charRun.CharProperty.CharFormatting != null && charRun.CharProperty.CharFormatting.GetRunPropertiesXml().Length > 0)
                    {
                        isFormatted = true;
                    }
                }
            }
            StringBuilder xml = new StringBuilder("<si>");
            if (!isFormatted)
            {
                StringBuilder text = new StringBuilder();
                foreach (Property.CCharProperty run in runs)
                {
                    text.Append(run.Content);
                }
                xml.Append(GetTextXml(text.ToString()));
            }
            else
            {
                foreach (Property.CCharProperty run in runs)
                {
                    // An empty run is skipped only when other runs exist, so a string whose single
                    // run is empty still writes one r with an empty t.
                    if (string.IsNullOrEmpty(run.Content) && runs.Count > 1)
                    {
                        continue;
                    }
                    xml.Append("<r>");
                    if (run.CharFormatting != null)
                    {
                        xml.Append(run.CharFormatting.GetRunPropertiesXml());
                    }
                    xml.Append(GetTextXml(run.Content));
                    xml.Append("</r>");
                }
            }
            return xml.Append("</si>").ToString();
        }

        /// <summary>
        /// A t element with the text escaped, marked xml:space="preserve" when the text starts or
        /// ends with white space or holds a line break or tab.
        /// </summary>
        private static string GetTextXml(string text)
        {
            // CRLF becomes LF before the preserve test; for example, "a\r\nb" becomes "a\nb" and
            // gets xml:space="preserve". A lone \r that is left after this is written as &#13;.
            text = (text ?? "").Replace("\r\n", "\n");
            bool preserve = text.Length > 0 && (char.IsWhiteSpace(text[0]) || char.IsWhiteSpace(text[text.Length - 1])
                || text.IndexOf('\n') >= 0 || text.IndexOf('\t') >= 0);
            // The ampersand is replaced first, so the entities added after it are not escaped a
            // second time.
            text = text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\r", "&#13;");
            return (preserve ? "<t xml:space=\"preserve\">" : "<t>") + text + "</t>";
        }
    }
}
