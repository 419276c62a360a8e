/*
 * Wraps a printer's bidirectional data model for the desktop UI: it reads device state, trays, job
 * lists and supplies through feature references, caches the results, and turns them into status
 * summaries and loaded-stock lists. Two event observers registered in the constructor send
 * data-model events into ProcessBidiUpdate, which drops the matching caches and raises
 * DeviceStatusDataChanged or JobQueueDataChanged so listeners call the getters again. Each getter
 * rebuilds its cache lazily through an Initialize method that first calls HasValidBidiData, which
 * also refreshes the shared _bidiStatus field read by later offline checks. GetPrinterStatus
 * merges restriction checks, per-reason severities and both job lists into one PrinterStatusData.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using ObbeNo;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using VoyagerDesktopUIServices.View;
using System.Linq;
using System.Windows.Threading;
using ValueEnum = ObbeNo.DataModelIdsClr.ValueEnum;
using FeatureEnum = ObbeNo.DataModelIdsClr.FeatureEnum;
using EventEnum = ObbeNo.ObserverEnumsClr.EventEnum;
using ObserverPriorityEnum = ObbeNo.ObserverEnumsClr.ObserverPriorityEnum;

namespace Obrefen.Printers.Extensions.Common.ViewModel
{
    /// <summary>
    /// Holds per-printer caches and observer registrations, so it implements IDisposable to release
    /// the job data, the cached connection feature reference and both observers; it also serves as
    /// the action taker for loaded-stock selection requests.
    /// </summary>
    public class BidiUtility : IActionTaker, IDisposable
    {
        /// <summary>
        /// Chooses how GetPrinterStatus filters printer-state reasons: Default keeps every reason,
        /// while any other value drops reasons whose context interpretation reads as undefined.
        /// </summary>
        public enum StatusContext { Default, ScanSettings, PrintSettings, HomePage }
        /// <summary>
        /// Starts as WAITING or UNSUPPORTED depending on product capabilities and moves to
        /// HAS_JOB_QUEUE_DATA on the first JOB_STATUS event.
        /// </summary>
        public enum JobQueueStatus { WAITING_FOR_JOB_QUEUE_DATA, HAS_JOB_QUEUE_DATA, JOB_QUEUE_DATA_UNSUPPORTED }
        /// <summary>
        /// AVAILABLE is an alias of NONE, so both names compare equal.
        /// </summary>
        public enum PrintingRestrictionStatus { NONE, PRINTING, NO_AVAILABLE_JOB_TYPES, NO_AVAILABLE_TRAYS, AVAILABLE = NONE }

        /// <summary>
        /// Written as a side effect of every HasValidBidiData call; offline checks elsewhere read
        /// whatever value the most recent call stored, so it starts as INVALID until the first
        /// check.
        /// </summary>
        private ValueEnum _bidiStatus = ValueEnum.INVALID;
        private IUIServices _uiServices;
        private IDataModelManager _dataModelManager;
        /// <summary>
        /// Created on the first HasValidBidiData call and reused afterwards; Dispose releases it.
        /// </summary>
        private OptionFeatureRefClr _deviceConnectionFeatureRef;
        /// <summary>
        /// Null means not built yet or not available; GetLoadedStocks retries building while it
        /// stays null.
        /// </summary>
        private List<LoadedStockData> _loadedStocks = null;
        /// <summary>
        /// Built together with _completedJobs by InitializeJobs; entries are disposed when
        /// ClearJobCache runs.
        /// </summary>
        private List<JobData> _jobQueue = null;
        private List<JobData> _completedJobs = null;
        /// <summary>
        /// Rebuilt lazily by GetTonerData and dropped on device-status updates.
        /// </summary>
        private TonerData _tonerData = null;
        /// <summary>
        /// Observer for PM_ARCHWIREDATA events; the registration stays alive until Dispose releases
        /// it.
        /// </summary>
        private EventObserverClr _deviceStatusEventObserver;
        private EventObserverClr _jobStatusEventObserver;
        /// <summary>
        /// Only written by InitializeJobQueueStatus and ProcessBidiUpdate; callers read it through
        /// JobQueueDataStatus.
        /// </summary>
        private JobQueueStatus _jobQueueStatus;
        private bool _isSizeDisplayStringDataInDataModel;
        /// <summary>
        /// These three names are compared with each job's Owner to decide which jobs belong to the
        /// current user; InitializeJobs resets them and fills currentusername from the environment.
        /// </summary>
        private string currentusername = string.Empty;
        private string currentUserNameWithDomain = string.Empty;
        private string ipp_currentUserNameWithDomain = string.Empty;

        /// <summary>
        /// Backing delegates for the custom event accessors below, which refuse to add a handler
        /// that is already subscribed.
        /// </summary>
        private EventHandler _DeviceStatusDataChanged;
        private EventHandler _JobQueueDataChanged;

        /// <summary>
        /// Order matters: the job-queue status is set before the observers are registered, so a
        /// JOB_STATUS event arriving early overwrites a status that has already been initialized.
        /// </summary>
        public BidiUtility(IUIServices uiServices,
                           IDataModelManager dataModelManager,
                           bool isSizeDisplayStringDataInDataModel = true)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            _isSizeDisplayStringDataInDataModel = isSizeDisplayStringDataInDataModel;

            // Starts unrestricted; IsPrintingRestricted replaces it with the reason it finds when
            // a restriction check matches.
            PrintRestriction = PrintingRestrictionStatus.NONE;

            InitializeJobQueueStatus();
            // Both events are routed to the same handler, which tells them apart by the EventEnum
            // argument.
            _deviceStatusEventObserver = _dataModelManager.RegisterForEvent(new EventObserverClr.EventObserverClrDelegate(ProcessBidiUpdate), EventEnum.PM_ARCHWIREDATA, ObserverPriorityEnum.ArchWireData);
            _jobStatusEventObserver = _dataModelManager.RegisterForEvent(new EventObserverClr.EventObserverClrDelegate(ProcessBidiUpdate), EventEnum.JOB_STATUS, ObserverPriorityEnum.ArchWireData);
            // The null-conditional call skips the registration when no action center exists, in
            // which case TakeAction is never requested through it.
            _uiServices.GetActionCenter()?.RegisterActionTaker(ActionRequest.SELECT_LOADED_STOCK, this);
        }

        public JobQueueStatus JobQueueDataStatus
        {
            get { return _jobQueueStatus; }
        }

        public PrintingRestrictionStatus PrintRestriction { get; private set; }

        /// <summary>
        /// Also refreshes _bidiStatus as a side effect, since it delegates to HasValidBidiData.
        /// </summary>
        public bool IsBidiDataAvailable()
        {
            return HasValidBidiData();
        }

        /// <summary>
        /// Returns true only when the basic-printing feature is supported and its current option is
        /// BASICPRINTINGMODE_BASIC; an unsupported feature or any other value gives false.
        /// </summary>
        public bool IsBasicPrintingMode()
        {
            // The using block disposes the feature reference on every return path, including the
            // early returns inside it.
            using (OptionFeatureRefClr printingModeBasicFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PM_BASICPRINTMODE)) as OptionFeatureRefClr)
            {
                if (printingModeBasicFeatureRef.IsSupported())
                {
                    ValueEnum basicMode = printingModeBasicFeatureRef.GetCurrentOptionValue(ValueEnum.INVALID);
                    if (basicMode == ValueEnum.BASICPRINTINGMODE_BASIC)
                    {
                        return true;
                    }
                    else return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Lazy getter: the list is built on first use and after ClearStatusCache; it can still
        /// return null when bidi data is invalid, the device is offline, or no stock was found.
        /// </summary>
        public List<LoadedStockData> GetLoadedStocks()
        {
            if (_loadedStocks == null)
                InitializeLoadedStocks();
            return _loadedStocks;
        }

        /// <summary>
        /// May return null when bidi data is invalid, because InitializeJobs then leaves both job
        /// lists unset.
        /// </summary>
        public List<JobData> GetJobQueue()
        {
            if (_jobQueue == null)
                InitializeJobs();
            return _jobQueue;
        }

        /// <summary>
        /// Shares InitializeJobs with GetJobQueue, so calling either one fills both lists at once.
        /// </summary>
        public List<JobData> GetCompletedJobs()
        {
            if (_completedJobs == null)
                InitializeJobs();
            return _completedJobs;
        }

        /// <summary>
        /// Returns null when bidi data is invalid, the device is offline, or the supplies list is
        /// not specified in the data model.
        /// </summary>
        public TonerData GetTonerData()
        {
            if (_tonerData == null)
                InitializeTonerData();
            return _tonerData;
        }

        /// <summary>
        /// Reads the color-supported option through the feature manager provider rather than a
        /// managed feature reference; any value other than COLOR_ENABLE counts as mono.
        /// </summary>
        public bool IsColorDevice()
        {
            if (_uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.PM_COLORMODE_COLORSUPPORTED)).GetCurrentValue() == ValueEnum.COLOR_ENABLE)
                return true;
            return false;
        }

        /// <summary>
        /// Builds one status snapshot: a restriction check first, then per-reason severities from
        /// the printer-state list, then the job queue and completed jobs, and finally ordering with
        /// the active print item forced to the front.
        /// </summary>
        public PrinterStatusData GetPrinterStatus(StatusContext getStatusContenxt = StatusContext.Default)
        {
            string summaryStatusText = "";
            // Starts at the OK severity; a reason with a numerically smaller severity value
            // replaces it, so the smallest value seen ends up deciding the overall status.
            int status = (int)ValueEnum.BID_DEVICE_STATUS_OK;
            PrinterStatusData.AlertStatus eOverallStatus = PrinterStatusData.AlertStatus.UNKNOWN;
            // SummaryStatus starts empty, which the fallback near the end relies on to detect that
            // no severity or printing summary was written.
            PrinterStatusData printerStatus = new PrinterStatusData("", PrinterStatusData.AlertStatus.OK, new List<PrinterStatusData.StatusItem>(), "");
            bool gettingPrinted = false;
            PrinterStatusData.StatusItem processingJob = null;
            JobData jobGettingPrinted = null;
            bool jobGettingPrintedAssigned = false;
            // Collects the messages of reasons whose severity is OK, joined by newlines, to use as
            // a fallback summary.
            string diagnosticModeMessage = "";

            // A restriction overrides all device-state reasons: the printer-state loop and the
            // severity mapping are skipped, though job items are still appended below.
            bool printingRestricted = IsPrintingRestricted();
            if (printingRestricted)
            {
                eOverallStatus = PrinterStatusData.AlertStatus.PERMISSIONS_REQUIRED;
                printerStatus.eOverallStatus = eOverallStatus;
                // The same resource string serves as both the summary and the single status item's
                // text.
                printerStatus.SummaryStatus = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTING_RESTRICTED");
                printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(eOverallStatus, _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTING_RESTRICTED")));
            }
            else
            {
                uint numberOfPrinterStates = 0;
                FeatureIdentifierClr fid = new FeatureIdentifierClr(FeatureEnum.PM_BID_PRINTER_STATE);
                using (ListOfValuesRefClr printerState = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(fid) as ListOfValuesRefClr)
                {
                    // The list reference is disposed right after the count is read; each element
                    // is then addressed by index through its own identifier.
                    numberOfPrinterStates = printerState.GetNumberOfListOfValuesItems();
                }
                for (uint printerStateIdx = 0; printerStateIdx < numberOfPrinterStates; printerStateIdx++)
                {
                    string message = "";
                    string deviceId = "";
                    // In any non-default context, a reason whose context interpretation is
                    // DEVICESTATUSINTERPRETATION_UNDEFINED is skipped entirely and adds no
                    // message, severity or item.
                    if (getStatusContenxt != StatusContext.Default)
                    {
                        using (FeatureIdentifierClr printingModeBasicFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.PM_BID_PRINTER_STATE, printerStateIdx, FeatureEnum.PM_DEVICESTATUSCONTEXTINTERPRETATION))
                        {
                            using (OptionFeatureRefClr printingModeBasicFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(printingModeBasicFeatureIdentifier) as OptionFeatureRefClr)
                            {
                                if (ValueEnum.DEVICESTATUSINTERPRETATION_UNDEFINED == printingModeBasicFeatureRef.GetCurrentOptionValue(ValueEnum.INVALID, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported))
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    using (FeatureIdentifierClr deviceReasonMessageIdentifier = new FeatureIdentifierClr(FeatureEnum.PM_BID_PRINTER_STATE, printerStateIdx, FeatureEnum.PM_FRIENDLYDEVICEREASONMESSAGEOFELEMENTTYPE))
                    {
                        using (StringFeatureRefClr deviceReasonMessage = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(deviceReasonMessageIdentifier) as StringFeatureRefClr)
                        {
                            // This reference is null-checked and supported-checked before use; the
                            // deviceId string it yields is attached to warning and error items.
                            if (deviceReasonMessage != null && deviceReasonMessage.IsSupported())
                            {
                                deviceId = deviceReasonMessage.GetCurrentStringValue("");
                            }
                        }
                    }
                    using (FeatureIdentifierClr printerStateMessageIdentifier = new FeatureIdentifierClr(FeatureEnum.PM_BID_PRINTER_STATE, printerStateIdx, FeatureEnum.PM_MARKINGDEVICESTATUSMESSAGE))
                    {
                        using (StringFeatureRefClr printerStateMessage = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(printerStateMessageIdentifier) as StringFeatureRefClr)
                        {
                            // When the marking-device message is unsupported, the alternate
                            // message feature supplies the text instead.
                            if (printerStateMessage.IsSupported())
                            {
                                message = printerStateMessage.GetCurrentStringValue("");
                            }
                            else
                            {
                                using (FeatureIdentifierClr alternatePrinterStateMessageIdentifier = new FeatureIdentifierClr(FeatureEnum.PM_BID_PRINTER_STATE, printerStateIdx, FeatureEnum.PM_ALTERNATEMARKINGDEVICESTATUSMESSAGE))
                                {
                                    using (StringFeatureRefClr alternatePrinterStateMessage = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(alternatePrinterStateMessageIdentifier) as StringFeatureRefClr)
                                    {
                                        message = alternatePrinterStateMessage.GetCurrentStringValue("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                                    }
                                }
                            }
                        }
                    }
                    // INVALID is the default handed to the read, so a reason without an
                    // interpretation stays INVALID and matches neither case of the switch below.
                    int seviority = (int)ValueEnum.INVALID;
                    using (FeatureIdentifierClr deviceStatusInterpretationPerReasonIdentifier = new FeatureIdentifierClr(FeatureEnum.PM_BID_PRINTER_STATE, printerStateIdx, FeatureEnum.PM_DEVICESTATUSINTERPRETATION))
                    {
                        using (OptionFeatureRefClr deviceStatusInterpretationPerReason = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(deviceStatusInterpretationPerReasonIdentifier) as OptionFeatureRefClr)
                        {
                            seviority = (int)deviceStatusInterpretationPerReason.GetCurrentOptionValue((ValueEnum)seviority, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                        }
                    }
                    // OK reasons add no status item; their text only feeds diagnosticModeMessage,
                    // e.g. messages "A" then "B" become "A\nB".
                    if (seviority == (int)ValueEnum.BID_DEVICE_STATUS_OK)
                    {
                        if (message.Length > 0)
                        {
                            if (diagnosticModeMessage.Length > 0)
                                diagnosticModeMessage += "\n";
                            diagnosticModeMessage += message;
                        }
                    }
                    else
                    {
                        // Only WARNING and ERROR produce status items; other non-OK values still
                        // take part in the severity comparison below but add no item.
                        switch (seviority)
                        {
                            case (int)ValueEnum.BID_DEVICE_STATUS_WARNING:
                                printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(PrinterStatusData.AlertStatus.WARNING, message, PrinterStatusData.PrinterStatusPriority.WARNING, deviceId));
                                break;
                            case (int)ValueEnum.BID_DEVICE_STATUS_ERROR:
                                printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(PrinterStatusData.AlertStatus.FAULT, message, PrinterStatusData.PrinterStatusPriority.ERROR, deviceId));
                                break;
                        }
                        // A more severe reason restarts the summary; for example severities
                        // arriving as 2, 1, 1 leave the two messages with value 1 joined by a
                        // newline, and the message with value 2 dropped.
                        if (seviority < status)
                        {
                            status = seviority;
                            summaryStatusText = "";
                        }
                        if (seviority == status)
                        {
                            if (summaryStatusText.Length > 0)
                                summaryStatusText += "\n";
                            summaryStatusText += message;
                            // SummaryStatus is rewritten on every matching reason so it always
                            // holds the joined text so far.
                            printerStatus.SummaryStatus = summaryStatusText;
                        }
                    }
                }
            }
            if (!printingRestricted)
            {
                // Maps the winning severity to the overall alert; for OK the summary becomes the
                // ready string, replacing any text collected in the loop.
                switch (status)
                {
                    case (int)ValueEnum.BID_DEVICE_STATUS_OK:
                        printerStatus.eOverallStatus = PrinterStatusData.AlertStatus.OK;
                        printerStatus.SummaryStatus = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_STATUS_READY");
                        break;
                    case (int)ValueEnum.BID_DEVICE_STATUS_WARNING:
                        printerStatus.eOverallStatus = PrinterStatusData.AlertStatus.WARNING;
                        break;
                    case (int)ValueEnum.BID_DEVICE_STATUS_ERROR:
                        printerStatus.eOverallStatus = PrinterStatusData.AlertStatus.FAULT;
                        break;
                }
                // _bidiStatus here holds the value stored by the latest HasValidBidiData call made
                // anywhere in this instance, since nothing earlier in this method refreshes it. An
                // offline device with no reasons listed gets a single fault item.
                if (_bidiStatus == ValueEnum.BID_DEVICE_STATUS_OFFLINE && printerStatus.StatusList.Count == 0)
                {
                    printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(PrinterStatusData.AlertStatus.FAULT, _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_OFFLINE"), PrinterStatusData.PrinterStatusPriority.ERROR, null));
                }
                else if (printerStatus.eOverallStatus == PrinterStatusData.AlertStatus.OK && printerStatus.StatusList.Count == 0 && HasValidBidiData())
                {
                    printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(PrinterStatusData.AlertStatus.OK, _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_STATUS_READY"), PrinterStatusData.PrinterStatusPriority.READY, null));
                }
            }
            // Calling the getter here may fill the job caches for the first time and also resets
            // the user-name fields compared just below.
            List<JobData> jobQueue = GetJobQueue();
            if (jobQueue != null)
            {
                foreach (var job in jobQueue)
                {
                    // A processing job counts as printing when its reasons include PRINTING, are
                    // empty, or are a single INVALID or PROCESSINGTOSTOPPOINT entry; INVALID is
                    // what InitializeJobs stores when no reasons could be read.
                    if (job.Status == ValueEnum.JOB_STATUS_PROCESSING)
                    {
                        if (job.ReasonsList.Contains(ValueEnum.JOBSTATUSREASONS_PRINTING) ||
                            job.ReasonsList.Count == 0 ||
                            (job.ReasonsList.Count == 1 && (job.ReasonsList.Contains(ValueEnum.INVALID) || job.ReasonsList.Contains(ValueEnum.JOBSTATUSREASONS_PROCESSINGTOSTOPPOINT))))
                        {
                            gettingPrinted = true;
                        }
                    }
                    // Once a printing job has been seen, gettingPrinted stays true; only the first
                    // job that reaches this point afterwards becomes jobGettingPrinted and is kept
                    // out of the list, and every later job falls through to the owner check.
                    if (gettingPrinted && jobGettingPrintedAssigned == false)
                    {
                        jobGettingPrinted = job;
                        jobGettingPrintedAssigned = true;
                    }
                    else if (currentusername == job.Owner || currentUserNameWithDomain == job.Owner || ipp_currentUserNameWithDomain == job.Owner)
                    {
                        printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(job));
                    }
                }
            }
            // Among completed jobs only those in PROCESSED state and owned by the current user are
            // listed; cancelled, stopped and held jobs are left out.
            List<JobData> completedJobs = GetCompletedJobs();
            if (completedJobs != null)
            {
                foreach (var job in completedJobs)
                {
                    if (job.Status == ValueEnum.JOB_STATUS_PROCESSED)
                    {
                        if (currentusername == job.Owner || currentUserNameWithDomain == job.Owner || ipp_currentUserNameWithDomain == job.Owner)
                        {
                            printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(job));
                        }
                    }
                }
            }
            // A printing job turns the overall status to ACTIVE unless a fault was found; warnings
            // are overridden.
            if (gettingPrinted && printerStatus.eOverallStatus != PrinterStatusData.AlertStatus.FAULT)
            {
                eOverallStatus = PrinterStatusData.AlertStatus.ACTIVE;
                printerStatus.eOverallStatus = eOverallStatus;
                // jobQueue is non-null here because gettingPrinted can only be set while iterating
                // it; the count includes every queued job, not only the user's.
                if (jobQueue.Count == 1)
                {
                    printerStatus.SummaryStatus = string.Format(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTING_1_JOB_IN_QUEUE"));
                }
                else
                {
                    printerStatus.SummaryStatus = string.Format(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTING_X_JOBS_IN_QUEUE"), jobQueue.Count);
                }
                // The current user's printing job shows its job name with the queue summary as
                // detail; anyone else's job shows only the queue summary.
                if (jobGettingPrinted != null &&
                    (currentusername == jobGettingPrinted.Owner || currentUserNameWithDomain == jobGettingPrinted.Owner || ipp_currentUserNameWithDomain == jobGettingPrinted.Owner))
                {
                    string summary = jobGettingPrinted.JobName;
                    string status1 = printerStatus.SummaryStatus;
                    processingJob = new PrinterStatusData.StatusItem(eOverallStatus, summary, status1, PrinterStatusData.PrinterStatusPriority.PRINTING);
                }
                else
                {
                    processingJob = new PrinterStatusData.StatusItem(eOverallStatus, printerStatus.SummaryStatus, PrinterStatusData.PrinterStatusPriority.PRINTING, null);
                }
            }
            // When no summary was set, the OK messages become the summary and also fill the first
            // warning item that has an empty Status.
            if (printerStatus.SummaryStatus.Length == 0)
            {
                printerStatus.SummaryStatus = diagnosticModeMessage;
                foreach (var statusItem in printerStatus.StatusList)
                {
                    if (statusItem.Priority == PrinterStatusData.PrinterStatusPriority.WARNING && statusItem.Status == "")
                    {
                        statusItem.Status = diagnosticModeMessage;
                        break;
                    }
                }
            }
            // The list is reversed and then ordered by Priority; the processing item is inserted
            // after sorting so it stays first whatever its priority.
            printerStatus.StatusList.Reverse();
            printerStatus.StatusList.Sort((s1, s2) => s1.Priority.CompareTo(s2.Priority));
            if (processingJob != null)
            {
                printerStatus.StatusList.Insert(0, processingJob);
            }
            return printerStatus;
        }

        /// <summary>
        /// Returns the current TCP address string, or an empty string when the value cannot be
        /// read; AssertOnNotSupported asks the reference to assert when the feature is unsupported.
        /// </summary>
        public string GetIPAddress()
        {
            string IPAddress = "";
            using (StringFeatureRefClr currentAddressReply = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.IOPORT_COM_TCPSTK_CURRENTADDR)) as StringFeatureRefClr)
            {
                IPAddress = currentAddressReply.GetCurrentStringValue(IPAddress, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
            }
            return IPAddress;
        }

        /// <summary>
        /// Reads the tray-location string, defaulting to empty; the local variable shares its
        /// type's name, which is legal C# but only refers to the variable inside the block.
        /// </summary>
        public string GetLocation()
        {
            string location = "";
            using (StringFeatureRefClr StringFeatureRefClr = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PM_TRAY_LOCATION)) as StringFeatureRefClr)
            {
                location = StringFeatureRefClr.GetCurrentStringValue(location, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
            }
            return location;
        }

        /// <summary>
        /// Reports only whether the job-notification setting is supported, not its current value.
        /// </summary>
        public bool IsJobNotificationSupported()
        {
            using (OptionFeatureRefClr jobNotificationRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.SSM_TSM_SETTINGS_EMAILSUBSTATUSDEVICE_JOBNOTIFICATION)) as OptionFeatureRefClr)
                return jobNotificationRef.IsSupported();
        }

        public event EventHandler DeviceStatusDataChanged
        {
            add
            {
                // Adds a handler only if an equal delegate is not already subscribed, so attaching
                // the same handler twice still results in one call per event.
                if (_DeviceStatusDataChanged == null || !_DeviceStatusDataChanged.GetInvocationList().Contains(value))
                {
                    _DeviceStatusDataChanged += value;
                }
            }

            remove
            {
                // Removing a handler that was never added leaves the delegate unchanged.
                _DeviceStatusDataChanged -= value;
            }
        }

        public event EventHandler JobQueueDataChanged
        {
            add
            {
                // Same duplicate guard as DeviceStatusDataChanged, kept separately for job queue
                // listeners.
                if (_JobQueueDataChanged == null || !_JobQueueDataChanged.GetInvocationList().Contains(value))
                {
                    _JobQueueDataChanged += value;
                }
            }

            remove
            {
                _JobQueueDataChanged -= value;
            }
        }

        /// <summary>
        /// Called by both observers registered in the constructor; the handlers are raised
        /// synchronously on whatever thread the data model uses to deliver the event.
        /// </summary>
        public void ProcessBidiUpdate(EventEnum eEvent, ObserverPriorityEnum ePriority)
        {
            // Device-status events are ignored while the connection medium is neither online nor
            // offline, so caches stay as they are and no listener is notified.
            if (eEvent == EventEnum.PM_ARCHWIREDATA && HasValidBidiData())
            {
                // Dropping loaded stocks and toner data makes the next getter call reread them
                // from the data model.
                ClearStatusCache();
                if (_DeviceStatusDataChanged != null)
                {
                    _DeviceStatusDataChanged(this, EventArgs.Empty);
                }
            }

            if (eEvent == EventEnum.JOB_STATUS)
            {
                // Marked as having data even when bidi is invalid, so JobQueueDataStatus advances
                // on the first JOB_STATUS event regardless of the connection.
                _jobQueueStatus = JobQueueStatus.HAS_JOB_QUEUE_DATA;
                if (HasValidBidiData())
                {
                    // Disposes every cached JobData before listeners are told to fetch the queue
                    // again.
                    ClearJobCache();
                    if (_JobQueueDataChanged != null)
                    {
                        _JobQueueDataChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without launching when a launch thread is already active; otherwise it
        /// schedules a one-time check that shows a progress dialog if the launch is still running
        /// after 1.5 seconds, then starts the launch and returns its result.
        /// </summary>
        public bool LaunchSmartESolutionsWebLink()
        {
            if (_dataModelManager.IsSmartESolutionsThreadActive())
            {
                return false;
            }
            // A DispatcherTimer ticks on the dispatcher of the thread that created it, so the
            // dialog is created and shown on that thread.
            DispatcherTimer timerLauchProgressDlgCheck = new DispatcherTimer();
            timerLauchProgressDlgCheck.Interval = TimeSpan.FromSeconds(1.5);
            // The tick handler stops its own timer at the end, so the check runs only once whether
            // or not the dialog was shown.
            timerLauchProgressDlgCheck.Tick += (s, ev) =>
            {
                if (_dataModelManager.IsSmartESolutionsThreadActive())
                {
                    SmarteSolutionsProgressDlg dlg = new SmarteSolutionsProgressDlg();
                    dlg.Show();

                    DispatcherTimer timerCheckProgress = new DispatcherTimer();
                    timerCheckProgress.Interval = TimeSpan.FromMilliseconds(500);
                    // Polls every 500 ms: if the user has hidden the dialog the launch is
                    // cancelled, and once the launch thread has ended the dialog is closed; either
                    // case stops the polling.
                    timerCheckProgress.Tick += (s2, ev2) =>
                    {
                        if (dlg.IsVisible == false)
                        {
                            _dataModelManager.CancelSmartESolutionsThreadIfActive();
                            timerCheckProgress.Stop();
                        }
                        if (_dataModelManager.IsSmartESolutionsThreadActive() == false)
                        {
                            dlg.Close();
                            timerCheckProgress.Stop();
                        }
                    };
                    timerCheckProgress.Start();
                }
                timerLauchProgressDlgCheck.Stop();
            };
            timerLauchProgressDlgCheck.Start();
            // The timers above only tick when the dispatcher is free, so the progress check cannot
            // run during this call if the call holds the same thread.
            return _dataModelManager.LaunchSmartESolutionsWebLink();
        }

        /// <summary>
        /// Passes the id straight to the data model manager and returns its result.
        /// </summary>
        public bool DeleteJob(string JobId)
        {
            return _dataModelManager.DeleteJob(JobId);
        }

        /// <summary>
        /// GetLoadedStocks is called for its side effect of filling _loadedStocks; the first stock
        /// whose TrayName equals the tray is returned, or null when none matches or the list is
        /// unavailable.
        /// </summary>
        public LoadedStockData GetLoadedStockDataForTray(ValueEnum tray)
        {
            GetLoadedStocks();
            if (_loadedStocks != null && _loadedStocks.Count > 0)
            {
                foreach (LoadedStockData stock in _loadedStocks)
                {
                    if (stock.TrayName == tray)
                    {
                        return stock;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Handles SELECT_LOADED_STOCK by writing the chosen stock's size, type and color; the
        /// asserts document that the request kind, index and Param type are expected to be valid,
        /// and the method returns true once the writes are done.
        /// </summary>
        public bool TakeAction(ActionData actionData)
        {
            // Called first so the index check below compares against a populated list.
            GetLoadedStocks();
            ObrefenDebug.Assert(actionData.Request == ActionRequest.SELECT_LOADED_STOCK, "Unexpected action request" + actionData.Request.ToString());
            ObrefenDebug.Assert(actionData.Index < _loadedStocks.Count, "invalid index in TakeAction()");
            ObrefenDebug.Assert(actionData.Param != null && actionData.Param is LoadedStockData, "Invalid param in TakeAction()");
            LoadedStockData selectedStock = actionData.Param as LoadedStockData;
            // The writes happen inside an open transaction with mass-set mode around them;
            // EndMassSet runs before Close(true), and the using block disposes the transaction
            // reference afterwards.
            using (TransactionRefClr transactionRef = _uiServices.GetOpenTransactionRefClr())
            {
                _uiServices.GetTransactionServices().BeginMassSet();
                using (OptionFeatureRefClr sizeRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWSIZE)) as OptionFeatureRefClr)
                {
                    sizeRef.SetCurrentOptionValue(selectedStock.Size);
                }
                using (OptionFeatureRefClr typeRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_LOADEDSTOCKNEWTYPEOFALIST)) as OptionFeatureRefClr)
                {
                    typeRef.SetCurrentOptionValue(selectedStock.Type);
                }
                // Color is nullable and only written when the stock has one, so stocks without a
                // color leave the current color setting untouched.
                if (selectedStock.Color != null)
                {
                    using (OptionFeatureRefClr colorRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_LOADEDSTOCKNEWCOLOROFALIST)) as OptionFeatureRefClr)
                    {
                        colorRef.SetCurrentOptionValue((ValueEnum)selectedStock.Color);
                    }
                }
                _uiServices.GetTransactionServices().EndMassSet();
                transactionRef.Close(true);
            }
            return true;
        }

        /// <summary>
        /// Either the product-data capability check or the legacy job-status check makes the class
        /// wait for job data; when both are false the queue is reported as unsupported.
        /// </summary>
        private void InitializeJobQueueStatus()
        {
            if (_dataModelManager.GetProductDataUtility().GetBelmerenCapabilityFromProductData())
            {
                _jobQueueStatus = JobQueueStatus.WAITING_FOR_JOB_QUEUE_DATA;
            }
            else if (_dataModelManager.GetProductDataUtility().IsLegacyBidiJobStatusSupported())
            {
                _jobQueueStatus = JobQueueStatus.WAITING_FOR_JOB_QUEUE_DATA;
            }
            else
            {
                _jobQueueStatus = JobQueueStatus.JOB_QUEUE_DATA_UNSUPPORTED;
            }
        }

        /// <summary>
        /// Valid means the connection medium feature is supported and reads
        /// BID_DEVICE_STATUS_ONLINE or OFFLINE; as a side effect it stores the value read in
        /// _bidiStatus, which other methods rely on.
        /// </summary>
        private bool HasValidBidiData()
        {
            // The reference is fetched once and kept for the life of the instance.
            if (_deviceConnectionFeatureRef == null)
            {
                _deviceConnectionFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_DEVICECONNECTIONMEDIUMINFO)) as OptionFeatureRefClr;
            }
            // When unsupported, _bidiStatus keeps its previous value and the method returns false.
            if (_deviceConnectionFeatureRef.IsSupported())
            {
                _bidiStatus = _deviceConnectionFeatureRef.GetCurrentOptionValue( ValueEnum.INVALID);
                if (_bidiStatus == ValueEnum.BID_DEVICE_STATUS_ONLINE || _bidiStatus == ValueEnum.BID_DEVICE_STATUS_OFFLINE)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only clears references; the next getter call rebuilds from the data model.
        /// </summary>
        private void ClearStatusCache()
        {
            _loadedStocks = null;
            _tonerData = null;
        }

        /// <summary>
        /// JobData objects are disposed before the lists are dropped, which is why the lists are
        /// owned by this class and should not be kept by callers after a job update.
        /// </summary>
        private void ClearJobCache()
        {
            if (_completedJobs != null)
            {
                foreach (var job in _completedJobs)
                {
                    job.Dispose();
                }
                _completedJobs = null;
            }
            if (_jobQueue != null)
            {
                foreach (var job in _jobQueue)
                {
                    job.Dispose();
                }
                _jobQueue = null;
            }
        }

        /// <summary>
        /// Builds the loaded-stock list from per-tray feature values; it leaves the cache null when
        /// bidi data is invalid, the device is offline, the stock feature is not specified, or no
        /// tray produced a stock, so GetLoadedStocks retries later.
        /// </summary>
        private void InitializeLoadedStocks()
        {
            if (HasValidBidiData() == false)
                return;
            if (_bidiStatus == ValueEnum.BID_DEVICE_STATUS_OFFLINE)
            {
                _loadedStocks = null;
                return;
            }
            // Three buckets keep the final order: normal trays, then bypass-tray stocks, then
            // stocks hidden from the menu.
            List<LoadedStockData> stocks = new List<LoadedStockData>();
            List<LoadedStockData> pcStocks = new List<LoadedStockData>();
            List<LoadedStockData> hiddenStocks = new List<LoadedStockData>();
            if (_dataModelManager.GetManagedDataModelManager().IsSpecified(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT)))
            {
                IList<ValueEnum> supportedStockTypes = null;
                using (OptionFeatureRefClr loadedStockType = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_LOADEDSTOCKNEWSIZEOFALIST)) as OptionFeatureRefClr)
                {
                    supportedStockTypes = loadedStockType.GetSupportedOptionValues();
                }
                // When the size list offers one option or none, the supported set is taken from
                // the type-name list instead; this set later decides which trays are hidden.
                if (supportedStockTypes.Count <= 1)
                {
                    using (OptionFeatureRefClr paperTypeListsMapHelpReasonTypesOfElementType = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, FeatureEnum.PF_PAPERLISTMAPS_TYPENAMEX)) as OptionFeatureRefClr)
                    {
                        supportedStockTypes = paperTypeListsMapHelpReasonTypesOfElementType.GetSupportedOptionValues();
                    }
                }
                ValueEnum machinePaperPath = ValueEnum.INVALID;
                using (FeatureIdentifierClr paperPathFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.PM_PAPERPATH))
                {
                    using (OptionFeatureRefClr paperPath = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(paperPathFeatureIdentifier) as OptionFeatureRefClr)
                    {
                        // The machine paper path chooses which special percentage value a tray
                        // gets below.
                        machinePaperPath = paperPath.GetCurrentOptionValue((ValueEnum)machinePaperPath, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                    }
                }
                TraySorterUtility traySorter = new TraySorterUtility(_dataModelManager);
                // Trays come in the order given by TraySorterUtility, and that order is kept
                // within each bucket.
                List<uint> trays = traySorter.GetSortedTrayList(true);
                for (int index = 0; index < trays.Count; index++)
                {
                    uint tray = trays[index];
                    ValueEnum size = ValueEnum.INVALID;
                    using (OptionFeatureRefClr loadedStockSize = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.PF_LOADEDSTOCK_TRAY_SIZE)) as OptionFeatureRefClr)
                    {
                        if (loadedStockSize.IsSupported())
                        {
                            // Size stays INVALID when the tray-size feature is unsupported.
                            size = loadedStockSize.GetCurrentOptionValue((ValueEnum)size);
                        }
                    }
                    ValueEnum paperlistMapsType = ValueEnum.INVALID;
                    LoadedStockData.LoadedStockOptions option = LoadedStockData.LoadedStockOptions.UseInLoadedStockMenu;
                    using (OptionFeatureRefClr paperPathGeneral = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.PF_PAPERLISTMAPS_TYPENAMEX)) as OptionFeatureRefClr)
                    {
                        paperlistMapsType = paperPathGeneral.GetCurrentOptionValue((ValueEnum)paperlistMapsType);
                    }
                    // A tray whose type-name value is not in the supported set is still listed but
                    // marked hidden and placed at the end.
                    if (!supportedStockTypes.Contains(paperlistMapsType))
                        option = LoadedStockData.LoadedStockOptions.HideFromLoadedStockMenu;
                    ValueEnum type = ValueEnum.INVALID;
                    using (OptionFeatureRefClr loadedStockType = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_LOADEDSTOCKNEWPAPERTYPEOFALIST)) as OptionFeatureRefClr)
                    {
                        type = loadedStockType.GetCurrentOptionValue((ValueEnum)type);
                    }
                    DimensionClr width;
                    DimensionClr height;
                    using (DimensionFeatureRefClr customOnlyWidth = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_PAPERSIZE_CUSTOMONLY, FeatureEnum.PF_PAPERSIZE_CUSTOMONLY_CUSTOMWIDTH)) as DimensionFeatureRefClr)
                    {
                        using (DimensionFeatureRefClr customOnlyHeight = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_PAPERSIZE_CUSTOMONLY, FeatureEnum.PF_PAPERSIZE_CUSTOMONLY_CUSTOMLENGTH)) as DimensionFeatureRefClr)
                        {
                            // Width and height fall back to zero millimetres when the custom-size
                            // values cannot be read.
                            int inches = 0;
                            DimensionClr zeroWidthHeight = new DimensionClr(inches, DimensionClr.UnitsEnumClr.milli);
                            width = customOnlyWidth.GetCurrentDimensionValue(zeroWidthHeight, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                            height = customOnlyHeight.GetCurrentDimensionValue(zeroWidthHeight, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                        }
                    }
                    ValueEnum paperAttributeSides = ValueEnum.INVALID;
                    using (OptionFeatureRefClr loadedStockSides = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_LOADEDSTOCKNEWTYPEOFALIST)) as OptionFeatureRefClr)
                    {
                        paperAttributeSides = loadedStockSides.GetCurrentOptionValue((ValueEnum)paperAttributeSides);
                    }
                    ValueEnum? paperAttributefinalSides = null;
                    using (OptionFeatureRefClr loadedStockDuplex = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_LOADEDSTOCKNEWCOLOROFALIST)) as OptionFeatureRefClr)
                    {
                        if (loadedStockDuplex.IsSupported())
                        {
                            // The optional value is read only when its feature is supported; an
                            // unsupported feature leaves it null.
                            paperAttributefinalSides = loadedStockDuplex.GetCurrentOptionValue(ValueEnum.INVALID);
                        }
                    }
                    int percentRemaining = 100;
                    using (IntegerFeatureRefClr percentFull = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.PF_LOADEDSTOCK_TRAY_PERCENTREMAININGAMOUNTASINTEGER)) as IntegerFeatureRefClr)
                    {
                        percentRemaining = percentFull.GetCurrentIntegerValue(percentRemaining, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                    }
                    ValueEnum trayStatus = ValueEnum.INVALID;
                    using (OptionFeatureRefClr trayStatusString = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.PF_LOADEDSTOCKNEWASTEXT, tray, FeatureEnum.PF_LOADEDSTOCK_TRAY_PERCENTREMAININGAMOUNTASSTRING)) as OptionFeatureRefClr)
                    {
                        trayStatus = trayStatusString.GetCurrentOptionValue((ValueEnum)trayStatus, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                    }
                    // The raw percentage is replaced by special values chosen from the tray status
                    // and paper path: 101 for the listed level states, 103 or 102 for the given -1
                    // cases on the matching paper path, and 0 when -2 meets UNKNOWN or -1 meets
                    // NONE. For example -1 with NONE gives 0; any other combination keeps the raw
                    // value.
                    if (trayStatus == ValueEnum.PF_LSNA_TS_FULL ||
                        trayStatus == ValueEnum.PF_LSNA_TS_LOW ||
                        trayStatus == ValueEnum.PF_LSNA_TS_VERY_LOW ||
                        trayStatus == ValueEnum.PF_LSNA_TS_MIXED_LEVEL ||
                        trayStatus == ValueEnum.PF_LSNA_TS_RANDOM_LEVEL)
                    {
                        percentRemaining = 101;
                    }
                    else if (percentRemaining == -1 &&
                             (trayStatus == ValueEnum.PF_LSNA_TS_UNKNOWN || trayStatus == ValueEnum.PF_LSNA_TS_SUFFICIENT || trayStatus == ValueEnum.PF_LSNA_TS_PLENTY) &&
                             machinePaperPath == ValueEnum.PF_PPTD_PP_CQTD)
                    {
                        percentRemaining = 103;
                    }
                    else if ((percentRemaining == -2 && trayStatus == ValueEnum.PF_LSNA_TS_UNKNOWN) ||
                             (percentRemaining == -1 && trayStatus == ValueEnum.PF_LSNA_TS_NONE))
                    {
                        percentRemaining = 0;
                    }
                    else if (percentRemaining == -1 && trayStatus == ValueEnum.PF_LSNA_TS_PLENTY &&
                             machinePaperPath == ValueEnum.PF_PPTD_PP_CQ)
                    {
                        percentRemaining = 102;
                    }
                    LoadedStockData stock = null;
                    string unconfirmedValue = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_UNCONFIRMED_ASTERISK");
                    // An optional value of INVALID is passed as null, so LoadedStockData receives
                    // either a real value or null.
                    if (paperAttributefinalSides != null && paperAttributefinalSides != ValueEnum.INVALID)
                    {
                        stock = new LoadedStockData(_dataModelManager, _uiServices, unconfirmedValue, percentRemaining, option, paperlistMapsType, type, _isSizeDisplayStringDataInDataModel, width, height, paperAttributeSides, size, paperAttributefinalSides);
                    }
                    else
                    {
                        stock = new LoadedStockData(_dataModelManager, _uiServices, unconfirmedValue, percentRemaining, option, paperlistMapsType, type, _isSizeDisplayStringDataInDataModel, width, height, paperAttributeSides, size, null);
                    }
                    // Hidden placement wins over bypass placement, so a hidden bypass-tray stock
                    // goes into the hidden bucket.
                    if (option == LoadedStockData.LoadedStockOptions.HideFromLoadedStockMenu)
                    {
                        hiddenStocks.Add(stock);
                    }
                    else if (stock.PaperPath == ValueEnum.BIDLOADEDSTOCKPAPERPATH_BYPASSTRAY)
                    {
                        pcStocks.Add(stock);
                    }
                    else
                    {
                        stocks.Add(stock);
                    }
                }
            }
            //place pc tray stocks at the end of the lsit
            stocks.AddRange(pcStocks);
            //place hidden stocks at the end of the lsit
            stocks.AddRange(hiddenStocks);
            // An empty result leaves the cache null rather than an empty list, so callers see null
            // and the next getter call tries again.
            if (stocks.Count > 0)
            {
                _loadedStocks = stocks;
            }
        }

        /// <summary>
        /// Reads every in-progress job entry into JobData objects and splits them into the active
        /// queue and the other jobs; both lists are created only when bidi data is valid, so an
        /// invalid connection leaves both getters returning null.
        /// </summary>
        private void InitializeJobs()
        {
            if (HasValidBidiData() == false)
                return;
            _jobQueue = new List<JobData>();
            _completedJobs = new List<JobData>();
            string unknownJobName = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_UNKNOWN_JOB_NAME");
            string unknownUser = _uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_UNKNOWN_USER");
            // The capability is read once and decides below whether any job may be cancelled.
            bool isBelmerenSupported = _dataModelManager.GetProductDataUtility().GetBelmerenCapabilityFromProductData();
            if (_dataModelManager.GetDataModelFeatureServices().IsSpecified(new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS)))
            {
                // The owner-match names are reset here and currentusername is set from the
                // process's user; GetPrinterStatus relies on this having run before it compares
                // owners.
                currentusername = "";
                currentUserNameWithDomain = "";
                ipp_currentUserNameWithDomain = "";
                currentusername = System.Environment.UserName.ToString();
                uint numJobs = 0;
                using (ListOfValuesRefClr jobs = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS)) as ListOfValuesRefClr)
                {
                    numJobs = jobs.GetNumberOfListOfValuesItems();
                }
                for (uint jobIndex = 0; jobIndex < numJobs; jobIndex++)
                {
                    string name = null;
                    using (FeatureIdentifierClr jobName = new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, jobIndex, FeatureEnum.BIDI_JOBNAME))
                    {
                        using (StringFeatureRefClr jobNameString = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(jobName) as StringFeatureRefClr)
                        {
                            // An empty name from the data model is replaced by the unknown-job
                            // text, as is an empty owner below.
                            name = jobNameString.GetCurrentStringValue(unknownJobName, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                            if (name.Length < 1)
                            {
                                name = unknownJobName;
                            }
                        }
                    }
                    string owner = null;
                    using (FeatureIdentifierClr jobOwner = new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, jobIndex, FeatureEnum.BIDI_JOBOWNER))
                    {
                        using (StringFeatureRefClr jobOwnerString = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(jobOwner) as StringFeatureRefClr)
                        {
                            owner = jobOwnerString.GetCurrentStringValue(unknownUser, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                            if (owner.Length < 1)
                            {
                                owner = unknownUser;
                            }
                        }
                    }
                    int jobId = 1;
                    using (FeatureIdentifierClr jobIdFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, jobIndex, FeatureEnum.BIDI_JOBID))
                    {
                        using (IntegerFeatureRefClr jobIdIntegerFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(jobIdFeatureIdentifier) as IntegerFeatureRefClr)
                        {
                            // Job id defaults to 1 when the value cannot be read.
                            jobId = jobIdIntegerFeatureRef.GetCurrentIntegerValue(1, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                        }
                    }
                    UtcTimeClr arrivalTime = null;
                    using (FeatureIdentifierClr arrivalTimeFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, jobIndex, FeatureEnum.BIDI_STARTTIME))
                    {
                        using (DateTimeFeatureRefClr arrivalTimeFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(arrivalTimeFeatureIdentifier) as DateTimeFeatureRefClr)
                        {
                            bool success = false;
                            arrivalTime = arrivalTimeFeatureRef.GetCurrentDateTimeValue(ref success, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                            // A failed read can still return an object, which is disposed so only
                            // a successfully read time is kept.
                            if (success == false && arrivalTime != null)
                            {
                                arrivalTime.Dispose();
                                arrivalTime = null;
                            }
                        }
                    }
                    // Jobs whose arrival year parses below 2000 are skipped after their time is
                    // disposed; e.g. a year of "1999" drops the job, while a missing time gives a
                    // null year that fails TryParse and keeps it. Exceptions from formatting are
                    // swallowed and the job is kept.
                    try
                    {
                        string year = arrivalTime?.FormatTimeInCurrentTimeZone("%Y");
                        int yearValue;
                        if (int.TryParse(year, out yearValue) && yearValue < 2000)
                        {
                            arrivalTime?.Dispose();
                            arrivalTime = null;
                            continue;
                        }
                    }
                    catch
                    {

                    }
                    string displayElapsedTime = "";
                    UtcTimeClr elapsedTime = null;
                    using (FeatureIdentifierClr elapsedTimeFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, jobIndex, FeatureEnum.BIDI_ELAPSEDTIME))
                    {
                        using (DateTimeFeatureRefClr elapsedTimeFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(elapsedTimeFeatureIdentifier) as DateTimeFeatureRefClr)
                        {
                            bool success = false;
                            elapsedTime = elapsedTimeFeatureRef.GetCurrentDateTimeValue(ref success, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                            if (success)
                            {
                                // The elapsed time is shown in the locale's date and time format
                                // and only when the read succeeded.
                                displayElapsedTime = elapsedTime.FormatTimeInCurrentTimeZone("%x %X");
                            }
                            else
                            {
                                elapsedTime?.Dispose();
                                elapsedTime = null;
                            }
                        }
                    }
                    // The same year filter is applied to the elapsed time; a skipped job disposes
                    // both time objects so nothing is leaked by the continue.
                    try
                    {
                        string year = elapsedTime?.FormatTimeInCurrentTimeZone("%Y");
                        int yearValue;
                        if (int.TryParse(year, out yearValue) && yearValue < 2000)
                        {
                            arrivalTime?.Dispose();
                            arrivalTime = null;
                            elapsedTime?.Dispose();
                            elapsedTime = null;
                            continue;
                        }
                    }
                    catch
                    {

                    }
                    ValueEnum status = ValueEnum.INVALID;
                    using (FeatureIdentifierClr jobStatusFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, jobIndex, FeatureEnum.BIDI_JOBSTATUS))
                    {
                        using (OptionFeatureRefClr jobStatusFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(jobStatusFeatureIdentifier) as OptionFeatureRefClr)
                        {
                            status = jobStatusFeatureRef.GetCurrentOptionValue(status, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                        }
                    }
                    IList<ValueEnum> reasons = null;
                    using (FeatureIdentifierClr jobStateReasonsFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, jobIndex, FeatureEnum.BIDI_JOBSTATEREASONS))
                    {
                        using (ListOfOptionsFeatureRefClr jobReasonsFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(jobStateReasonsFeatureIdentifier) as ListOfOptionsFeatureRefClr)
                        {
                            List<ValueEnum> defaultReasons = new List<ValueEnum>();
                            defaultReasons.Add(ValueEnum.INVALID);
                            // When the reasons cannot be read, a one-element list holding INVALID
                            // is used, which GetPrinterStatus treats as a printing job when the
                            // status is PROCESSING.
                            reasons = jobReasonsFeatureRef.GetCurrentListOfOptionsValue(defaultReasons, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                        }
                    }
                    int impressions = 0;
                    using (FeatureIdentifierClr jobImpressionsFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.BIDI_INPROGRESSJOBS, jobIndex, FeatureEnum.BIDI_JOBIMPRESSIONSCOMPLETED))
                    {
                        using (IntegerFeatureRefClr jobImpressionsFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(jobImpressionsFeatureIdentifier) as IntegerFeatureRefClr)
                        {
                            // Impressions default to 1 when the value cannot be read.
                            impressions = jobImpressionsFeatureRef.GetCurrentIntegerValue(1, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                        }
                    }
                    // Cancel is only ever allowed for the current user's jobs on devices with the
                    // product-data job capability. Among those, a pending or processing job qualifies
                    // unless it has the JOBCANCELLEDBYUSER reason. Every other status leaves it false.
                    bool canCancel = false;
                    if ((owner == currentusername || owner == currentUserNameWithDomain || owner == ipp_currentUserNameWithDomain) && isBelmerenSupported)
                    {
                        switch (status)
                        {
                            case ValueEnum.JOB_STATUS_PROCESSED:
                                break;
                            case ValueEnum.JOB_STATUS_PROCESSING_STOPPED:
                                break;
                            case ValueEnum.JOB_STATUS_PROCESSING:
                            case ValueEnum.JOB_STATUS_PENDING:
                            case ValueEnum.JOB_STATUS_PENDING_HELD:
                                {
                                    if (!reasons.Contains(ValueEnum.JOBSTATUSREASONS_JOBCANCELLEDBYUSER))
                                    {
                                        canCancel = true;
                                    }
                                    break;
                                }
                            case ValueEnum.JOB_STATUS_CANCELLED:
                                break;
                            default:
                                {
                                    if (status == ValueEnum.JOB_STATUS_PROCESSING_STOPPED_SERVICE_REQUESTED)
                                    {
                                        canCancel = false;
                                        break;
                                    }
                                    canCancel = false;
                                    break;
                                }
                        }
                    }
                    // JobData receives both time objects and is disposed later through
                    // ClearJobCache or Dispose.
                    JobData job = new JobData(name, owner, status, reasons, impressions, arrivalTime, displayElapsedTime, elapsedTime, jobId, canCancel);
                    // Only STOPPED_SERVICE_REQUESTED, PROCESSING and PENDING jobs go to the queue;
                    // every other status, including PENDING_HELD and PROCESSED, goes to the second
                    // list.
                    if (status == ValueEnum.JOB_STATUS_PROCESSING_STOPPED_SERVICE_REQUESTED || status == ValueEnum.JOB_STATUS_PROCESSING || status == ValueEnum.JOB_STATUS_PENDING)
                    {
                        _jobQueue.Add(job);
                    }
                    else
                    {
                        _completedJobs.Add(job);
                    }
                }
            }
        }

        /// <summary>
        /// Builds TonerData from the supplies list; it returns leaving the cache null when bidi
        /// data is invalid, the device is offline, or supplies are not specified.
        /// </summary>
        private void InitializeTonerData()
        {
            ObrefenDebug.Assert(_tonerData == null, "Toner data unexpectedly null");
            if (HasValidBidiData() == false)
                return;
            if (_bidiStatus == ValueEnum.BID_DEVICE_STATUS_OFFLINE)
            {
                _tonerData = null;
                return;
            }
            if (_dataModelManager.GetDataModelFeatureServices().IsSpecified(new FeatureIdentifierClr(FeatureEnum.BIDI_SUPPLIES)))
            {
                int overallPercentRemaining = 0;
                int? blackRemaining = null;
                int? cyanRemaining = null;
                int? magentaRemaining = null;
                int maxPercentRemaining = 0;
                bool hasMonoAndSpecialColors = false;
                // The supplies list reference is disposed right after the count is read; each
                // supply is then read by index.
                uint supplyCount = 0;
                using (ListOfValuesRefClr supplyLov = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_SUPPLIES)) as ListOfValuesRefClr)
                {
                    supplyCount = supplyLov.GetNumberOfListOfValuesItems();
                }
                for (uint supplyIndex = 0; supplyIndex < supplyCount; supplyIndex++)
                {
                    ValueEnum kind = ValueEnum.INVALID;
                    using (OptionFeatureRefClr supplyKind = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_SUPPLIES, supplyIndex, FeatureEnum.BID_MARKERSUPPLIESTYPE)) as OptionFeatureRefClr)
                    {
                        kind = supplyKind.GetCurrentOptionValue((ValueEnum)kind);
                    }
                    int remainingPercent = 100;
                    using (IntegerFeatureRefClr percentRemaining = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.BIDI_SUPPLIES, supplyIndex, FeatureEnum.BID_MARKERSUPPLIESLEVEL)) as IntegerFeatureRefClr)
                    {
                        remainingPercent = percentRemaining.GetCurrentIntegerValue(remainingPercent, FeatureRefClr.UnsupportedFeatureAssertEnumClr.AssertOnNotSupported);
                    }
                    // Ink, water, waste toner, paper waste and unknown kinds are ignored; four
                    // other kinds each overwrite one of the separate values, so the last matching
                    // supply wins; only TONER and PAPER_WASTE_TONER reach the sum below.
                    switch (kind)
                    {
                        case ValueEnum.BID_SUPPLYTYPE_INK:
                            continue;
                        case ValueEnum.BID_SUPPLYTYPE_WATER:
                            continue;
                        case ValueEnum.BID_SUPPLYTYPE_WASTE_TONER:
                            continue;
                        case ValueEnum.BID_SUPPLYTYPE_PAPER_WASTE:
                            continue;
                        case ValueEnum.BID_SUPPLYTYPE_OPC:
                            overallPercentRemaining = remainingPercent;
                            continue;
                        case ValueEnum.BID_SUPPLYTYPE_TRANSFER_UNIT:
                            blackRemaining = remainingPercent;
                            continue;
                        case ValueEnum.BID_SUPPLYTYPE_FUSER:
                            cyanRemaining = remainingPercent;
                            continue;
                        case ValueEnum.BID_SUPPLYTYPE_AIR_FILTER:
                            magentaRemaining = remainingPercent;
                            continue;
                        case ValueEnum.BID_SUPPLYTYPE_TONER:
                            break;
                        case ValueEnum.BID_SUPPLYTYPE_PAPER_WASTE_TONER:
                            break;
                        default:
                            continue;
                    }
                    hasMonoAndSpecialColors = true;
                    maxPercentRemaining += remainingPercent;
                }
                // When any summed supply was found, the overall value is the sum divided by 2
                // using integer division, replacing any value set from an OPC entry; e.g. 80 and
                // 45 give 62. With none summed, the OPC value or 0 is used.
                if (hasMonoAndSpecialColors)
                {
                    overallPercentRemaining = maxPercentRemaining / 2;
                }
                _tonerData = new TonerData(overallPercentRemaining, blackRemaining, cyanRemaining, magentaRemaining);
            }
        }

        /// <summary>
        /// Runs three checks in order and stops at the first match: a restricted SAVE_AS_FILE_STR
        /// option on the print-prohibit setting, the permission-failed job type, and every real
        /// size option being restricted. Each match sets PrintRestriction before returning true.
        /// </summary>
        private bool IsPrintingRestricted()
        {
            if (_dataModelManager.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.SSM_Y_SETTINGS_PROHIBITPRINT_SDO)))
            {
                IList<OptionWithStateCS> options = null;
                using (OptionFeatureRefClr pageRestrictFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.SSM_Y_SETTINGS_PROHIBITPRINT_SDO)) as OptionFeatureRefClr)
                {
                    options = pageRestrictFeatureRef.GetOptionStateInformation();
                }
                {
                    uint count = (uint)options.Count;
                    // Only an option that is both SAVE_AS_FILE_STR and flagged restricted counts;
                    // any other restricted option is ignored.
                    for (int index = 0; index < count; index++)
                    {
                        OptionWithStateCS option = options[index];
                        if (ValueEnum.SAVE_AS_FILE_STR == option.Value && option.IsRestricted)
                        {
                            PrintRestriction = PrintingRestrictionStatus.PRINTING;
                            return true;
                        }
                    }
                }
            }
            using (OptionFeatureRefClr jobTypeFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.JOB_JOBTYPE)) as OptionFeatureRefClr)
            {
                if (jobTypeFeatureRef.IsSupported())
                {
                    ValueEnum jobType = jobTypeFeatureRef.GetCurrentOptionValue(ValueEnum.INVALID);
                    if (jobType == ValueEnum.JOBTYPE_NORMALPRINT_FAXPERMISSIONFAILED)
                    {
                        PrintRestriction = PrintingRestrictionStatus.NO_AVAILABLE_JOB_TYPES;
                        return true;
                    }
                }
            }
            if (_dataModelManager.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_LOADEDSTOCKNEWSIZEOFALIST)))
            {
                IList<OptionWithStateCS> options = null;
                using (OptionFeatureRefClr sizeFeatureRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.COPYSTORED_PAPERLIST_PAPERATTRIBUTESOFELEMENTTYPE, FeatureEnum.PF_LOADEDSTOCKNEWSIZEOFALIST)) as OptionFeatureRefClr)
                {
                    options = sizeFeatureRef.GetOptionStateInformation();
                }
                int optionCount = options.Count;
                // An empty option list is never treated as all restricted; INVALID and UNSPECIFIED
                // entries are skipped, so a list holding only those stays true.
                bool allTraysRestricted = optionCount > 0;
                for (int index = 0; index < optionCount; index++)
                {
                    OptionWithStateCS option = options[index];
                    if (ValueEnum.INVALID == option.Value || ValueEnum.PF_SIZE_UNSPECIFIED == option.Value)
                        continue;
                    // An option with an empty message or one that is not restricted proves a tray
                    // is usable; e.g. options of UNSPECIFIED, A restricted with a message, and B
                    // unrestricted end as false because of B.
                    if (option.CbrBtnMsg.Length == 0)
                    {
                        allTraysRestricted = false;
                        break;
                    }
                    else if (option.IsRestricted == false)
                    {
                        allTraysRestricted = false;
                        break;
                    }
                }
                if (allTraysRestricted)
                {
                    PrintRestriction = PrintingRestrictionStatus.NO_AVAILABLE_TRAYS;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Disposes the cached jobs first, then the connection reference and both observers; the
        /// null checks cover references that were never created.
        /// </summary>
        public void Dispose()
        {
            ClearJobCache();
            if (_deviceConnectionFeatureRef != null)
                _deviceConnectionFeatureRef.Dispose();
            if (_deviceStatusEventObserver != null)
                _deviceStatusEventObserver.Dispose();
            if (_jobStatusEventObserver != null)
                _jobStatusEventObserver.Dispose();
        }
    }
}
