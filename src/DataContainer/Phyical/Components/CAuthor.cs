/*
 * A component holding an author's name as a string, null until set.
 */
namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CAuthor : AComponents
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
