/*
 * Wraps one integer printer feature from the native data model behind IIntegerFeatureManager. The
 * constructor looks up the observed feature by identifier and, when it finds one, asks it to keep
 * current, default, supported and state data synced. All other members then read or write through
 * that single field, and event subscriptions are forwarded to the feature's handler proxies. A
 * failed lookup leaves the field null, which IsSupported reports. OnDispose releases the feature
 * and nulls the field, so IsSupported also reports false after disposal.
 */
using System;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace VoyagerDesktopUIServices.Model 
{
    public class VoyagerDataModelIntegerFeatureManager : VDFeatureManagerBase, IIntegerFeatureManager
    {
        private CoreInterop.IntegerObservedFeatureClr _integerFeature;

        public VoyagerDataModelIntegerFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr, CoreInterop.DataModelManagerClr dataModelNative) : base(oFeatureIdentifierClr)
        {
            // The 'as' cast yields null both when no feature exists for the identifier and when
            // the feature is not an integer feature. Every member except IsSupported and OnDispose
            // dereferences the field without a check, so they require a successful lookup.
            _integerFeature = dataModelNative.GetObservedFeatureClr(oFeatureIdentifierClr) as CoreInterop.IntegerObservedFeatureClr;
            if (_integerFeature != null)
            {
                _integerFeature.SetObjectToKeepCurrentValueSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _integerFeature.SetObjectToKeepDefaultValueSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _integerFeature.SetObjectToKeepSupportedValuesSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _integerFeature.SetObjectToKeepStateInformationSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
            }
        }

        protected override CoreInterop.ObservedFeatureClr GetObservedFeatureClr()
        {
            return _integerFeature;
        }

        /// <summary>
        /// Subscriptions live in the feature's proxy rather than in a field of this class, and this
        /// manager is passed along with each handler.
        /// </summary>
        public event EventHandler CurrentValueChanged
        {
            add { _integerFeature.AddCurrentValuesChangedHandlerProxy(value, this); }
            remove { _integerFeature.RemoveCurrentValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler DefaultValueChanged
        {
            add { _integerFeature.AddDefaultValuesChangedHandlerProxy(value, this); }
            remove { _integerFeature.RemoveDefaultValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler RestrictedStateChanged
        {
            add { _integerFeature.AddFeatureRestrictedStateChangedHandlerProxy(value, this); }
            remove { _integerFeature.RemoveFeatureRestrictedStateChangedHandlerProxy(value, this); }
        }

        public int GetCurrentValue()
        {
            return _integerFeature.CurrentValue;
        }

        public int GetInitialValue()
        {
            throw new NotImplementedException();
        }

        public void SetCurrentValue(int value)
        {
            _integerFeature.CurrentValue = value;
        }

        public int GetDefaultValue()
        {
            return _integerFeature.DefaultValue;
        }

        public int GetFactoryDefaultValue()
        {
            return _integerFeature.FactoryDefaultValue;
        }

        public Tuple<int, int> GetCapabilities()
        {
            return _integerFeature.SupportedValuesCapabilities;
        }

        public bool IsSupported()
        {
            return _integerFeature != null;
        }

        public bool IsRequired()
        {
            return _integerFeature.IsRequired;
        }

        /// <summary>
        /// A difference is reported when exactly one side is present, or when both are present with
        /// unequal values. The default only counts as present when it is specified and its parent
        /// is effectively specified in the defaults. Example: current specified as 5 and default
        /// specified, but the parent is not specified in defaults, gives true != false, so the
        /// result is true. Current 5 and default 5 with both present gives false.
        /// </summary>
        public bool IsCurrentValueDifferentFromDefaultValue()
        {
            // We can get bool overloads of == in c# because there is no user defined bool overload. The == on bool
            // are the builtin == operation
            if (IsSpecified() != (IsSpecifiedDefault() && _integerFeature.IsParentEffectivelySpecifiedInDefaults()))
            {
                return true;
            }

            // This is reached only when presence matches, so if the current value is specified the
            // default is present too and the integers can be compared directly.
            if (IsSpecified() && (GetCurrentValue() != GetDefaultValue()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This uses the same two-step test as the default comparison, against the factory default
        /// and its parent's factory-default specification.
        /// </summary>
        public bool IsCurrentValueDifferentFromFactoryDefaultValue()
        {
            // We can get bool overloads of == in c# because there is no user defined bool overload. The == on bool
            // are the builtin == operation
            if (IsSpecified() != (IsSpecifiedFactoryDefault() && _integerFeature.IsParentEffectivelySpecifiedInFactoryDefaults()))
            {
                return true;
            }
            if (IsSpecified() && (GetCurrentValue() != GetFactoryDefaultValue()))
            {
                return true;
            }

            return false;
        }

        protected override void OnDispose()
        {
            if (_integerFeature != null)
            {
                _integerFeature.Dispose();
            }
            _integerFeature = null;
            base.OnDispose();
        }
    }
}
