/*
 * Runs a WPF process in one of two modes chosen from the command line. With "-id" and a job id, it
 * tracks print jobs on one queue without a window and raises toast notifications as bidi job and
 * device status updates arrive. Otherwise it opens a status window for a queue and lets the user
 * switch queues. In both modes a named EventWaitHandle lets only the first launch continue, per
 * queue for tracking and per package for the window, and a later launch hands its request to that
 * instance through InterWindowMessaging and exits. Queue contexts arrive through
 * PrinterExtensionManager callbacks that fill _pQueueContext and signal queueHandleObtainedEvent
 * while OnStartup waits up to a minute; a JTDataModelManager is then built over the context, and
 * CloseApplication tears everything down, UI first and execution context last, before shutting
 * down.
 */
using System;
using System.IO;
using System.Windows;
using System.Security;
using System.Threading;
using System.Reflection;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using System.Windows.Media;
using System.Windows.Resources;

using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;

using CoreInterop;
using ObbeNo;
using static ObbeNo.ObserverEnumsClr;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;

using VoyagerDesktopUIServices;
using VoyagerDesktopUtilities;
using TextResources = VoyagerDesktopUIServices.TextResources;
namespace JobTracker
{
    public partial class JobTrackerApplication : Application, IInterWindowMessagingApp
    {
        /// <summary>
        /// Static auto-reset event that the queue enumeration callbacks set once the wanted queue
        /// context is known; OnStartup blocks on it for at most 60000 ms. Being auto-reset, one Set
        /// releases exactly one wait and the event then returns to unsignaled.
        /// </summary>
        private static EventWaitHandle queueHandleObtainedEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Named event whose creation decides which process keeps running; it is held in a static
        /// field for the whole process so the named handle stays open and later launches find it
        /// already existing.
        /// </summary>
        private static EventWaitHandle eventPreventMultiupleInstance = null;

        /// <summary>
        /// Tab identifier passed to job toasts; LaunchToastNotification forwards it as the third
        /// argument when relaunching, and OnStartup reads that argument as the starting tab in
        /// window mode.
        /// </summary>
        private const string JOBS_PARAMETER_DESIGNATION = "status-job-queue-tab";

        /// <summary>
        /// Execution context that spans the life of the current queue: created in OnStartup,
        /// replaced in InitializeForNewQueue when the queue changes, and disposed in
        /// CloseApplication.
        /// </summary>
        private ObrefenExecutionContext _appObrefenExecutionContext;
        private IDataModelManager _dataModelManager;
        private IPresentationProvider _presentationProvider;
        private JTUIManager _uiManager;
        /// <summary>
        /// Set by OnOk and OnCancel so that a later OnClose returns without calling OnCancel on the
        /// data model a second time.
        /// </summary>
        private bool _userClickedOkOrCancel;
        /// <summary>
        /// Set by the first unhandled exception; both unhandled-exception handlers return at once
        /// while it is true.
        /// </summary>
        private bool _isExitingWithException;
        /// <summary>
        /// Context of the queue being shown or tracked. Written by the enumeration callbacks and by
        /// InitializeForNewQueue; null until a matching queue is found.
        /// </summary>
        private IPrinterExtensionContext _pQueueContext;
        private QueueManager _queueManager;
        private JobTrackerWindow _mainWindow;
        private InterWindowMessaging _messagingObject;
        private QueuePropertyBag _queuePropertyBag;
        private EventObserverClr _bidiJobStatusUpdateEventObserver;
        private EventObserverClr _bidiDeviceStatusUpdateEventObserver;
        private TelemetryUtility _Telemetry;
        private string _strProductModel;
        /// <summary>
        /// Records "Ok", "Close" or "Cancel" depending on which handler closed the application.
        /// </summary>
        private string _strButtonPressedToCloseApp;
        /// <summary>
        /// Driver id from the command line or the native default-queue lookup; Guid.Empty after
        /// that lookup makes OnStartup shut down. It is also passed back when a toast relaunches
        /// the status window.
        /// </summary>
        private Guid _mstrPrinterDriverId;
        /// <summary>
        /// Tracking-mode idle timer: started at 10 minutes in OnStartup, restarted on each
        /// AddNewJobToQueue, and its Tick closes the application. It stays null in window mode.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _JobTrackerAutoShutdownTimer;
        /// <summary>
        /// Stopwatch starts at the top of OnStartup; the profiler records begin and end marks of
        /// window-mode startup.
        /// </summary>
        private EventProfiler _profiler = new EventProfiler();
        private Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Jobs this tracker still waits on. Added at startup and by AddNewJobToQueue, removed in
        /// ProcessBidiUpdate when a job reaches a final state; the application closes when the list
        /// becomes empty.
        /// </summary>
        private List<JobToTrack> _JobsToTrack = new List<JobToTrack>();
        /// <summary>
        /// Tab to open when the window is built or rebuilt; set from the command line or
        /// BringQueueToFront and cleared right after each InitializeApplication so it applies once.
        /// </summary>
        private string _sStartingTabUIDataName = "";
        /// <summary>
        /// The four notification settings start at their OFF values and are overwritten during
        /// tracking-mode startup only when the data model returns an option manager for the
        /// feature.
        /// </summary>
        private ValueEnum _NotifyForCompletedJobs = ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_COMPLETE_JOBS_OFF;
        private ValueEnum _NotifyForCompletedButAlteredJobs = ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_INCOMPLETE_ALTERED_JOBS_OFF;
        private ValueEnum _NotifyForFailedJobs = ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS_OFF;
        private ValueEnum _AlertToneSetting = ValueEnum.V_DEVICE_STATUS_ALERT_TONE_OFF;

        /// <summary>
        /// Signature of the native export that writes a comma-separated list of driver GUIDs for
        /// lpPath into szResults, with iSize giving the buffer capacity; an empty result makes
        /// InitializeQueues fall back to _mstrPrinterDriverId.
        /// </summary>
        delegate void
            GetAllV4InstalledQueueDriverGuidsAssociatedWithPathDelegate([In][MarshalAs(UnmanagedType.LPWStr)] string lpPath,
                                                                        [Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder szResults,
                                                                        [In] int iSize);

        /// <summary>
        /// Signature of the native export used when fewer than two arguments are given; a nonzero
        /// return is treated as success, after which sbQueueName and sbPrinteDriverID hold the
        /// queue name and a GUID string.
        /// </summary>
        private delegate uint
            TryGetDefaultOrFallbackSupportedVoyagerQueueDelegate([In][MarshalAs(UnmanagedType.LPWStr)] string lpAppPath,
                                                                     [Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder sbQueueName,
                                                                     [Out][MarshalAs(UnmanagedType.LPWStr)] StringBuilder sbPrinteDriverID);

        /// <summary>
        /// A false result from the data model's OnOk means the commit was refused, so the window is
        /// shown again and the app stays open. On success the flag stops OnClose from cancelling
        /// afterwards. Any exception, including one from CloseApplication inside the try, goes to
        /// HandleOkProcessingException, which shows an error box and then takes the cancel path.
        /// </summary>
        public void OnOk()
        {
            try
            {
                using (new ObrefenExecutionContext(ExecutionContextEnum.EC_OnOk,
                                                 ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource))
                {
                    // Hidden first so the window is not visible while the data model commits.
                    _uiManager.HideMainWindow();

                    if (!_dataModelManager.OnOk())
                    {
                        _uiManager.UnhideMainWindow();
                        return;
                    }

                    _strButtonPressedToCloseApp = "Ok";
                    _userClickedOkOrCancel = true;
                }

                CloseApplication();
            }
            catch (Exception e)
            {
                HandleOkProcessingException(e);
                return;
            }
        }

        /// <summary>
        /// Window-close handler: does nothing if Ok or Cancel already ran; otherwise discards
        /// changes like OnCancel but records "Close".
        /// </summary>
        public void OnClose()
        {
            if (!_userClickedOkOrCancel)
            {
                using (new ObrefenExecutionContext(ExecutionContextEnum.EC_OnClose,
                                                 ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource))
                {
                    _uiManager.HideMainWindow();

                    // Changes made in the window are dropped, as on Cancel.
                    _dataModelManager.OnCancel();

                    _strButtonPressedToCloseApp = "Close";
                }

                CloseApplication();
            }
        }

        /// <summary>
        /// Discards pending changes through the data model and closes. Unlike OnClose it has no
        /// guard, so it also runs when reached from HandleExceptionAndExitApplication after a
        /// failed Ok.
        /// </summary>
        public void OnCancel()
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_OnCancel,
                                             ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource))
            {
                _uiManager.HideMainWindow();

                _dataModelManager.OnCancel();

                _strButtonPressedToCloseApp = "Cancel";
                _userClickedOkOrCancel = true;
            }

            CloseApplication();
        }

        /// <summary>
        /// Entry point for a second window-mode launch. The work is posted to the dispatcher so the
        /// combo box and window are touched on the UI thread whatever thread the call arrives on.
        /// </summary>
        public void BringQueueToFront(string sQueueName, string sStartingTab)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Queue already showing: only switch tab, and only when one was requested; with an
                // empty tab the window is left as it is, not even activated.
                if (_mainWindow.QueueComboBox.SelectedItem as string == sQueueName)
                {
                    if (sStartingTab != "")
                    {
                        _uiManager.SwitchTab(sStartingTab);
                        _mainWindow.Activate();
                    }

                    return;
                }

                // For another queue the tab is parked in _sStartingTabUIDataName before the
                // selection changes, so InitializeForNewQueue can open the rebuilt window on it
                // and then clear it.
                _sStartingTabUIDataName = sStartingTab;
                _mainWindow.QueueComboBox.SelectedItem = sQueueName;
                _mainWindow.Activate();
            }), null);
        }

        /// <summary>
        /// Called when another tracker launch for the same queue forwards its job id. Posting to
        /// the dispatcher keeps the list and timer changes on the UI thread.
        /// </summary>
        public void AddNewJobToQueue(string sJobId)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                _JobsToTrack.Add(new JobToTrack(sJobId));
                // Stop then Start restarts the full 10-minute interval, so the tracker closes 10
                // minutes after the last job was added unless all jobs finish first.
                _JobTrackerAutoShutdownTimer.Stop();
                _JobTrackerAutoShutdownTimer.Start();
            }), null);
        }

        /// <summary>
        /// Picks the mode from e.Args: [0] queue name, [1] driver GUID, then either "-id" plus a
        /// job id for tracking mode or an optional starting tab for window mode. With fewer than
        /// two arguments the native lookup supplies queue and driver. Every failure path calls
        /// Shutdown and returns early.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            //Please keep the following two lines at the top of OnStartup for easy profiling/debugging.
            ObrefenDebug.PromptToAttachDebugger();
            VoyagerRuntimeConfigurationClr.InjectLowLevelFacilitiesIntoDependentComponents();

            TestAutomationSupportClr.RecordPerformanceDataWhenDriverUiRequestedIfAutomationEnabled();

            _stopwatch.Start();
            _profiler.AddEvent("begin OnStartup()");

            base.OnStartup(e);

            // Fewer than two arguments: the queue and driver id come from the native library
            // instead. Any failure in loading, calling or parsing is swallowed, leaving
            // _mstrPrinterDriverId empty so the check below shuts the app down.
            if (e.Args.Length < 2)
            {
                try
                {
                    string sCurrentDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    string sCoreInteropModule = System.IO.Path.Combine(sCurrentDirectory, BuildTimeData.sCoreInteropDll);
                    // The delegate is obtained and called inside the using block that owns the
                    // library.
                    using (UnmanagedLibrary coreInteropLibrary = new UnmanagedLibrary(sCoreInteropModule, true))
                    {
                        TryGetDefaultOrFallbackSupportedVoyagerQueueDelegate TryGetDefaultOrFallbackSupportedVoyagerQueue =
                            coreInteropLibrary.GetUnmanagedFunction<TryGetDefaultOrFallbackSupportedVoyagerQueueDelegate>("TryGetDefaultOrFallbackSupportedVoyagerQueue");
                        
                        string sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        // 256 characters for the queue name and 50 for the driver id, enough for a
                        // 36-character GUID string or 38 with braces.
                        StringBuilder sbQueueName = new StringBuilder(256);
                        StringBuilder sbPrinterDriverId = new StringBuilder(50);
                        // Nonzero means a queue was found; if the GUID string then fails to parse,
                        // mstrQueueName is already set but the id stays empty, and the app still
                        // shuts down below.
                        if (TryGetDefaultOrFallbackSupportedVoyagerQueue(sAppPath, sbQueueName, sbPrinterDriverId) != 0)
                        {
                            mstrQueueName = sbQueueName.ToString();
                            _mstrPrinterDriverId = new System.Guid(sbPrinterDriverId.ToString());
                        }
                    }
                }
                catch
                {
                }

                // Only this branch checks for an empty id; with explicit arguments the Guid
                // constructor either parses args[1] or throws.
                if (_mstrPrinterDriverId == System.Guid.Empty)
                {
                    Application.Current.Shutdown();
                    return;
                }
            }
            else
            {
                // Guid accepts both the bare and the braced form, so the braced argument built by
                // LaunchToastNotification parses here.
                mstrQueueName = e.Args[0];
                _mstrPrinterDriverId = new Guid(e.Args[1]);
            }

            // Created in both modes before the instance check, because a process that finds
            // another instance running needs it to send its request.
            _messagingObject = new InterWindowMessaging(this);

            // Tracking mode: "-id" at index 2 with the job id at index 3. The queue name is
            // converted with ConvertPrinterNameToSafeFileName and used to name both the message
            // channel and the instance event, so there is one tracker per queue.
            if ((e.Args.Length > 2) && (e.Args[2] == "-id"))
            {
                string sWindowsSafeQueueName = VoyagerDesktopUtilities.ConversionUtilities.ConvertPrinterNameToSafeFileName(mstrQueueName);
                string sMessagingId = sWindowsSafeQueueName + "JobTracker";
                string sMutexId = "XrJobTracker#Queue" + sWindowsSafeQueueName;
                
                // The assert states the expectation that "-id" is followed by a job id at index 3.
                ObrefenDebug.Assert((e.Args.Length >= 4),
                                  "Unexpectedly encountered command line parameter that has a 3rd index of -id, but no job id provided?",
                                  "e.Args.Length >= 4");

                string strJobId = e.Args[3];

                _appObrefenExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.EC_JobTrackerApplicationJob, @"{0} Job: {1}", sWindowsSafeQueueName, strJobId, ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);

                using (ObrefenExecutionContext startupContext = new ObrefenExecutionContext(ExecutionContextEnum.EC_CreateExtensionLibraryUsableObject,
                                                                                        ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource))
                {
                    startupContext.AllowContextToBeRemovedOutOfOrder();

                    bool bReachableFromOtherProcess = false;
                    // The out value (createdNew) comes back false when an event with this name
                    // already exists, which means a tracker for this queue is running.
                    eventPreventMultiupleInstance = new System.Threading.EventWaitHandle(false,
                                                                                         System.Threading.EventResetMode.ManualReset,
                                                                                         sMutexId,
                                                                                         out bReachableFromOtherProcess);
                    if (bReachableFromOtherProcess == false)
                    {
                        //Another instance is already running
                        _messagingObject.SendRequestToAddJobToListOfJobsToTrack(sMessagingId, strJobId);

                        // The job id has been handed to the running tracker's listener on
                        // sMessagingId, so this process exits without tracking anything.
                        Application.Current.Shutdown();
                        return;
                    }

                    //This runs whenever the process has started to listen for messages
                    try
                    {
                        // Listening starts before the slow queue lookup, so later launches for
                        // this queue can reach this instance as soon as the name is claimed.
                        _messagingObject.BeginListening(sMessagingId);
                        _JobTrackerAutoShutdownTimer = new System.Windows.Threading.DispatcherTimer();
                        _JobTrackerAutoShutdownTimer.Tick += new EventHandler(_JobTrackerAutoShutdownTimer_Tick);
                        // Idle limit for the tracker; see AddNewJobToQueue for how it is
                        // restarted.
                        _JobTrackerAutoShutdownTimer.Interval = TimeSpan.FromMinutes(10);
                        _JobTrackerAutoShutdownTimer.Start();

                        // The enumeration result arrives through
                        // manager_OnPrinterQueuesEnumeratedForJobTracker, which signals
                        // queueHandleObtainedEvent.
                        PrinterExtensionManager jobtrackmanager = new PrinterExtensionManager();
                        jobtrackmanager.OnPrinterQueuesEnumerated += new EventHandler<PrinterQueuesEnumeratedEventArgs>(manager_OnPrinterQueuesEnumeratedForJobTracker);
                        jobtrackmanager.EnableEvents(_mstrPrinterDriverId);

                        // Waits at most 60000 ms, one minute. The callback sets the event even
                        // when no queue matched, so a null _pQueueContext reaches the next
                        // statement and its exception lands in the catch below, which shuts down.
                        if (queueHandleObtainedEvent.WaitOne(60000) == false)
                        {
                            ObrefenDebug.Assert(false,
                                              "1 minute timeout while waiting for context object to load up for printer queue, exiting JobTrackerApplication",
                                              "false");

                            Application.Current.Shutdown();
                            return;
                        }

                        // Same context information that InitializeApplication adds in window mode:
                        // queue name, driver type, product names and PDL string read from the
                        // driver properties.
                        ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_QueueName, _pQueueContext.Queue.Name,
                                                                    ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
                        ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryDriverType, "v4-driver",
                                                                    ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
                        ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.EC_TelemetryDriverClass);

                        ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryProductNickname, ProductDataUtility.GetInternalProductName(_pQueueContext.DriverProperties),
                                                                    ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
                        ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryProductName, ProductDataUtility.GetProductModelName(_pQueueContext.DriverProperties),
                                                                    ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
                        ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryPdlString, ValueIdClr.GetCpssStringFromValueEnum((ValueEnum)ProductDataUtility.GetPdl(_pQueueContext.DriverProperties)),
                                                                    ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);

                        _queuePropertyBag = new QueuePropertyBag(_pQueueContext.Queue);

                        // The launching job is the first tracked job; more arrive through
                        // AddNewJobToQueue.
                        _JobsToTrack.Add(new JobToTrack(strJobId));
                        // Window mode passes -1 as the last argument; the tracker passes 5000.
                        _dataModelManager = new JTDataModelManager(_pQueueContext.DriverProperties,
                                                                               _pQueueContext.UserProperties,
                                                                               _queuePropertyBag,
                                                                               _pQueueContext.Queue,
                                                                               mstrQueueName,
                                                                               5000);

                        // Initialize runs before the feature managers are queried below.
                        _dataModelManager.Initialize();

                        // Each setting keeps its OFF default when GetOptionFeatureManager returns
                        // null; ProcessBidiUpdate and LaunchToastNotification read these four
                        // fields later.
                        IFeatureManagerProvider managerProvider = _dataModelManager.GetFeatureManagerProvider();

                        IOptionFeatureManager ofm = managerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_NOTIFY_FOR_COMPLETED_JOBS));
                        if (ofm != null)
                        {
                            _NotifyForCompletedJobs = ofm.GetCurrentValue();
                        }

                        ofm = managerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_NOTIFY_FOR_COMPLETED_BUT_ALTERED_JOBS));
                        if (ofm != null)
                        {
                            _NotifyForCompletedButAlteredJobs = ofm.GetCurrentValue();
                        }

                        ofm = managerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS));
                        if (ofm != null)
                        {
                            _NotifyForFailedJobs = ofm.GetCurrentValue();
                        }

                        ofm = managerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_ALERT_TONE));
                        if (ofm != null)
                        {
                            _AlertToneSetting = ofm.GetCurrentValue();
                        }

                        // Both job and device status updates go to ProcessBidiUpdate, which tells
                        // them apart by eEvent. The observers are disposed in CloseApplication.
                        _bidiJobStatusUpdateEventObserver = _dataModelManager.RegisterForEvent(ProcessBidiUpdate,
                                                                                               EventEnum.EE_DEVICE_STATUS_JOB_STATUS_UPDATE,
                                                                                               ObserverPriorityEnum.OP_NORMAL);

                        _bidiDeviceStatusUpdateEventObserver = _dataModelManager.RegisterForEvent(ProcessBidiUpdate,
                                                                                                  EventEnum.EE_DEVICE_STATUS_DEVICE_STATUS_UPDATE,
                                                                                                  ObserverPriorityEnum.OP_NORMAL);
                    
                        // Called after the feature values are read and the observers registered;
                        // InitializeApplication likewise calls it last.
                        _dataModelManager.ReadyToUseDataModel();
                    }
                    catch (Exception ex)
                    {
                        // Any setup failure ends the tracker; the exception itself is not
                        // reported.
                        Application.Current.Shutdown();
                    }
                }

                // Tracking mode never creates a window; the process keeps running until
                // CloseApplication or one of the Shutdown calls above.
                return;
            }

            // Window mode from here on: the execution context is named after the queue and
            // replaced on each queue switch.
            _appObrefenExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.EC_JobTrackerApplication, @"{0}", mstrQueueName, ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);

            using (ObrefenExecutionContext startupContext = new ObrefenExecutionContext(ExecutionContextEnum.EC_OnStartup, 
                                                                                    ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource))
            {
                startupContext.AllowContextToBeRemovedOutOfOrder();

                // Requires an AppPackageName attribute on the assembly; indexing [0] throws if
                // none is present. The display name keys both the message channel and the instance
                // event, so all queues share one window per package.
                string newAppGuid = ((AppPackageName)(Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AppPackageName), true)[0])).DisplayName;
                string strIpcGuid = newAppGuid + "DeviceStatusAppBehavior";
                string sMutexId = "XrJobTracker#Package" + newAppGuid;

                // In window mode the optional third argument is the starting tab, for example the
                // JOBS_PARAMETER_DESIGNATION value sent by a toast relaunch.
                if (e.Args.Length > 2)
                {
                    _sStartingTabUIDataName = e.Args[2];
                }

                bool bReachableFromOtherProcess = false;
                // A false out value means a status window already runs; it is asked through
                // strIpcGuid to show this queue and tab (see BringQueueToFront).
                eventPreventMultiupleInstance = new EventWaitHandle(false, EventResetMode.ManualReset, sMutexId, out bReachableFromOtherProcess);
                if (bReachableFromOtherProcess == false)
                {
                    //Another instance is already running
                    _messagingObject.SendRequestToBringQueueToFront(strIpcGuid, mstrQueueName, _sStartingTabUIDataName);

                    Application.Current.Shutdown();
                    return;
                }

                //This runs whenever the process has started to listen for messages
                _messagingObject.BeginListening(strIpcGuid);

                // Starts asynchronous enumeration; only a thrown exception makes it return false.
                // The matching callback fills _pQueueContext and sets queueHandleObtainedEvent,
                // which is waited on below.
                if (!InitializeQueues())
                {
                    Application.Current.Shutdown();
                    return;
                }

                // Both handlers only set _isExitingWithException; see ProcessUnhandledException.
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

                DispatcherUnhandledException += OnUnhandledDispatcherException;

                _profiler.AddEvent("end OnStartup()");

                // One-minute wait for the queue named mstrQueueName to be enumerated. In window
                // mode the event is set only after a match, so a timeout means the queue was never
                // found.
                if (queueHandleObtainedEvent.WaitOne(60000) == false)
                {
                    ObrefenDebug.Assert(false,
                                      "1 minute timeout while waiting for context object to load up for printer queue, exiting JobTrackerApplication",
                                      "false");

                    Application.Current.Shutdown();
                    return;
                }

                // A second guard before the context is dereferenced during window setup.
                if (_pQueueContext == null)
                {
                    Application.Current.Shutdown();
                    return;
                }

                try
                {
                    // Theme dictionaries are merged before the window is constructed so its
                    // resources resolve against the chosen theme.
                    SetTheme();
                    _mainWindow = new JobTrackerWindow(_queueManager);
                    InitializeApplication(_sStartingTabUIDataName);
                    // Cleared so a later queue switch opens on the default tab unless
                    // BringQueueToFront sets a new one.
                    _sStartingTabUIDataName = "";
                }
                catch (Exception ex)
                {
                    // Initialization errors end in an error box and the cancel path.
                    HandlePrintPreferencesInitializationException(ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Fires after 10 idle minutes in tracking mode and closes even if jobs are still tracked.
        /// </summary>
        private void _JobTrackerAutoShutdownTimer_Tick(object sender, EventArgs e)
        {
            CloseApplication();
        }

        /// <summary>
        /// Name of the queue in use; set from the arguments or the native lookup and replaced on
        /// each queue switch. The enumeration callbacks compare queue names against it.
        /// </summary>
        private string mstrQueueName = "";
        /// <summary>
        /// Serializes manager_OnPrinterQueuesEnumerated, since InitializeQueues can create one
        /// PrinterExtensionManager per driver GUID and each raises its own callback.
        /// </summary>
        private Mutex _queueEnumerationMutex = new Mutex();

        /// <summary>
        /// Builds the window-mode stack over _pQueueContext: a presentation provider on
        /// _mainWindow, a JTUIManager, a JTDataModelManager, then the UI fed from the JTUIData.xml
        /// resource, and finally the Ok, Cancel and Close commands. Used at startup and after each
        /// queue switch; _mainWindow must already exist. Any exception is handed to
        /// HandlePrintPreferencesInitializationException, which closes the app.
        /// </summary>
        private void InitializeApplication(string sStartingTabUIDataName)
        {
            using (ObrefenExecutionContext initializeContext = new ObrefenExecutionContext(ExecutionContextEnum.EC_InitializeApplication,
                                                                                       "Start Tab={0}", 
                                                                                       sStartingTabUIDataName,
                                                                                       ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource))
            {
                initializeContext.AllowContextToBeRemovedOutOfOrder();

                try
                {
                    VoyagerDesktopUIServices.View.VDPresentationProvider presentationProvider = new VoyagerDesktopUIServices.View.VDPresentationProvider(_mainWindow);
                    _uiManager = new JTUIManager(presentationProvider);

                    ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_QueueName, _pQueueContext.Queue.Name,
                                                                ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
                    ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryDriverType, "v4-driver",
                                                                ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
                    ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.EC_TelemetryDriverClass);

                    ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryProductNickname, ProductDataUtility.GetInternalProductName(_pQueueContext.DriverProperties),
                                                                ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
                    ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryProductName, ProductDataUtility.GetProductModelName(_pQueueContext.DriverProperties),
                                                                ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
                    ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryPdlString, ValueIdClr.GetCpssStringFromValueEnum((ValueEnum)ProductDataUtility.GetPdl(_pQueueContext.DriverProperties)),
                                                                ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);

                    // The property bag and data model are rebuilt from the new context on each
                    // call; on a switch, InitializeForNewQueue has already disposed the previous
                    // data model.
                    _queuePropertyBag = new QueuePropertyBag(_pQueueContext.Queue);

                    _dataModelManager = new JTDataModelManager(_pQueueContext.DriverProperties,
                                                                           _pQueueContext.UserProperties,
                                                                           _queuePropertyBag,
                                                                           _pQueueContext.Queue,
                                                                           mstrQueueName,
                                                                           -1);
                    _dataModelManager.Initialize();
                    // Passed on every call, so after a switch the queue manager works on the new
                    // data model.
                    _queueManager.SetDataModelManager(_dataModelManager);

                    // The UI description is a required application resource; without it setup
                    // throws and the app closes through the catch below.
                    StreamResourceInfo sri = Application.GetResourceStream(new System.Uri("JTUIData.xml", UriKind.RelativeOrAbsolute));
                    if ((sri == null) || (sri.Stream == null))
                    {
                        throw new ApplicationException("Missing resource file: JTUIData.xml");
                    }

                    // The UI manager reads its layout from the resource stream and binds it to the
                    // data model and to the queue's driver and user properties.
                    _uiManager.Initialize(_dataModelManager, _pQueueContext.DriverProperties, _pQueueContext.UserProperties, _pQueueContext.Queue, sri.Stream, sStartingTabUIDataName);

                    // The tracking mode returns before InitializeApplication and never sets
                    // _Telemetry, so OnExit sends telemetry only in window mode, with this model
                    // name.
                    _strProductModel = _uiManager.UIServices.GetDriverProperties().GetString("ProductModelName");
                    _Telemetry = _uiManager.TelemetryUtil;

                    presentationProvider.SetViewModelServices(_uiManager.UIServices);
                    _presentationProvider = presentationProvider;
                    _mainWindow.SetImages(_uiManager.UIServices);

                    _uiManager.ShowMainWindow(_pQueueContext.Queue.Name, (IntPtr)0);

                    // The commands route the window's Ok, Cancel and Close actions back to OnOk,
                    // OnCancel and OnClose; no help command is set.
                    RelayCommand okCommand = new RelayCommand(param => this.OnOk());
                    _uiManager.SetOkCommand(okCommand);

                    RelayCommand cancelCommand = new RelayCommand(param => this.OnCancel());
                    _uiManager.SetCancelCommand(cancelCommand);

                    RelayCommand closeCommand = new RelayCommand(param => this.OnClose());
                    _uiManager.SetCloseCommand(closeCommand);

                    RelayCommand helpCommand = null;
                    _uiManager.SetHelpCommand(helpCommand);

                    // Called after the UI and commands are in place.
                    _dataModelManager.ReadyToUseDataModel();

                    // WindowInteropHelper gives the native handle of _mainWindow, which
                    // ShowMainWindow has already displayed, for the automation record.
                    System.Windows.Interop.WindowInteropHelper interopHelper = new System.Windows.Interop.WindowInteropHelper(_mainWindow);

                    string appPath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                    TestAutomationSupportClr.RecordPrinterBuildTypeAndPerformanceDataWhenDriverUiOpenedIfAutomationEnabled(interopHelper.Handle, mstrQueueName, appPath);
                }
                catch (Exception ex)
                {
                    HandlePrintPreferencesInitializationException(ex);
                }
            }
        }

        /// <summary>
        /// Creates the QueueManager and starts queue enumeration for every driver GUID that the
        /// native lookup reports for this application's folder, or for _mstrPrinterDriverId when it
        /// reports none. Returns false only if loading the library or starting enumeration throws;
        /// results arrive later in manager_OnPrinterQueuesEnumerated.
        /// </summary>
        private bool InitializeQueues()
        {
            _queueManager = new QueueManager(mstrQueueName);
            // Queue selection changes rebuild the whole UI through OnQueueSelectionChanged and
            // InitializeForNewQueue.
            _queueManager.CurrentQueueChanged += new EventHandler(OnQueueSelectionChanged);

            try
            {
                string sCurrentDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string sCoreInteropModule = System.IO.Path.Combine(sCurrentDirectory, BuildTimeData.sCoreInteropDll);
                using (UnmanagedLibrary coreInteropLibrary = new UnmanagedLibrary(sCoreInteropModule, true))
                {
                    GetAllV4InstalledQueueDriverGuidsAssociatedWithPathDelegate GetAllV4InstalledQueueDriverGuidsAssociatedWithPath =
                        coreInteropLibrary.GetUnmanagedFunction<GetAllV4InstalledQueueDriverGuidsAssociatedWithPathDelegate>("GetAllV4InstalledQueueDriverGuidsAssociatedWithPath");

                    string sAppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    // Buffer capacity and the size argument are both 16384 characters, so the
                    // native side is given the real capacity.
                    StringBuilder sbDriverGuids = new StringBuilder(16384);
                    GetAllV4InstalledQueueDriverGuidsAssociatedWithPath(sAppPath, sbDriverGuids, 16384);

                    string sDriverGuids = sbDriverGuids.ToString();
                    // No GUIDs reported: enumerate with the driver id from startup instead.
                    if (sDriverGuids == "")
                    {
                        PrinterExtensionManager manager = new PrinterExtensionManager();
                        manager.OnPrinterQueuesEnumerated += new EventHandler<PrinterQueuesEnumeratedEventArgs>(manager_OnPrinterQueuesEnumerated);
                        manager.EnableEvents(_mstrPrinterDriverId);
                    }
                    else
                    {
                        // Example: "A,B" yields two managers, one per GUID, each raising its own
                        // callback into the shared handler. A malformed entry makes the Guid
                        // constructor throw and the method return false.
                        string[] rgDriverGuids = sDriverGuids.Split(',');
                        foreach (string sGuid in rgDriverGuids)
                        {
                            PrinterExtensionManager manager = new PrinterExtensionManager();
                            manager.OnPrinterQueuesEnumerated += new EventHandler<PrinterQueuesEnumeratedEventArgs>(manager_OnPrinterQueuesEnumerated);
                            var printerDriverId = new Guid(sGuid);
                            manager.EnableEvents(printerDriverId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds every enumerated queue to the QueueManager. On the first callback that contains
        /// mstrQueueName it stores that context and releases OnStartup's wait. Later callbacks only
        /// add queues, because _pQueueContext is already set.
        /// </summary>
        void manager_OnPrinterQueuesEnumerated(object sender, PrinterQueuesEnumeratedEventArgs args)
        {
            try
            {
                try
                {
                    // When a previous owner ended without releasing, AbandonedMutexException is
                    // thrown but the mutex is still acquired by this thread, so the release in
                    // finally stays balanced.
                    _queueEnumerationMutex.WaitOne();
                }
                catch (AbandonedMutexException exception)
                {
                }

                // Every queue in the callback is added, not only the wanted one, so _queueManager
                // holds them all.
                foreach (IPrinterExtensionContext c in args)
                {
                    _queueManager.AddQueue(c);
                }

                // Only the first match signals; queueHandleObtainedEvent is auto-reset and
                // OnStartup waits on it once.
                if (_pQueueContext == null)
                {
                    _pQueueContext = _queueManager.GetPrintQueueByName(mstrQueueName);
                    if (_pQueueContext != null)
                    {
                        queueHandleObtainedEvent.Set();
                    }
                }
            }
            finally
            {
                _queueEnumerationMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Tracking-mode callback: takes the first context whose queue name equals mstrQueueName
        /// and signals OnStartup whether or not one matched. The other queues are not kept.
        /// </summary>
        void manager_OnPrinterQueuesEnumeratedForJobTracker(object sender, PrinterQueuesEnumeratedEventArgs args)
        {
            foreach (IPrinterExtensionContext c in args)
            {
                // String equality here is an exact, case-sensitive comparison.
                if (c.Queue.Name == mstrQueueName)
                {
                    _pQueueContext = c;
                    break;
                }
            }
            queueHandleObtainedEvent.Set();
        }

        /// <summary>
        /// Tears down the old queue's UI manager, observers and data model, switches mstrQueueName
        /// and _pQueueContext, refreshes the execution context information and rebuilds through
        /// InitializeApplication, all under a wait cursor.
        /// </summary>
        private void InitializeForNewQueue(string sQueueName)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            _mainWindow.ResetForNewQueue();
            _uiManager.Dispose();
            _uiManager = null;

            // The observers are set only in tracking mode, which has no QueueManager and so never
            // reaches this method; the null checks skip them in the window.
            if ( _bidiJobStatusUpdateEventObserver != null )
            {
                _bidiJobStatusUpdateEventObserver.Dispose();
                _bidiJobStatusUpdateEventObserver = null;
            }

            if ( _bidiDeviceStatusUpdateEventObserver != null )
            {
                _bidiDeviceStatusUpdateEventObserver.Dispose();
                _bidiDeviceStatusUpdateEventObserver = null;
            }

            ((IDisposable)_dataModelManager).Dispose();
            _dataModelManager = null;

            mstrQueueName = sQueueName;
            // The name must belong to a queue that enumeration has already added to _queueManager.
            _pQueueContext = _queueManager.GetPrintQueueByName(mstrQueueName);

            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_QueueName, _pQueueContext.Queue.Name,
                                                        ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryDriverType, "v4-driver",
                                                        ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
            ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.EC_TelemetryDriverClass);
            
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryProductNickname, ProductDataUtility.GetInternalProductName(_pQueueContext.DriverProperties),
                                                        ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryProductName, ProductDataUtility.GetProductModelName(_pQueueContext.DriverProperties),
                                                        ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EC_TelemetryPdlString, ValueIdClr.GetCpssStringFromValueEnum((ValueEnum)ProductDataUtility.GetPdl(_pQueueContext.DriverProperties)),
                                                        ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);

            // The old queue's long-lived context is disposed before a new one is made with the new
            // name, so only one is alive at a time.
            if (_appObrefenExecutionContext != null)
            {
                _appObrefenExecutionContext.Dispose();
            }
            _appObrefenExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.EC_JobTrackerApplication, @"{0}", sQueueName, ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource);

            using (ObrefenExecutionContext newQueueContext = new ObrefenExecutionContext(ExecutionContextEnum.EC_InitializeForNewQueue,
                                                                                     ObrefenExecutionContext.ExecutionContextLocation.ECL_ExactLocationOneContextSource))
            {
                newQueueContext.AllowContextToBeRemovedOutOfOrder();
                // An empty tab name opens the new queue on the default tab; the tab a second
                // launch asked for (BringQueueToFront) is used once.
                InitializeApplication(_sStartingTabUIDataName);
                _sStartingTabUIDataName = "";
                // Tells the rebuilt UI that the switch is done, then restores the normal cursor
                // set at the start.
                _uiManager.QueueSwitchComplete();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Raised by QueueManager.CurrentQueueChanged; reads the new current name and rebuilds for
        /// it.
        /// </summary>
        private void OnQueueSelectionChanged(object sender, EventArgs e)
        {
            string sQueueName = _queueManager.CurrentQueueName;
            InitializeForNewQueue(sQueueName);
        }

        /// <summary>
        /// Observer for both bidi events. For job updates it walks every entry of the status print
        /// queue, matches each against _JobsToTrack by job id and toasts according to state,
        /// reasons and the notification settings. Jobs that reached a final state are dropped, and
        /// the app closes when none remain. For device updates it toasts the first failed-error
        /// message.
        /// </summary>
        public void ProcessBidiUpdate(EventEnum eEvent,
                                      ObserverPriorityEnum ePriority)
        {
            if (eEvent == EventEnum.EE_DEVICE_STATUS_JOB_STATUS_UPDATE)
            {
                // Nothing is done when the data model has no status print queue value.
                if (_dataModelManager.GetDataModelFeatureServices().IsSpecified(new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE)))
                {
                    UInt32 uiMjaDepth = 0;
                    // Only the count of entries is taken here; each field below is read by index
                    // through a FeatureIdentifierClr that names the list, the entry index and the
                    // field.
                    using (ListOfValuesRefClr queueRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE)) as ListOfValuesRefClr)
                    {
                        uiMjaDepth = queueRef.GetNumberOfListOfValuesItems();
                    }

                    for (UInt32 iQueueItemNum = 0; iQueueItemNum < uiMjaDepth; iQueueItemNum++)
                    {
                        // Unsupported fields fall back to the given defaults without asserting:
                        // V_UNDETERMINED for the state, an empty list for the reasons, and "" for
                        // the strings.
                        ValueEnum eJobState = ValueEnum.V_UNDETERMINED;
                        using (FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE, iQueueItemNum, FeatureEnum.F_STATUS_JOB_STATE))
                        using (OptionFeatureRefClr jobStateRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(featureIdentifier) as OptionFeatureRefClr)
                        {
                            eJobState = jobStateRef.GetCurrentOptionValue(ValueEnum.V_UNDETERMINED, FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                        }

                        List<ValueEnum> arrayJobStateReasons = new List<ValueEnum>();
                        using (FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE, iQueueItemNum, FeatureEnum.F_STATUS_JOB_STATE_REASONS))
                        using (ListOfOptionsFeatureRefClr jobStateRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(featureIdentifier) as ListOfOptionsFeatureRefClr)
                        {
                            arrayJobStateReasons = jobStateRef.GetCurrentListOfOptionsValue(arrayJobStateReasons, FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                        }

                        string strJobName = null;
                        using (FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE, iQueueItemNum, FeatureEnum.F_DEVICE_STATUS_DOCUMENT_NAME))
                        using (StringFeatureRefClr jobNameRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(featureIdentifier) as StringFeatureRefClr)
                        {
                            strJobName = jobNameRef.GetCurrentStringValue("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                        }

                        string sJobId = null;
                        using (FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE, iQueueItemNum, FeatureEnum.F_DEVICE_STATUS_JOB_ID))
                        using (StringFeatureRefClr jobIdRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(featureIdentifier) as StringFeatureRefClr)
                        {
                            sJobId = jobIdRef.GetCurrentStringValue("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                        }

                        string sUserName = null;
                        using (FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE, iQueueItemNum, FeatureEnum.F_DEVICE_STATUS_USER_NAME))
                        using (StringFeatureRefClr jobNameRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(featureIdentifier) as StringFeatureRefClr)
                        {
                            sUserName = jobNameRef.GetCurrentStringValue("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                        }

                        // Compares this entry with each tracked job. A continue below moves to the
                        // next tracked job and leaves the current one in the list.
                        for (int iJobIndex = 0; iJobIndex < _JobsToTrack.Count; iJobIndex++)
                        {
                            if (_JobsToTrack[iJobIndex].JobId == sJobId)
                            {
                                // Held or pending-held for lack of ink or toner: a paused toast
                                // when failure notices are on; the job stays tracked either way.
                                if ((eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_HELD) ||
                                    (eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_PENDING_HELD))
                                {
                                    if (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_PRINT_OUT_OF_INK_OR_TONER) >= 0)
                                    {
                                        if (_NotifyForFailedJobs != ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS_ON)
                                        {
                                            continue;
                                        }

                                        LaunchToastNotification("Fail",
                                                                TextResources.TextResources.IDS_PRINT_JOB_PAUSED,
                                                                strJobName,
                                                                sUserName,
                                                                JOBS_PARAMETER_DESIGNATION,
                                                                TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        continue;
                                    }
                                }

                                // Held with either of the two listed paper-jam reasons is treated
                                // like the ink case: a paused toast if enabled, and tracking goes
                                // on.
                                if (eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_HELD)
                                {
                                    if ((arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_CPSS_DEVICE_STATUS_JAM_PAPER_12_02) >= 0)
                                        || (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_CPSS_DEVICE_STATUS_JAM_PAPER_58_03) >= 0))
                                    {
                                        if(_NotifyForFailedJobs != ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS_ON)
                                        {
                                            continue;
                                        }

                                        LaunchToastNotification("Fail",
                                                                TextResources.TextResources.IDS_PRINT_JOB_PAUSED,
                                                                strJobName,
                                                                sUserName,
                                                                JOBS_PARAMETER_DESIGNATION,
                                                                TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        continue;
                                    }
                                }

                                // Pending-held without the delivery-tray-full reason gets one
                                // resources-required toast per job;
                                // _fHasShownHeldForResourcesWarning keeps repeated updates from
                                // toasting again. The job stays tracked.
                                if (eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_PENDING_HELD)
                                {
                                    if (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_STATUS_DEVICE_PAPER_DELIVERY_TRAY_1_FULL) < 0)
                                    {
                                        if ((_NotifyForFailedJobs == ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS_ON)
                                            && (_JobsToTrack[iJobIndex]._fHasShownHeldForResourcesWarning == false))
                                        {
                                            _JobsToTrack[iJobIndex]._fHasShownHeldForResourcesWarning = true;

                                            LaunchToastNotification("Fail", 
                                                                    TextResources.TextResources.IDS_RESOURCES_REQUIRED_NOTE,
                                                                    strJobName,
                                                                    TextResources.TextResources.IDS_JOB_HELD_NOTE,
                                                                    "",
                                                                    TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        }
                                    }
                                }
                                else if ((eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_HELD) ||
                                         (eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_PENDING_HELD) ||
                                         (eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_STOPPED) ||
                                         (eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_UNDETERMINED))
                                {
                                    //we're still processing - keep going!
                                }
                                else
                                {
                                    // Any other state is final. The branches are tried in order
                                    // and the first match picks the toast. For example, COMPLETED
                                    // with an empty reason list gives a Success completed toast. A
                                    // reason list holding both a restrictions-cancel reason and
                                    // canceled-by-user picks the restrictions warning before the
                                    // plain failure or altered-job branches are checked.
                                    if ((eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_COMPLETED) &&
                                        (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_JOB_COMPLETED_SUCCESSFULLY) >= 0))
                                    {
                                        if (_NotifyForCompletedJobs == ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_COMPLETE_JOBS_ON)
                                        {
                                            LaunchToastNotification("Success",
                                                                    TextResources.TextResources.IDS_PRINT_JOB_COMPLETED,
                                                                    strJobName,
                                                                    mstrQueueName,
                                                                    JOBS_PARAMETER_DESIGNATION,
                                                                    TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        }
                                    }
                                    else if ((eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_COMPLETED) &&
                                             (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_JOB_COMPLETED_WITH_WARNINGS) >= 0))
                                    {
                                        // Completed with warnings uses the same headline as
                                        // success but the Warning style.
                                        if (_NotifyForCompletedJobs == ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_COMPLETE_JOBS_ON)
                                        {
                                            LaunchToastNotification("Warning",
                                                                    TextResources.TextResources.IDS_PRINT_JOB_COMPLETED,
                                                                    strJobName,
                                                                    mstrQueueName,
                                                                    JOBS_PARAMETER_DESIGNATION,
                                                                    TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        }
                                    }  
                                    else if ((eJobState == ValueEnum.V_DEVICE_STATUS_JOB_STATE_COMPLETED) &&
                                             (arrayJobStateReasons.Count == 0)) //Assume cancelled by user or system
                                    {
                                        if (_NotifyForCompletedJobs == ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_COMPLETE_JOBS_ON)
                                        {
                                            LaunchToastNotification("Success",
                                                                    TextResources.TextResources.IDS_PRINT_JOB_COMPLETED,
                                                                    strJobName,
                                                                    mstrQueueName,
                                                                    JOBS_PARAMETER_DESIGNATION,
                                                                    TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        }
                                    }
                                    else if (((arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_JOB_CANCELED_DUE_TO_RESTRICTIONS) >= 0)
                                              || (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_RESOURCE_STATIC_COUNTERS_JOB_CANCELED_DUE_TO_RESTRICTIONS) >= 0))
                                             && (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_JOB_CANCELED_BY_USER) >= 0))
                                    {
                                        // A restrictions cancel that the user also cancelled is
                                        // reported as a Warning, under the failed-jobs setting.
                                        if (_NotifyForFailedJobs == ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS_ON)
                                        {
                                            LaunchToastNotification("Warning",
                                                                    TextResources.TextResources.IDS_PRINT_JOB_CANCELED_DUE_TO_RESTRICTIONS,
                                                                    strJobName,
                                                                    sUserName,
                                                                    JOBS_PARAMETER_DESIGNATION,
                                                                    TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        }
                                    }
                                    else if ((eJobState == ValueEnum.V_DEVICE_STATUS_ABORTED) ||
                                             (eJobState == ValueEnum.V_DEVICE_STATUS_CANCELED) ||
                                             (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_INSUFFICIENT_DISK_SPACE_TO_PRINT) >= 0) || 
                                             (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_JOB_CANCELED_DUE_TO_RESTRICTIONS) >= 0) ||
                                             (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_RESOURCE_STATIC_COUNTERS_JOB_CANCELED_DUE_TO_RESTRICTIONS) >= 0))
                                    {
                                        // Aborted or canceled states, insufficient disk space, or
                                        // a restrictions cancel alone count as failures.
                                        if (_NotifyForFailedJobs == ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS_ON)
                                        {
                                            LaunchToastNotification("Fail",
                                                                    TextResources.TextResources.IDS_PRINT_JOB_FAILED,
                                                                    strJobName,
                                                                    sUserName,
                                                                    JOBS_PARAMETER_DESIGNATION,
                                                                    TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        }
                                    }
                                    else if ((arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_JOB_CANCELED_BY_AUTHENTICATION_FAILED) >= 0) ||
                                             (arrayJobStateReasons.FindIndex(o => o == ValueEnum.V_DEVICE_STATUS_JOB_CANCELED_BY_USER) >= 0))
                                    {
                                        // Authentication failures and user cancels fall under the
                                        // completed-but-altered setting, with a
                                        // completed-with-errors headline.
                                        if (_NotifyForCompletedButAlteredJobs == ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_INCOMPLETE_ALTERED_JOBS_ON)
                                        {
                                            LaunchToastNotification("Warning",
                                                                    TextResources.TextResources.IDS_PRINT_JOB_COMPLETED_WITH_ERRORS,
                                                                    strJobName,
                                                                    sUserName,
                                                                    JOBS_PARAMETER_DESIGNATION,
                                                                    TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);
                                        }
                                    }
                                    else
                                    {
                                        // Unmatched combinations only assert; the job is still
                                        // removed below.
                                        ObrefenDebug.Assert(false, "Unknown combination of job-state and job-state-reasons!", "false");
                                    }

                                    // A final state removes the job whether or not a toast was
                                    // shown. Closing is posted to the dispatcher, so
                                    // CloseApplication, which disposes these observers and the
                                    // data model, runs after this handler has returned.
                                    _JobsToTrack.RemoveAt(iJobIndex);
                                    if (_JobsToTrack.Count == 0)
                                    {
                                        this.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            CloseApplication();
                                        }), null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (eEvent == EventEnum.EE_DEVICE_STATUS_DEVICE_STATUS_UPDATE)
            {
                // Device status path: reads the count of device status messages, then each message
                // by index.
                FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES);
                UInt32 uiMjaDepth = 0;
                using (ListOfValuesRefClr queueRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(featureIdentifier) as ListOfValuesRefClr)
                {
                    uiMjaDepth = queueRef.GetNumberOfListOfValuesItems();
                }

                for (UInt32 iQueueItemNum = 0; iQueueItemNum < uiMjaDepth; iQueueItemNum++)
                {
                    string sestlString = "";
                    using (FeatureIdentifierClr severityIdentifier = new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES, iQueueItemNum, FeatureEnum.F_DEVICE_STATUS_MESSAGE_SEVERITY))
                    using (OptionFeatureRefClr severityRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(severityIdentifier) as OptionFeatureRefClr)
                    {
                        // Informational messages are skipped.
                        if (severityRef.GetCurrentOptionValue(ValueEnum.V_UNDETERMINED, FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF) == ValueEnum.V_STATUS_DEVICE_MESSAGE_SEVERITY_INFORMATIONAL)
                        {
                            continue;
                        }
                    }

                    using (FeatureIdentifierClr estlIdentifier = new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES, iQueueItemNum, FeatureEnum.F_DEVICE_STATUS_ESTL_STRING))
                    using (StringFeatureRefClr requestStringRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(estlIdentifier) as StringFeatureRefClr)
                    {
                        // Prefers the F_DEVICE_STATUS_ESTL_STRING value; when that field is
                        // unsupported, the human-readable string is used instead.
                        if (requestStringRef.IsSupported())
                        {
                            sestlString = requestStringRef.GetCurrentStringValue("");
                        }
                        else
                        {
                            using (FeatureIdentifierClr humanReadableIdentifier = new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES, iQueueItemNum, FeatureEnum.F_DEVICE_STATUS_HUMAN_READABLE_STRING))
                            using (StringFeatureRefClr requestStringRef2 = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(humanReadableIdentifier) as StringFeatureRefClr)
                            {
                                sestlString = requestStringRef2.GetCurrentStringValue("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                            }
                        }
                    }

                    ValueEnum ePrintMessageIndicator = ValueEnum.V_UNDETERMINED;
                    using (FeatureIdentifierClr indicatorIdentifier = new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES, iQueueItemNum, FeatureEnum.F_DEVICE_STATUS_PRINT_MESSAGE_INDICATOR))
                    using (OptionFeatureRefClr requestStringRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(indicatorIdentifier) as OptionFeatureRefClr)
                    {
                        ePrintMessageIndicator = requestStringRef.GetCurrentOptionValue(ValueEnum.V_UNDETERMINED, FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                    }

                    // Only a failed-error message toasts. With failure notices off, break stops
                    // scanning the remaining messages; otherwise one toast is sent and the method
                    // returns, so an update gives at most one toast.
                    if (ePrintMessageIndicator == ValueEnum.V_STATUS_DEVICE_PRINT_MESSAGE_FAILED_ERROR)
                    {
                        if (_NotifyForFailedJobs != ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS_ON)
                        {
                            break;
                        }

                        LaunchToastNotification("Fail",
                                                sestlString,
                                                mstrQueueName,
                                                "",
                                                "",
                                                TextResources.TextResources.IDS_CLICK_HERE_TO_SEE_JOB_STATUS);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Describes the toast as XML in a temporary file, runs the external toast app on that file
        /// and waits for it to exit, then reads back a result element from the same file. If the
        /// user activated the toast, the status window app is started for this queue and
        /// sDefaultTabToOpen. The caller is blocked until the toast app exits, and the temp file is
        /// deleted at the end.
        /// </summary>
        private void LaunchToastNotification(string sState, string sHeadline, string sJobName, string sDetails, string sDefaultTabToOpen, string sDownlevelClickHereText)
        {
            // The built document has a ToastNotification root with one toast child holding
            // Headline, Line1, Line2 and Style, plus Audio and ClickHereText when their conditions
            // apply.
            XDocument xdoc = new XDocument();
            xdoc.Add(new XElement("ToastNotification"));
            xdoc.Element("ToastNotification").Add(new XElement("toast"));

            xdoc.Element("ToastNotification").Element("toast").Add(new XElement("Headline"));
            xdoc.Element("ToastNotification").Element("toast").Element("Headline").SetValue(sHeadline);

            xdoc.Element("ToastNotification").Element("toast").Add(new XElement("Line1"));
            xdoc.Element("ToastNotification").Element("toast").Element("Line1").SetValue(sJobName);

            xdoc.Element("ToastNotification").Element("toast").Add(new XElement("Line2"));
            xdoc.Element("ToastNotification").Element("toast").Element("Line2").SetValue(sDetails);

            xdoc.Element("ToastNotification").Element("toast").Add(new XElement("Style"));
            xdoc.Element("ToastNotification").Element("toast").Element("Style").SetValue(sState);

            // With the alert tone off the toast app is told to stay silent; otherwise no Audio
            // element is written.
            if (_AlertToneSetting == ValueEnum.V_DEVICE_STATUS_ALERT_TONE_OFF)
            {
                xdoc.Element("ToastNotification").Element("toast").Add(new XElement("Audio"));
                xdoc.Element("ToastNotification").Element("toast").Element("Audio").SetValue("Silent");
            }

            var dotNet40Version = new Version(6, 2, 0, 0);
            if (Environment.OSVersion.Version < dotNet40Version)
            {
                xdoc.Element("ToastNotification").Element("toast").Add(new XElement("ClickHereText"));
                xdoc.Element("ToastNotification").Element("toast").Element("ClickHereText").SetValue(sDownlevelClickHereText);
            }

            // GetTempFileName creates an empty file with a unique name, which Save then
            // overwrites.
            string sTempFile = System.IO.Path.GetTempFileName();
            xdoc.Save(sTempFile);

            // The path of the external toast app comes from Constants.
            string sToastClientPath = Constants.XFN_TOAST_NOTIFICATION_APP;

            ProcessStartInfo psi = new ProcessStartInfo(sToastClientPath);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.CreateNoWindow = true;
            // The path is quoted so spaces in the temp folder path stay one argument.
            psi.Arguments = "\"" + sTempFile + "\"";

            psi.WorkingDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            Process proc = Process.Start(psi);
            // Blocks until the toast app exits, because its answer is read back from the temp file
            // next.
            proc.WaitForExit();

            // The toast app is expected to have rewritten the file with a result element under the
            // root.
            xdoc = XDocument.Load(sTempFile);
            try
            {
                // A missing result element throws here and is swallowed, which counts as not
                // activated.
                string sResult = xdoc.Root.Element("result").Value;
                if (sResult == "Activated")
                {
                    //Run external EXE to get it opened up again
                    string sParameters = string.Format(@"""{0}"" {{{1}}} {2}", mstrQueueName.Replace("\"", "\\\""), _mstrPrinterDriverId.ToString(), sDefaultTabToOpen);

                    // The arguments match OnStartup's window mode: the quoted queue name with
                    // inner quotes escaped, the driver GUID wrapped in braces by the doubled-brace
                    // escapes, and the tab. For queue Lab "2" and tab status-job-queue-tab this
                    // yields "Lab \"2\"" {driver-guid} status-job-queue-tab.
                    ProcessStartInfo psi2 = new ProcessStartInfo(Constants.XFN_DEVICE_STATUS_APP, sParameters);
                    psi2.WorkingDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    Process.Start(psi2);
                }
            }
            catch
            {
            }

            // Deleted after the result was read.
            System.IO.File.Delete(sTempFile);
        }

        /// <summary>
        /// Used for any failure while building or rebuilding the window; shows a fatal error box
        /// and takes the cancel path.
        /// </summary>
        private void HandlePrintPreferencesInitializationException(Exception e)
        {
            string messageBoxText = "An unknown error occurred initializing the CalvoTec application.";

            HandleExceptionAndExitApplication(e, messageBoxText);
        }

        /// <summary>
        /// Used when Ok processing throws; the box warns that settings may not be saved before the
        /// cancel path runs.
        /// </summary>
        private void HandleOkProcessingException(Exception e)
        {
            string messageBoxText = "An unknown error occurred closing the CalvoTec application. Changes to settings will probably not be saved.";

            HandleExceptionAndExitApplication(e, messageBoxText);
        }

        /// <summary>
        /// Shows a modal error box with only an OK button. An OK result runs OnCancel, which
        /// discards changes and closes; any other result rethrows the exception.
        /// </summary>
        private void HandleExceptionAndExitApplication(Exception e, string messageBoxText)
        {
            string caption = "Fatal Error";
            MessageBoxButton button = MessageBoxButton.OK;
            MessageBoxResult result;

            // Display message box
            result = MessageBox.Show(messageBoxText, caption, button, MessageBoxImage.Hand);

            if (result == MessageBoxResult.OK)
            {
                OnCancel();
            }
            else
            {
                throw e;
            }
        }

        /// <summary>
        /// Dispatcher exceptions are ignored once the exiting flag is set and otherwise recorded
        /// through ProcessUnhandledException; args.Handled is not set.
        /// </summary>
        private void OnUnhandledDispatcherException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            if (_isExitingWithException)
            {
                return;
            }

            ProcessUnhandledException(args.Exception);
        }

        /// <summary>
        /// AppDomain-wide handler; ExceptionObject may be a non-Exception object, in which case
        /// null is passed on.
        /// </summary>
        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (_isExitingWithException)
            {
                return;
            }
            ProcessUnhandledException(args.ExceptionObject as Exception);
        }

        /// <summary>
        /// Only sets the flag; no message, logging or shutdown happens here.
        /// </summary>
        private void ProcessUnhandledException(Exception e)
        {
            _isExitingWithException = true;
        }

        /// <summary>
        /// Single exit path: disposes the UI manager, both observers, the data model and the
        /// long-lived execution context, then shuts the application down. Each step is null-checked
        /// and then nulled, so a second call only calls Shutdown again.
        /// </summary>
        private void CloseApplication()
        {
            if (_uiManager != null)
            {
                _uiManager.Dispose();
                _uiManager = null;
            }

            if ( _bidiJobStatusUpdateEventObserver != null )
            {
                _bidiJobStatusUpdateEventObserver.Dispose();
                _bidiJobStatusUpdateEventObserver = null;
            }

            if ( _bidiDeviceStatusUpdateEventObserver != null )
            {
                _bidiDeviceStatusUpdateEventObserver.Dispose();
                _bidiDeviceStatusUpdateEventObserver = null;
            }

            if (_dataModelManager != null)
            {
                ((IDisposable)_dataModelManager).Dispose();
                _dataModelManager = null;
            }

            if (_appObrefenExecutionContext != null)
            {
                _appObrefenExecutionContext.Dispose();
                _appObrefenExecutionContext = null;
            }

            Application.Current.Shutdown();
        }

        /// <summary>
        /// Replaces the merged dictionaries with exactly one of three. Outside high contrast it
        /// uses the normal theme. In high contrast it uses the white variant when the system window
        /// color is pure white (255,255,255) and the default high-contrast one otherwise; for
        /// example, a high-contrast theme with a black window background gets the default
        /// high-contrast dictionary.
        /// </summary>
        private void SetTheme()
        {
            ResourceDictionary highContrastDefaultResource = new ResourceDictionary
            {
                Source = new System.Uri("/belvinor-UIServices;component/View/VDResourcesHighContrast.xaml", UriKind.Relative)
            };

            ResourceDictionary highContrastWhiteResource = new ResourceDictionary
            {
                Source = new System.Uri("/belvinor-UIServices;component/View/VDResourcesHighContrastWhite.xaml", UriKind.Relative)
            };

            ResourceDictionary normalResource = new ResourceDictionary
            {
                Source = new System.Uri("/belvinor-UIServices;component/View/VDResources.xaml", UriKind.Relative)
            };

            // Cleared first so exactly one theme dictionary is merged even if this runs again.
            Resources.MergedDictionaries.Clear();
            if (SystemParameters.HighContrast)
            {
                Color backColor = SystemColors.WindowColor;
                if (backColor.R != 255 || backColor.G != 255 || backColor.B != 255)
                {
                    Resources.MergedDictionaries.Add(highContrastDefaultResource);
                }
                else
                {
                    Resources.MergedDictionaries.Add(highContrastWhiteResource);
                }
            }
            else
            {
                Resources.MergedDictionaries.Add(normalResource);
            }
        }

        /// <summary>
        /// Sends a single "Run" telemetry event on exit when _Telemetry was set, which only
        /// InitializeApplication does, so the tracking mode exits without it.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            if (_Telemetry != null)
            {
                Dictionary<string, string> telemetryCallingContextData = new Dictionary<string, string>();
                telemetryCallingContextData["UserType"] = "User";
                telemetryCallingContextData["RunContext"] = "Application";
                telemetryCallingContextData["ProductModel"] = _strProductModel;

                _Telemetry.TrackEventIfAllowed("Run", telemetryCallingContextData, null, false);
            }
        }
    }
}
