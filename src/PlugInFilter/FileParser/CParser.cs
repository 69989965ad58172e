/*
 * Extracts a workbook for the host's filter framework. A CDocumentExtractImpl reads the file into
 * a document wrapper collection, and a CExcelOutputVisitor walks that collection into an ordered
 * list of label pieces. Those pieces are then sent to the host's IOutput as tags and texts,
 * between a start and an end of input. The extractor is tidied up whether or not any step fails.
 * GetSettings separately parses a settings string into a static table.
 */
using System.Collections;
using Drarovex.Interop.FilterFrameworkComApi;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.Parser;
using Office12.Excel.PlugInFilter.LabelPieces;
using Office12.Excel.PlugInFilter.TranslatedDocumentHandlerComponent;

namespace Office12.Excel.PlugInFilter.FileParser
{
    /// <summary>
    /// The reader that the host calls to extract a workbook: it sends the host the stream of tags
    /// and texts to translate.
    /// </summary>
    public class CParser
    {
        /// <summary>
        /// Shared by every instance and replaced on each GetSettings call.
        /// </summary>
        private static Hashtable settings;

        /// <summary>
        /// Loads the settings string; a malformed one throws "The settings could not be loaded.".
        /// </summary>
        public static void GetSettings(string settingsString)
        {
            settings = new SettingIterator(settingsString, 0).Settings;
        }

        public void Parse(string fileName, string settingsString, int lcid, IOutput output)
        {
            CDocumentExtractImpl extractor = new CDocumentExtractImpl();
            try
            {
                extractor.Initialise(fileName, true, false, settingsString, lcid);
                extractor.parse(fileName);
                CDocumentCollectionWrapper wrapperCollection = (CDocumentCollectionWrapper)extractor.getWrapper();
                CExcelOutputVisitor visitor = new CExcelOutputVisitor(wrapperCollection.SettingWrapperObj);
                visitor.VisitWrapperCollection(wrapperCollection);

                InputPropertiesClass inputProperties = new InputPropertiesClass();
                inputProperties.OriginalFilename = fileName;
                inputProperties.SourceLcid = lcid;
                // Output begins only after the whole workbook has been extracted and visited, so a
                // failure in those steps makes no call on output.
                output.StartOfInput(inputProperties);
                foreach (ALabelPiece piece in visitor.Pieces)
                {
                    if (piece is TagLabelPiece)
                    {
                        output.Tag(((TagLabelPiece)piece).GetTagProperty());
                    }
                    else
                    {
                        // Each piece that is not a tag is cast to a text piece, and any other kind
                        // throws InvalidCastException here.
                        output.Text(((TextLabelPiece)piece).GetTextProperty());
                    }
                }
                output.EndOfInput();
            }
            finally
            {
                // Runs on success and on any exception from Initialise onward, including one
                // thrown by output.
                extractor.tidyUp();
            }
        }
    }
}
