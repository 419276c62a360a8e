/*
 * Builds a whole settings session in memory for the handler tests. Property bags and a queue stand
 * in for the host, TestDataModelManager builds the model from a sample driver's Product.xcp, and
 * HandlerSession wires UIServices and a handler manager over it. The calls must come in order: the
 * constructor loads the driver and readies the model, Option, Integer and String declare extra
 * features, Start creates UIServices and the managers, Add registers handlers, and Integrate hands
 * them the model's data. Tests then change features through SetOption or the UI managers and read
 * them with GetOption. Dispose releases the handler manager and model and deletes the preferences
 * file kept under the session's model name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using VoyagerDesktopUIServices.Model;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;

namespace Tests.Handlers
{
    // A property bag held in memory, as the printer-extension host hands one to the programs.
    internal sealed class MemoryPropertyBag : IPrinterPropertyBag
    {
        /// <summary>
        /// Holds every value under its name whatever its type. A setter replaces any earlier value
        /// stored under the same name, whatever that value's type.
        /// </summary>
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>
        /// A missing name throws ArgumentException. A value stored under another type throws
        /// InvalidCastException from the cast, for example GetString on a name set with SetBytes.
        /// </summary>
        private T Get<T>(string name)
        {
            object value;
            if (!Values.TryGetValue(name, out value))
            {
                throw new ArgumentException("No property " + name);
            }
            return (T)value;
        }

        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetBool(string name, bool value) { Values[name] = value; }
        public int GetInt(string name) { return Get<int>(name); }
        public void SetInt(string name, int value) { Values[name] = value; }
        public string GetString(string name) { return Get<string>(name); }
        public void SetString(string name, string value) { Values[name] = value; }
        public void SetBytes(string name, byte[] value) { Values[name] = value; }
        /// <summary>
        /// Wraps the stored bytes in a new MemoryStream on each call, so each reader starts at
        /// position 0. Only names set with SetBytes can be read this way.
        /// </summary>
        public Stream GetReadStream(string name) { return new MemoryStream(Get<byte[]>(name)); }
    }

    internal sealed class MemoryQueue : IPrinterQueue
    {
        private readonly MemoryPropertyBag m_Properties = new MemoryPropertyBag();
        /// <summary>
        /// A fixed queue name. Each MemoryQueue owns its own bag, separate from the session's
        /// driver and user bags.
        /// </summary>
        public string Name { get { return "Office"; } }
        public IPrinterPropertyBag GetProperties() { return m_Properties; }
    }

    // The model as 001's data model manager builds it: the printer's features from its driver's
    // Product.xcp (the driver property bag source), the user's stores and the environment.
    internal sealed class TestDataModelManager : DataModelManagerDesktopBase
    {
        /// <summary>
        /// The driver bag feeds the driver data source and the product, string-override and
        /// saved-settings utilities and sources. The user bag feeds the saved-settings and
        /// annotation sources.
        /// </summary>
        private readonly IPrinterPropertyBag m_DriverProperties;
        private readonly IPrinterPropertyBag m_UserProperties;

        public TestDataModelManager(IPrinterPropertyBag driverProperties, IPrinterPropertyBag userProperties)
        {
            m_DriverProperties = driverProperties;
            m_UserProperties = userProperties;
        }

        public DataModelManagerClr Model { get { return m_DataModelManagerClr; } }

        /// <summary>
        /// Each of these getters builds its utility on the first call and returns the same instance
        /// afterwards.
        /// </summary>
        public override ProductMimicUtility GetProductMimicUtility() { return m_ProductMimicUtility ?? (m_ProductMimicUtility = new ProductMimicUtility(m_DriverProperties)); }
        public override ProductDataUtility GetProductDataUtility() { return m_ProductDataUtility ?? (m_ProductDataUtility = new ProductDataUtility(m_DriverProperties)); }
        public override ImageTransformUtility GetImageTransformUtility() { return m_ImageTransformUtility ?? (m_ImageTransformUtility = new ImageTransformUtility()); }
        /// <summary>
        /// Returns whatever the provider overload below last stored; unlike the getters around it,
        /// it builds nothing itself.
        /// </summary>
        public override JobNotesUtility GetJobNotesUtility() { return m_JobNotesUtility; }
        /// <summary>
        /// Builds a new JobNotesUtility on every call and keeps it for the parameterless overload;
        /// Start calls this overload.
        /// </summary>
        public override JobNotesUtility GetJobNotesUtility(IFeatureManagerProvider provider) { return m_JobNotesUtility = new JobNotesUtility(provider); }
        public override ImageUtility GetImageUtility() { return m_ImageUtility ?? (m_ImageUtility = new ImageUtility()); }
        public override StringOverrideUtility GetStringOverrideUtility() { return m_StringOverrideUtility ?? (m_StringOverrideUtility = new StringOverrideUtility(m_DriverProperties)); }

        /// <summary>
        /// Every data source is added to the instance before InstantiateDataModel builds the
        /// manager that Model returns. The instance is given the temp folder as its path.
        /// </summary>
        public override void Initialize()
        {
            m_EnvironmentDataSourceClr = new EnvironmentDataSourceClr();
            m_DataModelInstanceClr = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.PrintDialogExtensionBuiltInDataSourceSetClr,
                DataModelModeEnumClr.ExtensionForDataManipulationAndValueModificationDataModelModeClr, Path.GetTempPath());
            m_DataModelInstanceClr.AddDataSourceClr(m_EnvironmentDataSourceClr);
            m_DriverPropertyBagDataSourceClr = new DriverPropertyBagDataSourceClr(DriverPropertyBagDataSetEnumClr.VoyagerDriverPropertyBagDataSetClr, m_DriverProperties, null, ValueEnum.value_gpd_OBREFEN_INSTALLABLE_OPTIONS);
            m_DataModelInstanceClr.AddDataSourceClr(m_DriverPropertyBagDataSourceClr);
            // The user's stores: presets (none shipped) and annotations.
            m_SavedSettingsDataSourceClr = new SavedSettingsDataSourceClr(m_UserProperties, m_DriverProperties, "<SavedSettingsStore/>");
            m_DataModelInstanceClr.AddDataSourceClr(m_SavedSettingsDataSourceClr);
            m_AnnotationDataSourceClr = new AnnotationDataSourceClr(m_UserProperties, m_DriverProperties);
            m_DataModelInstanceClr.AddDataSourceClr(m_AnnotationDataSourceClr);
            m_DataModelManagerClr = m_DataModelInstanceClr.InstantiateDataModel();
        }

        /// <summary>
        /// The session constructor calls this right after Initialize, before any feature is
        /// declared.
        /// </summary>
        public override void ReadyToUseDataModel() { m_DataModelInstanceClr.ReadyToUseDataModel(); }
        /// <summary>
        /// The apply result is passed by reference, starting at UNKNOWN, and is then dropped; only
        /// ApplyChanges' boolean comes back.
        /// </summary>
        public override bool OnOk() { ApplyChangesResultEnum result = ApplyChangesResultEnum.DATA_MODEL_APPLY_CHANGES_RESULT_UNKNOWN; return m_DataModelManagerClr.ApplyChanges(ref result); }
        /// <summary>
        /// Cancel and reset to user defaults do nothing in this manager.
        /// </summary>
        public override void OnCancel() { }
        public override void ResetToUserDefaults(bool notifyUserOnFailure) { }
    }

    /// <summary>
    /// One settings session as 001's UIManager.Initialize joins it, below the window: the model,
    /// UIServices with its managers, and the handlers it registers. The printer is one of the stand-in
    /// host's sample drivers (Utilities/Data/Host/Drivers): the Office queue's, whose Product.xcp offers
    /// the handlers' features with the basic finishing model, or the C8000, which has the advanced
    /// finishing model and nothing else. What the test declares with Option/Integer/... before
    /// Start() is state the printer's data doesn't hold.
    /// </summary>
    internal sealed class HandlerSession : IDisposable
    {
        /// <summary>
        /// Each session owns its bags. The driver bag gets Product.xcp and a fresh model name in
        /// the constructor, and a test may add more, such as ProductData.xml, before Start.
        /// </summary>
        public readonly MemoryPropertyBag DriverProperties = new MemoryPropertyBag();
        /// <summary>
        /// Passed in to reuse an earlier session's user data; otherwise a new empty bag.
        /// </summary>
        public readonly MemoryPropertyBag UserProperties;
        public readonly MemoryQueue Queue = new MemoryQueue();
        public readonly TestDataModelManager DataModel;
        /// <summary>
        /// Null until Start, as is HandlerManager, so Add, Integrate and the UI manager lookups
        /// fail before then.
        /// </summary>
        public UIServices UIServices;
        public UIHandlerManager HandlerManager;
        /// <summary>
        /// Keeps the added handlers in the order of Add; disposal goes through HandlerManager, not
        /// through this list.
        /// </summary>
        public readonly List<IUIHandler> Handlers = new List<IUIHandler>();

        /// <summary>
        /// Folder names under the drivers data directory; the constructor reads Product.xcp from
        /// the chosen one.
        /// </summary>
        public const string SampleDriver = "Voyager Global PCL6";
        public const string AdvancedFinishingDriver = "Voyager C8000 PCL6";

        // userProperties: the user's of an earlier session, as when the preferences open again.
        public HandlerSession(string driver = SampleDriver, MemoryPropertyBag userProperties = null)
        {
            UserProperties = userProperties ?? new MemoryPropertyBag();
            // The path is built from the application base directory, so the sample drivers must
            // sit next to the test assembly. A missing file throws from File.ReadAllBytes, and no
            // session is created.
            string xcap = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utilities", "Data", "Host", "Drivers", driver, "Product.xcp");
            DriverProperties.SetBytes("Product.xcp", File.ReadAllBytes(xcap));
            // A model name of its own, so the user preferences kept for the model start empty.
            DriverProperties.SetString("ProductModelName", "Voyager " + Guid.NewGuid().ToString("N"));
            // The model is built and readied here, so features can be declared at once, but
            // UIServices exists only after Start.
            DataModel = new TestDataModelManager(DriverProperties, UserProperties);
            DataModel.Initialize();
            DataModel.ReadyToUseDataModel();
        }

        public DataModelManagerClr Model { get { return DataModel.Model; } }

        // A feature the printer declares, as a data source does: supported values, the first
        // of them the default and current value.
        public HandlerSession Option(FeatureEnum feature, params ValueEnum[] values)
        {
            return Option(new FeatureIdentifierClr(feature), values);
        }

        public HandlerSession Option(FeatureIdentifierClr feature, params ValueEnum[] values)
        {
            // values[0] is given as both the default and the current value, so at least one value
            // is needed. An empty list throws IndexOutOfRangeException before the model is
            // touched.
            DataModel.AddOptionFeatureAsSupported(feature, new List<ValueEnum>(values), values[0], values[0], false, true);
            return this;
        }

        public void SetOption(FeatureIdentifierClr feature, ValueEnum value)
        {
            // The ref is cast to OptionFeatureRefClr, so an integer or string feature throws
            // InvalidCastException. The using block disposes the ref after the single set.
            using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)Model.GetManagedFeatureRef(feature))
            {
                hoRef.SetCurrentOptionValue(value);
            }
        }

        public HandlerSession Integer(FeatureEnum feature, int value)
        {
            // Declares an integer feature with this one value and returns the session, so
            // declarations chain before Start.
            DataModel.AddIntegerFeatureAsSupported(new FeatureIdentifierClr(feature), value);
            return this;
        }

        public HandlerSession String(FeatureEnum feature, string value)
        {
            DataModel.AddStringFeatureAsSupported(new FeatureIdentifierClr(feature), value);
            return this;
        }

        // UIServices and the managers, as UIManager.Initialize sets them before the handlers.
        public HandlerSession Start()
        {
            IFeatureManagerProvider provider = DataModel.GetFeatureManagerProvider();
            // The one provider from the data model is shared by UIServices, the string and image
            // managers, the state manager and the feature-set support manager, so all of them work
            // over the same model.
            UIServices = new UIServices(new MoleculeContainerManager(), null, provider, DataModel.GetTransactionServices(), DriverProperties, Queue);
            UIServices.SetApplicationName("Print Experience");
            UIServices.SetSettingsManager(new SettingsManager(UIServices));
            UIServices.SetActionCenter(new ActionCenter(UIServices));
            UIServices.SetStringRequestManager(new StringRequestManager(DataModel.GetStringOverrideUtility(), provider));
            UIServices.SetImageRequestManager(new ImageRequestManager(UIServices, provider));
            UIServices.SetDialogManager(new DialogManager(UIServices));
            UIServices.SetContextTracker(new ContextTracker());
            UIServices.SetHelpLauncher(new HelpLauncher(UIServices));
            UIServices.SetProductMimicUtility(DataModel.GetProductMimicUtility());
            UIServices.SetProductDataUtility(DataModel.GetProductDataUtility());
            UIServices.SetImageTransformUtility(DataModel.GetImageTransformUtility());
            UIServices.SetImageUtility(DataModel.GetImageUtility());
            UIServices.SetStringOverrideUtility(DataModel.GetStringOverrideUtility());
            UIServices.SetStateManager(new VoyagerStateManager(DataModel, provider));
            UIServices.SetRestrictionSummaryUtility(new RestrictionSummaryUtility(UIServices, DataModel));
            UIServices.SetJobNotesUtility(DataModel.GetJobNotesUtility(provider));
            FeatureSetSupportManager featureSetSupportManager = new FeatureSetSupportManager(provider);
            UIServices.SetFeatureSetSupportManager(featureSetSupportManager);
            FeatureSetDictionary featureSetDictionary = new FeatureSetDictionary(featureSetSupportManager);
            // (Initialize() reads FeatureSetData.xml as a WPF application resource: not under Mono.)
            UIServices.SetFeatureSetDictionary(featureSetDictionary);
            UIServices.SetFeatureSetToSummaryMapper(new FeatureSetToSummaryMapper(UIServices));
            UIServices.SetChangedSettingsUtility(new ChangedSettingsUtility(UIServices, DataModel));
            // The handler manager is created last, over the fully set UIServices; Add and
            // Integrate both go through it.
            HandlerManager = new UIHandlerManager(UIServices);
            return this;
        }

        public T Add<T>(T handler) where T : IUIHandler
        {
            // Registers the handler with the manager and keeps it in the list in one step. The
            // typed return lets a test hold on to the concrete handler.
            HandlerManager.AddHandler(handler);
            Handlers.Add(handler);
            return handler;
        }

        // The handlers take the model's data, as at the end of UIManager.Initialize; then the main
        // window reports itself initialized.
        public HandlerSession Integrate()
        {
            // UiInitialized is set only after Initialize returns, so the handlers integrate while
            // the UI still counts as not initialized.
            HandlerManager.Initialize(DataModel.GetSourceDataIntegrator(), DataModel.GetFeatureManagerProvider());
            UIServices.UiInitialized = true;
            return this;
        }

        public ValueEnum GetOption(FeatureEnum feature)
        {
            // The cast limits this to option features; NIL_VALUE is the argument passed along with
            // the read.
            using (OptionFeatureRefClr hoRef = (OptionFeatureRefClr)Model.GetManagedFeatureRef(new FeatureIdentifierClr(feature)))
            {
                return hoRef.GetCurrentOptionValue(ValueEnum.NIL_VALUE);
            }
        }

        public void SetOption(FeatureEnum feature, ValueEnum value)
        {
            SetOption(new FeatureIdentifierClr(feature), value);
        }

        public void Dispose()
        {
            // HandlerManager is null when Start never ran, for example when a test fails before
            // it; the model is disposed either way.
            if (HandlerManager != null)
            {
                HandlerManager.Dispose();
            }
            DataModel.Dispose();
            // The path joins local application data, Obrefen, UserPreferences and the model name
            // plus .xml. The file is deleted only if it exists, so a session that wrote no
            // preferences is left as it is.
            string preferences = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrefen", "UserPreferences", DriverProperties.GetString("ProductModelName") + ".xml");
            if (File.Exists(preferences))
            {
                File.Delete(preferences);
            }
        }
    }
}
