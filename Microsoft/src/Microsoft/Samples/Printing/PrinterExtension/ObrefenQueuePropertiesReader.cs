/*
 * Reads named properties from the ObrefenQueuePropertiesXmlString document that a QueuePropertyBag
 * supplies. Each getter goes through GetProperty, which fetches and parses the whole string again
 * on every call, so nothing parsed is cached and each call reflects what the bag returns at that
 * moment. Flags compare against "1", the CBR level is parsed from its stored text, and the address
 * getter combines two properties into a value plus a BidiCommunicationEnum.
 */
using System;
using System.Xml.Linq;
using Obrefen.Printers.ProductInformation;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// How the queue's device is reached: the address set for it, or the one found automatically.
    /// </summary>
    public enum BidiCommunicationEnum
    {
        /// <summary>
        /// Reported when neither IpOrHostName nor AutomaticIpOrHostName holds a value.
        /// </summary>
        NONE,
        RAW_IP_OR_HOST_NAME,
        AUTOMATIC_IP_OR_HOST_NAME
    }

    /// <summary>
    /// Reads the ObrefenQueueProperties document of a queue property bag; each property is an
    /// element of the root, "1" and "0" stand for true and false, and an absent property (or a
    /// document that can't be read) gives "" or false.
    /// </summary>
    public sealed class ObrefenQueuePropertiesReader
    {
        /// <summary>
        /// The bag that supplies the XML string; the reader keeps a reference to it but never
        /// disposes it.
        /// </summary>
        private QueuePropertyBag _queuePropertyBag;

        internal ObrefenQueuePropertiesReader(QueuePropertyBag queuePropertyBag)
        {
            _queuePropertyBag = queuePropertyBag;
        }

        // Throws if the stored document isn't XML.
        internal XElement ReadAndParseObrefenQueuePropertiexXmlString()
        {
            return XElement.Parse(_queuePropertyBag.GetObrefenQueuePropertiesXmlString());
        }

        private string GetProperty(string key)
        {
            try
            {
                return ReadAndParseObrefenQueuePropertiexXmlString().Element(key)?.Value ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public string GetObrefenDeviceSettings()
        {
            return GetProperty("ObrefenDeviceSettings");
        }

        // The value of one setting of the device settings document.
        public string GetObrefenDeviceSettingValue(string setting)
        {
            string sDeviceSettings = GetObrefenDeviceSettings();
            // This parse sits outside GetProperty's catch, so a stored value that is not XML
            // throws here. An empty value returns "" before any parsing.
            return (sDeviceSettings.Length == 0) ? "" : (XElement.Parse(sDeviceSettings).Element(setting)?.Value ?? "");
        }

        public string GetObrefenQueuePrePostConfiguration()
        {
            return GetProperty("ObrefenQueuePrePostConfiguration");
        }

        public string GetGlobalPrintDriverManualModelOverride(string sSysObjectID)
        {
            // The string converts to an element name inside GetProperty's try, so an ID holding a
            // character not allowed in XML names, such as a space, yields "".
            return GetProperty(string.Format("GlobalPrintDriverManualModelOverride_{0}", sSysObjectID));
        }

        public string GetRawIpOrHostName()
        {
            return GetProperty("IpOrHostName");
        }

        public string GetAutomaticRawIpOrHostName()
        {
            return GetProperty("AutomaticIpOrHostName");
        }

        public string GetFullyQualifiedDomainName()
        {
            return GetProperty("FullyQualifiedDomainName");
        }

        public string GetDeviceSerialNumber()
        {
            return GetProperty("DeviceSerialNumber");
        }

        public string GetDeviceName()
        {
            return GetProperty("DeviceName");
        }

        public bool GetRawIpOrHostNameManuallyOverridden()
        {
            // Only the exact text "1" counts as true, so "true" or " 1" gives false.
            return GetProperty("IpOrHostNameManuallyOverridden") == "1";
        }

        public string GetSnmpReadCommunityName()
        {
            return GetProperty("SnmpReadCommunityName");
        }

        public string GetJobAccountingRequiredFromUiValue()
        {
            return GetProperty("BelmerenPrintTimePromptValue");
        }

        public string GetJobAccountingRequiredFromBelmerenValue()
        {
            return GetProperty("BelmerenPrintTimePromptResponse");
        }

        public bool GetSnmpReadCommunityNameManuallyOverridden()
        {
            return GetProperty("SnmpReadCommunityNameManuallyOverridden") == "1";
        }

        public string GetSnmpWriteCommunityName()
        {
            return GetProperty("SnmpWriteCommunityName");
        }

        // The level stored by name; none (or an unknown name) is NOT_VOYAGER.
        public CbrLevelForProductEnum GetCbrLevel()
        {
            CbrLevelForProductEnum eCbrLevel;
            // TryParse here is case-sensitive and also accepts numeric text, so "2" gives
            // VOYAGER_WITH_CBR and an undeclared number is returned as it is. An empty value fails
            // the parse and falls back to NOT_VOYAGER.
            return Enum.TryParse(GetProperty("CBRLevel"), out eCbrLevel) ? eCbrLevel : CbrLevelForProductEnum.NOT_VOYAGER;
        }

        public string GetAutoConfigRegData()
        {
            return GetProperty("AutoConfigRegData");
        }

        public string GetTelemetryData()
        {
            return GetProperty("TelemetryData");
        }

        public string GetPrintServerResidentTtfFonts()
        {
            return GetProperty("PrintServerResidentTtfFonts");
        }

        // The address set for the queue, else the one found automatically.
        public string GetRawIpOrHostnameWithFallbackAndCommunicationEnum(out BidiCommunicationEnum eBidiCommunication)
        {
            string sIpOrHostName = GetRawIpOrHostName();
            // A set address wins even when an automatic one is also stored. Because each getter
            // parses again, this method can parse the document twice.
            if (sIpOrHostName.Length > 0)
            {
                eBidiCommunication = BidiCommunicationEnum.RAW_IP_OR_HOST_NAME;
                return sIpOrHostName;
            }
            sIpOrHostName = GetAutomaticRawIpOrHostName();
            // If IpOrHostName is empty and AutomaticIpOrHostName is "printer.local", that name
            // comes back with AUTOMATIC_IP_OR_HOST_NAME. If both are empty, the result is "" with
            // NONE.
            eBidiCommunication = (sIpOrHostName.Length > 0) ? BidiCommunicationEnum.AUTOMATIC_IP_OR_HOST_NAME : BidiCommunicationEnum.NONE;
            return sIpOrHostName;
        }

        public bool GetGlobalPrintDriver()
        {
            return GetProperty("GlobalPrintDriver") == "1";
        }

        public string GetPortInfo()
        {
            return GetProperty("PortInfo");
        }
    }
}
