using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    /// <summary>
    /// Base of the physical objects that stand for a whole part of the package.
    /// </summary>
    public abstract class AFileSystem : AResource
    {
    }
}
