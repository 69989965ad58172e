/*
 * Abstract base that gives each sheet wrapper a name, held as a string that starts null.
 */
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Logical.Sheet
{
    public abstract class ASheet : AResourceWrapper
    {
        private string sheetName;

        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }
    }
}
