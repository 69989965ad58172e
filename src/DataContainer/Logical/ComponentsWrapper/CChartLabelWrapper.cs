/*
 * Logical-side holder that pairs a physical chart label with a list of runs. Both are plain
 * settable fields with no logic, and Run stays null until a caller assigns it.
 */
using System.Collections;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.PlugInFilter.TranslatedDocumentHandlerComponent;
using Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter;
using Office12.Excel.Common;
using Office12.Excel.Parser;
using Office12.Excel.PlugInFilter;
using System.Xml.XPath;
using Office12.Excel.DataContainer.Phyical.FileSystem;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CChartLabelWrapper : AComponentsWrapper
    {        
        /// <summary>
        /// Untyped list; nothing here fills it or checks the type of its items.
        /// </summary>
        private ArrayList run;
        private CChartLabel refPhysicalObject;

        public Office12.Excel.DataContainer.Phyical.Components.CChartLabel RefPhysicalObject
        {
            get { return refPhysicalObject; }
            set { refPhysicalObject = value; }
        }

        public System.Collections.ArrayList Run
        {
            get { return run; }
            set { run = value; }
        }
    }
}
