/*
 * Converts a header or footer string into a list of sections of character runs, and back again.
 * Parse scans the string once: it splits at section codes, turns field codes into CInsert runs and
 * folds font codes into a CCharFormatting through ReadFormatCode. GetHeaderFooterString walks the
 * sections back and uses AppendFormatCodes to write only the codes that differ from the run
 * before.
 */
using System;
using System.Collections;
using System.Text;
using Office12.Excel.DataContainer.Phyical.ContentStream;
using Office12.Excel.DataContainer.Phyical.Formatting;
using Office12.Excel.DataContainer.Phyical.Property;
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// One header or footer string of a sheet (Type oddHeader ... firstFooter) as its sections
    /// (CHeaderFooterSummay, in HFDetailCollection), each holding runs of text and fields (CInsert
    /// whose content is a FactoryConst FIELDNAME_*). The codes that change the font are the runs'
    /// formatting, which holds from the code to the end of its section: the runs between two codes
    /// share one formatting object.
    /// </summary>
    public class CHeaderFooter : AComponents
    {
        /// <summary>
        /// FieldCodes and FieldNames are parallel: an entry in one matches the entry at the same
        /// index in the other, so both must change together. Parse looks codes up with a
        /// one-character string, so only single-character entries can ever match.
        /// </summary>
        private static readonly string[] FieldCodes = { FactoryConst.XATTRIB_FIELDNAME_DATE, FactoryConst.XATTRIB_FIELDNAME_TIME,
            FactoryConst.XATTRIB_FIELDNAME_PAGE, FactoryConst.XATTRIB_FIELDNAME_PAGES, FactoryConst.XATTRIB_FIELDNAME_FILE,
            FactoryConst.XATTRIB_FIELDNAME_PATH, FactoryConst.XATTRIB_FIELDNAME_TAB, FactoryConst.XATTRIB_FIELDNAME_PICTURE };
        private static readonly string[] FieldNames = { FactoryConst.FIELDNAME_DATE, FactoryConst.FIELDNAME_TIME,
            FactoryConst.FIELDNAME_PAGE, FactoryConst.FIELDNAME_PAGES, FactoryConst.FIELDNAME_FILE,
            FactoryConst.FIELDNAME_PATH, FactoryConst.FIELDNAME_TAB, FactoryConst.FIELDNAME_PICTURE };
        private string type;
        private ArrayList hfDetailCollection = new ArrayList();

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public ArrayList HFDetailCollection
        {
            get { return hfDetailCollection; }
            set { hfDetailCollection = value; }
        }

        /// <summary>
        /// Reads a header or footer string: "&amp;&amp;" is an ampersand, text before any section
        /// code is centred, and a code that is neither a section, a field nor a font code is kept
        /// as a field holding the code itself.
        /// </summary>
        public static CHeaderFooter Parse(string type, string text)
        {
            CHeaderFooter headerFooter = new CHeaderFooter();
            headerFooter.type = type;
            CHeaderFooterSummay section = null;
            CCharFormatting format = null;
            StringBuilder content = new StringBuilder();
            // Each run gets the current format object by reference, not as a copy.
            void Add(ACharRun run, string runContent)
            {
                section = section ?? headerFooter.AddSection(FactoryConst.SEGMENT_CENTER);
                run.CharProperty = new CCharProperty();
                run.CharProperty.Content = runContent;
                run.CharProperty.CharFormatting = format;
                section.ContentStreamCollection.CharRuns.Add(run);
            }
            for (int i = 0; i < text.Length; i++)
            {
                // code is the character after an ampersand, or '\0' for any other character and
                // for an ampersand at the very end, which is kept as literal text. For "A&&B" the
                // pair appends one '&' and skips the second, giving "A&B".
                char code = text[i] == '&' && i + 1 < text.Length ? text[i + 1] : '\0';
                if (code == '\0' || code == '&')
                {
                    content.Append(text[i]);
                    i += code == '&' ? 1 : 0;
                    continue;
                }
                // Text gathered so far is flushed before the code is applied, so it keeps the
                // section and formatting in force before the code.
                if (content.Length > 0)
                {
                    Add(new CCharRun(), content.ToString());
                    content.Length = 0;
                }
                // Moves i onto the code character; ReadFormatCode returns the last index the code
                // used, and the loop's i++ steps past it.
                i++;
                int field = Array.IndexOf(FieldCodes, code.ToString());
                if (code == 'L' || code == 'C' || code == 'R')
                {
                    // Each section code adds a new section, even when it repeats the segment
                    // before, and resets the formatting to none. "&LA&&B&RC" gives a left section
                    // with run "A&B" and a right section with run "C".
                    section = headerFooter.AddSection(code == 'L' ? FactoryConst.SEGMENT_LEFT : code == 'C' ? FactoryConst.SEGMENT_CENTER : FactoryConst.SEGMENT_RIGHT);
                    format = null;
                }
                else if (field >= 0)
                {
                    Add(new CInsert(), FieldNames[field]);
                }
                else if ("\"0123456789KBIUESXY".IndexOf(code) < 0)
                {
                    Add(new CInsert(), "&" + code);
                }
                else
                {
                    // Works on a copy so runs already added keep the old object; the first format
                    // code in a section starts from empty formatting.
                    format = Copy(format) ?? new CCharFormatting();
                    i = ReadFormatCode(text, i, format);
                }
            }
            if (content.Length > 0)
            {
                Add(new CCharRun(), content.ToString());
            }
            return headerFooter;
        }

        /// <summary>
        /// The header or footer string: each section's code, then for each run the codes that
        /// change the formatting from the run before (the section starts unformatted; no value is
        /// the default), then its text or field code.
        /// </summary>
        public string GetHeaderFooterString(string defaultFontSize)
        {
            StringBuilder text = new StringBuilder();
            foreach (CHeaderFooterSummay section in hfDetailCollection)
            {
                // Writes '&' and the segment's first character, defaulting to the centre segment.
                // Parse reads only L, C and R here, so a round trip needs segment names that start
                // with those letters.
                text.Append('&').Append((section.Segment ?? FactoryConst.SEGMENT_CENTER)[0]);
                // Each section starts from empty formatting, matching Parse, which resets the
                // format at every section code.
                CCharFormatting state = new CCharFormatting();
                foreach (ACharRun run in (section.ContentStreamCollection == null ? null : section.ContentStreamCollection.CharRuns) ?? new ArrayList())
                {
                    if (run.CharProperty == null)
                    {
                        continue;
                    }
                    // A run without formatting counts as all defaults, so codes are written to
                    // turn off whatever the previous run set.
                    CCharFormatting format = run.CharProperty.CharFormatting ?? new CCharFormatting();
                    AppendFormatCodes(text, state, format, defaultFontSize);
                    state = format;
                    string content = run.CharProperty.Content ?? "";
                    int field = Array.IndexOf(FieldNames, content);
                    if (run is CInsert)
                    {
                        // A field name maps back to its code through the parallel arrays; any
                        // other CInsert content is written as is.
                        text.Append(field >= 0 ? "&" + FieldCodes[field] : content);
                    }
                    else
                    {
                        // Literal ampersands are doubled so they are not read as codes ("A&B"
                        // becomes "A&&B"), and CRLF becomes LF.
                        text.Append(content.Replace("&", "&&").Replace("\r\n", "\n"));
                    }
                }
            }
            return text.ToString();
        }

        private CHeaderFooterSummay AddSection(string segment)
        {
            CHeaderFooterSummay section = new CHeaderFooterSummay();
            section.Segment = segment;
            section.ContentStreamCollection = new CContainerStream();
            section.ContentStreamCollection.CharRuns = new ArrayList();
            hfDetailCollection.Add(section);
            return section;
        }

        /// <summary>
        /// Applies the font code at text[i] (&amp;"font,style", a size, &amp;K colour or a toggle)
        /// and gives the index of its last character.
        /// </summary>
        private static int ReadFormatCode(string text, int i, CCharFormatting format)
        {
            char code = text[i];
            int end = i;
            if (code == '"')
            {
                // An unclosed quote takes the rest of the text as the font code. The name and
                // style split at the first comma only; the default font's name is stored as null,
                // and bold and italic are set from the style rather than toggled.
                end = text.IndexOf('"', i + 1);
                end = end < 0 ? text.Length - 1 : end;
                string[] font = text.Substring(i + 1, Math.Max(0, end - i - 1)).Split(new char[] { ',' }, 2);
                format.FontName = font[0] == FactoryConst.DEFAULT_FONT ? null : font[0];
                string style = font.Length > 1 ? font[1] : "";
                format.IsBold = style.Contains(FactoryConst.BOLD) ? "1" : null;
                format.IsItalic = style.Contains(FactoryConst.ITALIC) ? "1" : null;
            }
            else if (char.IsDigit(code))
            {
                // Consumes every following digit: for "&12x" the code starts at '1', end stops at
                // '2', and FontSize becomes "12".
                while (end + 1 < text.Length && char.IsDigit(text[end + 1]))
                {
                    end++;
                }
                format.FontSize = text.Substring(i, end - i + 1);
            }
            else if (code == 'K')
            {
                // Takes up to six characters after K, fewer near the end of the text: "&KFF0000"
                // gives FontColor "FF0000".
                end = Math.Min(i + 6, text.Length - 1);
                format.FontColor = text.Substring(i + 1, end - i);
            }
            else if (code == 'B' || code == 'I')
            {
                string value = IsOn(code == 'B' ? format.IsBold : format.IsItalic) ? null : "1";
                format.IsBold = code == 'B' ? value : format.IsBold;
                format.IsItalic = code == 'I' ? value : format.IsItalic;
            }
            else if (code == 'S')
            {
                format.Strike = IsOn(format.Strike) ? null : "1";
            }
            else if (code == 'U' || code == 'E')
            {
                string value = code == 'U' ? FactoryConst.XATTRIB_SINGLE : FactoryConst.XATTRIB_DOUBLE;
                // U sets single and E double underline; repeating the active kind clears it, while
                // the other kind replaces it.
                format.UnderLine = format.UnderLine == value ? null : value;
            }
            else
            {
                // Parse lets only X and Y reach this branch, so anything other than X means
                // subscript; repeating the active kind clears it.
                string value = code == 'X' ? FactoryConst.ATTRIB_SUPERSCRIPT : FactoryConst.ATTRIB_SUBSCRIPT;
                format.BaseLine = format.BaseLine == value ? null : value;
            }
            return end;
        }

        private static void AppendFormatCodes(StringBuilder text, CCharFormatting from, CCharFormatting to, string defaultFontSize)
        {
            if (to.FontName != from.FontName)
            {
                string style = (IsOn(to.IsBold) ? FactoryConst.BOLD + " " : "") + (IsOn(to.IsItalic) ? FactoryConst.ITALIC : "");
                text.Append("&\"").Append(to.FontName ?? FactoryConst.DEFAULT_FONT).Append(',')
                    .Append(style.Length == 0 ? FactoryConst.REGULAR : style.Trim()).Append('"');
            }
            else
            {
                text.Append(IsOn(to.IsBold) != IsOn(from.IsBold) ? "&B" : "").Append(IsOn(to.IsItalic) != IsOn(from.IsItalic) ? "&I" : "");
            }
            if ((to.FontSize ?? "") != (from.FontSize ?? ""))
            {
                // When the new run has no size but the previous run had one, defaultFontSize is
                // written to return to the default.
                text.Append('&').Append(to.FontSize ?? defaultFontSize);
            }
            if ((to.FontColor ?? "") != (from.FontColor ?? ""))
            {
                string color = to.FontColor ?? "000000";
                // A missing colour writes "000000"; a longer value keeps its last six characters,
                // so "FFFF0000" is written as "&KFF0000".
                text.Append("&K").Append(color.Length > 6 ? color.Substring(color.Length - 6) : color);
            }
            text.Append(IsOn(to.Strike) != IsOn(from.Strike) ? "&S" : "");
            if (to.UnderLine != from.UnderLine)
            {
                // Writes the code that toggles the old underline off, then the code that turns the
                // new one on. Single to double gives "&U&E", which Parse reads back as single
                // cleared, then double set.
                text.Append(GetUnderLineCode(from.UnderLine)).Append(GetUnderLineCode(to.UnderLine));
            }
            if (to.BaseLine != from.BaseLine)
            {
                // Uses the same off-then-on pair for the baseline: superscript to subscript gives
                // "&X&Y".
                text.Append(GetBaseLineCode(from.BaseLine)).Append(GetBaseLineCode(to.BaseLine));
            }
        }

        private static string GetUnderLineCode(string underLine)
        {
            return !IsOn(underLine) ? "" : underLine == FactoryConst.XATTRIB_DOUBLE ? "&E" : "&U";
        }

        private static string GetBaseLineCode(string baseLine)
        {
            return baseLine == FactoryConst.ATTRIB_SUPERSCRIPT ? "&X" : baseLine == FactoryConst.ATTRIB_SUBSCRIPT ? "&Y" : "";
        }

        private static bool IsOn(string value)
        {
            // Null, the off value, "0" and "none" count as off; any other text counts as on.
            return value != null && value != FactoryConst.ATTRIB_VAL_OFF && value != "0" && value != "none";
        }

        private static CCharFormatting Copy(CCharFormatting format)
        {
            if (format == null)
            {
                return null;
            }
            // Only these eight values are carried into the copy.
            CCharFormatting copy = new CCharFormatting();
            copy.FontName = format.FontName;
            copy.FontSize = format.FontSize;
            copy.FontColor = format.FontColor;
            copy.IsBold = format.IsBold;
            copy.IsItalic = format.IsItalic;
            copy.UnderLine = format.UnderLine;
            copy.Strike = format.Strike;
            copy.BaseLine = format.BaseLine;
            return copy;
        }
    }
}
