/*
 * Defines the shared vocabulary for print-ticket implementations: the driver context a ticket is
 * built for, the abstract features it can address, value syntaxes, and XML node kinds for
 * capability and current-value entries. It also defines IAbstractPrintTicket, which callers use to
 * resolve a feature by name or enum, check whether it is supported and what it offers, and read or
 * set its current value. Callers can then call CommitPrintTicketChanges and take the ticket or
 * capabilities back as XML text.
 */
using System.Collections.Generic;

namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    /// <summary>
    /// Driver context chosen when a ticket object is created; XmlOnlyPrintTicket defaults to
    /// E_PT_NOT_FOR_USE_WITH_PSA and forwards the value to every feature lookup.
    /// </summary>
    public enum AbstractPrintTicketForUseWithAppAndDriverType
    {
        E_PT_USE_WITH_IPP_OR_UNIVERSAL_PRINT_CLASS_DRIVERS,
        E_PT_NOT_FOR_USE_WITH_PSA
    }




    /// <summary>
    /// Members take numbers 0, 1, 2 and so on in declaration order, so E_PT_Duplex is 1 and
    /// E_PT_JobObrefenPublicDocSettings is 21. Inserting a member mid-list shifts every later
    /// number, though the aliases below follow automatically because they name their targets.
    /// </summary>
    public enum AbstractPrintTicketFeature
    {
        E_PT_SimpleSecurePrint,
        E_PT_Duplex,
        E_PT_Collate,
        E_PT_OutputColor,
        E_PT_MediaSize,
        E_PT_MediaType,
        E_PT_MediaColor,
        E_PT_Staple,
        E_PT_Copies,
        E_PT_Orientation,
        E_PT_InputBin,
        E_PT_JobOutputBin,
        E_PT_JobIdentification,
        E_PT_JobHolePunch,
        E_PT_Fold,
        E_PT_PageBorderless,
        E_PT_NUp,
        E_PT_Resolution,
        E_PT_Passcode,
        E_PT_PasscodeString,
        E_PT_JobObrefenCompleteDocSettings,
        E_PT_JobObrefenPublicDocSettings,

        // Names that callers use for the features above; each takes that feature's number.
        ksTwoSidedPrinting = E_PT_Duplex,
        /// <summary>
        /// Because each alias has the same value as its target, a switch cannot list both names as
        /// separate case labels, and ToString on such a value may return either name.
        /// </summary>
        ksOutputColor = E_PT_OutputColor,
        ksStapling = E_PT_Staple,
        ksOptionJobIdentification = E_PT_JobIdentification,
        ksOptionJobHolePunch = E_PT_JobHolePunch,
        ksPagesPerSheet = E_PT_NUp,
        ksOptionPasscodePrivilegeMode = E_PT_Passcode,
        ksOptionJobPrivilege = E_PT_PasscodeString
    }
    /// <summary>
    /// Kinds of value a feature can hold: a named option, an integer, free text or a password.
    /// </summary>
    public enum PrintTicketSyntax
    {
        PT_OPTION,
        PT_INTEGER,
        PT_STRING,
        PT_PASSWORD
    }
    /// <summary>
    /// Distinguishes a capabilities entry that is a feature with options from one that defines a
    /// parameter.
    /// </summary>
    public enum AbstractPrintTicketCapabilityNodeType
    {
        E_PT_Feature,
        E_PT_ParameterDef
    }
    /// <summary>
    /// Distinguishes a ticket entry that is a feature with a selected option from one that
    /// initialises a parameter; XmlOnlyPrintTicket passes a description's CurrentValueNodeType to
    /// PrintTicketCommon when reading or writing values.
    /// </summary>
    public enum AbstractPrintTicketCurrentValueNodeType
    {
        E_PT_Feature,
        E_PT_ParameterInit
    }
    public interface IAbstractPrintTicket
    {
        IList<string> GetWellKnownPrintTicketFeatureNames();

        string GetPrintTicketFeatureName(AbstractPrintTicketFeature eFeature);
        PrintTicketFeatureDescription GetFeatureDescriptionForFeatureName(
            string sFeature);
        PrintTicketFeatureDescription GetFeatureDescriptionForFeatureEnum(
             AbstractPrintTicketFeature eFeature);

        bool IsSupportedPrintTicketFeature(string sPrintTicketFeatureName);

        string GetFeatureDisplayName(string sPrintTicketFeatureName);

        int GetCurrentValueIntegerFeature(string sPrintTicketFeatureName);

        string GetCurrentValueOptionFeature(string sPrintTicketFeatureName);

        MediaSizeFeatureValue GetCurrentValueMediaSizeFeature(
            string sPrintTicketFeatureName);

        RangeCapabilityWRT GetRangeCapability(string sPrintTicketFeatureName);

        IList<OptionValueCapability>
            GetCapabilitiesOptionFeature(string sPrintTicketFeatureName);

        IList<MediaSizeOptionValueCapability>
            GetCapabilitiesMediaSizeFeature(
            string sPrintTicketFeatureName);

        ////-----------------------------------------//
        ////               Setters                   //
        ////-----------------------------------------//
        void SetCurrentValueIntegerFeature(
            string sPrintTicketFeatureName, int iNewValue);

        void SetCurrentValueOptionFeature(string sPrintTicketFeatureName,
            string sPrintTicketOptionName);

        void SetCurrentValueMediaSizeFeature(
            string sPrintTicketFeatureName,
            string sPrintTicketOptionName,
            int iWidthInMicrons,
            int iHeightInMicrons);

        ////-----------------------------------------//

        void CommitPrintTicketChanges();

        string GetPrintTicketAsXmlString(
            bool prettyPrintedXml);

        string GetPrintCapabilitiesAsXmlString(
           bool prettyPrintedXml);

        string GetCurrentValueStringFeature(string sPrintTicketFeatureName);
        string GetCurrentValueJobSimpleSecurePrintPassword();

        string GetCurrentValueBase64EncodedCompleteDocSettings();

        string GetJobObrefenPublicDocSettingsXml();

        void SetJobObrefenPublicDocSettingsXml(
            string sUpdatedJobObrefenPublicDocSettingsXml);

        bool IsSecurePrintSupported();
        void SetCurrentValueStringFeature(string sPrintTicketFeatureName, string csNewValue);
        void SetCurrentValueBase64EncodedCompleteDocSettings(
            string sNewBase64EncodedCompleteDocSettings);
        void RemoveSecurePrintFeature();

        string GetPrintTicketImplementationNameForDebug();
    }
}
