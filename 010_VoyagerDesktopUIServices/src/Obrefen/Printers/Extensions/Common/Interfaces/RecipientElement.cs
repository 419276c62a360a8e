namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// One fax recipient as the recipients list and summary show it.
    /// </summary>
    public class RecipientElement
    {
        public string Name { get; set; }

        public string FaxNumber { get; set; }
    }
}
