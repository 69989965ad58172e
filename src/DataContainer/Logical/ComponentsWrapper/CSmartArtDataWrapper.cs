using System.Collections;

namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CSmartArtDataWrapper : AComponentsWrapper
    {
        private string modelId;
        private ArrayList paraCollection;

        public string ModelId
        {
            get { return modelId; }
            set { modelId = value; }
        }

        /// <summary>
        /// The node's text as the reader sends it (content, `cf` and paragraph wrappers).
        /// </summary>
        public ArrayList ParaCollection
        {
            get { return paraCollection; }
            set { paraCollection = value; }
        }
    }
}
