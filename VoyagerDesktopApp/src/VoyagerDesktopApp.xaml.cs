using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Management;
using System.Threading;
using System.Diagnostics;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUtilities;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using VoyagerDesktopUIServices.View;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using CoreInterop;
using ObbeNo;

namespace VoyagerDesktopApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>

    public partial class VoyagerDesktopApplication : System.Windows.Application
    {
        /// <summary>
        /// The application-wide context is created in DisplayPrintPreferences and disposed only in
        /// CloseApplication.
        /// </summary>
        ObrefenExecutionContext _appObrefenExecutionContext = null;
        IDataModelManager _dataModelManager = null;
        IPresentationProvider _presentationProvider = null;
        EventProfiler _profiler = new EventProfiler();
        UIManager _uiManager = null;
        bool _userClickedOkOrCancel = false;
        bool _isExitingWithException = false;
        IntPtr _hWindowParent = IntPtr.Zero;
        Stopwatch _stopwatch = new Stopwatch();
        string _strProductModel = null;
        string _strButtonPressedToCloseApp = null;   //used at the very end of the app for telemetry to determine what button cause us to exit the application
        ExplorerContextClr _explorerContextClr;

        TelemetryUtility _Telemetry = null;
        private bool _isWarmupMode = false;
        private Mutex _warmupMutex = null;
        private bool _warmupMutexOwned = false;
        string _strQueueNameForStandaloneOrWarmupMode = "";
        /// <summary>
        /// Because this is auto-reset, one Set releases exactly one wait.
        /// </summary>
        static EventWaitHandle _queueHandleObtainedEventForStandaloneOrWarmupMode = new EventWaitHandle(false, EventResetMode.AutoReset);
        Guid _printerDriverIdForStandaloneOrWarmupMode = Guid.Empty;
        bool _isStandaloneMode = false;
        bool _autoOKInStandaloneMode = false;
        bool _autoCancelInStandaloneMode = false;
        IPrinterExtensionContext _pQueueContextForStandaloneOrWarmupMode = null;
        bool _OnDriverCallbackReceived = false;
        bool _fExtensionUnderTest = false;
        EventWaitHandle eventForBeginOnStartup_ObrefenDesktopTest = null;
        EventWaitHandle eventForEndOnStartup_ObrefenDesktopTest = null;
        EventWaitHandle eventForBeginOnDriverEvent_ObrefenDesktopTest = null;

        public void OnOk()
        {
            try
            {
                using (new ObrefenExecutionContext(ExecutionContextEnum.UserClickedOk))
                {
                    // If the UI manager rejects OK, the window stays open and nothing is
                    // committed.
                    if (!_uiManager.OnOk())
                    {
                        return;
                    }

                    // The window is hidden before the data model commits. If the commit fails, it
                    // is shown again so the user can retry or cancel.
                    _uiManager.HideMainWindow();

                    _strButtonPressedToCloseApp = "Ok";						// what button caused us to exit the app

                    if (!_dataModelManager.OnOk())
                    {
                        _uiManager.UnhideMainWindow();
                        return;
                    }

                    // This flag is set only after a successful commit. OnClose checks it, so a
                    // later close does not run cancel over settings that were just saved.
                    _userClickedOkOrCancel = true;
                }

                CloseApplication();
            }
            catch (Exception e)
            {
                HandleOkProcessingException(e);
            }
        }

        public void OnClose()
        {
            // This guard skips the work after OK or Cancel has already run, and after
            // CloseApplication has cleared _uiManager. It also stops the cancel path from running
            // twice.
            if (!_userClickedOkOrCancel && _uiManager != null)
            {
                using (new ObrefenExecutionContext(ExecutionContextEnum.UserClickedClose))
                {
                    _uiManager.HideMainWindow();
                    _dataModelManager.OnCancel();
                    _strButtonPressedToCloseApp = "Close";						// what button caused us to exit the app
                }

                CloseApplication();
            }
        }

        public void OnCancel()
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.UserClickedCancel))
            {
                if (_uiManager != null)
                {
                    _uiManager.HideMainWindow();
                }
                if (_dataModelManager != null)
                {
                    _dataModelManager.OnCancel();
                }
                _strButtonPressedToCloseApp = "Cancel";						// what button caused us to exit the app
                _userClickedOkOrCancel = true;
            }

            CloseApplication();
        }

        /// <summary>
        /// Called when the app starts.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Detect whether or not this Print Preferences UI was invoked by Obrefen Desktop Test (XDT)
            try
            {
                EventWaitHandle waitForExtensionHasUnitTestsEnabledEvent = new EventWaitHandle(false, EventResetMode.AutoReset, @"Global\{6AE607CD-F43E-43CB-8B3E-FB98930ED892}");
                // A zero-timeout wait only polls whether the test harness has signalled this named
                // global event, so startup never blocks here. A successful wait on an auto-reset
                // event also resets it, so this check consumes the signal.
                _fExtensionUnderTest = waitForExtensionHasUnitTestsEnabledEvent.WaitOne(0);
                if (_fExtensionUnderTest)
                {
                    try
                    {
                        eventForBeginOnStartup_ObrefenDesktopTest = new EventWaitHandle(false, EventResetMode.AutoReset, @"Global\{3DC836DC-9A9A-412F-AE76-9FE32E1B97CE}");
                        eventForBeginOnStartup_ObrefenDesktopTest.Set();
                    }
                    catch (Exception ex)
                    {
                        ObrefenDebug.Assert(false, "Caught exception while attempting to create and signal the Begin OnStartup event for ObrefenDesktopTest: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                ObrefenDebug.Assert(false, "Caught exception while attempting to test whether or not we're invoked by ObrefenDesktopTest: " + ex.Message);
            }

            _stopwatch.Start();
            _profiler.AddEvent("begin OnStartup()");
            // Calling the base method raises the Startup event.
            base.OnStartup(e);

            try
            {
                // /printpreferences - invoked via Print Preferences or Right click -> Printing Preferences
                if (e.Args.Length == 2 && e.Args[1].ToLowerInvariant().Equals("-printpreferences", StringComparison.InvariantCulture))
                {
                    Guid printerDriverIdForPrintPreferencesMode = new Guid(e.Args[0]);

                    PrinterExtensionManager manager = new PrinterExtensionManager();
                    manager.OnDriverEvent +=
                        new EventHandler<Microsoft.Samples.Printing.PrinterExtension.PrinterExtensionEventArgs>(
                            manager_OnDriverEvent);
                    // The UI is shown only later, from manager_OnDriverEvent, when the driver
                    // raises its event.
                    manager.EnableEvents(printerDriverIdForPrintPreferencesMode);
                }
                // Invoked in standalone mode - Not from a command prompt, only via back-end test automation 
                // Example: VoyagerDesktopApp.exe [Printer Queue Name] -standalone -ok
                // Example: VoyagerDesktopApp.exe [Printer Queue Name] -standalone -cancel
                else if (e.Args.Length > 1 && e.Args[1].ToLowerInvariant().Equals("-standalone", StringComparison.InvariantCulture))
                {
                    _isStandaloneMode = true;
                    ObrefenDebug.PromptToAttachDebugger();

                    // In standalone mode - this class will 
                    // automatically get injected with low-level facilities. In desktop run mode,
                    // this will happen later during normal operation.
                    VoyagerRuntimeConfigurationClr.InjectLowLevelFacilitiesIntoDependentComponents();

                    _strQueueNameForStandaloneOrWarmupMode = e.Args[0];
					// The -ok and -cancel options are honoured only as a third argument. With any
					// other argument count the dialog stays open for manual use.
					if (e.Args.Length == 3 && e.Args[2].ToLowerInvariant().Equals("-ok", StringComparison.InvariantCulture))
                    {
                        _autoOKInStandaloneMode = true;
                    }
					else if (e.Args.Length == 3 && e.Args[2].ToLowerInvariant().Equals("-cancel", StringComparison.InvariantCulture))
                    {
                        _autoCancelInStandaloneMode = true;
                    }


                    // Save the printerDriverIdForStandaloneOrWarmupMode for checking later
                    _printerDriverIdForStandaloneOrWarmupMode = new Guid(PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(_strQueueNameForStandaloneOrWarmupMode));
                    // If no driver id is found for the queue name, there is nothing to wait for,
                    // so the app exits immediately.
                    if (_printerDriverIdForStandaloneOrWarmupMode != Guid.Empty)
                    {
                        PrinterExtensionManager manager = new PrinterExtensionManager();
                        manager.OnPrinterQueuesEnumerated +=
                            new EventHandler<PrinterQueuesEnumeratedEventArgs>
                            (manager_OnPrinterQueuesEnumerated);
                        manager.EnableEvents(_printerDriverIdForStandaloneOrWarmupMode);
                    }
                    else
                    {
                        // Shutdown only requests exit. The return keeps the rest of OnStartup from
                        // running.
                        Application.Current.Shutdown();
                        return;
                    }
                }
                
                // /warmup - invoked via Windows service to make the default experience feel more snappy                
                else if (e.Args.Length == 2 && e.Args[1].ToLowerInvariant().Equals("-warmup", StringComparison.InvariantCulture))
                {
                    _isWarmupMode = true;

                    const string kWarmupMutexBase = @"Global\{F8C2CE95-7EFB-4C64-94CD-996C53DBF8F8}";
                    // The suffix is the lowercased name of the folder holding the executable, so
                    // each install folder gets its own warmup mutex. For example, an executable
                    // under ...\DriverFolder\ gives the suffix "driverfolder", appended to the
                    // base name.
                    string suffix = Path.GetFileName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).ToLower();
                    _warmupMutex = new Mutex(false, kWarmupMutexBase + suffix);

                    // Next, see if we're able to acquire the warmup mutex. If we're not able to, just quietly shut things down
                    try
                    {
                        // The zero timeout means only one warmup instance per mutex name proceeds.
                        // Any later instance sees false and shuts down.
                        _warmupMutexOwned = _warmupMutex.WaitOne(0, false);
                    }
                    catch (System.Threading.AbandonedMutexException e0)
                    {
                        // An abandoned mutex means its previous owner exited without releasing it.
                        // Ownership passes to this thread anyway, so it is treated as acquired and
                        // must still be released in CleanupWarmupModeIfNecessary.
                        _warmupMutexOwned = true;
                        Logging.LogErr("Caught AbandonedMutexException trying to detect reundant warmup instance: " + e0.Message);
                    }

                    if (_warmupMutexOwned)
                    {
                        try
                        {
                            VoyagerRuntimeConfigurationClr.setWarmupModeForGlobalFacilities();
                            _strQueueNameForStandaloneOrWarmupMode = e.Args[0];

                            // Save the printerDriverIdForStandaloneOrWarmupMode for checking later
                            _printerDriverIdForStandaloneOrWarmupMode = new Guid(PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(_strQueueNameForStandaloneOrWarmupMode));
                            // If the queue cannot be resolved, the mutex is released before
                            // exiting so that a later warmup can proceed.
                            if (_printerDriverIdForStandaloneOrWarmupMode != Guid.Empty)
                            {
                                PrinterExtensionManager manager = new PrinterExtensionManager();
                                manager.OnPrinterQueuesEnumerated +=
                                    new EventHandler<PrinterQueuesEnumeratedEventArgs>
                                    (manager_OnPrinterQueuesEnumerated);
                                manager.EnableEvents(_printerDriverIdForStandaloneOrWarmupMode);
                            }
                            else
                            {
                                CleanupWarmupModeIfNecessary();
                                Application.Current.Shutdown();
                                return;
                            }
                        }
                        catch (Exception e1)
                        {
                            Logging.LogErr("Caught exception getting ready for wamup! " + e1.Message);
                            CleanupWarmupModeIfNecessary();
                            Application.Current.Shutdown();
                            return;
                        }
                    }
                    else
                    {
                        CleanupWarmupModeIfNecessary();
                        Application.Current.Shutdown();
                    }
                }
                else
                {
                    // Unrecognised command lines exit without showing anything.
                    Application.Current.Shutdown();
                    return;
                }
            }
            catch (Exception e2)
            {
                Logging.LogErr("Caught exception processing command-line in OnStartup()! " + e2.Message);
                // An exception during argument parsing or event setup always releases the warmup
                // mutex and exits.
                CleanupWarmupModeIfNecessary();
                Application.Current.Shutdown();
                return;
            }

            // The unhandled-exception handlers are registered only after the command line is
            // processed successfully. Every early return above skips them.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            DispatcherUnhandledException += OnUnhandledDispatcherException;

            _profiler.AddEvent("end OnStartup()");

            // Standalone and warmup runs get no driver event. They block here until
            // manager_OnPrinterQueuesEnumerated supplies the queue context, then show the UI
            // themselves.
            if (_isStandaloneMode || (_isWarmupMode && _warmupMutexOwned))
            {
                // This is a call into the system on a modal dialog thread. One minute is way more than good enough.
                if (false == _queueHandleObtainedEventForStandaloneOrWarmupMode.WaitOne(60000))
                {
                    ObrefenDebug.Assert(false, "1 minute timeout while waiting for context object to load up for '" + _strQueueNameForStandaloneOrWarmupMode + "', exiting VoyagerDesktopApp");
                    CleanupWarmupModeIfNecessary();
                    Application.Current.Shutdown();
                    return;
                }

                // Attach printer information to the execution context.
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterQueueName, _pQueueContextForStandaloneOrWarmupMode.Queue.Name);
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.InternalProductName, ProductDataUtility.GetInternalProductName(_pQueueContextForStandaloneOrWarmupMode.DriverProperties));
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterDriverType, "v4-driver");
                ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.PrinterDriverVersion);

                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.ProductModelName, ProductDataUtility.GetProductModelName(_pQueueContextForStandaloneOrWarmupMode.DriverProperties));
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterPdl, ValueIdClr.GetCpssStringFromValueEnum((DataModelIdsClr.ValueEnum)ProductDataUtility.GetPdl(_pQueueContextForStandaloneOrWarmupMode.DriverProperties)));

                if (!_isStandaloneMode)
                {
                    // Only standalone or warmup runs reach this point.
                    Debug.Assert(_isWarmupMode);
                }

                Process currentProcess = Process.GetCurrentProcess();
                string strPath = currentProcess.MainModule.FileName;

                // Standalone and warmup runs use a modal window with no parent window and no
                // extension request.
                bool windowModal = true;
                IntPtr hWindowParent = IntPtr.Zero;
                IPrinterExtensionRequest request = null;

                // Now assemble the parameters we need to display the Print Preferences user interface

                SystemPrintingPrintTicket systemPrintingPrintTicket = SystemPrintingPrintTicket.GetUserDefaultSystemPrintingPrintTicketForQueueAsAdmin(_pQueueContextForStandaloneOrWarmupMode.Queue.Name, false);

                DisplayPrintPreferences(
                    _pQueueContextForStandaloneOrWarmupMode.DriverProperties,
                    _pQueueContextForStandaloneOrWarmupMode.UserProperties,
                    _pQueueContextForStandaloneOrWarmupMode.Queue,
                    systemPrintingPrintTicket,
                    strPath,
                    windowModal,
                    hWindowParent,
                    request,
                    _isWarmupMode
                );

                // Once we've displayed the UI, if we're in standalone mode check to see if we should automatically say Okay or Cancel.
                if (true == _isStandaloneMode)
                {
                    // The automatic OK or Cancel runs only after DisplayPrintPreferences has built
                    // the UI and data model, which OnOk and OnCancel both use.
                    if (true == _autoOKInStandaloneMode)
                    {
                        OnOk();
                    }
                    else if (true == _autoCancelInStandaloneMode)
                    {
                        OnCancel();
                    }
                }
            }

            // Only manager_OnDriverEvent sets _OnDriverCallbackReceived. Standalone and warmup
            // runs never subscribe to that event, so they are also shut down when this timer
            // fires.
            Timer timer = null;

            // create a timer that will cause the application to exit if we don't actually show anything. We need to do this in case we're being invoked
            // via a warmup, and the "real" driver invocation actually caused the warmup to show a dialog
            timer = new Timer(
                (state) =>
                    {
                        if (!_OnDriverCallbackReceived)
                        {
                            // The timer callback runs on a thread-pool thread, while Shutdown must
                            // run on the application's dispatcher thread. That is why the call is
                            // marshalled with BeginInvoke.
                            this.Dispatcher.BeginInvoke(new System.Action(() =>
                             {
                                 Application.Current.Shutdown();
                             }));
                        }
                    },
                state: null,
                dueTime: 10000,      // 10 seconds
                period: System.Threading.Timeout.Infinite
            );

            Process currentProcess2 = Process.GetCurrentProcess();
            if (currentProcess2 != null)
            {
                IntPtr handle = currentProcess2.MainWindowHandle;
                // Brings this process's main window to the front after startup.
                XrWindowsNativeAPI.SetForegroundWindow(currentProcess2.MainWindowHandle);
            }

            // This is the closing signal that pairs with the begin-OnStartup event for the test
            // harness.
            if (_fExtensionUnderTest)
            {
                try
                {
                    eventForEndOnStartup_ObrefenDesktopTest = new EventWaitHandle(false, EventResetMode.AutoReset, @"Global\{529DA61C-B810-44F6-B636-8301EF9840FE}");
                    eventForEndOnStartup_ObrefenDesktopTest.Set();
                }
                catch (Exception ex)
                {
                    ObrefenDebug.Assert(false, "Caught exception while attempting to create and signal the End OnStartup event for ObrefenDesktopTest: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// This handles driver events in print-preferences mode. Only events whose ReasonId equals
        /// kOpenCommand display the UI. Every other event is only logged.
        /// </summary>
        private void manager_OnDriverEvent(object sender, PrinterExtensionEventArgs pContext)
        {
            // Inject low-level C++ facilities into CLR components so they're accessible to us
            VoyagerRuntimeConfigurationClr.InjectLowLevelFacilitiesIntoDependentComponents();

            if (_fExtensionUnderTest)
            {
                try
                {
                    eventForBeginOnDriverEvent_ObrefenDesktopTest = new EventWaitHandle(false, EventResetMode.AutoReset, @"Global\{BF241AFE-EACC-49F0-A3E9-0711E211789F}");
                    eventForBeginOnDriverEvent_ObrefenDesktopTest.Set();
                }
                catch (Exception ex)
                {
                    ObrefenDebug.Assert(false, "Caught exception while attempting to create and signal the Begin OnDriverEvent event for ObrefenDesktopTest: " + ex.Message);
                }
            }

            _profiler.AddEvent("begin VoyagerDesktopApplication.manager_OnDriverEvent()");
            pContext.EventLogger.AddEvent("begin VoyagerDesktopApplication.manager_OnDriverEvent()");

            // If we're supposed to watch for driver connections, wait for a debugger to 
            // attach to us here
            ObrefenDebug.PromptToAttachDebugger();

            // If the test framework has requested performance data about our UI invocation, record it
            TestAutomationSupportClr.RecordPerformanceDataWhenDriverUiRequestedIfAutomationEnabled();

            const string kOpenCommand = "EC8F261F-267C-469F-B5D6-3933023C29CC";

            // Comparing ReasonId against kOpenCommand filters for the open command.
            if (pContext.ReasonId == new Guid(kOpenCommand))
            {
                // Marking the callback as received stops the 10-second shutdown timer from closing
                // the app.
                _OnDriverCallbackReceived = true;

                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterQueueName, pContext.Queue.Name);
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterDriverType, "v4-driver");
                ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.PrinterDriverVersion);
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.InternalProductName, ProductDataUtility.GetInternalProductName(pContext.DriverProperties));
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.ProductModelName, ProductDataUtility.GetProductModelName(pContext.DriverProperties));
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterPdl, ValueIdClr.GetCpssStringFromValueEnum((DataModelIdsClr.ValueEnum)ProductDataUtility.GetPdl(pContext.DriverProperties)));

                // The parent window is kept so that CloseApplication can hand foreground focus
                // back to it.
                _hWindowParent = pContext.WindowParent;

                bool fWarmupOnly = false;

                PrintSchemaPrintTicket printSchemaPrintTicket = new PrintSchemaPrintTicket(pContext.Ticket);
                DisplayPrintPreferences(
                    pContext.DriverProperties,
                    pContext.UserProperties,
                    pContext.Queue,
                    printSchemaPrintTicket,
                    pContext.SourceApplication,
                    pContext.WindowModal,
                    pContext.WindowParent,
                    pContext.Request,
                    fWarmupOnly);
            }

            pContext.EventLogger.AddEvent("end VoyagerDesktopApplication.manager_OnDriverEvent()");


        }
        /// <summary>
        /// This picks the context whose queue name matches the command-line name exactly; string ==
        /// is ordinal and case-sensitive. Only the first match is used, and the auto-reset event
        /// wakes the single wait in OnStartup. If no queue matches, the event is never set and that
        /// wait times out after one minute.
        /// </summary>
        private void manager_OnPrinterQueuesEnumerated(object sender, PrinterQueuesEnumeratedEventArgs args)
        {
            foreach (IPrinterExtensionContext pContext in args)
            {
                if (pContext.Queue.Name == _strQueueNameForStandaloneOrWarmupMode)
                {
                    _pQueueContextForStandaloneOrWarmupMode = pContext;
                    _queueHandleObtainedEventForStandaloneOrWarmupMode.Set();
                    break;
                }
            }
        }

        /// <summary>
        /// This builds the data model and the UI for one queue. In warmup mode the same path runs
        /// without theming, buttons or telemetry, then closes immediately through OnClose. The
        /// finally block always releases the warmup mutex, even if initialization fails.
        /// </summary>
        private void DisplayPrintPreferences(
            IPrinterPropertyBag driverProperties, IPrinterPropertyBag userProperties, IPrinterQueue queue,
            IAbstractPrintTicket abstractPrintTicket, string sSourceApplication, bool isWindowModal, IntPtr hWindowParent,
            IPrinterExtensionRequest request, bool isWarmupOnly)
        {
            // Start tracing and telemetry data generation for the entirity of this app's process lifetime.
            // Initialize the application execution context. First arg is required for all, remaining args optional

            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterQueueName, queue.Name);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterDriverType, "v4-driver");
            ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.PrinterDriverVersion);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.InternalProductName, ProductDataUtility.GetInternalProductName(driverProperties));
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.ProductModelName, ProductDataUtility.GetProductModelName(driverProperties));
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.PrinterPdl, ValueIdClr.GetCpssStringFromValueEnum((DataModelIdsClr.ValueEnum)ProductDataUtility.GetPdl(driverProperties)));

            // Note: This class will be disposed off deep inside this method.
            if (isWarmupOnly)
            {
                _appObrefenExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.PrintPreferencesWarmup, "{0} from '{1}'", queue.Name, sSourceApplication);
            }
            else
            {
                _appObrefenExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.PrintPreferencesApplication, "{0} from '{1}'", queue.Name, sSourceApplication);
            }

            //What if launching from Start menu
            List<String> processList = new List<string>();
            // A rundll32 source is relabelled as the device-settings launch when any running
            // rundll32 command line contains fdprint, InvokeTask and /pe. Every running rundll32
            // process is checked through a WMI query.
            if (sSourceApplication.Contains("rundll32"))
            {
                Process[] rundll32 = Process.GetProcessesByName("rundll32");

                foreach (Process p in rundll32)
                {
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + p.Id))
                    {
                        foreach (ManagementObject obj in searcher.Get())
                        {
                            // Command lines that WMI reports as null are skipped.
                            if (obj["CommandLine"] != null)
                            {
                                processList.Add(obj["CommandLine"].ToString());
                            }
                        }
                    }
                }

                if (processList.Count != 0)
                {
                    foreach (var elem in processList)
                    {
                        if (elem.Contains("fdprint") && elem.Contains("InvokeTask") && elem.Contains("/pe"))
                        {
                            sSourceApplication = "rundll32.exe_devicesettings";
                        }
                    }
                }
            }
            try
            {
                using (ObrefenExecutionContext _executionContext = new ObrefenExecutionContext(ExecutionContextEnum.DisplayPrintPreferences))
                {
                    // This context may be disposed out of order relative to contexts opened or
                    // closed while it is active.
                    _executionContext.AllowContextToBeRemovedOutOfOrder();

                    if (false == isWarmupOnly)
                    {
                        // The theme is applied only for a real invocation. Warmup never shows its
                        // window.
                        SetTheme();
                    }

                    // Initialize and show an empty main window. Shutting down is what causes us to actually get rid of the empty window.
                    var mainWindow = new MainWindow();
                    var applicationContextDataSourceClr = new ApplicationContextDataSourceClr(sSourceApplication, hWindowParent, isWindowModal);
                    mainWindow.isModalDialog = applicationContextDataSourceClr.GetIsPrinterPreferencesInvocation();

                    // Wire up the MV presentation provider that relates the UI will use to request event changes in the data model
                    var presentationProvider = new VDPresentationProvider(mainWindow);

                    // Full screen empty window is displayed now
                    _uiManager = new UIManager(presentationProvider, Dispatcher, isWarmupOnly);
                    // This first call shows the still-empty main window. It is shown again at the
                    // end of setup, once the model and UI are loaded.
                    _uiManager.ShowMainWindow(queue.Name, _hWindowParent, isWarmupOnly);

                    // The calls to setup the model will display some some of the full screen UI - we need to instrument these calls to modify the PDF splash page, which is useless at this point
                    _dataModelManager = new VDDataModelManager(driverProperties, userProperties, queue, abstractPrintTicket, isWarmupOnly, applicationContextDataSourceClr, request);
                    _dataModelManager.Initialize();

                    // We kill and re-load the data model again
                    (_dataModelManager as VDDataModelManager).SetInitialApplicationUiMode();

                    // Load the UI definition file
                    StreamResourceInfo info = GetResourceStream(new Uri("UIData.xml", UriKind.RelativeOrAbsolute));
                    // A missing UI definition throws. The catch below reports it as an
                    // initialization error and exits.
                    if (info == null || info.Stream == null)
                    {
                        throw new ApplicationException("Missing resource file: view/UIData.xml");
                    }

                    _explorerContextClr = applicationContextDataSourceClr.GetConstructionContext();
                    
                    _uiManager.Initialize(
                        _dataModelManager,
                        driverProperties,
                        userProperties,
                        queue,
                        info.Stream,
                        _explorerContextClr
                    );

                    presentationProvider.SetViewModelServices(_uiManager.UIServices);
                    _presentationProvider = presentationProvider;

                    // Save the model information
                    _strProductModel = _uiManager.UIServices.GetDriverProperties().GetString("ProductModelName");

                    if (false == isWarmupOnly)
                    {
                        _Telemetry = _uiManager.TelemetryUtil;
                        // Setting Topmost, activating the window and then clearing Topmost brings
                        // the window to the front without leaving it always on top.
                        mainWindow.Topmost = true;

                        _uiManager.ShowMainWindow(queue.Name, _hWindowParent, isWarmupOnly);

                        mainWindow.Activate();
                        // The window remains in front without being forced to stay topmost.
                        mainWindow.Topmost = false;

                        // wire up the OK, Cancel and Close buttons
                        var okCommand = new RelayCommand(param => OnOk());
                        // OK, Cancel and Close are wired only for real invocations. Warmup closes
                        // itself from code.
                        _uiManager.SetOkCommand(okCommand);

                        var cancelCommand = new RelayCommand(param => OnCancel());
                        _uiManager.SetCancelCommand(cancelCommand);

                        // Telemetry data for the Close button (X) is the same as the Cancel button.
                        var closeCommand = new RelayCommand(param => OnClose());
                        _uiManager.SetCloseCommand(closeCommand);

                        // The help command is set to null.
                        var helpCommand = default(RelayCommand);
                        _uiManager.SetHelpCommand(helpCommand);

                        // At this point all critical setup is complete, and we should NOT throw any exception. We are ready to use
                        // data model. We raise this for the debug data model as well in "warmup" mode so that we don't get asserts
                        // about not knowing what to do with some event.
                        _dataModelManager.ReadyToUseDataModel();

                        // Save printer-specific last opened app information so Print Preferences>File>Open will return to the last opened printer
                        userProperties.SetString("DesktopPrintExperienceLastOpenedPrinter", queue.Name);

                        var windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(mainWindow);
                        string strPath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

                        // If the test framework has requested performance data about our UI invocation, record it
                        TestAutomationSupportClr.RecordPrinterBuildTypeAndPerformanceDataWhenDriverUiOpenedIfAutomationEnabled(
                            windowInteropHelper.Handle,
                            queue.Name,
                            sSourceApplication
                        );
                    }
                    else
                    {
                        // At this point all critical setup is complete, and we should NOT throw any exception. We are ready to use
                        // data model. We raise this for the debug data model as well in "warmup" mode so that we don't get asserts
                        // about not knowing what to do with some event.
                        _dataModelManager.ReadyToUseDataModel();
                    }
                }

                if (true == isWarmupOnly)
                {
                    // invoke the Onclose handler (dispose of data model) without raising any events. Everything is still cold at this point, so the user should not be
                    // able to see any UI artifacts or perform any commands
                    OnClose();
                }
            }
            catch (Exception ex)
            {
                // Initialization failures show a fatal-error box and then exit through OnCancel.
                HandlePrintPreferencesInitializationException(ex);
            }
            finally
            {
                CleanupWarmupModeIfNecessary();
            }
        }

        private void HandlePrintPreferencesInitializationException(Exception e)
        {
            string messageBoxText = "An unknown error occurred initializing the Print Preferences application.";
            HandleExceptionAndExitApplication(e, messageBoxText);
        }

        private void HandleOkProcessingException(Exception e)
        {
            string messageBoxText = "An unknown error occurred closing the Print Preferences application. Changes to settings will probably not be saved.";

            HandleExceptionAndExitApplication(e, messageBoxText);
        }

        private void HandleExceptionAndExitApplication(Exception e, string messageBoxText)
        {
            var caption = "Fatal Error";
            var button = MessageBoxButton.OK;
            // The message box offers only an OK button. On OK, the app leaves through the cancel
            // path, discarding any pending changes.
            MessageBoxResult result = MessageBox.Show(messageBoxText, caption, button, MessageBoxImage.Hand);
            if (result == MessageBoxResult.OK)
            {
                OnCancel();
            }
            else
            {
                throw e;
            }
        }

        void OnUnhandledDispatcherException(object sender, DispatcherUnhandledExceptionEventArgs args)
        {
            // After the first unhandled exception, later reports are ignored so that cleanup runs
            // only once.
            if (_isExitingWithException)
                return;

            ProcessUnhandledException(args.Exception);
        }

        void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (_isExitingWithException)
                return;

            ProcessUnhandledException(args.ExceptionObject as Exception);
        }

        /// <summary>
        /// This only sets the exiting flag and releases the warmup mutex, so another warmup
        /// instance can acquire it.
        /// </summary>
        private void ProcessUnhandledException(Exception e)
        {
            _isExitingWithException = true;
            CleanupWarmupModeIfNecessary();
        }

        /// <summary>
        /// Resources are torn down in a fixed order: UI manager, data model, application execution
        /// context, then the warmup mutex, then the shutdown request. Each field is nulled, so a
        /// repeated call skips what is already disposed.
        /// </summary>
        private void CloseApplication()
        {
            if (_uiManager != null)
            {
                _uiManager.Dispose();
                _uiManager = null;
            }

            if (_dataModelManager != null)
            {
                _dataModelManager.Dispose();
                _dataModelManager = null;
            }

            if (_appObrefenExecutionContext != null)
            {
                // Disposing this context ends the application-wide context opened in
                // DisplayPrintPreferences.
                _appObrefenExecutionContext.Dispose();
                _appObrefenExecutionContext = null;
            }

            CleanupWarmupModeIfNecessary();

            Shutdown();

            // Focus returns to the parent window for every run except warmup. Standalone runs
            // never set _hWindowParent, so it is still IntPtr.Zero.
            if (!_isWarmupMode)
            {
                WindowHelper.SetForegroundWindow(_hWindowParent);
            }
        }

        /// <summary>
        /// This replaces every merged dictionary with exactly one theme. In high-contrast mode, a
        /// pure white window colour (255,255,255) selects the white dictionary. Any other colour,
        /// for example (0,0,0), selects the black one.
        /// </summary>
        private void SetTheme()
        {
            ResourceDictionary highContrastBlackDict = new ResourceDictionary
            {
                Source = new Uri("/belvinor-UIServices;component/View/VDResourcesHighContrast.xaml",
                                 UriKind.Relative)
            };

            ResourceDictionary highContrastWhiteDict = new ResourceDictionary
            {
                Source = new Uri("/belvinor-UIServices;component/View/VDResourcesHighContrastWhite.xaml",
                                 UriKind.Relative)
            };

            ResourceDictionary normalDict = new ResourceDictionary
            {
                Source = new Uri("/belvinor-UIServices;component/View/VDResources.xaml",
                                 UriKind.Relative)
            };

            Application.Current.Resources.MergedDictionaries.Clear();
            if (SystemParameters.HighContrast)
            {
                // If high colors contrast, then we reload all the resources using the high constrast color scheme unless
                // the windows high contrast color scheme is set to white.  Check for black by detecting the system
                // background color.
                Color color = SystemColors.WindowColor;

                if (color.R != 255 || color.G != 255 || color.B != 255)
                {
                    Application.Current.Resources.MergedDictionaries.Add(highContrastBlackDict);
                }
                else
                {
                    Application.Current.Resources.MergedDictionaries.Add(highContrastWhiteDict);
                }
            }
            else
            {
                Application.Current.Resources.MergedDictionaries.Add(normalDict);
            }
        }

        /// <summary>
        /// _Telemetry is assigned only for non-warmup runs that finish setup, so warmup runs and
        /// failed starts record no event. RunContext falls back to "Unknown" for any context value
        /// not listed here.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            if (_Telemetry != null)
            {
                Dictionary<string, string> stringEventTelemetryData = new Dictionary<string, string>();
                stringEventTelemetryData["UserType"] = "User";
                stringEventTelemetryData["ProductModel"] = _strProductModel;
                // kAdminContext and kAppContext both report "Application".
                if (_explorerContextClr == ExplorerContextClr.kAdminContext)
                {
                    stringEventTelemetryData["RunContext"] = "Application";
                }
                else if (_explorerContextClr == ExplorerContextClr.kUserContext)
                {
                    stringEventTelemetryData["RunContext"] = "User";
                }
                else if (_explorerContextClr == ExplorerContextClr.kAdministratorContext)
                {
                    stringEventTelemetryData["RunContext"] = "Admin";
                }
                else if (_explorerContextClr == ExplorerContextClr.kAppContext)
                {
                    stringEventTelemetryData["RunContext"] = "Application";
                }
                else
                {
                    stringEventTelemetryData["RunContext"] = "Unknown";
                }
        
                _strButtonPressedToCloseApp = _strButtonPressedToCloseApp ?? "";
                _Telemetry.TrackEventIfAllowed("Run", stringEventTelemetryData,
                                               null, false);
            }
        }

        /// <summary>
        /// This is reached from many exit paths, often more than once per run. Setting _warmupMutex
        /// to null turns repeat calls into no-ops, so the mutex is released at most once and
        /// disposed at most once. ReleaseMutex is called only when this instance acquired the
        /// mutex.
        /// </summary>
        protected void CleanupWarmupModeIfNecessary()
        {
            if (_warmupMutex != null)
            {
                if (_warmupMutexOwned)
                {
                    // Only the instance that acquired the mutex calls ReleaseMutex.
                    _warmupMutex.ReleaseMutex();
                    
                }
                _warmupMutex.Dispose();
                _warmupMutex = null;
            }
        }
    }
}
