/*
 * Wraps a list-of-strings printer feature from the native data model behind
 * IListOfStringsFeatureManager. Besides the list feature, the constructor looks up the string
 * feature for the list's first item. Length capabilities and supported characters are read from
 * that child rather than from the list. Value getters and setters, events and requiredness go
 * through the list feature. The two difference checks treat an unspecified side as an empty list,
 * so an unset value and an empty list compare equal. OnDispose releases both features.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

namespace VoyagerDesktopUIServices.Model 
{
    public class VoyagerDataModelListOfStringsFeatureManager : VDFeatureManagerBase, IListOfStringsFeatureManager
    {
        private CoreInterop.ListOfStringsObservedFeatureClr _listOfStringsFeature;
        private CoreInterop.StringObservedFeatureClr _childStringFeatureForCapabilities;

        public VoyagerDataModelListOfStringsFeatureManager(CoreInterop.FeatureIdentifierClr oFeatureIdentifierClr, CoreInterop.DataModelManagerClr dataModelNative) : base(oFeatureIdentifierClr)
        {
            // we also keep a child identifier in case we want to query capabilities
            m_oFeatureIdentifier = oFeatureIdentifierClr;
            // This is null when there is no feature for the identifier or it is not a
            // list-of-strings feature. IsSupported reports that case, and the other list members
            // dereference the field without a check.
            _listOfStringsFeature = dataModelNative.GetObservedFeatureClr(oFeatureIdentifierClr) as CoreInterop.ListOfStringsObservedFeatureClr;
            // The identifier is extended with list item id 0 on a new FeatureIdentifierClr built
            // from it, and the string feature at that position supplies per-item capabilities.
            // This lookup can come back null independently of the list lookup.
            _childStringFeatureForCapabilities = dataModelNative.GetObservedFeatureClr(new CoreInterop.FeatureIdentifierClr(m_oFeatureIdentifier).PushListOfValuesItemId(0u)) as CoreInterop.StringObservedFeatureClr;

            if (_listOfStringsFeature != null)
            {
                _listOfStringsFeature.SetObjectToKeepCurrentValueSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                _listOfStringsFeature.SetObjectToKeepDefaultValueSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
                // don't sync supported values at this time, some features do not publish supported values
                _listOfStringsFeature.SetObjectToKeepStateInformationSynchronizedWithDataModel(CoreInterop.ObservedFeatureClr.SyncWithDataModelEnum.SyncWithDataModelEver);
            }
        }

        protected override CoreInterop.ObservedFeatureClr GetObservedFeatureClr()
        {
            return _listOfStringsFeature;
        }

        public event EventHandler CurrentValueChanged
        {
            add { _listOfStringsFeature.AddCurrentValuesChangedHandlerProxy(value, this); }
            remove { _listOfStringsFeature.RemoveCurrentValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler DefaultValueChanged
        {
            add { _listOfStringsFeature.AddDefaultValuesChangedHandlerProxy(value, this); }
            remove { _listOfStringsFeature.RemoveDefaultValuesChangedHandlerProxy(value, this); }
        }

        public event EventHandler RestrictedStateChanged
        {
            add { _listOfStringsFeature.AddFeatureRestrictedStateChangedHandlerProxy(value, this); }
            remove { _listOfStringsFeature.RemoveFeatureRestrictedStateChangedHandlerProxy(value, this); }
        }

        public List<string> GetCurrentValue()
        {
            return _listOfStringsFeature.CurrentValue;
        }

        public void SetCurrentValue(List<string> value)
        {
            _listOfStringsFeature.CurrentValue = value;
        }

        public List<string> GetDefaultValue()
        {
            return _listOfStringsFeature.DefaultValue;
        }

        public List<string> GetFactoryDefaultValue()
        {
            return _listOfStringsFeature.FactoryDefaultValue;
        }

        /// <summary>
        /// This comes from the first-item string feature, so it describes one item's capabilities
        /// rather than the list feature's own.
        /// </summary>
        public Tuple<int, int> GetCapabilities()
        {
            return _childStringFeatureForCapabilities.SupportedValuesCapabilities;
        }

        public string GetSupportedCharacters()
        {
            return _childStringFeatureForCapabilities.SupportedCharacters;
        }

        public bool IsSupported()
        {
            return _listOfStringsFeature != null;
        }

        public bool IsRequired()
        {
            return _listOfStringsFeature.IsRequired;
        }

        /// <summary>
        /// Treat the default as present when it is specified and its parent is effectively
        /// specified in defaults. If neither side is present, the result is false. If only one side
        /// is present, the result is true unless that side is an empty list. If both are present,
        /// the counts are compared, then the items in order with string value equality. Example:
        /// current ["A4","Letter"] against default ["A4","Legal"] has equal counts and differs at
        /// index 1, so true. Current specified as [] with no default gives false.
        /// </summary>
        public bool IsCurrentValueDifferentFromDefaultValue()
        {
            bool bIsParentEffectivelySpecified = _listOfStringsFeature.IsParentEffectivelySpecifiedInDefaults();
            bool bIsSpecifiedDefault = IsSpecifiedDefault();

            if (!_listOfStringsFeature.IsSpecified)
            {
                if (!bIsSpecifiedDefault || !bIsParentEffectivelySpecified)
                {
                    return false;
                }
            }

            // Here the current value is unspecified while the default is present, so an empty
            // default list counts as no difference.
            if (!_listOfStringsFeature.IsSpecified)
            {
                if(_listOfStringsFeature.DefaultValue.Count == 0)
                {
                    return false;
                }

                return true;
            }

            // Here the current value is specified but the default is absent, and an empty current
            // list is treated like the absent default.
            if (!bIsSpecifiedDefault || !bIsParentEffectivelySpecified)
            {
                if (_listOfStringsFeature.CurrentValue.Count == 0)
                {
                    return false;
                }

                return true;
            }

            // With both sides present, a count mismatch settles the result before the item loop,
            // which also keeps the indexed reads of DefaultValue within range.
            if (_listOfStringsFeature.CurrentValue.Count != _listOfStringsFeature.DefaultValue.Count)
            {
                return true;
            }

            for (int i = 0; i < _listOfStringsFeature.CurrentValue.Count; i++)
            {
                if (_listOfStringsFeature.CurrentValue[i] != _listOfStringsFeature.DefaultValue[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This follows the same decision table as the default check. The difference is that the
        /// factory default's specification is read directly from the feature's
        /// IsSpecifiedFactoryDefaultValue rather than through the base helper.
        /// </summary>
        public bool IsCurrentValueDifferentFromFactoryDefaultValue()
        {
            bool bIsParentEffectivelySpecified = _listOfStringsFeature.IsParentEffectivelySpecifiedInFactoryDefaults();
            bool bIsSpecifiedFactoryDefault = _listOfStringsFeature.IsSpecifiedFactoryDefaultValue;

            if (!_listOfStringsFeature.IsSpecified)
            {
                if (!bIsSpecifiedFactoryDefault || !bIsParentEffectivelySpecified)
                {
                    return false;
                }
            }

            if (!_listOfStringsFeature.IsSpecified)
            {
                if (_listOfStringsFeature.FactoryDefaultValue.Count == 0)
                {
                    return false;
                }

                return true;
            }

            if (!bIsSpecifiedFactoryDefault || !bIsParentEffectivelySpecified)
            {
                if (_listOfStringsFeature.CurrentValue.Count == 0)
                {
                    return false;
                }

                return true;
            }

            if (_listOfStringsFeature.CurrentValue.Count != _listOfStringsFeature.FactoryDefaultValue.Count)
            {
                return true;
            }

            for (int i = 0; i < _listOfStringsFeature.CurrentValue.Count; i++)
            {
                if (_listOfStringsFeature.CurrentValue[i] != _listOfStringsFeature.FactoryDefaultValue[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both the list feature and the capability child feature are owned here and released
        /// together; either may be null.
        /// </summary>
        protected override void OnDispose()
        {
            if (_listOfStringsFeature != null)
            {
                _listOfStringsFeature.Dispose();
            }
            _listOfStringsFeature = null;
            if (_childStringFeatureForCapabilities != null)
            {
                _childStringFeatureForCapabilities.Dispose();
            }
            _childStringFeatureForCapabilities = null;
            base.OnDispose();
        }
    }
}
