namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// One fax recipient as the recipients list and summary show it.
    /// </summary>
    public class RecipientElement
    {
        public string Name { get; set; }

        public string FaxNumber { get; set; }

        /// <summary>
        /// Whether the entry is selected in the list that shows it (the phonebook dialog).
        /// </summary>
        public bool IsSelected { get; set; }
    }
}
