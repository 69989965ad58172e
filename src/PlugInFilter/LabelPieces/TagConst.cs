/*
 * Holds the tag kinds and two weight tables, one for paired (open and close) tags and one for
 * standalone tags, both built by the static constructor. An open tag and a close tag of one name
 * share a weight. A name that is null, or missing from the table it is looked up in, gets
 * TagWeightConst.WT_UNKNOWN_TAG. Calling Initialise again rebuilds both tables and replaces the
 * fields.
 */
using System.Collections;
using Office12.Excel.PlugInFilter.LabelPieces;

namespace ExcelFilter.Excel.PlugInFilter.LabelPieces
{
    /// <summary>
    /// The kinds of tag in the stream and the weight of each tag name: sheets weigh most, then
    /// the segments inside them, then the formatting and break tags inside a segment.
    /// </summary>
    public class TagConst
    {
        /// <summary>
        /// CExcelOutputVisitor casts these values to short and stores the number in each
        /// TagLabelPiece, so reordering the members changes the numbers the pieces carry.
        /// </summary>
        public enum TagType
        {
            TAG_EXTERNAL_OPEN,
            TAG_EXTERNAL_CLOSE,
            TAG_EXTERNAL_STANDALONE,
            TAG_INTERNAL_OPEN,
            TAG_INTERNAL_CLOSE,
            TAG_INTERNAL_STANDALONE
        }

        private static Hashtable pairedTagWeights;
        private static Hashtable standaloneTagWeights;

        static TagConst()
        {
            Initialise();
        }

        public static void Initialise()
        {
            Hashtable paired = new Hashtable();
            foreach (string name in new string[] { "worksheet", "chartsheet", "macrosheet" })
            {
                paired[name] = (short)1;
            }
            foreach (string name in new string[] { "name", "cell", "comment", "leftheader", "centerheader", "rightheader",
                "leftfooter", "centerfooter", "rightfooter", "hlinkblock", "hyperlink", "address", "screentip", "emailsubject",
                "autoshape", "textbox", "wordart", "group", "alternativetext", "chartshape", "title", "x-axis", "y-axis", "z-axis" })
            {
                paired[name] = (short)2;
            }
            // "cf" is only in the paired table, and "br" and "field" are only in the standalone
            // table. So asking for "br" as an open tag gives the unknown weight.
            paired["cf"] = (short)3;
            Hashtable standalone = new Hashtable();
            standalone["br"] = (short)3;
            standalone["field"] = (short)3;
            // Both tables are filled in locals and only then stored, so neither field is ever left
            // holding a partly filled table.
            pairedTagWeights = paired;
            standaloneTagWeights = standalone;
        }

        public static short GetOpenTagWeight(string tagName)
        {
            return GetWeight(pairedTagWeights, tagName);
        }

        public static short GetCloseTagWeight(string tagName)
        {
            return GetWeight(pairedTagWeights, tagName);
        }

        public static short GetStandaloneTagWeight(string tagName)
        {
            return GetWeight(standaloneTagWeights, tagName);
        }

        private static short GetWeight(Hashtable weights, string tagName)
        {
            if (tagName == null || !weights.ContainsKey(tagName))
            {
                return (short)TagWeightConst.WT_UNKNOWN_TAG;
            }
            // The unboxing cast works only because every value was stored as a boxed short. A
            // value added as an int would throw InvalidCastException here.
            return (short)weights[tagName];
        }
    }
}
