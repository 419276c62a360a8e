namespace VoyagerDesktopUIServices.Model
{
    using System;
    using System.Collections;
    using CoreInterop;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;

    /// <summary>
    /// This class is responsible for VoyagerBroker representation the features of type "BYTES".
    /// </summary>
    public class VoyagerDataModelBytesFeatureManager : VDFeatureManagerBase, IBytesFeatureManager, IStringFeatureManager
    {
        /// <summary>
        ///  The bytes observed feature.
        /// </summary>
        private BytesObservedFeatureClr _bytesFeature;

        /// <summary>
        /// Initializes a new instance of the <see cref="VoyagerDataModelBytesFeatureManager"/> class.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <param name="dataModelNative">The voyager data model manager instance.</param>
        public VoyagerDataModelBytesFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr, DataModelManagerClr dataModelNative)
            : base(oFeatureIdentifierClr)
        {
            // Create the mirrors and set the synchronization mechanisms
            _bytesFeature = dataModelNative.GetObservedFeatureClr(oFeatureIdentifierClr) as BytesObservedFeatureClr;
            // A null result means the data model has no bytes observed feature for this
            // identifier; IsSupported then reports false.
            if (_bytesFeature != null)
            {
                _bytesFeature.SetObjectToKeepCurrentValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
                _bytesFeature.SetObjectToKeepDefaultValueSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
                // Unlike booleans, supported values are synchronized too, so capabilities and
                // supported characters follow the data model.
                _bytesFeature.SetObjectToKeepSupportedValuesSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
                _bytesFeature.SetObjectToKeepStateInformationSynchronizedWithDataModel(ObservedFeatureClr.SyncWithDataModelEnum.UPDATE_IN_DATA_MODEL_AND_SYNCHRONIZED_WITH_DATA_MODEL);
            }
        }

        /// <summary>
        /// Gets the observed feature clr.
        /// </summary>
        /// <returns>An observerd feature.</returns>
        protected override ObservedFeatureClr GetObservedFeatureClr()
        {
            return _bytesFeature;
        }

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event EventHandler CurrentValueChanged
        {
            add
            {
                _bytesFeature.AddCurrentValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _bytesFeature.RemoveCurrentValuesChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event EventHandler DefaultValueChanged
        {
            add
            {
                _bytesFeature.AddDefaultValuesChangedHandlerProxy(value, this);
            }

            remove
            {
                _bytesFeature.RemoveDefaultValuesChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        /// Occurs when [restricted state changed].
        /// </summary>
        public event EventHandler RestrictedStateChanged
        {
            add
            {
                _bytesFeature.AddFeatureRestrictedStateChangedHandlerProxy(value, this);
            }

            remove
            {
                _bytesFeature.RemoveFeatureRestrictedStateChangedHandlerProxy(value, this);
            }
        }

        /// <summary>
        ///  Returns the current value. If not specified, returns a null value.
        /// </summary>
        /// <returns>This represents the current value.</returns> 
        byte[] IBytesFeatureManager.GetCurrentValue()
        {
            return _bytesFeature.CurrentValue;
        }

        /// <summary>
        ///  This method has been added to assure the uniformity of the color line with the other feature managers.
        /// Sets the current value.
        /// </summary>
        /// <param name="value">The value.</param>
        void IBytesFeatureManager.SetCurrentValue(byte[] value)
        {
            _bytesFeature.CurrentValue = value;
        }

        /// <summary>
        /// Returns the supported value capabilities.
        /// </summary>
        /// <returns>This represents the supported value capabilities.</returns>
        public Tuple<int, int> GetCapabilities()
        {
            // A pair of integers taken from the supported value capabilities of the data model.
            return _bytesFeature.SupportedValuesCapabilities;
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <returns>A default value.</returns> 
        byte[] IBytesFeatureManager.GetDefaultValue()
        {
            return _bytesFeature.DefaultValue;
        }

        /// <summary>
        /// Gets the factory default value.
        /// </summary>
        /// <returns>a factory default value</returns>
        byte[] IBytesFeatureManager.GetFactoryDefaultValue()
        {
            return _bytesFeature.FactoryDefaultValue;
        }

        /// <summary>
        ///  Returns the current value as a string. If not specified, returns a null value.
        /// </summary>
        /// <returns>This represents the current value.</returns> 
        string IStringFeatureManager.GetCurrentValue()
        {
            // Reads the byte buffer decoded as UTF-8, which is how BYTES features are served
            // through the string interface.
            return _bytesFeature.CurrentValueAsStringFromUtf8Buffer;
        }

        /// <summary>
        /// Returns the current initial value.
        /// </summary>
        /// <returns>This represents the initial value.</returns> 
        string IStringFeatureManager.GetInitialValue()
        {
            // In Voyager DataModel there is no initial value.
            throw new NotSupportedException();
        }

        /// <summary>
        ///  Sets the current value.
        /// </summary>
        /// <param name="value">The value to set.</param> 
        void IStringFeatureManager.SetCurrentValue(string value)
        {
            // A null string is ignored and the current value is left unchanged.
            if ((value != null) && (_bytesFeature != null) && (this != null))
            {
                // The text is stored as a UTF-8 buffer.
                _bytesFeature.CurrentValueAsStringFromUtf8Buffer = value;
            }
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <returns>A default value.</returns> 
        string IStringFeatureManager.GetDefaultValue()
        {
            return _bytesFeature.DefaultValueAsStringFromUtf8Buffer;
        }

        /// <summary>
        /// Returns a list of Unicode characters that are supported for display, entry and modification in this text item.
        /// </summary>
        /// <returns>This represents list of supported characters.</returns>
        public string GetSupportedCharacters()
        {
            return _bytesFeature.SupportedCharacters;
        }

        /// <summary>
        /// Determines whether this instance is supported.
        /// </summary>
        /// <returns>
        /// This indicates whether this feature is supported or not.
        /// </returns> 
        public bool IsSupported()
        {
            return _bytesFeature != null;
        }

        /// <summary>
        /// Determines whether this instance is required.
        /// </summary>
        /// <returns>
        /// This indicates whether this feature is required or not.
        /// </returns> 
        public bool IsRequired()
        {
            return _bytesFeature.IsRequired;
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
            if (IsSpecified() != (IsSpecifiedDefault() && _bytesFeature.IsParentEffectivelySpecifiedInDefaults()))
            {
                // if feature is specified with empty value it's same as not having any value specified
                if (IsSpecified() && _bytesFeature.CurrentValue.Length == 0)
                {
                    return false;
                }

                return true;
            }

            // The arrays are compared by content.
            if (IsSpecified() && !StructuralComparisons.StructuralEqualityComparer.Equals(_bytesFeature.CurrentValue, _bytesFeature.DefaultValue))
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
            if (IsSpecified() != (IsSpecifiedFactoryDefault() && _bytesFeature.IsParentEffectivelySpecifiedInFactoryDefaults()))
            {
                // if feature is specified with empty value it's same as not having any value specified
                if (IsSpecified() && _bytesFeature.CurrentValue.Length == 0)
                {
                    return false;
                }

                return true;
            }

            // Content comparison of the two arrays, as in the default comparison.
            if (IsSpecified() && !StructuralComparisons.StructuralEqualityComparer.Equals(_bytesFeature.CurrentValue, _bytesFeature.FactoryDefaultValue))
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
            if (_bytesFeature != null)
            {
                _bytesFeature.Dispose();
            }
            // Cleared so any later use after dispose fails at once.
            _bytesFeature = null;

            // The base disposal runs last, after the mirror has been released.
            base.OnDispose();
        }
    }
}
