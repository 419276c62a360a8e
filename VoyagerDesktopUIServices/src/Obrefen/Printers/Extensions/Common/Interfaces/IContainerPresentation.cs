using Obrefen.Printers.Extensions.Common.Data;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// This interface provides those public methods which would need to be overridden to adopts a specific platforms needs.
    /// </summary>
    public interface IContainerPresentation
    {
        /// <summary>
        /// IsHidden and IsEnabled are separate settable flags.
        /// </summary>
        bool IsHidden { get; set; }
        bool IsEnabled { get; set; }

    }
}
