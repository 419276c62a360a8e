using System;
using System.Collections.Generic;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    /// <summary>
    /// Provides Interface for List Of Strings Typed Feature Manager.
    /// </summary>
    public interface IListOfStringsFeatureManager : IFeatureManager, IDisposable
    {
        /// <summary>
        /// Replaces the whole list, not single items.
        /// </summary>
        void SetCurrentValue(List<string> value);

        /// <summary>
        /// Pair of two integers describing allowed lengths.
        /// </summary>
        Tuple<int, int> GetCapabilities();

        List<string> GetCurrentValue();

        /// <summary>
        /// Characters allowed in the entries.
        /// </summary>
        string GetSupportedCharacters();

        List<string> GetDefaultValue();
    }
}
