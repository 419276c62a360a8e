/*
 * Declares how source data registers features as supported with the data model, with methods
 * grouped by value type, each keyed by a FeatureIdentifierClr and taking the current value.
 * ListOfStringsDelegateType, a parameterless delegate returning object, is declared alongside.
 */
using System;
using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{ 
    // Delegate Types
    public delegate object ListOfStringsDelegateType();

    public interface ISourceDataIntegrator
    {
        /// <summary>
        /// The optional flags default to isRequired false and initialValueIsCurrentValue true; the
        /// longer boolean overload uses the same defaults.
        /// </summary>
        void AddOptionFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, List<ValueEnum> values, 
            ValueEnum defaultValue, ValueEnum currentValue, bool isRequired = false, bool initialValueIsCurrentValue = true);

        /// <summary>
        /// replaceOptions defaults to false when omitted.
        /// </summary>
        void AddOptionsAsSupported(CoreInterop.FeatureIdentifierClr feature, List<ValueEnum> values, bool replaceOptions = false);

        void AddStringFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, string currentValue);

        void AddBooleanFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, bool defaultValue,
            bool currentValue, bool isRequired = false, bool initialValueIsCurrentValue = true);

        /// <summary>
        /// Shorter overload with only a current value; no default value or flags are passed.
        /// </summary>
        void AddBooleanFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, bool currentValue);

        /// <summary>
        /// The integer overloads differ in what follows the current value: nothing, a range given
        /// as an integer pair, or a specified flag.
        /// </summary>
        void AddIntegerFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, int currentValue);

        void AddIntegerFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, int currentValue,
            Tuple<int, int> range);

        void AddIntegerFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, int currentValue,
            bool fIsSpecified);

        void AddListOfStringsFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, List<string> currentValues, bool fIsSpecified);

        void AddFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature);

        void BeginFeatureClone(CoreInterop.FeatureIdentifierClr hoCloneFeatureIdentifierClr,
            CoreInterop.FeatureIdentifierClr hoMasterFeatureIdentifierClr);

        /// <summary>
        /// Bytes features take their current value as a string, not a byte array; the longer
        /// overload adds a range and a string of supported characters.
        /// </summary>
        void AddBytesFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, string currentValue,
            bool fIsSpecified);

        void AddBytesFeatureAsSupported(CoreInterop.FeatureIdentifierClr feature, string currentValue,
            bool fIsSpecified, Tuple<int, int> range, string sCharactersSupported);
    }
}
