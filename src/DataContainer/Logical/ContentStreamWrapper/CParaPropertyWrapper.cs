/*
 * Pairs a paragraph mark with a figure style. Unlike a character property, it starts from defaults
 * rather than from a parent's formatting.
 */
using System.Xml.XPath;
using Office12.Excel.Common;
using Office12.Excel.DataContainer.Logical.FormattingWrapper;

namespace Office12.Excel.DataContainer.Logical.ContentStreamWrapper
{
    /// <summary>
    /// A paragraph mark with the paragraph's formatting.
    /// </summary>
    public class CParaPropertyWrapper : ACharWrapper
    {
        private CFigureStyleFormattingWrapper figureStyle;

        public CParaPropertyWrapper()
        {
            figureStyle = new CFigureStyleFormattingWrapper();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the style exists before AttributeReader fills
        /// it. A null navigator leaves the defaults.
        /// </summary>
        public CParaPropertyWrapper(XPathNavigator navObj) : this()
        {
            if (navObj != null)
            {
                AttributeReader.Read(figureStyle, navObj);
            }
        }

        public CFigureStyleFormattingWrapper FigureStyle
        {
            get { return figureStyle; }
            set { figureStyle = value; }
        }
    }
}
