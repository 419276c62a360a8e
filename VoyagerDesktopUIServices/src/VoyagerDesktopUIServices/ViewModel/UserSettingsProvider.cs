/*
 * Backs three user settings, "hide-dialog", "is-metric-units" and "image-preview-index", for a
 * settings manager. Initialize registers this provider under those ids, and each typed getter or
 * setter dispatches on the id. Dialog hiding and the preview index are stored in a UserPreferences
 * object built from the driver's ProductModelName property. Metric units instead read and write
 * the print-units feature's current value through a feature manager fetched on first use and then
 * cached. Unknown ids, and every string setting, assert in debug builds and return null or do
 * nothing.
 */
using System.Collections.Generic;
using System.Text;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUtilities;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class UserSettingsProvider : ISettingsServiceProvider
    {
        private UserPreferences _preferencesUtility;
        private IUIServices _uiServices;
        /// <summary>
        /// Stays null until the first get or set of "is-metric-units", then is reused by both
        /// paths.
        /// </summary>
        private IOptionFeatureManager _unitsFeatureManager;

        public UserSettingsProvider(IUIServices uiServices)
        {
            _uiServices = uiServices;
            _preferencesUtility = new UserPreferences(_uiServices.GetDriverProperties().GetString("ProductModelName"));
        }

        public void Initialize(SettingsManager settingsManager)
        {
            // Each id here needs a matching case in the getters and setters below; otherwise it
            // falls to the default branch and asserts.
            List<string> registeredSettingsIdList = new List<string>();
            registeredSettingsIdList.Add("hide-dialog");
            registeredSettingsIdList.Add("is-metric-units");
            registeredSettingsIdList.Add("image-preview-index");

            settingsManager.RegisterProvider(this, registeredSettingsIdList);
        }

        public bool? GetSettingBool(string settingId, object param = null)
        {
            switch (settingId)
            {
                case "hide-dialog":
                    // The dialog identifier arrives in param; a non-string param becomes null
                    // through the "as" cast.
                    return _preferencesUtility.IsDialogHidden(param as string);
                case "is-metric-units":
                    if (_unitsFeatureManager == null)
                    {
                        _unitsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PrintUnitsAllFeat));
                        // This presence and support check runs only in debug builds.
                        ObrefenDebug.Assert(_unitsFeatureManager != null && _unitsFeatureManager.IsSupported());
                    }

                    // Only the Metric value yields true; Inch or any other value yields false.
                    return _unitsFeatureManager.GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.LocalizingUnits_Metric;
                default:
                    ObrefenDebug.Assert(false, "Unhandled settingId encountered: " + settingId);
                    break;
            }

            // Reached only through the default branch, so callers get null for unknown ids.
            return null;
        }

        public string GetSettingString(string settingId, object param = null)
        {
            // No string settings are registered, so every call lands here.
            ObrefenDebug.Assert(false, "Unhandled settingId encountered: " + settingId);
            return null;
        }

        public int? GetSettingInt(string settingId, object param = null)
        {
            // This is the only integer setting; any other id asserts and returns null.
            if (settingId == "image-preview-index")
            {
                return _preferencesUtility.GetImagePreviewIndex();
            }

            ObrefenDebug.Assert(false, "Unhandled settingId encountered: " + settingId);
            return null;
        }

        public void SetSettingsBool(bool value, string settingId, object param)
        {
            switch (settingId)
            {
                case "hide-dialog":
                    // The value is only asserted, so the call below marks the dialog hidden
                    // whatever value is passed.
                    ObrefenDebug.Assert(value == true, "Implementation does not support 'unhiding' dialog");
                    _preferencesUtility.SetDialogAsHidden(param as string);
                    break;
                case "is-metric-units":
                    if (_unitsFeatureManager == null)
                    {
                        _unitsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PrintUnitsAllFeat));
                        ObrefenDebug.Assert(_unitsFeatureManager != null && _unitsFeatureManager.IsSupported());
                    }

                    // True maps to Metric and false to Inch, the reverse of the getter's
                    // comparison.
                    _unitsFeatureManager.SetCurrentValue(value ? ObbeNo.DataModelIdsClr.ValueEnum.LocalizingUnits_Metric : ObbeNo.DataModelIdsClr.ValueEnum.LocalizingUnits_Inch);
                    break;
                default:
                    ObrefenDebug.Assert(false, "Unhandled settingId encountered: " + settingId);
                    break;
            }
        }

        public void SetSettingsString(string value, string settingId, object param)
        {
            ObrefenDebug.Assert(false, "Unhandled settingId encountered: " + settingId);
        }

        public void SetSettingsInt(int value, string settingId, object param)
        {
            if (settingId == "image-preview-index")
            {
                _preferencesUtility.SetImagePreviewIndex(value);
                // Returning here skips the unhandled-id assert below.
                return;
            }

            ObrefenDebug.Assert(false, "Unhandled settingId encountered: " + settingId);
        }

        public void Dispose()
        {
            // Only the preferences object is released here.
            _preferencesUtility.Dispose();
        }
    }
}
