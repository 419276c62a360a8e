/*
 * Decides whether a feature set counts as supported. A determiner registered for the set's id
 * takes precedence. Otherwise the set counts as supported when at least one feature in its
 * ChangedSettingsFeatureList is supported by the feature manager provider. Determiners must be
 * registered before the query to take effect.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    public class FeatureSetSupportManager
    {
        
        public FeatureSetSupportManager(IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;
        }
        
        public bool IsSupported(FeatureIdentifierClr oFeatureIdentifierClr)
        {
            return _featureManagerProvider.IsSupported(oFeatureIdentifierClr);
        }

        /// <summary>
        /// A null item is reported as unsupported rather than throwing.
        /// </summary>
        public bool IsFeatureSetSupported(FeatureSetItem featureSetItem)
        {
            if (featureSetItem == null)
            {
                return false;
            }
            IFeatureSetSupportDeterminer determiner;
            // The lookup is keyed on FeatureSetId, so one determiner covers every item with that
            // id.
            if (_featureSetDeterminers.TryGetValue(featureSetItem.FeatureSetId, out determiner))
            {
                return determiner.IsFeatureSetSupported(featureSetItem.FeatureSetId);
            }
            return AreAnyFeaturesSupported(featureSetItem);
        }

        /// <summary>
        /// Stops at the first supported feature; an empty feature list yields false.
        /// </summary>
        public bool AreAnyFeaturesSupported(FeatureSetItem featureSetItem)
        {
            foreach (FeatureIdentifierClr featureIdentifier in featureSetItem.ChangedSettingsFeatureList)
            {
                if (_featureManagerProvider.IsSupported(featureIdentifier))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each feature set may have only one determiner. Beyond the debug assert, Dictionary.Add
        /// throws ArgumentException for a repeated key.
        /// </summary>
        public void AddFeatureSetSupportDeterminer(FeatureSetEnum featureSet, IFeatureSetSupportDeterminer determiner)
        {
            ObrefenDebug.Assert(!_featureSetDeterminers.ContainsKey(featureSet), "_featureSetDeterminers is missing key for " + featureSet);
            _featureSetDeterminers.Add(featureSet, determiner);
        }

        private IFeatureManagerProvider _featureManagerProvider;

        private Dictionary<FeatureSetEnum, IFeatureSetSupportDeterminer> _featureSetDeterminers = new Dictionary<FeatureSetEnum, IFeatureSetSupportDeterminer>();


    }
}
