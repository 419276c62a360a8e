using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.ObserverEnumsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// Brings the printer's status, as the XML payloads 010's IPP classes build from IPP
    /// responses, into the data model: the job list of a GetPrintJobsResponse becomes the list
    /// BIDI_INPROGRESSJOBS, the alerts of a GetPrinterElementsResponse the list
    /// PM_BID_PRINTER_STATE; each import then raises its status event. The job tracker (006)
    /// reads the same jobs as F_STATUS_PRINT_QUEUE and the alerts as F_DEVICE_STATUS_MESSAGES.
    /// A GetPrinterElementsResponse also gives the printer's connection (online once it reports
    /// its state), its input trays with the stock loaded in each and how full each is, and its
    /// supplies with their kind and level, as BidiUtility reads them: tray i is item i of
    /// F_TRAY_LIST and of PF_LOADEDSTOCKNEWASTEXT, the stock's size, type and colour as
    /// BidiUtility hands them to LoadedStockData. Its printer-state-reasons are kept as
    /// FEAT_PRINTER_STATE_REASONS for the tracker's jobs not yet ended.
    /// </summary>
    internal static class BelmerenStatusImport
    {
        private static readonly FeatureEnum[] JobFeatures =
        {
            FeatureEnum.BIDI_JOBID, FeatureEnum.BIDI_JOBNAME, FeatureEnum.BIDI_JOBOWNER, FeatureEnum.BIDI_JOBSTATUS,
            FeatureEnum.BIDI_JOBSTATEREASONS, FeatureEnum.BIDI_STARTTIME, FeatureEnum.BIDI_ELAPSEDTIME, FeatureEnum.BIDI_JOBIMPRESSIONSCOMPLETED
        };

        private static readonly FeatureEnum[] TrackedJobFeatures =
        {
            FeatureEnum.F_DEVICE_STATUS_JOB_ID, FeatureEnum.F_DEVICE_STATUS_DOCUMENT_NAME, FeatureEnum.F_DEVICE_STATUS_USER_NAME,
            FeatureEnum.F_STATUS_JOB_STATE, FeatureEnum.F_STATUS_JOB_STATE_REASONS
        };

        private static readonly FeatureEnum[] DeviceMessageFeatures =
        {
            FeatureEnum.F_DEVICE_STATUS_MESSAGE_SEVERITY, FeatureEnum.F_DEVICE_STATUS_HUMAN_READABLE_STRING, FeatureEnum.F_DEVICE_STATUS_PRINT_MESSAGE_INDICATOR
        };

        /// <summary>
        /// IPP job-state numbers (RFC 8011) and the values they are.
        /// </summary>
        private static readonly Dictionary<int, ValueEnum> JobStates = new Dictionary<int, ValueEnum>
        {
            { 3, ValueEnum.VAL_JOB_STATE_PENDING },
            { 4, ValueEnum.VAL_JOB_STATE_PENDING_HELD },
            { 5, ValueEnum.VAL_JOB_STATE_PROCESSING },
            { 6, ValueEnum.VAL_JOB_STATE_PROCESSING_STOPPED },
            { 7, ValueEnum.VAL_JOB_STATE_CANCELED },
            { 8, ValueEnum.VAL_JOB_STATE_ABORTED },
            { 9, ValueEnum.VAL_JOB_STATE_COMPLETED }
        };

        /// <summary>
        /// The IPP job and printer state reasons (without their -error, -warning or -report
        /// suffix) that are values the tracker tests; IPP's media-jam names no place, so it is the
        /// first of the tracker's jams.
        /// </summary>
        private static readonly Dictionary<string, ValueEnum> TrackerReasons = new Dictionary<string, ValueEnum>
        {
            { "marker-supply-empty", ValueEnum.V_DEVICE_STATUS_PRINT_OUT_OF_INK_OR_TONER },
            { "toner-empty", ValueEnum.V_DEVICE_STATUS_PRINT_OUT_OF_INK_OR_TONER },
            { "media-jam", ValueEnum.V_CPSS_DEVICE_STATUS_JAM_PAPER_12_02 },
            { "output-area-full", ValueEnum.V_STATUS_DEVICE_PAPER_DELIVERY_TRAY_1_FULL },
            { "spool-area-full", ValueEnum.V_DEVICE_STATUS_INSUFFICIENT_DISK_SPACE_TO_PRINT },
            { "account-authorization-failed", ValueEnum.V_DEVICE_STATUS_JOB_CANCELED_BY_AUTHENTICATION_FAILED }
        };

        /// <summary>
        /// Replaces the job list with the jobs of a GetPrintJobsResponse payload and raises the
        /// job status event. A job not yet ended also has, for the tracker, the printer's state
        /// reasons of the last device status (what stops or holds it).
        /// </summary>
        public static void ImportJobStatus(DataModel oModel, string sPayload)
        {
            XElement oResponse = XDocument.Parse(sPayload).Root;
            SettingPath oJobList = SettingPath.Of(FeatureEnum.BIDI_INPROGRESSJOBS);
            SettingPath oTrackedJobList = SettingPath.Of(FeatureEnum.F_STATUS_PRINT_QUEUE);
            object oPrinterReasons;
            oModel.TryGetValue(SettingsLayer.Current, SettingPath.Of(FeatureEnum.FEAT_PRINTER_STATE_REASONS), out oPrinterReasons);
            oModel.BeginMassSet();
            try
            {
                DeclareList(oModel, oJobList, JobFeatures);
                DeclareList(oModel, oTrackedJobList, TrackedJobFeatures);
                XElement oJobs = oResponse.Element("job-object-attributes");
                int iJob = 0;
                foreach (XElement oJob in oJobs == null ? Enumerable.Empty<XElement>() : oJobs.Elements("value"))
                {
                    SettingPath oItem = oJobList.WithLeafIndex(iJob++);
                    Store(oModel, oItem, FeatureEnum.BIDI_JOBID, Integer(oJob.Element("job-id")));
                    Store(oModel, oItem, FeatureEnum.BIDI_JOBNAME, (string)oJob.Element("job-name"));
                    Store(oModel, oItem, FeatureEnum.BIDI_JOBOWNER, (string)oJob.Element("job-originating-user-name"));
                    int? iState = Integer(oJob.Element("job-state"));
                    ValueEnum eState;
                    Store(oModel, oItem, FeatureEnum.BIDI_JOBSTATUS, iState.HasValue && JobStates.TryGetValue(iState.Value, out eState) ? (object)eState : null);
                    Store(oModel, oItem, FeatureEnum.BIDI_JOBSTATEREASONS, Reasons(oJob.Element("job-state-reasons")));
                    Store(oModel, oItem, FeatureEnum.BIDI_STARTTIME, Time(oJob.Element("date-time-at-creation")));
                    Store(oModel, oItem, FeatureEnum.BIDI_ELAPSEDTIME, Time(oJob.Element("date-time-at-completed")));
                    // BidiUtility reads it as the job row's copies.
                    Store(oModel, oItem, FeatureEnum.BIDI_JOBIMPRESSIONSCOMPLETED, Integer(oJob.Element("job-copies")));

                    SettingPath oTrackedItem = oTrackedJobList.WithLeafIndex(iJob - 1);
                    Store(oModel, oTrackedItem, FeatureEnum.F_DEVICE_STATUS_JOB_ID, ((string)oJob.Element("job-id") ?? "").Trim());
                    Store(oModel, oTrackedItem, FeatureEnum.F_DEVICE_STATUS_DOCUMENT_NAME, (string)oJob.Element("job-name"));
                    Store(oModel, oTrackedItem, FeatureEnum.F_DEVICE_STATUS_USER_NAME, (string)oJob.Element("job-originating-user-name"));
                    Store(oModel, oTrackedItem, FeatureEnum.F_STATUS_JOB_STATE, TrackedJobState(iState));
                    object oReasons = Reasons(oJob.Element("job-state-reasons"));
                    Store(oModel, oTrackedItem, FeatureEnum.F_STATUS_JOB_STATE_REASONS, (iState < 7) && (oPrinterReasons is List<ValueEnum>)
                        ? ((List<ValueEnum>)oReasons ?? new List<ValueEnum>()).Concat((List<ValueEnum>)oPrinterReasons).ToList() : oReasons);
                }
            }
            finally
            {
                oModel.EndMassSet();
            }
            oModel.ProcessEvent(EventEnum.EVENT_DATA_MODEL_UPDATED_WITH_JOB_STATUS_BIDI_DATA);
        }

        /// <summary>
        /// Replaces the printer states with the alerts of a GetPrinterElementsResponse payload
        /// (each alert's text, code and severity) and raises the device status event.
        /// </summary>
        public static void ImportDeviceStatus(DataModel oModel, string sPayload)
        {
            XElement oResponse = XDocument.Parse(sPayload).Root;
            SettingPath oStates = SettingPath.Of(FeatureEnum.PM_BID_PRINTER_STATE);
            SettingPath oMessages = SettingPath.Of(FeatureEnum.F_DEVICE_STATUS_MESSAGES);
            oModel.BeginMassSet();
            try
            {
                DeclareList(oModel, oStates, new[] { FeatureEnum.PM_MARKINGDEVICESTATUSMESSAGE, FeatureEnum.PM_FRIENDLYDEVICEREASONMESSAGEOFELEMENTTYPE, FeatureEnum.PM_DEVICESTATUSINTERPRETATION });
                DeclareList(oModel, oMessages, DeviceMessageFeatures);
                int iState = 0;
                foreach (XElement oAlert in oResponse.Descendants("alert-status-col").Elements("value"))
                {
                    SettingPath oItem = oStates.WithLeafIndex(iState++);
                    Store(oModel, oItem, FeatureEnum.PM_MARKINGDEVICESTATUSMESSAGE, (string)oAlert.Element("alert-text-detailed") ?? (string)oAlert.Element("alert-text-brief") ?? "");
                    Store(oModel, oItem, FeatureEnum.PM_FRIENDLYDEVICEREASONMESSAGEOFELEMENTTYPE, (string)oAlert.Element("xdev-alert-code"));
                    Store(oModel, oItem, FeatureEnum.PM_DEVICESTATUSINTERPRETATION, Severity((string)oAlert.Element("alert-severity-level")));

                    // A report is informational; an error alert (the printer can't print) is a
                    // failed print for the tracker's notices.
                    SettingPath oMessage = oMessages.WithLeafIndex(iState - 1);
                    ValueEnum eSeverity = Severity((string)oAlert.Element("alert-severity-level"));
                    Store(oModel, oMessage, FeatureEnum.F_DEVICE_STATUS_MESSAGE_SEVERITY, eSeverity == ValueEnum.BID_DEVICE_STATUS_OK ? ValueEnum.V_STATUS_DEVICE_MESSAGE_SEVERITY_INFORMATIONAL : eSeverity);
                    Store(oModel, oMessage, FeatureEnum.F_DEVICE_STATUS_HUMAN_READABLE_STRING, (string)oAlert.Element("alert-text-detailed") ?? (string)oAlert.Element("alert-text-brief") ?? "");
                    Store(oModel, oMessage, FeatureEnum.F_DEVICE_STATUS_PRINT_MESSAGE_INDICATOR, eSeverity == ValueEnum.BID_DEVICE_STATUS_ERROR ? (object)ValueEnum.V_STATUS_DEVICE_PRINT_MESSAGE_FAILED_ERROR : null);
                }
                SettingPath oConnection = SettingPath.Of(FeatureEnum.BIDI_DEVICECONNECTIONMEDIUMINFO);
                oModel.AddFeatureAsSupported(oConnection, false, new List<ValueEnum> { ValueEnum.BID_DEVICE_STATUS_ONLINE, ValueEnum.BID_DEVICE_STATUS_OFFLINE });
                if (oResponse.Element("printer-state") != null)
                {
                    oModel.SetValue(SettingsLayer.Current, oConnection, ValueEnum.BID_DEVICE_STATUS_ONLINE);
                }
                SettingPath oPrinterReasons = SettingPath.Of(FeatureEnum.FEAT_PRINTER_STATE_REASONS);
                oModel.AddFeatureAsSupported(oPrinterReasons, false, null);
                oModel.SetValue(SettingsLayer.Current, oPrinterReasons, Reasons(oResponse.Element("printer-state-reasons")));
                ImportTrays(oModel, oResponse);
                SettingPath oSupplies = SettingPath.Of(FeatureEnum.BIDI_SUPPLIES);
                DeclareList(oModel, oSupplies, new[] { FeatureEnum.BID_MARKERSUPPLIESTYPE, FeatureEnum.BID_MARKERSUPPLIESLEVEL });
                int iSupply = 0;
                foreach (XElement oColorant in oResponse.Descendants("colorant-housing-col").Elements("value"))
                {
                    SettingPath oItem = oSupplies.WithLeafIndex(iSupply++);
                    Store(oModel, oItem, FeatureEnum.BID_MARKERSUPPLIESTYPE, Keyword("BID_SUPPLYTYPE_", (string)oColorant.Element("colorant-type")));
                    Store(oModel, oItem, FeatureEnum.BID_MARKERSUPPLIESLEVEL, Integer(oColorant.Element("colorant-level")));
                }
            }
            finally
            {
                oModel.EndMassSet();
            }
            oModel.ProcessEvent(EventEnum.EVENT_DATA_MODEL_UPDATED_WITH_DEVICE_STATUS_BIDI_DATA);
        }

        /// <summary>
        /// The trays of input-trays-col: which tray (its name, or the bypass tray by its paper
        /// path), its level in percent, and the size, type and colour of its media.
        /// </summary>
        private static void ImportTrays(DataModel oModel, XElement oResponse)
        {
            List<XElement> trays = oResponse.Descendants("input-trays-col").Elements("value").ToList();
            List<ValueEnum> names = trays.Select(t => (string)t.Element("tray-paper-path") == "bypass-tray" ? ValueEnum.E_TRAY_BYPASS
                                                      : (ValueEnum?)Keyword("E_TRAY_", (string)t.Element("tray-name")) ?? ValueEnum.E_TRAY_UNKNOWN).ToList();
            SettingPath oTrays = SettingPath.Of(FeatureEnum.F_TRAY_LIST);
            SettingPath oStocks = SettingPath.Of(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT);
            SettingPath oMedia = SettingPath.Of(FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE);
            DeclareList(oModel, oTrays, new[] { FeatureEnum.F_JOB_TRAY });
            DeclareList(oModel, oStocks, new[] { FeatureEnum.PF_LOADEDSTOCK_TRAY_SIZE, FeatureEnum.PF_LOADEDSTOCK_TRAY_PERCENTREMAININGAMOUNTASINTEGER });
            oModel.AddFeatureAsSupported(oStocks.Append(FeatureEnum.PF_PAPERLISTMAPS_TYPENAMEX), false, names.Distinct().ToList());
            foreach (FeatureEnum eFeature in new[] { FeatureEnum.PF_LOADEDSTOCKNEWPAPERTYPEOFALIST, FeatureEnum.PF_LOADEDSTOCKNEWTYPEOFALIST, FeatureEnum.PF_LOADEDSTOCKNEWCOLOROFALIST })
            {
                oModel.AddFeatureAsSupported(oStocks.Append(oMedia).Append(eFeature), false, null);
            }
            for (int iTray = 0; iTray < trays.Count; iTray++)
            {
                SettingPath oStock = oStocks.WithLeafIndex(iTray);
                XElement oMediaCol = trays[iTray].Element("media-col") ?? new XElement("media-col");
                Store(oModel, oTrays.WithLeafIndex(iTray), FeatureEnum.F_JOB_TRAY, names[iTray]);
                Store(oModel, oStock, FeatureEnum.PF_PAPERLISTMAPS_TYPENAMEX, names[iTray]);
                Store(oModel, oStock, FeatureEnum.PF_LOADEDSTOCK_TRAY_SIZE, names[iTray] == ValueEnum.E_TRAY_BYPASS ? (object)ValueEnum.BIDLOADEDSTOCKPAPERPATH_BYPASSTRAY : null);
                Store(oModel, oStock, FeatureEnum.PF_LOADEDSTOCK_TRAY_PERCENTREMAININGAMOUNTASINTEGER, Integer(trays[iTray].Element("tray-level")));
                Store(oModel, oStock.Append(oMedia), FeatureEnum.PF_LOADEDSTOCKNEWPAPERTYPEOFALIST, Keyword("VAL_MEDIA_", (string)oMediaCol.Element("media-size-name")));
                Store(oModel, oStock.Append(oMedia), FeatureEnum.PF_LOADEDSTOCKNEWTYPEOFALIST, Keyword("VAL_MEDIA_TYPE_", (string)oMediaCol.Element("media-type")));
                Store(oModel, oStock.Append(oMedia), FeatureEnum.PF_LOADEDSTOCKNEWCOLOROFALIST, Keyword("VAL_MEDIA_COLOR_", (string)oMediaCol.Element("media-color")));
            }
        }

        /// <summary>
        /// The value a printer's keyword names after a prefix ("iso-a4" is VAL_MEDIA_ISO_A4), or
        /// null.
        /// </summary>
        private static object Keyword(string sPrefix, string sKeyword)
        {
            ValueEnum eValue;
            return sKeyword != null && Enum.TryParse(sPrefix + sKeyword.Trim().Replace('-', '_').ToUpperInvariant(), out eValue) ? (object)eValue : null;
        }

        /// <summary>
        /// A job's state as the tracker reads it: a job still waiting or printing (pending,
        /// processing), or whose state the printer didn't give, has no outcome yet; the tracker
        /// keeps following an undetermined job. A job the printer stopped (processing-stopped) is
        /// the tracker's held job.
        /// </summary>
        private static ValueEnum TrackedJobState(int? iState)
        {
            ValueEnum eState;
            return iState == 6 ? ValueEnum.V_DEVICE_STATUS_JOB_STATE_HELD : iState.HasValue && (iState.Value != 3) && (iState.Value != 5) && JobStates.TryGetValue(iState.Value, out eState) ? eState : ValueEnum.V_DEVICE_STATUS_JOB_STATE_UNDETERMINED;
        }

        /// <summary>
        /// Critical and serious alerts are errors, warnings warnings, the rest (reports) OK.
        /// </summary>
        private static ValueEnum Severity(string sSeverity)
        {
            switch ((sSeverity ?? "").Trim().ToLowerInvariant())
            {
                case "critical":
                case "serious":
                case "error":
                    return ValueEnum.BID_DEVICE_STATUS_ERROR;
                case "warning":
                    return ValueEnum.BID_DEVICE_STATUS_WARNING;
                default:
                    return ValueEnum.BID_DEVICE_STATUS_OK;
            }
        }

        /// <summary>
        /// Declares the list and its items' features, and empties it for the new items.
        /// </summary>
        private static void DeclareList(DataModel oModel, SettingPath oList, FeatureEnum[] rgeItemFeatures)
        {
            oModel.AddFeatureAsSupported(oList, false, null);
            foreach (FeatureEnum eFeature in rgeItemFeatures)
            {
                oModel.AddFeatureAsSupported(oList.Append(eFeature), false, null);
            }
            oModel.DeleteAllListItems(SettingsLayer.Current, oList);
        }

        private static void Store(DataModel oModel, SettingPath oItem, FeatureEnum eFeature, object oValue)
        {
            if (oValue != null)
            {
                oModel.SetValue(SettingsLayer.Current, oItem.Append(eFeature), oValue);
            }
        }

        private static int? Integer(XElement oElement)
        {
            int iValue;
            return oElement != null && int.TryParse(oElement.Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue) ? iValue : (int?)null;
        }

        /// <summary>
        /// An IPP dateTime ("2024-03-01T10:15:00+01:00") as UTC ticks.
        /// </summary>
        private static object Time(XElement oElement)
        {
            DateTimeOffset oTime;
            return oElement != null && DateTimeOffset.TryParse(oElement.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out oTime) ? (object)oTime.UtcTicks : null;
        }

        /// <summary>
        /// The job-state-reasons keywords ("job-printing", "job-canceled-by-user") that name a
        /// VAL_JOB_STATE_REASON_ value, and the job and printer state reasons the tracker tests;
        /// other keywords are left out.
        /// </summary>
        private static object Reasons(XElement oElement)
        {
            if (oElement == null)
            {
                return null;
            }
            List<ValueEnum> reasons = new List<ValueEnum>();
            IEnumerable<string> keywords = oElement.Elements("value").Any() ? oElement.Elements("value").Select(v => v.Value) : new[] { oElement.Value };
            foreach (string sKeyword in keywords)
            {
                string sName = sKeyword.Trim();
                ValueEnum eReason;
                if (TrackerReasons.TryGetValue(Regex.Replace(sName, "-(error|warning|report)$", ""), out eReason))
                {
                    reasons.Add(eReason);
                    continue;
                }
                if (sName.StartsWith("job-", StringComparison.Ordinal))
                {
                    sName = sName.Substring(4);
                }
                if (Enum.TryParse("VAL_JOB_STATE_REASON_" + sName.Replace('-', '_').ToUpperInvariant(), out eReason))
                {
                    reasons.Add(eReason);
                }
            }
            return reasons;
        }
    }
}
