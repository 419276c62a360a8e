/*
 * Keeps the printer's auto-configuration status feature and its "last sync" message in step with
 * what the device reports. The constructor registers this handler for the last-sync string request
 * and for refresh-dialog actions, and resolves the two display strings it builds messages from.
 * IntegrateSourceData must run before anything else uses the feature manager: it fetches the
 * option feature manager, sets the default and current status from the status stored in the queue
 * property bag, and publishes the first message. A refresh action then reaches
 * SyncAutoConfiguration, which fetches auto-config XML from the device, maps the status code in it
 * to a ValueEnum, stores that value and notifies listeners with a message built from the stored
 * status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel;
using CoreInterop;
using VoyagerDesktopUtilities;
using CalvaRel;
using static Microsoft.Samples.Printing.PrinterExtension.ObrefenBiDi;
using static ObbeNo.DataModelIdsClr;

namespace ValmeLio
{
    public class AutoConfigHandler : IUIHandler, IStringRequestHandler, IActionTaker
    {
        private IPrinterPropertyBag _driverProperties;
        private IPrinterQueue _queue;
        protected IUIServices _uiServices;
        private IDataModelManager _dataModelManager;
        private QueuePropertyBag _queuePropertyBag;
        private StringRequestManager _stringRequestManager;
        /// <summary>
        /// Null until IntegrateSourceData runs; SyncAutoConfiguration and both message builders
        /// dereference it, so none of them may run before that call.
        /// </summary>
        private IOptionFeatureManager _featureManager;
        private IFeatureManagerProvider _featureManagerProvider;
        #region Display Strings

        /// <summary>
        /// Both strings are resolved once in the constructor; the message builders read only their
        /// DisplayString.
        /// </summary>
        private StringData lastSyncOn = new StringData("IDS_AUTO_CONFIG_LAST_SYNC");
        private StringData syncWithDevice = new StringData("IDS_AUTO_CONFIG_SYNC_WITH_DEVICE");

        #endregion

        public AutoConfigHandler(IPrinterPropertyBag driverProperties, IPrinterQueue queue, UIServices uiServices,
            IDataModelManager dataModelManager, QueuePropertyBag queuePropertyBag)
        {
            _driverProperties = driverProperties;
            _queue = queue;
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            _queuePropertyBag = queuePropertyBag;
            _stringRequestManager = ((IViewModelServices)_uiServices).GetStringRequestManager();
            // These registrations make the string request manager call UpdateDisplayString for
            // AUTO_CONFIG_LAST_SYNC_MSG and make the action center route REFRESH_DIALOG to
            // TakeAction.
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, this);
            ((IViewModelServices)_uiServices).GetActionCenter().RegisterActionTaker(ActionRequest.REFRESH_DIALOG, this);
            ((IViewModelServices)_uiServices).GetStringRequestManager().UpdateDisplayString(lastSyncOn);
            ((IViewModelServices)_uiServices).GetStringRequestManager().UpdateDisplayString(syncWithDevice);
        }

        /// <summary>
        /// Syncs auto configuration settings between what is currently device and what is set on the driver
        /// </summary>
        public void SyncAutoConfiguration()
        {
            // Takes the Name of the first PackageFolderName attribute on this assembly and passes
            // it to ObrefenBiDi; GetCurrentValue and GetAutoConfigLastSyncMsg build their own
            // instances the same way.
            string assemblyPath = (Assembly.GetExecutingAssembly().GetCustomAttributes(
               typeof(PackageFolderName), true)[0] as PackageFolderName).Name;
            ObrefenBiDi obrefenBiDi = new ObrefenBiDi(assemblyPath);
            string autoConfigXml = AutoConfigHelper.GetAutoConfigDataAsXml(_queue.Name, "", "", 10000);
            CoreInterop.DataModelManagerClr managedDataModelManager = _dataModelManager.GetManagedDataModelManager();
            if (managedDataModelManager != null)
            {
                // The raw XML is written to a debug log file only when a managed data model
                // manager exists, before any parsing happens.
                managedDataModelManager.CreateDataModelDebugLogFile(@"BELMEREN_AutoConfig.xml", autoConfigXml);
            }

            // Starting from an empty list means a failed fetch or parse leaves Count at 0, which
            // routes the flow into the no-options branch below.
            IList<InstallableOption> installableOptions = new List<InstallableOption>();
            try
            {
                installableOptions = obrefenBiDi.GetInstalledOptions(autoConfigXml);
            }
            catch (Exception)
            {
                //Catch exception if AutoConfigData can't be retrieved. Treat it as if there are zero installable options.
            }

            if (installableOptions.Count > 0)
            {
                if (managedDataModelManager != null)
                {
                    // The device XML is imported into the data model only when at least one
                    // installable option was found.
                    managedDataModelManager.ImportXsdfDocumentAndEnsureCurrentSettingsGetValidated(autoConfigXml);
                }
                // The current value has to be set before NotifyListeners, because the message
                // builder decides between a timestamp and the plain "sync with device" text by
                // reading this value back.
                _featureManager.SetCurrentValue(GetCurrentValue(true, autoConfigXml));
                _stringRequestManager.NotifyListeners(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, GetCurrentDateForAutoConfigLastSyncMsg());
            }
            else
            {
                ValueEnum currentValue;
                // With no options, the XML may be null or unparsable, so any exception from
                // GetCurrentValue falls back to code 0, NotSynchronized.
                try
                {
                    currentValue = GetCurrentValue(true, autoConfigXml);
                }
                catch (Exception)
                {
                    currentValue = GetAutoConfigStatusAsValueEnum(0);
                }
                _featureManager.SetCurrentValue(currentValue);
                // Passing true lets GetAutoConfigLastSyncMsg open the failure dialog when no
                // last-success time applies.
                _stringRequestManager.NotifyListeners(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, GetAutoConfigLastSyncMsg(true));
            }
        }

        /// <summary>
        /// When refreshButtonClicked is true, the status comes from the integer text of
        /// _DriverPrivateAdditions_/AutoConfigStatus in the given XML; a null string or a missing
        /// element leaves 0, and parse exceptions propagate to the caller. For example, a value of
        /// 7 maps to Synchronized. When it is false, the XML is ignored and ObrefenBiDi reads the
        /// status from the queue property bag.
        /// </summary>
        private ValueEnum GetCurrentValue(bool refreshButtonClicked, string autoConfigXml)
        {
            int autoConfigVal = 0;

            if (refreshButtonClicked)
            {
                XDocument autoConfigXmlDocument = new XDocument();
                if (autoConfigXml != null)
                {
                    autoConfigXmlDocument = XDocument.Parse(autoConfigXml);
                    XElement privateDataXml = autoConfigXmlDocument.Root.Element("_DriverPrivateAdditions_");
                    if (privateDataXml != null)
                    {
                        XElement autoConfigStatus = privateDataXml.Element("AutoConfigStatus");
                        if (autoConfigStatus != null)
                        {
                            autoConfigVal = int.Parse(autoConfigStatus.Value);
                        }
                    }
                }
            }
            else if (!refreshButtonClicked)
            {
                string assemblyPath = (Assembly.GetExecutingAssembly().GetCustomAttributes(
           typeof(PackageFolderName), true)[0] as PackageFolderName).Name;
                ObrefenBiDi obrefenBiDi = new ObrefenBiDi(assemblyPath);
                autoConfigVal = obrefenBiDi.GetAutoConfigStatus(_queuePropertyBag);
            }
            return GetAutoConfigStatusAsValueEnum(autoConfigVal);
        }

        /// <summary>
        /// Converts auto config status int to ValueEnum to be used by rest of the code
        /// </summary>
        /// <param name="autoConfigVal">Value to be converted</param>
        /// <returns>ValueEnum for autoConfigVal</returns>
        private ValueEnum GetAutoConfigStatusAsValueEnum(int autoConfigVal)
        {
            // Product data is read on every conversion, although only codes 3 and 4 depend on it.
            bool belmerenCapability = GetBelmerenCapabilityFromProductData();
            // NULL is returned only for codes outside 0 to 7, after the debug assertion below
            // fires.
            ValueEnum autoConfigStatus = ValueEnum.NULL;

            switch (autoConfigVal)
            {
                case 0:
                    autoConfigStatus = ValueEnum.eConfigurationStatus_NotSynchronized;
                    break;
                case 1:
                    autoConfigStatus = ValueEnum.eConfigurationStatus_SomeOptionsMissing;
                    break;
                case 2:
                    autoConfigStatus = ValueEnum.eConfigurationStatus_ExtraOptionsInstalled;
                    break;
                case 3:
                    // Codes 3 and 4 have two meanings, depending on whether the product data
                    // declares an BELMERENLevel. For example, code 3 maps to DeviceNotReady when
                    // BELMERENLevel is present and to NotConnected when it is absent.
                    autoConfigStatus = belmerenCapability ? ValueEnum.eConfigurationStatus_DeviceNotReady : ValueEnum.eConfigurationStatus_NotConnected;
                    break;
                case 4:
                    autoConfigStatus = belmerenCapability ? ValueEnum.eConfigurationStatus_OutOfDateAfterDeviceReady : ValueEnum.eConfigurationStatus_Timeout;
                    break;
                case 5:
                    autoConfigStatus = ValueEnum.eConfigurationStatus_UnsupportedDevice;
                    break;
                case 6:
                    autoConfigStatus = ValueEnum.eConfigurationStatus_OfflineDevice;
                    break;
                case 7:
                    autoConfigStatus = ValueEnum.eConfigurationStatus_Synchronized;
                    break;
                default:
                    Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.Assert(false,
                            "AutoConfigHandler.cs: GetAutoConfigStatusAsValueEnum(): Unexpected value for autoConfigStatus. Does a new case need to be added to the switch statement!");
                    break;
            }
            return autoConfigStatus;
        }

        /// <summary>
        /// The last successful sync time is looked up only when the current status is
        /// OutOfDateAfterDeviceReady, Timeout, DeviceNotReady or NotConnected. For any other status
        /// the time stays null and the plain "sync with device" text is returned, after the failure
        /// dialog when refreshButtonClicked is true. A found time gives the lastSyncOn text, a
        /// space and the time in invariant-culture format (MM/dd/yyyy HH:mm:ss).
        /// </summary>
        private string GetAutoConfigLastSyncMsg(bool refreshButtonClicked)
        {
            string assemblyPath = (Assembly.GetExecutingAssembly().GetCustomAttributes(
                typeof(PackageFolderName), true)[0] as PackageFolderName).Name;
            ObrefenBiDi obrefenBiDi = new ObrefenBiDi(assemblyPath);

            DateTime? autoConfigLastSyncTime = null;

            if (_featureManager.GetCurrentValue() == ValueEnum.eConfigurationStatus_OutOfDateAfterDeviceReady ||
                _featureManager.GetCurrentValue() == ValueEnum.eConfigurationStatus_Timeout ||
                _featureManager.GetCurrentValue() == ValueEnum.eConfigurationStatus_DeviceNotReady ||
                _featureManager.GetCurrentValue() == ValueEnum.eConfigurationStatus_NotConnected)
            {
                autoConfigLastSyncTime = obrefenBiDi.GetAutoConfigLastSuccessTime(_queuePropertyBag);
            }

            string autoConfigLastSyncMsg = "";
            if (refreshButtonClicked && autoConfigLastSyncTime == null)
            {
                ActionData callAutoConfigFailureDialog = new ActionData();
                callAutoConfigFailureDialog.Dialog = "auto-config-sync-failure";
                callAutoConfigFailureDialog.Request = ActionRequest.CALL_UI_DIALOG;
                // The cursor is forced to an arrow for the dialog call, then reset to null so
                // elements control the cursor again.
                Mouse.OverrideCursor = Cursors.Arrow;
                ((IViewModelServices)_uiServices).GetActionCenter().TakeAction(callAutoConfigFailureDialog);
                Mouse.OverrideCursor = null;
                return syncWithDevice.DisplayString;
            }
            else if (!refreshButtonClicked && autoConfigLastSyncTime == null)
            {
                return syncWithDevice.DisplayString;
            }
            else if (autoConfigLastSyncTime != null)
            {
                DateTime validLastSyncTime = (DateTime)autoConfigLastSyncTime;
                autoConfigLastSyncMsg = lastSyncOn.DisplayString + " " + validLastSyncTime.ToString(CultureInfo.InvariantCulture);
            }
            return autoConfigLastSyncMsg;
        }

        /// <summary>
        /// Checks the same four statuses as GetAutoConfigLastSyncMsg, but uses DateTime.Now instead
        /// of a stored time. For those statuses it opens the success dialog and returns lastSyncOn
        /// plus the current time. Otherwise it returns the "sync with device" text and opens no
        /// dialog.
        /// </summary>
        private string GetCurrentDateForAutoConfigLastSyncMsg()
        {           
                DateTime? autoConfigLastSyncTime = null;

                if (_featureManager.GetCurrentValue() == ValueEnum.eConfigurationStatus_OutOfDateAfterDeviceReady ||
                    _featureManager.GetCurrentValue() == ValueEnum.eConfigurationStatus_Timeout ||
                    _featureManager.GetCurrentValue() == ValueEnum.eConfigurationStatus_DeviceNotReady ||
                    _featureManager.GetCurrentValue() == ValueEnum.eConfigurationStatus_NotConnected)
                {
                    autoConfigLastSyncTime = DateTime.Now;
                }

            string autoConfigLastSyncMsg = "";
            if (autoConfigLastSyncTime == null)
            {
                return syncWithDevice.DisplayString;
            }
            ActionData callAutoConfigFailureDialog = new ActionData();
            callAutoConfigFailureDialog.Dialog = "auto-config-sync-success";
            callAutoConfigFailureDialog.Request = ActionRequest.CALL_UI_DIALOG;
            Mouse.OverrideCursor = Cursors.Arrow;
            ((IViewModelServices)_uiServices).GetActionCenter().TakeAction(callAutoConfigFailureDialog);
            Mouse.OverrideCursor = null;
            DateTime validLastSyncTime = (DateTime)autoConfigLastSyncTime;
                autoConfigLastSyncMsg = lastSyncOn.DisplayString + " " + validLastSyncTime.ToString(CultureInfo.InvariantCulture);
            return autoConfigLastSyncMsg;
        }

        /// <summary>
        /// Any read or parse failure is swallowed and reported as false, meaning not an BELMEREN
        /// device.
        /// </summary>
        private bool GetBelmerenCapabilityFromProductData()
        {
            bool belmerenDevice = false;

            IPrinterPropertyBag Driverprops = _driverProperties;
            if (Driverprops != null)
            {
                // Check for the BelmeRenLevel element
                try
                {
                    // ProductData.xml is read from the driver property bag; the using block
                    // disposes the stream even when loading throws.
                    using (Stream _ofsStream = Driverprops.GetReadStream("ProductData.xml"))
                    {
                        XDocument xmlDocument = XDocument.Load(_ofsStream);
                        belmerenDevice = GetPrinterBelmerenCapability(xmlDocument);
                        _ofsStream.Close();
                    }
                }
                catch { }
            }
            return belmerenDevice;
        }

        /// <summary>
        /// Returns true only when capabilities/BELMERENLevel has non-empty text. For example, a
        /// value of "2" gives true, and a whitespace-only value also gives true, because the
        /// comparison is against "" exactly.
        /// </summary>
        private bool GetPrinterBelmerenCapability(XDocument productDataDocument)
        {
            if (productDataDocument == null)
            { // Capabilities data is not readable, return
                return false;
            }
            try
            {
                bool belmerenCapability = false;
                XElement _capabilitiesSection = productDataDocument.Root.Element("capabilities");
                XElement _BelmeRenLevel = _capabilitiesSection.Element("BELMERENLevel");
                // A present but empty BELMERENLevel counts as no capability. A missing capabilities or
                // BELMERENLevel element throws NullReferenceException, which the catch below turns
                // into false.
                if (!_BelmeRenLevel.Value.Equals(""))
                {
                    belmerenCapability = true;
                }

                return belmerenCapability;
            }
            catch { }

            return false;
        }
        #region IUIHandler Members

        /// <summary>
        /// The order matters here: the feature manager must exist before the status is read and
        /// stored. The status comes from the queue property bag, not from XML, and becomes both the
        /// default and the current value.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {

            _featureManagerProvider = featureManagerProvider;
            _featureManager = _featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.AutoConfigurationStatus));
            ValueEnum autoConfigValue = GetCurrentValue(false, null);
            _featureManager.SetDefaultValue(autoConfigValue);
            _featureManager.SetCurrentValue(autoConfigValue);
            // Passing false means startup never opens the failure dialog.
            _stringRequestManager.NotifyListeners(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, GetAutoConfigLastSyncMsg(false));
            return true;
        }


        /// <summary>
        /// Update DisplayString to return Display String for AUTO_CONFIG_LAST_SYNC_MSG
        /// </summary>
        /// <param name="stringRequestManager">StringRequestManager</param>
        /// <param name="stringData">Data structure</param>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            ObrefenDebug.Assert(stringData.Request == StringRequest.AUTO_CONFIG_LAST_SYNC_MSG);
            // The assertion only flags other requests in debug builds; this check returns false
            // for them in every build.
            if (stringData.Request != StringRequest.AUTO_CONFIG_LAST_SYNC_MSG)
                return false;
            // Built with refreshButtonClicked false, so answering a string request never opens a
            // dialog.
            string autoConfigLastSyncMsg = GetAutoConfigLastSyncMsg(false);
            stringData.SetDisplayString(autoConfigLastSyncMsg);

            
            return true;
        }

        /// <summary>
        /// This overload returns false, so this handler supplies no feature-value display strings.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            return false;
        }

        /// <summary>
        /// Take action based on ActionData passed by REFRESH AUTO CONFIG button
        /// </summary>
        /// <param name="actionData">Action Data</param>
        public bool TakeAction(ActionData actionData)
        {
            // Only REFRESH_DIALOG runs the sync. Any other request trips the debug assertion, yet
            // still returns true.
            if (actionData.Request == ActionRequest.REFRESH_DIALOG)
            {
                SyncAutoConfiguration();              
                return true;
            }
            ObrefenDebug.Assert(false, "Unknown ActionData.Request: " + actionData.Request);
            return true;
        }
        public void Dispose()
        {
            
        }

        #endregion

    }
}
