/*
 * Builds and drives the device settings window for a print queue. Initialize creates the UI
 * services object and the view-model collaborators around it, registering each one back on that
 * object. It then adds the event handlers, builds the tiles from the UI XML stream and loads the
 * state rules. ShowMainWindow then obtains the window from the presentation provider and wires it
 * to the action center and UI services. The Set...Command methods attach commands to that window,
 * so they expect ShowMainWindow to have run. Dispose releases four of the managers created in
 * Initialize.
 */
namespace QueueSettingsMgr
{
    internal class QUIManager : System.IDisposable
    {
        /// <summary>
        /// Set through an as-cast in the constructor, so it is null when the supplied provider does
        /// not implement the desktop interface.
        /// </summary>
        VoyagerDesktopUIServices.ViewModel.Interfaces.IVDPresentationProvider _presentationProvider;
        Obrefen.Printers.Extensions.Common.ViewModel.MoleculeContainerManager _moleculeContainerManager;
        VoyagerDesktopUIServices.ViewModel.XmlUIBuilder _UIBuilder;
        MainWindow _window;
        Obrefen.Printers.Extensions.Common.ViewModel.VoyagerStateManager _stateManager;
        VoyagerDesktopUIServices.ViewModel.DialogManager _dialogManager;
        VoyagerDesktopUIServices.ViewModel.HelpLauncher _helpLauncher;
        Obrefen.Printers.Extensions.Common.ViewModel.ContextTracker _contextTracker;
        Obrefen.Printers.Extensions.Common.ViewModel.ActionCenter _actionCenter;
        Obrefen.Printers.Extensions.Common.ViewModel.StringRequestManager _stringRequestManager;
        Obrefen.Printers.Extensions.Common.ViewModel.ImageRequestManager _imageRequestManager;
        VoyagerDesktopUIServices.ViewModel.UIServices _uiServices;
        Obrefen.Printers.Extensions.Common.ViewModel.UIHandlerManager _handlerManager;
        VoyagerDesktopUIServices.ViewModel.SettingsManager _settingsManager;
        VoyagerDesktopUIServices.ViewModel.Handlers.AccountingCodesHandler _accountingHandler;
        VoyagerDesktopUIServices.ViewModel.Handlers.ALManageSuggestionsHandler _almanagesuggestionHanlder;
        /// <summary>
        /// Kept in a field so that SilentlySyncAutoConfiguration can reach it after Initialize. It
        /// is also registered with the handler manager.
        /// </summary>
        AutoConfigHandler _autoConfigHandler;
        Obrefen.Printers.Extensions.Common.Utility.TelemetryUtility _telemetryUtility;
        private bool _readOnlyMode;
        public QUIManager(Obrefen.Printers.Extensions.Common.Interfaces.IPresentationProvider presentationProvider, bool readOnlyMode = false)
        {
            _presentationProvider = presentationProvider as VoyagerDesktopUIServices.ViewModel.Interfaces.IVDPresentationProvider;
            _readOnlyMode = readOnlyMode;
        }
        public VoyagerDesktopUIServices.ViewModel.UIServices UIServices
        {
            get
            {
                return _uiServices;
            }
        }
        /// <summary>
        /// Reads validity from the molecule container with the same id that Initialize passes to
        /// BuildUI. It backs the OK command's CanExecute, so it only has a result after Initialize.
        /// </summary>
        private bool IsValid
        {
            get
            {
                return _moleculeContainerManager.GetMoleculeContainer("queue-settings-main-window").IsValid();
            }
        }
        public Obrefen.Printers.Extensions.Common.Utility.TelemetryUtility TelemetryUtil
        {
            get
            {
                return (_telemetryUtility);
            }
        }
        /// <summary>
        /// Initialize has to run first, because the window is initialized with the action center
        /// and UI services that Initialize creates. The queue name becomes the window title, and
        /// the InitializedCommand sets UiInitialized once the window reports that it is ready.
        /// </summary>
        public void ShowMainWindow(string sQueueName, System.IntPtr hWindowParent)
        {
            string sTitle = sQueueName;
            _window = (MainWindow)_presentationProvider.GetMainWindow();
            _window.SetWindowTitle(sTitle);
            _window.Initialize(_actionCenter, _uiServices);
            _window.SetParent(hWindowParent);
            _window.InitializedCommand = new Obrefen.Printers.Extensions.Common.Utility.RelayCommand(param => this.OnMainWindowInitialized());
            _window.ShowWindow();
        }
        public void HideMainWindow()
        {
            _window.HideWindow();
        }
        /// <summary>
        /// Does nothing while ShowMainWindow has not yet supplied a window.
        /// </summary>
        public void UnhideMainWindow()
        {
            if (_window != null)
            {
                _window.ShowWindow();
            }
        }
        /// <summary>
        /// Does nothing until Initialize has created the handler; otherwise it syncs with the
        /// shutdown flag set to true.
        /// </summary>
        public void SilentlySyncAutoConfiguration()
        {
            if (_autoConfigHandler != null)
            {
                bool shutdown = true;
                _autoConfigHandler.SyncAutoConfiguration(shutdown);
            }
        }
        public void Initialize(Obrefen.Printers.Extensions.Common.Model.Interfaces.IDataModelManager dataModelManager,
                                Microsoft.Samples.Printing.PrinterExtension.QueuePropertyBag queuePropertyBag,
                                Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag driverProperties,
                                Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag userProperties,
                                Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterQueue queue,
                                System.IO.Stream sUIDataXml,
                                string initialTabId
                                )
        {
            // Every step runs inside an execution context for UI manager initialization, which
            // ends when the using block disposes it.
            using (new Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.GUI_UISERVICES_UIMANAGER_INIT))
            {
                _moleculeContainerManager = new Obrefen.Printers.Extensions.Common.ViewModel.MoleculeContainerManager();
                // UIServices is the hub: most objects built below take it in their constructor and
                // are then registered back on it through a setter, so it has to exist first.
                _uiServices = new VoyagerDesktopUIServices.ViewModel.UIServices(_moleculeContainerManager, _presentationProvider, dataModelManager.GetFeatureManagerProvider(), dataModelManager.GetTransactionServices(), driverProperties, queue);

                _uiServices.SetApplicationName("Device Settings");
                _uiServices.ReadOnlyMode = _readOnlyMode;
                _settingsManager = new VoyagerDesktopUIServices.ViewModel.SettingsManager(_uiServices);
                _uiServices.SetSettingsManager(_settingsManager);
                _actionCenter = new Obrefen.Printers.Extensions.Common.ViewModel.ActionCenter(_uiServices);
                _uiServices.SetActionCenter(_actionCenter);
                _stringRequestManager = new Obrefen.Printers.Extensions.Common.ViewModel.StringRequestManager(dataModelManager.GetStringOverrideUtility(),
                                                                                                            dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetStringRequestManager(_stringRequestManager);
                _imageRequestManager = new Obrefen.Printers.Extensions.Common.ViewModel.ImageRequestManager(_uiServices, dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetImageRequestManager(_imageRequestManager);
                _dialogManager = new VoyagerDesktopUIServices.ViewModel.DialogManager(_uiServices);
                _uiServices.SetDialogManager(_dialogManager);
                _contextTracker = new Obrefen.Printers.Extensions.Common.ViewModel.ContextTracker();
                // The initial tab id is recorded before the UI is built, and GetCurrentTabId later
                // reads it back from the same tracker.
                _contextTracker.SetCurrentTabId(initialTabId);
                _uiServices.SetContextTracker(_contextTracker);
                _helpLauncher = new VoyagerDesktopUIServices.ViewModel.HelpLauncher(_uiServices);
                _uiServices.SetHelpLauncher(_helpLauncher);
                _uiServices.SetProductMimicUtility(dataModelManager.GetProductMimicUtility());
                _uiServices.SetProductDataUtility(dataModelManager.GetProductDataUtility());
                _uiServices.SetStringOverrideUtility(dataModelManager.GetStringOverrideUtility());
                _uiServices.SetImageUtility(dataModelManager.GetImageUtility());

                // Unlike most collaborators, this one also takes the data model manager directly.
                var settingsRestrictionSummaryUtility = new Obrefen.Printers.Extensions.Common.ViewModel.Utility.RestrictionSummaryUtility(_uiServices, dataModelManager);
                _uiServices.SetRestrictionSummaryUtility(settingsRestrictionSummaryUtility);

                _stateManager = new Obrefen.Printers.Extensions.Common.ViewModel.VoyagerStateManager(dataModelManager, dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetStateManager(_stateManager);
                // All handlers are added before the handler manager's Initialize call, which
                // receives the source data integrator and the feature manager provider.
                _handlerManager = new Obrefen.Printers.Extensions.Common.ViewModel.UIHandlerManager(_uiServices);
                _accountingHandler = new VoyagerDesktopUIServices.ViewModel.Handlers.AccountingCodesHandler(_uiServices);
                _handlerManager.AddHandler(_accountingHandler);
                _uiServices.SetAccountingCodesHandler(_accountingHandler);
                _almanagesuggestionHanlder = new VoyagerDesktopUIServices.ViewModel.Handlers.ALManageSuggestionsHandler(_uiServices, userProperties);
                _handlerManager.AddHandler(_almanagesuggestionHanlder);
                _uiServices.SetALManageSuggestionsHandler(_almanagesuggestionHanlder);
                var productMimicHandler = new Obrefen.Printers.Extensions.Common.ViewModel.Handlers.ProductMimicHandler(_uiServices);
                _handlerManager.AddHandler(productMimicHandler);
                _autoConfigHandler = new AutoConfigHandler(driverProperties, queue, _uiServices, dataModelManager, queuePropertyBag);
                _handlerManager.AddHandler(_autoConfigHandler);
                var biDiRefreshHandler = new Obrefen.Printers.Extensions.Common.ViewModel.Handlers.BiDiRefreshHandler(_uiServices);
                _handlerManager.AddHandler(biDiRefreshHandler);
                _handlerManager.Initialize(dataModelManager.GetSourceDataIntegrator(), dataModelManager.GetFeatureManagerProvider());
                // The UI is built from the passed XML stream only after all services and handlers
                // are registered. The container BuildUI returns is activated with false and then
                // placed into the main window.
                _UIBuilder = new VoyagerDesktopUIServices.ViewModel.XmlUIBuilder(sUIDataXml, _uiServices);
                _uiServices.SetUIBuilder(_UIBuilder);
                var tileContainer = _UIBuilder.BuildUI("queue-settings-main-window");

                tileContainer.Activate(false);

                _presentationProvider.SetMainWindowContents(tileContainer.TileContainer);

                // State rules are read from StateRules.xml once the state manager exists and the
                // UI is built, and they are applied through the feature manager provider.
                Obrefen.Printers.Extensions.Common.ViewModel.VoyagerXmlStateRuleReader stateRuleReader = new Obrefen.Printers.Extensions.Common.ViewModel.VoyagerXmlStateRuleReader("StateRules.xml");
                stateRuleReader.InitializeStateRules(_stateManager, dataModelManager.GetFeatureManagerProvider());

                // Transaction recording starts only after the UI and the state rules are in place.
                dataModelManager.GetTransactionServices().RecordTransactions();

                // Created last, from the UI services and user properties, with a fixed true
                // argument and a fixed application name.
                _telemetryUtility = new Obrefen.Printers.Extensions.Common.Utility.TelemetryUtility(_uiServices, userProperties, true);
                _telemetryUtility.ApplicationName = "EvroVio";
            }
        }
        /// <summary>
        /// The lambda re-reads IsValid each time the command's CanExecute is queried, so OK follows
        /// the main window container's validity.
        /// </summary>
        public void SetOkCommand(Obrefen.Printers.Extensions.Common.Utility.RelayCommand okCommand)
        {
            Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(_window != null);
            okCommand.SetCanExecute(param => this.IsValid);
            _window.OkCommand = okCommand;
        }
        public void SetCancelCommand(Obrefen.Printers.Extensions.Common.Utility.RelayCommand cancelCommand)
        {
            Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(_window != null);
            _window.CancelCommand = cancelCommand;
        }
        public void SetCloseCommand(Obrefen.Printers.Extensions.Common.Utility.RelayCommand closeCommand)
        {
            Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(_window != null);
            _window.CloseCommand = closeCommand;
        }
        /// <summary>
        /// The passed command is not used: it is replaced by a new command that calls OnHelp.
        /// </summary>
        public void SetHelpCommand(Obrefen.Printers.Extensions.Common.Utility.RelayCommand helpCommand)
        {
            Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(_window != null);
            helpCommand = new Obrefen.Printers.Extensions.Common.Utility.RelayCommand(param => this.OnHelp());
            _window.HelpCommand = helpCommand;
        }
        public void SetSyncCommand(Obrefen.Printers.Extensions.Common.Utility.RelayCommand syncCommand)
        {
            Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(_window != null);
            _window.SyncCommand = syncCommand;
        }
        /// <summary>
        /// Sets UiInitialized directly, the same flag that OnMainWindowInitialized sets when the
        /// window reports that it is ready.
        /// </summary>
        public void GlobalPrintDriverModelSwitchComplete()
        {
            _uiServices.UiInitialized = true;
        }
        public string GetCurrentTabId()
        {
            return _contextTracker.GetCurrentTabId();
        }
        /// <summary>
        /// Help is routed through the action center held by the UI services as a
        /// ShowHelpCenteredWindow request, not through the help launcher field.
        /// </summary>
        void OnHelp()
        {
            var actionData = new Obrefen.Printers.Extensions.Common.Data.ActionData();
            actionData.Request = Obrefen.Printers.Extensions.Common.Data.ActionRequest.ShowHelpCenteredWindow;
            Obrefen.Printers.Extensions.Common.Interfaces.IActionHandler actionHandler = _uiServices.GetActionCenter();
            actionHandler.TakeAction(actionData);
        }
        void OnMainWindowInitialized()
        {
            _uiServices.UiInitialized = true;
        }
        /// <summary>
        /// Disposes the handler manager first, then the settings, molecule container and state
        /// managers, all of them created in Initialize.
        /// </summary>
        public void Dispose()
        {
            _handlerManager.Dispose();
            _settingsManager.Dispose();
            _moleculeContainerManager.Dispose();
            _stateManager.Dispose();
        }
    }
}
