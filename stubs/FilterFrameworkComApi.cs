// Stand-in: the host's filter-framework API (tags, text, input properties, output sink); plain types that let the code run.
namespace Drarovex.Interop.FilterFrameworkComApi
{
    public enum ffTagEdge
    {
        ffTagEdgeOpen,
        ffTagEdgeClose
    }

    public enum ffTagHandling
    {
        ffTagExternal,
        ffTagInternal
    }

    public enum ffTextPosition
    {
        ffTextPositionNormal,
        ffTextPositionSuperscript,
        ffTextPositionSubscript
    }

    public enum ffValue
    {
        ffValueDefault,
        ffValueOn,
        ffValueOff
    }

    public interface FormattingProperties
    {
        ffValue Bold { get; set; }
        ffValue Italic { get; set; }
        ffValue Underline { get; set; }
        byte FontSize { get; set; }
        string FontName { get; set; }
        uint Colour { get; set; }
        ffTextPosition TextPosition { get; set; }
    }

    public class FormattingPropertiesClass : FormattingProperties
    {
        public ffValue Bold { get; set; }
        public ffValue Italic { get; set; }
        public ffValue Underline { get; set; }
        public byte FontSize { get; set; }
        public string FontName { get; set; }
        public uint Colour { get; set; }
        public ffTextPosition TextPosition { get; set; }
    }

    public interface TagProperties
    {
        string TagContent { get; set; }
        string DisplayText { get; set; }
        ffTagEdge StartEdge { get; set; }
        ffTagEdge EndEdge { get; set; }
        ffTagHandling TagHandling { get; set; }
        FormattingProperties Formatting { get; }
    }

    public class TagPropertiesClass : TagProperties
    {
        private FormattingProperties formatting = new FormattingPropertiesClass();

        public string TagContent { get; set; }
        public string DisplayText { get; set; }
        public ffTagEdge StartEdge { get; set; }
        public ffTagEdge EndEdge { get; set; }
        public ffTagHandling TagHandling { get; set; }

        public FormattingProperties Formatting
        {
            get { return formatting; }
        }
    }

    public interface TextProperties
    {
        string Text { get; set; }
    }

    public class TextPropertiesClass : TextProperties
    {
        public string Text { get; set; }
    }

    public interface InputProperties
    {
        string OriginalFilename { get; }
        string LastTtxFilename { get; }
        int SourceLcid { get; }
    }

    public class InputPropertiesClass : InputProperties
    {
        public string OriginalFilename { get; set; }
        public string LastTtxFilename { get; set; }
        public int SourceLcid { get; set; }
    }

    public interface CustomInfoProperties
    {
        string Category { get; }
    }

    public class CustomInfoPropertiesClass : CustomInfoProperties
    {
        public string Category { get; set; }
    }

    public interface IInput
    {
    }

    public interface IOutput
    {
        void StartOfInput(InputProperties inputProperties);
        void Tag(TagProperties tagProperties);
        void Text(TextProperties textProperties);
        void CustomInfo(CustomInfoProperties info);
        void EndOfInput();
    }
}
