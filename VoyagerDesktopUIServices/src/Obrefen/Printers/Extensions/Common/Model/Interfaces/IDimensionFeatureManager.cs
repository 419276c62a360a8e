/*
 * Dimension feature contract: current, default and factory-default DimensionClr values,
 * capabilities as a pair of dimensions, and a SupportedValuesChanged event.
 */
using System;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IDimensionFeatureManager : IFeatureManager, IDisposable
    {
        CoreInterop.DimensionClr GetCurrentValue();

        void SetCurrentValue(CoreInterop.DimensionClr value);

        CoreInterop.DimensionClr GetDefaultValue();

        CoreInterop.DimensionClr GetFactoryDefaultValue();

        Tuple<CoreInterop.DimensionClr, CoreInterop.DimensionClr> GetCapabilities();

        event EventHandler SupportedValuesChanged;
    }
}
