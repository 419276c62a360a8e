/*
 * Builds one shared table of the driver settings that may be written to the XML configuration
 * file. Each setting is an XmlConfigFeatureEntry that carries a mode (DOCUMENT or DEVICE), a value
 * syntax (OPTION, BOOLEAN or STRING), several name strings, one or two FeatureEnum values and a
 * public-print-ticket flag. The first construction fills two static dictionaries with the same
 * entry objects. One dictionary is keyed by the entry's XmlConfigName and the other by its
 * Feature, and later constructions reuse both unchanged. The two public lookups read those tables
 * and return null on a miss, so a caller can go from a name read from the file to a feature, or
 * back, through one shared entry.
 */
using System.Collections.Generic;
using System.Linq;
using static ObbeNo.DataModelIdsClr;

namespace EvvoNor
{
    /// <summary>
    /// Dictionary of all print-ticket, TSM and Driver-Config-Tool driver settings that can be written
    /// to the XML Configuration file, including default values and syntax check information.
    /// </summary>
    internal class XmlConfigFeatureDictionary
    {
        /// <summary>
        /// The hash table of all driver settings (XPS APIs and SNMP attributes) that can be written to the
        /// XML configuration file. The key is the ASCII string that is written to the XML file to identify
        /// the driver setting.
        /// </summary>
        private static Dictionary<string, XmlConfigFeatureEntry> m_dictionaryByXmlConfigName;
        /// <summary>
        /// A second index over the same entry objects, keyed by each entry's Feature. AddEntry
        /// fills both tables together, so the entry found by name and the entry found by its
        /// feature are the same instance. Every Feature registered must be distinct, because
        /// Dictionary.Add throws ArgumentException on a repeated key.
        /// </summary>
        private static Dictionary<FeatureEnum, XmlConfigFeatureEntry> m_dictionaryByFeatureEnum;

        /// <summary>
        /// Constructor
        /// </summary>
        public XmlConfigFeatureDictionary()
        {
            // Both tables are static, so this test makes the fill run only on the first
            // construction; every later instance shares the filled tables. Only the name table is
            // tested because both tables are assigned together just below. If an AddEntry throws
            // partway through, the name table is already non-null, so later constructions skip the
            // fill and the tables stay partly filled.
            if (m_dictionaryByXmlConfigName == null)
            {
                //
                // This part of the constructor only occurs the very first time the dictionary is instantiated.
                //
                m_dictionaryByXmlConfigName = new Dictionary<string, XmlConfigFeatureEntry>();
                // The feature table must exist before the first AddEntry call, because that call
                // writes to both tables.
                m_dictionaryByFeatureEnum = new Dictionary<FeatureEnum, XmlConfigFeatureEntry>();
                // Entries are grouped by mode. DOCUMENT entries come first, then DEVICE entries,
                // and job-password is the one DOCUMENT entry placed among the device settings. In
                // every entry here, the final string starts with an underscore exactly when the
                // entry is flagged NotInPublicPrintTicket. A new entry can follow that pattern.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "color-effects-type",
                    "Color",
                    FeatureEnum.ColorModel,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.IsInPublicPrintTicket,
                    "PageOutputColor"));

                // Like the color entry, this OPTION entry is flagged IsInPublicPrintTicket, and
                // its final string has no leading underscore. The name table uses the default
                // ordinal, case-sensitive comparer, so a lookup for "Sides" would miss the "sides"
                // key and return null.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "sides",
                    "2-SidedPrinting",
                    FeatureEnum.EdgeBinding,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.IsInPublicPrintTicket,
                    "JobDuplexAllDocumentsContiguously"));

                // Starts a run of BOOLEAN, DOCUMENT, NotInPublicPrintTicket entries whose keys
                // share the xdrv-device-configure-job-type- prefix. Each entry in the run passes
                // its own FeatureEnum member, as the uniqueness rule of the feature table
                // requires.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-normal",
                    "NormalPrintJobType",
                    FeatureEnum.NormalPrintJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypenormal_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-secure-print",
                    "SecurePrintJobType",
                    FeatureEnum.SecurePrintJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypesecureprint_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-delayed-print",
                    "DelayedPrintJobType",
                    FeatureEnum.DelayedPrintJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypedelayedprint_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-fax",
                    "FaxJobType",
                    FeatureEnum.FaxJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypefax_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-personal-print",
                    "PersonalPrintJobType",
                    FeatureEnum.PersonalPrintJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypepersonalprint_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-proof-print",
                    "ProofPrintJobType",
                    FeatureEnum.ProofPrintJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypeproofprint_"));

                // SaveJobType here and SavedJobType in the next entry are separate FeatureEnum
                // members with separate keys. Swapping them would pair a key with the other
                // feature and raise no error, because the tables check only that keys are unique,
                // not how they pair up.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-saved-job",
                    "SaveJobType",
                    FeatureEnum.SaveJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypesavedjob_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-personal-saved-print",
                    "SavedJobType",
                    FeatureEnum.SavedJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypepersonalsavedprint_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-print-and-save",
                    "PrintAndSaveJobType",
                    FeatureEnum.PrintAndSaveJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypeprintandsave_"));

                // This key uses the xdrv-dev-config-tool- prefix instead of the
                // xdrv-device-configure- prefix of its neighbours. A name built from the
                // neighbours' pattern would miss it, and GetEntryByXmlConfigName would return
                // null.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-dev-config-tool-job-type-saved-print",
                    "SaveJobTypeSaveAndPrint",
                    FeatureEnum.SaveJobTypeSaveAndPrint,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevconfigtooljobtypesavedprint_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-print-with",
                    "PrintWithJobType",
                    FeatureEnum.PrintWithJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypeprintwith_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-hold",
                    "HoldJobType",
                    FeatureEnum.HoldJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypehold_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-device-configure-job-type-create-background-form",
                    "CreateBackgroundFormJobType",
                    FeatureEnum.CreateBackgroundFormJobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceconfigurejobtypecreatebackgroundform_"));

                // Back to OPTION syntax. Unlike the boolean job-type run, this entry is flagged
                // IsInPublicPrintTicket and its final string carries no underscores.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-job-identification",
                    "JobIdentification",
                    FeatureEnum.JobIdentification,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.IsInPublicPrintTicket,
                    "JobIdentification"));

                // The second name here is wrapped in underscores even though the entry is
                // IsInPublicPrintTicket. The underscore pattern described above holds only for the
                // final string, not for the second name.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-ms-job-hole-punch",
                    "_JobHolePunch_",
                    FeatureEnum.JobHolePunch,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.IsInPublicPrintTicket,
                    "JobHolePunch"));

                // The key fold-api and the feature FoldOption share no wording. To find this
                // entry, search by the exact key string or by the enum member, not by a name
                // derived from one of them.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "fold-api",
                    "_JobBindAllDocuments_",
                    FeatureEnum.FoldOption,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.IsInPublicPrintTicket,
                    "JobBindAllDocuments"));

                // The key xdrv-page-layout is paired with FeatureEnum.NUpRes. As with fold-api,
                // the key cannot be derived from the enum member name.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-page-layout",
                    "ImagesPerPage",
                    FeatureEnum.NUpRes,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.IsInPublicPrintTicket,
                    "JobNUpAllDocumentsContiguously"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "staple-api",
                    "Staple",
                    FeatureEnum.StapleJob,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.IsInPublicPrintTicket,
                    "JobStapleAllDocuments"));

                // From here through outlines-api, every DOCUMENT entry is flagged
                // NotInPublicPrintTicket, and each final string starts with an underscore.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "toner-saver",
                    "DraftMode",
                    FeatureEnum.DraftModeEnum,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_tonersaver_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "job-type-api",
                    "JobType",
                    FeatureEnum.JobType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_jobtypeapi_"));

                // The only BOOLEAN entry outside the job-type run. It pairs the
                // xdrv-saved-settings key with FeatureEnum.SettingsApiSnmp.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN,
                    "xdrv-saved-settings",
                    "SavedSettings",
                    FeatureEnum.SettingsApiSnmp,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvsavedsettings_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "print-quality-level",
                    "PrintQuality",
                    FeatureEnum.PrintQualityLevel,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_printqualitylevel_"));

                // This and the next three entries form the rotation settings. Each is an OPTION
                // entry with its own key and its own FeatureEnum member.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-intelligent-rotation",
                    "IntelligentRotationPrintingSetting",
                    FeatureEnum.IntelligentRotation,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvintelligentrotation_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-subsequent-rotation",
                    "SubsequentRotationSettings",
                    FeatureEnum.SubsequentRotation,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvsubsequentrotation_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-sizes-to-rotate",
                    "PaperSizeSubsequentRotationSetting",
                    FeatureEnum.PaperSizeForSubsequentRotation,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvsizestorotate_"));

                // The key here contains a digit group ("180"). Lookups compare the whole string
                // ordinally, so a caller must pass it exactly as written.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-orientation-for-subsequent-180-rotation",
                    "OrientationSubsequentRotationSetting",
                    FeatureEnum.OrientationForSubsequentRotation,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvorientationforsubsequent180-rotation"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "outlines-api",
                    "Outlines",
                    FeatureEnum.EnableOutlines,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_outlinesapi_"));

                // First DEVICE entry. From here to the end, every entry is DEVICE mode except
                // job-password.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-device-bidi-communication",
                    "DeviceCommunication",
                    FeatureEnum.Bidi,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevicebidicommunication_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-device-secure-print-only",
                    "SecurePrintOnly",
                    FeatureEnum.SecurePrintOnly,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevicesecureprintonly_"));

                // This entry and six others pass two FeatureEnum values, each with
                // PullPrintAllowPrintCapabilityDetection first, so they use a different
                // constructor overload from the single-feature entries. AddEntry keys the feature
                // table by the entry's Feature and rejects duplicates. For construction to
                // succeed, these seven entries must therefore each expose a distinct Feature.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "installable-input-paper-trays-actual",
                    "PullPrintPaperTrays",
                    FeatureEnum.PullPrintAllowPrintCapabilityDetection,
                    FeatureEnum.InputPaperTrays,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_installableinputpapertraysactual_"));

                // Second of the two-feature entries. It shares the first FeatureEnum argument with
                // the tray entry above, and its second argument is OutputDeliveryUnit.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "installable-output-delivery-unit-actual",
                    "PullPrintStapler",
                    FeatureEnum.PullPrintAllowPrintCapabilityDetection,
                    FeatureEnum.OutputDeliveryUnit,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_installableoutputdeliveryunitactual_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "installable-hole-punch-unit-actual",
                    "PullPrintHolePunch",
                    FeatureEnum.PullPrintAllowPrintCapabilityDetection,
                    FeatureEnum.HolePunchUnit,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_installableholepunchunitactual_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "installable-booklet-module-actual",
                    "PullPrintBooklet",
                    FeatureEnum.PullPrintAllowPrintCapabilityDetection,
                    FeatureEnum.BookletModule,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_installablebookletmoduleactual_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "installable-productivity-pack-actual",
                    "PullPrintProductivityPack",
                    FeatureEnum.PullPrintAllowPrintCapabilityDetection,
                    FeatureEnum.ProductivityPack,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_installableproductivitypackactual_"));

                // The last consecutive two-feature entry. The seventh, for the accounting system,
                // appears further down among the accounting settings.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "installable-envelope-media-actual",
                    "PullPrintEnvelopeMedia",
                    FeatureEnum.PullPrintAllowPrintCapabilityDetection,
                    FeatureEnum.EnvelopeMode,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_installableenvelopemediaactual_"));

                // The first STRING-syntax entry. Its value is free text rather than one of a set
                // of options or a boolean.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.STRING,
                    "xdrv-device-bidi-snmp-read-community-name",
                    "ReadCommunityName",
                    FeatureEnum.ReadCommunityName,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevicebidisnmpreadcommunityname_"));

                // The only STRING entry in DOCUMENT mode, and the only STRING entry flagged
                // IsInPublicPrintTicket. It sits among DEVICE entries, but its mode field, not its
                // position, decides how it is classed.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DOCUMENT,
                    XmlConfigFeatureEntry.SyntaxEnum.STRING,
                    "job-password",
                    "_JobPassword_",
                    FeatureEnum.JobSimpleSecurePrintPassword,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.IsInPublicPrintTicket,
                    "JobSimpleSecurePrint"));

                // Resumes the DEVICE OPTION settings, each flagged NotInPublicPrintTicket.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-dev-sync-app-and-driver-black-and-white",
                    "BWSync",
                    FeatureEnum.SyncAPPWithDriver,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevsyncappanddriverblackandwhite_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-device-share-diagnostic-data",
                    "ShareDiagnostics",
                    FeatureEnum.DriverDiagnostics,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevicesharediagnosticdata_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-device-install-printers",
                    "InstallPrinters",
                    FeatureEnum.InstallPrintersEnum,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdeviceinstallprinters_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-review-and-feedback",
                    "ReviewAndFeedback",
                    FeatureEnum.ReviewAndFeedbackEnum,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvreviewandfeedback_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-al-handler",
                    "AdaptiveLearning",
                    FeatureEnum.AdaptiveLearningEnum,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvalhandler_"));
                
                // Same argument layout as the surrounding DEVICE OPTION entries. Only the
                // indentation differs, which has no effect.
                AddEntry(new XmlConfigFeatureEntry(
                  XmlConfigFeatureEntry.ModeEnum.DEVICE,
                  XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                  "xdrv-device-support-obrefen-workflow-central",
                  "ObrefenWorkflowCentral",
                  FeatureEnum.ObrefenWorkflowCentralCloudSubmission,
                  XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                  "_xdrvdevicesupportxeroxworkflowcentral_"));

                // The seventh two-feature entry, again with PullPrintAllowPrintCapabilityDetection
                // as its first feature. The uniqueness rule on Feature applies to it as to the
                // other six.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "installable-job-accounting-system-actual",
                    "AccountingSystem",
                    FeatureEnum.PullPrintAllowPrintCapabilityDetection,
                    FeatureEnum.AccountingSystem,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_installablejobaccountingsystemactual_"));

                // Starts the accounting OPTION entries (three masking settings, prompt options,
                // the time-prompt toggle and code saving). Each key has the xdrv-dev-accounting-
                // or xdrv-accounting- prefix.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-dev-accounting-mask-user-id",
                    "MaskUserID",
                    FeatureEnum.JobMaskUserID,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevaccountingmaskuserid_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-dev-accounting-mask-billing-id",
                    "MaskBillingID",
                    FeatureEnum.JobMaskBillingID,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevaccountingmaskbillingid_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-dev-accounting-mask-account-id",
                    "MaskAccountID",
                    FeatureEnum.JobMaskAccountID,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevaccountingmaskaccountid_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-dev-accounting-prompt-option",
                    "TrackingOptions",
                    FeatureEnum.TrackingOptions,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevaccountingpromptoption_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-accounting-print-time-prompt-toggle",
                    "PrintTimePrompt",
                    FeatureEnum.AccountingEnableTimePromptToggle,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvaccountingprinttimeprompttoggle_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-dev-accounting-save-ids",
                    "RememberLastEnteredCodes",
                    FeatureEnum.JobSaveAccountingCodes,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvdevaccountingsaveids_"));

                // From here through xdrv-job-account-id the entries use STRING syntax for the
                // accounting IDs and their passcodes. Each is paired with its own FeatureEnum
                // member.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.STRING,
                    "xdrv-job-accounting-user-id",
                    "AccountingCodesUserID",
                    FeatureEnum.JobAccountingUserID,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvjobaccountinguserid_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.STRING,
                    "xdrv-job-accounting-user-id-passcode",
                    "AccountingCodesUserIDPasscode",
                    FeatureEnum.JobAccountingUserIdPasscode,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvjobaccountinguseridpasscode_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.STRING,
                    "xdrv-job-billing-id",
                    "AccountingCodesBillingID",
                    FeatureEnum.JobAccountingBillingID,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvjobbillingid_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.STRING,
                    "xdrv-job-billing-id-passcode",
                    "AccountingCodesBillingIDPasscode",
                    FeatureEnum.JobAccountingBillingIDPasscode,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvjobbillingidpasscode_"));

                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.STRING,
                    "xdrv-job-account-id",
                    "AccountingCodesAccountID",
                    FeatureEnum.JobAccountingAccountID,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvjobaccountid_"));

                // The last entry, an OPTION rather than a STRING like its accounting neighbours.
                // New entries belong inside this if block. Outside it, they would run on every
                // construction, and the second construction would throw on the repeated key.
                AddEntry(new XmlConfigFeatureEntry(
                    XmlConfigFeatureEntry.ModeEnum.DEVICE,
                    XmlConfigFeatureEntry.SyntaxEnum.OPTION,
                    "xdrv-job-account-type",
                    "AccountingCodesAccountType",
                    FeatureEnum.JobAccountingAccountType,
                    XmlConfigFeatureEntry.IsInPublicPrintTicketEnum.NotInPublicPrintTicket,
                    "_xdrvjobaccounttype_"));
            }
        }

        /// <summary>
        /// Lookup a configuration name in the XML configuration dictionary.
        /// </summary>
        /// <param name="sXmlConfigName">The argument to search the dictionary with.</param>
        /// <returns>The XML configuration feature entry.</returns>
        public XmlConfigFeatureEntry GetEntryByXmlConfigName(string sXmlConfigName)
        {
            // Returns the entry whose XmlConfigName matches exactly under ordinal, case-sensitive
            // comparison, or null when none does. A null argument makes TryGetValue throw
            // ArgumentNullException. Because this is an instance method, the constructor has
            // already run and the table exists.
            XmlConfigFeatureEntry oFeatureEntry = null;
            // The return value of TryGetValue is ignored. On a miss, the out variable receives the
            // default for the type, which is null for this class.
            m_dictionaryByXmlConfigName.TryGetValue(sXmlConfigName, out oFeatureEntry);
            // Callers must check for null. A name read from a configuration file that is not
            // registered here comes back as null rather than throwing.
            return oFeatureEntry;
        }

        /// <summary>
        /// Lookup the configuration file entry given the driver feature.
        /// </summary>
        /// <param name="eFeature">This feature may or may not be in the config file.</param>
        /// <returns>Feature entry found, or null.</returns>
        public XmlConfigFeatureEntry GetEntryByFeatureEnum(FeatureEnum eFeature)
        {
            // Looks up the entry registered under this Feature. Only the Feature each entry
            // exposes is indexed. A FeatureEnum value that appears only as another argument to an
            // entry's constructor is found only if it is that entry's Feature.
            XmlConfigFeatureEntry oFeatureEntry = null;
            // FeatureEnum is a value type key, so no null check is needed. A feature that no
            // registered entry exposes leaves the out variable null.
            m_dictionaryByFeatureEnum.TryGetValue(eFeature, out oFeatureEntry);
            // Returns the same object the name lookup returns for that entry's key, so changes
            // made through either lookup are seen through both.
            return oFeatureEntry;
        }

        /// <summary>
        /// Populate the dictionary when it's time to create a new configuration file or edit an old one.
        /// </summary>
        private void AddEntry(XmlConfigFeatureEntry newEntry)
        {
            // The name is added first. If the name is new but the Feature repeats an existing one,
            // the next line throws after the name table has already taken the entry, and the two
            // tables no longer hold the same set of entries.
            m_dictionaryByXmlConfigName.Add(newEntry.XmlConfigName, newEntry);
            // Dictionary.Add throws ArgumentException on a repeated key, so registering a Feature
            // twice fails instead of silently replacing the earlier entry.
            m_dictionaryByFeatureEnum.Add(newEntry.Feature, newEntry);
        }
    }
}
