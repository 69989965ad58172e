using Office12.Excel.Factory;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    /// <summary>
    /// Base of the physical objects inside a part.
    /// </summary>
    public abstract class AComponents : AResource
    {
        /// <summary>
        /// The text that the backward stylesheets write for this object; empty by default.
        /// </summary>
        public virtual string GetXmlString()
        {
            return "";
        }
    }
}
