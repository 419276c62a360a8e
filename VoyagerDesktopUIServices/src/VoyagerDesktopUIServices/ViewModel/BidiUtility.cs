/*
 * Reads a printer's bidirectional data from a data model and turns it into lists the views can
 * use: loaded trays, active and finished jobs, toner levels, an overall printer status and the IP
 * address. Two data-model observers both call ProcessBidiUpdate. That method drops the cached tray
 * and toner lists or the job lists and raises DeviceStatusDataChanged or JobQueueDataChanged, and
 * the Get methods then rebuild a dropped list lazily on their next call. Every rebuild first calls
 * HasValidBidiData, so a list that has not been built stays null while the device connection is
 * not BIDI_ACTIVE. The class also handles SELECT_LOADED_STOCK requests by writing the chosen
 * tray's media into the open transaction. Dispose releases the cached jobs, the cached connection
 * feature ref and both observers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

using CoreInterop;
using ObbeNo;
using System.Windows.Threading;
using VoyagerDesktopUIServices.TextResources;
using VoyagerDesktopUIServices.View;
using ValueEnum = ObbeNo.DataModelIdsClr.ValueEnum;

namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// Implements IActionTaker so the action center can route SELECT_LOADED_STOCK to TakeAction.
    /// Implements IDisposable because it holds observer registrations, a feature ref and JobData
    /// objects that it disposes itself.
    /// </summary>
    public class BidiUtility : IActionTaker, IDisposable
    {
        /// <summary>
        /// Tracks whether job-list data can be used. The constructor picks
        /// WAITING_FOR_JOB_QUEUE_DATA or JOB_QUEUE_DATA_UNSUPPORTED from product data, and
        /// ProcessBidiUpdate moves WAITING to HAS_JOB_QUEUE_DATA on the first job-list event. No
        /// code here moves the state back again.
        /// </summary>
        public enum JobQueueStatus
        {
            /// <summary>
            /// Job status is supported, but no EVENT_DEVICE_BIDI_JOB_LIST has been received yet, so
            /// status-only events leave the job cache alone.
            /// </summary>
            WAITING_FOR_JOB_QUEUE_DATA,
            /// <summary>
            /// At least one job-list event has arrived; from now on every observed event, including
            /// a plain status change, refreshes the job cache.
            /// </summary>
            HAS_JOB_QUEUE_DATA,
            /// <summary>
            /// Product data reports no job status support; ProcessBidiUpdate never clears the job
            /// cache or raises JobQueueDataChanged in this state.
            /// </summary>
            JOB_QUEUE_DATA_UNSUPPORTED
        };

        /// <summary>
        /// Last connection value read by HasValidBidiData. It is only updated while
        /// FACTORY_DEVICE_CONNECTION is supported, so otherwise it keeps its previous value.
        /// </summary>
        private ValueEnum _bidiStatus = ValueEnum.BIDI_NOT_SATISFIED;

        // Backing storage for some of the dynamic properties.
        private UIServices _uiServices = null;
        /// <summary>
        /// Source of every feature ref, product data query and event registration used in this
        /// class.
        /// </summary>
        private IDataModelManager _dataModelManager = null;
        /// <summary>
        /// Fetched on the first HasValidBidiData call and kept for the object's lifetime so the
        /// connection can be re-read cheaply; Dispose releases it.
        /// </summary>
        private OptionFeatureRefClr _deviceConnectionFeatureRef = null;

        /// <summary>
        /// Lazily built caches, where null means either not built yet or dropped by an update.
        /// Status events clear the trays and toner, and job events clear both job lists.
        /// </summary>
        private List<LoadedStockData> _loadedStocks = null;
        /// <summary>
        /// _jobQueue and _completedJobs are always built together by InitializeJobs and cleared
        /// together by ClearJobCache. They own the JobData objects they hold, which ClearJobCache
        /// disposes.
        /// </summary>
        private List<JobData> _jobQueue = null;
        private List<JobData> _completedJobs = null;
        private TonerData _tonerData = null;
        /// <summary>
        /// Kept so Dispose can release the two registrations made in the constructor.
        /// </summary>
        private EventObserverClr _deviceStatusEventObserver = null;
        private EventObserverClr _jobStatusEventObserver = null;
        /// <summary>
        /// Overwritten in the constructor by InitializeJobQueueStatus before any event can arrive.
        /// </summary>
        private JobQueueStatus _jobQueueStatus = JobQueueStatus.WAITING_FOR_JOB_QUEUE_DATA;
        /// <summary>
        /// Passed unchanged into every LoadedStockData that InitializeLoadedStocks builds.
        /// </summary>
        private bool _isSizeDisplayStringDataInDataModel = true;

        /// <summary>
        /// The order matters here: the job queue status is set before the observers are registered,
        /// so the first ProcessBidiUpdate call already sees WAITING or UNSUPPORTED rather than a
        /// half-set state.
        /// </summary>
        public BidiUtility(UIServices uiServices, IDataModelManager dataModelManager, bool isSizeDisplayStringDataInDataModel = true)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            _isSizeDisplayStringDataInDataModel = isSizeDisplayStringDataInDataModel;

            InitializeJobQueueStatus();

            // Register for events so we know when data has changed.
            this._deviceStatusEventObserver = _dataModelManager.RegisterForEvent(ProcessBidiUpdate, ObserverEnumsClr.EventEnum.EVENT_DEVICE_BIDI_STATUS_CHANGED, ObserverEnumsClr.ObserverPriorityEnum.OBS_PRIORITY_LAST_BUT_TWO);
            // Both events go to the same ProcessBidiUpdate method at the same observer priority;
            // that method branches on the event value it receives.
            this._jobStatusEventObserver = _dataModelManager.RegisterForEvent(ProcessBidiUpdate, ObserverEnumsClr.EventEnum.EVENT_DEVICE_BIDI_JOB_LIST, ObserverEnumsClr.ObserverPriorityEnum.OBS_PRIORITY_LAST_BUT_TWO);

            // Register ActionTaker for LoadedStock LTRUNK extensions.
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.SELECT_LOADED_STOCK, this);
        }

        /// <summary>
        /// Read-only view of the JobQueueStatus state. It lets a caller tell apart "no job data
        /// yet" and "job data unsupported", which GetJobQueue alone cannot show.
        /// </summary>
        public JobQueueStatus JobQueueDataStatus
        {
            get
            {
                return _jobQueueStatus;
            }
        }

        /// <summary>
        /// Re-reads the device connection on every call; no earlier result is reused.
        /// </summary>
        public bool IsBidiDataAvailable()
        {
            return HasValidBidiData();
        }

        /// <summary>
        /// Returns null when no list could be built, either because the connection is not
        /// BIDI_ACTIVE or because no tray passed the status filter. Because null is also the "not
        /// built" marker, each such call tries the build again.
        /// </summary>
        public List<LoadedStockData> GetLoadedStocks()
        {
            if (_loadedStocks == null)
            {
                InitializeLoadedStocks();
            }

            return _loadedStocks;
        }

        /// <summary>
        /// Returns null only while no list has been built and bidi data is invalid. Once built, an
        /// empty list means no active jobs were found.
        /// </summary>
        public List<JobData> GetJobQueue()
        {
            if (_jobQueue == null)
            {
                // Lazy loading, if we havent already built the job queue then do so now.
                // Note that InitalizeJobs will build both the job queue and the completed jobs lists.
                InitializeJobs();
            }

            return _jobQueue;
        }

        public List<JobData> GetCompletedJobs()
        {
            if (_completedJobs == null)
            {
                // Lazy loading, if we havent already built the job queue then do so now.
                // Note that InitalizeJobs will build both the job queue and the completed jobs lists.
                InitializeJobs();
            }

            return _completedJobs;
        }

        /// <summary>
        /// Null while bidi data is invalid or TONER_CARTRIDGE_LIST is not specified. The null makes
        /// the next call try the build again.
        /// </summary>
        public TonerData GetTonerData()
        {
            if (_tonerData == null)
            {
                InitializeTonerData();
            }

            return _tonerData;
        }

        /// <summary>
        /// Builds the status from the device's top-level destination list, treating a lower
        /// precedence enum value as worse. It then applies overrides in this order: a printing
        /// restriction replaces the destination scan; a stopped job that passes the jam test
        /// replaces the list with one printing entry unless the summary shows an error; and an
        /// empty summary falls back to the texts of offline destinations. Items are finally ordered
        /// by Priority.
        /// </summary>
        public PrinterStatusData GetPrinterStatus()
        {
            // Starts at EXISTS_NONE, so only destinations whose precedence value is lower can
            // replace it. If none does, the switch further down reports Ready.
            int WORST_STATUS = (int)ValueEnum.EXISTS_NONE;
            string WORST_STATUS_TEXT = "";
            // Used as both the image index and the status item value for the restricted override
            // (4) and the printing override (5).
            int highestPrecedence = -1;
            bool foundClearJamsJob = false;
            // Collects the texts of destinations whose precedence is EXISTS_NONE. They are used as
            // the summary only if nothing else has set one.
            string messageDoorOpened = "";

            // Create the return object and return list and a separate list when controller sites error status 
            PrinterStatusData printerStatus = new PrinterStatusData("", 0, new List<PrinterStatusData.StatusItem>());
            // Read once, up front, because it decides both whether the destination scan runs and
            // whether the precedence remapping runs later.
            bool isPrintingRestricted = IsPrintingRestricted();
            if (isPrintingRestricted)
            {
                // If Printing Restricted Key Exist set Printing Restricted as the Lowest Priority Error
                highestPrecedence = 4;
                printerStatus.SummaryImageIndex = highestPrecedence;
                printerStatus.SummaryStatus = TextResources.TextResources.IDS_PRINTING_RESTRICTED;
                printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(highestPrecedence, TextResources.TextResources.IDS_PRINTING_RESTRICTED));
            }
            else
            {
                // Get list of states and the highest precedence
                FeatureIdentifierClr deviceToplevelDestinationListFeatureId = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FACTORY_DEVICE_TOPLEVEL_DESTINATION_LIST);
                // Only the item count is read here. Each destination's fields are then fetched by
                // index, each with its own identifier and feature ref.
                uint stateCount = 0;
                using (ListOfValuesRefClr deviceToplevelDestinationList = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(deviceToplevelDestinationListFeatureId) as ListOfValuesRefClr)
                {
                    stateCount = deviceToplevelDestinationList.GetNumberOfListOfValuesItems();
                }

                for (uint toplevelDestinationIdx = 0; toplevelDestinationIdx < stateCount; toplevelDestinationIdx++)
                {
                    string status = "";

                    using (FeatureIdentifierClr toplevelDestinationDisplayStatusSatisfiedIdentifier
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FACTORY_DEVICE_TOPLEVEL_DESTINATION_LIST, toplevelDestinationIdx, DataModelIdsClr.FeatureEnum.LIST_DISPLAY_STATUS_SATISFIED))
                    using (OptionFeatureRefClr displayStatusCollectiveSatisfied = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(toplevelDestinationDisplayStatusSatisfiedIdentifier) as OptionFeatureRefClr)
                    {
                        // With a default of BIDI_NOT_SATISFIED and UFM_CONTINUE, an unsupported
                        // satisfied flag does not skip the destination; only an explicit
                        // EXISTS_NOT_SATISFIED does.
                        if (ValueEnum.EXISTS_NOT_SATISFIED == displayStatusCollectiveSatisfied.GetCurrentOptionValue(ValueEnum.BIDI_NOT_SATISFIED, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE))
                        {
                            // This destination is not active.
                            continue;
                        }
                    }
                    
                    using (FeatureIdentifierClr toplevelDestinationDisplayDescriptionIdentifier
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FACTORY_DEVICE_TOPLEVEL_DESTINATION_LIST, toplevelDestinationIdx, DataModelIdsClr.FeatureEnum.LIST_DISPLAY_DESCRIPTION))
                    using (StringFeatureRefClr displayDescription = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(toplevelDestinationDisplayDescriptionIdentifier) as StringFeatureRefClr)
                    {
                        if (displayDescription.IsSupported())
                        {
                            // The current empty status is passed as the default, so an unset
                            // description leaves status as an empty string.
                            status = displayDescription.GetCurrentStringValue(status);
                        }

                        // Not all threads support display description, fall back to device string long
                        else
                        {
                            using (FeatureIdentifierClr toplevelDestinationDisplayDescriptionLongIdentifier
                            = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FACTORY_DEVICE_TOPLEVEL_DESTINATION_LIST, toplevelDestinationIdx, DataModelIdsClr.FeatureEnum.LIST_DISPLAY_DESCRIPTION_LONG))
                            using (StringFeatureRefClr displayLDescription = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(toplevelDestinationDisplayDescriptionLongIdentifier) as StringFeatureRefClr)
                            {
                                // If the long description is also unsupported, status stays empty
                                // and the item is still processed by its precedence.
                                status = displayLDescription.GetCurrentStringValue(status, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                            }
                        }
                    }
                    
                    // If the precedence feature is unsupported, the default BIDI_NOT_SATISFIED is
                    // kept, and the item is then handled by that raw value like any other.
                    int precedenceEnum = (int)ValueEnum.BIDI_NOT_SATISFIED;

                    using (FeatureIdentifierClr toplevelDestinationDisplayPrecedenceIdentifier
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FACTORY_DEVICE_TOPLEVEL_DESTINATION_LIST, toplevelDestinationIdx, DataModelIdsClr.FeatureEnum.LIST_DISPLAY_PRECEDENCE))
                    using (OptionFeatureRefClr displayPrecedence = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(toplevelDestinationDisplayPrecedenceIdentifier) as OptionFeatureRefClr)
                    {
                        precedenceEnum = (int)displayPrecedence.GetCurrentOptionValue((ValueEnum)precedenceEnum, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                    }
                    

                    // Make sure that the status is not a offline status
                    if ((int)ValueEnum.EXISTS_NONE != precedenceEnum)
                    {
                        // ImageIndex here holds the raw precedence enum value. The remapping loop
                        // further down converts the three known values to 0, 1 or 2.
                        printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(precedenceEnum, status));

                        // Found a new worst case.
                        if (precedenceEnum < WORST_STATUS)
                        {
                            WORST_STATUS = precedenceEnum;
                            WORST_STATUS_TEXT = "";
                        }

                        // Found another case of the same precedence.
                        if (precedenceEnum == WORST_STATUS)
                        {
                            if (WORST_STATUS_TEXT.Length > 0)
                            {
                                WORST_STATUS_TEXT += "\n";
                            }
                            WORST_STATUS_TEXT += status;

                            // The summary is rewritten on every match, so it always holds every
                            // text of the current worst level, joined by newlines.
                            printerStatus.SummaryStatus = WORST_STATUS_TEXT;
                        }
                    }
                    else
                    {
                        // In offline mode cache the Cancel Job Messages
                        if (messageDoorOpened.Length > 0 && status.Length > 0)
                        {
                            messageDoorOpened += "\n";
                        }
                        messageDoorOpened += status;
                    }

                }
            }

            // If the Printing is not Restricted or Disabled, Check for Printer status
            if (!isPrintingRestricted)
            {
                // Update the summary status the worst case, should be ready if the vector is empty.
                switch (WORST_STATUS)
                {
                    // Maps the worst precedence to a summary image: 0 with Ready text, 1 for
                    // EXISTS_MEDIUM_AREA and 2 for EXISTS_LARGE_AREA. Any other worst value leaves
                    // SummaryImageIndex as it was set at construction and keeps the joined text
                    // built above.
                    case (int)ValueEnum.EXISTS_NONE:
                        printerStatus.SummaryImageIndex = 0;
                        // For offline mode just show Ready in the Summary screen
                        printerStatus.SummaryStatus = TextResources.TextResources.IDS_STATUS_READY;
                        break;

                    case (int)ValueEnum.EXISTS_MEDIUM_AREA:
                        printerStatus.SummaryImageIndex = 1;
                        break;

                    case (int)ValueEnum.EXISTS_LARGE_AREA:
                        printerStatus.SummaryImageIndex = 2;
                        break;
                }

                // A single Ready item is added only when the scan produced no items and the
                // summary image is 0. Otherwise every collected item is remapped from its raw
                // precedence.
                if (printerStatus.SummaryImageIndex == 0 && printerStatus.StatusList.Count == 0)
                {
                    printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(0, TextResources.TextResources.IDS_STATUS_READY, PrinterStatusData.PrinterStatusPriority.READY));
                }
                else
                {
                    foreach (PrinterStatusData.StatusItem statusItem in printerStatus.StatusList)
                    {
                        // Correct individual priorities.
                        switch (statusItem.ImageIndex)
                        {
                            case (int)ValueEnum.EXISTS_NONE:
                                statusItem.ImageIndex = 0;
                                statusItem.Status = TextResources.TextResources.IDS_STATUS_READY;
                                statusItem.Priority = PrinterStatusData.PrinterStatusPriority.READY;
                                break;

                            case (int)ValueEnum.EXISTS_MEDIUM_AREA:
                                statusItem.ImageIndex = 1;
                                statusItem.Priority = PrinterStatusData.PrinterStatusPriority.WARNING;
                                break;

                            case (int)ValueEnum.EXISTS_LARGE_AREA:
                                statusItem.ImageIndex = 2;
                                statusItem.Priority = PrinterStatusData.PrinterStatusPriority.ERROR;
                                break;
                        }
                    }
                }
            }

            // May be null when bidi data is invalid. Calling it here also builds the job cache as
            // a side effect, if it was dropped.
            List<JobData> jobQueue = GetJobQueue();
            if (jobQueue != null)
            {
                // Check for jobs that require clearing jams.
                foreach (JobData job in jobQueue)
                {
                    // A stopped job counts when its reasons name jam clearing, when they are
                    // empty, or when they are just the single BIDI_NOT_SATISFIED entry that
                    // InitializeJobs passes in as the default list.
                    if (job.Status == ValueEnum.BIDI_JOB_PROCESSING_STOPPED)
                    {
                        if (job.ReasonsList.Contains(ValueEnum.BIDI_JOB_CLEARING_JAMS) || job.ReasonsList.Count == 0 || (job.ReasonsList.Count == 1 && job.ReasonsList.Contains(ValueEnum.BIDI_NOT_SATISFIED)))
                        {
                            foundClearJamsJob = true;
                        }
                    }
                }
            }

            // Jobs that require clearing jams need to display "Clearing Jams" instead of "Printer has stopped".
            if (foundClearJamsJob && printerStatus.SummaryImageIndex != 2)
            {
                // An error summary (image 2) is left alone. Otherwise the whole status list is
                // replaced by one PRINTING item with image 5, whose text carries the queue size.
                highestPrecedence = 5;
                // jobQueue is non-null here, because foundClearJamsJob is only set while iterating
                // it. The branches differ only in the format string: one job uses the singular
                // text, and two or more (for example 3) use the plural text with the count filled
                // in.
                if (jobQueue.Count < 1)
                {
                    printerStatus.SummaryImageIndex = 5;
                    printerStatus.SummaryStatus = String.Format(TextResources.TextResources.IDS_PRINTING, jobQueue.Count);

                    printerStatus.StatusList.Clear();
                    printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(highestPrecedence, printerStatus.SummaryStatus, PrinterStatusData.PrinterStatusPriority.PRINTING));
                }
                else if (jobQueue.Count == 1)
                {
                    printerStatus.SummaryImageIndex = 5;
                    printerStatus.SummaryStatus = String.Format(TextResources.TextResources.IDS_PRINTING_1_JOB_IN_QUEUE, jobQueue.Count);

                    printerStatus.StatusList.Clear();
                    printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(highestPrecedence, printerStatus.SummaryStatus, PrinterStatusData.PrinterStatusPriority.PRINTING));
                }
                else
                {
                    printerStatus.SummaryImageIndex = 5;
                    printerStatus.SummaryStatus = String.Format(TextResources.TextResources.IDS_PRINTING_X_JOBS_IN_QUEUE, jobQueue.Count);

                    printerStatus.StatusList.Clear();
                    printerStatus.StatusList.Add(new PrinterStatusData.StatusItem(highestPrecedence, printerStatus.SummaryStatus, PrinterStatusData.PrinterStatusPriority.PRINTING));
                }
            }

            // If the Summary and Status are not updated, 
            // it could have the cancel Message when Printer went offline, show the offline message
            if (printerStatus.SummaryStatus.Length == 0)
            {
                // With no restriction, the summary stays empty, for example, when the worst-level
                // destinations reported blank texts and no printing override replaced it. Then the
                // offline texts become the summary, and the first WARNING item with a blank text
                // receives them too.
                printerStatus.SummaryStatus = messageDoorOpened;
                foreach (PrinterStatusData.StatusItem statusItem in printerStatus.StatusList)
                {
                    if (statusItem.Priority == PrinterStatusData.PrinterStatusPriority.WARNING && statusItem.Status == "")
                    {
                        statusItem.Status = messageDoorOpened;
                        break;
                    }
                }
            }

            // Since the highlighted status is always the one shown at the top of the status list,
            // make sure that the we sort first on priority, then reverse the list so that same-priority status items remained sorted by the alerts
            printerStatus.StatusList.Reverse();
            // The comparison looks at Priority only, so ImageIndex and text play no part in the
            // order.
            printerStatus.StatusList.Sort(delegate (PrinterStatusData.StatusItem s1, PrinterStatusData.StatusItem s2)
            { return s1.Priority.CompareTo(s2.Priority); });

            return printerStatus;
        }

        /// <summary>
        /// Reads the connected IPv4 address without checking the bidi connection first. An
        /// unsupported feature leaves the empty-string default.
        /// </summary>
        public string GetIPAddress()
        {
            string ipAddress = "";
            using (StringFeatureRefClr ipAddressFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.ASSET_NET_CURRENT_TCP_CONNECTED_IPV4_ADDR)) as StringFeatureRefClr)
            {
                ipAddress = ipAddressFeatureRef.GetCurrentStringValue(ipAddress, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
            }

            return ipAddress;
        }

        /// <summary>
        /// The custom accessors skip a handler that is already in the invocation list, so
        /// subscribing the same delegate twice still gives one call per change. Removal is plain
        /// delegate removal.
        /// </summary>
        public event EventHandler DeviceStatusDataChanged
        {
            add
            {
                if (_DeviceStatusDataChanged == null || !_DeviceStatusDataChanged.GetInvocationList().Contains(value))
                {
                    _DeviceStatusDataChanged += value;
                }
            }
            remove
            {
                _DeviceStatusDataChanged -= value;
            }
        }
        private EventHandler _DeviceStatusDataChanged;

        /// <summary>
        /// Uses the same duplicate guard as DeviceStatusDataChanged.
        /// </summary>
        public event EventHandler JobQueueDataChanged
        {
            add
            {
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
        private EventHandler _JobQueueDataChanged;

        /// <summary>
        /// Observer callback for both registered events. The status half runs only for the status
        /// event. The job half runs for any event once job data has been seen, so after the first
        /// job-list event a status change also refreshes jobs. In both halves the cache is dropped
        /// and the event raised only while HasValidBidiData is true, so updates that arrive during
        /// a disconnect keep the old cached lists.
        /// </summary>
        public void ProcessBidiUpdate(ObserverEnumsClr.EventEnum eEvent, ObserverEnumsClr.ObserverPriorityEnum ePriority)
        {
            if (eEvent == ObserverEnumsClr.EventEnum.EVENT_DEVICE_BIDI_STATUS_CHANGED)
            {
                if (HasValidBidiData())
                {
                    // Clear the cache.
                    ClearStatusCache();

                    if (_DeviceStatusDataChanged != null)
                    {
                        // Raised synchronously on the observer's calling thread. Handlers that
                        // call the getters now find null caches and trigger a rebuild from current
                        // data.
                        _DeviceStatusDataChanged(this, EventArgs.Empty);
                    }
                }
            }

            // Only proccess job queue data if the capability tells us to AND the full job list has arrived from the printer.
            // Since the event is delivered to all instances of BidiUtility, we want any overriden instance to ignore the event
            // so that its dependent events like JobQueueDataChanged arent fired.
            if (_jobQueueStatus == JobQueueStatus.HAS_JOB_QUEUE_DATA || (eEvent == ObserverEnumsClr.EventEnum.EVENT_DEVICE_BIDI_JOB_LIST && _jobQueueStatus != JobQueueStatus.JOB_QUEUE_DATA_UNSUPPORTED))
            {
                // This is set before the validity check, so the first job-list event switches the
                // state even if the connection is not active at that moment.
                _jobQueueStatus = JobQueueStatus.HAS_JOB_QUEUE_DATA;

                if (HasValidBidiData())
                {
                    // Clear the cache.
                    ClearJobCache();

                    if (_JobQueueDataChanged != null)
                    {
                        // The job lists were disposed and dropped just above, so handlers must
                        // fetch new lists rather than reuse earlier ones.
                        _JobQueueDataChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without starting anything when a lookup is already running. Otherwise it
        /// arms a one-shot 1.5 s timer and returns the result of starting the lookup. If the lookup
        /// is still running when the timer fires, a progress dialog opens, and a 500 ms poll either
        /// closes it when the lookup ends or cancels the lookup when the user closes the dialog.
        /// </summary>
        public bool LaunchSmartESolutionsWebLink()
        {
            if (_dataModelManager.IsSmartESolutionsThreadActive())
            {
                return false; // Already in progress, return false so the Supplies Screen remains.
            }

            // This timer will show wait cursor only if Spice thread takes more than 1.5s to inilialize.
            var timerLauchProgressDlgCheck = new DispatcherTimer();
            // The parameterless DispatcherTimer uses the current thread's dispatcher, so both Tick
            // handlers, and the dialog they create, run on the thread that called this method.
            timerLauchProgressDlgCheck.Interval = TimeSpan.FromSeconds(1.5);
            timerLauchProgressDlgCheck.Tick += (object s, EventArgs ev) =>
            {
                if (_dataModelManager.IsSmartESolutionsThreadActive())
                {
                    // Spice has started and is in progress, show progress dialog.
                    SmarteSolutionsProgressDlg dlg = new SmarteSolutionsProgressDlg();
                    dlg.Show();

                    // This timer will periodically check for if progress dialog has been canceled by user, accordingly we have to execute cancel protocol.
                    var timerCheckProgress = new DispatcherTimer();
                    // Each tick runs both checks. If the user has closed the dialog and the lookup
                    // has also ended, the cancel call and the close both happen in the same tick.
                    timerCheckProgress.Interval = TimeSpan.FromMilliseconds(500);
                    timerCheckProgress.Tick += (object s2, EventArgs ev2) =>
                    {
                        // User has cancelled the progress dialog, close and cancel Spice URL launch operations.
                        if (!dlg.IsVisible)
                        {
                            // Currently cancel operations upon user cancellation is not supported by Spice, but calling it here will prevent Spice to provide any active URL.
                            _dataModelManager.CancelSmartESolutionsThreadIfActive();
                            timerCheckProgress.Stop();
                        }

                        // When Spice finishes URL lookup close down progress dialog, a watcher in Supplies Screen will launch Spice URL when it is live.
                        if (!_dataModelManager.IsSmartESolutionsThreadActive())
                        {
                            dlg.Close();
                            timerCheckProgress.Stop();
                        }
                    };
                    timerCheckProgress.Start();
                }
                // Stopping after the first tick makes this a one-shot check, whether or not the
                // dialog was shown.
                timerLauchProgressDlgCheck.Stop();
            };

            // The timer starts before the lookup is launched, so the 1.5 s delay is measured from
            // this call.
            timerLauchProgressDlgCheck.Start();

            // Launch Spice URL if not already in progress.
            return _dataModelManager.LaunchSmartESolutionsWebLink();
        }

        /// <summary>
        /// Returns true whenever it finishes. Index positions follow the sorted tray order built by
        /// InitializeLoadedStocks.
        /// </summary>
        public bool TakeAction(ActionData actionData)
        {
            int index = actionData.Index;

            // Index must point into the list last returned by GetLoadedStocks. A status update
            // nulls _loadedStocks, which GetLoadedStocks rebuilds here. A missing list or an
            // out-of-range index throws here.
            LoadedStockData data = GetLoadedStocks()[index];

            // The values are written into the transaction that is currently open, and this method
            // closes it with true once the mass set has ended.
            using (TransactionRefClr transaction = _uiServices.GetTransactionServices().GetOpenTransactionRefClr())
            {
                // Do a mass set for performance.
                _uiServices.GetTransactionServices().BeginMassSet();

                // Set the Media Size.
                using (OptionFeatureRefClr optionFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_MP_SELECTED)) as OptionFeatureRefClr)
                {
                    // The size goes to PAPER_SIZE_TRAY_MP_SELECTED, while the type and color below
                    // go to the PAPER_SIZE_TRAY_MEDIA sub-features.
                    optionFeatureRef.SetCurrentOptionValue(data.Size);
                }

                using (OptionFeatureRefClr optionFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_MEDIA, DataModelIdsClr.FeatureEnum.XSTMEDIA_TYPE)) as OptionFeatureRefClr)
                {
                    optionFeatureRef.SetCurrentOptionValue(data.Type);
                }

                // May be null which means the data doesnt exist in this tray.
                if (data.Color != null)
                {
                    // InitializeLoadedStocks passes null instead of BIDI_NOT_SATISFIED, so a color
                    // is written only when the tray reported a real one.
                    using (OptionFeatureRefClr optionFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_MEDIA, DataModelIdsClr.FeatureEnum.XSTMEDIA_COLOR)) as OptionFeatureRefClr)
                    {
                        optionFeatureRef.SetCurrentOptionValue(data.Color.Value);
                    }
                }

                // Close the transaction.
                _uiServices.GetTransactionServices().EndMassSet();
                transaction.Close(true);
            }

            return true;
        }

        /// <summary>
        /// Runs once, at construction, and decides whether job data will ever be processed; nothing
        /// here evaluates it again later.
        /// </summary>
        private void InitializeJobQueueStatus()
        {
            // If the BELMEREN capability is present, or Legacy Bidi Job Status is available then allow job queue data
            if (_dataModelManager.GetProductDataUtility().GetBelmerenCapabilityFromProductData() || _dataModelManager.GetProductDataUtility().IsLegacyBidiJobStatusSupported())
            {
                _jobQueueStatus = JobQueueStatus.WAITING_FOR_JOB_QUEUE_DATA;
            }
            else
            {
                _jobQueueStatus = JobQueueStatus.JOB_QUEUE_DATA_UNSUPPORTED;
            }
        }

        /// <summary>
        /// Fetches the connection feature ref once and then reads its current value on each call.
        /// Returns true only for BIDI_ACTIVE. An unsupported connection feature returns false and
        /// leaves _bidiStatus unchanged.
        /// </summary>
        private bool HasValidBidiData()
        {
            if (_deviceConnectionFeatureRef == null)
            {
                // Fetch the feature ref value the first time thru.
                _deviceConnectionFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FACTORY_DEVICE_CONNECTION)) as OptionFeatureRefClr;
            }

            if (_deviceConnectionFeatureRef.IsSupported())
            {
                _bidiStatus = _deviceConnectionFeatureRef.GetCurrentOptionValue(ValueEnum.BIDI_NOT_SATISFIED);
            }
            else
            {
                return false;
            }

            return (_bidiStatus == ValueEnum.BIDI_ACTIVE);
        }

        /// <summary>
        /// Drops only the tray and toner caches. The job lists have their own clear method because
        /// they hold disposable JobData.
        /// </summary>
        private void ClearStatusCache()
        {
            _loadedStocks = null;
            _tonerData = null;
        }

        /// <summary>
        /// Disposes each JobData before dropping the lists. A list that a caller still holds from
        /// an earlier GetJobQueue or GetCompletedJobs call therefore contains disposed objects
        /// after a job update.
        /// </summary>
        private void ClearJobCache()
        {
            if (_completedJobs != null)
            {
                foreach (JobData completedJob in _completedJobs)
                {
                    completedJob.Dispose();
                }
                _completedJobs = null;
            }

            if (_jobQueue != null)
            {
                foreach (JobData job in _jobQueue)
                {
                    job.Dispose();
                }
                _jobQueue = null;
            }
        }

        /// <summary>
        /// Builds one LoadedStockData per tray whose status is among the supported reported index
        /// status values, in the order given by TraySorterUtility. An empty result leaves
        /// _loadedStocks null instead of storing an empty list.
        /// </summary>
        private void InitializeLoadedStocks()
        {
            if (!HasValidBidiData())
            {
                return;
            }

            List<LoadedStockData> list = new List<LoadedStockData>();

            FeatureIdentifierClr trayListFeatureId = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST);
            if (_dataModelManager.GetDataModelManagerClr().IsSpecified(trayListFeatureId))
            {
                // The supported values of this option act as the set of acceptable tray statuses
                // that the loop below tests each tray against.
                List<ValueEnum> supportedTrayIndexStatus = null;
                using (OptionFeatureRefClr trayIndexStatus = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_MEDIA, DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST_REPORTED_INDEX_STATUS)) as OptionFeatureRefClr)
                {
                    supportedTrayIndexStatus = trayIndexStatus.GetSupportedOptionValues();
                }

                //Get the Sorted of Tray List
                TraySorterUtility traySorter = new TraySorterUtility(_dataModelManager.GetFeatureManagerProvider(), _dataModelManager.GetDataModelFeatureServices());
                List<UInt32> trayFeatureArrayIndex = traySorter.GetSortedTrayList(true);

                for (int traySortedIndex = 0; traySortedIndex < trayFeatureArrayIndex.Count; ++traySortedIndex)
                {
                    // currentIndex is the tray's position in PAPER_SIZE_TRAY_LIST. traySortedIndex
                    // only fixes the output order, which is the order that TakeAction's index
                    // relies on.
                    uint currentIndex = trayFeatureArrayIndex[traySortedIndex];
                    ValueEnum trayStatus = ValueEnum.BIDI_NOT_SATISFIED;

                    using (OptionFeatureRefClr trayIndexStatus = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST, currentIndex, DataModelIdsClr.FeatureEnum.LIST_INDEX_STATUS)) as OptionFeatureRefClr)
                    {
                        trayStatus = trayIndexStatus.GetCurrentOptionValue(trayStatus);
                    }

                    // Check for bad trays.
                    if (supportedTrayIndexStatus.Contains(trayStatus))
                    {
                        ValueEnum mediaFamily = ValueEnum.BIDI_NOT_SATISFIED;
                        using (OptionFeatureRefClr mediaFamilyFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST, currentIndex, DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_MEDIA, ObbeNo.DataModelIdsClr.FeatureEnum.XSTMEDIA_FAMILY)) as OptionFeatureRefClr)
                        {
                            mediaFamily = mediaFamilyFeatureRef.GetCurrentOptionValue(mediaFamily);
                        }

                        ValueEnum mediaType = ValueEnum.BIDI_NOT_SATISFIED;
                        using (OptionFeatureRefClr mediaTypeFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST, currentIndex, DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_MEDIA, ObbeNo.DataModelIdsClr.FeatureEnum.XSTMEDIA_TYPE)) as OptionFeatureRefClr)
                        {
                            mediaType = mediaTypeFeatureRef.GetCurrentOptionValue(mediaType);
                        }

                        ValueEnum? mediaColor = null;
                        using (OptionFeatureRefClr mediaColorFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST, currentIndex, DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_MEDIA, DataModelIdsClr.FeatureEnum.XSTMEDIA_COLOR)) as OptionFeatureRefClr)
                        {
                            if (mediaColorFeatureRef.IsSupported())
                            {
                                mediaColor = mediaColorFeatureRef.GetCurrentOptionValue(ObbeNo.DataModelIdsClr.ValueEnum.BIDI_NOT_SATISFIED);
                            }
                        }

                        // Defaults to 100 when the tray level feature is unsupported.
                        int TRAY_LEVEL = 100;
                        using (IntegerFeatureRefClr ibTrayLevelFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST, currentIndex, DataModelIdsClr.FeatureEnum.PS_SLI_TRAY_LEVEL)) as IntegerFeatureRefClr)
                        {
                            TRAY_LEVEL = ibTrayLevelFeatureRef.GetCurrentIntegerValue(TRAY_LEVEL, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                        }

                        ValueEnum trayUnitTerm = ValueEnum.BIDI_NOT_SATISFIED;
                        using (OptionFeatureRefClr ibTrayUnitTermFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST, currentIndex, DataModelIdsClr.FeatureEnum.PS_SLI_TRAY_UNIT_TERM)) as OptionFeatureRefClr)
                        {
                            trayUnitTerm = ibTrayUnitTermFeatureRef.GetCurrentOptionValue(trayUnitTerm, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                        }

                        // -1 is Unknown and -2 is no levels for OHCF with no sensors, set it to 0
                        if (trayUnitTerm == ValueEnum.TRAY_UNIT_TERM_IBV || trayUnitTerm == ValueEnum.TRAY_UNIT_TERM_WEIGHT)
                        {
                            // IBV and weight unit terms always report 101, whatever level was
                            // read.
                            TRAY_LEVEL = 101;
                        }

                        // For example, level -1 with ABSENT_LEVEL becomes 100 and level -2 with
                        // ABSENT_LEVEL becomes 0. The same raw values with any other unit term are
                        // passed on unchanged.
                        if (TRAY_LEVEL == -1 && trayUnitTerm == ValueEnum.TRAY_UNIT_TERM_ABSENT_LEVEL)
                        {
                            TRAY_LEVEL = 100;
                        }
                        else if (TRAY_LEVEL == -2 && trayUnitTerm == ValueEnum.TRAY_UNIT_TERM_ABSENT_LEVEL)
                        {
                            TRAY_LEVEL = 0;
                        }

                        // Need to keep the size display string fetched for now instead of it being part of DataModel.
                        LoadedStockData loadedStockData = null;
                        // A BIDI_NOT_SATISFIED color from a supported feature is treated like an
                        // unsupported one, so both cases end up as a null color.
                        if (mediaColor != null && mediaColor != ObbeNo.DataModelIdsClr.ValueEnum.BIDI_NOT_SATISFIED)
                        {
                            loadedStockData = new LoadedStockData(_dataModelManager,
                                _uiServices,
                                TRAY_LEVEL,
                                trayStatus,
                                mediaFamily,
                                _isSizeDisplayStringDataInDataModel,
                                mediaType,
                                mediaColor);
                        }
                        else
                        {
                            loadedStockData = new LoadedStockData(_dataModelManager,
                                _uiServices,
                                TRAY_LEVEL,
                                trayStatus,
                                mediaFamily,
                                _isSizeDisplayStringDataInDataModel,
                                mediaType,
                                null);
                        }

                        list.Add(loadedStockData);
                    }
                }
            }

            if (list.Count > 0)
            {
                _loadedStocks = list;
            }
        }

        /// <summary>
        /// Fills both lists from PRINTER_JOB_LIST in device order and sorts each job into one list
        /// by its status. When bidi data is invalid both fields are left untouched; when the job
        /// list is not specified they are left as empty lists.
        /// </summary>
        private void InitializeJobs()
        {
            if (!HasValidBidiData())
            {
                return;
            }

            _jobQueue = new List<JobData>();
            _completedJobs = new List<JobData>();

            FeatureIdentifierClr printerJobFeatureId = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINTER_JOB_LIST);

            if (_dataModelManager.GetDataModelFeatureServices().IsSpecified(printerJobFeatureId))
            {
                uint stateCount = 0;
                using (ListOfValuesRefClr printerJobList = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(printerJobFeatureId) as ListOfValuesRefClr)
                {
                    stateCount = printerJobList.GetNumberOfListOfValuesItems();
                }

                for (uint printerJobListIdx = 0; printerJobListIdx < stateCount; ++printerJobListIdx)
                {
                    string name = null;
                    using (FeatureIdentifierClr nameIden
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINTER_JOB_LIST, printerJobListIdx, DataModelIdsClr.FeatureEnum.PRINTER_JOB_NAME))
                    using (StringFeatureRefClr nameFeature = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(nameIden) as StringFeatureRefClr)
                    {
                        // An unsupported name yields the default, and an empty reported name is
                        // replaced by the same text.
                        name = nameFeature.GetCurrentStringValue(TextResources.TextResources.IDS_UNKNOWN_JOB_NAME, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                        if (name.Length < 1)
                        {
                            name = TextResources.TextResources.IDS_UNKNOWN_JOB_NAME;
                        }
                    }

                    string jobSender = null;
                    using (FeatureIdentifierClr jobSenderIden
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINTER_JOB_LIST, printerJobListIdx, DataModelIdsClr.FeatureEnum.PRINTER_JOB_IMPOSER))
                    using (StringFeatureRefClr jobSenderFeature = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(jobSenderIden) as StringFeatureRefClr)
                    {
                        jobSender = jobSenderFeature.GetCurrentStringValue(TextResources.TextResources.IDS_UNKNOWN_USER, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                        if (jobSender.Length < 1)
                        {
                            jobSender = TextResources.TextResources.IDS_UNKNOWN_USER;
                        }
                    }

                    // Defaults to 1 when the id feature is unsupported, so jobs without ids all
                    // share id 1.
                    int jobId = 1;
                    using (FeatureIdentifierClr jobIdFeature
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINTER_JOB_LIST, printerJobListIdx, DataModelIdsClr.FeatureEnum.PRINTER_JOB_ID))
                    using (IntegerFeatureRefClr jobIdFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(jobIdFeature) as IntegerFeatureRefClr)
                    {
                        jobId = jobIdFeatureRef.GetCurrentIntegerValue(1, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                    }

                    UtcTimeClr queuedTime = null;
                    using (FeatureIdentifierClr queuedTimeFeature
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINTER_JOB_LIST, printerJobListIdx, DataModelIdsClr.FeatureEnum.PRINTER_JOB_QUEUED_TIME_ABSENT_CONDITION))
                    using (DateTimeFeatureRefClr queuedTimeFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(queuedTimeFeature) as DateTimeFeatureRefClr)
                    {
                        // The returned time is kept only when flagged genuine. Otherwise it is
                        // disposed and set to null, so no non-genuine time reaches JobData.
                        bool genuine = false;
                        queuedTime = queuedTimeFeatureRef.GetCurrentDateTimeValue(ref genuine, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                        if (!genuine && queuedTime != null)
                        {
                            queuedTime.Dispose();
                            queuedTime = null;
                        }
                    }

                    UtcTimeClr firstJobCompletionTime = null;
                    string completionTimeString = "";
                    using (FeatureIdentifierClr completionTimeFeature
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINTER_JOB_LIST, printerJobListIdx, DataModelIdsClr.FeatureEnum.PRINTER_SUB_JOB_COMPLETION_TIME_ABSENT_CONDITION))
                    using (DateTimeFeatureRefClr completionTimeFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(completionTimeFeature) as DateTimeFeatureRefClr)
                    {
                        // A genuine completion time is both kept and formatted with "%x %X" into
                        // completionTimeString. Otherwise the string stays empty and the time is
                        // disposed and set to null.
                        bool genuine = false;
                        firstJobCompletionTime = completionTimeFeatureRef.GetCurrentDateTimeValue(ref genuine, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                        if (genuine)
                        {
                            completionTimeString = firstJobCompletionTime.FormatTimeInCurrentTimeZone("%x %X");
                        }
                        else if (firstJobCompletionTime != null)
                        {
                            firstJobCompletionTime.Dispose();
                            firstJobCompletionTime = null;
                        }
                    }

                    ValueEnum jobStatus = ValueEnum.BIDI_NOT_SATISFIED;
                    using (FeatureIdentifierClr jobStatusFeature
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINTER_JOB_LIST, printerJobListIdx, DataModelIdsClr.FeatureEnum.PRINTER_JOB_STATUS))
                    using (OptionFeatureRefClr jobStatusFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(jobStatusFeature) as OptionFeatureRefClr)
                    {
                        jobStatus = jobStatusFeatureRef.GetCurrentOptionValue(jobStatus, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                    }

                    List<ValueEnum> reasonsList = null;
                    using (FeatureIdentifierClr statusReasonsIden
                        = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRINTER_JOB_LIST, printerJobListIdx, DataModelIdsClr.FeatureEnum.PRINTER_JOB_STATUS_REASONS))
                    using (ListOfOptionsFeatureRefClr statusReasons = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(statusReasonsIden) as ListOfOptionsFeatureRefClr)
                    {
                        // This single-entry default list is what GetPrinterStatus's jam check
                        // recognizes as "no reasons reported".
                        List<ValueEnum> defaultReasonValue = new List<ValueEnum>();
                        defaultReasonValue.Add(ValueEnum.BIDI_NOT_SATISFIED);

                        reasonsList = statusReasons.GetCurrentListOfOptionsValue(defaultReasonValue, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                    }

                    // The JobData is owned by whichever list it joins and is disposed later by
                    // ClearJobCache.
                    JobData job = new JobData(name, jobSender, jobStatus, reasonsList, jobId, queuedTime, completionTimeString, firstJobCompletionTime);

                    switch (jobStatus)
                    {
                        // ABORTED, CANCELED, COMPLETED, COMPLETED_WITH_WARNINGS
                        case ValueEnum.BIDI_JOB_ABORTED:
                        case ValueEnum.BIDI_JOB_CANCELED:
                        case ValueEnum.BIDI_JOB_COMPLETED:
                        case ValueEnum.BIDI_JOB_COMPLETED_WITH_WARNINGS:
                            _completedJobs.Add(job);
                            break;

                        // Every other status, including the BIDI_NOT_SATISFIED default for an
                        // unreadable status, counts as an active queued job.
                        default:
                            _jobQueue.Add(job);
                            break;
                    }
                }
            } // Validate Job List Feature
        }

        /// <summary>
        /// Collects cartridge levels by supply color into one black value and optional cyan,
        /// magenta and yellow values. A color with no cartridge stays null. If two cartridges
        /// report plain black, cyan, magenta or yellow, the later index wins.
        /// </summary>
        private void InitializeTonerData()
        {
            if (!HasValidBidiData())
            {
                return;
            }

            FeatureIdentifierClr tonerListFeatureId = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.TONER_CARTRIDGE_LIST);
            if (_dataModelManager.GetDataModelFeatureServices().IsSpecified(tonerListFeatureId))
            {
                int cumulativeTonerLevel = 0;
                int? cyan = null;
                int? magenta = null;
                int? yellow = null;

                int combinedBlackLevels = 0;

                uint stateCount = 0;
                using (ListOfValuesRefClr tonerList = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(tonerListFeatureId) as ListOfValuesRefClr)
                {
                    stateCount = tonerList.GetNumberOfListOfValuesItems();
                }

                for (uint tonerListIndex = 0; tonerListIndex < stateCount; ++tonerListIndex)
                {
                    ValueEnum materialColor = ValueEnum.BIDI_NOT_SATISFIED;
                    using (OptionFeatureRefClr materialColorFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.TONER_CARTRIDGE_LIST, tonerListIndex, DataModelIdsClr.FeatureEnum.XSTCARTRIDGE_STANDARD_SUPPLY_COLOR)) as OptionFeatureRefClr)
                    {
                        materialColor = materialColorFeatureRef.GetCurrentOptionValue(materialColor);
                    }

                    // The default of 100 applies when the cartridge level feature is unsupported.
                    int level = 100;
                    using (IntegerFeatureRefClr levelFeatureRef = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.TONER_CARTRIDGE_LIST, tonerListIndex, DataModelIdsClr.FeatureEnum.XSTCARTRIDGE_LEVEL)) as IntegerFeatureRefClr)
                    {
                        level = levelFeatureRef.GetCurrentIntegerValue(level, FeatureRefClr.UnsupportedFeatureAssertEnumClr.UFM_CONTINUE);
                    }

                    switch (materialColor)
                    {
                        case DataModelIdsClr.ValueEnum.SUPPLY_COLOR_BLACK:
                            cumulativeTonerLevel = level;
                            break;
                        case DataModelIdsClr.ValueEnum.SUPPLY_COLOR_BLACK_MATTE:
                        case DataModelIdsClr.ValueEnum.SUPPLY_COLOR_BLACK_PHOTO:
                            combinedBlackLevels += level;
                            break;
                        case DataModelIdsClr.ValueEnum.SUPPLY_COLOR_CYAN:
                            cyan = level;
                            break;
                        case DataModelIdsClr.ValueEnum.SUPPLY_COLOR_MAGENTA:
                            magenta = level;
                            break;
                        case DataModelIdsClr.ValueEnum.SUPPLY_COLOR_YELLOW:
                            yellow = level;
                            break;
                        default:
                            break;
                    }
                }

                // Calculate the cumulative level if there are any supply levels.
                if (combinedBlackLevels > 0)
                {
                    // Matte and photo black override a plain black level with their integer
                    // average. For example, 60 and 41 give 101 / 2 = 50. If both are 0, the sum
                    // fails the test and the plain black level, or 0, is kept.
                    cumulativeTonerLevel = combinedBlackLevels / 2;
                }

                _tonerData = new TonerData(cumulativeTonerLevel, cyan, magenta, yellow);
            } // Validie Toner List Feature
        }

        /// <summary>
        /// Returns true on the first of three checks that matches, tested in this order: service
        /// access mode control is restricted, job finishing is disabled, or every meaningful
        /// reported index status option is restricted.
        /// </summary>
        private bool IsPrintingRestricted()
        {
            // Firstly Determine by checking the Device's Restricted Service Access Modes
            if (_dataModelManager.GetFeatureManagerProvider()
                .IsSupported(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.SERVICE_ACCESS_MODE)))
            {
                List<OptionWithStateCS> serviceAccessModeStateInfo = null;
                using (OptionFeatureRefClr serviceAccessMode =
                    (_dataModelManager.GetDataModelManagerClr()
                        .GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.SERVICE_ACCESS_MODE)) as
                        OptionFeatureRefClr))
                {
                    serviceAccessModeStateInfo = serviceAccessMode.GetOptionStateInformation();
                }

                int restrictedCount = serviceAccessModeStateInfo.Count;
                for (int j = 0; j < restrictedCount; j++)
                {
                    OptionWithStateCS element = serviceAccessModeStateInfo[j];
                    // Check if Restriced Value is Present and is Supported and also true
                    if (ValueEnum.BIDI_SERVICE_ACCESS_MODE_CONTROL == element.Value && element.IsRestricted)
                    {
                        // Only BIDI_SERVICE_ACCESS_MODE_CONTROL counts; any other restricted mode
                        // does not make this check true.
                        return true;
                    }
                }
            }

            // Secondly Determine who paused the Printers.
            using (OptionFeatureRefClr jobPrinting = _dataModelManager.GetDataModelManagerClr().GetFeatureRefClr(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.JOB_FINISHING_STATE)) as OptionFeatureRefClr)
            {
                // An unsupported finishing state skips this check; the code does not treat it as
                // restricted.
                if (jobPrinting.IsSupported())
                {
                    ValueEnum finishingState = jobPrinting.GetCurrentOptionValue(ValueEnum.BIDI_NOT_SATISFIED);
                    if (finishingState == ValueEnum.JOB_FINISHING_DISABLED)
                    {
                        return true;
                    }
                }
            }

            //Thirdly  Restricted options to be applied, list should be empty if everything is set to registered. 
            if (_dataModelManager.GetFeatureManagerProvider()
                .IsSupported(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST_REPORTED_INDEX_STATUS)))
            {
                List<OptionWithStateCS> appRights = null;
                using (
                    OptionFeatureRefClr swAppRights =
                        _dataModelManager.GetDataModelManagerClr()
                            .GetFeatureRefClr(
                                new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.PAPER_SIZE_TRAY_LIST_REPORTED_INDEX_STATUS)) as
                            OptionFeatureRefClr)
                {
                    appRights = swAppRights.GetOptionStateInformation();
                }

                int prmCount = appRights.Count;
                // For example, states [BIDI_NOT_SATISFIED, A restricted] give true, [A restricted,
                // B unrestricted] give false, and an empty list gives false. A list holding only
                // BIDI_NOT_SATISFIED also gives true, because that value is skipped and
                // foundContents keeps its initial value.
                bool foundContents = (prmCount > 0);
                for (int j = 0; j < prmCount; j++)
                {
                    OptionWithStateCS element = appRights[j];
                    ValueEnum regValue = element.Value;

                    // BIDI_NOT_SATISFIED is just the default option value so be sure to dont count it as a restricted value
                    if (regValue != DataModelIdsClr.ValueEnum.BIDI_NOT_SATISFIED && !element.IsRestricted)
                    {
                        foundContents = false; // Only one unrestricted option makes it false.
                        break;
                    }
                }

                if (foundContents)
                {
                    return true;
                }
            }
            return false;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the cached JobData objects, the cached connection feature ref and both observer
        /// registrations made in the constructor.
        /// </summary>
        public void Dispose()
        {
            ClearJobCache();

            if (_deviceConnectionFeatureRef != null)
            {
                _deviceConnectionFeatureRef.Dispose();
            }

            if (_deviceStatusEventObserver != null)
            {
                _deviceStatusEventObserver.Dispose();
            }

            if (_jobStatusEventObserver != null)
            {
                _jobStatusEventObserver.Dispose();
            }
        }

        #endregion IDisposable Members
    }
}
