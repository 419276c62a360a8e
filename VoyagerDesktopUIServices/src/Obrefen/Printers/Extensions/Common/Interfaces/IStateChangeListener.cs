using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace Obrefen.Printers.Extensions.Common.Interfaces
{
    /// <summary>
    /// Told by the state manager when the state for a state id it listens to changes.
    /// </summary>
    public interface IStateChangeListener
    {
        void OnStateChanged(string stateId, StateEnum eState);
    }
}
