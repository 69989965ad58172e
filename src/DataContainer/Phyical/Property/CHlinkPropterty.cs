/*
 * Plain hyperlink data of a physical object: relationship id, target, location, source and an OLE
 * flag. The physical-to-logical visitor fills Target from the drawing relation that RId names.
 */
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Property
{
    public class CHlinkPropterty : AResource
    {
        private string location;
        private string rId;
        /// <summary>
        /// Set by the visitor to the Drawing collection key of the drawing that holds a link whose
        /// target starts with "#".
        /// </summary>
        private string sourceURL;
        private string target;
        private bool isItOleObjectLink;

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public string RId
        {
            get { return rId; }
            set { rId = value; }
        }

        public string SourceURL
        {
            get { return sourceURL; }
            set { sourceURL = value; }
        }

        public string Target
        {
            get { return target; }
            set { target = value; }
        }

        public bool IsItOleObjectLink
        {
            get { return isItOleObjectLink; }
            set { isItOleObjectLink = value; }
        }
    }
}
