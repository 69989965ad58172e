namespace Office12.Excel.DataContainer.Logical
{
    /// <summary>
    /// Marks the logical wrappers that the visitors walk.
    /// </summary>
    public interface IExcelLogicalMarkup
    {
    }
}
