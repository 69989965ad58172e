namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// Holds a defined name's raw formula text, which is written back unchanged.
    /// </summary>
    public class CDefinedName : AComponents
    {
        private string content;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public override string GetXmlString()
        {
            return content;
        }
    }
}
