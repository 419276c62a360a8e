using System.Linq;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.FeatureServicesEnumsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The user properties data source: the user's settings kept in the user property bag, which
    /// are the job tracker's notification settings (006: notify for completed, completed-but-altered
    /// and failed or cancelled jobs, and the alert tone), and the application UI mode that printing
    /// preferences (001) start in (print, fax or one touch), and the user's consent to share
    /// diagnostic data, which TelemetryUtility reads. Each is kept in the bag under the
    /// feature's name as the number of its value; the first value listed is the default. Apply
    /// writes the current values back to the bag.
    /// </summary>
    internal sealed class UserPropertiesSource : EngineDataSource
    {
        private sealed class Setting
        {
            public string Name;
            public FeatureEnum Feature;
            public ValueEnum[] Values;
        }

        private static readonly Setting s_UiMode = new Setting { Name = nameof(FeatureEnum.FEAT_APPLICATION_UI_MODE), Feature = FeatureEnum.feature_ui_mode,
            Values = new[] { ValueEnum.value_ui_objects_print_multi_mode, ValueEnum.value_ui_objects_fax_multi_mode, ValueEnum.value_ui_objects_one_touch_multi_mode } };

        private static readonly Setting[] s_Settings =
        {
            s_UiMode,
            new Setting { Name = nameof(FeatureEnum.FEAT_NOTIFY_COMPLETED_JOBS_DESKTOP_ONLY), Feature = FeatureEnum.FEAT_NOTIFY_COMPLETED_JOBS_DESKTOP_ONLY,
                          Values = new[] { ValueEnum.VAL_NOTIFY_COMPLETED_JOBS_ON, ValueEnum.VAL_NOTIFY_COMPLETED_JOBS_OFF } },
            new Setting { Name = nameof(FeatureEnum.FEAT_NOTIFY_COMPLETED_BUT_ALTERED_JOBS_DESKTOP_ONLY), Feature = FeatureEnum.FEAT_NOTIFY_COMPLETED_BUT_ALTERED_JOBS_DESKTOP_ONLY,
                          Values = new[] { ValueEnum.VAL_NOTIFY_COMPLETED_BUT_ALTERED_JOBS_ON, ValueEnum.VAL_NOTIFY_COMPLETED_BUT_ALTERED_JOBS_OFF } },
            new Setting { Name = nameof(FeatureEnum.FEAT_NOTIFY_FAILED_OR_CANCELED_JOBS_DESKTOP_ONLY), Feature = FeatureEnum.FEAT_NOTIFY_FAILED_OR_CANCELED_JOBS_DESKTOP_ONLY,
                          Values = new[] { ValueEnum.VAL_NOTIFY_FAILED_OR_CANCELED_JOBS_ON, ValueEnum.VAL_NOTIFY_FAILED_OR_CANCELED_JOBS_OFF } },
            new Setting { Name = nameof(FeatureEnum.FEAT_NOTIFICATION_ALERT_TONE_DESKTOP_ONLY), Feature = FeatureEnum.FEAT_NOTIFICATION_ALERT_TONE_DESKTOP_ONLY,
                          Values = new[] { ValueEnum.VAL_NOTIFICATION_ALERT_TONE_ON, ValueEnum.VAL_NOTIFICATION_ALERT_TONE_OFF } },
            new Setting { Name = nameof(FeatureEnum.FEAT_PREF_SHARE_DIAGNOSTIC_DATA), Feature = FeatureEnum.FID_ShareDiagnosticDataUser,
                          Values = new[] { ValueEnum.FV_ShareDiagnosticDataUser_On, ValueEnum.VAL_SHARE_DIAGNOSTIC_DATA_DISABLE } }
        };

        private readonly InteropPrinterPropertyBagAccess.Impl m_oUserPropertyBag;

        public UserPropertiesSource(InteropPrinterPropertyBagAccess.Impl oUserPropertyBag)
        {
            m_oUserPropertyBag = oUserPropertyBag;
        }

        public override void IntegrateSourceData()
        {
            foreach (Setting oSetting in s_Settings)
            {
                SettingPath oPath = SettingPath.Of(oSetting.Feature);
                Model.AddFeatureAsSupported(oPath, false, oSetting.Values.ToList());
                Model.SetValue(SettingsLayer.FactoryDefault, oPath, oSetting.Values[0]);
                SetCurrentFromBag(oSetting);
            }
        }

        /// <summary>
        /// The UI mode printing preferences open in: the mode last applied.
        /// </summary>
        public void SetInitialApplicationUiMode()
        {
            SetCurrentFromBag(s_UiMode);
        }

        private void SetCurrentFromBag(Setting oSetting)
        {
            int iStored;
            string sStored = m_oUserPropertyBag != null ? m_oUserPropertyBag.ReadString(oSetting.Name) : null;
            bool fStored = int.TryParse(sStored, out iStored) && oSetting.Values.Contains((ValueEnum)iStored);
            Model.SetValue(SettingsLayer.Current, SettingPath.Of(oSetting.Feature), fStored ? (ValueEnum)iStored : oSetting.Values[0]);
        }

        public override bool DoApplyChanges(ref ApplyChangesResultEnum reResult)
        {
            foreach (Setting oSetting in s_Settings)
            {
                object oValue;
                if (m_oUserPropertyBag != null && Model.TryGetValue(SettingsLayer.Current, SettingPath.Of(oSetting.Feature), out oValue) && oValue is ValueEnum)
                {
                    m_oUserPropertyBag.WriteString(oSetting.Name, ((int)(ValueEnum)oValue).ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            return base.DoApplyChanges(ref reResult);
        }
    }
}
