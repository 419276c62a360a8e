namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// Tile that hosts the presentation of a nested molecule container.
    /// </summary>
    public interface IChildContainerTile : ITile
    {
    }
}
