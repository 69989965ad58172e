namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CChartSheet : AFileSystem
    {
    }
}
