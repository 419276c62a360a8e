/*
 * Builds and owns the print-settings user interface for one printer queue. Initialize creates a
 * UIServices hub and registers each manager, utility and feature handler on it, then builds the
 * XML-driven UI, the mode manager and the state rules. ShowMainWindow takes the main window from
 * the presentation provider, wires its commands and events and, unless warming up, shows it and
 * pushes it in front of other applications. The command setters route OK, Cancel, Close and Help
 * through that window, and OnOk checks the job type before the dialog closes. Dispose releases
 * part of what Initialize built.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUIServices.View;
using CoreInterop;

namespace VoyagerDesktopApp
{
    /// <summary>
    /// Initialize registers this instance on UIServices as its application services, so code
    /// holding UIServices can ask it for the current UI mode.
    /// </summary>
    class UIManager : IDisposable, IApplicationServices
    {
        #region Private Data Members

        /// <summary>
        /// Set only by Initialize, so it is null before that; OnLogCurrentSettingsRequest checks
        /// for this.
        /// </summary>
        private IDataModelManager _dataModelManager;

        /// <summary>
        /// Given to the constructor and read only by Initialize, where it decides whether telemetry
        /// is created; ShowMainWindow takes its own warm-up flag instead.
        /// </summary>
        private bool _isWarmupOnly;
        
        /// <summary>
        /// Supplies the main window and is passed to UIServices and UIModeManager.
        /// </summary>
        private IVDPresentationProvider _presentationProvider;
        private MoleculeContainerManager _moleculeContainerManager;

        private XmlUIBuilder _UIBuilder;
        private IMainWindow _window;
        private VoyagerStateManager _stateManager;

        private DialogManager _dialogManager;

        private HelpLauncher _helpLauncher;

        private ContextTracker _contextTracker;

        private ActionCenter _actionCenter;
        private StringRequestManager _stringRequestManager;
        private ImageRequestManager _imageRequestManager;
        private UIServices _uiServices;
        private UIHandlerManager _handlerManager;
        private SettingsManager _settingsManager;
        private UIModeManager _modeManager;
        private UIMediaUtility _mediaUtility;
        private BidiUtility _bidiUtility;
        private UISpecialPagesUtility _specialPagesUtility;
        private JobTypeHandler _jobTypeHandler;
        private StockLibraryUtility _stockLibraryUtility;
        private FeatureSetDictionary _featureSetDictionary;
        private FeatureSetToSummaryMapper _featureSetToSummaryMapper;
        private TelemetryUtility _telemetryUtility;
        /// <summary>
        /// Assigned only by the three-argument constructor; with the other constructor it stays
        /// null when passed to UIModeManager.
        /// </summary>
        private Dispatcher _dispatcher;
        /// <summary>
        /// Kept beyond Initialize so OnOk can save AL settings.
        /// </summary>
        private ALHandler _alHandler;
        /// <summary>
        /// The Explorer context given to Initialize; OnOk compares it with two options-dialog
        /// values.
        /// </summary>
        private CoreInterop.ExplorerContextClr _explorerContextClr;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Casts with "as", so a provider that does not implement IVDPresentationProvider leaves
        /// _presentationProvider null; the dispatcher is left unset.
        /// </summary>
        public UIManager(IPresentationProvider presentationProvider, bool isWarmupOnly)
        {
            this._presentationProvider = presentationProvider as IVDPresentationProvider;
            this._isWarmupOnly = isWarmupOnly;
        }

        /// <summary>
        /// Takes the concrete provider type, so no cast is needed, and also stores the dispatcher
        /// for the mode manager.
        /// </summary>
        public UIManager(VoyagerDesktopUIServices.View.VDPresentationProvider presentationProvider, Dispatcher dispatcher, bool isWarmupOnly)
        {
            this._presentationProvider = presentationProvider;
            this._dispatcher = dispatcher;
            this._isWarmupOnly = isWarmupOnly;
        }
        #endregion Public Constructors

        #region Public Properties

        public UIServices UIServices
        {
            get
            {
                return _uiServices;
            }
        }
        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// True while there is no mode manager; once Initialize has created one, validity is
        /// whatever the mode manager reports. SetOkCommand uses this as the OK button's can-execute
        /// test.
        /// </summary>
        private bool IsValid
        {
            get
            {
                return (_modeManager == null || _modeManager.IsValid());
            }
        }

        #endregion Private Properties

        #region Public Methods

        /// <summary>
        /// Gets the main window, titles it with the queue name, wires its log and initialized hooks
        /// and, unless warming up, shows it and raises it above other windows.
        /// </summary>
        public void ShowMainWindow(string sQueueName, IntPtr hWindowParent, bool isWarmupOnly)
        {
            string queueName = sQueueName;

            _window = _presentationProvider.GetMainWindow();
            _window.SetWindowTitle(queueName);
            // _actionCenter and _uiServices are assigned by Initialize; until it has run they are
            // null.
            _window.Initialize(_actionCenter, _uiServices);

            _window.SetParent(hWindowParent);

            _window.LogCurrentSettings += OnLogCurrentSettingsRequest;

            // When the window runs this command, OnMainWindowInitialized marks UIServices as
            // initialized.
            _window.InitializedCommand = new RelayCommand(
                (param) =>
                {
                    OnMainWindowInitialized();
                }
                );

            // Do not show main UI on Explorer Warm-up
            if (!isWarmupOnly)
            {
                _window.ShowWindow();

                // SPAR 1472147: If our UI is presenting in the background, then bring it to from under Explorer
                {
                    // The flag starts true, so the raise path below runs unless the foreground
                    // window is shown to belong to this process.
                    Process currentProcess = Process.GetCurrentProcess();
                    bool fWindowInBackground = true;
                    if (currentProcess != null)
                    {
                        {
                            IntPtr hForeground = XrWindowsNativeAPI.GetForegroundWindow();
                            UInt32 nLocalForegroundPid = 0;
                            // GetWindowThreadProcessId writes the owning process id of the
                            // foreground window into nLocalForegroundPid; the returned thread id
                            // is not used here.
                            UInt32 nLocalForegroundThread = XrWindowsNativeAPI.GetWindowThreadProcessId(hForeground, out nLocalForegroundPid);
                            int nPid = currentProcess.Id;
                            // Different process ids mean another application, such as Explorer,
                            // holds the foreground. For example, pid 4120 against a foreground pid
                            // 988 gives true.
                            fWindowInBackground = (nPid != nLocalForegroundPid);
                            Logging.Log1(string.Format("SPAR 1472147: fWindowInBackground={0} currentProcessId={1} foregroundWindowProcessId={2}", fWindowInBackground, nPid, nLocalForegroundPid));
                        }
                    }
                    if (true == fWindowInBackground)
                    {
                        // Finds the window by its title; this matches because SetWindowTitle above
                        // set the title to the same queue name.
                        IntPtr hLocalWindow = XrWindowsNativeAPI.FindWindow(null, sQueueName);
                        XrWindowsNativeAPI.ShowWindowAsync(hLocalWindow, 1);
                        // Several Win32 activation calls are tried in turn because the system can
                        // refuse a plain SetForegroundWindow from a process that is not in the
                        // foreground.
                        XrWindowsNativeAPI.SetForegroundWindow(hLocalWindow);
                        XrWindowsNativeAPI.SwitchToThisWindow(hLocalWindow, true);
                        XrWindowsNativeAPI.SetFocus(hLocalWindow);

                        // Reads the foreground window again to see whether the calls above took
                        // effect.
                        IntPtr hForeground = XrWindowsNativeAPI.GetForegroundWindow();
                        if (hLocalWindow != hForeground)
                        { // ***FORCE*** our app to the foreground:
                            UInt32 nLocalForegroundPid = 0;
                            UInt32 nLocalForgroundThread = XrWindowsNativeAPI.GetWindowThreadProcessId(hForeground, out nLocalForegroundPid);

                            UInt32 nLocalWindowPid;
                            UInt32 nLocalWindowThread = XrWindowsNativeAPI.GetWindowThreadProcessId(hLocalWindow, out nLocalWindowPid);

                            // A thread id of zero means the lookup failed; attaching input is only
                            // tried when both threads are known and they differ.
                            if ((nLocalForgroundThread != 0 && nLocalWindowThread != 0) && (nLocalForgroundThread != nLocalWindowThread))
                            {
                                XrWindowsNativeAPI.AllowSetForegroundWindow(nLocalWindowThread);
                                // While the foreground thread's input is attached to this window's
                                // thread, SetForegroundWindow is accepted; the link is removed
                                // right after so the two threads do not keep sharing input state.
                                XrWindowsNativeAPI.AttachThreadInput(nLocalForgroundThread, nLocalWindowThread, true);
                                XrWindowsNativeAPI.SetForegroundWindow(hLocalWindow);
                                XrWindowsNativeAPI.AttachThreadInput(nLocalForgroundThread, nLocalWindowThread, false);
                            }
                        }
                    }
                }
            }
        }


        public void HideMainWindow()
        {
            _window.HideWindow();
        }

        /// <summary>
        /// Does nothing when ShowMainWindow has not yet created a window.
        /// </summary>
        public void UnhideMainWindow()
        {
            if (null != _window)
            {
                _window.ShowWindow();
            }
        }

        /// <summary>
        /// Builds the whole UI service graph in a fixed order: each manager or utility is created,
        /// usually with _uiServices, and registered on it so objects built later can look it up.
        /// Feature handlers come next, then the handler manager, XML UI builder and mode manager
        /// are initialized, state rules are loaded, and telemetry is added when not warming up.
        /// </summary>
        public void Initialize(IDataModelManager dataModelManager, IPrinterPropertyBag driverProperties, IPrinterPropertyBag userProperties, IPrinterQueue queue, Stream sUIDataXml, ExplorerContextClr explorerContextClr)
        {
            // The execution context is disposed when the using block ends, including when a step
            // throws.
            using (ObrefenExecutionContext xeContext = new ObrefenExecutionContext(ExecutionContextEnum.ExUiFramework, ObrefenExecutionContext.ExecutionContextLocation.ExLocationOutsideExplorerProcess))
            {
                _dataModelManager = dataModelManager;
                _explorerContextClr = explorerContextClr;
                _moleculeContainerManager = new MoleculeContainerManager();

                // Setup UI Services
                _uiServices = new UIServices(_moleculeContainerManager, _presentationProvider, dataModelManager.GetFeatureManagerProvider(),
                    dataModelManager.GetTransactionServices(), driverProperties, queue);
                // The name under which UIServices identifies the application.
                _uiServices.SetApplicationName("Print Experience");

                _settingsManager = new SettingsManager(_uiServices);
                _uiServices.SetSettingsManager(_settingsManager);

                _actionCenter = new ActionCenter(_uiServices);
                _uiServices.SetActionCenter(_actionCenter);

                _stringRequestManager = new StringRequestManager(_dataModelManager.GetStringOverrideUtility(), dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetStringRequestManager(_stringRequestManager);

                _imageRequestManager = new ImageRequestManager(_uiServices, dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetImageRequestManager(_imageRequestManager);

                _dialogManager = new DialogManager(_uiServices);
                _uiServices.SetDialogManager(_dialogManager);

                _contextTracker = new ContextTracker();
                _uiServices.SetContextTracker(_contextTracker);

                _helpLauncher = new HelpLauncher(_uiServices);
                _uiServices.SetHelpLauncher(_helpLauncher);

                _uiServices.SetProductMimicUtility(dataModelManager.GetProductMimicUtility());
                _uiServices.SetProductDataUtility(dataModelManager.GetProductDataUtility());
                _uiServices.SetImageTransformUtility(dataModelManager.GetImageTransformUtility());
                _uiServices.SetImageUtility(dataModelManager.GetImageUtility());
                _uiServices.SetStringOverrideUtility(dataModelManager.GetStringOverrideUtility());

                // Setup State Manager
                _stateManager = new VoyagerStateManager(dataModelManager, dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetStateManager(_stateManager);

                _mediaUtility = new UIMediaUtility(_uiServices, dataModelManager.GetFeatureManagerProvider());

                _bidiUtility = new BidiUtility(_uiServices, dataModelManager, true);
                _uiServices.SetBidiUtility(_bidiUtility);

                RestrictionSummaryUtility restrictionSummaryUtility = new RestrictionSummaryUtility(_uiServices, dataModelManager);
                _uiServices.SetRestrictionSummaryUtility(restrictionSummaryUtility);

                System.Windows.Controls.Panel panel = _window.GetContentPanel();

                _uiServices.SetJobNotesUtility(dataModelManager.GetJobNotesUtility(dataModelManager.GetFeatureManagerProvider()));

                _specialPagesUtility = new UISpecialPagesUtility(_uiServices, dataModelManager.GetFeatureManagerProvider());

                _stockLibraryUtility = new StockLibraryUtility(dataModelManager, _uiServices);
                _uiServices.SetStockLibraryUtility(_stockLibraryUtility);

                // The support manager is registered and then wrapped by the feature set
                // dictionary, which is initialized before UIServices receives it.
                FeatureSetSupportManager featureSetSupportManager = new FeatureSetSupportManager(dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetFeatureSetSupportManager(featureSetSupportManager);
                _featureSetDictionary = new FeatureSetDictionary(featureSetSupportManager);
                _featureSetDictionary.Initialize();
                _uiServices.SetFeatureSetDictionary(_featureSetDictionary);

                _featureSetToSummaryMapper = new FeatureSetToSummaryMapper(_uiServices);
                _uiServices.SetFeatureSetToSummaryMapper(_featureSetToSummaryMapper);

                // Setup Handler List
                _handlerManager = new UIHandlerManager(_uiServices);

                IUIHandler bookletAndNupHandler = new VDBookletNupHandler(_uiServices, dataModelManager);
                _handlerManager.AddHandler(bookletAndNupHandler);


                IUIHandler finishingHandler = null;
                // Chooses the finishing handler from the feature data: the advanced model if
                // supported, otherwise the basic one; exactly one of the two is added.
                bool isAdvancedFinishingModel = FinishingHandlerBase.UseAdvancedFinishingModel(_uiServices, dataModelManager.GetFeatureManagerProvider());
                if (isAdvancedFinishingModel)
                {
                    finishingHandler = new VDAdvancedFinishingHandler(_uiServices);
                }
                else
                {
                    finishingHandler = new VDBasicFinishingHandler(_uiServices);
                }

                _handlerManager.AddHandler(finishingHandler);

                IUIHandler foldingHandler = new VDAdvancedFoldingHandler(_uiServices);
                _handlerManager.AddHandler(foldingHandler);

                IUIHandler pmHandler = new ProductMimicHandler(_uiServices);
                _handlerManager.AddHandler(pmHandler);

                IUIHandler paperHandler = new VDPaperHandler(_uiServices, dataModelManager);
                _handlerManager.AddHandler(paperHandler);

                EarthSmartHandler eHandler = new EarthSmartHandler(_uiServices);
                _handlerManager.AddHandler(eHandler);
                _uiServices.SetEarthSmartHandler(eHandler);

                JobNotificationHandler jobNotificationHandler = new JobNotificationHandler(_uiServices);
                _handlerManager.AddHandler(jobNotificationHandler);
                _uiServices.SetJobNotificationHandler(jobNotificationHandler);

                MultiPassHandler _multiPassHandler = new MultiPassHandler(_uiServices, dataModelManager);
                _handlerManager.AddHandler(_multiPassHandler);
                _uiServices.SetMultiPassHandler(_multiPassHandler);

                ColorEffectsHandler _colorEffectsHandler = new ColorEffectsHandler(_uiServices, dataModelManager);
                _handlerManager.AddHandler(_colorEffectsHandler);
                _uiServices.SetColorEffectsHandler(_colorEffectsHandler);

                CustomValueHandler cvs = new CustomValueHandler(_uiServices);
                _handlerManager.AddHandler(cvs);
                _uiServices.SetCustomValueService(cvs);

                IUIHandler bhandler = new VDBookletFinishingHandler(_uiServices);
                _handlerManager.AddHandler(bhandler);

                IUIHandler unitsHandler = new UnitsHandler(_uiServices);
                _handlerManager.AddHandler(unitsHandler);

                _jobTypeHandler = new JobTypeHandler(_uiServices, userProperties);
                _handlerManager.AddHandler(_jobTypeHandler);

                IUIHandler jobNotesHandler = new JobNotesHandler(_uiServices);
                _handlerManager.AddHandler(jobNotesHandler);

                ChangedSettingsUtility changedSettings = new ChangedSettingsUtility(_uiServices, dataModelManager);
                _uiServices.SetChangedSettingsUtility(changedSettings);

                IUIHandler imageOptsHandler = new ImageOptionsHandler(_uiServices, dataModelManager);
                _handlerManager.AddHandler(imageOptsHandler);

                SpecialPagesHandler specialPagesHandler = new SpecialPagesHandler(_uiServices, dataModelManager);
                _handlerManager.AddHandler(specialPagesHandler);
                _uiServices.SetSpecialPagesHandler(specialPagesHandler);

                SavedSettingsHandler savedSettingsHandler = new SavedSettingsHandler(_uiServices, dataModelManager, userProperties);
                _handlerManager.AddHandler(savedSettingsHandler);
                _uiServices.SetSavedSettingsHandler(savedSettingsHandler);

                IUIHandler colorHandler = new AdvancedColorHandler(_uiServices);
                _handlerManager.AddHandler(colorHandler);

                FaxHandler faxHandler = new FaxHandler(dataModelManager, _uiServices);
                _handlerManager.AddHandler(faxHandler);
                _uiServices.SetFaxServices(faxHandler);

                AnnotationHandler annotationHandler = new AnnotationHandler(dataModelManager, _uiServices, userProperties);
                _handlerManager.AddHandler(annotationHandler);
                _uiServices.SetAnnotationService(annotationHandler);

                IUIHandler xpifHandler = new ImportExportXpifHandler(_uiServices, dataModelManager);
                _handlerManager.AddHandler(xpifHandler);

                IUIHandler outputDestinationHandler = new OutputDestinationHandler(_uiServices);
                _handlerManager.AddHandler(outputDestinationHandler);

                // ALUI Handlers
                // CbrHandler should always be executed before ALHandler
                CbrHandler cbrHandler = new CbrHandler(_uiServices);
                _handlerManager.AddHandler(cbrHandler);
                _uiServices.SetCbrHandler(cbrHandler);

                _alHandler = new ALHandler(_uiServices, userProperties);
                _handlerManager.AddHandler(_alHandler);
                _uiServices.SetALHandler(_alHandler);

                // Runs after every handler has been added, giving the manager the source data
                // integrator and feature manager provider.
                _handlerManager.Initialize(dataModelManager.GetSourceDataIntegrator(), dataModelManager.GetFeatureManagerProvider());

                // The UI is built from the XML stream only once services and handlers are in
                // place.
                _UIBuilder = new XmlUIBuilder(sUIDataXml, _uiServices);
                _uiServices.SetUIBuilder(_UIBuilder);

                // Receives _dispatcher, which is null when the two-argument constructor was used.
                _modeManager = new UIModeManager(_uiServices, _presentationProvider, _dataModelManager, _dispatcher);
                _modeManager.Initialize();

                // From here UIServices can reach GetUIMode on this manager.
                _uiServices.SetApplicationServices(this);

                VoyagerXmlStateRuleReader srr1 = new VoyagerXmlStateRuleReader("StateRules.xml");
                // Reads StateRules.xml into the state manager using the feature manager provider.
                srr1.InitializeStateRules(_stateManager, dataModelManager.GetFeatureManagerProvider());

                // Transaction recording is switched on as the last step of setup, after the state
                // rules are loaded.
                dataModelManager.GetTransactionServices().RecordTransactions();

                // Warm-up skips telemetry, so TelemetryUtil stays null in that case.
                if (!_isWarmupOnly)
                {
                    _telemetryUtility = new TelemetryUtility(UIServices, userProperties, true);
                    _telemetryUtility.ApplicationName = @"ObrefenDesktopPrintExperience";
                }
            }
        }

        /// <summary>
        /// Replaces the OK command's can-execute test with IsValid before giving the command to the
        /// window.
        /// </summary>
        public void SetOkCommand(RelayCommand okCommand)
        {
            ObrefenDebug.Assert(_window != null, "Window should have been created by now");
            okCommand.SetCanExecute(
                (param) =>
                {
                    return IsValid;
                });
            _window.OkCommand = okCommand;
        }

        public void SetCancelCommand(RelayCommand cancelCommand)
        {
            ObrefenDebug.Assert(_window != null, "Window should have been created by now");
            _window.CancelCommand = cancelCommand;
        }

        public void SetCloseCommand(RelayCommand closeCommand)
        {
            ObrefenDebug.Assert(_window != null, "Window should have been created by now");
            _window.CloseCommand = closeCommand;
        }

        /// <summary>
        /// The window gets a new command that calls OnHelp; the passed command is replaced before
        /// assignment.
        /// </summary>
        public void SetHelpCommand(RelayCommand helpCommand)
        {
            ObrefenDebug.Assert(_window != null, "Window should have been created by now");

            helpCommand = new RelayCommand(
                (param) =>
                {
                    this.OnHelp();
                }
                );

            _window.HelpCommand = helpCommand;
        }


        /// <summary>
        /// Returns the job type handler's verdict, or true when there is no such handler. In either
        /// of the two AL-only options-dialog contexts an enabled AL handler also saves its settings
        /// first; that save does not change the result.
        /// </summary>
        public bool OnOk()
        {
            bool validJobType = true;

            if (_jobTypeHandler != null)
            {
                validJobType = _jobTypeHandler.ValidateJobType();
            }

            if ((_explorerContextClr == CoreInterop.ExplorerContextClr.Eccp_AL_ONLY_FROM_OPTIONS_DIALOG) || (_explorerContextClr == CoreInterop.ExplorerContextClr.Eccp_AL_ONLY_FROM_ADVANCED_OPTIONS_DIALOG))
            {
                if (_alHandler != null && _alHandler.IsAlHandlerEnabled())
                {
                    // Save the current AL setting to scenario skeleton which is persistent on disk.
                    _alHandler.SaveTheseSettings();
                }
            }

            return validJobType;
        }

        /// <summary>
        /// Sends a Help request through the action center held by UIServices instead of opening
        /// help here.
        /// </summary>
        private void OnHelp()
        {
            ActionData ad = new ActionData();
            ad.Request = ActionRequest.Help;
            IActionHandler ah = _uiServices.GetActionCenter();
            ah.TakeAction(ad);
        }

        /// <summary>
        /// Lets other code see through UIServices that the window has finished its own
        /// initialization.
        /// </summary>
        private void OnMainWindowInitialized()
        {
            _uiServices.UiInitialized = true;
        }

        /// <summary>
        /// The handler is subscribed in ShowMainWindow. A log request from the window (Ctrl+Shift+L)
        /// writes the data model's current settings to its debug log file; before Initialize there
        /// is no data model and nothing is logged.
        /// </summary>
        private void OnLogCurrentSettingsRequest(object sender, EventArgs e)
        {
            if (_dataModelManager != null)
            {
                _dataModelManager.CreateCurrentSettingsDebugLogFile();
            }
        }

    #endregion Public Methods


        #region IDisposable

        /// <summary>
        /// Disposes six members: the handler manager, settings manager, molecule container manager,
        /// bidi utility, stock library utility and state manager. Each one is set to null
        /// afterwards, so a second Dispose call does nothing. Members that were never created are
        /// skipped.
        /// </summary>
        public void Dispose()
        {
            if (_handlerManager != null)
            {
                _handlerManager.Dispose();
                _handlerManager = null;
            }

            if (_settingsManager != null)
            {
                _settingsManager.Dispose();
                _settingsManager = null;
            }

            if (_moleculeContainerManager != null)
            {
                _moleculeContainerManager.Dispose();
                _moleculeContainerManager = null;
            }

            if (_bidiUtility != null)
            {
                _bidiUtility.Dispose();
                _bidiUtility = null;
            }

            if (_stockLibraryUtility != null)
            {
                _stockLibraryUtility.Dispose();
                _stockLibraryUtility = null;
            }

            if (_stateManager != null)
            {
                _stateManager.Dispose();
                _stateManager = null;
            }
        }

        #endregion  // IDisposable

        #region IApplicationServices

        /// <summary>
        /// Reports Basic until Initialize has created the mode manager; after that it returns the
        /// mode manager's current mode.
        /// </summary>
        public UIMode GetUIMode()
        {
            if (_modeManager != null)
            {
                return _modeManager.CurrentMode;
            }

            return UIMode.Basic;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Null during warm-up and before Initialize, since the utility is created only in
        /// Initialize's non-warm-up branch.
        /// </summary>
        public TelemetryUtility TelemetryUtil {
            get {
                return _telemetryUtility;
            }
        }
        #endregion Public Properties
    }
}
