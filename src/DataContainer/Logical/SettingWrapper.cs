/*
 * Holds the conversion options as one bag of values. It has a Hashtable of font-mapping rules plus
 * strings for font mapping, hidden content, over-limit text, font sizes, display formatting, font
 * and colour adaptation, comments, headers and footers, and alternative text. Every field starts
 * null, and nothing here checks or converts a value.
 */
using System.Collections;

namespace Office12.Excel.DataContainer.Logical
{
    public class SettingWrapper
    {
        /// <summary>
        /// An untyped Hashtable that is null until assigned; nothing here fixes the types of its
        /// keys and values, so the code that fills it and the code that reads it must agree on
        /// them.
        /// </summary>
        private Hashtable fontMappingRules;
        private string fontMapping;
        private string hiddenContentProcessing;
        private string textExceedingExcelLimit;
        /// <summary>
        /// The font-size limits are strings, not numbers, so a caller has to parse them; nothing
        /// here ensures MinFontSize is not above MaxFontSize.
        /// </summary>
        private string minFontSize;
        private string maxFontSize;
        private string singleSize;
        private string displayFormatting;
        private string fontAdaptation;
        private string colorAdaptation;
        private string commentProcessing;
        private string headerFooterProcessing;
        private string alternativeTextForGraphics;

        public Hashtable FontMappingRules
        {
            get { return fontMappingRules; }
            set { fontMappingRules = value; }
        }

        public string FontMapping
        {
            get { return fontMapping; }
            set { fontMapping = value; }
        }

        public string HiddenContentProcessing
        {
            get { return hiddenContentProcessing; }
            set { hiddenContentProcessing = value; }
        }

        public string TextExceedingExcelLimit
        {
            get { return textExceedingExcelLimit; }
            set { textExceedingExcelLimit = value; }
        }

        public string MinFontSize
        {
            get { return minFontSize; }
            set { minFontSize = value; }
        }

        public string MaxFontSize
        {
            get { return maxFontSize; }
            set { maxFontSize = value; }
        }

        public string SingleSize
        {
            get { return singleSize; }
            set { singleSize = value; }
        }

        public string DisplayFormatting
        {
            get { return displayFormatting; }
            set { displayFormatting = value; }
        }

        public string FontAdaptation
        {
            get { return fontAdaptation; }
            set { fontAdaptation = value; }
        }

        public string ColorAdaptation
        {
            get { return colorAdaptation; }
            set { colorAdaptation = value; }
        }

        public string CommentProcessing
        {
            get { return commentProcessing; }
            set { commentProcessing = value; }
        }

        public string HeaderFooterProcessing
        {
            get { return headerFooterProcessing; }
            set { headerFooterProcessing = value; }
        }

        public string AlternativeTextForGraphics
        {
            get { return alternativeTextForGraphics; }
            set { alternativeTextForGraphics = value; }
        }
    }
}
