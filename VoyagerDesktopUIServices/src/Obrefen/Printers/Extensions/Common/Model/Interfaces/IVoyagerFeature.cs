using System;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    // Interface for a feature that reports changes of its current value.
    public interface IVoyagerFeature
    {
        /// <summary>
        /// Subscribers must unsubscribe to avoid keeping the feature and themselves alive.
        /// </summary>
        event EventHandler CurrentValueChanged;
    }
}
