using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Samples.Printing.PrinterExtension;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.ObserverEnumsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The device status data source: the printer of a queue, what the model knows about it (its
    /// status comes in through ImportBELMERENDeviceStatus) and the queue's port.
    /// </summary>
    internal sealed class DeviceStatusSource : EngineDataSource
    {
        private static readonly SettingPath Networking = SettingPath.Of(FeatureEnum.kConfigFeatureCollection_Networking);

        /// <summary>
        /// Ports of the local port monitor: parallel, serial, USB, IEEE 1284.4, file and the
        /// prompting and null ports.
        /// </summary>
        private static readonly Regex s_LocalPortName = new Regex(@"^(LPT\d+|COM\d+|USB\d+|DOT4_\d+|FILE|PORTPROMPT|NUL|XPSPORT)\s*:?$", RegexOptions.IgnoreCase);

        public readonly string QueueName;

        public DeviceStatusSource(string sQueueName)
        {
            QueueName = sQueueName ?? "";
        }

        public DataModel AttachedModel => Model;

        /// <summary>
        /// Whether the model holds the printer's LDAP server: a server name (set or discovered)
        /// under the networking configuration.
        /// </summary>
        public static bool HasLdapServerSettings(DataModel oModel)
        {
            if (oModel == null)
            {
                return false;
            }
            foreach (FeatureEnum eFeature in new[] { FeatureEnum.kConfigOptionLdapServerName, FeatureEnum.kConfigOptionLDAPServerNameDiscovered })
            {
                object oValue;
                if (oModel.TryGetValue(SettingsLayer.Current, Networking.Append(eFeature), out oValue) && oValue is string && ((string)oValue).Trim().Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Whether the queue prints through a port of the local port monitor (a cable or a file)
        /// rather than over the network; false when the queue's port can't be read.
        /// </summary>
        public static bool DoesQueueUseLocalPort(string sQueueName)
        {
            string sPortName;
            string sMonitorName;
            string sDescription;
            string sProtocol;
            try
            {
                if (!PrintSpoolerApi.GetPortInfo(sQueueName ?? "", out sPortName, out sMonitorName, out sDescription, out sProtocol))
                {
                    return false;
                }
            }
            catch (Exception oException) when (oException is IOException || oException is UnauthorizedAccessException || oException is ArgumentException)
            {
                return false;
            }
            return string.Equals(sMonitorName, "Local Port", StringComparison.OrdinalIgnoreCase) || s_LocalPortName.IsMatch(sPortName.Trim());
        }
    }

    /// <summary>
    /// The job status data source: the printer's job list of a queue (it comes in through
    /// ImportBELMERENJobStatus as BIDI_INPROGRESSJOBS) and cancelling one of its jobs.
    /// </summary>
    internal sealed class JobStatusSource : EngineDataSource
    {
        private const short IppCancelJob = 0x0008;
        private const int IppTimeoutMilliseconds = 10000;

        public readonly string QueueName;

        public JobStatusSource(string sQueueName)
        {
            QueueName = sQueueName ?? "";
        }

        /// <summary>
        /// Cancels a job on the printer (IPP Cancel-Job, RFC 8011, to the printer of the queue at
        /// its IPP address) and, when the printer did, takes it off the job list and raises the job
        /// status event, so the window's job list is read again. False when the
        /// id is not a job number, the queue has no printer address or the printer refused.
        /// </summary>
        public bool DeleteJob(string sJobId)
        {
            int iJobId;
            if (!int.TryParse((sJobId ?? "").Trim(), out iJobId) || iJobId <= 0)
            {
                return false;
            }
            string sHost = PrinterAddress(QueueName);
            if (sHost.Length == 0)
            {
                return false;
            }
            string sPrinterUri = (sHost.Contains(":") ? "http://[" + sHost + "]" : "http://" + sHost) + ":631/ipp/print";
            if (!SendCancelJob(sPrinterUri, iJobId))
            {
                return false;
            }
            if (Model != null)
            {
                RemoveFromJobList(Model, iJobId);
                Model.ProcessEvent(EventEnum.EVENT_DATA_MODEL_UPDATED_WITH_JOB_STATUS_BIDI_DATA);
            }
            return true;
        }

        /// <summary>
        /// The printer's IP address or host name as the queue's properties hold it; "" when there
        /// is no such queue or it has none.
        /// </summary>
        private static string PrinterAddress(string sQueueName)
        {
            try
            {
                BidiCommunicationEnum eCommunication;
                return new QueuePropertyBag(sQueueName).ObrefenQueuePropertiesReader.GetRawIpOrHostnameWithFallbackAndCommunicationEnum(out eCommunication) ?? "";
            }
            catch (Exception oException) when (!(oException is OutOfMemoryException))
            {
                return "";
            }
        }

        /// <summary>
        /// The Cancel-Job request (RFC 8010 encoding) and whether the printer answered with a
        /// successful status.
        /// </summary>
        public static bool SendCancelJob(string sPrinterUri, int iJobId)
        {
            byte[] abRequest = CancelJobRequest(sPrinterUri, iJobId, Environment.UserName);
            try
            {
                HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(sPrinterUri);
                oRequest.Method = "POST";
                oRequest.ContentType = "application/ipp";
                oRequest.Timeout = IppTimeoutMilliseconds;
                oRequest.ContentLength = abRequest.Length;
                using (Stream oBody = oRequest.GetRequestStream())
                {
                    oBody.Write(abRequest, 0, abRequest.Length);
                }
                using (HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse())
                using (Stream oBody = oResponse.GetResponseStream())
                {
                    byte[] abHeader = new byte[4];
                    int iRead = 0;
                    while (iRead < abHeader.Length)
                    {
                        int iCount = oBody.Read(abHeader, iRead, abHeader.Length - iRead);
                        if (iCount <= 0)
                        {
                            return false;
                        }
                        iRead += iCount;
                    }
                    int iStatus = (abHeader[2] << 8) | abHeader[3];
                    return iStatus < 0x0100;
                }
            }
            catch (Exception oException) when (oException is WebException || oException is IOException || oException is UriFormatException || oException is NotSupportedException)
            {
                return false;
            }
        }

        public static byte[] CancelJobRequest(string sPrinterUri, int iJobId, string sUserName)
        {
            using (MemoryStream oStream = new MemoryStream())
            {
                oStream.WriteByte(1);
                oStream.WriteByte(1);
                WriteInt16(oStream, IppCancelJob);
                WriteInt32(oStream, 1);
                oStream.WriteByte(0x01);
                WriteAttribute(oStream, 0x47, "attributes-charset", Encoding.ASCII.GetBytes("utf-8"));
                WriteAttribute(oStream, 0x48, "attributes-natural-language", Encoding.ASCII.GetBytes("en"));
                WriteAttribute(oStream, 0x45, "printer-uri", Encoding.ASCII.GetBytes(sPrinterUri));
                WriteAttribute(oStream, 0x21, "job-id", new[] { (byte)(iJobId >> 24), (byte)(iJobId >> 16), (byte)(iJobId >> 8), (byte)iJobId });
                WriteAttribute(oStream, 0x42, "requesting-user-name", Encoding.UTF8.GetBytes(string.IsNullOrEmpty(sUserName) ? "anonymous" : sUserName));
                oStream.WriteByte(0x03);
                return oStream.ToArray();
            }
        }

        private static void WriteAttribute(Stream oStream, byte bTag, string sName, byte[] abValue)
        {
            byte[] abName = Encoding.ASCII.GetBytes(sName);
            oStream.WriteByte(bTag);
            WriteInt16(oStream, (short)abName.Length);
            oStream.Write(abName, 0, abName.Length);
            WriteInt16(oStream, (short)abValue.Length);
            oStream.Write(abValue, 0, abValue.Length);
        }

        private static void WriteInt16(Stream oStream, short sValue)
        {
            oStream.WriteByte((byte)(sValue >> 8));
            oStream.WriteByte((byte)sValue);
        }

        private static void WriteInt32(Stream oStream, int iValue)
        {
            WriteInt16(oStream, (short)(iValue >> 16));
            WriteInt16(oStream, (short)iValue);
        }

        /// <summary>
        /// Takes a job off the list BIDI_INPROGRESSJOBS.
        /// </summary>
        public static void RemoveFromJobList(DataModel oModel, int iJobId)
        {
            SettingPath oJobList = SettingPath.Of(FeatureEnum.BIDI_INPROGRESSJOBS);
            uint uiJobs = oModel.CountListItems(SettingsLayer.Current, oJobList);
            for (uint i = uiJobs; i-- > 0;)
            {
                object oValue;
                if (oModel.TryGetValue(SettingsLayer.Current, oJobList.WithLeafIndex((int)i).Append(FeatureEnum.BIDI_JOBID), out oValue) && oValue != null
                    && oValue.ToString() == iJobId.ToString(System.Globalization.CultureInfo.InvariantCulture))
                {
                    oModel.DeleteListItem(SettingsLayer.Current, oJobList, i);
                }
            }
        }
    }
}
