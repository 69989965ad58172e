/*
 * The shared strings part: an ordered list of CSharedStringobject. GetXmlString joins their si
 * elements in list order, which keeps each string at the same index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical.ContentStream;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CShareString : AFileSystem
    {
        private ArrayList stringobjectCollection;

        public ArrayList StringobjectCollection
        {
            get { return stringobjectCollection; }
            set { stringobjectCollection = value; }
        }

        /// <summary>
        /// The si elements of every string, in order; one whose text is listed keeps the phonetic
        /// runs and properties listed with it.
        /// </summary>
        public string GetXmlString(Dictionary<string, string> phonetics)
        {
            StringBuilder xml = new StringBuilder();
            foreach (CSharedStringobject stringObject in stringobjectCollection ?? new ArrayList())
            {
                // Rebuilds the string's plain text to use as the lookup key, joining run contents
                // and treating runs without a property as empty, much as CSharedStringobject does.
                StringBuilder text = new StringBuilder();
                foreach (ACharRun run in (stringObject.ContentStreamCollection == null ? null : stringObject.ContentStreamCollection.CharRuns) ?? new ArrayList())
                {
                    text.Append(run == null || run.CharProperty == null ? "" : run.CharProperty.Content);
                }
                string phonetic;
                string si = stringObject.GetXmlString();
                // The key is compared with CRLF turned into LF, matching the text written in t. A
                // phonetic fragment that is found goes just before the closing </si>, after every
                // t or r. phonetics must not be null.
                xml.Append(phonetics.TryGetValue(text.Replace("\r\n", "\n").ToString(), out phonetic) ? si.Insert(si.Length - "</si>".Length, phonetic) : si);
            }
            return xml.ToString();
        }
    }
}
