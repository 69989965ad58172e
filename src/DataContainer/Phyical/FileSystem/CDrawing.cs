using System.Collections;

namespace Office12.Excel.DataContainer.Phyical.FileSystem
{
    public class CDrawing : AFileSystem
    {
        private ArrayList shapeCollection;

        /// <summary>
        /// The drawing's objects (AShape) in document order.
        /// </summary>
        public ArrayList ShapeCollection
        {
            get { return shapeCollection; }
            set { shapeCollection = value; }
        }
    }
}
