using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The ObserverTile is a special breed.  It is used to support molecules which need to observe the 
    /// values of multiple features in the data model.  By using the ObserverTile to contain such a 
    /// molecule the molecule can establish those feature relationships.
    /// </summary>
    public interface IMultiFeatureObserverTile : ITile
    {
        /// <summary>
        /// Bindings arrive as a string-keyed dictionary when the tile is created; this interface
        /// exposes only enabling.
        /// </summary>
        bool IsEnabled { get; set; }
    }
}
