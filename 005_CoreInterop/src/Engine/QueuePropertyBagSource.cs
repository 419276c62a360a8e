using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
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
    /// A setting the window and the auto-configuration read under different features is fed to
    /// both. An option is stored as its keyword where it has one, else as its value's name (a
    /// printer's keyword is taken too); the first value listed is the default. Apply writes back
    /// each setting whose current value changed, from the first of its features that changed it.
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
        }

        private const string IpOrHostName = "IpOrHostName";
        private const string SnmpReadCommunityName = "SnmpReadCommunityName";
        private const string DeviceSettingsRoot = "ObrefenDeviceSettings";
        private const string Specified = "specified";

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
            new Setting { Store = Store.QueueProperties, Name = IpOrHostName, Features = new[] { FeatureEnum.FEATURE_DEV_IP_ADDRESS, FeatureEnum.FEATURE_ODEV_IPADDRESS } },
            new Setting { Store = Store.QueueProperties, Name = SnmpReadCommunityName, Features = new[] { FeatureEnum.FEATURE_DEV_SNMP_READ_COM_NAME, FeatureEnum.FEATURE_ODEV_SNMP_READ_COMMUNITY_NAME } },
            new Setting { Store = Store.DeviceSettings, Name = "xdrv-device-bidi-communication", Features = new[] { FeatureEnum.FEATURE_EMBEDDED_BIDI_ENABLED, FeatureEnum.FEATURE_DEV_BIDI },
                          Values = new[] { ValueEnum.VAL_BIDI_AUTO, ValueEnum.VAL_BIDI_MANUAL, ValueEnum.VAL_BIDI_OFF },
                          Keywords = new[] { "bidi-communication-auto", "bidi-communication-manual", "bidi-communication-off" } },
            new Setting { Store = Store.DeviceSettings, Name = "xdrv-device-share-diagnostic-data", Features = new[] { FeatureEnum.FEATURE_DEV_SHARE_DIAGNOSTIC },
                          Values = new[] { ValueEnum.VALUE_TELEMETRY_CONSENT_FULL, ValueEnum.VALUE_TELEMETRY_CONSENT_REFUSED } },
            new Setting { Store = Store.DeviceSettings, Name = "xdrv-job-accounting-user-id", Features = new[] { FeatureEnum.F_AC_USR_ID_CLIENT } },
            new Setting { Store = Store.DeviceSettings, Name = "xdrv-job-billing-id", Features = new[] { FeatureEnum.F_AC_DEF_ACCT_ID } }
        };

        /// <summary>
        /// The auto-configuration status the queue keeps (ObrefenBiDi reads it from the queue
        /// property bag): declared here with its values; the print-time AutoConfigHandler sets it.
        /// </summary>
        private static readonly List<ValueEnum> s_AutoConfigurationStatusValues = new List<ValueEnum>
        {
            ValueEnum.eConfigurationStatus_NotSynchronized, ValueEnum.eConfigurationStatus_SomeOptionsMissing, ValueEnum.eConfigurationStatus_ExtraOptionsInstalled,
            ValueEnum.eConfigurationStatus_DeviceNotReady, ValueEnum.eConfigurationStatus_NotConnected, ValueEnum.eConfigurationStatus_OutOfDateAfterDeviceReady,
            ValueEnum.eConfigurationStatus_Timeout, ValueEnum.eConfigurationStatus_UnsupportedDevice, ValueEnum.eConfigurationStatus_OfflineDevice,
            ValueEnum.eConfigurationStatus_Synchronized
        };

        private readonly InteropQueuePropertyBagAccess.Impl m_oQueuePropertyBag;

        // The value each setting was given from the queue (or last written back).
        private readonly Dictionary<Setting, object> m_Integrated = new Dictionary<Setting, object>();

        public QueuePropertyBagSource(InteropQueuePropertyBagAccess.Impl oQueuePropertyBag)
        {
            m_oQueuePropertyBag = oQueuePropertyBag;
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
                    Model.SetValue(SettingsLayer.FactoryDefault, oPath, oSetting.Values != null ? (object)oSetting.Values[0] : "");
                    oValue = oValue ?? ValueOf(oSetting, oPath, sStored);
                    Model.SetValue(SettingsLayer.Current, oPath, oValue);
                }
                m_Integrated[oSetting] = oValue;
            }
            Model.AddFeatureAsSupported(SettingPath.Of(FeatureEnum.AutoConfigurationStatus), false, s_AutoConfigurationStatusValues);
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
            return base.DoApplyChanges(ref reResult);
        }
    }
}
