/*
 * A plain property bag for a hyperlink's cell span, RId, type, target and screen tip, with no
 * Accept override of its own.
 */
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CHlinkPropertyWrapper : AComponentsWrapper
    {
        /// <summary>
        /// This is kept as the string it was given, and nothing here parses it.
        /// </summary>
        private string cellSpan;
        private string rId;
        private string type;
        /// <summary>
        /// Target and ScreenTip are text pieces. When they are built with
        /// CContentWrapper.GetContent, absent text leaves them null.
        /// </summary>
        private CContentWrapper target;
        private CContentWrapper screenTip;

        public string CellSpan
        {
            get { return cellSpan; }
            set { cellSpan = value; }
        }

        public string RId
        {
            get { return rId; }
            set { rId = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public CContentWrapper Target
        {
            get { return target; }
            set { target = value; }
        }

        public CContentWrapper ScreenTip
        {
            get { return screenTip; }
            set { screenTip = value; }
        }
    }
}
