/*
 * Holds toner levels: black is always given, while cyan, magenta and yellow are null unless passed
 * in.
 */
namespace VoyagerDesktopUIServices.ViewModel
{
    public class TonerData
    {
        public int Black;
        public int? Cyan;
        public int? Magenta;
        public int? Yellow;

        public TonerData(int black, int? cyan = null, int? magenta = null, int? yellow = null)
        {
            this.Black = black;
            this.Cyan = cyan;
            this.Magenta = magenta;
            this.Yellow = yellow;
        }
    }
}
