/*
 * Rewrites the font names in a style's formats from a table of mapping rules. A key of "AllFonts"
 * gives every format that has a font name the rule's value. Any other key is a source font name,
 * and only formats whose name equals it get the value. Each format that is changed also has its
 * font family set to null. Rules run in the Hashtable's enumeration order, which is not fixed, so
 * a later rule can match a name that an earlier rule just wrote.
 */
using System;
using System.Collections;
using Office12.Excel.Common;
using Office12.Excel.Parser;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.DataContainer.Phyical.FileSystem;

namespace Office12.Excel.PlugInFilter.FileWriterAndPreviewFileWriter
{
    /// <summary>
    /// CFontMappingProcessor doing font mapping 
    /// </summary>
    public class CFontMappingProcessor
    {
        public void UpdateStyles(Hashtable FontMappingrules, CStyle Style)
        {
            // A null or empty rule table leaves the style untouched.
            if(FontMappingrules==null || FontMappingrules.Count ==0 )
                return;

            foreach( System.Collections.DictionaryEntry entry in FontMappingrules)
            {
                if(entry.Key.Equals("AllFonts"))
                {
                    // A missing style, collection or format list returns from the whole method
                    // rather than skipping one rule, since every later rule would meet the same
                    // missing list.
                    if( Style == null || Style.StyleCollection == null || Style.StyleCollection.StyleFormat == null)
                        return;

                    ArrayList stylesList = Style.StyleCollection.StyleFormat;

                    foreach( CStyleFormat currentStyle in stylesList)
                    {
                        // A format with no font name is skipped, so "AllFonts" never gives a font
                        // to a format that had none.
                        if( currentStyle.CharFormat == null || currentStyle.CharFormat.FontName == null)
                            continue;

                        currentStyle.CharFormat.FontName = entry.Value.ToString();
                        currentStyle.CharFormat.FontFamily = null;
                    }

                    continue;
                }

                if( Style == null || Style.StyleCollection == null || Style.StyleCollection.StyleFormat == null)
                    return;

                ArrayList stylesLists = Style.StyleCollection.StyleFormat;

                foreach( CStyleFormat currentStyle in stylesLists)
                {
                   if( currentStyle.CharFormat == null || currentStyle.CharFormat.FontName == null )
                       continue;
                   // The key is compared with Equals, which for string keys is an exact,
                   // case-sensitive match. For example, a rule "Arial" → "Calibri" changes a
                   // format named "Arial" to "Calibri" with a null family, and leaves "arial" and
                   // "Times" as they are.
                   if( !entry.Key.Equals(currentStyle.CharFormat.FontName))
                       continue;

                    currentStyle.CharFormat.FontName = entry.Value.ToString();
                    currentStyle.CharFormat.FontFamily = null;
                }
            }
        }
        
    }
}
