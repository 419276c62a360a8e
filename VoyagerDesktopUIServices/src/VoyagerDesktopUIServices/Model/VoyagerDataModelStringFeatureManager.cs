/*
 * Wraps a single string printer feature from the native data model behind IStringFeatureManager.
 * The constructor resolves the observed feature and turns on syncing of current, default,
 * supported and state data. Getters, setters, capability queries and event subscriptions then go
 * straight through that one field. The difference checks look at presence first and content
 * second. OnDispose releases the feature and nulls the field, so IsSupported becomes false.
 */
using System;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace VoyagerDesktopUIServices.Model 
{
    public class VoyagerDataModelStringFeatureManager : VDFeatureManagerBase, IStringFeatureManager
    {
        private CoreInterop.StringObservedFeatureClr _stringFeature;

        public VoyagerDataModelStringFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr, CoreInterop.DataModelManagerClr dataModelNative) : base(oFeatureIdentifierClr)
        {
            // This is null for a missing or non-string feature, and only IsSupported and OnDispose
            // tolerate that case.
            _stringFeature = dataModelNative.GetObservedFeatureClr(oFeatureIdentifierClr) as CoreInterop.StringObservedFeatureClr;

            if (_stringFeature != null)
            {
                _stringFeature.SetObjectToKeepCurrentValueSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _stringFeature.SetObjectToKeepDefaultValueSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _stringFeature.SetObjectToKeepSupportedValuesSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _stringFeature.SetObjectToKeepStateInformationSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
            }
        }

        protected override CoreInterop.ObservedFeatureClr GetObservedFeatureClr()
        {
            return _stringFeature;
        }

        /// <summary>
        /// Subscriptions are forwarded to the feature's handler proxies together with this manager,
        /// and none is kept in this class.
        /// </summary>
        public event EventHandler CurrentValueChanged
        {
            add { _stringFeature.AddCurrentValuesChangedHandlerProxy(value, this); }
            remove { _stringFeature.RemoveCurrentValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler DefaultValueChanged
        {
            add { _stringFeature.AddDefaultValuesChangedHandlerProxy(value, this); }
            remove { _stringFeature.RemoveDefaultValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler RestrictedStateChanged
        {
            add { _stringFeature.AddFeatureRestrictedStateChangedHandlerProxy(value, this); }
            remove { _stringFeature.RemoveFeatureRestrictedStateChangedHandlerProxy(value, this); }
        }

        public string GetCurrentValue()
        {
            return _stringFeature.CurrentValue;
        }

        public string GetInitialValue()
        {
            throw new NotImplementedException();
        }

        public void SetCurrentValue(string value)
        {
            _stringFeature.CurrentValue = value;
        }

        public string GetDefaultValue()
        {
            return _stringFeature.DefaultValue;
        }

        public string GetFactoryDefaultValue()
        {
            return _stringFeature.FactoryDefaultValue;
        }

        public Tuple<int, int> GetCapabilities()
        {
            return _stringFeature.SupportedValuesCapabilities;
        }

        /// <summary>
        /// This is read from the feature's supported-character data, which the constructor set to
        /// stay synced.
        /// </summary>
        public string GetSupportedCharacters()
        {
            return _stringFeature.SupportedCharacters;
        }

        /// <summary>
        /// A difference is reported when exactly one of current and default is present, where the
        /// default counts as present only if it is specified and its parent is effectively
        /// specified in defaults. When both are present, the strings are compared by content.
        /// Example: current unspecified with the default present gives false != true, so the result
        /// is true. Both present with the same text gives false.
        /// </summary>
        public bool IsCurrentValueDifferentFromDefaultValue()
        {
            // We can get bool overloads of == in c# because there is no user defined bool overload. The == on bool
            // are the builtin == operation
            if (IsSpecified() !=
                (IsSpecifiedDefault() && _stringFeature.IsParentEffectivelySpecifiedInDefaults()))
            {
                return true;
            }

            // C# string == compares characters, not references. Reaching this line with
            // IsSpecified true means the default is present too.
            if (IsSpecified() && (GetCurrentValue() != GetDefaultValue()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This applies the same presence-then-content test against the factory default and its
        /// parent's factory-default specification.
        /// </summary>
        public bool IsCurrentValueDifferentFromFactoryDefaultValue()
        {
            // We can get bool overloads of == in c# because there is no user defined bool overload. The == on bool
            // are the builtin == operation
            if (IsSpecified() !=
                (IsSpecifiedFactoryDefault() && _stringFeature.IsParentEffectivelySpecifiedInFactoryDefaults()))
            {
                return true;
            }

            if (IsSpecified() && (GetCurrentValue() != GetFactoryDefaultValue()))
            {
                return true;
            }

            return false;
        }


        public bool IsSupported()
        {
            return _stringFeature != null;
        }

        public bool IsRequired()
        {
            return _stringFeature.IsRequired;
        }

        protected override void OnDispose()
        {
            if (_stringFeature != null)
            {
                _stringFeature.Dispose();
            }
            _stringFeature = null;
            base.OnDispose();
        }
    }
}
