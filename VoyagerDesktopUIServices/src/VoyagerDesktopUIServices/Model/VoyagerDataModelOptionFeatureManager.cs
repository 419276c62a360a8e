//
// VoyagerDataModelOptionFeatureManager.cs
//
// Implementation of IOptionFeatureManager for use with printer data
//

using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using ObbeNo;

namespace VoyagerDesktopUIServices.Model 
{
    /// <summary>
    /// Specific feature manager for dealing with options from a printer.
    /// </summary>
    public class VoyagerDataModelOptionFeatureManager : VDFeatureManagerBase, IOptionFeatureManager
    {
        /// <summary>
        /// This is null when the identifier resolves to no feature or to a non-option feature.
        /// GetCurrentValue, IsSupported and OnDispose check for that case, and the other members
        /// require the feature to exist.
        /// </summary>
        private CoreInterop.OptionObservedFeatureClr _optionFeature;
        /// <summary>
        /// This is true when the feature's top context lies in the print-mode defaults range. Such
        /// page-level features may fall back to a job-level value in GetEffectiveCurrentValue.
        /// </summary>
        private bool _fIsPageLevelFeature;
        /// <summary>
        /// This is only consulted when _fIsPageLevelFeature is true, and it stays false along with
        /// it when the lookup fails.
        /// </summary>
        private bool _fIsJobLevelFeatureSupported;

        /// <summary>
        /// When non-null, this list replaces the feature's own option states in GetOptionsWithState
        /// and GetOptionWithStateForValue, and through them in IsRestricted.
        /// </summary>
        private List<ObbeNo.OptionWithStateCS> _optionStateOverrides;

        public VoyagerDataModelOptionFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr, CoreInterop.DataModelManagerClr dataModelNative) : base(oFeatureIdentifierClr)
        {
            _optionFeature = dataModelNative.GetObservedFeatureClr(oFeatureIdentifierClr) as CoreInterop.OptionObservedFeatureClr;

            if (_optionFeature != null)
            {
                ObbeNo.DataModelIdsClr.FeatureEnum tContextFeatureEnum = oFeatureIdentifierClr.GetTopContextFeatureEnum();

                // This relies on the enum's declaration order: any top context whose value lies
                // between PlexGrp and QtyOverridePlex inclusive is treated as page-level.
                if ((tContextFeatureEnum >= ObbeNo.DataModelIdsClr.FeatureEnum.SelectionContext_PrintModeDefaults_PlexGrp) &&
                    (tContextFeatureEnum <= ObbeNo.DataModelIdsClr.FeatureEnum.SelectionContext_PrintModeDefaults_QtyOverridePlex))
                {
                    _fIsPageLevelFeature = true;
                    _fIsJobLevelFeatureSupported = _optionFeature.IsSupportedAtJobLevel();
                }
                else
                {
                    _fIsPageLevelFeature = false;
                    // Non-page-level features never take the job-level fallback, so this true
                    // value has no effect on GetEffectiveCurrentValue.
                    _fIsJobLevelFeatureSupported = true;
                }

                // specify that we want the CurrentValue, DefaultValue, SupportedValues, and state information
                // leaf data to be consistently sync'ed to the current data from the printer
                _optionFeature.SetObjectToKeepCurrentValueSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _optionFeature.SetObjectToKeepDefaultValueSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _optionFeature.SetObjectToKeepSupportedValuesSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _optionFeature.SetObjectToKeepStateInformationSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
            }
        }

        /// <summary>
        /// A feature with more than one supported value also counts as restricted when fewer than
        /// two of its options are unrestricted, because then no choice between values remains.
        /// Example: capabilities {A,B,C} with only B unrestricted gives 1 &lt; 2, so the result is
        /// true. With zero or one capability, only the base result matters. Option states come from
        /// GetOptionsWithState, so any overrides take part.
        /// </summary>
        public override bool IsRestricted()
        {
            if (base.IsRestricted())
            {
                return true;
            }
            else
            {
                if (GetCapabilities().Count > 1)
                {
                    List<ObbeNo.OptionWithStateCS> listOfOptionsWithState = GetOptionsWithState();
                    int nNumOptionsNotRestricted = 0;

                    foreach (ObbeNo.OptionWithStateCS option in listOfOptionsWithState)
                    {
                        if (!option.IsRestricted)
                        {
                            nNumOptionsNotRestricted++;
                        }
                    }

                    return nNumOptionsNotRestricted < 2;
                }
            }

            return false;
        }

        public bool IsUserDefinable
        {
            get { return _optionFeature.IsUserDefinable; }
        }

        protected override CoreInterop.ObservedFeatureClr GetObservedFeatureClr()
        {
            return _optionFeature;
        }

        /// <summary>
        /// Each event forwards the subscription to a handler proxy on the observed feature, passing
        /// this manager along. Nothing is stored in this class.
        /// </summary>
        public event EventHandler CurrentValueChanged
        {
            add { _optionFeature.AddCurrentValuesChangedHandlerProxy(value, this); }
            remove { _optionFeature.RemoveCurrentValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler DefaultValueChanged
        {
            add { _optionFeature.AddDefaultValuesChangedHandlerProxy(value, this); }
            remove { _optionFeature.RemoveDefaultValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler ValueStatesChanged
        {
            add { _optionFeature.AddOptionStatesChangedHandlerProxy(value, this); }
            remove { _optionFeature.RemoveOptionStatesChangedHandlerProxy(value, this); }
        }

        public event EventHandler SupportedValuesChanged
        {
            add { _optionFeature.AddSupportedValuesChangedHandlerProxy(value, this); }
            remove { _optionFeature.RemoveSupportedValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler RestrictedStateChanged
        {
            add { _optionFeature.AddFeatureRestrictedStateChangedHandlerProxy(value, this); }
            remove { _optionFeature.RemoveFeatureRestrictedStateChangedHandlerProxy(value, this); }
        }

        /// <summary>
        /// Unknown doubles as the sentinel for an unspecified value, and it is also returned when
        /// the feature lookup failed.
        /// </summary>
        public DataModelIdsClr.ValueEnum GetCurrentValue()
        {
            if (_optionFeature != null && _optionFeature.IsSpecified)
            {
                return _optionFeature.CurrentValue;
            }

            return ObbeNo.DataModelIdsClr.ValueEnum.Unknown;
        }

        /// <summary>
        /// This requires the feature to exist. An unspecified value of a page-level feature falls
        /// back to the job-level current value when the job level supports the feature and has a
        /// value specified there. Otherwise the result is Unknown.
        /// </summary>
        public DataModelIdsClr.ValueEnum GetEffectiveCurrentValue()
        {
            if (_optionFeature.IsSpecified)
            {
                return _optionFeature.CurrentValue;
            }
            else
            {
                if (_fIsPageLevelFeature && _fIsJobLevelFeatureSupported)
                {
                    bool fIsSpecified = false;
                    // fIsSpecified is filled through the ref argument and decides whether tValue
                    // is usable.
                    ObbeNo.DataModelIdsClr.ValueEnum tValue = _optionFeature.GetJobLevelCurrentOptionValue(ref fIsSpecified);

                    if (fIsSpecified)
                    {
                        return tValue;
                    }
                }
            }

            return ObbeNo.DataModelIdsClr.ValueEnum.Unknown;
        }

        /// <summary>
        /// The initial value is the current default, or Unknown when no default is specified.
        /// </summary>
        public DataModelIdsClr.ValueEnum GetInitialValue()
        {
            return GetDefaultValue();
        }

        public DataModelIdsClr.ValueEnum GetDefaultValue()
        {
            if (_optionFeature.IsSpecifiedDefaultValue)
            {
                return _optionFeature.DefaultValue;
            }

            return ObbeNo.DataModelIdsClr.ValueEnum.Unknown;
        }

        public DataModelIdsClr.ValueEnum GetFactoryDefaultValue()
        {
            if (_optionFeature.IsSpecifiedFactoryDefaultValue)
            {
                return _optionFeature.FactoryDefaultValue;
            }

            return ObbeNo.DataModelIdsClr.ValueEnum.Unknown;
        }

        /// <summary>
        /// This works on the Unknown-sentinel values from GetCurrentValue and GetDefaultValue.
        /// Equal values, including both Unknown, give false. A current Unknown against a known
        /// default counts as different only when the parent is effectively specified in defaults.
        /// Any other mismatch, such as a known current value with a default of Unknown, gives true.
        /// </summary>
        public bool IsCurrentValueDifferentFromDefaultValue()
        {
            bool bIsCurrentValueDifferentFromDefaultValue = false;

            // get the features current and default value.  This will return Unknown if not defined
            ObbeNo.DataModelIdsClr.ValueEnum sCurrentValue = GetCurrentValue();
            ObbeNo.DataModelIdsClr.ValueEnum sDefaultValue = GetDefaultValue();

            // if the values are different we want to compare state, but the special case is when one of the is unknown
            if (sCurrentValue != sDefaultValue)
            {
                if ((sCurrentValue == ObbeNo.DataModelIdsClr.ValueEnum.Unknown) && (sDefaultValue != ObbeNo.DataModelIdsClr.ValueEnum.Unknown))
                {
                    bIsCurrentValueDifferentFromDefaultValue = _optionFeature.IsParentEffectivelySpecifiedInDefaults();
                }
                else
                {
                    bIsCurrentValueDifferentFromDefaultValue = true;
                }
            }

            return bIsCurrentValueDifferentFromDefaultValue;
        }

        /// <summary>
        /// This applies the same rule as the default comparison, against the factory default and
        /// the parent's factory-default specification.
        /// </summary>
        public bool IsCurrentValueDifferentFromFactoryDefaultValue()
        {
            bool bIsCurrentValueDifferentFromFactoryDefaultValue = false;

            // get the features current and default value.  This will return Unknown if not defined
            ObbeNo.DataModelIdsClr.ValueEnum sCurrentValue = GetCurrentValue();
            ObbeNo.DataModelIdsClr.ValueEnum sFactoryDefaultValue = GetFactoryDefaultValue();

            // if the values are different we want to compare state, but the special case is when one of the is unknown
            if (sCurrentValue != sFactoryDefaultValue)
            {
                if ((sCurrentValue == ObbeNo.DataModelIdsClr.ValueEnum.Unknown) && (sFactoryDefaultValue != ObbeNo.DataModelIdsClr.ValueEnum.Unknown))
                {
                    bIsCurrentValueDifferentFromFactoryDefaultValue = _optionFeature.IsParentEffectivelySpecifiedInFactoryDefaults();
                }
                else
                {
                    bIsCurrentValueDifferentFromFactoryDefaultValue = true;
                }
            }

            return bIsCurrentValueDifferentFromFactoryDefaultValue;
        }

        /// <summary>
        /// Unknown is never stored as a value. It clears the specification instead, so
        /// GetCurrentValue returns Unknown afterwards.
        /// </summary>
        public void SetCurrentValue(DataModelIdsClr.ValueEnum value)
        {
            if (value == ObbeNo.DataModelIdsClr.ValueEnum.Unknown)
            {
                _optionFeature.IsSpecified = false;
            }
            else
            {
                _optionFeature.CurrentValue = value;
            }
        }

        /// <summary>
        /// The default follows the same Unknown convention: passing Unknown clears
        /// IsSpecifiedDefaultValue instead of storing the value.
        /// </summary>
        public void SetDefaultValue(DataModelIdsClr.ValueEnum value)
        {
            if (value == ObbeNo.DataModelIdsClr.ValueEnum.Unknown)
            {
                _optionFeature.IsSpecifiedDefaultValue = false;
            }
            else
            {
                _optionFeature.DefaultValue = value;
            }
        }

        public List<ObbeNo.DataModelIdsClr.ValueEnum> GetCapabilities()
        {
            return _optionFeature.SupportedValuesCapabilities;
        }

        public bool IsValueSupported(ObbeNo.DataModelIdsClr.ValueEnum value)
        {
            return _optionFeature.IsValueSupported(value);
        }

        public string GetDisplayStringForValue(ObbeNo.DataModelIdsClr.ValueEnum value)
        {
            return _optionFeature.GetDisplayStringForValue(value);
        }

        public Tuple<int, int> GetCustomLengthCapabilities()
        {
            return _optionFeature.CustomLengthCapabilities;
        }

        public string GetCustomSupportedCharacters()
        {
            return _optionFeature.CustomSupportedCharacters;
        }

        /// <summary>
        /// When overrides are set, this returns the very list object that SetValueStateOverrides
        /// stored.
        /// </summary>
        public List<OptionWithStateCS> GetOptionsWithState()
        {
            if (_optionStateOverrides == null)
            {
                return _optionFeature.OptionValuesWithState;
            }

            return _optionStateOverrides;
        }

        /// <summary>
        /// This does a linear search of the same source GetOptionsWithState uses. It returns the
        /// first entry with a matching value, or null when none matches.
        /// </summary>
        public OptionWithStateCS GetOptionWithStateForValue(ObbeNo.DataModelIdsClr.ValueEnum value)
        {
            if (_optionStateOverrides == null)
            {
                foreach (OptionWithStateCS optionWithState in _optionFeature.OptionValuesWithState)
                {
                    if (optionWithState.Value == value)
                    {
                        return optionWithState;
                    }
                }
            }
            else
            {
                foreach (OptionWithStateCS optionWithState in _optionStateOverrides)
                {
                    if (optionWithState.Value == value)
                    {
                        return optionWithState;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The method stores the list and signals only when OptionWithStateCS.Compare reports a
        /// change, which avoids a redundant signal for an equal list. The caller's list reference
        /// is kept as is. A null stored here makes the option-state lookups use the feature's own
        /// states again.
        /// </summary>
        public void SetValueStateOverrides(List<OptionWithStateCS> overrides)
        {
            if (!OptionWithStateCS.Compare(_optionStateOverrides, overrides))
            {
                _optionStateOverrides = overrides;
                _optionFeature.SignalOptionStatesOverride();
            }
        }

        /// <summary>
        /// The display string is turned into a value enum first. That value is appended to the
        /// supported values only if absent, so a value that is already supported leaves the
        /// capabilities unchanged. A new list is built and assigned back, so the feature's setter
        /// receives the whole updated set.
        /// </summary>
        public ObbeNo.DataModelIdsClr.ValueEnum AddUserDefinedOption(string displayString)
        {
            ObbeNo.DataModelIdsClr.ValueEnum value = _optionFeature.GetOrCreateValueEnumFromString(displayString);

            List<ObbeNo.DataModelIdsClr.ValueEnum> existingValues = _optionFeature.SupportedValuesCapabilities;

            if (!existingValues.Contains(value))
            {
                List<ObbeNo.DataModelIdsClr.ValueEnum> values = new List<DataModelIdsClr.ValueEnum>(existingValues);
                values.Add(value);
                _optionFeature.SupportedValuesCapabilities = values;
            }

            return value;
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetOrCreateValueEnumFromString(string sValue)
        {
            return _optionFeature.GetOrCreateValueEnumFromString(sValue);
        }

        public void SetSupportedOptionValues(List<ObbeNo.DataModelIdsClr.ValueEnum> value)
        {
            _optionFeature.SetSupportedOptionValues(value);
        }

        public void MergeSupportedOptionValues(List<ObbeNo.DataModelIdsClr.ValueEnum> value)
        {
            _optionFeature.MergeSupportedOptionValues(value);
        }

        public bool IsSupported()
        {
            return _optionFeature != null;
        }

        public bool IsRequired()
        {
            return _optionFeature.IsRequired;
        }

        /// <summary>
        /// Nulling the field after Dispose makes IsSupported report false and GetCurrentValue
        /// return Unknown from then on.
        /// </summary>
        protected override void OnDispose()
        {
            if (_optionFeature != null)
            {
                _optionFeature.Dispose();
            }
            _optionFeature = null;
            base.OnDispose();
        }
    }
}
