using System.Xml.XPath;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical.FormattingWrapper;

namespace Office12.Excel.DataContainer.Logical.ContentStreamWrapper
{
    /// <summary>
    /// The character formatting of the runs that follow it in a paragraph (a `cf` tag).
    /// </summary>
    public class CCharPropertyWrapper : ACharWrapper
    {
        private CCellStyleFormattingWrapper cellStyle;

        public CCharPropertyWrapper()
        {
            cellStyle = new CCellStyleFormattingWrapper();
        }

        /// <summary>
        /// A copy whose CellStyle can change without changing the original's.
        /// </summary>
        public CCharPropertyWrapper(CCharPropertyWrapper charProp)
        {
            cellStyle = (charProp == null || charProp.cellStyle == null) ? new CCellStyleFormattingWrapper() : charProp.cellStyle.GetClone();
        }

        /// <summary>
        /// The formatting of a `cf` element: its attributes over the formatting of the parent.
        /// </summary>
        public CCharPropertyWrapper(XPathNavigator navObj, CCharPropertyWrapper parentCharProp, bool isShape) : this(parentCharProp)
        {
            if (navObj != null)
            {
                AttributeReader.Read(cellStyle, navObj);
            }
        }

        public CCellStyleFormattingWrapper CellStyle
        {
            get { return cellStyle; }
            set { cellStyle = value; }
        }
    }
}
