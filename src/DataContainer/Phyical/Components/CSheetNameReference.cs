/*
 * Holds one reference formula text read from a chart part, plus flags. IsChanged marks text that
 * must be written back. GetXmlString decodes XML entities only for references taken from a shape
 * object and returns other content exactly as stored.
 */
using Office12.Excel.Common;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CSheetNameReference : AComponents
    {
        private string content;
        private bool isChanged;               
        private bool xpathExpression;
        private bool isItFromShapeObject;
        
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public bool IsChanged
        {
            get { return isChanged; }
            set { isChanged = value; }
        }

        public bool XpathExpression
        {
            get { return xpathExpression; }
            set { xpathExpression = value; }
        }

        public bool IsItFromShapeObject
        {
            get { return isItFromShapeObject; }
            set { isItFromShapeObject = value; }
        }

        public override string GetXmlString()
        {
            if (isItFromShapeObject)
            {
                // For "A&amp;B" this returns "A&B"; null or empty content comes back unchanged.
                return Utility.ConvertXMLEntityToHTMLEntity(content);
            }
            return content;
        }
    }
}
