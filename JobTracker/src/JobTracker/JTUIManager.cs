using System;
using System.IO;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Molecules;

namespace JobTracker
{
    /// <summary>
    /// Builds the status window's view model for one queue from JTUIData.xml: the device status,
    /// the job list and the job tracker's notification settings, in the tabs of
    /// "device-status-main-window".
    /// A queue switch disposes it and builds a new one into the same window.
    /// </summary>
    internal class JTUIManager : IDisposable
    {
        private const string MAIN_WINDOW_ID = "device-status-main-window";

        IVDPresentationProvider _presentationProvider;
        MoleculeContainerManager _moleculeContainerManager;
        XmlUIBuilder _UIBuilder;
        MoleculeContainer _mainContainer;
        JobTrackerWindow _window;
        VoyagerStateManager _stateManager;
        DialogManager _dialogManager;
        HelpLauncher _helpLauncher;
        Obrefen.Printers.Extensions.Common.ViewModel.ContextTracker _contextTracker;
        ActionCenter _actionCenter;
        StringRequestManager _stringRequestManager;
        ImageRequestManager _imageRequestManager;
        UIServices _uiServices;
        Obrefen.Printers.Extensions.Common.ViewModel.BidiUtility _bidiUtility;
        SettingsManager _settingsManager;
        TelemetryUtility _telemetryUtility;

        public JTUIManager(IPresentationProvider presentationProvider)
        {
            _presentationProvider = presentationProvider as IVDPresentationProvider;
        }

        public UIServices UIServices
        {
            get { return _uiServices; }
        }

        public TelemetryUtility TelemetryUtil
        {
            get { return _telemetryUtility; }
        }

        private bool IsValid
        {
            get { return _mainContainer.IsValid(); }
        }

        /// <summary>
        /// Call Initialize first: the window is given the action center and UI services.
        /// </summary>
        public void ShowMainWindow(string sQueueName, IntPtr hWindowParent)
        {
            _window = (JobTrackerWindow)_presentationProvider.GetMainWindow();
            _window.SetWindowTitle(sQueueName);
            _window.Initialize(_actionCenter, _uiServices);
            _window.SetParent(hWindowParent);
            _window.InitializedCommand = new RelayCommand(param => this.OnMainWindowInitialized());
            _window.ShowWindow();
        }

        public void HideMainWindow()
        {
            _window.HideWindow();
        }

        public void UnhideMainWindow()
        {
            if (_window != null)
            {
                _window.ShowWindow();
            }
        }

        /// <summary>
        /// Each service is registered on UIServices before a later object may ask for it, so the
        /// order of these steps matters. The window opens on initialTabId when it names a tab.
        /// </summary>
        public void Initialize(IDataModelManager dataModelManager,
                               IPrinterPropertyBag driverProperties,
                               IPrinterPropertyBag userProperties,
                               IPrinterQueue queue,
                               Stream sUIDataXml,
                               string initialTabId)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.ECIE_INITIALIZE_UI_FOR_JOB_TRACKER_OR_DEVICE_STATUS))
            {
                _moleculeContainerManager = new MoleculeContainerManager();
                _uiServices = new UIServices(_moleculeContainerManager, _presentationProvider, dataModelManager.GetFeatureManagerProvider(), dataModelManager.GetTransactionServices(), driverProperties, queue);

                _uiServices.SetApplicationName("Device Status");
                _settingsManager = new SettingsManager(_uiServices);
                _uiServices.SetSettingsManager(_settingsManager);
                _actionCenter = new ActionCenter(_uiServices);
                _uiServices.SetActionCenter(_actionCenter);
                _stringRequestManager = new StringRequestManager(dataModelManager.GetStringOverrideUtility(), dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetStringRequestManager(_stringRequestManager);
                _imageRequestManager = new ImageRequestManager(_uiServices, dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetImageRequestManager(_imageRequestManager);
                _dialogManager = new DialogManager(_uiServices);
                _uiServices.SetDialogManager(_dialogManager);
                _contextTracker = new Obrefen.Printers.Extensions.Common.ViewModel.ContextTracker();
                _contextTracker.SetCurrentTabId(initialTabId);
                _uiServices.SetContextTracker(_contextTracker);
                _helpLauncher = new HelpLauncher(_uiServices);
                _uiServices.SetHelpLauncher(_helpLauncher);
                _uiServices.SetProductMimicUtility(dataModelManager.GetProductMimicUtility());
                _uiServices.SetProductDataUtility(dataModelManager.GetProductDataUtility());
                _uiServices.SetImageTransformUtility(dataModelManager.GetImageTransformUtility());
                _uiServices.SetStringOverrideUtility(dataModelManager.GetStringOverrideUtility());
                _uiServices.SetImageUtility(dataModelManager.GetImageUtility());

                _stateManager = new VoyagerStateManager(dataModelManager, dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetStateManager(_stateManager);

                // The status and job tiles read the printer's data through it; it observes the
                // device- and job-status events of this queue's data model.
                _bidiUtility = new Obrefen.Printers.Extensions.Common.ViewModel.BidiUtility(_uiServices, dataModelManager);
                _uiServices.SetBidiUtility(_bidiUtility);

                _UIBuilder = new XmlUIBuilder(sUIDataXml, _uiServices);
                _uiServices.SetUIBuilder(_UIBuilder);
                _mainContainer = _UIBuilder.BuildUI(MAIN_WINDOW_ID);
                _mainContainer.Activate(false);
                _presentationProvider.SetMainWindowContents(_mainContainer.TileContainer);

                // Changes made from here on (the notification settings) are what OK applies.
                dataModelManager.GetTransactionServices().RecordTransactions();

                _telemetryUtility = new TelemetryUtility(_uiServices, userProperties, true);
                _telemetryUtility.ApplicationName = "CalvoTec";
            }
        }

        public void SetOkCommand(RelayCommand okCommand)
        {
            ObrefenDebug.Assert(_window != null);
            okCommand.SetCanExecute(param => this.IsValid);
            _window.OkCommand = okCommand;
        }

        public void SetCancelCommand(RelayCommand cancelCommand)
        {
            ObrefenDebug.Assert(_window != null);
            _window.CancelCommand = cancelCommand;
        }

        public void SetCloseCommand(RelayCommand closeCommand)
        {
            ObrefenDebug.Assert(_window != null);
            _window.CloseCommand = closeCommand;
        }

        /// <summary>
        /// The command passed in is not used; help always goes through OnHelp.
        /// </summary>
        public void SetHelpCommand(RelayCommand helpCommand)
        {
            ObrefenDebug.Assert(_window != null);
            _window.HelpCommand = new RelayCommand(param => this.OnHelp());
        }

        /// <summary>
        /// Selects the tab with this container id in the window's tab molecule.
        /// </summary>
        public void SwitchTab(string sTabId)
        {
            foreach (IMolecule molecule in _mainContainer.AllMolecules)
            {
                TabMolecule tabMolecule = molecule as TabMolecule;
                if (tabMolecule != null)
                {
                    tabMolecule.SwitchTab(sTabId);
                }
            }
        }

        /// <summary>
        /// The window was already shown, so it raises no Initialized for the rebuilt content.
        /// </summary>
        public void QueueSwitchComplete()
        {
            _uiServices.UiInitialized = true;
        }

        void OnHelp()
        {
            ActionData actionData = new ActionData();
            actionData.Request = ActionRequest.LAUNCH_HELP;
            _uiServices.GetActionCenter().TakeAction(actionData);
        }

        void OnMainWindowInitialized()
        {
            _uiServices.UiInitialized = true;
        }

        /// <summary>
        /// Releases the observers on this queue's data model before the app disposes it.
        /// </summary>
        public void Dispose()
        {
            _bidiUtility.Dispose();
            _settingsManager.Dispose();
            _moleculeContainerManager.Dispose();
            _stateManager.Dispose();
        }
    }
}
