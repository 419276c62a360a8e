/*
 * Defines the managed contract for saved settings held in a store, each item named by a
 * FeatureIdentifierClr: checking, loading, editing, saving, updating and deleting items, reading
 * one option value from a stored item, and dumping the data model or the store as XML text for
 * debugging. Bool results are marshalled as one-byte U1 values.
 */
namespace CoreInterop
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using static ObbeNo.DataModelIdsClr;

    public interface ISavedSettingsServicesClr
    {
        [return: MarshalAs(UnmanagedType.U1)]
        bool CancelSavedSettingAdd();
        void CommitSavedSettingsChanges();
        [return: MarshalAs(UnmanagedType.U1)]
        bool DeleteSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings);
        List<FeatureIdentifierClr> GetFeaturesForLoadedPreset();
        FeatureRefClr GetFeatureRefClrFromLoadedPresetSettings(FeatureIdentifierClr hoFeatureIdentifierClr);
        string GetSavedSettingsInDataModelAsXmlStringForDebug();
        string GetSavedSettingsInStoreAsXmlStringForDebug();
        /// <summary>
        /// Takes two identifiers: the stored item first, then the feature whose ValueEnum is
        /// wanted.
        /// </summary>
        ValueEnum GetOptionValueFromSavedSettingsItemInStore(FeatureIdentifierClr fwcSavedSetting, FeatureIdentifierClr fwcFeatureToGet);
        /// <summary>
        /// Returns the identifier for a new item, while CancelSavedSettingAdd takes no argument and
        /// returns only a bool.
        /// </summary>
        FeatureIdentifierClr InitializeSavedSettingForAdd();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsDefaultSavedSettingsStore();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSavedSettingsInSupportedFormat(FeatureIdentifierClr fwcSavedSettings);
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadSavedSettingsFromStore(FeatureIdentifierClr fwcSavedSettings);
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadSavedSettingsForEdit(FeatureIdentifierClr fwcSavedSettings);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ResetToUserDefaultValues();
        /// <summary>
        /// The caller picks which features take part through the list, passed alongside the item's
        /// identifier.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings, List<FeatureIdentifierClr> hoListOfParticipatingFeatures);
        [return: MarshalAs(UnmanagedType.U1)]
        bool UpdateSavedSettingsInStore(FeatureIdentifierClr fwcSavedSettings);

        void AddPredefinedOneTouchItems();
    }
}
