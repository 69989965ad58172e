/*
 * Holds the language, alternate language, Latin, East Asian and complex-script typefaces and size
 * of a paragraph's end mark. Each is a string that starts null, and nothing here validates them or
 * links them to each other.
 */
namespace Office12.Excel.DataContainer.Logical.FormattingWrapper
{
    public class CEndParaFormatWrapper
    {
        private string endParaALtLang;
        private string endParaCsTypeFace;
        private string endParaEaTypeFace;
        private string endParaLang;
        private string endParaLatinTypeFace;
        /// <summary>
        /// The size is text, not a number, so it is kept exactly as given.
        /// </summary>
        private string endParaSize;

        public string EndParaALtLang
        {
            get { return endParaALtLang; }
            set { endParaALtLang = value; }
        }

        public string EndParaCsTypeFace
        {
            get { return endParaCsTypeFace; }
            set { endParaCsTypeFace = value; }
        }

        public string EndParaEaTypeFace
        {
            get { return endParaEaTypeFace; }
            set { endParaEaTypeFace = value; }
        }

        public string EndParaLang
        {
            get { return endParaLang; }
            set { endParaLang = value; }
        }

        public string EndParaLatinTypeFace
        {
            get { return endParaLatinTypeFace; }
            set { endParaLatinTypeFace = value; }
        }

        public string EndParaSize
        {
            get { return endParaSize; }
            set { endParaSize = value; }
        }
    }
}
