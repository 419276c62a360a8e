using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The queue property bag data source: the device settings kept with the print queue, which
    /// the device settings program (007) shows and its auto-configuration reads:
    /// <list type="bullet">
    /// <item>the installable options, in the queue's printer data (InstallableOptions), each under
    /// the printer's name of its feature (installable-duplex-unit-actual), as the printer query
    /// reports them;</item>
    /// <item>the device's IP address or host name and its SNMP read community, in the queue's
    /// properties (IpOrHostName, SnmpReadCommunityName);</item>
    /// <item>the BiDi mode, the consent to share diagnostic data and the default accounting codes,
    /// in the queue's device settings (ObrefenDeviceSettings: one element a setting, named as the
    /// XML configuration of CalvaRel names it; specified="false" marks a value not in force).</item>
    /// </list>
    /// Beside these, the sync status shown and the device configuration, which AutoConfigHandler
    /// (007's and 008's) reads, and, in the device settings program's model, the window's own state
    /// (see DeclareWindowFeatures). An option is stored as its keyword where it has one, else as its
    /// value's name (a printer's keyword is taken too); the first value listed is the default.
    /// Apply writes back each setting whose current value changed, from the first of its features
    /// that changed it.
    /// </summary>
    internal sealed class QueuePropertyBagSource : EngineDataSource
    {
        private enum Store
        {
            InstallableOptions,
            QueueProperties,
            DeviceSettings
        }

        private sealed class Setting
        {
            public Store Store;
            public string Name;
            public FeatureEnum[] Features;
            public ValueEnum[] Values;      // null: a text setting
            public string[] Keywords;       // null: options stored by their value's name
            public int MaxLength;           // a text setting's longest value; 0: no length range
        }

        private const string IpOrHostName = "IpOrHostName";
        private const string SnmpReadCommunityName = "SnmpReadCommunityName";
        private const string DeviceSettingsRoot = "ObrefenDeviceSettings";
        private const string Specified = "specified";

        // The longest user or billing id the device takes, as long as the fields of 007's
        // accounting tab and 008's accounting prompt; an empty id gives none.
        private const int AccountingCodeMaxLength = 32;

        private static Setting Installable(FeatureEnum eFeature, params ValueEnum[] aeValues)
        {
            return new Setting { Store = Store.InstallableOptions, Name = DeviceDocuments.AttributeName(eFeature), Features = new[] { eFeature }, Values = aeValues };
        }

        private static readonly Setting[] s_Settings =
        {
            Installable(FeatureEnum.FEAT_DEV_INSTALLABLE_INPUT_PAPER_TRAYS, ValueEnum.VAL_EXTRA_TRAYS_NOT_INSTALLED, ValueEnum.VAL_1_EXTRA_PAPER_TRAY,
                        ValueEnum.VAL_2_EXTRA_PAPER_TRAYS, ValueEnum.VAL_3_EXTRA_PAPER_TRAYS, ValueEnum.VAL_4_EXTRA_PAPER_TRAYS),
            Installable(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT, ValueEnum.VAL_DUPLEX_UNIT_NOT_INSTALLED, ValueEnum.VAL_DUPLEX_UNIT_INSTALLED),
            Installable(FeatureEnum.FEAT_DEV_INSTALLABLE_ENVELOPE_TRAY, ValueEnum.VAL_ENVELOPE_TRAY_NOT_INSTALLED, ValueEnum.VAL_ENVELOPE_TRAY_INSTALLED),
            Installable(FeatureEnum.FEAT_DEV_INSTALLABLE_BOOKLET_MODULE, ValueEnum.VAL_BOOKLET_MODULE_NOT_INSTALLED, ValueEnum.VAL_BOOKLET_MODULE_INSTALLED),
            Installable(FeatureEnum.FEAT_DEV_INSTALLABLE_FINISHER_DFA, ValueEnum.VAL_FINISHER_DFA_NOT_INSTALLED, ValueEnum.VAL_FINISHER_DFA_INSTALLED),
            Installable(FeatureEnum.FEAT_DEV_INSTALLABLE_HARD_DRIVE, ValueEnum.VAL_HARD_DRIVE_NOT_INSTALLED, ValueEnum.VAL_HARD_DRIVE_INSTALLED),
            new Setting { Store = Store.QueueProperties, Name = IpOrHostName, Features = new[] { FeatureEnum.FEATURE_DEV_IP_ADDRESS } },
            new Setting { Store = Store.QueueProperties, Name = SnmpReadCommunityName, Features = new[] { FeatureEnum.FEATURE_DEV_SNMP_READ_COM_NAME } },
            new Setting { Store = Store.DeviceSettings, Name = "xdrv-device-bidi-communication", Features = new[] { FeatureEnum.FEATURE_EMBEDDED_BIDI_ENABLED },
                          Values = new[] { ValueEnum.VAL_BIDI_AUTO, ValueEnum.VAL_BIDI_MANUAL, ValueEnum.VAL_BIDI_OFF },
                          Keywords = new[] { "bidi-communication-auto", "bidi-communication-manual", "bidi-communication-off" } },
            new Setting { Store = Store.DeviceSettings, Name = "xdrv-device-share-diagnostic-data", Features = new[] { FeatureEnum.FEATURE_DEV_SHARE_DIAGNOSTIC },
                          Values = new[] { ValueEnum.VALUE_TELEMETRY_CONSENT_FULL, ValueEnum.VALUE_TELEMETRY_CONSENT_REFUSED } },
            new Setting { Store = Store.DeviceSettings, Name = "xdrv-job-accounting-user-id", Features = new[] { FeatureEnum.F_AC_USR_ID_CLIENT },
                          MaxLength = AccountingCodeMaxLength },
            new Setting { Store = Store.DeviceSettings, Name = "xdrv-job-billing-id", Features = new[] { FeatureEnum.F_AC_DEF_ACCT_ID },
                          MaxLength = AccountingCodeMaxLength }
        };

        // The sync status AutoConfigHandler shows, by the status number the printer query stores.
        private static readonly List<ValueEnum> s_SyncStatusValues = new List<ValueEnum>
        {
            ValueEnum.VE_AUTOCONFIG_STATUS_NO_SYNC_HAS_BEEN_RUN_YET, ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_NOT_BEEN_SUCCESSFULLY_SYNCRONIZED,
            ValueEnum.VE_AUTOCONFIG_STATUS_MORE_THAN_ONE_DEVICE_FOUND, ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_BEEN_SUCCESFULLY_SYNCRONIZED_BELMEREN_SUPPORTED,
            ValueEnum.VE_AUTOCONFIG_STATUS_DEVICE_HAS_BEEN_SUCCESFULLY_SYNCRONIZED_BELMEREN_NOT_SUPPORTED, ValueEnum.VE_AUTOCONFIG_STATUS_AUTO_CONFIG_DATA_FOUND_BELMEREN_SUPPORTED,
            ValueEnum.VE_AUTOCONFIG_STATUS_AUTO_CONFIG_DATA_FOUND_BELMEREN_NOT_SUPPORTED, ValueEnum.VE_AUTOCONFIG_STATUS_UNABLE_TO_CONNECT,
            ValueEnum.VE_AUTOCONFIG_STATUS_UNABLE_TO_RETRIEVE_SETTINGS, ValueEnum.VE_AUTOCONFIG_STATUS_UNABLE_TO_COMMUNICATE_WITH_PRINTER
        };

        // Whether the queue is configured automatically: synchronized with its printer (status 3)
        // or holding its data (status 4); any other stored status is not.
        private static readonly List<ValueEnum> s_AutoConfigStatusValues = new List<ValueEnum>
        {
            ValueEnum.VAL_AUTO_CONFIG_STATUS_NOT_CONFIGURED, ValueEnum.VALUE_CONFIGURED_AUTO, ValueEnum.VALUE_CONFIGURED_AUTO_PENDING,
            ValueEnum.VALUE_CONNECTED_AUTO, ValueEnum.VALUE_CONNECTED_AUTO_PENDING
        };

        private readonly InteropQueuePropertyBagAccess.Impl m_oQueuePropertyBag;
        private readonly InteropPrinterPropertyBagAccess.Impl m_oDriverPropertyBag;
        private readonly bool m_fDeviceSettingsWindow;

        // The value each setting was given from the queue (or last written back).
        private readonly Dictionary<Setting, object> m_Integrated = new Dictionary<Setting, object>();

        public QueuePropertyBagSource(InteropQueuePropertyBagAccess.Impl oQueuePropertyBag, InteropPrinterPropertyBagAccess.Impl oDriverPropertyBag, bool fDeviceSettingsWindow)
        {
            m_oQueuePropertyBag = oQueuePropertyBag;
            m_oDriverPropertyBag = oDriverPropertyBag;
            m_fDeviceSettingsWindow = fDeviceSettingsWindow;
        }

        public override void IntegrateSourceData()
        {
            Dictionary<string, string> installableOptions = m_oQueuePropertyBag.QueuePropertyBag.GetInstallableOptionsAndPrinterPropertiesUsingReverseEngineering();
            XElement oDeviceSettings = ReadDeviceSettings();
            foreach (Setting oSetting in s_Settings)
            {
                string sStored;
                switch (oSetting.Store)
                {
                    case Store.InstallableOptions:
                        installableOptions.TryGetValue(oSetting.Name, out sStored);
                        break;
                    case Store.QueueProperties:
                        sStored = oSetting.Name == IpOrHostName ? m_oQueuePropertyBag.QueuePropertyBag.ObrefenQueuePropertiesReader.GetRawIpOrHostName()
                                                                : m_oQueuePropertyBag.QueuePropertyBag.ObrefenQueuePropertiesReader.GetSnmpReadCommunityName();
                        break;
                    default:
                        XElement oElement = oDeviceSettings.Element(oSetting.Name);
                        sStored = oElement != null && (string)oElement.Attribute(Specified) != "false" ? oElement.Value : null;
                        break;
                }
                object oValue = null;
                foreach (FeatureEnum eFeature in oSetting.Features)
                {
                    SettingPath oPath = SettingPath.Of(eFeature);
                    Model.AddFeatureAsSupported(oPath, false, oSetting.Values != null ? oSetting.Values.ToList() : null);
                    if (oSetting.MaxLength > 0)
                    {
                        Model.ChangeDecl(oPath, ObbeNo.ObserverEnumsClr.FeatureChangeEnum.FEAT_CHANGE_VALUE_CHANGED, d => d.Range, (d, v) => d.Range = v, Tuple.Create(0, oSetting.MaxLength));
                    }
                    Model.SetValue(SettingsLayer.FactoryDefault, oPath, oSetting.Values != null ? (object)oSetting.Values[0] : "");
                    oValue = oValue ?? ValueOf(oSetting, oPath, sStored);
                    Model.SetValue(SettingsLayer.Current, oPath, oValue);
                }
                m_Integrated[oSetting] = oValue;
            }
            Declare(FeatureEnum.FEATURE_INTEGRATED_UI_AUTO_CONFIG_STATUS, s_SyncStatusValues, s_SyncStatusValues[0]);
            Declare(FeatureEnum.FEATURE_ODEV_DEVICE_CONFIGURATION, new List<ValueEnum> { ValueEnum.VE_ODEV_CONFIGURATION_AUTO }, ValueEnum.VE_ODEV_CONFIGURATION_AUTO);
            if (m_fDeviceSettingsWindow)
            {
                DeclareWindowFeatures();
            }
        }

        /// <summary>
        /// The device settings window's own state, which 007's App and AutoConfigHandler read and
        /// set: whether the queue is this machine's (not a connection to a print server's), the
        /// driver's internal product name, the auto-configuration status the queue stores, whether
        /// the printer is a model the driver supports and, for a Global Print Driver, the models it can switch to, by their display
        /// names, the one installed current.
        /// </summary>
        private void DeclareWindowFeatures()
        {
            string sQueue = m_oQueuePropertyBag.QueueName;
            Declare(FeatureEnum.FEATURE_DEV_IS_LOCAL, null, !PrintSpoolerApi.IsRemotePrinterConnection(sQueue));
            string sProductName = m_oDriverPropertyBag != null ? m_oDriverPropertyBag.ReadString("ProductName") : null;
            try
            {
                sProductName = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(sProductName ?? ""));
            }
            catch (FormatException)
            {
                sProductName = "";
            }
            Declare(FeatureEnum.FEATURE_PRODUCT_NAME, null, sProductName);
            Declare(FeatureEnum.FEATURE_DEV_AUTO_CONFIG_STATUS, s_AutoConfigStatusValues, StoredAutoConfigStatus());
            Declare(FeatureEnum.FEATURE_GUI_IS_SUPPORTED_MODEL, new List<ValueEnum> { ValueEnum.VALUE_IS_SUPPORTED_MODEL_UNKNOWN, ValueEnum.VALUE_IS_SUPPORTED_MODEL_YES,
                    ValueEnum.VALUE_IS_SUPPORTED_MODEL_NO }, ValueEnum.VALUE_IS_SUPPORTED_MODEL_UNKNOWN);

            GlobalPrintDriverModelManager oModels = new GlobalPrintDriverModelManager(sQueue, m_oQueuePropertyBag.QueuePropertyBag);
            string sProductData = PrintSpoolerApi.GetProductDataXmlFullPath(sQueue);
            if (!oModels.IsGlobalPrintDriverFlagSetInProductDataXmlOrQueuePropertyBag() || sProductData.Length == 0)
            {
                return;
            }
            List<ValueEnum> models = XDocument.Load(sProductData).Descendants("SysObjectIds").Elements().Where(e => e.Attribute("DisplayName") != null)
                .Select(e => ValueId.FromCpssString((string)e.Attribute("InfModel"), (string)e.Attribute("DisplayName"), true)).ToList();
            string sInstalled = oModels.GetInfModelOfDriverInstalledOnQueue();
            ValueEnum eInstalled = ValueId.FromCpssString(sInstalled, GlobalPrintDriverModelManager.GetGlobalPrintDriverDisplayNameForMatchingXmlConfig(sQueue, sInstalled), true);
            models.Add(eInstalled);
            Declare(FeatureEnum.FEATURE_DEV_UNIVERSAL_DRIVER_MODELS, models.Distinct().ToList(), eInstalled);
        }

        private void Declare(FeatureEnum eFeature, List<ValueEnum> values, object oCurrent)
        {
            SettingPath oPath = SettingPath.Of(eFeature);
            Model.AddFeatureAsSupported(oPath, false, values);
            Model.SetValue(SettingsLayer.FactoryDefault, oPath, values != null ? values[0] : oCurrent);
            Model.SetValue(SettingsLayer.Current, oPath, oCurrent);
        }

        private ValueEnum StoredAutoConfigStatus()
        {
            switch (new ObrefenBiDi("").GetAutoConfigStatus(m_oQueuePropertyBag.QueuePropertyBag))
            {
                case 3: return ValueEnum.VALUE_CONFIGURED_AUTO;
                case 4: return ValueEnum.VALUE_CONNECTED_AUTO;
                default: return ValueEnum.VAL_AUTO_CONFIG_STATUS_NOT_CONFIGURED;
            }
        }

        /// <summary>
        /// The value a stored text stands for: the default when it names none.
        /// </summary>
        private object ValueOf(Setting oSetting, SettingPath oPath, string sStored)
        {
            if (oSetting.Values == null)
            {
                return sStored ?? "";
            }
            int iKeyword = oSetting.Keywords != null ? Array.IndexOf(oSetting.Keywords, sStored) : -1;
            ValueEnum eValue = iKeyword >= 0 ? oSetting.Values[iKeyword] : DeviceDocuments.MatchValue(Model, oPath, sStored);
            return oSetting.Values.Contains(eValue) ? eValue : oSetting.Values[0];
        }

        private static string TextOf(Setting oSetting, object oValue)
        {
            if (oSetting.Values == null)
            {
                return (string)oValue;
            }
            int iValue = Array.IndexOf(oSetting.Values, (ValueEnum)oValue);
            return oSetting.Keywords != null && iValue >= 0 ? oSetting.Keywords[iValue] : ValueId.GetCpssString((ValueEnum)oValue);
        }

        private XElement ReadDeviceSettings()
        {
            string sDeviceSettings = m_oQueuePropertyBag.QueuePropertyBag.ObrefenQueuePropertiesReader.GetObrefenDeviceSettings();
            return sDeviceSettings.Length > 0 ? XElement.Parse(sDeviceSettings) : new XElement(DeviceSettingsRoot);
        }

        public override bool DoApplyChanges(ref ApplyChangesResultEnum reResult)
        {
            Dictionary<string, string> installableOptions = null;
            XElement oDeviceSettings = null;
            foreach (Setting oSetting in s_Settings)
            {
                object oChanged = null;
                foreach (FeatureEnum eFeature in oSetting.Features)
                {
                    object oValue;
                    if (oChanged == null && Model.TryGetValue(SettingsLayer.Current, SettingPath.Of(eFeature), out oValue) && oValue != null && !oValue.Equals(m_Integrated[oSetting]))
                    {
                        oChanged = oValue;
                    }
                }
                if (oChanged == null)
                {
                    continue;
                }
                string sText = TextOf(oSetting, oChanged);
                switch (oSetting.Store)
                {
                    case Store.InstallableOptions:
                        installableOptions = installableOptions ?? m_oQueuePropertyBag.QueuePropertyBag.GetInstallableOptionsAndPrinterPropertiesUsingReverseEngineering();
                        installableOptions[oSetting.Name] = sText;
                        break;
                    case Store.QueueProperties:
                        if (oSetting.Name == IpOrHostName)
                        {
                            m_oQueuePropertyBag.WriteRawIpOrHostName(sText);
                        }
                        else
                        {
                            m_oQueuePropertyBag.WriteSnmpReadCommunityName(sText);
                        }
                        break;
                    default:
                        oDeviceSettings = oDeviceSettings ?? ReadDeviceSettings();
                        XElement oElement = oDeviceSettings.Element(oSetting.Name);
                        if (oElement == null)
                        {
                            oElement = new XElement(oSetting.Name, new XAttribute("syntax", oSetting.Values != null ? "keyword" : "text"));
                            oDeviceSettings.Add(oElement);
                        }
                        oElement.Value = sText;
                        oElement.SetAttributeValue(Specified, null);
                        break;
                }
                m_Integrated[oSetting] = oChanged;
            }
            if (installableOptions != null)
            {
                m_oQueuePropertyBag.QueuePropertyBag.SetInstallableOptions(installableOptions);
            }
            if (oDeviceSettings != null)
            {
                m_oQueuePropertyBag.QueuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetObrefenDeviceSettings(oDeviceSettings.ToString(SaveOptions.DisableFormatting));
            }
            // A sync run since the window opened stored a newer status.
            if (m_fDeviceSettingsWindow)
            {
                Model.SetValue(SettingsLayer.Current, SettingPath.Of(FeatureEnum.FEATURE_DEV_AUTO_CONFIG_STATUS), StoredAutoConfigStatus());
            }
            return base.DoApplyChanges(ref reResult);
        }
    }
}
