/*
 * A tab entry that gives its label text and the id of its container.
 */
using System.Windows.Controls;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface ITabItem
    {
        string GetLabelDisplayString();

        string GetContainerId();
    }
}
