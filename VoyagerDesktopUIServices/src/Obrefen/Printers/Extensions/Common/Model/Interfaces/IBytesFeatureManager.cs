/*
 * Byte-array feature contract: current, default and factory-default values, and capabilities
 * returned as an integer pair.
 */
using System;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    public interface IBytesFeatureManager : IFeatureManager, IDisposable
    {
        byte[] GetCurrentValue();

        void SetCurrentValue(byte[] value);

        byte[] GetDefaultValue();

        byte[] GetFactoryDefaultValue();

        Tuple<int, int> GetCapabilities();
    }
}
