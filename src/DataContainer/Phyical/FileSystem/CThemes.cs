/*
 * Holds a single CThemeDetail, settable and readable, on an AFileSystem subclass; nothing is
 * validated.
 */
namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CThemes : AFileSystem
    {
        private CThemeDetail themesCollection;

        public CThemeDetail ThemesCollection
        {
            get { return themesCollection; }
            set { themesCollection = value; }
        }
    }
}
