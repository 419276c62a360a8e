/*
 * Updates a display string for StringData through a StringRequestManager and returns a bool; the
 * longer overload adds a feature, a ValueEnum value and a DisplayContext.
 */
using Obrefen.Printers.Extensions.Common.Data;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Interfaces
{
    public interface IStringRequestHandler
    {
        bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData);

        bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData,
            CoreInterop.FeatureIdentifierClr feature, ValueEnum value, DisplayContext context);
    }
}
