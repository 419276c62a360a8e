/*
 * Boolean feature contract: read and set the current value, read the default.
 */
using System;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IBooleanFeatureManager : IFeatureManager, IDisposable
    {
        bool GetCurrentValue();

        void SetCurrentValue(bool value);

        bool GetDefaultValue();
    }
}
