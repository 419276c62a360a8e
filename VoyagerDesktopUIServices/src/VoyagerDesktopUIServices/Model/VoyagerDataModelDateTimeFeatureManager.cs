/*
 * Exposes one date-time feature of the native data model through IDateTimeFeatureManager. Values,
 * event subscriptions and comparisons all go to the wrapped _dateTimeFeature. The constructor
 * looks that feature up by identifier and, if found, keeps its current value, default value and
 * state synced with the data model. When the lookup fails the field is null, and IsSupported
 * reports this; every other member uses the field without a null check. OnDispose disposes the
 * feature and clears it before the base cleanup.
 */
using System;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Model
{
    public class VoyagerDataModelDateTimeFeatureManager : VDFeatureManagerBase, IDateTimeFeatureManager
    {

        #region Constructor + initial setup

        private DateTimeObservedFeatureClr _dateTimeFeature;

        public VoyagerDataModelDateTimeFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr, DataModelManagerClr dataModelNative) : base(oFeatureIdentifierClr)
        {
            // The `as` cast gives null when the model returns no feature or one of another type,
            // and that null makes IsSupported false.
            _dateTimeFeature = dataModelNative.GetObservedFeatureClr(oFeatureIdentifierClr) as DateTimeObservedFeatureClr;
            if (_dateTimeFeature != null)
            {
                _dateTimeFeature.SetObjectToKeepCurrentValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModel);
                _dateTimeFeature.SetObjectToKeepDefaultValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModel);
                _dateTimeFeature.SetObjectToKeepStateInformationSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModel);
            }
        }

        /// <summary>
        /// Hands the wrapped feature to VDFeatureManagerBase. The result is null when the feature
        /// is unsupported or already disposed.
        /// </summary>
        protected override ObservedFeatureClr GetObservedFeatureClr()
        {
            return _dateTimeFeature;
        }

        #endregion

        #region Event handler registration

        /// <summary>
        /// Handlers are passed to the wrapped feature together with this manager rather than kept
        /// here, so removal has to go through the same event.
        /// </summary>
        public event EventHandler CurrentValueChanged
        {
            add
            {
                _dateTimeFeature.AddCurrentValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _dateTimeFeature.RemoveCurrentValuesChangedHandlerProxy(value, this);
            }
        }

        public event EventHandler DefaultValueChanged
        {
            add
            {
                _dateTimeFeature.AddDefaultValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _dateTimeFeature.RemoveDefaultValuesChangedHandlerProxy(value, this);
            }
        }

        public event EventHandler RestrictedStateChanged
        {
            add
            {
                _dateTimeFeature.AddFeatureRestrictedStateChangedHandlerProxy(value, this);
            }

            remove
            {
                _dateTimeFeature.RemoveFeatureRestrictedStateChangedHandlerProxy(value, this);
            }
        }

        #endregion

        #region Model methods (setters/getters)

        public UtcTimeClr GetCurrentValue()
        {
            return _dateTimeFeature.CurrentValue;
        }

        public void SetCurrentValue(UtcTimeClr value)
        {
            _dateTimeFeature.CurrentValue = value;
        }

        public UtcTimeClr GetDefaultValue()
        {
            return _dateTimeFeature.DefaultValue;
        }

        public UtcTimeClr GetFactoryDefaultValue()
        {
            return _dateTimeFeature.FactoryDefaultValue;
        }

        public bool IsSupported()
        {
            return (_dateTimeFeature != null);
        }

        public bool IsRequired()
        {
            return _dateTimeFeature.IsRequired;
        }

        public bool IsCurrentValueDifferentFromDefaultValue()
        {
            // The default counts as specified only when its parent is also effectively specified
            // in the defaults. Example: current specified, default specified but parent not gives
            // true != false, so the result is true. If both sides are unspecified, the values are
            // never compared.
            if (IsSpecified() != (IsSpecifiedDefault() && _dateTimeFeature.IsParentEffectivelySpecifiedInDefaults()))
            {
                // One of the feature specifications is different: the current specifications state doesn't match the default one
                return true;
            }
            else if (IsSpecified() && GetCurrentValue() != GetDefaultValue())
            {
                // The current specification and the default specification are different
                return true;
            }
            else
            {
                // It's the same state, or the specifications are the same
                return false;
            }
        }
        /// <summary>
        /// Same rule as the default check, but measured against factory defaults and the parent's
        /// factory-default state.
        /// </summary>
        public bool IsCurrentValueDifferentFromFactoryDefaultValue()
        {
            if (IsSpecified() != (IsSpecifiedFactoryDefault() && _dateTimeFeature.IsParentEffectivelySpecifiedInFactoryDefaults()))
            {
                // One of the feature specifications is different: the current specifications state doesn't match the default one
                return true;
            }
            else if (IsSpecified() && GetCurrentValue() != GetFactoryDefaultValue())
            {
                // The current specification and the default specification are different
                return true;
            }
            else
            {
                // It's the same state, or the specifications are the same
                return false;
            }
        }

        #endregion

        #region Dispose methods

        protected override void OnDispose()
        {
            // The null check covers a feature that was never found and a second dispose.
            if (_dateTimeFeature != null)
            {
                _dateTimeFeature.Dispose();
            }
            _dateTimeFeature = null;

            base.OnDispose();
        }

        #endregion
    }
}
