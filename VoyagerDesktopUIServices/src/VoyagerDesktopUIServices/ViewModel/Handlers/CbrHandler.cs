/*
 * Supplies the CBR summary dialog with its text and opens that dialog on request. The constructor
 * registers the handler with the action center for the open-summary request. When that request
 * arrives, TakeAction turns it into a generic open-dialog request that names the summary dialog.
 * The dialog can then read the whole summary as HTML from a string feature, and one message per
 * summary entry from a related option feature, localized by the restriction summary utility. OnOk
 * and IntegrateSourceData always report success, and Dispose does nothing.
 */
using System.Collections.Generic;

using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class CbrHandler : IUIHandler, IActionTaker
    {
        /// <summary>
        /// Shared service root: every feature manager, the action center and the localization
        /// utility are reached through it on each call, so nothing is cached in this handler.
        /// </summary>
        private IVDUIServices _uiServices;
        private Dictionary<FeatureEnum, ValueEnum> _initialValues = new Dictionary<FeatureEnum, ValueEnum>();

        public CbrHandler(IVDUIServices uiServices)
        {
            _uiServices = uiServices;
            // Registration happens here, so the handler only receives the open-summary request
            // once it has been constructed, and from then on the action center holds a reference
            // to it.
            _uiServices.GetActionCenter().RegisterActionTaker(Obrefen.Printers.Extensions.Common.Data.ActionRequest.OPEN_CBR_SUMMARY_DIALOG, this);
        }

        public bool OnOk()
        {
            // Closing the dialog with OK performs no validation or saving and is always accepted.
            return true;
        }

        public string GetRestrictionsHtml()
        {
            // The summary comes from the CBR_SUMMARY string feature. When the feature is
            // unsupported the dialog gets an empty string instead of an error.
            IStringFeatureManager cbrSummaryFeatureManagerClr = _uiServices.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.CBR_SUMMARY));
            if (cbrSummaryFeatureManagerClr.IsSupported())
            {
                return cbrSummaryFeatureManagerClr.GetCurrentValue();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Each summary entry maps to one source feature. The result is the first non-empty message
        /// in a fixed order, passed through GetLocalizedInfoButtonDisplayString with that source
        /// feature's identifier; otherwise it is "". Unknown entries also yield "".
        /// </summary>
        public string GetEarthSmartRestriction(FeatureEnum earthSmartFeature)
        {
            switch (earthSmartFeature)
            {
                case FeatureEnum.CBR_SUMMARY_FEATURE_EARTH_SMART_SIMPLEX_DUPLEX_CTRL:
                    FeatureIdentifierClr simplexDuplexFeatureClrId = new FeatureIdentifierClr(FeatureEnum.OUTPUT_AND_FINISH_AND_LAYOUT_DELIVERY_SIDE);
                    IOptionFeatureManager simplexDuplexFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(simplexDuplexFeatureClrId);
                    // Only the 1-sided (simplex) option is checked. Its info-button message wins
                    // over its CBR message: with InfoBtnMsg "" and a non-empty CbrBtnMsg, the
                    // localized CbrBtnMsg is returned.
                    OptionWithStateCS simplexDuplexOption1Sided = simplexDuplexFeatureManager.GetOptionWithStateForValue(ValueEnum.OUTPUT_SIMPLEX);
                    if (simplexDuplexOption1Sided.InfoBtnMsg.Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(simplexDuplexFeatureClrId, simplexDuplexOption1Sided.InfoBtnMsg);
                    }
                    else if (simplexDuplexOption1Sided.CbrBtnMsg.Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(simplexDuplexFeatureClrId, simplexDuplexOption1Sided.CbrBtnMsg);
                    }
                    else
                    {
                        return "";
                    }
                case FeatureEnum.CBR_SUMMARY_FEATURE_EARTH_SMART_OVERRIDE_WARNING_PAGE:
                    // The override-warning entry reads the accounting feature. Unlike the
                    // option-based entries, it checks the feature-level configuration restriction
                    // message before the feature's CBR message.
                    FeatureIdentifierClr overrideWarningFeatureClrId = new FeatureIdentifierClr(FeatureEnum.AUTHENTICATION_AND_ACCESSCONTROL_ACCOUNTING);
                    IOptionFeatureManager overrideWarningFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(overrideWarningFeatureClrId);
                    if (overrideWarningFeatureManager.GetConfigRestrictionMessage().Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(overrideWarningFeatureClrId, overrideWarningFeatureManager.GetConfigRestrictionMessage());
                    }
                    else if (overrideWarningFeatureManager.GetCbrMessage().Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(overrideWarningFeatureClrId, overrideWarningFeatureManager.GetCbrMessage());
                    }
                    else
                    {
                        return "";
                    }
                case FeatureEnum.CBR_SUMMARY_FEATURE_EARTH_SMART_OVERRIDE_PRINT_ALL:
                    // The override-print-all entry reads the error-handling feature, with the same
                    // order: configuration restriction message first, then CBR message.
                    FeatureIdentifierClr overridePrintAllFeatureClrId = new FeatureIdentifierClr(FeatureEnum.ERROR_HANDLING);
                    IOptionFeatureManager overridePrintAllFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(overridePrintAllFeatureClrId);
                    if (overridePrintAllFeatureManager.GetConfigRestrictionMessage().Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(overridePrintAllFeatureClrId, overridePrintAllFeatureManager.GetConfigRestrictionMessage());
                    }
                    else if (overridePrintAllFeatureManager.GetCbrMessage().Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(overridePrintAllFeatureClrId, overridePrintAllFeatureManager.GetCbrMessage());
                    }
                    else
                    {
                        return "";
                    }
                case FeatureEnum.CBR_SUMMARY_FEATURE_EARTH_SMART_JOB_DEFAULTS:
                    FeatureIdentifierClr jobDefaultsFeatureClrId = new FeatureIdentifierClr(FeatureEnum.JOB_DEFAULTS_SAVE_SETTINGS_FOR_LATER);
                    IOptionFeatureManager jobDefaultsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(jobDefaultsFeatureClrId);
                    OptionWithStateCS jobDefaultsOption1Sided = jobDefaultsFeatureManager.GetOptionWithStateForValue(ValueEnum.JOB_DEFAULTS_SETTINGS_SAVED);
                    // If the plain "settings saved" option is not available, the option saved for
                    // an authenticated user is used, and its messages are checked in the same
                    // info-then-CBR order.
                    if (jobDefaultsOption1Sided == null)
                    {
                        jobDefaultsOption1Sided = jobDefaultsFeatureManager.GetOptionWithStateForValue(ValueEnum.JOB_DEFAULTS_SETTINGS_SAVED_FOR_AUTHENTICATED_USER);
                    }
                    if (jobDefaultsOption1Sided.InfoBtnMsg.Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(jobDefaultsFeatureClrId, jobDefaultsOption1Sided.InfoBtnMsg);
                    }
                    else if (jobDefaultsOption1Sided.CbrBtnMsg.Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(jobDefaultsFeatureClrId, jobDefaultsOption1Sided.CbrBtnMsg);
                    }
                    else
                    {
                        return "";
                    }
                case (FeatureEnum.CBR_SUMMARY_ENERGY_LABEL):
                    // The energy label entry follows the feature-level pattern: configuration
                    // restriction message first, then CBR message, then an empty string.
                    FeatureIdentifierClr energyLabelFeatureIdentifier = new FeatureIdentifierClr(FeatureEnum.ENERGY_LABEL);
                    IOptionFeatureManager energyLabelFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(energyLabelFeatureIdentifier);
                    if (energyLabelFeatureManager.GetConfigRestrictionMessage().Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(energyLabelFeatureIdentifier, energyLabelFeatureManager.GetConfigRestrictionMessage());
                    }
                    else if (energyLabelFeatureManager.GetCbrMessage().Length > 0)
                    {
                        return _uiServices.GetRestrictionSummaryUtility().GetLocalizedInfoButtonDisplayString(energyLabelFeatureIdentifier, energyLabelFeatureManager.GetCbrMessage());
                    }
                    else
                    {
                        return "";
                    }
                default:
                    // Any entry without a mapped source feature shows no restriction message.
                    return "";
            }
        }
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // No source data is consumed and success is always reported, so integration never
            // fails because of this handler.
            return true;
        }

        public bool TakeAction(ActionData actionData)
        {
            // The incoming actionData is not read. Every open-summary request becomes a fresh
            // open-dialog request for the same dialog id, sent back through the same action
            // center.
            ActionData actionDataOpenDialog = new ActionData();
            actionDataOpenDialog.Request = Obrefen.Printers.Extensions.Common.Data.ActionRequest.OPEN_DIALOG;
            actionDataOpenDialog.Dialog = "cbr-summary-dialog";
            _uiServices.GetActionCenter().TakeAction(actionDataOpenDialog);
            return true;
        }

        /// <summary>
        /// There is nothing to release, and the action-taker registration made in the constructor
        /// is not removed here.
        /// </summary>
        public void Dispose() { }
    }
}
