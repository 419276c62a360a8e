using Obrefen.Printers.Extensions.Common.Data;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// The action taker is the interface which any view model entity which 
    /// supports child specified actions must implement.
    /// </summary>
    public interface IActionHandler
    {
        /// <summary>
        /// Same signature as IActionTaker.TakeAction, but the two are distinct types and not
        /// interchangeable.
        /// </summary>
        bool TakeAction(ActionData actionData);
    }
}
