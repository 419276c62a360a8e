/*
 * Builds and owns the printer data model for one print queue's device settings, on top of the
 * desktop data model manager base class. The constructor only stores the driver, user and queue
 * property bags and the queue; nothing is read until Initialize runs. Initialize records
 * usage-data context about the queue and product, creates the data sources from those bags,
 * registers them on a data model instance and instantiates the model. OnOk later uses that model's
 * manager to apply changes. Most utility getters build their object from the driver properties on
 * first use and hand back the same cached instance afterwards.
 */
namespace QueueSettingsMgr
{
    internal class QDataModelManager : VoyagerDesktopUIServices.Model.DataModelManagerDesktopBase
    {
        public QDataModelManager(Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag driverProperties,
                                Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag userProperties,
                                Microsoft.Samples.Printing.PrinterExtension.QueuePropertyBag queuePropertyBag,
                                Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterQueue queue,
                                bool readOnlyMode = false)
        {
            _driverProperties = driverProperties;
            _userProperties = userProperties;
            _queuePropertyBag = queuePropertyBag;
            _queue = queue;
            _readOnlyMode = readOnlyMode;
        }
        Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag _driverProperties;
        Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterPropertyBag _userProperties;
        Microsoft.Samples.Printing.PrinterExtension.QueuePropertyBag _queuePropertyBag;
        Microsoft.Samples.Printing.PrinterExtension.Types.IPrinterQueue _queue;
        /// <summary>
        /// Passed to the data model instance in Initialize next to a fixed READ_ONLY mode argument;
        /// the constructor defaults it to false.
        /// </summary>
        private bool _readOnlyMode;
        /// <summary>
        /// The first call builds the utility from the driver properties and stores it in the
        /// base-class field; later calls return that same object for as long as the field stays
        /// set.
        /// </summary>
        public override Obrefen.Printers.Extensions.Common.Model.ProductMimicUtility GetProductMimicUtility()
        {
            if (m_ProductMimicUtility == null)
            {
                m_ProductMimicUtility = new Obrefen.Printers.Extensions.Common.Model.ProductMimicUtility(_driverProperties);
            }
            return m_ProductMimicUtility;
        }
        public override Obrefen.Printers.Extensions.Common.Model.ProductDataUtility GetProductDataUtility()
        {
            if (m_ProductDataUtility == null)
            {
                m_ProductDataUtility = new Obrefen.Printers.Extensions.Common.Model.ProductDataUtility(_driverProperties);
            }
            return m_ProductDataUtility;
        }
        public override Obrefen.Printers.Extensions.Common.Model.ImageTransformUtility GetImageTransformUtility()
        {
            if (m_ImageTransformUtility == null)
            {
                m_ImageTransformUtility = new Obrefen.Printers.Extensions.Common.Model.ImageTransformUtility();
            }
            return m_ImageTransformUtility;
        }
        /// <summary>
        /// Creates nothing: it returns the instance last stored by the provider overload below, or
        /// whatever the base field held before that overload ran.
        /// </summary>
        public override Obrefen.Printers.Extensions.Common.Model.JobNotesUtility GetJobNotesUtility()
        {
            return m_JobNotesUtility;
        }
        /// <summary>
        /// Unlike the other getters this one is not lazy: each call builds a new JobNotesUtility
        /// for the given provider, replaces the cached one and returns it.
        /// </summary>
        public override Obrefen.Printers.Extensions.Common.Model.JobNotesUtility GetJobNotesUtility(Obrefen.Printers.Extensions.Common.Model.Interfaces.IFeatureManagerProvider provider)
        {
            return m_JobNotesUtility = new Obrefen.Printers.Extensions.Common.Model.JobNotesUtility(provider);
        }
        public override Obrefen.Printers.Extensions.Common.Model.ImageUtility GetImageUtility()
        {
            if (m_ImageUtility == null)
            {
                m_ImageUtility = new Obrefen.Printers.Extensions.Common.Model.ImageUtility();
            }
            return m_ImageUtility;
        }
        public override Obrefen.Printers.Extensions.Common.Model.StringOverrideUtility GetStringOverrideUtility()
        {
            if (m_StringOverrideUtility == null)
            {
                m_StringOverrideUtility = new Obrefen.Printers.Extensions.Common.Model.StringOverrideUtility(_driverProperties);
            }
            return m_StringOverrideUtility;
        }
        public override void Initialize()
        {
            // A separate ProductDataUtility is built here instead of the cached one from
            // GetProductDataUtility. It supplies the product names, controller family, display
            // string and Pdl value recorded below.
            Obrefen.Printers.Extensions.Common.Model.ProductDataUtility productDataUtility = new Obrefen.Printers.Extensions.Common.Model.ProductDataUtility(_driverProperties);
            string InternalProductName = productDataUtility.GetInternalProductName();

            string ipStringForLogging = _queuePropertyBag.ObrefenQueuePropertiesReader.GetRawIpOrHostName();

            // These static calls attach usage-data report fields for the queue IP or host name,
            // the queue name, the driver type and the hardware details. The driver name field is
            // removed rather than set.
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.AddContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_QUEUE_IP, ipStringForLogging);
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.AddContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_QUEUE_NAME, _queue.Name);
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.AddContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_DRIVER_VERSION_IS_V4, "v4-driver");
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.RemoveContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_DRIVER_NAME);
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.AddContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_HARDWARE_MODEL, productDataUtility.GetProductModelName());
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.AddContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_HARDWARE_INTERNALMODEL, InternalProductName);
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.AddContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_HARDWARE_CONTROLLERPLATFORM, productDataUtility.TryGetControllerFamily());
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.AddContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_HARDWARE_PRODUCTMODELS, productDataUtility.TryGetProductDisplayString());
            // GetPdl's result is cast to the data model ValueEnum and converted to its string form
            // before it is recorded.
            Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext.AddContextInformation(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.USAGE_DATA_EVENT_REPORT_GID_HARDWARE_PRINTLANGUAGE, CoreInterop.ValueIdClr.GetCpssStringFromValueEnum((ObbeNo.DataModelIdsClr.ValueEnum)productDataUtility.GetPdl()));
            string context = "QDataModelManager for Queue: '" + _queue.Name + "' and Product: " + InternalProductName;
            // Written through the error log so that later error entries can be matched to this
            // queue and product.
            Obrefen.Printers.Extensions.Common.Utility.Logging.LogErr("Context for Errors: " + context);

            // Kept in a field rather than scoped with using, so this instantiation context stays
            // open after Initialize returns.
            _DataModelExecutionContext = new Obrefen.Printers.Extensions.Common.Utility.ObrefenExecutionContext(Obrefen.Printers.Extensions.Common.Utility.ExecutionContextEnum.DATA_MODEL_INSTANTIATION, context ?? "");
            _DataModelExecutionContext.AllowContextToBeRemovedOutOfOrder();

            // Any exception from building the driver property bag source is swallowed and
            // Initialize continues. The field is still added to the data model below.
            try
            {
                m_DriverPropertyBagDataSourceClr = new CoreInterop.DriverPropertyBagDataSourceClr(CoreInterop.DriverPropertyBagDataSetEnumClr.DEFAULT, _driverProperties, _queuePropertyBag,
                                                                ObbeNo.DataModelIdsClr.ValueEnum.OBREFEN_OPTGROUP_QUEUE_CONFIGURATION_TOP_LEVEL);
            }
            catch
            { }

            // Defaults to 1 and keeps that value when reading the 64-bit registry fails. A missing
            // key makes subkey null and a non-integer value fails the cast; both exceptions are
            // caught. The value is handed to the queue and user property sources.
            int iInstallAndRunService = 1;
            try
            {
                using (Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64))
                {
                    using (Microsoft.Win32.RegistryKey subkey = baseKey.OpenSubKey("SOFTWARE\\Obrefen\\PrinterDriver\\V6.0\\Options"))
                    {
                        iInstallAndRunService = (int)subkey.GetValue("InstallAndRunService", iInstallAndRunService);
                    }
                }
            }
            catch
            { }
            m_QueuePropertyBagDataSourceClr = new CoreInterop.QueuePropertyBagDataSourceClr(_queue.Name, false, "", _queuePropertyBag, _driverProperties, CoreInterop.WarmUpModeEnumClr.AsDetectedAsDetected, CoreInterop.QueuePropertyBagDataModelTypeEnumClr.DeviceSettings, iInstallAndRunService);
            m_ApplicationContextDataSourceClr = new CoreInterop.ApplicationContextDataSourceClr();
            // The explorer context taken from the application context source is passed to the XML
            // config source, so the application context source has to be created first.
            CoreInterop.ExplorerContextClr explorerContext = m_ApplicationContextDataSourceClr.GetConstructionContext();
            m_EnvironmentDataSourceClr = new CoreInterop.EnvironmentDataSourceClr();
            m_UserPropertiesDataSourceClr = new CoreInterop.UserPropertiesDataSourceClr(_userProperties, _driverProperties, _queue.Name, iInstallAndRunService);
            m_AnnotationDataSourceClr = new CoreInterop.AnnotationDataSourceClr(_userProperties, _driverProperties);
            m_DataModelInstanceClr = new CoreInterop.DataModelInstanceClr(CoreInterop.BuiltInDataSourceSetEnumClr.ManagedCoreLibrary_TwoLayer_With_Application_and_Customer_AUX_Layers, CoreInterop.DataModelModeEnumClr.READ_ONLY, VoyagerDesktopUtilities.ProgramData.VoyagerDesktopDataRootDirectory(), _readOnlyMode);
            m_DeviceStatusDataSourceClr = new CoreInterop.DeviceStatusDataSourceClr(_driverProperties, _queue.Name, true);
            m_XmlConfigDataSourceClr = new CoreInterop.XmlConfigDataSourceClr(CoreInterop.DataModelModeEnumClr.READ_ONLY, explorerContext, _queue.Name, _queuePropertyBag);

            // All sources, then the base-class application constraint source, are registered
            // before InstantiateDataModel builds the model from them.
            m_DataModelInstanceClr.AddDataSourceClr(m_DeviceStatusDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_DriverPropertyBagDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_QueuePropertyBagDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_ApplicationContextDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_EnvironmentDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_UserPropertiesDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_AnnotationDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_XmlConfigDataSourceClr);
            AddApplicationConstraintDataSource();

            // OnOk uses the manager returned here, so OnOk depends on Initialize having run.
            m_DataModelManagerClr = m_DataModelInstanceClr.InstantiateDataModel();
        }
        /// <summary>
        /// Forwards to the instance created in Initialize, so Initialize has to come first.
        /// </summary>
        public override void ReadyToUseDataModel()
        {
            m_DataModelInstanceClr.ReadyToUseDataModel();
        }
        public override bool OnOk()
        {
            // Starts as ACTION_FAILED, so a failure value is reported unless ApplyChanges
            // overwrites it through the ref argument. A false result raises a debug assertion that
            // carries that enum value, and the boolean is returned to the caller.
            ObbeNo.FeatureServicesEnumsClr.ApplyChangesResultEnum result = ObbeNo.FeatureServicesEnumsClr.ApplyChangesResultEnum.ACTION_FAILED;
            bool bResult = m_DataModelManagerClr.ApplyChanges(ref result);
            Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(bResult, "The DataModel's ApplyChanges() method failed (ApplyChangesResultEnum:" + result.ToString() + "). Development should investigate if you see this message.");
            return (bResult);
        }
        /// <summary>
        /// Nothing is applied or reverted here; only OnOk pushes changes to the data model.
        /// </summary>
        public override void OnCancel()
        {

        }
    }
}
