namespace VoyagerDesktopUIServices.Model
{
    using System;
    using CoreInterop;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;

    /// <summary>
    /// This class is responsible for VoyagerBroker representation the features of type "BOOLEAN".
    /// </summary>
    public class VoyagerDataModelBooleanFeatureManager : VDFeatureManagerBase, IBooleanFeatureManager
    {
        /// <summary>
        ///  The boolean observed feature.
        /// </summary>
        private BooleanObservedFeatureClr _booleanFeature;

        /// <summary>
        /// Initializes a new instance of the <see cref="VoyagerDataModelBooleanFeatureManager"/> class.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <param name="dataModelNative">The voyager data model manager instance.</param>
        public VoyagerDataModelBooleanFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr, DataModelManagerClr dataModelNative)
            : base(oFeatureIdentifierClr)
        {
            // Create the mirrors and set the synchronization mechanisms
            _booleanFeature = dataModelNative.GetObservedFeatureClr(oFeatureIdentifierClr) as BooleanObservedFeatureClr;
            // A null result means the data model has no boolean observed feature for this
            // identifier; IsSupported then reports false and the other members must not be used.
            if (_booleanFeature != null)
            {
                // Current value, default value and state information are synchronized both ways
                // with the data model; supported values are not synchronized for booleans.
                _booleanFeature.SetObjectToKeepCurrentValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
                _booleanFeature.SetObjectToKeepDefaultValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
                _booleanFeature.SetObjectToKeepStateInformationSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
            }
        }

        /// <summary>
        /// Gets the observed feature clr.
        /// </summary>
        /// <returns>An observerd feature.</returns>
        protected override ObservedFeatureClr GetObservedFeatureClr()
        {
            return _booleanFeature;
        }

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event EventHandler CurrentValueChanged
        {
            add
            {
                // Handlers are registered on the native observed feature with this manager as the
                // proxy sender; subscribing after dispose fails because the feature is null.
                _booleanFeature.AddCurrentValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _booleanFeature.RemoveCurrentValuesChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event EventHandler DefaultValueChanged
        {
            add
            {
                _booleanFeature.AddDefaultValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _booleanFeature.RemoveDefaultValuesChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        /// Occurs when [restricted state changed].
        /// </summary>
        public event EventHandler RestrictedStateChanged
        {
            add
            {
                _booleanFeature.AddFeatureRestrictedStateChangedHandlerProxy(value, this);
            }

            remove
            {
                _booleanFeature.RemoveFeatureRestrictedStateChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        ///  Returns the current value. If not specified, returns a null.
        /// </summary>
        /// <returns>This represents the current value.</returns> 
        public bool GetCurrentValue()
        {
            // Returns the mirrored value even when the feature is not specified; callers check
            // IsSpecified to tell a real false apart from an unspecified one.
            return _booleanFeature.CurrentValue;
        }

        /// <summary>
        /// Set the current value for this feature. This value will be saved in settings.
        /// </summary>
        /// <param name="value">The value to set.</param> 
        public void SetCurrentValue(bool value)
        {
            _booleanFeature.CurrentValue = value;
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <returns>A default value.</returns> 
        public bool GetDefaultValue()
        {
            return _booleanFeature.DefaultValue;
        }

        /// <summary>
        /// Gets the factory default value.
        /// </summary>
        /// <returns> a factory default value</returns>
        public bool GetFactoryDefaultValue()
        {
            return _booleanFeature.FactoryDefaultValue;
        }

        /// <summary>
        /// Determines whether this instance is supported.
        /// </summary>
        /// <returns>
        /// This indicates whether this feature is supported or not.
        /// </returns> 
        public bool IsSupported()
        {
            // Support depends only on the type check made in the constructor and never changes for
            // the life of this manager.
            return _booleanFeature != null;
        }

        /// <summary>
        /// Determines whether this instance is required.
        /// </summary>
        /// <returns>
        /// This indicates whether this feature is required or not.
        /// </returns> 
        public bool IsRequired()
        {
            return _booleanFeature.IsRequired;
        }

        /// <summary>
        /// Determines whether [is current value different from default value].
        /// </summary>
        /// <returns>
        /// This indicates whether currently used value is diffrent from the FeatureManagerBase will provide default value by himself(from job ticket or printer settings).
        /// </returns>
        public bool IsCurrentValueDifferentFromDefaultValue()
        {
            // if a feature is not specified but effectively specified in the defaults, we shouldn't consider the current value as different from the default value.
            // if a feature is specified but it has no supported value this feature shouldn't be considered different from the default value.
            if (IsSpecified() != (IsSpecifiedDefault() && _booleanFeature.IsParentEffectivelySpecifiedInDefaults()))
            {
                return true;
            }

            // Values are compared only when the feature is specified; when neither side is
            // specified the result is false.
            if (IsSpecified() && GetCurrentValue() != GetDefaultValue())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is current value different from factory default value].
        /// </summary>
        /// <returns>
        /// This indicates whether currently used value is different from the FeatureManagerBase will provide factory default value by himself(from job ticket or printer settings).
        /// </returns>
        public bool IsCurrentValueDifferentFromFactoryDefaultValue()
        {
            // if a feature is not specified but effectively specified in the defaults, we shouldn't consider the current value as different from the default value.
            // if a feature is specified but it has no supported value this feature shouldn't be considered different from the default value.
            if (IsSpecified() != (theObservedFeatureClr.IsSpecifiedFactoryDefaultValue && _booleanFeature.IsParentEffectivelySpecifiedInFactoryDefaults()))
            {
                return true;
            }

            if (IsSpecified() && GetCurrentValue() != GetFactoryDefaultValue())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when [dispose].
        /// </summary>
        protected override void OnDispose()
        {
            // Destroy the mirrors object
            if (_booleanFeature != null)
            {
                _booleanFeature.Dispose();
            }
            // Cleared so any later use after dispose fails at once instead of reaching a released
            // mirror.
            _booleanFeature = null;

            // The base disposal runs last, after the mirror has been released.
            base.OnDispose();
        }
    }
}
