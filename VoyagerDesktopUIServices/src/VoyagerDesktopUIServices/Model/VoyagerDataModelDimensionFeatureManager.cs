namespace VoyagerDesktopUIServices.Model
{
    using System;
    using CoreInterop;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;

    /// <summary>
    /// This class is responsible for VoyagerBroker representation the features of type "DIMENSION".
    /// </summary>
    public class VoyagerDataModelDimensionFeatureManager : VDFeatureManagerBase, IDimensionFeatureManager
    {
        /// <summary>
        ///  The dimension observed feature.
        /// </summary>
        private DimensionObservedFeatureClr _dimensionFeature;

        /// <summary>
        /// Initializes a new instance of the <see cref="VoyagerDataModelDimensionFeatureManager"/> class.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <param name="dataModelNative">The voyager data model manager instance.</param>
        public VoyagerDataModelDimensionFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr, DataModelManagerClr dataModelNative)
            : base(oFeatureIdentifierClr)
        {
            // Create the mirrors and set the synchronization mechanisms
            _dimensionFeature = dataModelNative.GetObservedFeatureClr(oFeatureIdentifierClr) as DimensionObservedFeatureClr;
            // A null result means the data model has no dimension observed feature for this
            // identifier; IsSupported then reports false.
            if (_dimensionFeature != null)
            {
                _dimensionFeature.SetObjectToKeepCurrentValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
                _dimensionFeature.SetObjectToKeepDefaultValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
                // Supported values are synchronized so the minimum and maximum from
                // GetCapabilities follow the data model.
                _dimensionFeature.SetObjectToKeepSupportedValuesSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
                _dimensionFeature.SetObjectToKeepStateInformationSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
            }
        }

        /// <summary>
        /// Gets the observed feature clr.
        /// </summary>
        /// <returns>An observerd feature.</returns>
        protected override ObservedFeatureClr GetObservedFeatureClr()
        {
            return _dimensionFeature;
        }

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event EventHandler CurrentValueChanged
        {
            add
            {
                _dimensionFeature.AddCurrentValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _dimensionFeature.RemoveCurrentValuesChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event EventHandler DefaultValueChanged
        {
            add
            {
                _dimensionFeature.AddDefaultValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _dimensionFeature.RemoveDefaultValuesChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        /// Occurs when [values changed].
        /// </summary>
        public event EventHandler SupportedValuesChanged
        {
            add
            {
                // Only dimension managers expose supported value changes, which tell listeners
                // that the capabilities range has moved.
                _dimensionFeature.AddSupportedValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _dimensionFeature.RemoveSupportedValuesChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        /// Occurs when [restricted state changed].
        /// </summary>
        public event EventHandler RestrictedStateChanged
        {
            add
            {
                _dimensionFeature.AddFeatureRestrictedStateChangedHandlerProxy(value, this);
            }

            remove
            {
                _dimensionFeature.RemoveFeatureRestrictedStateChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        ///  Returns the current value as DimensionClr, If not specified, returns a null value.
        /// </summary>
        /// <returns>This represents the current value as DimensionClr.</returns> 
        DimensionClr IDimensionFeatureManager.GetCurrentValue()
        {
            return _dimensionFeature.CurrentValue;
        }

        /// <summary>
        /// Set the value of the dimension.
        /// </summary>
        /// <param name="value">The dimension value to set.</param> 
        void IDimensionFeatureManager.SetCurrentValue(DimensionClr value)
        {
            // Equal values are written only when the feature is unspecified, so setting the same
            // value still makes the feature specified.
            if (!IsSpecified() || !_dimensionFeature.CurrentValue.Equals(value))
            {
                _dimensionFeature.CurrentValue = value;
            }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <returns>A default value.</returns> 
        DimensionClr IDimensionFeatureManager.GetDefaultValue()
        {
            return _dimensionFeature.DefaultValue;
        }

        /// <summary>
        /// Gets the factory default value.
        /// </summary>
        /// <returns>a factory default value</returns>
        DimensionClr IDimensionFeatureManager.GetFactoryDefaultValue()
        {
            return _dimensionFeature.FactoryDefaultValue;
        }

        /// <summary>
        /// Returns the supported value capabilities.
        /// </summary>
        /// <returns>This represents SupportedValueCapabilities(minimum/maximum pair) as DimensionClr.</returns>
        public Tuple<DimensionClr, DimensionClr> GetCapabilities()
        {
            // The minimum and maximum supported dimensions as one pair.
            return _dimensionFeature.SupportedValuesCapabilities;
        }

        /// <summary>
        /// Determines whether this instance is supported.
        /// </summary>
        /// <returns>
        /// This indicates whether this feature is supported or not.
        /// </returns> 
        public bool IsSupported()
        {
            return _dimensionFeature != null;
        }

        /// <summary>
        /// Determines whether this instance is required.
        /// </summary>
        /// <returns>
        /// This indicates whether this feature is required or not.
        /// </returns> 
        public bool IsRequired()
        {
            return _dimensionFeature.IsRequired;
        }

        /// <summary>
        /// Determines whether [is current value different from default value].
        /// </summary>
        /// <returns>
        /// This indicates whether currently used value is different from the FeatureManagerBase will provide default value by himself(from job ticket or printer settings).
        /// </returns> 
        public bool IsCurrentValueDifferentFromDefaultValue()
        {
            // if a feature is not specified but effectively specified in the defaults, we shouldn't consider the current value as different from the default value.
            // if a feature is specified but it has no supported value this feature shouldn't be considered different from the default value.
            if (IsSpecified() != (IsSpecifiedDefault() && _dimensionFeature.IsParentEffectivelySpecifiedInDefaults()))
            {
                return true;
            }

            // Dimensions are compared with Equals, so two distinct objects holding the same value
            // count as equal.
            if (IsSpecified() && !_dimensionFeature.CurrentValue.Equals(_dimensionFeature.DefaultValue))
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
            if (IsSpecified() != (IsSpecifiedFactoryDefault() && _dimensionFeature.IsParentEffectivelySpecifiedInFactoryDefaults()))
            {
                return true;
            }

            // Compared with Equals against the factory default dimension.
            if (IsSpecified() && !_dimensionFeature.CurrentValue.Equals(_dimensionFeature.FactoryDefaultValue))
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
            if (_dimensionFeature != null)
            {
                _dimensionFeature.Dispose();
            }
        }
    }
}
