namespace Office12.Excel.PlugInFilter.LabelPieces
{
    /// <summary>
    /// One piece of the stream that the filter sends to the host: a tag or a text.
    /// </summary>
    public abstract class ALabelPiece
    {
        public abstract void SetWeight();
    }
}
