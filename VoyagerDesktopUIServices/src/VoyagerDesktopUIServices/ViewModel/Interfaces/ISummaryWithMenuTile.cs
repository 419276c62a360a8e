/*
 * A tile adding IsEnabled and UpdateDisplay to ITile, so callers can refresh what it shows.
 */
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface ISummaryWithMenuTile : ITile
    {
        bool IsEnabled { get; set; }
        void UpdateDisplay();
    }
}
