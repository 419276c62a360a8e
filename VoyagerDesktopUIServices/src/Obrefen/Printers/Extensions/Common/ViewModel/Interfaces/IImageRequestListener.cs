/*
 * Receives a callback with the ImageRequest whose value has changed.
 */
using Obrefen.Printers.Extensions.Common.Data;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Interfaces
{
    public interface IImageRequestListener
    {
        void ProcessImageRequestValueChanged(ImageRequest request);
    }
}
