/*
 * Adds nothing to AResourceWrapper and only gives the component wrappers one shared base type.
 */
using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public abstract class AComponentsWrapper : AResourceWrapper
    {
    }
}
