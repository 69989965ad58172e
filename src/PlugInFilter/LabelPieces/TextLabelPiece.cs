using Drarovex.Interop.FilterFrameworkComApi;

namespace Office12.Excel.PlugInFilter.LabelPieces
{
    /// <summary>
    /// Represents a TextLabelPiece after extracting the data from the ALabelPiece data memebr variables.
    /// Keeps track of the TextProperties associated with the label piece.
    ///  
    /// </summary>
    public class TextLabelPiece : ALabelPiece
    {

        #region Private Member variables
        /// <summary>
        /// Private member variable to hold translatable text.
        /// </summary>
        private TextProperties m_textProperties;
        #endregion

        public TextProperties GetTextProperty()
        {
            return m_textProperties;
        }

        #region Constructor

        /// <summary>
        /// The text goes straight into the COM text properties without any check.
        /// </summary>
        public TextLabelPiece(string text)
        {
            this.m_textProperties = new TextPropertiesClass();
            this.m_textProperties.Text = text;

        }
        #endregion

        #region Methods

        /// <summary>
        /// Text pieces have no weight, so this does nothing.
        /// </summary>
        public override void SetWeight()
        {
        }

        #endregion
    }
}
