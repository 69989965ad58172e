using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    /// <summary>
    /// Base of the drawing object wrappers: the alternative text and the hyperlink of the object.
    /// </summary>
    public abstract class AShapeWrapper : AComponentsWrapper
    {
        private CContentWrapper altText;
        private AResourceWrapper hlink;

        public CContentWrapper AltText
        {
            get { return altText; }
            set { altText = value; }
        }

        public AResourceWrapper Hlink
        {
            get { return hlink; }
            set { hlink = value; }
        }
    }
}
