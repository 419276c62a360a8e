using System.Collections.Generic;
using System.Linq;
using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Model
{
    /// <summary>
    /// A feature set of FeatureSetData.xml with its features, split into those saved settings
    /// store and those the changed-settings list shows (a feature may be in both).
    /// </summary>
    public class FeatureSetItem
    {
        public FeatureSetItem(FeatureSetEnum featureSetId, List<SavedAndChangedSettingsFeatureInfo> features)
        {
            FeatureSetId = featureSetId;
            SavedSettingsFeatureList = features.Where(feature => feature.IsSaved).Select(feature => feature.Feature).ToList();
            ChangedSettingsFeatureList = features.Where(feature => feature.IsChanged).Select(feature => feature.Feature).ToList();
        }

        public FeatureSetEnum FeatureSetId { get; private set; }

        public List<FeatureIdentifierClr> SavedSettingsFeatureList { get; private set; }

        public List<FeatureIdentifierClr> ChangedSettingsFeatureList { get; private set; }
    }
}
