// Replacement: language information; tells whether a locale id is written right to left.
using System;
using System.Globalization;

namespace Drarovex.Filters.PlugIns.Office12.Shared
{
    public class Language
    {
        private bool isBiDiLanguage;

        public Language(int lcid)
        {
            try
            {
                isBiDiLanguage = new CultureInfo(lcid).TextInfo.IsRightToLeft;
            }
            catch (ArgumentException)
            {
                // CultureNotFoundException derives from ArgumentException.
                isBiDiLanguage = false;
            }
        }

        public bool IsBiDiLanguage
        {
            get { return isBiDiLanguage; }
        }
    }
}
