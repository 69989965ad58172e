/*
 * String helpers for formula and sheet references found in chart and workbook XML.
 * GetSheetNameFromAbsoluteReferences chains the others. It leaves quoted constants and
 * external-workbook references as they are. Otherwise it strips a leading function name, the cell
 * part after the last '!', doubled apostrophes and surrounding quotes, and returns the sheet name
 * XML-escaped. The escaping pair converts &, <, > and double quotes between plain and entity
 * forms.
 */
using System;
using Office12.Excel.DataContainer.Phyical.FileSystem;
using Office12.Excel.DataContainer.Phyical.Components;
using Office12.Excel.Parser;

namespace Office12.Excel.Common
{
    public class Utility
    {
        /// <summary>
        /// Get File name from Full path of external work sheet
        /// </summary>
        public static string getFileName(string fullPath)
        {
            string[] parts;
            string fileName;
            if (fullPath.Contains(@"/"))
            {
                // Only forward slashes split the path: "dir/sub/Book.xlsx" gives "Book.xlsx",
                // while a backslash path comes back whole.
                parts = fullPath.Split(@"/".ToCharArray());
                fileName = parts[parts.Length - 1];
            }
            else
            {
                fileName = fullPath;
            }            
            return fileName;
        }

        public static string ConvertHTMLEntityToXMLEntity( string conversionString )
        {
            if ( String.IsNullOrEmpty(conversionString) )
                return conversionString;            

            // The ampersand is escaped first so the entities added by the later replacements are
            // not escaped again: "<" becomes "&lt;", not "&amp;lt;".
            conversionString = conversionString.Replace( "&", "&amp;" );
            conversionString = conversionString.Replace( ">", "&gt;" );
            conversionString = conversionString.Replace( "<", "&lt;" );
            conversionString = conversionString.Replace( "\"", "&quot;" );
            
            return conversionString;
        }

        /// <summary>
        /// Reverses ConvertHTMLEntityToXMLEntity. The ampersand is decoded last, so
        /// "&amp;amp;lt;" ends up as "&amp;lt;".
        /// </summary>
        public static string ConvertXMLEntityToHTMLEntity( string conversionString )
        {
            if ( String.IsNullOrEmpty(conversionString) )
                return conversionString;

            conversionString = conversionString.Replace("&gt;", ">");
            conversionString = conversionString.Replace("&lt;", "<");
            conversionString = conversionString.Replace("&quot;", "\"");            
            conversionString = conversionString.Replace("&amp;", "&");
            
            return conversionString;
        }

        // Check For Constant Value
        public static bool IsItAConstantFunction(string functionValue)
        {
            if (String.IsNullOrEmpty(functionValue))
                return false;

            // A lone double-quote character also passes, since it both starts and ends the string.
            if (functionValue.StartsWith("\"") && functionValue.EndsWith("\""))
                return true;

            return false;
        }

        //Remove the Defined function from the given value
        public static string RemoveDefinedFunctionName(string functionValue)
        {
            if (String.IsNullOrEmpty(functionValue))
                return functionValue;

            int startIndex = functionValue.IndexOf("(");
            // "SUM(A1)" has '(' at 3 and length 7, so Substring(4, 2) gives "A1". "(A1)" is left
            // whole because the bracket must follow at least one character.
            if (startIndex > 0 && functionValue.EndsWith(")"))
            {   
                    return functionValue.Substring(startIndex + 1, functionValue.Length - startIndex - 2);
            }

            else
                 return functionValue;
        }

        // Check for External Work Book Reference
        public static bool IsItAExternalWorkBookFunction(string functionValue)
        {
            if (String.IsNullOrEmpty(functionValue))
                return false;

            int firstIndex = functionValue.IndexOf("[");
            int secondIndex = functionValue.IndexOf("]");
            
            // For "[1]Sheet1!$A$1" the brackets sit at 0 and 2, so it counts as an external
            // workbook reference.
            if (firstIndex > -1 && secondIndex > -1 && firstIndex < secondIndex)
               return true;

            return false;
        }

        public static string RemoveCellReferencesFromSheetNameReference(string functionValue)
        {
            if (String.IsNullOrEmpty(functionValue))
                return functionValue;

            int indexValue = functionValue.LastIndexOf("!");
            // The last '!' ends the sheet part, so "'Q1'!$A$1" gives "'Q1'"; text with '!' only at
            // the start comes back unchanged.
            if (indexValue > 0)
                return functionValue.Substring(0, indexValue);

            else
                 return functionValue;
        }

        public static string RemoveStartAndEndQuotesFromSheetNameReference(string functionValue)
        {
            if (String.IsNullOrEmpty(functionValue))
                return functionValue;

            if( ( !functionValue.StartsWith("'") ) || ( !functionValue.EndsWith("'") ) )
                return functionValue;

            return functionValue.Substring(1, functionValue.Length - 2);               
        }

        /// <summary>
        /// The list with the item added; a new list when it is null.
        /// </summary>
        public static System.Collections.ArrayList AddToList(System.Collections.ArrayList list, object item)
        {
            if (list == null)
            {
                list = new System.Collections.ArrayList();
            }
            list.Add(item);
            return list;
        }

        /// <summary>
        /// The areas of a chart formula: "('A'!$B$2,'B,C'!$B$4)" gives "('A'!$B$2" and "'B,C'!$B$4)"
        /// (a comma inside a quoted sheet name does not split).
        /// </summary>
        public static string[] SplitAreas(string formula)
        {
            // A comma splits only when an even number of apostrophes follows it to the end, which
            // puts it outside any quoted sheet name. A null formula is treated as empty and yields
            // one empty area.
            return System.Text.RegularExpressions.Regex.Split(formula ?? "", ",(?=(?:[^']*'[^']*')*[^']*$)");
        }

        public static string GetSheetNameFromAbsoluteReferences(string absoluteReference)
        {
            if (String.IsNullOrEmpty(absoluteReference))
                return absoluteReference;

            if (IsItAConstantFunction(absoluteReference))
                return absoluteReference;

            absoluteReference = RemoveDefinedFunctionName(absoluteReference);
            if (IsItAExternalWorkBookFunction(absoluteReference))
                return absoluteReference;

            absoluteReference = RemoveCellReferencesFromSheetNameReference(absoluteReference);           
            // Doubled apostrophes are undone before the outer quotes are removed:
            // "SUM('It''s'!A1)" becomes "'It''s'!A1", then "'It''s'", then "'It's'" and finally
            // "It's".
            absoluteReference = absoluteReference.Replace("''", "'");
            absoluteReference = RemoveStartAndEndQuotesFromSheetNameReference(absoluteReference);
            
            absoluteReference = ConvertHTMLEntityToXMLEntity(absoluteReference);

            return absoluteReference;           
        }
    }
}
