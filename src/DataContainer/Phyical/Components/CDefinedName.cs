namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// Holds a workbook defined name: its formula text in XML-escaped form (the merge rewrites
    /// sheet names in it) and the name and scope that identify it when the text is written back.
    /// </summary>
    public class CDefinedName : AComponents
    {
        private string content;
        private string name;
        private string localSheetId;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// The definedName/@name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The definedName/@localSheetId, or null for a workbook-wide name.
        /// </summary>
        public string LocalSheetId
        {
            get { return localSheetId; }
            set { localSheetId = value; }
        }

        public override string GetXmlString()
        {
            return content;
        }
    }
}
