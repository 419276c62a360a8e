/*
 * Serves summary values from the loaded preset (saved settings) instead of from the live settings,
 * through the ISummaryDataSource interface. Each getter turns a FeatureEnum into a
 * FeatureIdentifierClr where needed. It then asks the saved-settings services for a feature ref
 * from the loaded preset, casts it to the typed ref, and reads the value inside a using block so
 * the ref is disposed. Where the getter supplies a fallback it is kError, 0, false or an empty
 * string, passed together with the don't-assert flag. The saved-settings services are fetched from
 * the data model manager on every call, while the feature manager provider used for display
 * strings is captured once at construction.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Model;
using CoreInterop;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    public class PresetsSettingsUtility : ISummaryDataSource
    {
        public PresetsSettingsUtility(IUIServices uiServices, IDataModelManager dataModelManager)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;

            // Cached once; only GetDisplayStringFromDataSource uses it, to reach live feature
            // managers.
            _featureManagerProvider = _uiServices.GetFeatureManagerProvider();
        }

        public bool IsFeatureSupported(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return this.IsFeatureSupported(new CoreInterop.FeatureIdentifierClr(eFeature));
        }

        public bool IsFeatureSupported(CoreInterop.FeatureIdentifierClr feature)
        {
            // The ref comes from the loaded preset, so this reports support within the preset, not
            // on the current device.
            using (FeatureRefClr featureRefClr = GetSavedSettingsServices().GetFeatureRefClrFromLoadedPresetSettings(feature))
            {
                return featureRefClr.IsSupported();
            }
        }

        public bool IsFeatureSpecified(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return this.IsFeatureSpecified(new CoreInterop.FeatureIdentifierClr(eFeature));
        }

        public bool IsFeatureSpecified(CoreInterop.FeatureIdentifierClr feature)
        {
            // IsFeatureSupported opens and disposes its own ref, so the preset is queried twice
            // when specification is checked.
            ObrefenDebug.Assert(IsFeatureSupported(feature), "Feature " + feature + " is not supported", "IsFeatureSupported(feature)");

            using (FeatureRefClr featureRefClr = GetSavedSettingsServices().GetFeatureRefClrFromLoadedPresetSettings(feature))
            {
                return featureRefClr.IsSpecified();
            }
        }

        /// <summary>
        /// Reports no defaults for any feature read from a preset.
        /// </summary>
        public bool DoesFeatureHaveDefaultValue(CoreInterop.FeatureIdentifierClr feature)
        {
            return false;
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetOptionValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return GetOptionValue(new FeatureIdentifierClr(eFeature));
        }

        public ObbeNo.DataModelIdsClr.ValueEnum GetOptionValue(CoreInterop.FeatureIdentifierClr feature)
        {
            FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(feature);
            using (OptionFeatureRefClr optionFeatureRef = featureRefClr as OptionFeatureRefClr)
            {
                ObrefenDebug.Assert(featureRefClr.IsSupported(), "Feature " + feature + " is not supported", "featureRefClr.IsSupported()");
                // When the preset does not support the feature, control leaves the using block and
                // the method returns kError.
                if (featureRefClr.IsSupported())
                {
                    return optionFeatureRef.GetCurrentOptionValue(ValueEnum.kError, FeatureRefClr.UnsupportedFeatureAssertEnumClr.Unsupported_DontAssert);
                }
            }
            return ValueEnum.kError;
        }

        /// <summary>
        /// No effective-value resolution is done for presets: the result is the same as
        /// GetOptionValue.
        /// </summary>
        public ObbeNo.DataModelIdsClr.ValueEnum GetEffectiveOptionValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return GetOptionValue(eFeature);
        }

        public int GetIntegerValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return GetIntegerValue(new FeatureIdentifierClr(eFeature));
        }

        public int GetIntegerValue(CoreInterop.FeatureIdentifierClr feature)
        {
            FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(feature);
            using (IntegerFeatureRefClr integerFeatureRefClr = featureRefClr as IntegerFeatureRefClr)
            {
                // Falls back to 0 when there is no current integer value, without asserting.
                return integerFeatureRefClr.GetCurrentIntegerValue(0, FeatureRefClr.UnsupportedFeatureAssertEnumClr.Unsupported_DontAssert);
            }
        }

        public bool GetBooleanValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(new FeatureIdentifierClr(eFeature));
            using (BooleanFeatureRefClr featureRef = featureRefClr as BooleanFeatureRefClr)
            {
                // Falls back to false when there is no current boolean value, without asserting.
                return featureRef.GetCurrentBooleanValueOnly(false, FeatureRefClr.UnsupportedFeatureAssertEnumClr.Unsupported_DontAssert);
            }
        }

        public string GetStringValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return GetStringValue(new FeatureIdentifierClr(eFeature));
        }

        public string GetStringValue(CoreInterop.FeatureIdentifierClr feature)
        {
            using (FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(feature))
            {
                // Only String and Bytes refs are read: bytes are decoded as a UTF-8 buffer, and
                // both use "" as the fallback.
                switch (featureRefClr.GetFeatureRefType())
                {
                    case FeatureRefClr.FeatureRefTypeClr.String:
                        StringFeatureRefClr stringFeatureRef = featureRefClr as StringFeatureRefClr;
                        return stringFeatureRef.GetCurrentStringValue("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.Unsupported_DontAssert);

                    case FeatureRefClr.FeatureRefTypeClr.Bytes:
                        BytesFeatureRefClr bytesFeatureRef = featureRefClr as BytesFeatureRefClr;
                        return bytesFeatureRef.GetCurrentBytesValueAsStringFromUtf8Buffer("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.Unsupported_DontAssert);
                }
                // Thrown inside the using block, so the ref is still disposed before the exception
                // leaves the method.
                throw new NotImplementedException("Unimplemented FeatureRefTypeClr encountered");
            }
        }

        public CoreInterop.UtcTimeClr GetDateTimeValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return GetDateTimeValue(new FeatureIdentifierClr(eFeature));
        }

        public CoreInterop.UtcTimeClr GetDateTimeValue(CoreInterop.FeatureIdentifierClr feature)
        {
            FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(feature);
            using (DateTimeFeatureRefClr dateTimeFeatureRef = featureRefClr as DateTimeFeatureRefClr)
            {
                bool defaultUsed = false; //default value is false since we should always have some date/time value returned
                // defaultUsed is updated by the callee through ref, but its value is not read
                // afterwards.
                return dateTimeFeatureRef.GetCurrentDateTimeValue(ref defaultUsed);
            }
        }

        public double GetDimensionValue(ObbeNo.DataModelIdsClr.FeatureEnum eFeature, CoreInterop.DimensionClr.UnitsEnumClr units)
        {
            FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(new FeatureIdentifierClr(eFeature));
            using (DimensionFeatureRefClr dimensionFeatureRefClr = featureRefClr as DimensionFeatureRefClr)
            {
                bool defaultUsed = false;
                // The dimension object is disposed once it has been converted to the requested
                // units.
                using (DimensionClr dimension = dimensionFeatureRefClr.GetCurrentDimensionValue(ref defaultUsed))
                {
                    return dimension.GetDoubleValue(units);
                }
            }
        }

        public string GetDimensionValueAsString(ObbeNo.DataModelIdsClr.FeatureEnum eFeature, CoreInterop.DimensionClr.UnitsEnumClr units, uint decimalPlaces)
        {
            FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(new FeatureIdentifierClr(eFeature));
            using (DimensionFeatureRefClr dimensionFeatureRefClr = featureRefClr as DimensionFeatureRefClr)
            {
                bool defaultUsed = false; //default value is false since we should always have some dimension value returned
                using (DimensionClr dimension = dimensionFeatureRefClr.GetCurrentDimensionValue(ref defaultUsed))
                {
                    // Formatting for the given units and number of decimal places is left to
                    // DimensionClr.
                    return dimension.GetStringValue(units, decimalPlaces);
                }
            }
        }

        public uint GetNumberOfListOfValuesItems(CoreInterop.FeatureIdentifierClr feature)
        {
            FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(feature);
            using (ListOfValuesRefClr listOfValuesRefClr = featureRefClr as ListOfValuesRefClr)
            {
                // Returns only the item count of the preset's list value, not the items.
                return listOfValuesRefClr.GetNumberOfListOfValuesItems();
            }
        }

        public IList<string> GetListOfStringsValue(CoreInterop.FeatureIdentifierClr feature)
        {
            FeatureRefClr featureRefClr = GetFeatureRefFromLoadedPresetSettings(feature);
            using (ListOfStringsFeatureRefClr listOfStringsFeatureRefClr = featureRefClr as ListOfStringsFeatureRefClr)
            {
                bool defaultUsed = false;
                // The list comes straight from the ref, and whether a default was used is ignored.
                return listOfStringsFeatureRefClr.GetCurrentListOfStringsValue(ref defaultUsed);
            }
        }

        /// <summary>
        /// Accepts every registration without recording it, since a preset summary tracks nothing
        /// per feature.
        /// </summary>
        public bool RegisterFeatureAsBeingSummarized(SummaryItemData.SummaryItemType type, ObbeNo.DataModelIdsClr.FeatureEnum eFeature)
        {
            return true;
        }

        private bool IsFeatureSetIncludedInPreset(FeatureSetEnum featureSetToCheck)
        {
            return false; //no feature sets in saved settings
        }

        /// <summary>
        /// Builds the summary text for one feature. DFA finishing always returns one of two
        /// resource strings: the booklet-maker string when the preset value is
        /// kDFASignatureBookletMaker, otherwise the finisher-profile string. Media by name is shown
        /// only when the live option manager exists and is supported. All other types are shown
        /// only when the live manager reports the feature as specified. In every branch the value
        /// itself comes from the preset, while support and specification come from the live feature
        /// manager. Example: MEDIA_BY_NAME with an unsupported manager returns "".
        /// </summary>
        public string GetDisplayStringFromDataSource(SummaryItemData.SummaryItemType type, FeatureIdentifierClr feature)
        {
            if (type == SummaryItemData.SummaryItemType.DFA_FINISHING)
            {
                ValueEnum dfaFinEvn = this.GetOptionValue(feature);
                if (dfaFinEvn == ValueEnum.kDFASignatureBookletMaker)
                {
                    return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_SIGNATURE_BOOKLET_MAKER");
                }

                return _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_DFA_FINISHER_PROFILE");
            }
            
            if (type == SummaryItemData.SummaryItemType.MEDIA_BY_NAME)
            {
                IOptionFeatureManager manager = _featureManagerProvider.GetOptionFeatureManager(feature);
                if (manager != null && manager.IsSupported())
                {
                    return manager.GetDisplayStringForValue(this.GetOptionValue(feature));
                }
            }
            else
            {
                // Specification is read from the live feature manager, not from the preset, unlike
                // IsFeatureSpecified above.
                bool isSpecified = _featureManagerProvider.GetOptionFeatureManager(feature).IsSpecified();
                if (isSpecified)
                {
                    string displayString =  _featureManagerProvider.GetOptionFeatureManager(feature).GetDisplayStringForValue(this.GetOptionValue(feature));
                    // A null or empty display string falls through to "", so callers can rely on a
                    // non-null result.
                    if (displayString != null && displayString != "")
                    {
                        return displayString;
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// Fetched on every call instead of cached, so each lookup goes through the data model
        /// manager's current services.
        /// </summary>
        private CoreInterop.ISavedSettingsServicesClr GetSavedSettingsServices()
        {
            return _dataModelManager.GetSavedSettingsServicesClr();
        }

        /// <summary>
        /// The caller owns the returned ref, and every getter here disposes it through using.
        /// </summary>
        private CoreInterop.FeatureRefClr GetFeatureRefFromLoadedPresetSettings(CoreInterop.FeatureIdentifierClr feature)
        {
            return GetSavedSettingsServices().GetFeatureRefClrFromLoadedPresetSettings(feature);
        }

        private IFeatureManagerProvider _featureManagerProvider;
        private IDataModelManager _dataModelManager;
        private IUIServices _uiServices;
    }
}
