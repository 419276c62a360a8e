using Obrefen.Printers.Extensions.Common.Data;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The action taker is the interface which any view model entity which 
    /// supports child specified actions must implement.
    /// </summary>
    public interface IActionTaker
    {
        /// <summary>
        /// Distinct from IActionHandler despite the identical member.
        /// </summary>
        bool TakeAction(ActionData actionData);
    }
}
