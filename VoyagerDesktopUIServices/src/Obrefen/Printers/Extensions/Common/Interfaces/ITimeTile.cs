/*
 * Adds an enabled flag to a time tile, separate from ITile's IsHidden.
 */
namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    public interface ITimeTile : ITile
    {
        bool IsEnabled { get; set; }
    }
}
