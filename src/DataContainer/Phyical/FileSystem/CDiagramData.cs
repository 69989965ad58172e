/*
 * A diagram data part listing its SmartArt data nodes; the property stores the list untouched.
 */
using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CDiagramData : AFileSystem
    {
        private ArrayList cSmartArtData;

        public ArrayList CSmartArtData
        {
            get { return cSmartArtData; }
            set { cSmartArtData = value; }
        }
    }
}
