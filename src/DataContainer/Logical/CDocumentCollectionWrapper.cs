/*
 * Holds the document-level data a writer needs: the physical document collection, the settings, a
 * default character formatting, and separate lists of worksheet, chartsheet and macrosheet
 * wrappers. Every property is a plain get and set with no copying, so whoever sets a list shares
 * it with every reader. Each one stays null until it is set.
 */
using System.Collections;
using Office12.Excel.DataContainer.Logical.ContentStreamWrapper;
using Office12.Excel.DataContainer.Phyical;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Logical
{
    public class CDocumentCollectionWrapper : AResourceWrapper
    {
        private CDocumentCollection documentCollection;
        private SettingWrapper settingWrapperObj;
        /// <summary>
        /// This is the same type that CHeaderFooterSummayWrapper.RemoveDefaultFormatting compares
        /// header and footer runs against.
        /// </summary>
        private CCharPropertyWrapper defaultCharProp;
        private ArrayList workSheetCollection;
        private ArrayList chartSheetCollection;
        private ArrayList macroSheetCollection;

        public CDocumentCollection DocumentCollection
        {
            get { return documentCollection; }
            set { documentCollection = value; }
        }

        public SettingWrapper SettingWrapperObj
        {
            get { return settingWrapperObj; }
            set { settingWrapperObj = value; }
        }

        public CCharPropertyWrapper DefaultCharProp
        {
            get { return defaultCharProp; }
            set { defaultCharProp = value; }
        }

        public ArrayList WorkSheetCollection
        {
            get { return workSheetCollection; }
            set { workSheetCollection = value; }
        }

        public ArrayList ChartSheetCollection
        {
            get { return chartSheetCollection; }
            set { chartSheetCollection = value; }
        }

        public ArrayList MacroSheetCollection
        {
            get { return macroSheetCollection; }
            set { macroSheetCollection = value; }
        }
    }
}
