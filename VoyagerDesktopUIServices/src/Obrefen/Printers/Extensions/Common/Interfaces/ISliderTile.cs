using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// Displays a string label, a slider with min and max control points and a display of what the current value is.
    /// Derived form the first slider which was dealing with opacity levels.
    /// </summary>
    public interface ISliderTile :  ITile
    {
        /// <summary>
        /// The value comes from the IntegerFeatureDataBinding passed to CreateSliderTile; this
        /// member only toggles enabling.
        /// </summary>
        bool IsEnabled { get; set; }
    }
}
