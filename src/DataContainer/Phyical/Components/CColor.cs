/*
 * Holds a colour as its RGB value and name, both strings stored as given; neither is parsed or
 * checked here.
 */
namespace Office12.Excel.DataContainer.Phyical.Components
{
    public class CColor : AComponents
    {
        private string rgbValue;
        private string name;

        public string RGBValue
        {
            get { return rgbValue; }
            set { rgbValue = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
