namespace Office12.Excel.DataContainer.Logical.ContentStreamWrapper
{
    public class CContentWrapper : ACharWrapper
    {
        private string content;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
    }
}
