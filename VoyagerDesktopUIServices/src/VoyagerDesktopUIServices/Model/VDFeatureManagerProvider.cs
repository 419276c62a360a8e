namespace VoyagerDesktopUIServices.Model
{
    using System;
    using System.Collections.Generic;
    using CoreInterop;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;
    using Obrefen.Printers.Extensions.Common.Utility;

    /// <summary>
    /// Provides the feature managers that represent the features of the voyager data model.
    /// </summary>
    public class VDFeatureManagerProvider : IFeatureManagerProvider, IDisposable
    {
        /// <summary>
        /// The voyager data model manager instance.
        /// </summary>
        private DataModelManagerClr _dataModelNative;

        /// <summary>
        /// The feature managers created so far, by feature identifier.
        /// </summary>
        private Dictionary<FeatureIdentifierClr, IFeatureManager> _featureManagers = new Dictionary<FeatureIdentifierClr, IFeatureManager>();

        /// <summary>
        /// Initializes a new instance of the <see cref="VDFeatureManagerProvider"/> class.
        /// </summary>
        /// <param name="dataModelNative">The voyager data model manager instance.</param>
        public VDFeatureManagerProvider(DataModelManagerClr dataModelNative)
        {
            // The provider does not own this instance; Dispose never releases it, only the feature
            // managers created here.
            _dataModelNative = dataModelNative;
        }

        /// <summary>
        /// Gets the option feature manager.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature manager, or null if the feature is not supported.</returns>
        public IOptionFeatureManager GetOptionFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            VoyagerDataModelOptionFeatureManager newManager = null;
            // Managers are cached per identifier, so repeated requests return the same instance
            // and its event subscriptions stay attached to one observed feature.
            if (!_featureManagers.ContainsKey(oFeatureIdentifierClr))
            {
                // A manager is built first and only then checked for support, because support is
                // decided by whether the data model returned an observed feature of the expected
                // type.
                newManager = new VoyagerDataModelOptionFeatureManager(oFeatureIdentifierClr, _dataModelNative);
                if (newManager.IsSupported())
                {
                    // Unsupported features are never cached, so a later request builds a new
                    // manager and checks support again.
                    _featureManagers.Add(oFeatureIdentifierClr, newManager);
                }
                else
                {
                    // The unsupported manager is dropped here without Dispose; its observed
                    // feature is null, so it holds no mirror object.
                    return null;
                }
            }

            IFeatureManager featureManager;
            _featureManagers.TryGetValue(oFeatureIdentifierClr, out featureManager);
            // The cache is shared across all feature types, so a cached entry built for another
            // type fails this cast and null is returned even when the feature is supported.
            return featureManager as IOptionFeatureManager;
        }

        /// <summary>
        /// Gets the string feature manager. Features of type "BYTES" are handled as strings.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature manager, or null if the feature is not supported.</returns>
        public IStringFeatureManager GetStringFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            IFeatureManager featureManager;
            // The native reference type decides which manager class is built; BYTES features get a
            // bytes manager that also implements the string interface, so callers read and write
            // them as UTF-8 text.
            if (_dataModelNative.GetFeatureRefTypeForFeature(oFeatureIdentifierClr) == FeatureRefClr.FeatureRefTypeClr.BYTES)
            {
                VoyagerDataModelBytesFeatureManager bytesManager = null;
                // The cache check sits inside each branch, so a cached manager of either kind is
                // reused, whichever branch runs.
                if (!_featureManagers.ContainsKey(oFeatureIdentifierClr))
                {
                    bytesManager = new VoyagerDataModelBytesFeatureManager(oFeatureIdentifierClr, _dataModelNative);
                    if (bytesManager.IsSupported())
                    {
                        _featureManagers.Add(oFeatureIdentifierClr, bytesManager);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            else
            {
                VoyagerDataModelStringFeatureManager stringManager = null;
                if (!_featureManagers.ContainsKey(oFeatureIdentifierClr))
                {
                    stringManager = new VoyagerDataModelStringFeatureManager(oFeatureIdentifierClr, _dataModelNative);
                    if (stringManager.IsSupported())
                    {
                        _featureManagers.Add(oFeatureIdentifierClr, stringManager);
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            _featureManagers.TryGetValue(oFeatureIdentifierClr, out featureManager);
            // A cached entry from another getter, such as an option manager, fails this cast and
            // the method returns null.
            return featureManager as IStringFeatureManager;
        }

        /// <summary>
        /// Gets the integer feature manager.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature manager, or null if the feature is not supported.</returns>
        public IIntegerFeatureManager GetIntegerFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            VoyagerDataModelIntegerFeatureManager newManager = null;
            if (!_featureManagers.ContainsKey(oFeatureIdentifierClr))
            {
                newManager = new VoyagerDataModelIntegerFeatureManager(oFeatureIdentifierClr, _dataModelNative);
                if (newManager.IsSupported())
                {
                    _featureManagers.Add(oFeatureIdentifierClr, newManager);
                }
                else
                {
                    return null;
                }
            }

            // Reached both after a fresh insert and on a cache hit; TryGetValue leaves the result
            // null only if the key is absent, which cannot happen here.
            IFeatureManager featureManager;
            _featureManagers.TryGetValue(oFeatureIdentifierClr, out featureManager);
            // Returns null when the cached manager for this identifier was created as a different
            // type.
            return featureManager as IIntegerFeatureManager;
        }

        /// <summary>
        /// Gets the boolean feature manager.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature manager, or null if the feature is not supported.</returns>
        public IBooleanFeatureManager GetBooleanFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            VoyagerDataModelBooleanFeatureManager newManager = null;
            if (!_featureManagers.ContainsKey(oFeatureIdentifierClr))
            {
                newManager = new VoyagerDataModelBooleanFeatureManager(oFeatureIdentifierClr, _dataModelNative);
                if (newManager.IsSupported())
                {
                    _featureManagers.Add(oFeatureIdentifierClr, newManager);
                }
                else
                {
                    return null;
                }
            }

            IFeatureManager featureManager;
            _featureManagers.TryGetValue(oFeatureIdentifierClr, out featureManager);
            // As with the other getters, the cast decides the result; a cached manager of another
            // type yields null.
            return featureManager as IBooleanFeatureManager;
        }

        /// <summary>
        /// Gets the dimension feature manager.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature manager, or null if the feature is not supported.</returns>
        public IDimensionFeatureManager GetDimensionFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            VoyagerDataModelDimensionFeatureManager newManager = null;
            if (!_featureManagers.ContainsKey(oFeatureIdentifierClr))
            {
                newManager = new VoyagerDataModelDimensionFeatureManager(oFeatureIdentifierClr, _dataModelNative);
                if (newManager.IsSupported())
                {
                    _featureManagers.Add(oFeatureIdentifierClr, newManager);
                }
                else
                {
                    return null;
                }
            }

            IFeatureManager featureManager;
            _featureManagers.TryGetValue(oFeatureIdentifierClr, out featureManager);
            // A cached manager of another type yields null here, even if the feature itself is
            // supported.
            return featureManager as IDimensionFeatureManager;
        }

        /// <summary>
        /// Gets the list of strings feature manager.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature manager, or null if the feature is not supported.</returns>
        public IListOfStringsFeatureManager GetListOfStringsFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            VoyagerDataModelListOfStringsFeatureManager newManager = null;
            if (!_featureManagers.ContainsKey(oFeatureIdentifierClr))
            {
                newManager = new VoyagerDataModelListOfStringsFeatureManager(oFeatureIdentifierClr, _dataModelNative);
                if (newManager.IsSupported())
                {
                    _featureManagers.Add(oFeatureIdentifierClr, newManager);
                }
                else
                {
                    return null;
                }
            }

            IFeatureManager featureManager;
            _featureManagers.TryGetValue(oFeatureIdentifierClr, out featureManager);
            // A cached manager of another type yields null here.
            return featureManager as IListOfStringsFeatureManager;
        }

        /// <summary>
        /// Gets the date time feature manager.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature manager, or null if the feature is not supported.</returns>
        public IDateTimeFeatureManager GetDateTimeFeatureManager(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            VoyagerDataModelDateTimeFeatureManager newManager = null;
            if (!_featureManagers.ContainsKey(oFeatureIdentifierClr))
            {
                newManager = new VoyagerDataModelDateTimeFeatureManager(oFeatureIdentifierClr, _dataModelNative);
                if (newManager.IsSupported())
                {
                    _featureManagers.Add(oFeatureIdentifierClr, newManager);
                }
                else
                {
                    return null;
                }
            }

            IFeatureManager featureManager;
            _featureManagers.TryGetValue(oFeatureIdentifierClr, out featureManager);
            // A cached manager of another type yields null here.
            return featureManager as IDateTimeFeatureManager;
        }

        /// <summary>
        /// Gets the current dimension value in microns.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <param name="iValueInMicrons">The value in microns.</param>
        /// <returns>True if the value could be read.</returns>
        public bool GetCurrentDimensionValueInMicrons(FeatureIdentifierClr oFeatureIdentifierClr, out int iValueInMicrons)
        {
            int valueInMicrons = 0;
            // The out parameter is assigned on every path, so callers get 0 when the native read
            // fails, together with a false result.
            bool result = _dataModelNative.GetCurrentDimensionValueInMicrons(oFeatureIdentifierClr, ref valueInMicrons);
            iValueInMicrons = valueInMicrons;
            return result;
        }

        /// <summary>
        /// Determines whether the feature is supported.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>True if the feature is supported.</returns>
        public bool IsSupported(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            bool isSupported = _dataModelNative.IsSupported(oFeatureIdentifierClr);
            return isSupported;
        }

        /// <summary>
        /// Determines whether the feature is supported and specified.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>True if the feature is specified.</returns>
        public bool IsSpecified(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            bool isSpecified = false;
            try
            {
                // Support is tested first so IsSpecified is never queried for an unsupported
                // feature; the && short-circuits.
                isSpecified = _dataModelNative.IsSupported(oFeatureIdentifierClr) && _dataModelNative.IsSpecified(oFeatureIdentifierClr);
            }
            catch
            {
                // Any exception is swallowed and reported as not specified; outside debug
                // assertions the caller only sees false.
                ObrefenDebug.Assert(false, "Exception caught while testing for 'is specified' for " + oFeatureIdentifierClr.DisplayString);
            }

            return isSpecified;
        }

        /// <summary>
        /// Gets the feature reference.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature reference.</returns>
        public FeatureRefClr GetFeatureRef(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            return _dataModelNative.GetManagedFeatureRef(oFeatureIdentifierClr);
        }

        /// <summary>
        /// Gets the appropriate feature reference from the default settings.
        /// </summary>
        /// <param name="oOriginalFeatureIdentifierClr">The original feature identifier.</param>
        /// <returns>The feature reference.</returns>
        public FeatureRefClr GetAppropriateFeatureRefClrFromDefaultSettings(FeatureIdentifierClr oOriginalFeatureIdentifierClr)
        {
            return _dataModelNative.GetAppropriateFeatureRefClrFromDefaultSettings(oOriginalFeatureIdentifierClr);
        }

        /// <summary>
        /// Gets the appropriate feature reference from the supplemental default settings.
        /// </summary>
        /// <param name="oOriginalFeatureIdentifierClr">The original feature identifier.</param>
        /// <returns>The feature reference.</returns>
        public FeatureRefClr GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(FeatureIdentifierClr oOriginalFeatureIdentifierClr)
        {
            return _dataModelNative.GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(oOriginalFeatureIdentifierClr);
        }

        /// <summary>
        /// Gets the syntax of the feature.
        /// </summary>
        /// <param name="oFeatureIdentifierClr">The feature identifier.</param>
        /// <returns>The feature syntax.</returns>
        public FeatureSyntax GetFeatureSyntax(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            FeatureRefClr.FeatureRefTypeClr featureRefType = _dataModelNative.GetFeatureRefTypeForFeature(oFeatureIdentifierClr);
            // Maps the native reference type to the shared FeatureSyntax enumeration one to one; a
            // new native type must be added here or it falls to the default.
            switch (featureRefType)
            {
                case FeatureRefClr.FeatureRefTypeClr.OPTION:
                    return FeatureSyntax.OPTION;
                case FeatureRefClr.FeatureRefTypeClr.INTEGER:
                    return FeatureSyntax.INTEGER;
                case FeatureRefClr.FeatureRefTypeClr.BOOLEAN:
                    return FeatureSyntax.BOOLEAN;
                case FeatureRefClr.FeatureRefTypeClr.STRING:
                    return FeatureSyntax.STRING;
                case FeatureRefClr.FeatureRefTypeClr.DIMENSION:
                    return FeatureSyntax.DIMENSION;
                case FeatureRefClr.FeatureRefTypeClr.BYTES:
                    return FeatureSyntax.BYTES;
                case FeatureRefClr.FeatureRefTypeClr.DATETIME:
                    return FeatureSyntax.DATETIME;
                case FeatureRefClr.FeatureRefTypeClr.LIST_OF_FEATURES:
                    return FeatureSyntax.LIST_OF_FEATURES;
                case FeatureRefClr.FeatureRefTypeClr.LIST_OF_VALUES:
                    return FeatureSyntax.LIST_OF_VALUES;
                case FeatureRefClr.FeatureRefTypeClr.RESOLUTION:
                    return FeatureSyntax.RESOLUTION;
                case FeatureRefClr.FeatureRefTypeClr.RANGE:
                    return FeatureSyntax.RANGE;
                case FeatureRefClr.FeatureRefTypeClr.RANGE_OF_DIMENSION:
                    return FeatureSyntax.RANGE_OF_DIMENSION;
                default:
                    ObrefenDebug.Assert(false, "Requested feature's syntax is not handled by the FeatureSyntax enumeration: " + _dataModelNative.GetFeatureRefTypeForFeature(oFeatureIdentifierClr).ToString());
                    // Unmapped types are reported as OPTION after the debug assertion, so callers
                    // never get an exception from this method.
                    return FeatureSyntax.OPTION;
            }
        }

        /// <summary>
        /// Gets the features that carry a constraint or configuration restriction message.
        /// </summary>
        /// <returns>The restricted feature managers.</returns>
        public List<IFeatureManager> GetRestrictedFeatures()
        {
            List<IFeatureManager> restrictedFeatures = new List<IFeatureManager>();
            // Only features whose managers have already been requested and cached are examined;
            // features never requested are never reported as restricted.
            foreach (KeyValuePair<FeatureIdentifierClr, IFeatureManager> entry in _featureManagers)
            {
                // A null and an empty message both count as no restriction.
                bool hasCbrMessage = entry.Value.GetCbrMessage() != null && entry.Value.GetCbrMessage().Length > 0;
                bool hasConfigRestrictionMessage = entry.Value.GetConfigRestrictionMessage() != null && entry.Value.GetConfigRestrictionMessage().Length > 0;
                if (hasCbrMessage || hasConfigRestrictionMessage)
                {
                    restrictedFeatures.Add(entry.Value);
                }
            }

            return restrictedFeatures;
        }

        /// <summary>
        /// Disposes all the feature managers.
        /// </summary>
        public void Dispose()
        {
            // Disposes each cached manager; the dictionary is not cleared, so calling Dispose
            // twice disposes the same managers again.
            foreach (KeyValuePair<FeatureIdentifierClr, IFeatureManager> entry in _featureManagers)
            {
                entry.Value.Dispose();
            }
        }
    }
}
