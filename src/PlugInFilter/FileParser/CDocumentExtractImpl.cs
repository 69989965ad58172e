/*
 * Wraps an OfficeController for one workbook. Initialise turns the settings text into a
 * SettingWrapper. parse runs the controller's forward service and builds the logical wrapper
 * collection from its physical collection with those settings. Update runs the backward service
 * and zips the controller's folder into the target file. Calls need the order Initialise, parse,
 * then getWrapper, GetPhysicalCollection, Update and tidyUp, since parse creates the controller
 * that the later calls use.
 */
using System.Collections;
using System.Reflection;
using Office12.Excel.DataContainer.Logical;
using Office12.Excel.DataContainer.Phyical;
using Office12.Excel.Factory;
using Office12.Excel.FilterControllerFramework;
using Office12.Excel.Parser;
using Office12.Excel.PhysicalToLogical;

namespace Office12.Excel.PlugInFilter.FileParser
{
    /// <summary>
    /// Reads a workbook into its physical and logical models, and writes the changed physical
    /// model back into a new workbook.
    /// </summary>
    public class CDocumentExtractImpl
    {
        private OfficeController controller;
        private SettingWrapper settingWrapper;
        private CDocumentCollectionWrapper wrapperCollection;
        private bool isPreview;
        private int lcid;

        public void Initialise(string fileName, bool isSource, bool isPreview, string settings, int lcid)
        {
            this.isPreview = isPreview;
            this.lcid = lcid;
            // Built once here and kept for parse, so parse has no settings until Initialise has
            // run.
            settingWrapper = BuildSettingWrapper(new SettingIterator(settings, lcid).Settings, lcid);
        }

        public void parse(string fileName)
        {
            controller = new OfficeController();
            controller.Intialize(fileName);
            controller.ServiceForward();
            // The forward service must come first, since it fills the physical collection that the
            // visitor reads.
            wrapperCollection = new CPhysicalToLogicalVisitor().BuildWrapperCollection((CDocumentCollection)controller.PhysicalCollection, settingWrapper);
        }

        public AResourceWrapper getWrapper()
        {
            // Null until parse has run.
            return wrapperCollection;
        }

        public AResource GetPhysicalCollection()
        {
            return controller == null ? null : controller.PhysicalCollection;
        }

        /// <summary>
        /// Rewrites the unpacked source from the changed collection and zips it into the target.
        /// </summary>
        public void Update(CDocumentCollection documentCollection, string sourceFile, string targetFile)
        {
            // Uses the controller created by parse: its unpacked folder is rewritten, then that
            // folder is compressed into targetFile.
            controller.serviceBackward();
            new SDLZipUtil.ZipUtils().Compress(controller.ZipFolderPath, targetFile);
        }

        public void tidyUp()
        {
            if (controller != null)
            {
                controller.Delete();
            }
        }

        /// <summary>
        /// Copies each setting into the member of the same name; ColourAdaptation and
        /// TextExceedingMSExcelLimitsBackwardConversion go to ColorAdaptation and
        /// TextExceedingExcelLimit, and FontMappingRules keeps only the rules for the lcid.
        /// </summary>
        private static SettingWrapper BuildSettingWrapper(Hashtable settings, int lcid)
        {
            SettingWrapper wrapper = new SettingWrapper();
            if (settings == null)
            {
                return wrapper;
            }
            foreach (DictionaryEntry entry in settings)
            {
                string name = (string)entry.Key;
                object value = entry.Value;
                // Only these two keys are renamed to match SettingWrapper's members; every other
                // key must already match a member name.
                if (name.Equals(FactoryConst.SETTING_COLOR_ADAPTATION))
                {
                    name = "ColorAdaptation";
                }
                else if (name.Equals(FactoryConst.SETTING_TEXT_EXCEEDING_EXCEL_LIMIT))
                {
                    name = "TextExceedingExcelLimit";
                }
                else if (name.Equals(FactoryConst.SETTING_FONT_MAPPINGRULES))
                {
                    // The rules table is keyed by the lcid as text, so lcid 1033 picks the entry
                    // "1033"; a missing entry gives null.
                    value = ((Hashtable)value)[lcid.ToString()];
                }
                PropertyInfo property = typeof(SettingWrapper).GetProperty(name);
                // Unknown names and values of another type are skipped, while a null value is
                // still set.
                if (property != null && (value == null || property.PropertyType.IsInstanceOfType(value)))
                {
                    property.SetValue(wrapper, value, null);
                }
            }
            return wrapper;
        }
    }
}
