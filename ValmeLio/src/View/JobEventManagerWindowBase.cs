using Obrefen.Printers.Extensions.Common.Interfaces;

namespace ValmeLio.View
{
    /// <summary>
    /// Common class for all JobEventManager dialogs so we can use CastUp to hide native implementation.
    /// </summary>
    /// <seealso cref="VoyagerDesktopUIServices.View.MainWindowBase" />
    public abstract class JobEventManagerWindowBase : VoyagerDesktopUIServices.View.MainWindowBase
    {
        /// <summary>
        /// Sets the images.
        /// </summary>
        /// <param name="viewModelServices">The view model services.</param>
        public abstract void SetImages(IViewModelServices viewModelServices);

        /// <summary>
        /// Resizes as a tool window.
        /// </summary>
        public abstract void ResizeAsToolWindow();
    }
}
