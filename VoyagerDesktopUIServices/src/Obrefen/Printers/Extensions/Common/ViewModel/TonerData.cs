namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    /// <summary>
    /// Class to hold TonerData.
    /// </summary>
    public class TonerData
    {
        /// <summary>
        /// Public variables black
        /// </summary>
        public int Black;

        /// <summary>
        /// Public variables cyan
        /// </summary>
        public int? Cyan = null;

        /// <summary>
        /// Public variables magenta
        /// </summary>
        public int? Magenta = null;

        /// <summary>
        /// Public variables yellow
        /// </summary>
        public int? Yellow = null;

        /// <summary>
        /// Initializes a new instance of
        /// the TonerData class.
        /// </summary>
        /// <param name="black">
        /// Percentage of Black toner remaining.
        /// </param>
        /// <param name="cyan">
        /// Percentage of Cyan toner remaining.
        /// </param>
        /// <param name="magenta">
        /// Percentage of Magenta toner remaining.
        /// </param>
        /// <param name="yellow">
        /// Percentage of Yellow toner remaining.
        /// </param>
        public TonerData(int black, int? cyan = null, int? magenta = null, int? yellow = null)
        {
            // Values are stored unchecked, so nothing limits them to 0–100; a null colour level
            // means no reading for that colour.
            Black = black;
            Cyan = cyan;
            Magenta = magenta;
            Yellow = yellow;
        }
    }
}
