using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Logical.ContentStreamWrapper
{
    /// <summary>
    /// Base of the pieces of a paragraph: content, insets, character and paragraph properties.
    /// </summary>
    public abstract class ACharWrapper : AResourceWrapper
    {
    }
}
