using CoreInterop;

namespace Obrefen.Printers.Extensions.Common.Model
{
    /// <summary>
    /// One feature of a feature set in FeatureSetData.xml: whether saved settings store it and
    /// whether the changed-settings list shows it.
    /// </summary>
    public class SavedAndChangedSettingsFeatureInfo
    {
        public SavedAndChangedSettingsFeatureInfo(FeatureIdentifierClr feature, bool isSaved, bool isChanged)
        {
            Feature = feature;
            IsSaved = isSaved;
            IsChanged = isChanged;
        }

        public FeatureIdentifierClr Feature { get; private set; }

        public bool IsSaved { get; private set; }

        public bool IsChanged { get; private set; }
    }
}
