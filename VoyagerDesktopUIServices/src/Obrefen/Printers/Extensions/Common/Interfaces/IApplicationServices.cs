using Obrefen.Printers.Extensions.Common.Data;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    public interface IApplicationServices //support the question of UIMode
    {
        /// <summary>
        /// The single query for the current UIMode.
        /// </summary>
        UIMode GetUIMode();
    }
}
