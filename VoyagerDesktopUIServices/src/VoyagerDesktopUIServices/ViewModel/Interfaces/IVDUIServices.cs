/*
 * Combines UI and view model services, adding a help id lookup per container id.
 */
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Interfaces
{
    public interface IVDUIServices : IUIServices, IViewModelServices
    {
        string GetHelpIdForContainer( string containerId );
    }
}
