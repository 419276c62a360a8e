using System.Collections.Generic;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// Supplies the tiles that a container presentation builder lays out.
    /// </summary>
    public interface ITileProvider
    {
        List<ITile> GetTiles();
    }
}
