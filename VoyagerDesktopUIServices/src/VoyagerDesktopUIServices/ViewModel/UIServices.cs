/*
 * Gathers the collaborators of one settings session behind one object. Six are passed to the
 * constructor; the rest are stored by Set methods and handed back unchanged by matching Get
 * methods, sometimes as a base or interface type. A few members do work of their own: container
 * calls pass through to the molecule container manager, BuildContainer and GetHelpIdForContainer
 * go through the stored UI builder, and setting reads and writes go to the settings manager.
 * Wiring order matters, because UISpecialPagesUtility reads the string request manager and feature
 * manager provider from here inside its own constructor.
 */
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;


using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;

using VoyagerDesktopUIServices.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

using VoyagerDesktopUtilities;

namespace VoyagerDesktopUIServices.ViewModel
{
    /// <summary>
    /// Service hub for one settings session. Only the six constructor arguments are set at
    /// construction; every other collaborator stays null until its setter runs, so a getter called
    /// before wiring returns null.
    /// </summary>
    public class UIServices : IVDUIServices
    {
        #region Local variables
        /// <summary>
        /// May be null; GetDriverProperties then returns null and callers must check.
        /// </summary>
        private IPrinterPropertyBag _driverProperties;
        /// <summary>
        /// Backs GetQueueName, GetPrintQueueName and IsGlobalPrintDriver. No member replaces it
        /// after construction, so all three see the same queue for the life of the object.
        /// </summary>
        private IPrinterQueue _queue;

        /// <summary>
        /// Containers are stored by string id; adding, deleting and looking up all pass straight
        /// through to this manager.
        /// </summary>
        private MoleculeContainerManager _moleculeContainerManager;

        /// <summary>
        /// Set only by the constructor and exposed through GetFeatureManagerProvider, which is
        /// where UISpecialPagesUtility gets its cover options option feature manager.
        /// </summary>
        private IFeatureManagerProvider _featureManagerProvider;
        /// <summary>
        /// Set only by the constructor with no setter to replace it. Both open transaction lookups
        /// call into it without a null check, so a null argument makes them throw.
        /// </summary>
        private ITransactionServices _transactionServices;
        /// <summary>
        /// Inside this class only BuildContainer and GetHelpIdForContainer use it, and both reach
        /// it through GetUIBuilder rather than reading the field.
        /// </summary>
        private IVDUIBuilder _uiBuilder;
        /// <summary>
        /// Kept as the concrete VoyagerStateManager but handed out by GetStateManager as
        /// IStateManager, so callers see only that interface.
        /// </summary>
        private VoyagerStateManager _stateManager;
        private DialogManager _dialogManager;
        private ContextTracker _contextTracker;
        private HelpLauncher _helpLauncher;
        private ActionCenter _actionCenter;
        /// <summary>
        /// UISpecialPagesUtility reads this in its constructor and registers itself with it for the
        /// COVER_SETTINGS string, so it has to be set before that object is built.
        /// </summary>
        private StringRequestManager _stringRequestManager;
        private ImageRequestManager _imageRequestManager;
        private IPresentationProvider _presentationProvider;

        /// <summary>
        /// Has no getter. The six setting methods near the end of the class are the only way to
        /// reach it, and each forwards to it unchecked.
        /// </summary>
        private SettingsManager _settingsManager;

        /// <summary>
        /// The product, bidi and other utility fields from here on are stored by setters and
        /// returned by getters without any processing in between.
        /// </summary>
        private ProductMimicUtility _productMimicUtility;
        private ProductDataUtility _productDataUtility;
        private BidiUtility _bidiUtility;

        /// <summary>
        /// Starts false and changes only through the UiInitialized setter.
        /// </summary>
        private bool _uiInitialized;
        /// <summary>
        /// A plain flag: no member of this class reads it to change what it does. Unlike
        /// UiInitialized, its setter assigns on every call.
        /// </summary>
        private bool _readOnlyMode;
		private AnnotationHandler _annotationHandler;
        private SpecialPagesHandler _specialPagesHandler;
        private EarthSmartHandler _earthSmartHandler;
        private JobNotificationHandler _jobNotificationHandler;
        private SavedSettingsHandler _savedSettingsHandler;
        private ChangedSettingsUtility _changedSettingsUtility;
        private ImageTransformUtility _imageTransformUtility;
        private JobNotesUtility _jobNotesUtility;
        private ImageUtility _imageUtility;
        private StringOverrideUtility _stringOverrideUtility;
        private StockLibraryUtility _stockLibraryUtility;
        private FeatureSetDictionary _featureSetDictionary;
        private FeatureSetSupportManager _featureSetSupportManager;
        private FeatureSetToSummaryMapper _featureSetToSummaryMapper;

        private ICustomValueService _customValueService;

        /// <summary>
        /// Fax and application services are held as interfaces and returned as the same interfaces,
        /// so any implementation can be wired in.
        /// </summary>
        private IFaxServices _faxServices;
        private IApplicationServices _applicationServices;
		/// <summary>
		/// Stays null until SetApplicationName runs, and GetApplicationName returns it unchanged.
		/// </summary>
		private string _applicationName = null;
        private MultiPassHandler _multiPassHandler;
        private ColorEffectsHandler _colorEffectsHandler;
        private RestrictionSummaryUtility _restrictionSummaryUtility;
        private TelemetryUtility _telemetryUtility;
        private CbrHandler _cbrHandler;
        private ALHandler _alHandler;
        private AccountingCodesHandler _accountingCodesHandler;
        private ALManageSuggestionsHandler _almanagesuggestionsHandler;
        #endregion

        #region Constructor

        /// <summary>
        /// None of the arguments is checked for null. A null queue makes GetPrintQueueName throw,
        /// while GetQueueName and IsGlobalPrintDriver handle it.
        /// </summary>
        public UIServices(MoleculeContainerManager moleculeContainerManager, IPresentationProvider presentationProvider, IFeatureManagerProvider featureManagerProvider, ITransactionServices transactionServices, IPrinterPropertyBag driverProperties, IPrinterQueue queue)
        {
            // Plain assignments with no checks. A null container manager surfaces only when one of
            // the container methods is first called, not here.
            _moleculeContainerManager = moleculeContainerManager;
            _presentationProvider = presentationProvider;
            _featureManagerProvider = featureManagerProvider;
            _transactionServices = transactionServices;
            _driverProperties = driverProperties;
            _queue = queue;
        }

        #endregion

        #region Setters

        /// <summary>
        /// Stored state only: no member of this class reads it. Callers use it to record whether
        /// the UI has finished initializing.
        /// </summary>
        public bool UiInitialized
        {
            get { return _uiInitialized; }
            // Assigns only when the value differs. No event is raised either way.
            set { if (_uiInitialized != value) { _uiInitialized = value; } }
        }

        public bool ReadOnlyMode
        {
            get { return _readOnlyMode; }
            set { _readOnlyMode = value; }
        }

        public void SetApplicationName(string appName)
        {
            _applicationName = appName;
        }

        public void SetUIBuilder(IVDUIBuilder uiBuilder)
        {
            // Neither BuildContainer nor GetHelpIdForContainer caches a builder. Calling this
            // again changes what every later call to either of them uses.
            _uiBuilder = uiBuilder;
        }

        public void SetStateManager(VoyagerStateManager stateManager)
        {
            _stateManager = stateManager;
        }

        public void SetDialogManager(DialogManager dialogManager)
        {
            _dialogManager = dialogManager;
        }

        public void SetContextTracker(ContextTracker contextTracker)
        {
            _contextTracker = contextTracker;
        }

        public void SetHelpLauncher(HelpLauncher helpLauncher)
        {
            _helpLauncher = helpLauncher;
        }

        public void SetActionCenter(ActionCenter actionCenter)
        {
            _actionCenter = actionCenter;
        }

        public void SetStringRequestManager(StringRequestManager stringRequestManager)
        {
            // Has to run before any UISpecialPagesUtility is constructed, because that constructor
            // registers with the manager it reads back through GetStringRequestManager.
            _stringRequestManager = stringRequestManager;
        }

        public void SetImageRequestManager(ImageRequestManager imageRequestManager)
        {
            _imageRequestManager = imageRequestManager;
        }

        public void SetSettingsManager(SettingsManager settingsManager)
        {
            // Every GetSetting and SetSettings call below goes through the manager stored here.
            // Calling this again redirects all of them to the new manager.
            _settingsManager = settingsManager;
        }

        public void SetProductMimicUtility (ProductMimicUtility productMimicUtility)
        {
            _productMimicUtility = productMimicUtility;
        }

        public void SetProductDataUtility (ProductDataUtility productDataUtility)
        {
            _productDataUtility = productDataUtility;
        }

        public void SetBidiUtility (BidiUtility bidiUtility)
        {
            _bidiUtility = bidiUtility;
        }

        public void SetImageTransformUtility (ImageTransformUtility imageTransformUtility)
        {
            _imageTransformUtility = imageTransformUtility;
        }

        public void SetJobNotesUtility (JobNotesUtility jobNotesUtility)
        {
            _jobNotesUtility = jobNotesUtility;
        }

        public void SetImageUtility (ImageUtility imageUtility)
        {
            _imageUtility = imageUtility;
        }

        public void SetStringOverrideUtility (StringOverrideUtility stringOverrideUtility)
        {
            _stringOverrideUtility = stringOverrideUtility;
        }

        public void SetStockLibraryUtility (StockLibraryUtility stockLibraryUtility)
        {
            _stockLibraryUtility = stockLibraryUtility;
        }

        public void SetFaxServices(IFaxServices faxServices)
        {
            _faxServices = faxServices;
        }

        public void SetApplicationServices(IApplicationServices applicationServices)
        {
            _applicationServices = applicationServices;
        }

        public void SetFeatureSetDictionary(FeatureSetDictionary featureSetDictionary)
        {
            _featureSetDictionary = featureSetDictionary;
        }

        public void SetFeatureSetToSummaryMapper(FeatureSetToSummaryMapper featureSetToSummaryMapper)
        {
            _featureSetToSummaryMapper = featureSetToSummaryMapper;
        }

        public void SetFeatureSetSupportManager(FeatureSetSupportManager featureSetSupportManager)
        {
            _featureSetSupportManager = featureSetSupportManager;
        }

        public void SetCustomValueService(ICustomValueService customValueService)
        {
            _customValueService = customValueService;
        }

        public void SetSpecialPagesHandler(SpecialPagesHandler handler)
        {
            // The same handler also backs GetSpecialPagesServices, which returns it cast to
            // ISpecialPagesServices instead of its concrete type.
            _specialPagesHandler = handler;
        }

        public void SetCbrHandler(CbrHandler handler)
        {
            _cbrHandler = handler;
        }

        public void SetEarthSmartHandler(EarthSmartHandler handler)
        {
            _earthSmartHandler = handler;
        }

        public void SetJobNotificationHandler(JobNotificationHandler handler)
        {
            _jobNotificationHandler = handler;
        }

        public void SetMultiPassHandler(MultiPassHandler handler)
        {
            _multiPassHandler = handler;
        }

        public void SetColorEffectsHandler(ColorEffectsHandler handler)
        {
            _colorEffectsHandler = handler;
        }
        
        public void SetSavedSettingsHandler(SavedSettingsHandler handler)
        {
            _savedSettingsHandler = handler;
        }

        /// <summary>
        /// Method names say "Service" but they store and return the AnnotationHandler.
        /// </summary>
        public void SetAnnotationService(AnnotationHandler annotationHandler)
        {
            _annotationHandler = annotationHandler;
        }

        public void SetChangedSettingsUtility(ChangedSettingsUtility changedSettingsUtility)
        {
            _changedSettingsUtility = changedSettingsUtility;
        }

        public void SetAccountingCodesHandler(AccountingCodesHandler accountingCodesHandler)
        {
            _accountingCodesHandler = accountingCodesHandler;
        }

        public void SetALManageSuggestionsHandler(ALManageSuggestionsHandler almanagesuggestionsHandler)
        {
            _almanagesuggestionsHandler = almanagesuggestionsHandler;
        }

        public void SetALHandler(ALHandler handler)
        {
            _alHandler = handler;
        }

        #endregion

        #region Getters

        /// <summary>
        /// Returns null unless SetRestrictionSummaryUtility ran first; that setter is in the later
        /// Setters region.
        /// </summary>
        public RestrictionSummaryUtility GetRestrictionSummaryUtility()
        {
            return _restrictionSummaryUtility;
        }

        public TelemetryUtility GetTelemetryUtility()
        {
            return _telemetryUtility;
        }

        public string GetApplicationName()
        {
            return _applicationName;
        }

        /// <summary>
        /// Unlike GetQueueName, this does not guard a null queue and throws NullReferenceException.
        /// </summary>
        public string GetPrintQueueName()
        {
            return _queue.Name;
        }

        /// <summary>
        /// Returns the builder stored by SetUIBuilder, as the wider IUIBuilder type.
        /// </summary>
        public IUIBuilder GetUIBuilder()
        {
            return _uiBuilder;
        }

        public IStateManager GetStateManager()
        {
            // Returns the VoyagerStateManager typed as IStateManager. It is null until
            // SetStateManager runs.
            return _stateManager;
        }

        public DialogManager GetDialogManager()
        {
            return _dialogManager;
        }

		public ContextTracker GetContextTracker()
        {
            return _contextTracker;
        }

        public ActionCenter GetActionCenter()
        {
            return _actionCenter;
        }

        /// <summary>
        /// The assert fires only in debug builds. Release builds return null if
        /// SetStringRequestManager has not run, and UISpecialPagesUtility needs a value here.
        /// </summary>
        public StringRequestManager GetStringRequestManager()
        {
            // With a null manager in a release build, the UISpecialPagesUtility constructor fails
            // at its RegisterStringRequestHandler call instead of here.
            ObrefenDebug.Assert(_stringRequestManager != null);
            return _stringRequestManager;
        }

        public ImageRequestManager GetImageRequestManager()
        {
            // Same debug-only assert as the string manager getter. Release builds return null if
            // SetImageRequestManager has not run.
            ObrefenDebug.Assert(_imageRequestManager != null);
            return _imageRequestManager;
        }

        public IPresentationProvider GetPresentationProvider()
        {
            return _presentationProvider;
        }

        public IFeatureManagerProvider GetFeatureManagerProvider()
        {
            // The UISpecialPagesUtility constructor takes its cover options manager from this
            // provider, so it is the provider given to this constructor that decides support.
            return _featureManagerProvider;
        }

        public ProductMimicUtility GetProductMimicUtility()
        {
            return _productMimicUtility;
        }

        public ProductDataUtility GetProductDataUtility()
        {
            return _productDataUtility;
        }

        public BidiUtility GetBidiUtility()
        {
            return _bidiUtility;
        }

        public IFaxServices GetFaxServices()
        {
            return _faxServices;
        }  

        public IApplicationServices GetApplicationServices()
        {
            return _applicationServices;
        }

        /// <summary>
        /// A direct cast, so a null handler gives null rather than throwing.
        /// </summary>
        public ISpecialPagesServices GetSpecialPagesServices()
        {
            return (ISpecialPagesServices)_specialPagesHandler;
        }

        public CbrHandler GetCbrHandler()
        {
            return _cbrHandler;
        }

        public EarthSmartHandler GetEarthSmartHandler()
        {
            return _earthSmartHandler;
        }

        public JobNotificationHandler GetJobNotificationHandler()
        {
            return _jobNotificationHandler;
        }

        public MultiPassHandler GetMultiPassHandler()
        {
            return _multiPassHandler;
        }

        public ColorEffectsHandler GetColorEffectsHandler()
        {
            return _colorEffectsHandler;
        }

        public ImageTransformUtility GetImageTransformUtility()
        {
            return _imageTransformUtility;
        }

        public JobNotesUtility GetJobNotesUtility()
        {
            return _jobNotesUtility;
        }

        public ImageUtility GetImageUtility()
        {
            return _imageUtility;
        }

        public StringOverrideUtility GetStringOverrideUtility()
        {
            return _stringOverrideUtility;
        }

        public ICustomValueService GetCustomValueService()
        {
            return _customValueService;
        }

        public AnnotationHandler GetAnnotationService()
        {
            return _annotationHandler;
        }

        public ChangedSettingsUtility GetChangedSettingsUtility()
        {
            return _changedSettingsUtility;
        }

        public SpecialPagesHandler GetSpecialPagesHandler()
        {
            return _specialPagesHandler;
        }

        /// <summary>
        /// Returns the derived SavedSettingsHandler as its SavedSettingsHandlerBase type.
        /// </summary>
        public SavedSettingsHandlerBase GetSavedSettingsHandler()
        {
            return _savedSettingsHandler;
        }

        public AccountingCodesHandler GetAccountingCodesHandler()
        {
            return _accountingCodesHandler;
        }

        public ALHandler GetALHandler()
        {
            return _alHandler;
        }

        /// <summary>
        /// Returns the property bag passed to the constructor. No other member of this class
        /// replaces it.
        /// </summary>
        public IPrinterPropertyBag GetDriverProperties()
        {
            if (_driverProperties != null)
            {
                return _driverProperties;
            }
            else
            {
                // Should never happen.  Save null value.
                return null;
            }
        }

        /// <summary>
        /// Returns null when no queue was supplied, so callers can tell that apart from an empty
        /// name.
        /// </summary>
        public string GetQueueName()
        {
            if (_queue != null)
            {
                return _queue.Name;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new property bag and reader on every call; nothing is cached. Without a queue
        /// it returns false, which means not global.
        /// </summary>
        public bool IsGlobalPrintDriver()
        {
            bool isGlobal = false;

            if (_queue != null)
            {
                QueuePropertyBag queuePropBag = new QueuePropertyBag(_queue);
                ObrefenQueuePropertiesReader queuePropReader = queuePropBag.ObrefenQueuePropertiesReader;
                // The reader's answer is returned as is. Nothing else about the queue is
                // consulted, and a missing queue skips the bag and reader entirely.
                isGlobal = queuePropReader.GetGlobalPrintDriver();
            }

            return isGlobal;
        }

        public ITransactionServices GetTransactionServices()
        {
            return this._transactionServices;
        }

        public StockLibraryUtility GetStockLibraryUtility()
        {
            return this._stockLibraryUtility;
        }

        public FeatureSetDictionary GetFeatureSetDictionary()
        {
            return this._featureSetDictionary;
        }

        public FeatureSetToSummaryMapper GetFeatureSetToSummaryMapper()
        {
            return this._featureSetToSummaryMapper;
        }

        public FeatureSetSupportManager GetFeatureSetSupportManager()
        {
            return this._featureSetSupportManager;
        }

        /// <summary>
        /// Returns whatever transaction is currently open in the transaction services; nothing here
        /// opens one.
        /// </summary>
        public CoreInterop.TransactionRefClr GetOpenTransactionRefClr()
        {
            // Only asks the transaction services for the transaction already open. The result
            // depends entirely on that object's state at the time of the call.
            return _transactionServices.GetOpenTransactionRef();
        }

        public CoreInterop.TransactionRefClr GetOpenGroupTransactionRefClr()
        {
            // The group variant is a separate call into the same transaction services and is
            // independent of GetOpenTransactionRefClr.
            return _transactionServices.GetOpenGroupTransactionRef();
        }

        public MoleculeContainer GetMoleculeContainer(string sContainerId)
        {
            // Looks the id up in the same manager that AddMoleculeContainer and
            // DeleteMoleculeContainer change. What an unknown id yields is decided by the manager.
            return _moleculeContainerManager.GetMoleculeContainer(sContainerId);
        }

        #endregion

        #region Setters

        public void SetRestrictionSummaryUtility(RestrictionSummaryUtility restrictionSummaryUtility)
        {
            // Until this runs, GetRestrictionSummaryUtility returns null. It can be called again
            // to replace the utility.
            _restrictionSummaryUtility = restrictionSummaryUtility;
        }

        public void SetTelemetryUtility(TelemetryUtility telemetryUtility)
        {
            // Until this runs, GetTelemetryUtility returns null. Nothing else in the class sets
            // it.
            _telemetryUtility = telemetryUtility;
        }
        #endregion

        #region Methods

        public void AddMoleculeContainer(string sContainerId, MoleculeContainer container)
        {
            // Nothing here checks for a duplicate or null id. Whatever happens in those cases is
            // up to MoleculeContainerManager.
            _moleculeContainerManager.AddMoleculeContainer(sContainerId, container);
        }

        public void DeleteMoleculeContainer(string sContainerId)
        {
            // Passes straight through. A container that BuildContainer returned but that was never
            // added is not affected by this.
            _moleculeContainerManager.DeleteMoleculeContainer(sContainerId);
        }
 
        /// <summary>
        /// Needs SetUIBuilder to have run first, or this throws NullReferenceException. The new
        /// container is not added to the manager.
        /// </summary>
        public MoleculeContainer BuildContainer(string sContainerId)
        {
            // For GetMoleculeContainer to find the result later, it has to be passed to
            // AddMoleculeContainer under the same id.
            return this.GetUIBuilder().BuildUI(sContainerId);
        }

        #region TESTTESTTESTTEST

        /// <summary>
        /// These forward to the SettingsManager. That manager throws if unset and sends each id to
        /// the provider registered for it, such as UserSettingsProvider.
        /// </summary>
        public bool? GetSettingBool(string settingId, object param = null)
        {
            // The nullable return lets the manager report that there is no value, which callers
            // have to tell apart from false.
            return _settingsManager.GetSettingBool(settingId, param);
        }

        public string GetSettingString(string settingId, object param = null)
        {
            // Forwards with the same id and optional param. A null string from the manager is
            // returned unchanged.
            return _settingsManager.GetSettingString(settingId, param);
        }

        public int? GetSettingInt(string settingId, object param = null)
        {
            // Like GetSettingBool, a null result means the manager gave no value, not zero.
            return _settingsManager.GetSettingInt(settingId, param);
        }

        public void SetSettingsBool(bool value, string settingId, object param = null)
        {
            // The value comes first and the id second, the reverse of the getters' argument order.
            _settingsManager.SetSettingsBool(value, settingId, param);
        }

        public void SetSettingsString(string value, string settingId, object param = null)
        {
            // Forwards the string and id unchanged; nothing here checks the value or the id.
            _settingsManager.SetSettingsString(value, settingId, param);
        }

        public void SetSettingsInt(int value, string settingId, object param = null)
        {
            // Same argument order as the other two setting writers, with the value ahead of the id
            // and optional param.
            _settingsManager.SetSettingsInt(value, settingId, param);
        }

        #endregion

        /// <summary>
        /// Throws if the builder has no data for containerId, because HelpId is read without a null
        /// check.
        /// </summary>
        public string GetHelpIdForContainer(string containerId)
        {
            // Goes through GetUIBuilder as well, so SetUIBuilder has to have run before this.
            return this.GetUIBuilder().GetDataForContainer(containerId).HelpId;
        }

        #endregion
    }
}
