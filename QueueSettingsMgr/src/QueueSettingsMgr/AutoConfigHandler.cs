using CalvaRel;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using QueueSettingsMgr;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Input;
using System.Xml.Linq;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUtilities;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace QueueSettingsMgr
{
#if false // The one copy built is 003's (CalvaRel.PackageFolderName, in 002's project).
    /// <summary>
    /// The constructor and several methods read the first instance of this attribute on the
    /// executing assembly. Without it, indexing [0] throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class PackageFolderName : Attribute
    {
        string _strDisplayName;
        public PackageFolderName(string displayName)
        {
            _strDisplayName = displayName;
        }
        public virtual string Name
        {
            get { return _strDisplayName; }
        }
    }
#endif
    public class AutoConfigHandler : IUIHandler, IDisposable, IStringRequestHandler, IActionTaker, IVDDialogListener
    {
        private const int BidiSupportedValue = 7750;
        private const int AutoConfigDataTimeout = 10000;

        private IPrinterPropertyBag _driverProperties;
        private IPrinterQueue _queue;
        private string _sPackageName;
        protected IUIServices _uiServices;
        private IDataModelManager _dataModelManager;
        private QueuePropertyBag _queuePropertyBag;
        private StringRequestManager _stringRequestManager;
        private IOptionFeatureManager _uiAutoConfigStatusfeatureManager;
        private IOptionFeatureManager _bidiFeatureManager;
        private IOptionFeatureManager _deviceConfigurationFeatureManager;
        private IStringFeatureManager _oDevIpAddressFeatureManager;
        private IStringFeatureManager _oDevSnmpReadComNameFeatureManager;
        private IFeatureManagerProvider _featureManagerProvider;
        private FeatureIdentifierClr _bidiFeature;
        private FeatureIdentifierClr _deviceConfigurationFeature;
        private bool _doNotShowSyncResultPopUp = false;
        StringData lastSyncOn = new StringData("IDS_AUTO_CONFIG_LAST_SYNC");
        StringData syncWithDevice = new StringData("IDS_AUTO_CONFIG_SYNC_WITH_DEVICE");
        StringData lastSyncFailed = new StringData("IDS_LAST_SYNC_FAILED");

        public AutoConfigHandler(IPrinterPropertyBag driverProperties, IPrinterQueue queue, VoyagerDesktopUIServices.ViewModel.UIServices uiServices, IDataModelManager dataModelManager, QueuePropertyBag queuePropertyBag)
        {
            // Common boilerplate initialization
            _driverProperties = driverProperties;
            _queue = queue;
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            _queuePropertyBag = queuePropertyBag;
            _stringRequestManager = _uiServices.GetStringRequestManager();

            _stringRequestManager.RegisterStringRequestHandler(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, this);

            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.AUTO_CONFIG_SYNC, this);
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.AUTO_CONFIG_REFRESH, this);

            _uiServices.GetStringRequestManager().UpdateDisplayString(lastSyncOn);
            _uiServices.GetStringRequestManager().UpdateDisplayString(syncWithDevice);
            _uiServices.GetStringRequestManager().UpdateDisplayString(lastSyncFailed);

            _uiServices.GetDialogManager().AddDialogListener("choose-model-dialog", this);
            // package folder name plays role as package id.
            _sPackageName = (System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(PackageFolderName), true)[0] as PackageFolderName).Name;
        }

        public void RefreshIpAdressAndSnmpReadCommunityNameInDataModel()
        {
            // Only when the bidi feature holds this value are the address and community refreshed.
            // Otherwise the feature managers keep whatever values they already had.
            if ((int)_bidiFeatureManager.GetCurrentValue() == BidiSupportedValue)
            {
                var extensionManager = new ObrefenBiDi(_sPackageName);

                string devIpAddress, hostName, snmpReadCommunityName;

                bool useStandardMethod = true;

                // The fourth out value receives both the IP address and the host name, but only
                // the IP address and the community name are used below.
                extensionManager.GetPrinterIpOrHostNameAndSnmpReadCommunityNameStandardMethod(_queue.Name, out devIpAddress, out hostName, out snmpReadCommunityName, useStandardMethod);

                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EXECUTION_CONTEXT_ODEV_IP_ADDRESS, devIpAddress);
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EXECUTION_CONTEXT_ODEV_PRINTER_NAME, _queue.Name);
                ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.EXECUTION_CONTEXT_DRIVER_V4, "v4-driver");
                // The community name is removed from the execution context while the IP address
                // and printer name are added.
                ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.EXECUTION_CONTEXT_ODEV_SNMP_COMMUNITY_NAME);


                // Setting these values raises their CurrentValueChanged events, which are wired to
                // anyNetworkSetting_CurrentValueChanged.
                _oDevIpAddressFeatureManager.SetCurrentValue(devIpAddress);
                _oDevSnmpReadComNameFeatureManager.SetCurrentValue(snmpReadCommunityName);
            }

        }
        public void SyncAutoConfiguration(bool fSilent = false)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            if (fSilent)
            {
                // The flag suppresses only the next success or failure dialog, because both
                // message builders reset it to false once they have checked it. Handlers that call
                // this method with fSilent false set it themselves beforehand.
                _doNotShowSyncResultPopUp = true;
            }

            // The address and community are refreshed first because the fetch below reads them
            // back from the feature managers.
            this.RefreshIpAdressAndSnmpReadCommunityNameInDataModel();

            string ipAddress = _oDevIpAddressFeatureManager.GetCurrentValue();
            string snmpReadComName = _oDevSnmpReadComNameFeatureManager.GetCurrentValue();

            var ObrefenBiDiExtensionManager = new ObrefenBiDi(_sPackageName);
            string rawAutoConfigData = AutoConfigHelper.GetAutoConfigDataAsXml(_queue.Name, ipAddress, snmpReadComName, AutoConfigDataTimeout);

            if (rawAutoConfigData != null)
            {
                try
                {
                    var autoConfigData = XDocument.Parse(rawAutoConfigData);
                    AutoConfigRegData autoConfigRegData = AutoConfigRegData.CreateFromXml(autoConfigData);
                    var ObrefenQueuePropertiesReaderWriter = _queuePropertyBag.ObrefenQueuePropertiesReaderWriter;

                    // Write the auto config data to the queue properties
	                autoConfigRegData.SetAutoConfigRegDataInObrefenQueueProperties(ObrefenQueuePropertiesReaderWriter, _queue.Name, _sPackageName);
                }
                catch (System.Exception)
                {
                }
            }

            // Get auto config data retrieval status.
            DataModelManagerClr dataModelManager = _dataModelManager.GetManagedDataModelManager();

            if (null != dataModelManager)
            {
                // The debug log is written even when no data was fetched, so a null payload is
                // passed through as well.
                dataModelManager.CreateDataModelDebugLogFile("BELMEREN_AutoConfig.xml", rawAutoConfigData);
            }
            var installableOptions = new List<ObrefenBiDi.InstallableOption>();
            try
            {
                installableOptions = (rawAutoConfigData != null) ? ObrefenBiDiExtensionManager.GetInstalledOptions(rawAutoConfigData) : new List<ObrefenBiDi.InstallableOption>();
            }
            catch (Exception)
            {
            }

            // Success is judged by whether any installed options could be parsed from the data,
            // not by the status value inside the XML. A parse failure leaves the list empty and
            // takes the failure branch.
            if (0 != installableOptions.Count)
            {

                // Pass AutoConfig data to the IDSD for everything else
                if (null != dataModelManager)
                {
                    // Importing the full document also revalidates the current settings against
                    // it.
                    dataModelManager.ImportXsdfDocumentAndEnsureCurrentSettingsGetValidated(rawAutoConfigData);
                }

                //Set status key to success
                _uiAutoConfigStatusfeatureManager.SetCurrentValue(GetCurrentAutoConfigStatusValue(true, rawAutoConfigData));

                _stringRequestManager.NotifyListeners(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, GetCurrentDateForAutoConfigLastSyncMsg());
            }
            else
            {
                // The status is still read from the XML. For a "successfully synchronized" status,
                // GetAutoConfigLastSyncMsg with true downgrades it to "not successfully
                // synchronized" and yields the failure message. A "data found" status with a
                // stored success time yields that time.
                _uiAutoConfigStatusfeatureManager.SetCurrentValue(GetCurrentAutoConfigStatusValue(true, rawAutoConfigData));
                // A silent call passes false, which reports the stored last-success time or the
                // "sync with device" prompt instead of the failure text and dialog.
                _stringRequestManager.NotifyListeners(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, GetAutoConfigLastSyncMsg(!fSilent));
            }

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Sets and gets the final AutoConfig status
        /// </summary>
        /// <param name="refreshButtonClicked">A boolean to check if sync button is triggered to determine how to get the status</param>
        /// <param name="autoConfigXml">Raw auto config data that is return from the core api</param>
        /// <returns></returns>
        private ValueEnum GetCurrentAutoConfigStatusValue(bool refreshButtonClicked, string autoConfigXml)
        {
            int autoConfigStatus = 0;
            // True means the status comes from the freshly fetched XML. False means it comes from
            // what the queue property bag last stored.
            if (refreshButtonClicked)
            {
                XDocument xmlDoc = new XDocument();

                // With no XML the status stays 0, which maps to "no sync has been run yet".
                if (autoConfigXml != null)
                {
                    try
                    {
                        xmlDoc = XDocument.Parse(autoConfigXml);
                        XElement driverPrivateAdditions = xmlDoc.Root.Element("_DriverPrivateAdditions_");
                        if (driverPrivateAdditions != null)
                        {
                            XElement status = driverPrivateAdditions.Element("AutoConfigStatus");
                            if (status != null)
                            {
                                // A malformed document or a non-numeric value leaves the
                                // status at 0.
                                autoConfigStatus = Int32.Parse(status.Value);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        autoConfigStatus = 0;
                    }
                }
            }
            else if (!refreshButtonClicked)
            {
                string pkgName = (System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(PackageFolderName), true)[0] as PackageFolderName).Name;
                var ObrefenBiDiExtensionMgr = new ObrefenBiDi(pkgName);
                autoConfigStatus = ObrefenBiDiExtensionMgr.GetAutoConfigStatus(_queuePropertyBag);
            }

            return GetAutoConfigStatusAsValueEnum(autoConfigStatus);
        }

        private ValueEnum GetAutoConfigStatusAsValueEnum(Int32 autoConfigVal)
        {
            bool isBelmerenSupported = _dataModelManager.GetProductDataUtility().GetBelmerenCapabilityFromProductData();
            ValueEnum autoConfigStatus = default(ValueEnum);

            // The raw values 0 to 7 come from the device reply or the stored status. Values 3 and
            // 4 each split on whether the product data declares BELMEREN support.
            switch (autoConfigVal)
            {
                case 0:
                    autoConfigStatus = ValueEnum.VE_AUTOCONFIG_STATUS_NO_SYNC_HAS_BEEN_RUN_YET;
                    break;
                case 1:
                    autoConfigStatus = ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_NOT_BEEN_SUCCESSFULLY_SYNCRONIZED;
                    break;
                case 2:
                    autoConfigStatus = ValueEnum.VE_AUTOCONFIG_STATUS_MORE_THAN_ONE_DEVICE_FOUND;
                    break;
                case 3:
                    autoConfigStatus = isBelmerenSupported ? ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_BEEN_SUCCESFULLY_SYNCRONIZED_BELMEREN_SUPPORTED : ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_BEEN_SUCCESFULLY_SYNCRONIZED_BELMEREN_NOT_SUPPORTED;
                    break;
                case 4:
                    autoConfigStatus = isBelmerenSupported ? ValueEnum.VE_AUTOCONFIG_STATUS_AUTO_CONFIG_DATA_FOUND_BELMEREN_SUPPORTED : ValueEnum.VE_AUTOCONFIG_STATUS_AUTO_CONFIG_DATA_FOUND_BELMEREN_NOT_SUPPORTED;
                    break;
                case 5:
                    autoConfigStatus = ValueEnum.VE_AUTOCONFIG_STATUS_UNABLE_TO_CONNECT;
                    break;
                case 6:
                    autoConfigStatus = ValueEnum.VE_AUTOCONFIG_STATUS_UNABLE_TO_RETRIEVE_SETTINGS;
                    break;
                case 7:
                    autoConfigStatus = ValueEnum.VE_AUTOCONFIG_STATUS_UNABLE_TO_COMMUNICATE_WITH_PRINTER;
                    break;
                default:
                    // An unknown value returns default(ValueEnum) after the assert.
                    ObrefenDebug.Assert(false, "AutoConfigHandler.cs: GetAutoConfigStatusAsValueEnum(): Unexpected value for autoConfigStatus. Does a new case need to be added to the switch statement!");
                    break;
            }

            return autoConfigStatus;
        }

        private string GetAutoConfigLastSyncMsg(bool fInvokedBySyncbutton)
        {
            // Get timestamp from BELMEREN and middleware rather than driver property bag
            string sPackageName = (System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(PackageFolderName), true)[0] as PackageFolderName).Name;
            var ObrefenBiDiExtensionMgr = new ObrefenBiDi(sPackageName);

            DateTime? fTimeStamp = null;
            if (_uiAutoConfigStatusfeatureManager.GetCurrentValue() == ValueEnum.VE_AUTOCONFIG_STATUS_AUTO_CONFIG_DATA_FOUND_BELMEREN_NOT_SUPPORTED
                || _uiAutoConfigStatusfeatureManager.GetCurrentValue() == ValueEnum.VE_AUTOCONFIG_STATUS_AUTO_CONFIG_DATA_FOUND_BELMEREN_SUPPORTED)
            {
                fTimeStamp = ObrefenBiDiExtensionMgr.GetAutoConfigLastSuccessTime(_queuePropertyBag);
            }
            else if (_uiAutoConfigStatusfeatureManager.GetCurrentValue() == ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_BEEN_SUCCESFULLY_SYNCRONIZED_BELMEREN_NOT_SUPPORTED
                || _uiAutoConfigStatusfeatureManager.GetCurrentValue() == ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_BEEN_SUCCESFULLY_SYNCRONIZED_BELMEREN_SUPPORTED)
            {
                // A status marked synchronized but reached through the sync path is treated as a
                // failed sync, so no timestamp is looked up.
                if (fInvokedBySyncbutton)
                {
                    _uiAutoConfigStatusfeatureManager.SetCurrentValue(ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_NOT_BEEN_SUCCESSFULLY_SYNCRONIZED);
                    // fTimeStamp will be always null here
                }
                else
                {
                    fTimeStamp = ObrefenBiDiExtensionMgr.GetAutoConfigLastSuccessTime(_queuePropertyBag);
                }
            }

            string lastSyncedMsg = "";

            // Only the sync-button path can raise the failure dialog. The non-button path below
            // falls back to the prompt or the stored time.
            if (fInvokedBySyncbutton && fTimeStamp == null)
            {

                // code for popup auto-config-sync-failure
                if (!this._doNotShowSyncResultPopUp)
                {
                    ActionData action = new ActionData();
                    action.Dialog = "auto-config-sync-failure";
                    action.Request = ActionRequest.SHOW_DIALOG;
                    // The wait cursor set during the sync is swapped for an arrow while the dialog
                    // is shown. It is then cleared so the system cursor applies.
                    Mouse.OverrideCursor = Cursors.Arrow;
                    _uiServices.GetActionCenter().TakeAction(action);
                    Mouse.OverrideCursor = null;
                }

                this._doNotShowSyncResultPopUp = false;

                return lastSyncFailed.DisplayString;
            }

            if (!fInvokedBySyncbutton && fTimeStamp == null)
            {
                return syncWithDevice.DisplayString;

            }

            if (fTimeStamp != null)
            {
                DateTime syncDate = fTimeStamp.Value;
                // InvariantCulture gives the same month/day/year 24-hour layout regardless of the
                // user's locale.
                lastSyncedMsg = lastSyncOn.DisplayString + " " + syncDate.ToString(CultureInfo.InvariantCulture);

            }

            return lastSyncedMsg;

        }

        private string GetCurrentDateForAutoConfigLastSyncMsg()
        {
            DateTime? fTimeStampCurr = null;

            if (_uiAutoConfigStatusfeatureManager.GetCurrentValue() == ValueEnum.VE_AUTOCONFIG_STATUS_AUTO_CONFIG_DATA_FOUND_BELMEREN_NOT_SUPPORTED
                || _uiAutoConfigStatusfeatureManager.GetCurrentValue() == ValueEnum.VE_AUTOCONFIG_STATUS_AUTO_CONFIG_DATA_FOUND_BELMEREN_SUPPORTED)
            {
                // The displayed time is the local clock at the moment the message is built, not a
                // time read back from the device or the queue.
                fTimeStampCurr = DateTime.Now;
            }
            else if (_uiAutoConfigStatusfeatureManager.GetCurrentValue() == ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_BEEN_SUCCESFULLY_SYNCRONIZED_BELMEREN_NOT_SUPPORTED
                || _uiAutoConfigStatusfeatureManager.GetCurrentValue() == ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_BEEN_SUCCESFULLY_SYNCRONIZED_BELMEREN_SUPPORTED)
            {
                fTimeStampCurr = DateTime.Now;

            }

            string lastSyncedMsg = "";

            //Sync message
            if (fTimeStampCurr == null)
            {
                return syncWithDevice.DisplayString;

            }

            //POPUP
            if (!this._doNotShowSyncResultPopUp)
            {
                ActionData action = new ActionData();
                action.Dialog = "auto-config-sync-success";
                action.Request = ActionRequest.SHOW_DIALOG;
                Mouse.OverrideCursor = Cursors.Arrow;
                _uiServices.GetActionCenter().TakeAction(action);
                Mouse.OverrideCursor = null;
            }

            this._doNotShowSyncResultPopUp = false;

            DateTime syncDate = fTimeStampCurr.Value;
            lastSyncedMsg = lastSyncOn.DisplayString + " " + syncDate.ToString(CultureInfo.InvariantCulture);
            return lastSyncedMsg;
        }

        private bool GetBelmerenCapabilityFromProductData()
        {
            bool productDataIdrc = false;

            IPrinterPropertyBag driverProperties = _driverProperties;

            // Get BELMEREN capability from ProductData.xml file
            if (driverProperties != null)
            {
                try
                {
                    // Any failure to open or parse the product data leaves the capability false.
                    using (Stream stream = driverProperties.GetReadStream("ProductData.xml"))
                    {
                        XDocument doc = XDocument.Load(stream);

                        productDataIdrc = GetPrinterBelmerenCapability(doc);

                        stream.Close();
                    }
                }
                catch
                {
                }
            }
            return productDataIdrc;
        }

        // Get BELMEREN capability information from ProductData.xml
        private bool GetPrinterBelmerenCapability(XDocument productDataDocument)
        {
            if (productDataDocument == null)
            {
                return false;
            }

            try
            {
                bool belmerenCapability = false;
                XElement capabilities = productDataDocument.Root.Element("capabilities");
                XElement belmerenSupport = capabilities.Element("BELMERENLevel");
                // Any non-empty BELMERENLevel counts as BELMEREN capable. A missing capabilities or
                // BELMERENLevel element throws and yields false.
                if (!belmerenSupport.Value.Equals(""))
                {
                    belmerenCapability = true;
                }

                return belmerenCapability;
            }
            catch
            {
            }

            return false;
        }

        #region Handler things
        //
        // Handle the event notification that the device has changed.
        //
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;

            //Register for change of oDeviceConfiguration and bidiStatus flags in oDev data model
            _bidiFeature = new FeatureIdentifierClr(FeatureEnum.FEATURE_EMBEDDED_BIDI_ENABLED);
            // These managers are created here rather than in the constructor. Sync and refresh
            // depend on them, so this must run before either action can be taken.
            _bidiFeatureManager = _featureManagerProvider.GetOptionFeatureManager(_bidiFeature);
            ((IFeatureManager)_bidiFeatureManager).CurrentValueChanged += _bidiFeatureManager_CurrentValueChanged;

            _deviceConfigurationFeature = new FeatureIdentifierClr(FeatureEnum.FEATURE_ODEV_DEVICE_CONFIGURATION);
            //
            // Listen for value changes for the odev device configuration flag
            //
            _deviceConfigurationFeatureManager = _featureManagerProvider.GetOptionFeatureManager(_deviceConfigurationFeature);
            ((IFeatureManager)_deviceConfigurationFeatureManager).CurrentValueChanged += _deviceConfigurationFeatureManager_CurrentValueChanged;

            FeatureIdentifierClr ipAddressFeature = new FeatureIdentifierClr(FeatureEnum.FEATURE_ODEV_IPADDRESS);
            _oDevIpAddressFeatureManager = _featureManagerProvider.GetStringFeatureManager(ipAddressFeature);

            FeatureIdentifierClr snmpReadComNameFeature = new FeatureIdentifierClr(FeatureEnum.FEATURE_ODEV_SNMP_READ_COMMUNITY_NAME);
            _oDevSnmpReadComNameFeatureManager = _featureManagerProvider.GetStringFeatureManager(snmpReadComNameFeature);

            ((IFeatureManager)_bidiFeatureManager).CurrentValueChanged += anyNetworkSetting_CurrentValueChanged;
            ((IFeatureManager)_oDevIpAddressFeatureManager).CurrentValueChanged += anyNetworkSetting_CurrentValueChanged;
            ((IFeatureManager)_oDevSnmpReadComNameFeatureManager).CurrentValueChanged += anyNetworkSetting_CurrentValueChanged;

            _uiAutoConfigStatusfeatureManager = _featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_INTEGRATED_UI_AUTO_CONFIG_STATUS));

            // Get default AutoConfigStatus(will be the sync status from the getreply)

            var currentAutoConfigStatusVal = GetCurrentAutoConfigStatusValue(false, null);

            // Default and current are set to the same stored status, so the initial state does not
            // count as a user change.
            _uiAutoConfigStatusfeatureManager.SetDefaultValue(currentAutoConfigStatusVal);
            _uiAutoConfigStatusfeatureManager.SetCurrentValue(currentAutoConfigStatusVal);
            // Passing false here never shows a dialog. It yields either the stored success time or
            // the "sync with device" prompt.
            _stringRequestManager.NotifyListeners(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, GetAutoConfigLastSyncMsg(false));

            return true;
        }

        private void _deviceConfigurationFeatureManager_CurrentValueChanged(object sender, EventArgs e)
        {
            // Set before the sync so that an automatic sync caused by a device configuration
            // change does not pop up a result dialog.
            this._doNotShowSyncResultPopUp = true;
            // In sleep mode, _deviceConfigurationFeatureManager can be null. This is a scenario when the device wake-up from sleep mode triggers sweep.
            if (_deviceConfigurationFeatureManager != null && _deviceConfigurationFeatureManager.GetCurrentValue() == ValueEnum.VE_ODEV_CONFIGURATION_AUTO)
            {
                SyncAutoConfiguration(false);
            }
        }

        private void _bidiFeatureManager_CurrentValueChanged(object sender, EventArgs e)
        {
            // Set before the sync so that a sync caused by the bidi setting changing runs without
            // a result dialog.
            this._doNotShowSyncResultPopUp = true;

            bool invokeSyncMethod = true;

            // If PPAAutomatedConfig is unsupported, then perform AutoConfig Sync.
            IBooleanFeatureManager automatedConfigurationFeatureManger = this._featureManagerProvider.GetBooleanFeatureManager(
                new FeatureIdentifierClr(FeatureEnum.FEATURE_CONFIGURE_PRINTER_AUTOMATICALLY_SUPPORTED));

            // When the automatic-configuration feature is unsupported or unavailable, the sync
            // always runs. Otherwise its current value decides.
            if (null != automatedConfigurationFeatureManger && automatedConfigurationFeatureManger.IsSupported())
            {
                // Retrieve the current value of automatedConfigurationFeatureManger.
                invokeSyncMethod = automatedConfigurationFeatureManger.GetCurrentValue();
            }

            if (invokeSyncMethod)
            {
                SyncAutoConfiguration(false);
            }
        }

        private void anyNetworkSetting_CurrentValueChanged(object sender, EventArgs e)
        {
            ActionData actionData = new ActionData();
            actionData.Request = ActionRequest.AUTO_SYNC_ON_SETTINGS_CHANGE;
            _uiServices.GetActionCenter().TakeAction(actionData);
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            // The assert only fires in debug builds. The check below still rejects other requests
            // at run time.
            ObrefenDebug.Assert(stringData.Request == StringRequest.AUTO_CONFIG_LAST_SYNC_MSG);
            if (stringData.Request != StringRequest.AUTO_CONFIG_LAST_SYNC_MSG)
            {
                return false;
            }

            string lastSyncedMsg = GetAutoConfigLastSyncMsg(false);
            stringData.SetDisplayString(lastSyncedMsg);

            return true;
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            return false;
        }

        public bool TakeAction(ActionData actionData)
        {
            if (actionData.Request == ActionRequest.AUTO_CONFIG_SYNC)
            {
                this.SyncAutoConfiguration();
                return true;
            }
            else if (actionData.Request == ActionRequest.AUTO_CONFIG_REFRESH)
            {
                this.RefreshIpAdressAndSnmpReadCommunityNameInDataModel();
                return true;
            }
            ObrefenDebug.Assert(false, "Unknown ActionData.Request: " + actionData.Request.ToString());

            // An unrecognised request is still reported as handled.
            return true;
        }
        #endregion Handler things

        public void Dispose()
        {
        }

        public bool DialogIsOpening(string dialogId)
        {
            return true;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
        }

        /// <summary>
        /// Every OK on a dialog this listener is registered for, which is only
        /// "choose-model-dialog", opens the supplies or manual settings selection.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {

            ActionData action = new ActionData();
            action.Request = ActionRequest.OPEN_SELECT_SUPPLIES_OR_MANUAL_SETTING;
            _uiServices.GetActionCenter().TakeAction(action);
            return true;
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        public void DialogIsClosing(string dialogId, bool isOk)
        {
        }

        public string CalculateDialogToDisplay(string dialogId)
        {
            // The requested dialog is shown unchanged.
            return dialogId;
        }
    }
}
