using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The dimension tile is for displaying/interacting with a dimension with a unit of measure (pixels, inches, etc)
    /// There is a value label and a TextBox for the dimension value, and a ComboBox for the units.  There is 
    /// some work the user will need to do if there is a need to convert dimension values. 
    /// </summary>
    public interface IDimensionTile : ITile
    {
        /// <summary>
        /// Only enabling is exposed. CreateDimensionTile passes in the value binding and the units
        /// binding.
        /// </summary>
        bool IsEnabled { get; set; }
    }
}
