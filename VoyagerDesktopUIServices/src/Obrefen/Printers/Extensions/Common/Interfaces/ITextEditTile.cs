namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    public interface ITextEditTile : ITile
    {
        bool IsEnabled { get; set; }

        bool IsRequired { get; set; }

        /// <summary>
        /// Whether the text entered passes the tile's validation.
        /// </summary>
        bool IsContentValid { get; }
    }
}
