using System;
using System.Collections.Generic;
using System.Security;
using Obrefen.Printers.Extensions.Common.Ipp;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.Ipp
{
    /// <summary>
    /// Collects the printer's alerts (printer-alert, "code=...;severity=...;location=...;time=...")
    /// and their descriptions (printer-alert-description), and joins them by index into one
    /// alert-status-col element.
    /// </summary>
    public class PrinterAlertDescription
    {
        List<string> printerAlertList;
        List<string> printerAlertDescList;

        /// <summary>
        /// Offset of the printer's clock, e.g. "+05:30"; completes the alert time stamps.
        /// </summary>
        string timeZoneOffsetVal = string.Empty;

        // Constructor
        public PrinterAlertDescription()
        {
            printerAlertList = new List<string>();
            printerAlertDescList = new List<string>();
        }

        /// <summary>
        /// Turns one printer-alert value into its alert tags: code, severity, location and time.
        /// Fields without a matching key are left out.
        /// </summary>
        public void AddPrinterAlertList(string alert)
        {
            if (string.IsNullOrEmpty(alert))
            {
                return;
            }

            string alertTags = string.Empty;
            foreach (string field in alert.Split(';'))
            {
                string[] keyVal = field.Split('=');
                if (keyVal.Length != 2)
                {
                    continue;
                }

                string key = keyVal[0].Trim();
                string value = SecurityElement.Escape(keyVal[1].Trim());
                if (key.Equals(BelmerenXmlTagConst.PRINTER_ALERT_IPP_CODE))
                {
                    alertTags += string.Format(BelmerenXmlTagConst.ippBelmerenAlertFunctionalAreaTag, value);
                }
                else if (key.Equals(BelmerenXmlTagConst.ALERT_SEVERITY_LEVEL))
                {
                    alertTags += string.Format(BelmerenXmlTagConst.ippBelmerenAlertSeverityTag, value);
                }
                else if (key.Equals(BelmerenXmlTagConst.XDEV_ALERT_CODE))
                {
                    alertTags += string.Format(BelmerenXmlTagConst.ippBelmerenAlertCodeTag, value);
                }
                else if (key.Equals(BelmerenXmlTagConst.ALERT_TIME_STAMP))
                {
                    alertTags += string.Format(BelmerenXmlTagConst.ippBelmerenAlertTimeStampTag, value + timeZoneOffsetVal);
                }
            }
            printerAlertList.Add(alertTags);
        }

        public void AddPrinterAlertDescList(string description)
        {
            if (!string.IsNullOrEmpty(description))
            {
                printerAlertDescList.Add(string.Format(BelmerenXmlTagConst.ippBelmerenAlertTextDetailedTag, SecurityElement.Escape(description)));
            }
        }

        /// <summary>
        /// Like ColorantHousingCol.GetIsColorSupported, this sets the value rather than reading it.
        /// </summary>
        public void GetTimeZoneOffsetVal(string offsetVal)
        {
            this.timeZoneOffsetVal = offsetVal ?? string.Empty;
        }

        /// <summary>
        /// Emits count value collections; index i takes the i-th alert and the i-th description.
        /// </summary>
        public string ConstructPrinterAlertDetailedXmlTags(int count)
        {
            string alertXmlTagString = "<alert-status-col syntax=\"1setOf\">";
            try
            {
                for (int i = 0; i < count; i++)
                {
                    alertXmlTagString += "<value syntax=\"collection\">";
                    if (i < printerAlertList.Count)
                    {
                        alertXmlTagString += printerAlertList[i];
                    }
                    if (i < printerAlertDescList.Count)
                    {
                        alertXmlTagString += printerAlertDescList[i];
                    }
                    alertXmlTagString += "</value>";
                }
                alertXmlTagString += "</alert-status-col>";
            }
            catch (Exception err)
            {
                Logging.LogErr("Unable to construct printer alert xml tags : " + err.Message + err.StackTrace);
                throw;
            }
            return alertXmlTagString;
        }
    }
}
