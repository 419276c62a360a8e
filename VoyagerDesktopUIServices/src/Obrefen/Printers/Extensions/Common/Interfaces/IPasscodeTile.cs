using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The passcode tile provides text entry control along with the string labels.  This use for this 
    /// tile is for passcode entry molecules (such as saved job passcode).  In addition to the strings
    /// in the molecule data is the passcode length.
    /// </summary>
    public interface IPasscodeTile :  ITile
    {
        bool IsEnabled { get; set; }
        /// <summary>
        /// IsRequired is a separate flag from IsEnabled. GetIsValid reports validity apart from
        /// both.
        /// </summary>
        bool IsRequired { get; set; }

        bool GetIsValid( );
    }
}
