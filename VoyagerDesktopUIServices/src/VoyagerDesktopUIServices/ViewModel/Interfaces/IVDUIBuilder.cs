/*
 * Extends IUIBuilder with lookup of dialog data by container id.
 */
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface IVDUIBuilder : IUIBuilder
    {
        Data.DialogData GetDataForDialog(string sContainerId);
    }
}
