/*
 * Adds an enabled flag to a text tile, separate from ITile's IsHidden.
 */
namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    public interface ITextTile : ITile
    {
        bool IsEnabled { get; set; }
    }
}
