using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The options tile is the base for both combo boxes and notched sliders
    /// </summary>
    public interface IOptionTile : ITile
    {
        
         /// <summary>
         /// The one member shared by the combo box and notched slider forms.
         /// </summary>
         bool IsEnabled { get; set; }
   }
}
