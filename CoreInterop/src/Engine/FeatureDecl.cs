using System;
using System.Collections.Generic;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// What the data model knows about a feature apart from its values: whether it is supported
    /// and required, the values, range and characters it supports, and its restriction state.
    /// Data sources fill it through AddFeatureAsSupported and the capability setters of the feature
    /// refs. A list item or a feature in a context uses the declaration of its template (the path
    /// without list indices) or of its bare leaf feature until it gets one of its own.
    /// </summary>
    internal sealed class FeatureDecl
    {
        public FeatureKind Kind;
        public bool Supported;
        public bool Required;
        public bool UserDefinable;
        public List<ValueEnum> SupportedValues;
        public Tuple<int, int> Range;
        public Tuple<Dimension, Dimension> DimensionRange;
        public string SupportedCharacters = "";
        public bool FeatureRestricted;
        public bool UnspecifiedRestricted;
        public string InfoBtnMsg = "";
        public string CbrBtnMsg = "";
        public Dictionary<ValueEnum, OptionWithStateCS> OptionStates = new Dictionary<ValueEnum, OptionWithStateCS>();

        public FeatureDecl(FeatureKind eKind)
        {
            Kind = eKind;
        }

        public FeatureDecl Clone()
        {
            FeatureDecl oCopy = (FeatureDecl)MemberwiseClone();
            oCopy.SupportedValues = SupportedValues == null ? null : new List<ValueEnum>(SupportedValues);
            oCopy.OptionStates = new Dictionary<ValueEnum, OptionWithStateCS>(OptionStates);
            return oCopy;
        }

        /// <summary>
        /// The supported options with their restriction state and messages, in supported order.
        /// </summary>
        public List<OptionWithStateCS> GetOptionStates()
        {
            List<OptionWithStateCS> options = new List<OptionWithStateCS>();
            if (SupportedValues != null)
            {
                foreach (ValueEnum eValue in SupportedValues)
                {
                    OptionWithStateCS oState;
                    options.Add(OptionStates.TryGetValue(eValue, out oState) ? oState : new OptionWithStateCS(eValue, false, "", ""));
                }
            }
            return options;
        }

        /// <summary>
        /// Whether oValue may be stored: an option must be one of the supported values (unless the
        /// feature takes user-defined values), an integer must lie in the range, a string or byte
        /// value must have a length in the range, a dimension must lie in the dimension range.
        /// NIL_VALUE and values of features that declare no list or range always pass.
        /// </summary>
        public bool Allows(object oValue)
        {
            switch (Kind)
            {
                case FeatureKind.Option:
                    ValueEnum eValue = (ValueEnum)oValue;
                    return eValue == ValueEnum.NIL_VALUE || UserDefinable || SupportedValues == null
                        || SupportedValues.Count == 0 || SupportedValues.Contains(eValue);
                case FeatureKind.Integer:
                    return Range == null || ((int)oValue >= Range.Item1 && (int)oValue <= Range.Item2);
                case FeatureKind.String:
                    return Range == null || (((string)oValue).Length >= Range.Item1 && ((string)oValue).Length <= Range.Item2);
                case FeatureKind.Bytes:
                    return Range == null || (((byte[])oValue).Length >= Range.Item1 && ((byte[])oValue).Length <= Range.Item2);
                case FeatureKind.Dimension:
                    return DimensionRange == null
                        || (DimensionRange.Item1.CompareTo((Dimension)oValue) <= 0 && DimensionRange.Item2.CompareTo((Dimension)oValue) >= 0);
                default:
                    return true;
            }
        }
    }
}
