namespace Office12.Excel.PlugInFilter.LabelPieces
{

    /// <summary>
    /// Summary description for TagWeightConst .
    /// This class contains the all constant variables
    /// </summary>
    public class TagWeightConst
    {
        /// <summary>
        /// Sentinel weight for tags that have no assigned weight.
        /// </summary>
        public const int WT_UNKNOWN_TAG = -1;
    }
}
