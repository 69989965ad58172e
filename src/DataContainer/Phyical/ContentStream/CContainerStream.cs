/*
 * A content stream that keeps character runs and paragraph runs as untyped lists.
 * GetParagraphsXmlString turns a list of such streams into consecutive a:p elements by asking each
 * CParaRun for its XML.
 */
using System.Collections;
using System.Text;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.ContentStream
{
    public class CContainerStream : AResource
    {
        private ArrayList charRuns;
        private ArrayList paraRuns;

        public ArrayList CharRuns
        {
            get { return charRuns; }
            set { charRuns = value; }
        }

        public ArrayList ParaRuns
        {
            get { return paraRuns; }
            set { paraRuns = value; }
        }

        /// <summary>
        /// The a:p elements of the paragraphs (ParaRuns) of each stream in the list.
        /// </summary>
        public static string GetParagraphsXmlString(ArrayList streams)
        {
            StringBuilder xml = new StringBuilder();
            // A null list or null ParaRuns yields no output, but every entry must be a
            // CContainerStream, and each ParaRuns entry a CParaRun, or the foreach cast throws.
            foreach (CContainerStream stream in streams ?? new ArrayList())
            {
                foreach (CParaRun paraRun in stream.ParaRuns ?? new ArrayList())
                {
                    xml.Append(paraRun.GetXmlString());
                }
            }
            return xml.ToString();
        }
    }
}
