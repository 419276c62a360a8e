using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The button tile is for displaying a buttons that require user interaction or simply need to be
    /// commanded to interact with some other object.  Button tiles do not need to have associated 
    /// bindings, but if they do then those values are used to set the state of the button. 
    /// </summary>
    public interface IButtonTile :  ITile
    {
      /// <summary>
      /// Enabling is the only state set through this interface; any other state comes from the
      /// tile's bindings.
      /// </summary>
      bool IsEnabled { get; set; }
    }
}
