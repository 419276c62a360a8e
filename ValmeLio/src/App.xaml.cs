/*
 * Runs a WPF print-time helper that reads a temporary XML request file named on the command line,
 * finds the matching printer queue through the printer extension manager, and shows the requested
 * job dialogs (fax, accounting, secure print, saved job, store in folder, message) one at a time.
 * OnStartup parses the file into fields and blocks until manager_OnPrinterQueuesEnumerated hands
 * over the queue context. It then takes a session-wide mutex and opens the first dialog through
 * GetNextDialogToDisplay and ShowDialog. Each dialog's OK, Cancel and Close commands lead back to
 * OnOk, OnCancel and OnClose. These write the outcome into a DataReturned element of the same XML
 * file and then either open the next pending dialog or shut down through CloseApplication.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Resources;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using ValmeLio.View;

namespace ValmeLio
{
    public partial class App : Application
    {
        #region Private Members

        /// <summary>
        /// Collects named timing events around OnStartup; the stopwatch below is started at the
        /// same point, after the command line has been accepted.
        /// </summary>
        private EventProfiler _profiler = new EventProfiler();

        private System.Diagnostics.Stopwatch _stopwatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// The "Local\" prefix puts this named mutex in the session namespace, so every instance in
        /// one session shares it. OnStartup waits on it before showing any dialog and OnClose
        /// releases it, which lets instances show their UI one after another.
        /// </summary>
        private static System.Threading.Mutex _uiSerializingMutex = new System.Threading.Mutex(false, "Local\\ValmeLioSerializationMutex");

        /// <summary>
        /// Auto-reset event that manager_OnPrinterQueuesEnumerated sets once the queue context is
        /// found; OnStartup waits up to 60 seconds on it before giving up.
        /// </summary>
        private static EventWaitHandle queueHandleObtainedEvent = new EventWaitHandle(false, EventResetMode.AutoReset);

        /// <summary>
        /// Holds the PrinterName value exactly as read, UNC prefix included;
        /// manager_OnPrinterQueuesEnumerated compares queue names against this full string.
        /// </summary>
        private string mstrQueueName = "";

        /// <summary>
        /// Path from the first command-line argument; it is read during startup and then loaded and
        /// saved again on every UpdateTemporaryXmlFileWithResults call.
        /// </summary>
        private string _sTempXmlDataFile = "";

        /// <summary>
        /// For a UNC name such as "\\srv\queue" this becomes "queue"; for a local name it is the
        /// whole name.
        /// </summary>
        private string _sPrinterName = "";

        /// <summary>
        /// Receives "\\srv" in the UNC example above; it stays empty for local printers.
        /// </summary>
        private string _sServerName = "";

        /// <summary>
        /// Message resource id chosen from the DisplayMessages flags; it stays empty when neither
        /// smart card flag is "Yes".
        /// </summary>
        private string _sMessageId = "";

        /// <summary>
        /// Print ticket XML decoded from the Fax request, passed to each JMDataModelManager that
        /// ShowDialog builds.
        /// </summary>
        private string _sPrintTicketXml = "";

        /// <summary>
        /// Dialogs still waiting to be shown. GetNextDialogToDisplay removes each one as it is
        /// chosen, so the order entries were added in has no effect on display order.
        /// </summary>
        private List<JMUIManager.DialogTypes> _lDialogTypes = new List<JMUIManager.DialogTypes>();

        /// <summary>
        /// Set only by OnCancel; after the first ShowDialog, OnStartup checks it for
        /// NoActionRequired to decide whether to exit straight away.
        /// </summary>
        private PrintTimeUiResultEnum _printTimeUIResultEnum = PrintTimeUiResultEnum.Cancel;

        /// <summary>
        /// Startup-wide context created in OnStartup and disposed by CloseApplication; the other
        /// four are rebuilt for each dialog in ShowDialog.
        /// </summary>
        private ObrefenExecutionContext    _appObrefenExecutionContext = null;
        private IDataModelManager        _dataModelManager          = null;
        private IPresentationProvider    _presentationProvider      = null;
        private JMUIManager              _uiManager                 = null;
        private QueuePropertyBag         _queuePropertyBag          = null;

        /// <summary>
        /// Signature of the native export looked up in the core interop library when the desktop
        /// style registry flag is set.
        /// </summary>
        private delegate int IsMouseOverAModernUiAppDelegate();

        /// <summary>
        /// Set by OnOk and OnCancel; OnClose uses it to avoid cancelling and writing a Cancel
        /// result when the window closes after one of them already ran.
        /// </summary>
        private bool _userClickedOkOrCancel = false;
        /// <summary>
        /// Once set, both unhandled-exception handlers return without further work.
        /// </summary>
        private bool _isExitingWithException = false;
        /// <summary>
        /// Assigned by the enumeration callback and only read after queueHandleObtainedEvent has
        /// been signalled.
        /// </summary>
        private IPrinterExtensionContext _pQueueContext = null;
        /// <summary>
        /// Stays 0 when the JobId text does not parse as an unsigned 32-bit number.
        /// </summary>
        private uint _dwJobId = 0;
        /// <summary>
        /// True from ShowMainWindow until the window is hidden; OnOk clears it first so that
        /// afterwards it is true only if a new dialog was opened.
        /// </summary>
        private bool _fDialogIsOpen = false;
        private JMUIManager.DialogTypes _currentDialogOpen = JMUIManager.DialogTypes.None;
        /// <summary>
        /// The first write in a run replaces any existing DataReturned element; later writes keep
        /// that element, so results from successive dialogs are added to it.
        /// </summary>
        private bool _updatedXmlFile = false;
        /// <summary>
        /// Namespace for the PrinterName, PrinterDriverID, JobId and ClientAppFilespec elements;
        /// the Request subtree is read without it.
        /// </summary>
        private string _sPrintExperience20Namespace = "http://xml.namespaces.obrefen.com/Enterprise/Print/PrintExperience/2.0";
        /// <summary>
        /// Manual-reset named event created in the signalled state; its name ends with this process
        /// id, so another process can open it by that name.
        /// </summary>
        private EventWaitHandle _appExecutingEvent = null;
        /// <summary>
        /// True only when the registry flag is 1 and the native check returns something other than
        /// 101; ShowDialog then resizes the window as a tool window.
        /// </summary>
        private bool _styleForDesktopUi = false;

        #endregion

        #region events

        /// <summary>
        /// If the data model refuses OK, the window is shown again and the method returns before
        /// anything is written, so the user stays in the same dialog. Otherwise the results are
        /// written and the next pending dialog, if any, is opened.
        /// </summary>
        public void OnOk()
        {
            try
            {
                using (ObrefenExecutionContext ctxt = new ObrefenExecutionContext(ExecutionContextEnum.IDS_Framework_EventContext_OnOk))
                {
                    // Out-of-order removal is permitted because ShowDialog, called inside this
                    // scope, creates its own contexts while this one is still open.
                    ctxt.AllowContextToBeRemovedOutOfOrder();

                    _uiManager.HideMainWindow();
                    _fDialogIsOpen = false;
                    if (_dataModelManager.OnOk() == false)
                    {
                        _uiManager.UnhideMainWindow();
                        return;
                    }
                    _uiManager.OnOk();

                    _userClickedOkOrCancel = true;

                    // The return code back to the main user interface is success - there were some changes to the data model that need to be 
                    // applied on OK.

                    // Get the users printing preferences, and write it back to the appropriate temporary xml file. The reading
                    // process the data from the xml file, and the main user interface returns that information in the appropriate COM interface
                    // for the 'reason' for the dll being called
                    //
                    List<Tuple<string, string>> accountingData = new List<Tuple<string, string>>();
                    // A non-null list makes UpdateTemporaryXmlFileWithResults ask the UI manager
                    // for user-entered data, and emit it as CpssAttributesOut when it was
                    // modified.
                    UpdateTemporaryXmlFileWithResults(PrintTimeUiResultEnum.Ok, accountingData);

                    JobEventManagerWindowBase nextMainWindow = null;
                    JMUIManager.DialogTypes nextDialogType;

                    // Uses the same server, printer, job and message details parsed at startup, so
                    // each following dialog refers to the same job.
                    if (GetNextDialogToDisplay(_sServerName, _sPrinterName, (int)_dwJobId, _sMessageId,
                       out nextMainWindow, out nextDialogType))
                    {
                        ShowDialog(nextMainWindow, nextDialogType);
                    }
                }

                // Checked after the using block has closed its context; the application closes
                // only when no new dialog was opened above.
                if (_fDialogIsOpen == false)
                {
                    CloseApplication();
                }
            }
            catch (Exception e)
            {
                // Error is written first; HandleOkProcessingException then shows a message box
                // and, on OK, calls OnCancel with Error, which writes Error a second time.
                UpdateTemporaryXmlFileWithResults(PrintTimeUiResultEnum.Error);
                HandleOkProcessingException(e);
            }
        }

        public void OnClose()
        {
            // The window is hidden and the mutex released on every close, whether or not OK or
            // Cancel ran before it.
            _uiManager.HideMainWindow();
            _fDialogIsOpen = false;

            // Required so that application can exit after closing this window.
            _uiSerializingMutex.ReleaseMutex();

            // Only a close that did not follow OK or Cancel cancels the data model, records Cancel
            // and exits.
            if (_userClickedOkOrCancel == false)
            {
                using (ObrefenExecutionContext ctxt = new ObrefenExecutionContext(ExecutionContextEnum.IDS_Framework_EventContext_OnClose))
                {
                    _dataModelManager.OnCancel();
                    UpdateTemporaryXmlFileWithResults(PrintTimeUiResultEnum.Cancel);
                }
                CloseApplication();
            }
        }

        /// <summary>
        /// Defaults to Cancel; ShowDialog passes NoActionRequired when the UI manager declines to
        /// initialize, and the exception handler passes Error. Only Cancel closes the application
        /// here; for the others the caller decides.
        /// </summary>
        public void OnCancel(PrintTimeUiResultEnum resultEnum = PrintTimeUiResultEnum.Cancel)
        {

            using (ObrefenExecutionContext ctxt = new ObrefenExecutionContext(ExecutionContextEnum.IDS_Framework_EventContext_OnCancel))
            {
                _uiManager.HideMainWindow();
                _fDialogIsOpen = false;
                // Stored so OnStartup can see NoActionRequired after ShowDialog returns.
                _printTimeUIResultEnum = resultEnum;

                _dataModelManager.OnCancel();

                _userClickedOkOrCancel = true;

                UpdateTemporaryXmlFileWithResults(resultEnum);
            }
            if (resultEnum == PrintTimeUiResultEnum.Cancel)
            {
                CloseApplication();
            }

        }

        /// <summary>
        /// Order matters: the command line must be parsed before the queue name is known, the queue
        /// context must arrive before any dialog can be built, and the mutex is taken before the
        /// first dialog is shown.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            ObrefenDebug.PromptToAttachDebugger();

            CoreInterop.VoyagerRuntimeConfigurationClr.InjectLowLevelFacilitiesIntoDependentComponents();

            CoreInterop.TestAutomationSupportClr.RecordPerformanceDataWhenDriverUiRequestedIfAutomationEnabled();

            #region Detect Registry Flags

            try
            {
                string key   = @"HKEY_LOCAL_MACHINE\Software\Obrefen\PrinterDriver\V6.0\ValmeLio";
                string value = "DesktopUiStyle";
    
                // Returns null when the key or value is missing, which leaves the desktop style
                // off.
                object returnedValue = Microsoft.Win32.Registry.GetValue(key, value, null);
    
                // A value that is not an int makes the cast throw; the catch below only asserts,
                // so the style stays off.
                if (returnedValue != null && (int)returnedValue == 1)
                {
                    /// Check for exe path
                    string executablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    // The native library is expected in the same folder as this assembly, under
                    // the file name held in BuildTimeData.
                    string libFullPath = Path.Combine(executablePath, BuildTimeData.sCoreInteropDll);
                    using (UnmanagedLibrary dll = new UnmanagedLibrary(libFullPath, true))
                    {
                        var isMouseOverAModernUiAppFunc = dll.GetUnmanagedFunction<IsMouseOverAModernUiAppDelegate>("IsMouseOverAModernUiApp");

                        int nIsModernRetVal = isMouseOverAModernUiAppFunc();

                        _styleForDesktopUi = !(nIsModernRetVal == 101);        // !IS_MODERN_EXPERIENCE
                    }

                }
            }
            catch (Exception exe)
            {
                ObrefenDebug.Assert(false, exe.Message);
            }

            #endregion

            string sQueueName = "";
            string sDriverGuid = "";
            string sClientAppFilespec = "";

            #region Command-Line Validation and processing

            // Without a file argument there is nothing to read or write back, so the application
            // shuts down at once.
            if (e.Args.Length >= 1)
            {
                try
                {
                    _sTempXmlDataFile = e.Args[0];

                    // Any missing element below makes the .Value access throw; the catch then
                    // shuts the application down.
                    XDocument xdocTempFile = XDocument.Load(_sTempXmlDataFile);

                    XElement xe = xdocTempFile.Element("ValmeLio");

                    XNamespace ns = _sPrintExperience20Namespace;

                    sQueueName = xe.Element(ns + "PrinterName").Value;

                    // The printer name read from the XML file may be the UNC share name for network printers;
                    //     therefore we need to parse it out.
                    if (sQueueName.StartsWith(@"\\", StringComparison.InvariantCulture) == true)
                    {
                        // This has the UNC share prefix, so we need to strip it off and 
                        // split the share name into the server and queue...

                        int iSlashPosn = 0;

                        // Traced for "\\srv\queue": the last backslash is at index 5, Substring(6)
                        // gives "queue" and Remove(5) gives "\\srv".
                        iSlashPosn = sQueueName.LastIndexOf('\\');

                        _sPrinterName = sQueueName.Substring(iSlashPosn + 1);
                        _sServerName = sQueueName.Remove(iSlashPosn);
                    }
                    else
                    {
                        _sPrinterName = sQueueName;
                    }

                    sDriverGuid = xe.Element(ns + "PrinterDriverID").Value;

                    // Details of print job
                    UInt32.TryParse(xe.Element(ns + "JobId").Value, out _dwJobId);

                    sClientAppFilespec = xe.Element(ns + "ClientAppFilespec").Value;

                    // Get the dialogs that need to be displayed
                    XElement xeDialogTypes = xe.Element("Request").Element("DialogTypes");

                    // Each flag must be exactly "Yes" (ordinal, case-sensitive); any other text
                    // leaves that dialog out.
                    if (xeDialogTypes.Element("Accounting").Value.Equals("Yes"))
                    {
                        _lDialogTypes.Add(JMUIManager.DialogTypes.Accounting);
                    }

                    if (xeDialogTypes.Element("Message").Value.Equals("Yes"))
                    {
                        _lDialogTypes.Add(JMUIManager.DialogTypes.Message);

                        XElement xeDisplayMessages = xe.Element("Request").Element("DisplayMessages");

                        // Check for which message to display...
                        if (xeDisplayMessages.Element("DisplaySmartCardGeneralError").Value.Equals("Yes"))
                        {
                            // The general error takes precedence; the service error is only
                            // checked when the general flag is not "Yes".
                            _sMessageId = "IDS_SMART_CARD_READER_REQUIRED_MSG";
                        }
                        else if (xeDisplayMessages.Element("DisplaySmartCardServiceError").Value.Equals("Yes"))
                        {
                            _sMessageId = "IDS_SMART_CARD_SERVICE_NOT_STARTED_MSG";
                        }
                    }

                    if (xeDialogTypes.Element("Fax").Value.Equals("Yes"))
                    {
                        _lDialogTypes.Add(JMUIManager.DialogTypes.Fax);

                        // Get the print ticket that was created in the migration dialog. This is PPD from a non migration driver / device.
                        // This is needed in the Fax screen to determine what options / device the Fax can be sent to. 
                        XElement xePrintTicket = xe.Element("Request").Element("PrintTicket");

                        string sPrintTicket = xePrintTicket.Value;

                        // The Base64 text is decoded and the bytes read as ASCII into the print
                        // ticket string.
                        byte[] dataBytes = Convert.FromBase64String(sPrintTicket);
                        _sPrintTicketXml = System.Text.Encoding.ASCII.GetString(dataBytes);
                    }

                    if (xeDialogTypes.Element("SecurePrint").Value.Equals("Yes"))
                    {
                        _lDialogTypes.Add(JMUIManager.DialogTypes.SecurePrint);
                    }

                    if (xeDialogTypes.Element("StoreFileInFolder").Value.Equals("Yes"))
                    {
                        _lDialogTypes.Add(JMUIManager.DialogTypes.StoreFileInFolder);
                    }

                    if (xeDialogTypes.Element("SavedJob").Value.Equals("Yes"))
                    {
                        _lDialogTypes.Add(JMUIManager.DialogTypes.SavedJob);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading the request shuts the application down before the
                    // base startup runs.
                    ObrefenDebug.Assert(false, "Error: Failed reading XML file specified by command line: " + ex.Message);

                    Current.Shutdown();
                    return;
                }
            }
            else
            {
                Current.Shutdown();
                return;
            }

            #endregion

            // Timing starts only once the command line has been accepted.
            _stopwatch.Start();
            _profiler.AddEvent("begin OnStartup()");

            base.OnStartup(e);

            // An empty PrinterName element leaves nothing to match against the enumerated queues.
            if (sQueueName.Length == 0)
            {
                Current.Shutdown();
                return;
            }

            mstrQueueName = sQueueName;

            try
            {
                // A malformed driver id makes the Guid constructor throw, which is caught below
                // and shuts the application down.
                Guid driverGuid = new Guid(sDriverGuid);

                PrinterExtensionManager manager = new PrinterExtensionManager();
                manager.OnPrinterQueuesEnumerated += new EventHandler<PrinterQueuesEnumeratedEventArgs>(
                   manager_OnPrinterQueuesEnumerated);
                // Registers for the driver's queues; the enumeration callback signals
                // queueHandleObtainedEvent when it finds this queue.
                manager.EnableEvents(driverGuid);
            }
            catch (Exception)
            {
                Current.Shutdown();
                return;
            }


            // Unhandled-exception handlers are attached only after the extension manager has been
            // set up.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(OnUnhandledDispatcherException);

            _profiler.AddEvent("end OnStartup()");

            // Blocks the startup thread for up to 60,000 ms waiting for the callback.
            bool bQueueHandleReceived = queueHandleObtainedEvent.WaitOne(60 * 1000);
            if (bQueueHandleReceived == false)
            {
                ObrefenDebug.Assert(false, "1 minute timeout while waiting for context object to load up for printer queue, exiting PrintTimeUIApp");
                Current.Shutdown();
                return;
            }

            // The property bag wraps the matched queue and is shared by every dialog's data model
            // and UI manager.
            _queuePropertyBag = new QueuePropertyBag(_pQueueContext.Queue);

            // Context information attached here describes this queue and driver for everything
            // logged through the execution contexts.
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.IDS_ProxyContextName, _pQueueContext.Queue.Name); 
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.IDS_PDL_Type, ProductDataUtility.GetInternalProductName(_pQueueContext.DriverProperties));
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.IDS_ProductModelName, ProductDataUtility.GetProductModelName(_pQueueContext.DriverProperties));
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.IDS_AttributePdl, CoreInterop.ValueIdClr.GetCpssStringFromValueEnum((ObbeNo.DataModelIdsClr.ValueEnum)ProductDataUtility.GetPdl( _pQueueContext.DriverProperties)));
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.IDS_DriverApp, "v4-driver");
            ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.IDS_PrintPreferencesParamPointer);

            int processId = Process.GetCurrentProcess().Id;
            string appEventName = "{D8FFC54E-5DC6-4A21-99F9-90A364D65831}_" + processId.ToString();
            // Every process gets its own event name because the process id is appended.
            _appExecutingEvent = new EventWaitHandle(true, EventResetMode.ManualReset, appEventName);

            try
            {
                // Waits with no timeout until no other instance in the session holds the mutex.
                _uiSerializingMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // Don't care - this is normal exit, if somehow one single process exits without 
                // releasing the mutex when it should.
            }

            try
            {
                bool bDialogDisplayed = false;

                // Stays open for the life of the application and is disposed only in
                // CloseApplication.
                _appObrefenExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.IDS_Framework_EventContext_OnStartup,
                   "Printer: '{0}'; App: '{1}'; Temp Xml File: '{2}'",
                   _sPrinterName, sClientAppFilespec, _sTempXmlDataFile);

                using (ObrefenExecutionContext ctxt = new ObrefenExecutionContext(ExecutionContextEnum.EventContext_OnStartup_View))
                {
                    ctxt.AllowContextToBeRemovedOutOfOrder();
                    // The theme is applied before the first dialog window is built.
                    SetTheme();

                    //Determine the next Dialog to Display and open it.
                    //

                    JobEventManagerWindowBase nextMainWindow = null;
                    JMUIManager.DialogTypes nextDialogType;

                    bDialogDisplayed = GetNextDialogToDisplay(_sServerName, _sPrinterName, (int)_dwJobId, _sMessageId,
                       out nextMainWindow, out nextDialogType);

                    if (bDialogDisplayed)
                    {
                        ShowDialog(nextMainWindow, nextDialogType);
                    }
                }

                // after showing dialogs if no dialog is open and no user action required the application should exit (that is driver can proceed with the next action).
                if (bDialogDisplayed && _fDialogIsOpen == false && _printTimeUIResultEnum == PrintTimeUiResultEnum.NoActionRequired)
                {
                    // ShowDialog may have called OnCancel(NoActionRequired), which hides the
                    // window without closing the application; the application is closed here in
                    // that case.
                    CloseApplication();
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the first dialog ends in a message box and
                // OnCancel with Error.
                HandlePrintPreferencesInitializationException(ex);
            }
        }

        /// <summary>
        /// Stops at the first context whose queue name equals mstrQueueName exactly; if none
        /// matches, the event is never set and OnStartup gives up after its timeout.
        /// </summary>
        private void manager_OnPrinterQueuesEnumerated(object sender, PrinterQueuesEnumeratedEventArgs args)
        {
            foreach (IPrinterExtensionContext context in args)
            {

                if (context.Queue.Name == mstrQueueName)
                {
                    _pQueueContext = context;
                    queueHandleObtainedEvent.Set();
                    return;
                }
            }
        }

        /// <summary>
        /// The three command handlers ignore their parameter and forward to the matching event
        /// method.
        /// </summary>
        private void OnOkCommandExecuted(object param)
        {
            OnOk();
        }

        private void OnCancelCommandExecuted(object param)
        {

            OnCancel();
        }

        private void OnCloseCommandExecuted(object param)
        {
            OnClose();
        }

        /// <summary>
        /// Builds a new presentation provider, UI manager and data model for each dialog. If the UI
        /// manager declines to initialize, the method cancels with NoActionRequired and returns
        /// before any window is shown or commands are bound.
        /// </summary>
        private void ShowDialog(JobEventManagerWindowBase theMainWindow, JMUIManager.DialogTypes nextDialogType)
        {
            VoyagerDesktopUIServices.View.VDPresentationProvider vdpp = new VoyagerDesktopUIServices.View.VDPresentationProvider(theMainWindow);
            _uiManager = new JMUIManager(vdpp);

            // Attempt to create a print ticket to supply the image service. If there is something wrong with this, there
            // isn't anything that can be done about it in the short term as this print ticket
            // isn't being updated and returned to the spooler. At least, log that this failed.
            //
            VoyagerDesktopUtilities.PrintTicketUtilities.SystemPrintingPrintTicket printTicket = VoyagerDesktopUtilities.PrintTicketUtilities.SystemPrintingPrintTicket.GetUserDefaultSystemPrintingPrintTicketForQueueAsAdmin(_pQueueContext.Queue.Name, false);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.IDS_ProxyContextName, _pQueueContext.Queue.Name); 
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.IDS_DriverApp, "v4-driver");
            ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.IDS_PrintPreferencesParamPointer);

            _dataModelManager = new JMDataModelManager(_pQueueContext.DriverProperties, _pQueueContext.UserProperties, _queuePropertyBag, _pQueueContext.Queue, this._sPrintTicketXml,
               printTicket.GetPrintCapabilitiesAsXmlString(false));
            _dataModelManager.Initialize();

            // JMUIData.xml is loaded from the application's resources; a missing resource throws,
            // and the caller's exception handling takes over.
            StreamResourceInfo streamInterfaceRes = System.Windows.Application.GetResourceStream(new Uri("JMUIData.xml", UriKind.RelativeOrAbsolute));
            if ((streamInterfaceRes == null) || (streamInterfaceRes.Stream == null))
            {
                throw new System.ApplicationException("Missing resource file: JMUIData.xml");
            }

            if (_uiManager.Initialize(_dataModelManager, _queuePropertyBag, _pQueueContext.DriverProperties, _pQueueContext.UserProperties, 
                  _pQueueContext.Queue, streamInterfaceRes.Stream, nextDialogType) == false)
            {
                OnCancel(PrintTimeUiResultEnum.NoActionRequired);
                return;
            }
            vdpp.SetViewModelServices(_uiManager.UIServices);
            _presentationProvider = vdpp;

            theMainWindow.SetImages(_uiManager.UIServices);
            if (_styleForDesktopUi)
            {
                theMainWindow.ResizeAsToolWindow();
            }

            // No owner window handle is passed.
            _uiManager.ShowMainWindow(_pQueueContext.Queue.Name, IntPtr.Zero);
            _fDialogIsOpen = true;
            _currentDialogOpen = nextDialogType;

            // Binds the buttons to OnOk, OnCancel and OnClose through RelayCommand; the help
            // command is set to null.
            RelayCommand okCommand = new RelayCommand(OnOkCommandExecuted);
            _uiManager.SetOkCommand(okCommand);
            RelayCommand cancelCommand = new RelayCommand(OnCancelCommandExecuted);
            _uiManager.SetCancelCommand(cancelCommand);
            RelayCommand closeCommand = new RelayCommand(OnCloseCommandExecuted);
            _uiManager.SetCloseCommand(closeCommand);
            RelayCommand helpCommand = null;
            _uiManager.SetHelpCommand(helpCommand);

            // Called once the window is shown and every command is bound.
            _dataModelManager.ReadyToUseDataModel();

            WindowInteropHelper wih = new WindowInteropHelper(theMainWindow);
            // The window handle and the executable path are passed to test automation together
            // with the queue name.
            string sPrintTimeUIExecutablePath = Process.GetCurrentProcess().MainModule.FileName;
            CoreInterop.TestAutomationSupportClr.RecordPrinterBuildTypeAndPerformanceDataWhenDriverUiOpenedIfAutomationEnabled(wih.Handle, mstrQueueName, sPrintTimeUIExecutablePath);

        }

        /// <summary>
        /// Picks by fixed priority: Fax, Accounting, SecurePrint, SavedJob, StoreFileInFolder, then
        /// Message, removing the chosen entry. For a list of Accounting, Message and Fax, the calls
        /// return Fax, Accounting, Message and then false. The final branch is reached when only
        /// Message is left, since OnStartup adds only these six types.
        /// </summary>
        private bool GetNextDialogToDisplay(string sServerName, string sPrinterName, int iJobId, string sMessageId, out JobEventManagerWindowBase theMainWindow, out JMUIManager.DialogTypes dialogType)
        {
            if (_lDialogTypes.Count == 0)
            {
                theMainWindow = null;
                dialogType = JMUIManager.DialogTypes.None;

                return false;
            }

            if (_lDialogTypes.Contains(JMUIManager.DialogTypes.Fax))
            {
                _lDialogTypes.Remove(JMUIManager.DialogTypes.Fax);
                theMainWindow = new FaxMainWindow();
                dialogType = JMUIManager.DialogTypes.Fax;
            }
            else if (_lDialogTypes.Contains(JMUIManager.DialogTypes.Accounting))
            {
                _lDialogTypes.Remove(JMUIManager.DialogTypes.Accounting);
                theMainWindow = new AccountingMainWindow(sServerName, sPrinterName, iJobId);
                dialogType = JMUIManager.DialogTypes.Accounting;
            }
            else if (_lDialogTypes.Contains(JMUIManager.DialogTypes.SecurePrint))
            {
                _lDialogTypes.Remove(JMUIManager.DialogTypes.SecurePrint);
                theMainWindow = new SecurePrintWindow(sServerName, sPrinterName, iJobId);
                dialogType = JMUIManager.DialogTypes.SecurePrint;
            }
            else if (_lDialogTypes.Contains(JMUIManager.DialogTypes.SavedJob))
            {
                _lDialogTypes.Remove(JMUIManager.DialogTypes.SavedJob);
                theMainWindow = new SavedJobWindow(sServerName, sPrinterName, iJobId);
                dialogType = JMUIManager.DialogTypes.SavedJob;
            }
            else if (_lDialogTypes.Contains(JMUIManager.DialogTypes.StoreFileInFolder))
            {
                _lDialogTypes.Remove(JMUIManager.DialogTypes.StoreFileInFolder);
                theMainWindow = new StoreFileInFolderWindow(sServerName, sPrinterName, iJobId);
                dialogType = JMUIManager.DialogTypes.StoreFileInFolder;
            }
            else
            {
                _lDialogTypes.Remove(JMUIManager.DialogTypes.Message);
                theMainWindow = new MessageMainWindow(sMessageId);
                dialogType = JMUIManager.DialogTypes.Message;            
            }

            return true;
        }


        private void HandlePrintPreferencesInitializationException(Exception e)
        {
            // Used when startup fails before or while showing the first dialog.
            string messageBoxText =
               "An unknown error occurred initializing the Print Job Event Manager application.";

            HandleExceptionAndExitApplication(e, messageBoxText);
        }

        private void HandleOkProcessingException(Exception e)
        {
            // Used when OK processing throws after the window has been hidden.
            string messageBoxText =
               "An unknown error occurred closing the Print Job Event Manager application. " +
               "Changes to settings will probably not be saved.";

            HandleExceptionAndExitApplication(e, messageBoxText);
        }

        /// <summary>
        /// With only an OK button the box normally returns OK, so the usual path records Error
        /// through OnCancel; the rethrow is reached only for any other result.
        /// </summary>
        private void HandleExceptionAndExitApplication(Exception e, string messageBoxText)
        {
            string caption = "Fatal Error";
            MessageBoxButton button = MessageBoxButton.OK;
            MessageBoxResult result = MessageBox.Show(messageBoxText, caption, button, MessageBoxImage.Error);
            if (result == MessageBoxResult.OK)
            {
                OnCancel(PrintTimeUiResultEnum.Error);
                return;
            }
            throw e;
        }

        private void OnUnhandledDispatcherException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            // Lets only the first unhandled exception be processed.
            if (_isExitingWithException == true)
            {
                return;
            }

            ProcessUnhandledException(args.Exception);
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (_isExitingWithException == true)
            {
                return;
            }

            ProcessUnhandledException(args.ExceptionObject as Exception);
        }

        private void ProcessUnhandledException(Exception e)
        {
            // Only sets the flag; both handlers check it first.
            _isExitingWithException = true;
        }

        /// <summary>
        /// Disposes the UI manager, the data model and the startup context in that order, skipping
        /// any that were never created, then shuts the application down.
        /// </summary>
        private void CloseApplication()
        {

            if (_uiManager != null)
            {
                _uiManager.Dispose();
            }
            if (_dataModelManager != null)
            {
                _dataModelManager.Dispose();
            }

            if (_appObrefenExecutionContext != null)
            {
                _appObrefenExecutionContext.Dispose();
            }

            Current.Shutdown();
        }

        private void SetTheme(bool forceHighContrast = false)
        {
            // All three dictionaries come from the belvinor-UIServices assembly; exactly one of
            // them is merged.
            ResourceDictionary highContrastRd = new ResourceDictionary() { Source = new Uri("/belvinor-UIServices;component/View/VDResourcesHighContrast.xaml", UriKind.Relative) };
            ResourceDictionary highContrastWhiteRd = new ResourceDictionary() { Source = new Uri("/belvinor-UIServices;component/View/VDResourcesHighContrastWhite.xaml", UriKind.Relative) };
            ResourceDictionary classicRd = new ResourceDictionary() { Source = new Uri("/belvinor-UIServices;component/View/VDResources.xaml", UriKind.Relative) };
            // Cleared first so that calling this again replaces the theme instead of stacking
            // dictionaries.
            Resources.MergedDictionaries.Clear();
            if (SystemParameters.HighContrast)
            {
                Color clr = System.Windows.SystemColors.WindowColor;
                // In high contrast mode, any window color other than pure white (255, 255, 255)
                // selects the dark high-contrast dictionary; pure white selects the white one.
                if ((clr.R != 255) || (clr.G != 255) || (clr.B != 255))
                {
                    Resources.MergedDictionaries.Add(highContrastRd);
                }
                else
                {
                    Resources.MergedDictionaries.Add(highContrastWhiteRd);
                }
            }
            else
            {
                Resources.MergedDictionaries.Add(classicRd);
            }
        }

        public enum CallbackReasonEnum
        {
            StartOfSpooling = 0,
            SpoolFileDone_RenderingNotWaiting = 1,
            SpoolFileDone_RenderingWaiting = 2,
        }

        /// <summary>
        /// The name of each value is written as text into PrintTimeUiResultOut by ToString.
        /// </summary>
        public enum PrintTimeUiResultEnum
        {
            Ok,
            Cancel,
            NoActionRequired,
            Error,
        }

        /// <summary>
        /// Loads the temporary file, rewrites its DataReturned element and saves it back. Any
        /// exception is only asserted, so a failed write does not stop the calling flow.
        /// </summary>
        private void UpdateTemporaryXmlFileWithResults(PrintTimeUiResultEnum ePrintTimeUiResult, List<Tuple<string, string>> accountingData = null)
        {
            try
            {
                bool bModifiedByUser = false;
                if (accountingData != null)
                {
                    // if no data is retrieved then the data will not be processed.
                    bModifiedByUser = _uiManager.GetUserEnteredData(accountingData);
                }
                bool fGenerateNewPrintTicket = _uiManager.NeedToReturnPrintTicket() ;

                XDocument xdocTempFile = XDocument.Load(_sTempXmlDataFile);

                XElement xeRoot = xdocTempFile.Element("ValmeLio");
                XElement xeDataReturned = xeRoot.Element("DataReturned");

                // Only the first write in a run discards a DataReturned element left in the
                // request file.
                if (_updatedXmlFile == false)
                {
                    if (xeDataReturned != null)
                    {
                        xeDataReturned.Remove();
                    }

                    xeDataReturned = new XElement("DataReturned");
                    xeRoot.Add(xeDataReturned);
                }

                // The old result is removed, so only the latest PrintTimeUiResultOut remains.
                if (xeDataReturned.Element("PrintTimeUiResultOut") != null)
                {
                    xeDataReturned.Element("PrintTimeUiResultOut").Remove();
                }
                xeDataReturned.Add(new XElement("PrintTimeUiResultOut", ePrintTimeUiResult.ToString()));
                if (fGenerateNewPrintTicket)
                {
                    xeDataReturned.Add(new XElement("UiHasMadeChangesToDataModel", bModifiedByUser));
                }

                // Attributes are written only for OK with user changes; each tuple becomes an
                // element named by Item1 with Item2 as its text, and a name that is not valid XML
                // throws into the catch.
                if (ePrintTimeUiResult == PrintTimeUiResultEnum.Ok && bModifiedByUser)
                {
                    XElement xeCpssAttributes = new XElement("CpssAttributesOut");

                    foreach (Tuple<string, string> t in accountingData)
                    {
                        xeCpssAttributes.Add(new XElement(t.Item1, t.Item2));
                    }

                    xeDataReturned.Add(xeCpssAttributes);

                    if (fGenerateNewPrintTicket)
                    {
                        // A null or empty print ticket string leaves out the PrintTicket element.
                        string sPrintTicketXml = _dataModelManager.GetXmlForUpdatedPrintTicket();
                        if (String.IsNullOrEmpty(sPrintTicketXml) == false)
                        {
                            string sPrintTicket = VoyagerDesktopUtilities.PrintTicketUtilities.DataEncrypter.Base64EncodeUnicodeString(sPrintTicketXml);

                            XElement xePrintTicket = new XElement("PrintTicket", sPrintTicket);
                            xeDataReturned.Add(xePrintTicket);
                        }
                    }
                }

                // Marks that DataReturned now exists, so later calls in the same run keep it.
                _updatedXmlFile = true;
                xdocTempFile.Save(_sTempXmlDataFile);
            }
            catch (Exception e)
            {
                ObrefenDebug.Assert(false, e.Message);
            }
        }

        #endregion

    } // end class App
} // end namespace ValmeLio
