namespace Office12.Excel.DataContainer.Logical.ComponentsWrapper
{
    public class CSmartArtDataWrapper : AComponentsWrapper
    {
        private string modelId;

        public string ModelId
        {
            get { return modelId; }
            set { modelId = value; }
        }
    }
}
