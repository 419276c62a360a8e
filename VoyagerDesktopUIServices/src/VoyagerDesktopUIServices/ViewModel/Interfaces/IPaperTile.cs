/*
 * A tile, named for paper, whose only addition to ITile is IsEnabled.
 */
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface IPaperTile : ITile
    {
        bool IsEnabled { get; set; }
    }
}
