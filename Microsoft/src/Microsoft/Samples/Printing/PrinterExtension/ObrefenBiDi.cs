using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// Status numbers of the auto configuration, as the BiDi query reports them and the queue
    /// stores them in AutoConfigRegData.
    /// </summary>
    public enum eAutoConfigStatus
    {
        NOT_CONFIGURED = 0,
        UNSUPPORTED_PRINTER = 5,
        IP_ADDRESS_MANUALLY_OVERRIDDEN = 8,
        LOCAL_PRINTER_DELETED = 9
    }

    /// <summary>
    /// Reads what a device reported through the BiDi query: its installed options, identity and
    /// names. The response is one XML document with the device's attributes as child elements of
    /// the root (printer-make-and-model, sys-obj-id, printer-name, printer-uri-supported), its
    /// installed options as the children of installable-options-actual-col, its SNMP v2 values in
    /// SNMPV2, and the query's own bookkeeping in _DriverPrivateAdditions_ (see AutoConfigRegData).
    /// </summary>
    public class ObrefenBiDi
    {
        /// <summary>
        /// One installed option, named as in the queue's installable options, e.g.
        /// installable-input-paper-trays-actual = 3-trays.
        /// </summary>
        public class InstallableOption
        {
            public InstallableOption(string sName, string sValue)
            {
                Name = sName;
                Value = sValue;
            }

            public string Name { get; }

            public string Value { get; }
        }

        // The Standard TCP/IP port monitor keeps each port's settings under this key.
        private const string ksStandardTcpIpPortsKeyName = @"SYSTEM\CurrentControlSet\Control\Print\Monitors\Standard TCP/IP Port\Ports\";

        public ObrefenBiDi(string sPackageName)
        {
        }

        /// <summary>
        /// An empty list when the device reported no installed options.
        /// </summary>
        public List<InstallableOption> GetInstalledOptions(XDocument xdocBiDiResponse)
        {
            XElement installedOptionsElement = xdocBiDiResponse.Root.Element("installable-options-actual-col");
            if (installedOptionsElement == null)
            {
                return new List<InstallableOption>();
            }
            return installedOptionsElement.Elements().Select(option => new InstallableOption(option.Name.LocalName, option.Value)).ToList();
        }

        public List<InstallableOption> GetInstalledOptions(string sBiDiResponseXml)
        {
            return GetInstalledOptions(XDocument.Parse(sBiDiResponseXml));
        }

        /// <summary>
        /// Empty when the device did not report one (offline device, local port, ...).
        /// </summary>
        public string GetSysObjectIDFromBelmerenResponse(XDocument xdocBiDiResponse)
        {
            return (string)xdocBiDiResponse.Root.Element("sys-obj-id") ?? "";
        }

        /// <summary>
        /// The host of the first printer URI that names the device by a DNS name, or empty.
        /// </summary>
        public static string GetFullyQualifiedDomainNameFromBelmerenResponse(XDocument xdocBiDiResponse)
        {
            foreach (XElement uriElement in xdocBiDiResponse.Root.Elements("printer-uri-supported"))
            {
                Uri printerUri;
                if (Uri.TryCreate(uriElement.Value, UriKind.Absolute, out printerUri) && printerUri.HostNameType == UriHostNameType.Dns)
                {
                    return printerUri.Host;
                }
            }
            return "";
        }

        /// <summary>
        /// The Printer MIB's prtGeneralSerialNumber read over SNMP v2, or null.
        /// </summary>
        public static string GetDeviceSerialNumberFromSNMPV2FromBiDiResponseXml(XDocument xdocBiDiResponse)
        {
            return (string)xdocBiDiResponse.Root.Element("SNMPV2")?.Element("prtGeneralSerialNumber");
        }

        /// <summary>
        /// The printer-name the device reported, else its SNMP sysName, else null.
        /// </summary>
        public static string GetDeviceNameFromBELMERENOrSNMPFromBiDiResponseXml(XDocument xdocBiDiResponse)
        {
            string sDeviceName = (string)xdocBiDiResponse.Root.Element("printer-name");
            if (string.IsNullOrEmpty(sDeviceName))
            {
                sDeviceName = (string)xdocBiDiResponse.Root.Element("SNMPV2")?.Element("sysName");
            }
            return sDeviceName;
        }

        /// <summary>
        /// Without fForcePoll the values stored with the queue are returned when it has an address.
        /// Otherwise, and when it has none, the settings of the queue's Standard TCP/IP port are
        /// read: the host name if the port has one, else its IP address. The outputs stay null
        /// when no address is found.
        /// </summary>
        public void GetPrinterIpOrHostNameAndSnmpReadCommunityNameStandardMethod(string sPrinterName, out string sIpOrHostNameOut, out string sIpAddressOut, out string sSnmpReadCommunityNameOut, bool fForcePoll)
        {
            sIpOrHostNameOut = null;
            sIpAddressOut = null;
            sSnmpReadCommunityNameOut = null;

            if (!fForcePoll)
            {
                using (QueuePropertyBag queuePropertyBag = new QueuePropertyBag(sPrinterName))
                {
                    ObrefenQueuePropertiesReader obrefenQueuePropertiesReader = queuePropertyBag.ObrefenQueuePropertiesReader;
                    string sStoredIpOrHostName = obrefenQueuePropertiesReader.GetRawIpOrHostName();
                    if (!string.IsNullOrEmpty(sStoredIpOrHostName))
                    {
                        sIpOrHostNameOut = sStoredIpOrHostName;
                        sSnmpReadCommunityNameOut = obrefenQueuePropertiesReader.GetSnmpReadCommunityName();
                        return;
                    }
                }
            }

            string sPortName, sMonitorName, sDescription, sProtocol;
            if (!PrintSpoolerApi.GetPortInfo(sPrinterName, out sPortName, out sMonitorName, out sDescription, out sProtocol))
            {
                return;
            }

            using (RegistryKey portKey = Registry.LocalMachine.OpenSubKey(ksStandardTcpIpPortsKeyName + sPortName, false))
            {
                if (portKey == null)
                {
                    return;
                }

                string sHostName = portKey.GetValue("HostName") as string;
                string sIpAddress = portKey.GetValue("IPAddress") as string;
                if (!string.IsNullOrEmpty(sIpAddress))
                {
                    sIpAddressOut = sIpAddress;
                }
                sIpOrHostNameOut = !string.IsNullOrEmpty(sHostName) ? sHostName : sIpAddressOut;
                if (sIpOrHostNameOut != null)
                {
                    sSnmpReadCommunityNameOut = portKey.GetValue("SNMP Community") as string;
                }
            }
        }

        public int GetAutoConfigStatus(QueuePropertyBag queuePropertyBag)
        {
            AutoConfigRegData autoConfigRegData = new AutoConfigRegData();
            autoConfigRegData.ReadFromQueuePropertyBag(queuePropertyBag);
            return autoConfigRegData.AutoConfigStatus;
        }

        /// <summary>
        /// Null when the queue was never configured successfully.
        /// </summary>
        public DateTime? GetAutoConfigLastSuccessTime(QueuePropertyBag queuePropertyBag)
        {
            AutoConfigRegData autoConfigRegData = new AutoConfigRegData();
            autoConfigRegData.ReadFromQueuePropertyBag(queuePropertyBag);
            if (autoConfigRegData.LastSuccessfulAutoConfigTime == DateTime.MinValue)
            {
                return null;
            }
            return autoConfigRegData.LastSuccessfulAutoConfigTime;
        }

        /// <summary>
        /// Keeps the stored times and address, so only the status tells that the queue needs to be
        /// configured again.
        /// </summary>
        public void RevertAutoConfigStatusToUnconfigured(QueuePropertyBag queuePropertyBag)
        {
            AutoConfigRegData autoConfigRegData = new AutoConfigRegData();
            autoConfigRegData.ReadFromQueuePropertyBag(queuePropertyBag);
            autoConfigRegData.AutoConfigStatus = (int)eAutoConfigStatus.NOT_CONFIGURED;
            autoConfigRegData.SetAutoConfigRegDataInObrefenQueueProperties(queuePropertyBag.ObrefenQueuePropertiesReaderWriter, queuePropertyBag.PrintQueueName, "");
        }
    }
}
