/*
 * Builds and owns the printer-extension data model for one print queue. It wraps the driver and
 * user property bags, the queue and the print ticket in data sources, registers them with a
 * data-model instance and instantiates the model. Initialize must run first; it also publishes
 * queue and product details to the execution context for error reporting, and reads a registry
 * option that controls service handling. Most utility getters create their helper lazily from the
 * driver properties and reuse it. OnOk applies the model's changes and completes the extension
 * request on success, OnCancel cancels that request, and ResetToUserDefaults sends an event into
 * the model.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;

using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.Model;
using VoyagerDesktopUIServices.ViewModel;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using CoreInterop;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;
using static ObbeNo.ObserverEnumsClr;
using System.Reflection;
using System.Resources;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using VoyagerDesktopUtilities;
using Microsoft.Win32;

namespace VoyagerDesktopApp
{
    internal class VDDataModelManager : DataModelManagerDesktopBase
    {
        /// <summary>
        /// Driver-wide properties, used by the product utilities and by most data sources that
        /// Initialize builds.
        /// </summary>
        private IPrinterPropertyBag _driverProperties;
        private IPrinterPropertyBag _userProperties;
        private IPrinterQueue _queue;
        private IAbstractPrintTicket _abstractPrintTicket;
        /// <summary>
        /// When true, Initialize skips the threaded bidi data source and puts the queue property
        /// bag source into warm-up-only mode.
        /// </summary>
        private bool _isWarmupOnly;
        /// <summary>
        /// May be null; OnOk and OnCancel complete or cancel it only when it is present.
        /// </summary>
        private IPrinterExtensionRequest _request;

        public VDDataModelManager(IPrinterPropertyBag driverProperties, IPrinterPropertyBag userProperties, IPrinterQueue queue, IAbstractPrintTicket abstractPrintTicket, bool isWarmupOnly, ApplicationContextDataSourceClr applicationContextDataSourceClr, IPrinterExtensionRequest request )
        {
            _driverProperties = driverProperties;
            _userProperties = userProperties;
            _queue = queue;
            _abstractPrintTicket = abstractPrintTicket;
            _isWarmupOnly = isWarmupOnly;
            // Base-class field set here because Initialize reads the construction context and the
            // CBR creator PDL value from it, and also registers it as a data source.
            m_ApplicationContextDataSourceClr = applicationContextDataSourceClr;
            _request = request;
        }

        public override ProductMimicUtility GetProductMimicUtility()
        {
            // Created on first call from the driver properties and reused afterwards; the getters
            // below follow the same pattern, except the two job-notes getters.
            if (m_ProductMimicUtility == null)
            {
                m_ProductMimicUtility = new ProductMimicUtility(_driverProperties);
            }
            return m_ProductMimicUtility;
        }
        public override ProductDataUtility GetProductDataUtility()
        {
            if (m_ProductDataUtility == null)
            {
                m_ProductDataUtility = new ProductDataUtility(_driverProperties);
            }
            return m_ProductDataUtility;
        }
        public override ImageTransformUtility GetImageTransformUtility()
        {
            if (m_ImageTransformUtility == null)
            {
                m_ImageTransformUtility = new ImageTransformUtility();
            }
            return m_ImageTransformUtility;
        }
        public override JobNotesUtility GetJobNotesUtility()
        {
            // Returns whatever the provider overload last created; before that overload has been
            // called, it returns whatever the base field already holds.
            return m_JobNotesUtility;
        }
        public override JobNotesUtility GetJobNotesUtility(IFeatureManagerProvider provider)
        {
            // Replaces the cached utility on every call rather than reusing it, so the most recent
            // provider wins.
            m_JobNotesUtility = new JobNotesUtility(provider);
            return m_JobNotesUtility;
        }
        public override ImageUtility GetImageUtility()
        {
            if (m_ImageUtility == null)
            {
                m_ImageUtility = new ImageUtility();
            }
            return m_ImageUtility;
        }
        public override StringOverrideUtility GetStringOverrideUtility()
        {
            if (m_StringOverrideUtility == null)
            {
                m_StringOverrideUtility = new StringOverrideUtility(_driverProperties);
            }
            return m_StringOverrideUtility;
        }

        //  ----------------------------------------------------------------------
        public override void Initialize()
        {
            // This local ProductDataUtility is a separate instance from the one cached by
            // GetProductDataUtility.
            QueuePropertyBag queueProperties = new QueuePropertyBag(_queue);
            ProductDataUtility productDataUtility = new ProductDataUtility(_driverProperties);
            string productName = productDataUtility.GetInternalProductName();
            string rawIpOrHostName = queueProperties.ObrefenQueuePropertiesReader.GetRawIpOrHostName();

            //  for error-analytics
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CI_QPB_IP_ADDRESS_CLR, rawIpOrHostName);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CI_PROGRAM_QUEUE_NAME, _queue.Name);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CI_PGM_DRIVER_VERSION, "v4-driver");
            // Removes any job number already in the context, so errors reported from here carry
            // none.
            ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.CI_PROGRAM_JOB_NUMBER);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CI_PROGRAM_PRODUCT_MODEL_NAME, productDataUtility.GetProductModelName());
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CI_PROGRAM_INMOST_BOX_INTERNAL_NAME, productName);
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CI_PROGRAM_PRODUCT_CONTROLLER_FAMILY_STRING, productDataUtility.TryGetControllerFamily());
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CI_PGM_PRODUCT_DISPLAY_STRING, productDataUtility.TryGetProductDisplayString());
            // The PDL value from GetPdl is cast to ValueEnum and converted to its string form
            // before it is stored.
            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CI_PROGRAM_PRODUCT_PDL_STRING, ValueIdClr.GetCpssStringFromValueEnum((ValueEnum)productDataUtility.GetPdl()));

            String logContext = String.Format("VDDataModelManager for Queue: '{0}' and Product: {1}", _queue.Name, productName);
            Logging.LogErr("Context for Errors: " + logContext);
            // The data-model context is kept in a base field and is allowed to be removed out of
            // order relative to other contexts.
            this._DataModelExecutionContext = new ObrefenExecutionContext(ExecutionContextEnum.DATA_MODEL_EXTERNAL_STATE, logContext);
            this._DataModelExecutionContext.AllowContextToBeRemovedOutOfOrder();

            // Any exception from building the driver property bag source is swallowed. The field
            // is then left unassigned by this call, and Initialize carries on.
            try
            {
                m_DriverPropertyBagDataSourceClr = new DriverPropertyBagDataSourceClr(DriverPropertyBagDataSetEnumClr.VoyagerDriverPropertyBagDataSetClr, _driverProperties, queueProperties, ValueEnum.value_gpd_OBREFEN_INSTALLABLE_OPTIONS);
            }
            catch (Exception)
            {
            }

            //BeginDiag
            int enableServicesHandling = 1;
            
            // enableServicesHandling starts at 1, and the InstallAndRunService value under the
            // 64-bit local-machine options key can override it. A missing key leaves it at 1, and
            // any exception while opening or reading the key is swallowed, so the result is still
            // passed on to the user-properties and queue sources.
            try 
            {
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64))
                {
                    using (RegistryKey obrefenOptionsKey = baseKey.OpenSubKey("SOFTWARE\\Obrefen\\PrinterDriver\\V6.0\\Options"))
                    {
                        if (obrefenOptionsKey != null)
                        {
                            // GetValue returns the current value (1) when the name is absent; a
                            // stored value of another type makes the cast throw, which the catch
                            // absorbs.
                            enableServicesHandling = (Int32)obrefenOptionsKey.GetValue("InstallAndRunService", enableServicesHandling);
                        }
                    }
                }
            }
            catch
            {
            }
            //EndDiag
            
            var applicationContext = m_ApplicationContextDataSourceClr.GetConstructionContext();
            
            // The print ticket source is created before the overridden-defaults source, because
            // that source takes it as input.
            m_PrintTicketDataSourceClr = new PrintTicketDataSourceClr(_abstractPrintTicket);
            // The same enableServicesHandling value is later passed to the queue property bag
            // source.
            m_UserPropertiesDataSourceClr = new UserPropertiesDataSourceClr(_userProperties, _driverProperties, _queue.Name, enableServicesHandling);
            m_OverriddenDefaultsDataSourceClr = new OverriddenDefaultsDataSourceClr(m_PrintTicketDataSourceClr, applicationContext, _queue.Name);
            m_AnnotationDataSourceClr = new AnnotationDataSourceClr(_userProperties, _driverProperties);

            // The default saved-settings store is read as a packaged resource of this program, from
            // the resource set that Application.GetResourceStream reads (not through WPF, so that
            // the data model is built where WPF can't be loaded: the tests under Mono); a missing
            // resource makes GetStream return null and the reader throw.
            Assembly thisProgram = typeof(VDDataModelManager).Assembly;
            ResourceManager programResources = new ResourceManager(thisProgram.GetName().Name + ".g", thisProgram);
            using (StreamReader reader = new StreamReader(programResources.GetStream("defaultsavedsettingsstore/defaultsavedsettingsstore.xml")))
            {
                string result = reader.ReadToEnd();
                // The whole XML text of the default store is handed to the saved-settings source
                // as one string.
                m_SavedSettingsDataSourceClr = new SavedSettingsDataSourceClr(_userProperties, _driverProperties, result);
            }

            m_EnvironmentDataSourceClr = new EnvironmentDataSourceClr();

            // Example: with _isWarmupOnly true, the queue source gets WarmUpServicesWarmupOnlyClr;
            // with it false, it gets WarmUpServicesNoWarmupClr.
            WarmUpModeEnumClr warmupMode = _isWarmupOnly ? WarmUpModeEnumClr.WarmUpServicesWarmupOnlyClr : WarmUpModeEnumClr.WarmUpServicesNoWarmupClr;
            m_QueuePropertyBagDataSourceClr = new QueuePropertyBagDataSourceClr(_queue.Name,
                                                                                false,
                                                                                "",
                                                                                queueProperties,
                                                                                _driverProperties,
                                                                                warmupMode,
                                                                                QueuePropertyBagDataModelTypeEnumClr.DATA_MODEL_QUEUEPROPERTYBAGDATA_MODEL_SINGLETON_QUEUE_PROPERTY_BAG,
                                                                                enableServicesHandling);

            m_DeviceStatusDataSourceClr = new DeviceStatusDataSourceClr(_driverProperties, _queue.Name, false);

            // Only non-warm-up runs create the bidi source, so it can be null when the sources are
            // registered below.
            if (!_isWarmupOnly)
            {
                m_CbrThreadedBidiDataSourceClr = new CbrThreadedBidiDataSourceClr(_driverProperties, _queue.Name, m_ApplicationContextDataSourceClr.GetCreatorNamePdlValueForCbrQuery());
            }
            m_DeviceCapabilityDataSourceClr = new DeviceCapabilityDataSourceClr(_driverProperties, _queue.Name, false);
            m_JobStatusDataSourceClr = new JobStatusDataSourceClr(_driverProperties, _queue.Name, false, -1);


            m_XmlConfigDataSourceClr = new XmlConfigDataSourceClr(DataModelModeEnumClr.ExtensionForDataManipulationAndValueModificationDataModelModeClr,
                                                                  applicationContext,
                                                                  _queue.Name,
                                                                  queueProperties);

            // The instance uses the same data-model mode as the XML config source and keeps its
            // data under the program-data root directory.
            m_DataModelInstanceClr = new DataModelInstanceClr(BuiltInDataSourceSetEnumClr.PrintDialogExtensionBuiltInDataSourceSetClr,
                                                              DataModelModeEnumClr.ExtensionForDataManipulationAndValueModificationDataModelModeClr,
                                                              ProgramData.VoyagerDesktopDataRootDirectory());

            // Every source built above is registered before the model is instantiated; the bidi
            // source is registered only when it was created.
            m_DataModelInstanceClr.AddDataSourceClr(m_DriverPropertyBagDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_DeviceStatusDataSourceClr);
            if (m_CbrThreadedBidiDataSourceClr != null)
            {
                m_DataModelInstanceClr.AddDataSourceClr(m_CbrThreadedBidiDataSourceClr);
            }
            m_DataModelInstanceClr.AddDataSourceClr(m_DeviceCapabilityDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_JobStatusDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_QueuePropertyBagDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_ApplicationContextDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_EnvironmentDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_UserPropertiesDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_OverriddenDefaultsDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_AnnotationDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_SavedSettingsDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_PrintTicketDataSourceClr);
            m_DataModelInstanceClr.AddDataSourceClr(m_XmlConfigDataSourceClr);

            // The base class adds one more source, an application-constraint source, before
            // instantiation.
            AddApplicationConstraintDataSource();

            // Instantiated last. OnOk and ResetToUserDefaults call this model manager, so they
            // depend on Initialize having completed.
            this.m_DataModelManagerClr = m_DataModelInstanceClr.InstantiateDataModel();
        }   //  Initialize()

        public override void ReadyToUseDataModel()
        {
             // Forwards to the data-model instance, which exists only after Initialize.
             m_DataModelInstanceClr.ReadyToUseDataModel();
        }

        /// <summary>
        ///  if ApplyChanges() succeeds, complete the request; otherwise show a message
        /// for a print ticket overflow, or assert for any other failure
        /// </summary>
        /// <returns></returns>
        public override bool OnOk()
        {
            // Starts as UNKNOWN, and ApplyChanges fills it in through the ref parameter.
            ApplyChangesResultEnum applyChangesResult = ApplyChangesResultEnum.DATA_MODEL_APPLY_CHANGES_RESULT_UNKNOWN;
            bool fApplyChangesSucceeded = m_DataModelManagerClr.ApplyChanges(ref applyChangesResult );

            if ( fApplyChangesSucceeded )
            {
                // On success with no request, nothing beyond applying the changes happens.
                if (_request != null)
                {
                    _request.Complete();
                }
            }
            else
            {
				// Either of the two print-ticket overflow results shows a message box; any other
				// failure result asserts instead.
				if ( applyChangesResult == ApplyChangesResultEnum.DATA_MODEL_APPLY_CHANGES_RESULT_PRINT_TICKET_OVERFLOW_0 || 
                     applyChangesResult == ApplyChangesResultEnum.DATA_MODEL_APPLY_CHANGES_RESULT_PRINT_TICKET_OVERFLOW_1)
                {
                    ShowPrintTicketOverflowMessage();
                }
                else
                {
                    // fApplyChangesSucceeded is false in this branch, so the assertion always
                    // fires here, with the result code in its text.
                    ObrefenDebug.Assert(fApplyChangesSucceeded, "The DataModel's ApplyChanges() method failed (ApplyChangesResultEnum:" + applyChangesResult.ToString() + "). Development should investigate if you see this message.");
                }
            }

            // The ApplyChanges outcome is returned in every branch, so the caller sees false after
            // the overflow message or the assertion.
            return fApplyChangesSucceeded;
        }   //  OnOk()

        /// <summary>
        /// Apart from OnOk, so that where WPF can't be loaded (the tests under Mono) OnOk still runs.
        /// </summary>
        private static void ShowPrintTicketOverflowMessage()
        {
            MessageBox.Show( VoyagerDesktopUIServices.TextResources.TextResources.IDS_PRINTTICKET_OVERFLOW_MESSAGE,
                             VoyagerDesktopUIServices.TextResources.TextResources.IDS_OBREFEN_PRINTER_DRIVER_SETTINGS_TITLE,
                             MessageBoxButton.OK,
                             MessageBoxImage.Hand);
        }

        /// <remarks>
        /// Stores the initial application UI mode through the user properties data source.
        /// </remarks>
        public void SetInitialApplicationUiMode()
        {
            m_UserPropertiesDataSourceClr.SetInitialApplicationUiMode();
        }   //  SetInitialApplicationUiMode


        public override void OnCancel()
        {
            if (_request != null)
            {
                // Cancels with code 1 and a fixed message; without a request, cancelling does
                // nothing here.
                _request.Cancel(1, "application cancelled at user request");
            }
        }

        public override void ResetToUserDefaults(bool notifyUserOnFailure)
        {
         
            // Raises the reset-to-user-defaults event in the model, which decides what values
            // change.
            this.m_DataModelManagerClr.ProcessEvent(EventEnum.EVENT_VOYAGER_RESET_TO_USER_DEFAULTS);
        }   //  ResetToUserDefaults()

        public override void Dispose()
        {
            // Only the base class's cleanup runs; this class adds none of its own.
            base.Dispose();
        }
    }
}
