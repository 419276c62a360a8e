/*
 * Receives a StringRequest together with its new display string when it changes.
 */
using Obrefen.Printers.Extensions.Common.Data;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Interfaces
{
    public interface IStringRequestListener
    {
        void ProcessStringRequestValueChanged(StringRequest request, string displayString);
    }
}
