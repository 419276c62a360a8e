using System;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    /// <summary>
    /// Provides Interface for Integer Typed Feature Manager.
    /// </summary>
    public interface IIntegerFeatureManager : IFeatureManager, IDisposable
    {
        /// <summary>
        /// Current value; compare with GetInitialValue to see whether the user changed it.
        /// </summary>
        int GetCurrentValue();

        int GetInitialValue();

        void SetCurrentValue(int value);

        int GetDefaultValue();

        /// <summary>
        /// Pair read as the minimum and maximum allowed value.
        /// </summary>
        Tuple<int, int> GetCapabilities();
    }
}
