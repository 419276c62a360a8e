/*
 * Supplies the display string for the cover-settings string request. The constructor registers
 * this object with the string request manager for COVER_SETTINGS and fetches the cover options
 * feature manager. If that feature is supported, the constructor subscribes to its value changes;
 * otherwise it disposes the manager and clears the field. Requests are answered with a label
 * chosen from the cover option's current value. Each value change recomputes that label and pushes
 * it to listeners unasked.
 */
using CoreInterop;
using System;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class UISpecialPagesUtility : IStringRequestHandler
    {
        #region Local members

        private UIServices _uiServices;
        private StringRequestManager _stringRequestManager;
        private IFeatureManagerProvider _featureManagerProvider;

        // Features
        private IOptionFeatureManager _coverOptionsFeatureManager;

        #endregion

        #region Constructor

        public UISpecialPagesUtility(
            UIServices uiServices,
            IFeatureManagerProvider featureManagerProvider)
        {
            _uiServices = uiServices;
            _featureManagerProvider = featureManagerProvider;

            // Get a cached copy of the String Manager
            _stringRequestManager = _uiServices.GetStringRequestManager();

            // Register to receive string requests
            _stringRequestManager.RegisterStringRequestHandler(StringRequest.COVER_SETTINGS, this);

            _coverOptionsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.EiCoverOptionsFeat));
            // Only a supported manager is kept and subscribed. An unsupported one is disposed and
            // the field set to null, which GetCoverSettingsString treats the same as the None
            // value.
            if (_coverOptionsFeatureManager != null && _coverOptionsFeatureManager.IsSupported())
            {
                _coverOptionsFeatureManager.CurrentValueChanged += CoverType_CurrentValueChanged;
            }
            else if (_coverOptionsFeatureManager != null)
            {
                _coverOptionsFeatureManager.Dispose();
                _coverOptionsFeatureManager = null;
            }
        }

        #endregion

        #region Callback Methods

        /// <summary>
        /// Direct string update
        /// </summary>
        /// <param name="stringRequestManager"></param>
        /// <param name="stringData"></param>
        /// <summary>
        /// The strings this handler makes do not depend on the feature or value.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, CoreInterop.FeatureIdentifierClr feature, ObbeNo.DataModelIdsClr.ValueEnum value, DisplayContext context)
        {
            // Feature, value and context are ignored; the label depends only on the cover option's
            // current value.
            return UpdateDisplayString(stringRequestManager, stringData);
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            ObrefenDebug.Assert(stringData.Request == StringRequest.COVER_SETTINGS);
            // The assert fires only in debug builds, so this check still guards release builds.
            if (stringData.Request == StringRequest.COVER_SETTINGS)
            {
                stringData.SetDisplayString(GetCoverSettingsString());
                return true;
            }

            // Unexpected.  Return blank for this string.
            stringRequestManager.NotifyListeners(StringRequest.COVER_SETTINGS, "");
            return false;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Needs the cover feature manager. If the feature is unsupported the field is null and
        /// this returns the plain settings label.
        /// </summary>
        private string GetCoverSettingsString()
        {
            // With no manager, or a current value of None, the label is IDS_SETTINGS. Any other
            // cover value gives IDS_FRONT_COVER_SETTINGS.
            if (_coverOptionsFeatureManager == null || _coverOptionsFeatureManager.GetCurrentValue() == ValueEnum.EiCoverOptions_None)
            {
                return _stringRequestManager.LoadString("IDS_SETTINGS", true);
            }
            else
            {
                return _stringRequestManager.LoadString("IDS_FRONT_COVER_SETTINGS", true);
            }
        }

        private void CoverType_CurrentValueChanged(object sender, EventArgs e)
        {
            string displayString = GetCoverSettingsString();

            // Pushing the new label here lets displays update without issuing a fresh string
            // request.
            _stringRequestManager.NotifyListeners(StringRequest.COVER_SETTINGS, displayString);
        }

        #endregion
    }
}
