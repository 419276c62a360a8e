/*
 * Option feature contract whose values are ValueEnum members. It exposes the current, effective
 * current, default and initial values, the supported list and the state of each value. Callers can
 * set the current and default values, override value states, and replace or merge the supported
 * list. User-defined options can be added from display strings, within custom length and character
 * limits, and two events report changes to supported values and value states.
 */
using System;
using System.Collections.Generic;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    /// <summary>
    /// Provides Interface for Option Typed Feature Manager. It provides access to an option
    /// </summary>
    public interface IOptionFeatureManager : IFeatureManager, IDisposable
    {
        bool IsUserDefinable { get; }

        ValueEnum GetCurrentValue();

        ValueEnum GetEffectiveCurrentValue();

        ValueEnum GetDefaultValue();

        ValueEnum GetInitialValue();

        void SetCurrentValue(ValueEnum value);

        void SetDefaultValue(ValueEnum value);

        List<ValueEnum> GetCapabilities();

        bool IsValueSupported(ValueEnum value);

        string GetDisplayStringForValue(ValueEnum value);

        Tuple<int, int> GetCustomLengthCapabilities();

        string GetCustomSupportedCharacters();

        List<OptionWithStateCS> GetOptionsWithState();

        OptionWithStateCS GetOptionWithStateForValue(ValueEnum value);

        event EventHandler ValueStatesChanged;

        event EventHandler SupportedValuesChanged;

        void SetValueStateOverrides(List<OptionWithStateCS> overrides);

        ValueEnum AddUserDefinedOption(string displayString);

        ValueEnum GetOrCreateValueEnumFromString(string sValue);

        void SetSupportedOptionValues(List<ValueEnum> value);

        void MergeSupportedOptionValues(List<ValueEnum> value);
    }
}
