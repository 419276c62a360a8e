/*
 * Defines the managed contract for features, most methods addressing one by FeatureIdentifierClr:
 * querying support and specified state, reading defaults and feature refs, applying changes,
 * importing XSDF text, importing or exporting XPIF files, writing debug logs, and registering
 * observers for events or feature changes. Every bool crossing the boundary, returned or passed
 * in, is marshalled as a one-byte U1 value. Results that need more than a bool come back through
 * ref parameters, as with ApplyChanges and GetCurrentDimensionValueInMicrons. The using static
 * line lets nested types of ObbeNo.DataModelIdsClr be named without their prefix.
 */
namespace CoreInterop
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using ObbeNo;
    using static ObbeNo.DataModelIdsClr;

    public interface IFeatureServicesClr
    {
        /// <summary>
        /// The two overloads differ only by fIsRequired, and the shorter one leaves that flag to
        /// the implementation.
        /// </summary>
        void AddOptionFeatureAsSupported(FeatureIdentifierClr hoFeatureIdentifierClr, List<ValueEnum> hoListOfSupportedValues, [MarshalAs(UnmanagedType.U1)] bool fIsRequired);
        void AddOptionFeatureAsSupported(FeatureIdentifierClr hoFeatureIdentifierClr, List<ValueEnum> hoListOfSupportedValues);
        /// <summary>
        /// Returns a bool and also writes a result code into reApplyChangesResult, so a caller can
        /// check both after one call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool ApplyChanges(ref FeatureServicesEnumsClr.ApplyChangesResultEnum reApplyChangesResult);
        /// <summary>
        /// The clone identifier comes first and the master second, and swapping them still compiles
        /// because both have the same type.
        /// </summary>
        void BeginFeatureClone(FeatureIdentifierClr hoCloneFeatureIdentifierClr, FeatureIdentifierClr hoMasterFeatureIdentifierClr);
        /// <summary>
        /// Each debug log method comes as an overload pair, either with or without a label or with
        /// the data as bytes or as a string.
        /// </summary>
        void CreateCapabilitiesAndDefaultsDebugLogFile();
        void CreateCapabilitiesAndDefaultsDebugLogFile(string sLogFileLabel);
        void CreateCurrentSettingsDebugLogFile();
        void CreateCurrentSettingsDebugLogFile(string sLogFileLabel);
        void CreateDataModelDebugLogFile(string sLogFileNameSuffixAndExtension, byte[] arrbLogFileData);
        void CreateDataModelDebugLogFile(string sLogFileNameSuffixAndExtension, string sLogFileData);
        void ExportXpif(string sXpifFullFilename);
        FeatureIdentifierClr GetAppropriateFeatureForDefaults(FeatureIdentifierClr hoFeatureIdentifierClr);
        FeatureRefClr GetAppropriateFeatureRefClrFromDefaultSettings(FeatureIdentifierClr hoOriginalFeatureIdentifierClr);
        FeatureRefClr GetAppropriateFeatureRefClrFromSupplementalDefaultSettings(FeatureIdentifierClr hoOriginalFeatureIdentifierClr);
        /// <summary>
        /// The value arrives through a ref int in whole microns, so 215.9 mm would read as 215900,
        /// and an int caps it near 2.1 billion microns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCurrentDimensionValueInMicrons(FeatureIdentifierClr hoFeatureIdentifierClr, ref int riValueInMicrons);
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetDimensionsCorrespondingToMediaSizeOptionValue(ValueIdClr valueMediaSize, DimensionClr xDimension, DimensionClr yDimension);
        ValueIdClr GetJobLevelEffectiveOutputSizeOption();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetLDAPServerSettings();
        TransactionRefClr GetOpenGroupTransactionRefClr();
        TransactionRefClr GetOpenTransactionRefClr();
        ObservedFeatureClr GetObservedFeatureClr(FeatureIdentifierClr hoFeatureIdentifierClr);
        FeatureRefClr GetFeatureRefClrFromDefaultSettings(FeatureIdentifierClr hoFeatureIdentifierClr);
        FeatureRefClr GetFeatureRefClrFromSupplementalDefaultSettings(FeatureIdentifierClr hoFeatureIdentifierClr);
        FeatureRefClr.FeatureRefTypeClr GetFeatureRefTypeForFeature(FeatureIdentifierClr hoFeatureIdentifierClr);
        FeatureRefClr GetManagedFeatureRef(FeatureIdentifierClr hoFeatureIdentifierClr);
        List<string> GetPrintTicketIdentifiersForValueId(ValueIdClr value);
        void ImportXpif(string sXpifFullFilename);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ImportXsdfDocument(string sXsdfDocumentXml);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ImportXsdfDocumentAndEnsureCurrentSettingsGetValidated(string sXsdfDocumentXml);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSpecified(FeatureIdentifierClr hoFeatureIdentifierClr);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSupported(FeatureIdentifierClr hoFeatureIdentifierClr);
        void ProcessEvent(ObserverEnumsClr.EventEnum eEventToProcess);
        /// <summary>
        /// Six RegisterObserver overloads follow: two take an event and return EventObserverClr,
        /// and four take a settings kind and a feature and return FeatureChangeObserverClr. Leaving
        /// out the change kind or the priority selects a shorter overload.
        /// </summary>
        EventObserverClr RegisterObserver(EventObserverClr.EventObserverClrDelegate hEventObserver, ObserverEnumsClr.EventEnum eEvent);
        EventObserverClr RegisterObserver(EventObserverClr.EventObserverClrDelegate hEventObserver, ObserverEnumsClr.EventEnum eEvent, ObserverEnumsClr.ObserverPriorityEnum ePriority);
        FeatureChangeObserverClr RegisterObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, FeatureServicesEnumsClr.SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, ObserverEnumsClr.FeatureChangeEnum eFeatureChange, ObserverEnumsClr.ObserverPriorityEnum ePriority);
        FeatureChangeObserverClr RegisterObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, FeatureServicesEnumsClr.SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, ObserverEnumsClr.FeatureChangeEnum eFeatureChange);
        FeatureChangeObserverClr RegisterObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, FeatureServicesEnumsClr.SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, ObserverEnumsClr.ObserverPriorityEnum ePriority);
        FeatureChangeObserverClr RegisterObserver(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, FeatureServicesEnumsClr.SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr);
        /// <summary>
        /// These two mirror the feature-change overloads that carry a priority, and they still take
        /// ePriority alongside the high-priority name.
        /// </summary>
        FeatureChangeObserverClr RegisterObserverAtHighPriority(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, FeatureServicesEnumsClr.SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, ObserverEnumsClr.FeatureChangeEnum eFeatureChange, ObserverEnumsClr.ObserverPriorityEnum ePriority);
        FeatureChangeObserverClr RegisterObserverAtHighPriority(FeatureChangeObserverClr.FeatureObserverClrDelegate hFeatureObserver, FeatureServicesEnumsClr.SettingsEnum eSettings, FeatureIdentifierClr hoFeatureIdentifierClr, ObserverEnumsClr.ObserverPriorityEnum ePriority);
        void RecordTransactions();
        [return: MarshalAs(UnmanagedType.U1)]
        bool TemporarilyMakeFactoryDefaultsActiveIfOverriddenDefaultsActive();
        void RestoreOverriddenDefaultsAsActiveDefaults();
        /// <summary>
        /// The three-argument overload adds fDontCheckOkToBeUnspecified, while the two-argument one
        /// leaves that flag to the implementation.
        /// </summary>
        void SetIsSpecified(FeatureIdentifierClr hoFeatureIdentifierClr, [MarshalAs(UnmanagedType.U1)] bool fIsSpecified);
        void SetIsSpecified(FeatureIdentifierClr hoFeatureIdentifierClr, [MarshalAs(UnmanagedType.U1)] bool fIsSpecified, [MarshalAs(UnmanagedType.U1)] bool fDontCheckOkToBeUnspecified);
        void SetToDefaultValue(FeatureIdentifierClr hoFeatureIdentifierClr);
    }
}
