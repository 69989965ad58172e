/*
 * Holds one piece of paragraph text as a string, and offers a factory that turns absent text into
 * no piece at all.
 */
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

        /// <summary>
        /// A content wrapper holding the text; null for null text.
        /// </summary>
        public static CContentWrapper GetContent(string content)
        {
            // An empty string is not null, so it still yields a wrapper with empty content.
            if (content == null)
            {
                return null;
            }
            CContentWrapper contentWrapper = new CContentWrapper();
            contentWrapper.Content = content;
            return contentWrapper;
        }
    }
}
