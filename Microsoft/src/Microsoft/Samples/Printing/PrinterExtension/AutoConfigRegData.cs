using System;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Samples.Printing.PrinterExtension
{
    /// <summary>
    /// The auto-configuration bookkeeping of one queue: the status and times of the last device
    /// query, and the address and community name it used. The BiDi query writes these values in
    /// the _DriverPrivateAdditions_ element of its response, and the queue keeps them in its
    /// AutoConfigRegData property in the same element form.
    /// </summary>
    public class AutoConfigRegData
    {
        private const string ksDriverPrivateAdditions = "_DriverPrivateAdditions_";

        /// <summary>
        /// One of the eAutoConfigStatus values, or another status number the query reported.
        /// </summary>
        public int AutoConfigStatus { get; set; } = (int)eAutoConfigStatus.NOT_CONFIGURED;

        /// <summary>
        /// Both times are in UTC, and MinValue means never.
        /// </summary>
        public DateTime LastAttemptedAutoConfigTime { get; set; } = DateTime.MinValue;

        public DateTime LastSuccessfulAutoConfigTime { get; set; } = DateTime.MinValue;

        public string IpOrHostName { get; set; } = "";

        public string SnmpReadCommunityName { get; set; } = "";

        public string JobAccountingRequiredFromUiValue { get; set; } = "";

        public string JobAccountingRequiredFromBelmerenValue { get; set; } = "";

        /// <summary>
        /// A response without _DriverPrivateAdditions_ gives the values of a queue that was never
        /// configured.
        /// </summary>
        public static AutoConfigRegData CreateFromXml(XDocument xdocBiDiResponse)
        {
            AutoConfigRegData autoConfigRegData = new AutoConfigRegData();
            autoConfigRegData.ReadFromElement(xdocBiDiResponse.Root.Element(ksDriverPrivateAdditions));
            return autoConfigRegData;
        }

        /// <summary>
        /// Values the queue has never stored keep their defaults.
        /// </summary>
        public void ReadFromQueuePropertyBag(QueuePropertyBag queuePropertyBag)
        {
            string sAutoConfigRegData = queuePropertyBag.ObrefenQueuePropertiesReader.GetAutoConfigRegData();
            if (!string.IsNullOrEmpty(sAutoConfigRegData))
            {
                ReadFromElement(XElement.Parse(sAutoConfigRegData));
            }
        }

        /// <summary>
        /// Stores all the values as one queue property, so the next run can tell whether a newer
        /// query result arrived.
        /// </summary>
        public void SetAutoConfigRegDataInObrefenQueueProperties(ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter, string sPrinterName, string sPackageName)
        {
            XElement autoConfigRegDataElement = new XElement(ksDriverPrivateAdditions,
                new XElement("AutoConfigStatus", AutoConfigStatus),
                new XElement("LastAttemptedAutoConfigTime", XmlConvert.ToString(LastAttemptedAutoConfigTime, XmlDateTimeSerializationMode.Utc)),
                new XElement("LastSuccessfulAutoConfigTime", XmlConvert.ToString(LastSuccessfulAutoConfigTime, XmlDateTimeSerializationMode.Utc)),
                new XElement("IpOrHostName", IpOrHostName),
                new XElement("SnmpReadCommunityName", SnmpReadCommunityName),
                new XElement("JobAccountingRequiredFromUiValue", JobAccountingRequiredFromUiValue),
                new XElement("JobAccountingRequiredFromBelmerenValue", JobAccountingRequiredFromBelmerenValue));

            obrefenQueuePropertiesReaderWriter.SetAutoConfigRegData(autoConfigRegDataElement.ToString(SaveOptions.DisableFormatting), true);
        }

        private void ReadFromElement(XElement autoConfigRegDataElement)
        {
            if (autoConfigRegDataElement == null)
            {
                return;
            }

            AutoConfigStatus = ReadInt(autoConfigRegDataElement, "AutoConfigStatus", AutoConfigStatus);
            LastAttemptedAutoConfigTime = ReadTime(autoConfigRegDataElement, "LastAttemptedAutoConfigTime", LastAttemptedAutoConfigTime);
            LastSuccessfulAutoConfigTime = ReadTime(autoConfigRegDataElement, "LastSuccessfulAutoConfigTime", LastSuccessfulAutoConfigTime);
            IpOrHostName = (string)autoConfigRegDataElement.Element("IpOrHostName") ?? IpOrHostName;
            SnmpReadCommunityName = (string)autoConfigRegDataElement.Element("SnmpReadCommunityName") ?? SnmpReadCommunityName;
            JobAccountingRequiredFromUiValue = (string)autoConfigRegDataElement.Element("JobAccountingRequiredFromUiValue") ?? JobAccountingRequiredFromUiValue;
            JobAccountingRequiredFromBelmerenValue = (string)autoConfigRegDataElement.Element("JobAccountingRequiredFromBelmerenValue") ?? JobAccountingRequiredFromBelmerenValue;
        }

        private static int ReadInt(XElement parentElement, string sName, int iDefault)
        {
            XElement valueElement = parentElement.Element(sName);
            return (valueElement != null && valueElement.Value.Length > 0) ? XmlConvert.ToInt32(valueElement.Value) : iDefault;
        }

        // The times are xs:dateTime values; a time without a zone counts as UTC.
        private static DateTime ReadTime(XElement parentElement, string sName, DateTime dtDefault)
        {
            XElement valueElement = parentElement.Element(sName);
            return (valueElement != null && valueElement.Value.Length > 0) ? XmlConvert.ToDateTime(valueElement.Value, XmlDateTimeSerializationMode.Utc) : dtDefault;
        }
    }
}
