/*
 * Declares the contract for reading and editing a print device's capabilities, with most members
 * keyed by a Print Ticket feature name string. Callers can test whether a feature exists, read its
 * option list, and then write a replacement list back or add resolution and media size dimensions.
 * Other members adjust copy limits, job passcode length bounds, margins, orientation and input
 * bins, or remove features and constraints.
 */
using System.Collections.Generic;

namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    public interface IAbstractPrintDeviceCapabilities
    {
        bool DoesPrintTicketFeatureExistInPrintDeviceCapabilities(string sPrintTicketFeatureName);
        IList<OptionValuePrintDeviceCapability> GetOptionFeaturePrintDeviceCapabilities(string sPrintTicketFeatureName);
        void AddObrefenNamespaceAndSpecialFeatures();
        void UpdatePageMarginOverrides(bool fSupportsBorderlessPrinting);
        void UpdateOrientationFeatureToAddDeviceProcessedFlag(string sPrintTicketFeatureName);
        /// <summary>
        /// Takes options in the same struct shape that GetOptionFeaturePrintDeviceCapabilities
        /// returns, so a caller can read one feature's options, filter them and write them back.
        /// </summary>
        void UpdateOptionFeaturePrintDeviceCapabilities(string sPrintTicketFeatureName, IList<OptionValuePrintDeviceCapability> supportedPrintDeviceCapabilitiesOptionValues);
        void AddResolutionOptionDimensionsToPrintDeviceCapabilities(string sPrintTicketFeatureName, IList<ResolutionOptionDimensionsPrintDeviceCapability> newResolutionOptionDimensions);
        void AddMediaSizeDimensionsAndImageableAreasToPrintDeviceCapabilities(string sPrintTicketFeatureName, IList<MediaSizeOptionDimensionsPrintDeviceCapability> newMediaSizeOptionDimensions);
        void RemoveFeaturePrintDeviceCapabilities(string sPrintTicketFeatureName);
        int GetMaximumCopies(string sPrintTicketFeatureName);
        void SetMaximumCopies(string sPrintTicketFeatureName, int iMaxCopies);
        int GetMinimumJobPasscodeString(string sPrintTicketFeatureName);
        int GetMaximumJobPasscodeString(string sPrintTicketFeatureName);
        void SetMinimumAndMaximumJobPasscodeString(string sPrintTicketFeatureName, int iMinJobPasscodeString, int iMaxJobPasscodeString);
        void RemoveFeedDirectionFromJobInputBinOptions(string sPrintTicketFeatureName);
        void RemoveAnyConstraintsFromPrintDeviceCapabilities();
        void SetPdcCreationHighlights(string sPdcCreationHighlights);
    }
}
