using System;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    /// <summary>
    /// Provides Interface for String Typed Feature Manager.
    /// </summary>
    public interface IStringFeatureManager : IFeatureManager, IDisposable
    {
        /// <summary>
        /// Current value; compare with GetInitialValue to see whether the user changed it.
        /// </summary>
        string GetCurrentValue();

        string GetInitialValue();

        void SetCurrentValue(string value);

        string GetDefaultValue();

        /// <summary>
        /// Pair of two integers describing allowed lengths.
        /// </summary>
        Tuple<int, int> GetCapabilities();

        /// <summary>
        /// Characters allowed in the value.
        /// </summary>
        string GetSupportedCharacters();
    }
}
