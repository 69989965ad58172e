using System.Collections;
using Office12.Excel.Parser;

namespace Office12.Excel.PlugInFilter.FileParser
{
    /// <summary>
    /// The reader that the host calls to extract a workbook.
    /// </summary>
    public class CParser
    {
        private static Hashtable settings;

        /// <summary>
        /// Loads the settings string; a malformed one throws "The settings could not be loaded.".
        /// </summary>
        public static void GetSettings(string settingsString)
        {
            settings = new SettingIterator(settingsString, 0).Settings;
        }
    }
}
