using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The checkbox is for displaying a checkbox.  Checkbox are a no fuss deal with labels, and bool data bindings.
    /// </summary>
    public interface ICheckBoxTile
        :ITile
    {
        /// <summary>
        /// CreateCheckBoxTile binds this tile through an OptionFeatureDataBinding.
        /// </summary>
        bool IsEnabled { get; set; }
    }
}
