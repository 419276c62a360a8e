namespace ValmeLio
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using Microsoft.Samples.Printing.PrinterExtension;
    using Microsoft.Samples.Printing.PrinterExtension.Types;
    using Obrefen.Printers.Extensions.Common.Data;
    using Obrefen.Printers.Extensions.Common.Interfaces;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;
    using Obrefen.Printers.Extensions.Common.Molecules;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.ViewModel;
    using QueueSettingsMgr;
    using VoyagerDesktopUIServices.ViewModel;
    using VoyagerDesktopUIServices.ViewModel.Interfaces;
    using VoyagerDesktopUIServices.ViewModel.Handlers;

    /// <summary>
    /// Voyager UI manager
    /// </summary>
    internal class JMUIManager :IDisposable
    {
        /// <summary>
        /// Voyager service provider for UI
        /// </summary>
        private IVDPresentationProvider _presentationProvider;

        /// <summary>
        /// MoleculeContainer Manager
        /// </summary>
        private MoleculeContainerManager _moleculeContainerManager;

        /// <summary>
        /// Voyager UI builder
        /// </summary>
        private XmlUIBuilder _UIBuilder;

        /// <summary>
        /// UI Window
        /// </summary>
        IMainWindow _window;

        /// <summary>
        /// The state manager
        /// </summary>
        private VoyagerStateManager _stateManager;

        /// <summary>
        /// The virtual dialog manager
        /// </summary>
        private DialogManager _dialogManager;

        /// <summary>
        /// The help launch manager
        /// </summary>
        private HelpLauncher _helpLauncher;

        /// <summary>
        /// The tracker for currently visible content
        /// </summary>
        private ContextTracker _contextTracker;

        /// <summary>
        /// The action center to handle virtual clicks
        /// </summary>
        private ActionCenter _actionCenter;

        /// <summary>
        /// The bidi translation utility
        /// </summary>
        private BidiUtility _bidiUtility;

        /// <summary>
        /// The string manager
        /// </summary>
        private StringRequestManager _stringRequestManager;

        /// <summary>
        /// The image manager
        /// </summary>
        private ImageRequestManager _imageRequestManager;

        /// <summary>
        /// The consumable UI helper
        /// </summary>
        private UIServices _uiServices;

        /// <summary>
        /// The handler manager
        /// </summary>
        private UIHandlerManager _handlerManager;

        /// <summary>
        /// The default values
        /// </summary>
        private SettingsManager _settingsManager;

        /// <summary>
        /// Main window id 
        /// </summary>
        private string _mainWindowId;

        /// <summary>
        /// Popup handler
        /// </summary>
        private IEventManagerHandler _popupHandler;

        /// <summary>
        /// Dialog type
        /// </summary>
        private DialogTypes _dialogType = DialogTypes.None;

        /// <summary>
        /// Initializes a new instance of the <see cref="JMUIManager" /> class.
        /// </summary>
        /// <param name="presentationProvider">Voyager presentation provider</param>
        public JMUIManager(IPresentationProvider presentationProvider)
        {
            // The provider must implement IVDPresentationProvider. If it does not, the field is
            // null and ShowMainWindow fails.
            _presentationProvider = presentationProvider as IVDPresentationProvider;
        }

        /// <summary>
        /// Gets the consumable UI helper
        /// </summary>
        public UIServices UIServices
        {
            get { return _uiServices; }
        }

        /// <summary>
        /// Check if moleculecontainer is valid.
        /// </summary>
        private bool IsValid
        {
            // This assumes Initialize built the UI. When no popup was needed, _mainWindowId is
            // null and there is no container for it.
            get { return _moleculeContainerManager.GetMoleculeContainer(_mainWindowId).IsValid(); }

        }

        /// <summary>
        /// Shows the main UI window
        /// </summary>
        /// <param name="sQueueName">The queue name</param>
        /// <param name="hWindowParent">The Windows handle of the main parent window</param>
        public void ShowMainWindow(string sQueueName, IntPtr hWindowParent)
        {
            string sTitle = sQueueName;

            _window = _presentationProvider.GetMainWindow();
            // Fax dialogs keep their own title instead of the queue name.
            if (_dialogType != DialogTypes.Fax)
            {
                _window.SetWindowTitle(sTitle);
            }
            // Initialize must run before the commands are assigned and before the window is shown.
            // MessageMainWindow hooks its Closing and ContentRendered handlers here.
            _window.Initialize(_actionCenter, _uiServices);
            _window.SetParent(hWindowParent);
            // This is assigned before ShowWindow so that the ContentRendered handler finds it and
            // sets UiInitialized.
            _window.InitializedCommand = new RelayCommand(param => OnMainWindowInitialized());

            _window.ShowWindow();
        }

        /// <summary>
        /// Hides the main UI window
        /// </summary>
        public void HideMainWindow()
        {
            if (_window != null)
            {
                _window.HideWindow();
            }

        }

        /// <summary>
        /// Unhides the main UI window
        /// </summary>
        public void UnhideMainWindow()
        {
            if (_window != null)
            {
                _window.ShowWindow();
            }

        }

        /// <summary>
        /// Initialize the UI manager (imports data from data manager, initializes all properties, short lists, long lists etc.)
        /// </summary>
        /// <param name="dataModelManager">The data model manager with all required properties</param>
        /// <param name="queuePropertyBag">Queue property bag</param>
        /// <param name="driverProperties">Driver property bag</param>
        /// <param name="userProperties">User property bag</param>
        /// <param name="queue">Print queue</param>
        /// <param name="sUIDataXml">The main window molecule resources xml (Moleculetype.xml)</param>
        public bool Initialize(IDataModelManager dataModelManager, QueuePropertyBag queuePropertyBag, IPrinterPropertyBag driverProperties, IPrinterPropertyBag userProperties, IPrinterQueue queue, Stream sUIDataXml, DialogTypes eDialogType)
        {
            // Everything below runs inside this execution context scope, so construction can tell
            // that it happens during UI initialisation.
            using (var scope = new ObrefenExecutionContext(ExecutionContextEnum.executionContextStateRuleAction, ObrefenExecutionContext.ExecutionContextLocation.uiInitialisationBottom))
            {
                _moleculeContainerManager = new MoleculeContainerManager();

                // Create UI Services and add all helpers
                _uiServices = new UIServices(_moleculeContainerManager, _presentationProvider, dataModelManager.GetFeatureManagerProvider(), dataModelManager.GetTransactionServices(), driverProperties, queue);
                _uiServices.SetApplicationName("Device Settings");

                _settingsManager = new SettingsManager(_uiServices);
                _uiServices.SetSettingsManager(_settingsManager);
                _actionCenter = new ActionCenter(_uiServices);
                _uiServices.SetActionCenter(_actionCenter);
                _bidiUtility = new BidiUtility(_uiServices, dataModelManager, true);
                _uiServices.SetBidiUtility(_bidiUtility);

                // Setup initial string/image manager so we can tell UIBuilder to get the right strings/images
                _stringRequestManager = new StringRequestManager(dataModelManager.GetStringOverrideUtility(), dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetStringRequestManager(_stringRequestManager);

                _imageRequestManager = new ImageRequestManager(_uiServices, dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetImageRequestManager(_imageRequestManager);
                _dialogManager = new DialogManager(_uiServices);
                _uiServices.SetDialogManager(_dialogManager);

                // Create context tracker before building the UI
                _contextTracker = new ContextTracker();
                _uiServices.SetContextTracker(_contextTracker);

                _helpLauncher = new HelpLauncher(_uiServices);
                _uiServices.SetHelpLauncher(_helpLauncher);

                // The following UIServices have to be set since they are not set in the constructor above
                _uiServices.SetProductMimicUtility(dataModelManager.GetProductMimicUtility());
                _uiServices.SetProductDataUtility(dataModelManager.GetProductDataUtility());
                _uiServices.SetStringOverrideUtility(dataModelManager.GetStringOverrideUtility());
                _uiServices.SetImageUtility(dataModelManager.GetImageUtility());

                _stateManager = new VoyagerStateManager(dataModelManager, dataModelManager.GetFeatureManagerProvider());
                _uiServices.SetStateManager(_stateManager);


                _handlerManager = new UIHandlerManager(_uiServices);

                // Create popup handler
                _dialogType = eDialogType;

                // Divert to Popup code to build UI
                if (eDialogType == DialogTypes.Accounting)
                {
                    _popupHandler = new AccountingPopUpHandler(_uiServices, userProperties);
                    _handlerManager.AddHandler(_popupHandler as AccountingPopUpHandler);
                }
                else if (eDialogType == DialogTypes.Message)
                {
                    _popupHandler = new MessagePopUpHandler(_uiServices, userProperties);
                    _handlerManager.AddHandler(_popupHandler as MessagePopUpHandler);
                }
                else if (eDialogType == DialogTypes.Fax)
                {
                    _popupHandler = new FaxPopUpHandler(dataModelManager, _uiServices, userProperties);
                    _handlerManager.AddHandler(_popupHandler as FaxPopUpHandler);
                    // Create FaxHandler for printtime job
                    FaxHandler faxHandler = new FaxHandler(dataModelManager, _uiServices);
                    _handlerManager.AddHandler(faxHandler);
                    _uiServices.SetFaxServices(faxHandler);
                }
                else if (eDialogType == DialogTypes.SecurePrint)
                {
                    // SecurePrint is the only popup handler that is not added to the handler
                    // manager, so the handler manager does not initialize or dispose it.
                    _popupHandler = new SecurePrintPopUpHandler(_uiServices, userProperties);
                }
                else if (eDialogType == DialogTypes.SavedJob || eDialogType == DialogTypes.StoreFileInFolder)
                {
                    _popupHandler = new SavedJobPopUpHandler(_uiServices, userProperties);
                    _handlerManager.AddHandler(_popupHandler as SavedJobPopUpHandler);
                }

                IUIHandler productMimicHandler = new Obrefen.Printers.Extensions.Common.ViewModel.Handlers.ProductMimicHandler(_uiServices);
                _handlerManager.AddHandler(productMimicHandler);

                IUIHandler autoConfigHandler = new AutoConfigHandler(driverProperties, queue, _uiServices, dataModelManager, queuePropertyBag);
                _handlerManager.AddHandler(autoConfigHandler);

                // kick off the features and uihandler states
                _handlerManager.Initialize(dataModelManager.GetSourceDataIntegrator(), dataModelManager.GetFeatureManagerProvider());

                // _popupHandler stays null for DialogTypes.None or any unlisted value, so this
                // line throws a NullReferenceException.
                if (!_popupHandler.NeedToDisplayPopup())
                {
                    // When no popup is needed, the data model is released for use and false tells
                    // the caller not to show a window. The builder and rules are never created.
                    dataModelManager.ReadyToUseDataModel();
                    return false;
                }
                _UIBuilder = new XmlUIBuilder(sUIDataXml, _uiServices);
                _uiServices.SetUIBuilder(_UIBuilder);
                _mainWindowId = _popupHandler.GetMainWindowId();

                // The UI is built only after _handlerManager.Initialize, so molecules see handler
                // and feature states that are already initialised.
                MoleculeContainer moleculeContainer = _UIBuilder.BuildUI(_mainWindowId);

                // The container is activated before it is handed to the window as its contents.
                moleculeContainer.Activate(false);
                _presentationProvider.SetMainWindowContents(moleculeContainer.TileContainer);

                // initialize rule reader and set all the rules
                VoyagerXmlStateRuleReader ruleReader = new VoyagerXmlStateRuleReader("StateRules.xml");
                ruleReader.InitializeStateRules(_stateManager, dataModelManager.GetFeatureManagerProvider());

                // Transaction recording starts only after the rules are loaded, so setup changes
                // are not recorded.
                dataModelManager.GetTransactionServices().RecordTransactions();
            }
            return true;
        }

        /// <summary>
        /// Sets comand for OK button
        /// </summary>
        /// <param name="okCommand">The new command</param>
        public void SetOkCommand(RelayCommand okCommand)
        {
            ObrefenDebug.Assert(_window != null, string.Empty, "_window != null");
            // OK is enabled only while the main window's molecule container reports that it is
            // valid.
            okCommand.SetCanExecute(param => IsValid);
            _window.OkCommand = okCommand;
        }

        /// <summary>
        /// Set command for Cancel button
        /// </summary>
        /// <param name="cancelCommand">The new Cancel command</param>
        public void SetCancelCommand(RelayCommand cancelCommand)
        {
            ObrefenDebug.Assert(_window != null, string.Empty, "_window != null");
            _window.CancelCommand = cancelCommand;
        }

        /// <summary>
        /// Set command for Close button (may be hidden depending on resource file)
        /// </summary>
        /// <param name="closeCommand">The new Close command</param>
        public void SetCloseCommand(RelayCommand closeCommand)
        {
            ObrefenDebug.Assert(_window != null, string.Empty, "_window != null");
            _window.CloseCommand = closeCommand;
        }

        /// <summary>
        /// Sets help command for Help button
        /// </summary>
        /// <param name="helpCommand">The new help command</param>
        public void SetHelpCommand(RelayCommand helpCommand)
        {
            ObrefenDebug.Assert(_window != null, string.Empty, "_window != null");
            // The parameter is always replaced, so the Help button always runs OnHelp whatever
            // command the caller passes.
            helpCommand = new RelayCommand(param => OnHelp());
            _window.HelpCommand = helpCommand;
        }

        /// <summary>
        /// Process the ok command. To complete pending operations once the user clicks "Ok".
        /// </summary>
        public void OnOk()
        {
            _popupHandler.OnOk();
        }

        /// <summary>
        /// Gets user entered data.
        /// </summary>
        /// <param name="dataMappings">The mapped data.</param>
        public bool GetUserEnteredData(List<Tuple<string, string>> dataMappings)
        {
            return _popupHandler.GetUserEnteredData(dataMappings);
        }

        /// <summary>
        /// Determine whether EmLib does not need to return print ticket
        /// </summary>
        /// <returns>True if returning print ticket is not needed, otherwise false</returns>
        public bool NeedToReturnPrintTicket()
        {
            return _popupHandler.NeedToReturnPrintTicket();
        }

        /// <summary>
        /// Process the Help command.
        /// </summary>
        private void OnHelp()
        {
            ActionData data = new ActionData();
            data.Request = ActionRequest.LaunchHelp;
            IActionHandler actionCenter = _uiServices.GetActionCenter();
            actionCenter.TakeAction(data);
        }

        /// <summary>
        /// Process the main window initialized command.
        /// </summary>
        private void OnMainWindowInitialized()
        {
            _uiServices.UiInitialized = true;
        }

        /// <summary>
        /// Object dispose
        /// </summary>
        public void Dispose()
        {
            // Dispose assumes Initialize has run. Otherwise these fields are null and this throws.
            // The UI builder, dialog manager and popup handler are not disposed here.
            _handlerManager.Dispose();
            _settingsManager.Dispose();
            _moleculeContainerManager.Dispose();
            _bidiUtility.Dispose();
            _stateManager.Dispose();
        }

        /// <summary>
        /// Different dialog types
        /// </summary>
        public enum DialogTypes
        {
            None,
            Accounting,
            Message,
            Fax,
            SecurePrint,
            StoreFileInFolder,
            SavedJob
        }
    }
}
