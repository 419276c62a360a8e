namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// Tile that shows the picture of the printer with its options.
    /// </summary>
    public interface IProductMimicTile : ITile
    {
    }
}
