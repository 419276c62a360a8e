using System;
using CalvaRel;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Resources;
using System.Threading;
using System.Windows.Media.Imaging;                  //For BitmapSource
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using QueueSettingsMgr;
using System.Diagnostics;                            //For Stopwatch
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using VoyagerDesktopUIServices.View;
using CoreInterop;
using ObbeNo;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUtilities;
using ConversionUtilitiesClr = VoyagerDesktopUtilities.ConversionUtilities;
using ObrefenExecutionContextClr = Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext;
using ObrefenExecutionContextLocationClr = Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.ExecutionContextLocation;

namespace QueueSettingsMgr
{
    public partial class App : Application, IActionTaker
    {
        private string _sPrinterName = "";

        /// <summary>
        /// AutoReset, so each successful WaitOne consumes the signal; the startup wait and every
        /// later model-switch wait each need their own Set() from
        /// manager_OnPrinterQueuesEnumerated.
        /// </summary>
        private static EventWaitHandle queueHandleObtainedEvent = new EventWaitHandle(false, EventResetMode.AutoReset);

        private ObrefenExecutionContextClr _appObrefenExecutionContext = null;

        //I have no idea what the purpose is of this EventWaitHandle compared to queueHandleObtainedEvent, but it seems
        //to be necessary...
        private static EventWaitHandle eventPreventMultiupleInstance = null;

        private QueuePropertyBag _queuePropertyBag = null;

        private IDataModelManager _dataModelManager = null;

        private VDPresentationProvider _presentationProvider = null;

        private QUIManager _uiManager = null;

        private MainWindow _mainWindow = null;

        private bool _userClickedOkOrCancel = false;

        private bool _isExitingWithException = false;

        private IPrinterExtensionContext _pQueueContext = null;

        private bool _bIsLocalPrinter = true;

        private string _sPackageName = null;

        private string _initialTabId = null;

        private EventProfiler _profiler = new EventProfiler();

        private Stopwatch _stopwatch = new Stopwatch();

        private GlobalPrintDriverModelManager _globalPrintDriverModelManager = null;
        private bool _isGlobalPrintDriver = false;
        private bool _isGlobalPrintDriverSupportedModel = true;
        private string _sInitialGlobalPrintDriverInfModel = null;
        private string _sCurrentGlobalPrintDriverInfModel = null;
        private string _sCurrentGlobalPrintDriverSysObjectID = null;
        private DataModelIdsClr.ValueEnum _eCurrentGlobalPrintDriverUniversalDriverModelsValue = DataModelIdsClr.ValueEnum.INIT_ENUM_VALUE;
        private IOptionFeatureManager _oDevUniversalDriverModelsFeature = null;
        private IOptionFeatureManager _oIsSupportedModelFeatureManager = null;
        private IOptionFeatureManager _oDevBidiFeatureManager = null;
        private IOptionFeatureManager _oDevUiBidiFeatureManager = null;
        private IStringFeatureManager _oDevIpAddressFeatureManager = null;
        private IStringFeatureManager _oDevSnmpReadComNameFeatureManager = null;
        private IStringFeatureManager _oProductNameFeatureManager = null;
        private DataModelIdsClr.ValueEnum _sInitialBiDiMode = DataModelIdsClr.ValueEnum.INIT_ENUM_VALUE;
        private string _sInitialIpAddress = null;
        private string _sInitialSnmpReadComName = null;
        private bool _fGlobalPrintDriverModelSwitchCheckPending = false;
        private String _sGlobalPrintDriverInitialObrefenQueueSettings = null;
        private AutoConfigLogger _AutoConfigLoggerForGlobalPrintDriver = null;

        private TelemetryUtility _Telemetry = null;

		private IOptionFeatureManager _oDevShareDiagnosticFeatureManager = null;
		private DataModelIdsClr.ValueEnum _sInitialDiagnosticMode = DataModelIdsClr.ValueEnum.INIT_ENUM_VALUE;
		private DataModelIdsClr.ValueEnum _sCurrentDiagnosticMode = DataModelIdsClr.ValueEnum.INIT_ENUM_VALUE;
		private string _strProductModel = null;
		private string _strButtonPressedToCloseApp = null;

		private bool _isReadOnlyMode;

		/// <summary>
		/// Bound to both the OK and Close actions. In read-only mode nothing can be saved, so it
		/// behaves exactly like Cancel.
		/// </summary>
		public void OnOk()   //Serves both OK and Close from Actions; sAction = {"Ok", "Close"}
		{
			if (_isReadOnlyMode)
			{
				OnCancel(); //Treat as Cancel since nothing about the queue can change.
				return;
			}
			try
			{
				using (new ObrefenExecutionContextClr(
                    ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_SETTINGS_MGR_APP__OK_CLOSE_BUTTON_HANDLER,
                    ObrefenExecutionContextLocationClr.IN_PROCESS_DISPLAY_ONLY))
                {

					// The window is hidden while saving and shown again only when the data model
					// refuses to let the user leave, so a validation failure returns to the
					// visible dialog.
					_uiManager.HideMainWindow();

					_uiManager.UIServices.GetAccountingCodesHandler().ClearAllInvalidCodes();
					bool bAllowedToExit = _dataModelManager.OnOk();

					if (bAllowedToExit == false)
					{
						_uiManager.UnhideMainWindow();
						return;
					}

					_strButtonPressedToCloseApp = "Ok";
					// The consent value is read before closing because the feature manager is
					// disposed in CloseApplication, and OnExit compares this value with the
					// initial one.
					if (_oDevShareDiagnosticFeatureManager != null)
					{
						_sCurrentDiagnosticMode = _oDevShareDiagnosticFeatureManager.GetCurrentValue();
						//Update telemetry def should be part of QM
						_Telemetry.SetTelemetryAllowedAtAll = (_sCurrentDiagnosticMode == DataModelIdsClr.ValueEnum.VALUE_TELEMETRY_CONSENT_FULL);
					}

					//Prevent this from being called twice (such as with manual click on Apply then OK)
					_userClickedOkOrCancel = true;

					// Set only by TakeAction when the connected printing status update found
					// unsaved BiDi, IP or SNMP changes; the model switch is deferred to here so it
					// uses the committed connection settings.
					if (_fGlobalPrintDriverModelSwitchCheckPending) //Applies to GPD with local Archer or Mission, on Local or LPR queue only.
					{
						//HasUnsavedConnectionChanges() is true...
						//	If we're presented with a list of models and they pick a different one, then when we switch
						//	models, we know all of our connection parameters are right, because we're connected.
						//	If we're manually selecting a model, we switch to it immediately via this OnOk() and
						//	SyncGlobalPrintDriverInfModelWithConnectedDevice(), so HasUnsavedConnectionChanges()
						//	evaluates to false.
						//	TL;DR:
						//		Manually setting overrides and then hitting OK works correctly.
						//		Manually setting both connection parameters and overrides then hitting OK works correctly.
						//		Manually setting ONLY connection parameters, then hitting OK lets us proceed on the "current"
						//		model before applying the changes, which is actually intuitive, believe it or not.
						SyncGlobalPrintDriverInfModelWithConnectedDevice();
						_uiManager.SilentlySyncAutoConfiguration();

						//This forces loading of settings from the print driver to the UI now that we're connected.
						//This is necessary to refresh settings which are github hardcoded defaults in all drivers
						//from the new print driver as well as detect and apply "differences from printer".
						//(Settings over a fixed threshold are automatically determined to be very different
						//between the archer model and the default github settings.)
						bAllowedToExit = _dataModelManager.OnOk();
						ObrefenDebug.Assert(bAllowedToExit, "Call to DataModelManager.OnOk() failed after model switch.");
					}
					else
					{
						//If we haven't manually visited the Connected Printing tab to cause a model switch, then the
						//possibility exists that this driver instance was already connected, which means
						//it performed a configuration which we might now wish to revert.
                        
                        IOptionFeatureManager dataModelAutoConfigStatusFeature = this._dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_DEV_AUTO_CONFIG_STATUS));
                        if (dataModelAutoConfigStatusFeature != null) {
                            DataModelIdsClr.ValueEnum eDataModelAutoConfigStatus = dataModelAutoConfigStatusFeature.GetCurrentValue();

                            //Only run this code if, when user clicks OK, the user was in an "auto assigned" connected or configured state.
                            if (eDataModelAutoConfigStatus == DataModelIdsClr.ValueEnum.VALUE_CONFIGURED_AUTO ||
                                eDataModelAutoConfigStatus == DataModelIdsClr.ValueEnum.VALUE_CONFIGURED_AUTO_PENDING ||
                                eDataModelAutoConfigStatus == DataModelIdsClr.ValueEnum.VALUE_CONNECTED_AUTO ||
                                eDataModelAutoConfigStatus == DataModelIdsClr.ValueEnum.VALUE_CONNECTED_AUTO_PENDING)
                            {
                                ObrefenBiDi bidi = new ObrefenBiDi(_sPackageName);

                                //Note: if we are assuming control of a previously custom or manual configured driver, too bad,
                                //it will be cleared in favor of GPD controlled.  However, our status is still AUTO such that
                                //we get specific warning messages out of the Azure system. 

                                bidi.RevertAutoConfigStatusToUnconfigured(_queuePropertyBag);
                            }
                        }
					}
				}

				// Reached only when the save succeeded; any exception instead shows the fatal
				// error box, which itself ends in OnCancel.
				CloseApplication();
			}
			catch (Exception ex)
			{
				HandleOkProcessingException(ex);
			}
		}

        /// <summary>
        /// Also raised after OK or Cancel have already closed the window, so it does nothing once
        /// _userClickedOkOrCancel is set; otherwise it discards changes like Cancel but records
        /// "Close" for telemetry.
        /// </summary>
        public void OnClose()
        {
            if (!this._userClickedOkOrCancel) {
                // we get this event when the OK button is clicked and also when the X is clicked

                using (new ObrefenExecutionContextClr(
                    ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_SETTINGS_MGR_APP__ON_CLOSE,
                    ObrefenExecutionContextLocationClr.IN_PROCESS_DISPLAY_ONLY))
                {
                    _uiManager.HideMainWindow();

                    _dataModelManager.OnCancel();
                    _strButtonPressedToCloseApp = "Close";
                    if (_oDevShareDiagnosticFeatureManager != null) {
                        _sCurrentDiagnosticMode = _oDevShareDiagnosticFeatureManager.GetCurrentValue();
                    }
                }

                CloseApplication();
            }
        }

        public void OnCancel()
        {
            using (new ObrefenExecutionContextClr(
                ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_SETTINGS_MGR_APP__ON_CANCEL,
                ObrefenExecutionContextLocationClr.IN_PROCESS_DISPLAY_ONLY))
            {
                _uiManager.HideMainWindow();

                //If we are inside GPD (model selection can be changed by the user) and the driver is open AND the user
                //picked a different model than what was initialized with, restore the backed up private queue settings
                //we made for the new model before doing anything else.
                if (_isGlobalPrintDriver &&
                    !_isReadOnlyMode &&
                    _sInitialGlobalPrintDriverInfModel != _sCurrentGlobalPrintDriverInfModel) {

                    _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.RestoreObrefenQueuePropertiesFromString(_sGlobalPrintDriverInitialObrefenQueueSettings);
                }

                // OnCancel is the common exit path for read-only OK and for fatal errors, so it
                // must not depend on a successful save.
                _dataModelManager.OnCancel();
                _strButtonPressedToCloseApp = "Cancel";
                if (_oDevShareDiagnosticFeatureManager != null) {
                    _sCurrentDiagnosticMode = _oDevShareDiagnosticFeatureManager.GetCurrentValue();
                }

                //Prevent this from being called twice (such as with manual click on Apply then Cancel)
                _userClickedOkOrCancel = true;
            }

            CloseApplication();
        }

        /// <summary>
        /// A model switch from Sync only happens when connection settings are committed; with
        /// unsaved BiDi, IP or SNMP changes the switch is left for OK, which reads them from the
        /// saved state.
        /// </summary>
        public void OnSync()
        {
            if (_isGlobalPrintDriver &&
                !_isReadOnlyMode &&
                !HasUnsavedConnectionChanges()) //If true, don't attempt to switch now, just wait for user to hit OK with proper connection settings.
            {
                // Settings are saved first so the queue properties hold this session's values
                // before the driver may be replaced.
                bool bAllowedToExit = _dataModelManager.OnOk(); //Save all the current settings so we will only restore the right ones (our settings) later.
                ObrefenDebug.Assert(bAllowedToExit, "Call to _dataModelManager.OnOk() failed at start of model switch.");

                SyncGlobalPrintDriverInfModelWithConnectedDevice();

                string sPrinterDriverID = "";
                String sCurrentInfModel = _globalPrintDriverModelManager.GetInfModelOfDriverInstalledOnQueue();
                // The data model and UI are rebuilt only when the installed INF model actually
                // changed; otherwise the existing window is kept.
                if (sCurrentInfModel != _sCurrentGlobalPrintDriverInfModel) {

                    _sCurrentGlobalPrintDriverInfModel = sCurrentInfModel;

                    sPrinterDriverID = PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(_sPrinterName);
                    ObrefenDebug.Assert(sPrinterDriverID != "", "Failed to get new PrinterDriverID following a model switch in OnSync(). Cannot rebuild DataModel and GUI.");

                    // An empty driver ID means the new driver could not be resolved, so the
                    // current data model and UI are kept as they are.
                    if (sPrinterDriverID != "") {
                        RecreateDataModelAndUiForNewGlobalPrintDriverModel(sPrinterDriverID);
                    }
                }
            }

            // Unsupported models on the global driver do not forward the Sync notification to the
            // pages.
            if (!_isGlobalPrintDriver || _isGlobalPrintDriverSupportedModel) {
                //Notify event handlers (such as PermissionsPageView) that the Sync button was clicked.
                ActionData actionData = new ActionData();
                actionData.Request = ActionRequest.SYNC_ON_LOAD_BUTTON_PRESSED;
                _uiManager.UIServices.GetActionCenter().TakeAction(actionData);
            }
        }

        protected bool InitializePrinterQueueContextObject(string sPrinterDriverID)
        {
            try
            {
                Guid printerDriverIDAsGuid = new Guid(sPrinterDriverID);
                PrinterExtensionManager manager = new PrinterExtensionManager();

                manager.OnPrinterQueuesEnumerated += new EventHandler<PrinterQueuesEnumeratedEventArgs>(manager_OnPrinterQueuesEnumerated);
                manager.EnableEvents(printerDriverIDAsGuid);
            }
            catch (Exception)
            {
                return false;
            }

            // WaitOne blocks this thread for up to 60000 ms (one minute) until
            // manager_OnPrinterQueuesEnumerated finds the queue by name and sets the event; on
            // timeout the caller shuts the application down.
            if (queueHandleObtainedEvent.WaitOne(60000) == false)
            {
                ObrefenDebug.Assert(false, "1 minute timeout while waiting for context object to load up for printer queue, exiting application");
                return false;
            }
            return true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            ObrefenDebug.PromptToAttachDebugger();
            VoyagerRuntimeConfigurationClr.InjectLowLevelFacilitiesIntoDependentComponents();

            System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(OnUnhandledDispatcherException);

            //Potentially enable performance data capture for automation.
            TestAutomationSupportClr.RecordPerformanceDataWhenDriverUiRequestedIfAutomationEnabled();

            _stopwatch.Start();
            _profiler.AddEvent("begin OnStartup()");

            base.OnStartup(e);

            bool bForceAutoSync = false;
            // Exactly two arguments are required and only the first, the printer name, is read;
            // any other count shuts down at once.
            if (e.Args.Length != 2)
            {
                Application.Current.Shutdown();
                return;
            }
            _sPrinterName = e.Args[0];

            bool created = false;
            string sPrinterNameSafe = ConversionUtilitiesClr.ConvertPrinterNameToSafeFileName(_sPrinterName);

			// Named per printer, using the file-name-safe form of the queue name, so a second
			// instance for the same queue finds the handle already created and only brings the
			// existing window forward. A different queue gets a different name and opens normally.
			// The handle is kept in a static field so it lives as long as the process.
			eventPreventMultiupleInstance = new EventWaitHandle(false, EventResetMode.ManualReset, "XrQueueSetting#" + sPrinterNameSafe, out created);
            if (!created)
            {
                // Activate existing window..
                IntPtr hWnd = XWindowsNativeAPI.FindWindow(null, _sPrinterName);    //FindWindow(NULL, lpPrinterName)

                XWindowsNativeAPI.SetForegroundWindow(hWnd);
                Application.Current.Shutdown();
                return;
            }

            string sPrinterDriverID = PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(_sPrinterName);

            if (!InitializePrinterQueueContextObject(sPrinterDriverID))
            {
                Application.Current.Shutdown();
                return;
            }

            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_NAME_INFO_KEY_STRING_VALUE, _sPrinterName);
            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__PRODUCT_INTERNAL_NAME_INFO_KEY_STRING_VALUE, ProductDataUtility.GetInternalProductName(_pQueueContext.DriverProperties));
            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__PRODUCT_MODEL_NAME_INFO_KEY_STRING_VALUE, ProductDataUtility.GetProductModelName(_pQueueContext.DriverProperties));
            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__PRODUCT_PDL_INFO_KEY_STRING_VALUE, CoreInterop.ValueIdClr.GetCpssStringFromValueEnum((DataModelIdsClr.ValueEnum)ProductDataUtility.GetPdl(_pQueueContext.DriverProperties)));

            _queuePropertyBag = new QueuePropertyBag(_pQueueContext.Queue);
			// An OpenPrinter failure with PRINTER_ACCESS_USE is taken as read-only. This must be
			// known before the data model and UI manager are built, since both take the flag in
			// their constructors.
			_isReadOnlyMode = TestForReadOnlyInstance();

            try
            {
                // Reads the first PackageFolderName attribute; if the assembly has none the
                // indexing throws, and the catch below turns off global driver handling.
                _sPackageName = ((PackageFolderName)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(PackageFolderName), true)[0]).Name;

                _AutoConfigLoggerForGlobalPrintDriver = new AutoConfigLogger(_sPackageName);
                _globalPrintDriverModelManager = new GlobalPrintDriverModelManager(_sPrinterName, _queuePropertyBag, _AutoConfigLoggerForGlobalPrintDriver);
                _isGlobalPrintDriver = _globalPrintDriverModelManager.IsGlobalPrintDriverFlagSetInProductDataXmlOrQueuePropertyBag();

                /*
                 * Options per bug #173845
                 * #173845, #176534 - GPD - Automatic model selection should not be performed on remote WSD print port
                 */
                /*
                    1.Raise global print driver flag  (WSD, Netlpr, NetWSD)
                    2.Offer an OK to auto pick inf model
                    3.Open driver customization UI
                */
                if (_isGlobalPrintDriver && !_isReadOnlyMode && !_globalPrintDriverModelManager.IsRemotePrinterConnection)
                {
                    //Prevent a crash if the global print driver flag's ModelName doesn't exist in the driver's Printer.PPD
                    _globalPrintDriverModelManager.FixUpGlobalPrintDriverFlagInQueuePropertyBagAfterManualDriverChangeUncommitted();

                    string sQueriedPrinterDriverIDBefore = PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(_sPrinterName);
                    if (sQueriedPrinterDriverIDBefore == "") {
                        _AutoConfigLoggerForGlobalPrintDriver.Instance.LogMessage("==== X-GPD: '" + _sPrinterName + "': ERROR: Unable to read PrinterDriverID before model check. PrinterDriverData may be missing.");
                    }
                    Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(sQueriedPrinterDriverIDBefore != "", "Failed reading PrinterDriverID in OnStartup() BEFORE checking or switching models in Global Print Driver. The queue appears to be corrupt, and the GUI might never open.\n\nTIP: Switching the driver to a different INF model, and then back seems to repair even badly corrupted queues.");

                    // This snapshot of the private queue settings is what OnCancel restores if the
                    // user leaves on a different INF model than the one the window opened with.
                    _sGlobalPrintDriverInitialObrefenQueueSettings = _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.BackupObrefenQueuePropertiesToString();

                    ObrefenBiDi sObrefenBiDi = new ObrefenBiDi(_sPackageName);
                    string sPrinterIpOrHostName;
                    string sPrinterIpAddress;       //Ignored
                    string sSnmpReadCommunityName;
                    sObrefenBiDi.GetPrinterIpOrHostNameAndSnmpReadCommunityNameStandardMethod(_sPrinterName, out sPrinterIpOrHostName, out sPrinterIpAddress, out sSnmpReadCommunityName, false);

                    ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_PRINTER_IP_ADDRESS_STRING_VALUE, sPrinterIpOrHostName);

                    bool bForceAutoConfigSync = false;
                    _globalPrintDriverModelManager.SyncAutoModelSelectionIfGlobalPrintDriver(_sPackageName,
                                                                                            sPrinterIpOrHostName,
                                                                                            sSnmpReadCommunityName,
                                                                                            bForceAutoConfigSync,
                                                                                            out bForceAutoSync,
                                                                                            out _sCurrentGlobalPrintDriverSysObjectID,
                                                                                            out _isGlobalPrintDriverSupportedModel,
                                                                                            out GlobalPrintDriverModelManager.BidiDataFlag bidiDataFlag);

                    string sQueriedPrinterDriverIDAfter = PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(_sPrinterName);

                    if (bForceAutoSync) {
                        _AutoConfigLoggerForGlobalPrintDriver.Instance.LogMessage("==== X-GPD: '" + _sPrinterName + "': Switched queue to: '" + _globalPrintDriverModelManager.GetInfModelOfDriverInstalledOnQueue() + "' for IP = '" + sPrinterIpOrHostName + "'");
                        if (sQueriedPrinterDriverIDAfter == "") {
                            _AutoConfigLoggerForGlobalPrintDriver.Instance.LogMessage("==== X-GPD: '" + _sPrinterName + "': ERROR: Unable to read PrinterDriverID after switching models. PrinterDriverData may be missing.");
                        }
                        Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(sQueriedPrinterDriverIDAfter != "", "Failed reading PrinterDriverID in OnStartup() AFTER switching models in Global Print Driver. The queue appears to be corrupt.");
                    }

                    // Both the initial and current INF model are read after any automatic switch
                    // above, so an automatic switch at startup counts as the starting model and
                    // Cancel will not undo it.
                    _sCurrentGlobalPrintDriverInfModel = _globalPrintDriverModelManager.GetInfModelOfDriverInstalledOnQueue();
                    _sInitialGlobalPrintDriverInfModel = _sCurrentGlobalPrintDriverInfModel;
                    //Internal initialization code in the AutoConfiguration class below should already sync the GUI in the common case.
                }
            }
            catch (Exception)
            {
                _isGlobalPrintDriver = false;
            }

            _profiler.AddEvent("end OnStartup()");

            SetTheme();

            _mainWindow = new MainWindow();

            _presentationProvider = new VDPresentationProvider(_mainWindow);
            _appObrefenExecutionContext = new ObrefenExecutionContextClr(
                ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_NAME_INFO_KEY_FORMATSTRING,
                "{0}",
                _sPrinterName,
                ObrefenExecutionContextLocationClr.IN_PROCESS_DISPLAY_ONLY);
            // AllowContextToBeRemovedOutOfOrder is needed because InitializeApplication may create
            // contexts that are disposed after this one.
            using (ObrefenExecutionContextClr c = new ObrefenExecutionContextClr(
                ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_SETTINGS_MGR_APP__STARTUP,
                ObrefenExecutionContextLocationClr.IN_PROCESS_DISPLAY_ONLY))
            {
                c.AllowContextToBeRemovedOutOfOrder();
                InitializeApplication(bForceAutoSync);
            }
        }

        private void InitializeApplication(bool bForceAutoSync)
        {
            try
            {
                // The UI manager is created before the data model so it exists for the rebuild
                // path; the data model is created only here, after the global driver and read-only
                // flags are final, because Initialize reads them once.
                _uiManager = new QUIManager(_presentationProvider, _isReadOnlyMode);
                ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_NAME_INFO_KEY_STRING_VALUE, _pQueueContext.Queue.Name);

                //Only init DataModel after we know our value of _isGlobalPrintDriverSpecialInbox when initializing the DataModel and UIServices (below).
                //See DataModelManager.Initialize() to see that the flag is only checked when that function is called.
                _dataModelManager = new QDataModelManager(
                    _pQueueContext.DriverProperties,
                    _pQueueContext.UserProperties,
                    _queuePropertyBag,
                    _pQueueContext.Queue,
                    _isReadOnlyMode);
                _dataModelManager.Initialize();

                // The layout comes from the embedded QUIData.xml; without it initialization stops
                // and the fatal error path closes the application.
                StreamResourceInfo resInfo = Application.GetResourceStream(new Uri("QUIData.xml", UriKind.Relative));
                if (resInfo == null || resInfo.Stream == null)
                {
                    throw new ApplicationException("Missing resource file: QUIData.xml");
                }

                _uiManager.Initialize(_dataModelManager,
                                        _queuePropertyBag,
                                        _pQueueContext.DriverProperties,
                                        _pQueueContext.UserProperties,
                                        _pQueueContext.Queue,
                                        resInfo.Stream,
                                        _initialTabId);

                _presentationProvider.SetViewModelServices(_uiManager.UIServices);

                _mainWindow.SetImages(_uiManager.UIServices);

                IBooleanFeatureManager isLocalFeatureManager = _dataModelManager.GetFeatureManagerProvider().GetBooleanFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_DEV_IS_LOCAL));
                // The local-printer flag keeps its default of true when the feature is missing or
                // unsupported.
                if ((isLocalFeatureManager != null) && (isLocalFeatureManager.IsSupported()))
                {
                    _bIsLocalPrinter = isLocalFeatureManager.GetCurrentValue();
                    _mainWindow.IsLocalPrinter = _bIsLocalPrinter;
                }

                _uiManager.ShowMainWindow(_pQueueContext.Queue.Name, IntPtr.Zero);

				_strProductModel = _uiManager.UIServices.GetDriverProperties().GetString("ProductModelName");
                _Telemetry = _uiManager.TelemetryUtil;

                RelayCommand okCommand = new RelayCommand(param => this.OnOk());
                _uiManager.SetOkCommand(okCommand);

                RelayCommand cancelCommand = new RelayCommand(param => this.OnCancel());
                _uiManager.SetCancelCommand(cancelCommand);

                RelayCommand closeCommand = new RelayCommand(param => this.OnClose());
                _uiManager.SetCloseCommand(closeCommand);

                RelayCommand helpCommand = null;
                _uiManager.SetHelpCommand(helpCommand);

                RelayCommand syncCommand = new RelayCommand(param => this.OnSync());
                _uiManager.SetSyncCommand(syncCommand);

                // Action takers and feature lookups below run only after the data model reports
                // ready.
                _dataModelManager.ReadyToUseDataModel();

                //Receive a notification when the driver tab is in view and the driver UI first initializes to connected auto monitoring.
                _uiManager.UIServices.GetActionCenter().RegisterActionTaker(ActionRequest.GPD_HANDLE_CONNECTED_PRINTING_STATUS_UPDATE, this);
                _uiManager.UIServices.GetActionCenter().RegisterActionTaker(ActionRequest.GPD_HANDLE_MANUAL_MODEL_SELECTION_CHANGED, this);

                _oDevUniversalDriverModelsFeature = _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_DEV_UNIVERSAL_DRIVER_MODELS));
                if (_oDevUniversalDriverModelsFeature != null) {
                    _eCurrentGlobalPrintDriverUniversalDriverModelsValue = _oDevUniversalDriverModelsFeature.GetCurrentValue();
                }

                IFeatureManagerProvider featureManagerProvider = _dataModelManager.GetFeatureManagerProvider();
                _oDevBidiFeatureManager             = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_DEV_BIDI));
                // Initial BiDi mode, IP address and SNMP community name are captured here so
                // HasUnsavedConnectionChanges can compare against them. These managers are used
                // without null checks, so the features must exist.
                _sInitialBiDiMode                   = _oDevBidiFeatureManager.GetCurrentValue();
                _oDevUiBidiFeatureManager           = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_DEV_UI_BIDI));
                _oDevIpAddressFeatureManager        = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_DEV_IP_ADDRESS));
                _sInitialIpAddress                  = _oDevIpAddressFeatureManager.GetCurrentValue();
                _oDevSnmpReadComNameFeatureManager  = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_DEV_SNMP_READ_COM_NAME));
                _sInitialSnmpReadComName            = _oDevSnmpReadComNameFeatureManager.GetCurrentValue();

                _oIsSupportedModelFeatureManager    = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_GUI_IS_SUPPORTED_MODEL));
                UpdateIsSupportedModelFeatureInDataModel();

                string sCurrentProductName = "";
                _oProductNameFeatureManager = featureManagerProvider.GetStringFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_PRODUCT_NAME));
                if (_oProductNameFeatureManager != null) {
                    sCurrentProductName = _oProductNameFeatureManager.GetCurrentValue();
                }

                // A "Mission" product always gets a silent auto configuration sync, even when
                // startup did not request one.
                if (bForceAutoSync || (sCurrentProductName == "Mission")) {
                    _uiManager.SilentlySyncAutoConfiguration();
                }

                Process currentProcess = Process.GetCurrentProcess();
                WindowInteropHelper windowHelper = new WindowInteropHelper(_mainWindow);
                TestAutomationSupportClr.RecordPrinterBuildTypeAndPerformanceDataWhenDriverUiOpenedIfAutomationEnabled(windowHelper.Handle, _sPrinterName, currentProcess.MainModule.FileName);

                _oDevShareDiagnosticFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEATURE_DEV_SHARE_DIAGNOSTIC));
                // The consent option is set from the stored telemetry permission each time the
                // window opens, and the same value becomes the initial mode that OnExit compares
                // against.
                if (_oDevShareDiagnosticFeatureManager != null && _oDevShareDiagnosticFeatureManager.IsSupported())
                {
                    if (TelemetryUtility.IsTelemetryAllowedAtAll)
                    {
                        _oDevShareDiagnosticFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VALUE_TELEMETRY_CONSENT_FULL);
                        _sInitialDiagnosticMode = DataModelIdsClr.ValueEnum.VALUE_TELEMETRY_CONSENT_FULL;
                    }
                    else
                    {
                        _oDevShareDiagnosticFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.VALUE_TELEMETRY_CONSENT_REFUSED);
                        _sInitialDiagnosticMode = DataModelIdsClr.ValueEnum.VALUE_TELEMETRY_CONSENT_REFUSED;
                    }
                }
            }
            catch (Exception e)
            {
                HandlePrintPreferencesInitializationException(e);
            }
        }

        /// <summary>
        /// A non-global driver or a non-local printer is always reported as supported. A global
        /// local printer is reported as unknown until a SysObjectID has been read, then as yes or
        /// no.
        /// </summary>
        private void UpdateIsSupportedModelFeatureInDataModel() {
            if (_oIsSupportedModelFeatureManager != null) {
                DataModelIdsClr.ValueEnum eValue;

                if (_isGlobalPrintDriver == false ||
                    _bIsLocalPrinter == false) {

                    eValue = DataModelIdsClr.ValueEnum.VALUE_IS_SUPPORTED_MODEL_YES;
                }
                else {
                    if (_sCurrentGlobalPrintDriverSysObjectID == null) {
                        eValue = DataModelIdsClr.ValueEnum.VALUE_IS_SUPPORTED_MODEL_UNKNOWN;
                    }
                    else {
                        eValue = _isGlobalPrintDriverSupportedModel ? DataModelIdsClr.ValueEnum.VALUE_IS_SUPPORTED_MODEL_YES : DataModelIdsClr.ValueEnum.VALUE_IS_SUPPORTED_MODEL_NO;
                    }

                }
                _oIsSupportedModelFeatureManager.SetCurrentValue(eValue);
            }
        }

        /// <summary>
        /// Returns true when OpenPrinter fails for the queue. ClosePrinter runs in finally even
        /// when the open failed, in which case hPrinter is still the zero pointer.
        /// </summary>
        private bool TestForReadOnlyInstance()
        {
            //Read-only mode is the situation when the user has no permission to change the printer properties.

            IntPtr hPrinter = new IntPtr();

            bool bOk = false;
            try
            {
                PrintSpoolerApi.PrinterDefaults defaults = new PrintSpoolerApi.PrinterDefaults();
                defaults.DesiredAccess = PrintSpoolerApi.PRINTER_ACCESS_USE;        //4         //from wingdi.h
                bOk = PrintSpoolerApi.OpenPrinter(_sPrinterName, ref hPrinter, ref defaults);
            }
            finally
            {
                PrintSpoolerApi.ClosePrinter(hPrinter);
            }

            return !bOk;
        }

        /// <summary>
        /// Called by PrinterExtensionManager for each enumeration; only the context whose queue
        /// name exactly equals _sPrinterName is kept, and the first match ends the scan. No match
        /// means the event is never set and the wait times out.
        /// </summary>
        private void manager_OnPrinterQueuesEnumerated(object sender, PrinterQueuesEnumeratedEventArgs args)
        {
            foreach (IPrinterExtensionContext pContext in args)
            {
                if (pContext.Queue.Name == _sPrinterName)
                {
                    //save all the data so we can use it later
                    _pQueueContext = pContext;

                    //set this event so that we can exit the app
                    queueHandleObtainedEvent.Set();
                    break;
                }
            }
        }

        // This method should not be called after the application has been opened.
        // It should only be called while setting up and displaying the printer driver's UI.
        //
        private void HandlePrintPreferencesInitializationException(Exception e)
        {
            string msg = "An unknown error occurred initializing the EvroVio application.";
            HandleExceptionAndExitApplication(e, msg);
        }

        // This method can be called while the application is running or while it is
        // closing.
        private void HandleOkProcessingException(Exception e)
        {
            string msg = "An unknown error occurred closing the EvroVio application. Changes to settings will probably not be saved.";
            HandleExceptionAndExitApplication(e, msg);
        }

        /// <summary>
        /// Handler for any fatal exception.
        /// </summary>
        /// <param name="e">The exception that occurred</param>
        /// <param name="messageBoxText">Text to show in the message box.</param>
        private void HandleExceptionAndExitApplication(Exception e, string messageBoxText)
        {
            MessageBoxButton button = MessageBoxButton.OK;
            string caption = "Fatal Error";

            MessageBoxResult result = MessageBox.Show(messageBoxText, caption, button, MessageBoxImage.Error);

            // OK leads to the normal Cancel close; any other result rethrows, losing the original
            // stack trace because of throw e.
            if (result == MessageBoxResult.OK)
            {
                OnCancel();
                return;
            }
            else
            {
                throw e;
            }
        }

        private void OnUnhandledDispatcherException(object sender, DispatcherUnhandledExceptionEventArgs args)
        {
            if (_isExitingWithException)
                return;

            ProcessUnhandledException(args.Exception);
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            if (_isExitingWithException)
                return;

            ProcessUnhandledException(args.ExceptionObject as Exception);
        }

        /// <summary>
        /// This only sets a flag that makes both handlers ignore later exceptions; the exception is
        /// not marked handled here.
        /// </summary>
        private void ProcessUnhandledException(Exception e)
        {
            _isExitingWithException = true;
        }

        //
        // Private Methods
        //
        private void CloseApplication()
        {
            // finalize data model manager and UI manager
            // the reason why they are not EXPLICITLY deleted here is that they may
            // NOT be completed processed yet since the Application is NOT shut down
            // upon return from this

            //Both of these call Dispose() which unregisters UIServices.
            if (_uiManager != null) {
                _uiManager.Dispose();
            }

            //Both of these call Dispose() which unregisters UIServices.
            if (_dataModelManager != null) {
                _dataModelManager.Dispose();
            }

            if (_appObrefenExecutionContext != null) {
                _appObrefenExecutionContext.Dispose();
            }

            Application.Current.Shutdown();
        }

        private void SetTheme()
        {
            //This page describes system colors.  Only white and black is availble in HighContrast mode.
            //http://msdn.microsoft.com/en-us/library/system.windows.systemcolors.aspx

            ResourceDictionary theResource = new ResourceDictionary();
            theResource.Source = new Uri("/belvinor-UIServices;component/View/VDResourcesHighContrast.xaml", UriKind.Relative);

            ResourceDictionary theResourceForWhite = new ResourceDictionary();
            theResourceForWhite.Source = new Uri("/belvinor-UIServices;component/View/VDResourcesHighContrastWhite.xaml", UriKind.Relative);

            ResourceDictionary theResourceForNormal = new ResourceDictionary();
            theResourceForNormal.Source = new Uri("/belvinor-UIServices;component/View/VDResources.xaml", UriKind.Relative);

            this.Resources.MergedDictionaries.Clear();

            if (SystemParameters.HighContrast)
            {
                System.Windows.Media.Color color = System.Windows.SystemColors.WindowColor;
                // Pure white window background in high contrast selects the white theme; every
                // other high contrast colour uses the dark resource set.
                if (color.R == 255 && color.G == 255 && color.B == 255)
                {
                    this.Resources.MergedDictionaries.Add(theResourceForWhite);
                }
                else
                {
                    this.Resources.MergedDictionaries.Add(theResource);
                }
            }
            else
            {
                this.Resources.MergedDictionaries.Add(theResourceForNormal);
            }
        }

        /// <summary>
        /// This uses the same enumeration and one-minute wait as startup, and shuts the application
        /// down if no context arrives. The wait cursor stays set on those paths because it is
        /// cleared only at the end.
        /// </summary>
        private void RecreateDataModelAndUiForNewGlobalPrintDriverModel(string sNewPrinterDriverID)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            Guid printerDriverIDAsGuid = new Guid(sNewPrinterDriverID);

            try {
                PrinterExtensionManager manager = new PrinterExtensionManager();
                manager.OnPrinterQueuesEnumerated += new EventHandler<PrinterQueuesEnumeratedEventArgs>(manager_OnPrinterQueuesEnumerated);
                manager.EnableEvents(printerDriverIDAsGuid);
            }
            catch (Exception) {
                //Shut down Application if the UI can no longer be displayed properly.
                Application.Current.Shutdown();

                return;
            }

            if (queueHandleObtainedEvent.WaitOne(60000) == false) {
                ObrefenDebug.Assert(false, "1 minute timeout while waiting for context object to load up for printer queue, exiting application");

                //Shut down Application if the UI can no longer be displayed properly.
                Application.Current.Shutdown();

                return;
            }

            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_NAME_INFO_KEY_STRING_VALUE, _pQueueContext.Queue.Name);
            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__PRODUCT_INTERNAL_NAME_INFO_KEY_STRING_VALUE, ProductDataUtility.GetInternalProductName(_pQueueContext.DriverProperties));
            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__PRODUCT_MODEL_NAME_INFO_KEY_STRING_VALUE, ProductDataUtility.GetProductModelName(_pQueueContext.DriverProperties));
            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__PRODUCT_PDL_INFO_KEY_STRING_VALUE, CoreInterop.ValueIdClr.GetCpssStringFromValueEnum((DataModelIdsClr.ValueEnum)ProductDataUtility.GetPdl(_pQueueContext.DriverProperties)));

            _queuePropertyBag = new QueuePropertyBag(_pQueueContext.Queue);


            //Adjust Application
            _initialTabId = _uiManager.GetCurrentTabId();


            _mainWindow.ResetForNewGlobalPrintDriverModel();

            //Destroy old data model and UI
            _uiManager.Dispose();
            _uiManager = null;
            _dataModelManager.Dispose();
            _dataModelManager = null;

            if (_appObrefenExecutionContext != null) {
                _appObrefenExecutionContext.Dispose();
            }

            ObrefenExecutionContextClr.AddContextInformation(ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_NAME_INFO_KEY_STRING_VALUE, _sPrinterName);
            _appObrefenExecutionContext = new ObrefenExecutionContextClr(
                ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_NAME_INFO_KEY_FORMATSTRING,
                "{0}",
                _sPrinterName,
                ObrefenExecutionContextLocationClr.IN_PROCESS_DISPLAY_ONLY);

            using (ObrefenExecutionContextClr c = new ObrefenExecutionContextClr(
                ExecutionContextEnum.OBREFEN_EXECUTION_CONTEXT__QUEUE_SETTINGS_MGR_APP__MANUAL_MODEL_SELECTION_CHANGED,
                ObrefenExecutionContextLocationClr.IN_PROCESS_DISPLAY_ONLY))
            {
                c.AllowContextToBeRemovedOutOfOrder();

                //Rebuild new data model and UI
                //InitializeApplication() is very similar to OnStartup().
                InitializeApplication(false);

                //Display Main Application window.
                _uiManager.GlobalPrintDriverModelSwitchComplete();  //Must be before restore cursor so all controls have been loaded.

                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// True when the BiDi mode differs from its value at open, or when manual BiDi is selected
        /// and the IP address or SNMP community name has changed. With automatic BiDi, edits to IP
        /// or SNMP are not counted.
        /// </summary>
        private bool HasUnsavedConnectionChanges()
        {
            bool fResult = false;

            DataModelIdsClr.ValueEnum sNowBiDiMode = _oDevBidiFeatureManager.GetCurrentValue();
            if (sNowBiDiMode != _sInitialBiDiMode) {
                fResult = true;
            }
            else if (_oDevUiBidiFeatureManager.GetCurrentValue() == DataModelIdsClr.ValueEnum.VALUE_ENABLED_MANUAL) {
                if ((_sInitialIpAddress != _oDevIpAddressFeatureManager.GetCurrentValue()) ||
                    (_sInitialSnmpReadComName != _oDevSnmpReadComNameFeatureManager.GetCurrentValue()))  {
                    fResult = true;
                }
            }

            return fResult;
        }

        bool IActionTaker.TakeAction(ActionData actionData)
        {
            if (actionData.Request == ActionRequest.GPD_HANDLE_CONNECTED_PRINTING_STATUS_UPDATE) {
                //Check if the user has opened the Connected Printing tab for the first time since opening the driver
                //and check if the user has manually made changes to IP address, SNMP community name, or enable/disable
                //and then visited the Color tab or Sheet Collation tab.  This would imply that they wish to IMMEDIATELY switch
                //to this new model and perform accurate color calibration and collation sheet calibration with it.
                //In this case, immediately switch models. The UI should become unresponsive... Wait for the models to switch.

                if (_isGlobalPrintDriver) {
                    bool fUnsavedConnectionChangesPending = HasUnsavedConnectionChanges();
                    // Sync is disabled while connection edits are unsaved, because OnSync would
                    // not switch models in that state.
                    _mainWindow.Sync.IsEnabled = !fUnsavedConnectionChangesPending; //Highlight Sync on Load since UI defaults to local sync at this point.
                    if (fUnsavedConnectionChangesPending) {
                        //Prompt user to switch here when they try to leave the driver with the Ok or Cancel buttons.
                        _fGlobalPrintDriverModelSwitchCheckPending = true;
                    }
                }

                return true;
            }
            else if (actionData.Request == ActionRequest.GPD_HANDLE_MANUAL_MODEL_SELECTION_CHANGED ) {
                if (_isGlobalPrintDriver) {
                    //Without this, once the InterfacePage triggers the driver to switch to a new model (the async previously completed),
                    //the InterfacePage would attempt to create a new MDL file on the thread the UI is initialized on, making it unresponsive until
                    //a bunch of IP and SNMP-Get requests all time out.  This was the source of the first 50% context CPU usage spike customers saw.

                    //BeginInvoke() is used here instead of Invoke() because if the user switches models, immediately clicks "Cancel",
                    //the first invokation would block until the model switch completes, and the "Cancel" button would remain unresponsive.

                    //This function is not important enough for more involved locking to ensure
                    //only one of these is running at a time.
                    Dispatcher.BeginInvoke(new Action(NotifyGlobalPrintDriverManualModelSelectectionChangedHandler),
                                           new object[] { });
                }

                return true;
            }
            else {
                ObrefenDebug.Assert(false, "Unknown ActionData.Request: " + actionData.Request.ToString());
                return true;
            }
        }

        /// <summary>
        /// Saves current edits, records the user's model choice as the override for the current
        /// SysObjectID, then installs that INF model; the UI is rebuilt only if the installed model
        /// actually changed.
        /// </summary>
        private void NotifyGlobalPrintDriverManualModelSelectectionChangedHandler() {
            bool bAllowedToExit = _dataModelManager.OnOk(); //Save current user changes so we don't try to auto configure until user hits OK.
            ObrefenDebug.Assert(bAllowedToExit, "Call to _dataModelManager.OnOk() failed in NOTIFY_GLOBAL_PRINT_DRIVER_MANUAL_MODEL_SELECTION_CHANGED.");

            DataModelIdsClr.ValueEnum eValueID = _oDevUniversalDriverModelsFeature.GetCurrentValue();
            string sModelDisplayName = _oDevUniversalDriverModelsFeature.GetDisplayStringForValue(eValueID);

            string sInfModel = _globalPrintDriverModelManager.GetGlobalPrintDriverInfModelFromModelDisplayName(_sPrinterName, sModelDisplayName);
            _AutoConfigLoggerForGlobalPrintDriver.Instance.LogMessage("==== X-GPD: User manually selected model: " + sModelDisplayName + " ('" + sInfModel + "' as override for SysObjectID:" + _sCurrentGlobalPrintDriverSysObjectID + ").");
            _queuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetGlobalPrintDriverManualModelOverride(_sCurrentGlobalPrintDriverSysObjectID, sInfModel);

            bool fIsSupportedModel;
            _globalPrintDriverModelManager.ManuallySetGlobalPrintDriverInfModel(_sPackageName, sInfModel, out fIsSupportedModel);

            //This step is probably not necessary since we are now in a "attempting model change" state and OnOk()
            //uses whatever the uiManager and dataModelManager says the bidi mode should be, but it is harmless.
            ObrefenBiDi sObrefenBiDi = new ObrefenBiDi(_sPackageName);
            sObrefenBiDi.RevertAutoConfigStatusToUnconfigured(_queuePropertyBag);

            string sCurrentInfModel = _globalPrintDriverModelManager.GetInfModelOfDriverInstalledOnQueue();
            if (_sCurrentGlobalPrintDriverInfModel != sCurrentInfModel) {
                //Only switch the query to the new model if we will actually rebuild the data model and UI with the new set of possible
                //permissions and features.
                _sCurrentGlobalPrintDriverInfModel = sCurrentInfModel;

                string sPrinterDriverID = PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(_sPrinterName);
                ObrefenDebug.Assert(sPrinterDriverID != "", "Failed to get new PrinterDriverID following a manual model switch. Cannot rebuild DataModel and GUI.");

                if (sPrinterDriverID != "") {
                    RecreateDataModelAndUiForNewGlobalPrintDriverModel(sPrinterDriverID);
                }
            }
            else {
                //If we manually switched to an "unsupported model", and then selected a supported model again, we need to
                //restore the UniversalDriverModels to it's original value.
                _oDevUniversalDriverModelsFeature.SetCurrentValue(_eCurrentGlobalPrintDriverUniversalDriverModelsValue);
            }
        }

        private void SyncGlobalPrintDriverInfModelWithConnectedDevice() {
            ActionData actionData = new ActionData();
            actionData.Request = ActionRequest.DETERMINE_BIDI_MODE_FOR_SYNC;
            _uiManager.UIServices.GetActionCenter().TakeAction(actionData);

            string sIpAddress           = _oDevIpAddressFeatureManager.GetCurrentValue();
            string sSnmpReadComName     = _oDevSnmpReadComNameFeatureManager.GetCurrentValue();

            bool bForceAutoSync;
            bool fUnsavedConnectionChangesPending = HasUnsavedConnectionChanges();
            // A fresh model manager is created for each sync. Passing the unsaved-changes flag
            // tells it whether the connection values come from the UI rather than from the
            // committed settings.
            _globalPrintDriverModelManager = new GlobalPrintDriverModelManager(_sPrinterName, _queuePropertyBag, _AutoConfigLoggerForGlobalPrintDriver);
            _globalPrintDriverModelManager.SyncAutoModelSelectionIfGlobalPrintDriver(_sPackageName,
                                                                                    sIpAddress,
                                                                                    sSnmpReadComName,
                                                                                    fUnsavedConnectionChangesPending,
                                                                                    out bForceAutoSync,
                                                                                    out _sCurrentGlobalPrintDriverSysObjectID,
                                                                                    out _isGlobalPrintDriverSupportedModel,
                                                                                    out GlobalPrintDriverModelManager.BidiDataFlag bidiDataFlag);

            UpdateIsSupportedModelFeatureInDataModel();
        }

		protected override void OnExit(ExitEventArgs e)
		{
			if (_Telemetry != null)
			{
                //App_Exit event
                Dictionary<string, string> eventInfo = new Dictionary<string, string> {
                    { "UserType", "User" },
                    { "RunContext", "Application" },
                    { "ProductModel", _strProductModel }
                };
                _Telemetry.TrackEventIfAllowed("Run", eventInfo, null, false);

                //Opt_In or Opt_Out event
                if (_strButtonPressedToCloseApp.Equals("Ok") && _sCurrentDiagnosticMode != _sInitialDiagnosticMode)
                {
                    eventInfo.Add("UserActionId",
                        (_sCurrentDiagnosticMode == DataModelIdsClr.ValueEnum.VALUE_TELEMETRY_CONSENT_FULL) ?
                            TelemetryUserActionId.OPT_IN : TelemetryUserActionId.OPT_OUT);

                    _Telemetry.TrackEventIfAllowed("Run", eventInfo, null, true);
                }
			}
		}
	}
}
