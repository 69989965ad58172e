/*
 * One SmartArt data node: a ModelId string and a list of container streams holding its text.
 * GetXmlString hands the list to CContainerStream.GetParagraphsXmlString, so a null list, or a
 * stream without ParaRuns, adds nothing to the output.
 */
using System.Collections;
using Office12.Excel.DataContainer.Phyical.ContentStream;

namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CSmartArtData : AComponents
    {
        private string modelId;
        private ArrayList containerStream;

        public string ModelId
        {
            get { return modelId; }
            set { modelId = value; }
        }

        public ArrayList ContainerStream
        {
            get { return containerStream; }
            set { containerStream = value; }
        }

        /// <summary>
        /// The a:p elements of the node's text.
        /// </summary>
        public override string GetXmlString()
        {
            return CContainerStream.GetParagraphsXmlString(containerStream);
        }
    }
}
