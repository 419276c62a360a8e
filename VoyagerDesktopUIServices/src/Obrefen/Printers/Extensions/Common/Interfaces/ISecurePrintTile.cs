/*
 * A tile whose only addition to ITile is GetIsValid; it declares no IsEnabled.
 */
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    public interface ISecurePrintTile :  ITile
    {
        bool GetIsValid();
    }
}
