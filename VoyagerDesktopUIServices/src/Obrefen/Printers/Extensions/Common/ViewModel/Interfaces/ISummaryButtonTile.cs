/*
 * Summary button tile: an ITile whose IsEnabled flag can be read and written.
 */
using System.Windows;
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Interfaces
{
    public interface ISummaryButtonTile : ITile
    {
        bool IsEnabled { get; set; }
    }
}
