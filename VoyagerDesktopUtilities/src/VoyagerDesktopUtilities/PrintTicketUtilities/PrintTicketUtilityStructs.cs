/*
 * Holds plain value records passed through the capabilities interface. Option entries keep an
 * original namespace and name beside the current ones, while resolution and media size entries
 * pair an option name with its dimensions.
 */
namespace VoyagerDesktopUtilities.PrintTicketUtilities
{
    public struct OptionValuePrintDeviceCapability
    {
        public PrintTicketNamespace originalXmlNamespace;
        public string sOriginalXmlNamespaceUri;
        public string sOriginalOptionName;
        public PrintTicketNamespace xmlNamespace;
        public string sXmlNamespaceUri;
        public string sOptionName;
        public bool fDefaultOption;
    }

    public struct ResolutionOptionDimensionsPrintDeviceCapability
    {
        public PrintTicketNamespace xmlNamespace;
        public string sOptionName;
        /// <summary>
        /// These fields are unsigned, so a resolution cannot be negative, unlike the signed media
        /// width and height.
        /// </summary>
        public uint resolutionX;
        public uint resolutionY;
    }

    public struct MediaSizeOptionDimensionsPrintDeviceCapability
    {
        public PrintTicketNamespace xmlNamespace;
        public string sOptionName;
        public int width;
        public int height;
    }
}
