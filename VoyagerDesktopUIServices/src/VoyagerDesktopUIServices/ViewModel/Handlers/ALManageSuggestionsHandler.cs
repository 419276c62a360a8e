/*
 * Keeps the two adaptive-learning toggles on the "al-manage-suggestions-dialog" in step with the
 * "TrackUserData" user property. IntegrateSourceData reads the property and sets the repeated and
 * complex setting features to match. DialogIsOpening records the toggle states, and UserClickedOk
 * maps the new states to one of four property strings, storing it only if a toggle changed. Unlike
 * ALHandler, it touches neither the tracking file nor telemetry.
 */
namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    using System;

    using Microsoft.Samples.Printing.PrinterExtension.Types;

    using VoyagerDesktopUIServices.ViewModel.Interfaces;

    using Obrefen.Printers.Extensions.Common.Interfaces;
    using Obrefen.Printers.Extensions.Common.Model.Interfaces;
    using Obrefen.Printers.Extensions.Common.Utility;
    using Obrefen.Printers.Extensions.Common.ViewModel;


    using static ObbeNo.DataModelIdsClr;

    public class ALManageSuggestionsHandler: IUIHandler, IVDDialogListener
    {
        private IVDUIServices _uiServices;

        private IPrinterPropertyBag _userProperties;

        /// <summary>
        /// Toggle snapshots taken when the dialog opens; both start as true, matching the "both
        /// enabled" default.
        /// </summary>
        private bool _bOldRepeatedJobCheckDataValue;
        
        private bool _bOldComplexJobCheckDataValue;

        /// <summary>
        /// Cached during IntegrateSourceData; the dialog callbacks fetch fresh managers from the
        /// provider instead of using these fields.
        /// </summary>
        private IOptionFeatureManager _oALRepeatedSettingFeatureManager;
        private IOptionFeatureManager _oALComplexSettingFeatureManager;

        public ALManageSuggestionsHandler(IVDUIServices uiService, IPrinterPropertyBag userProperties)
        {
            this._uiServices = uiService;
            _userProperties = userProperties;
            _bOldRepeatedJobCheckDataValue = _bOldComplexJobCheckDataValue = true;
			// Routes this dialog's open and OK events to DialogIsOpening and UserClickedOk.
			this._uiServices.GetDialogManager().AddDialogListener("al-manage-suggestions-dialog", this);
            
        }

        #region IUIHandler

        /// <summary>
        /// Sets the initial toggle values from the stored property. Nothing is changed unless both
        /// setting features exist and are supported. Always returns true.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator,
                                        IFeatureManagerProvider featureManagerProvider)
        {
            #region read user settings
            String valueStr = null;

            if (_userProperties != null)
            {
                try
                {
                    // If the read throws or returns null, valueStr stays null and the final else
                    // enables both toggles.
                    valueStr = _userProperties.GetString("TrackUserData");
                }
                catch (Exception)
                {
                }
            }
            #endregion read user settings

            #region AL Settings

            // Get the current setting for the alrepeatedsetting
            CoreInterop.FeatureIdentifierClr alRepeatedSettingFeatureIdClr = new CoreInterop.FeatureIdentifierClr(
                                                                                            FeatureEnum.FID_ALREPEATEDSETTING);
            _oALRepeatedSettingFeatureManager = featureManagerProvider.GetOptionFeatureManager(alRepeatedSettingFeatureIdClr);

            // Get the current setting for the alcomplexsetting
            CoreInterop.FeatureIdentifierClr alComplexSettingFeatureIdClr = new CoreInterop.FeatureIdentifierClr(
                                                                                            FeatureEnum.FID_ALCOMPLEXSETTING);
            _oALComplexSettingFeatureManager = featureManagerProvider.GetOptionFeatureManager(alComplexSettingFeatureIdClr);


            // Set the initial Toggle button based on DataVlaueEnum
            if (_oALRepeatedSettingFeatureManager != null && _oALRepeatedSettingFeatureManager.IsSupported() &&
                _oALComplexSettingFeatureManager != null && _oALComplexSettingFeatureManager.IsSupported())
            {
                // Example: "ONLY_REPEATED_SETTINGS_ENABLED" leaves complex disabled and repeated
                // enabled; any unrecognized text, including "BOTH_SETTINGS_ENABLED", enables both.
                if (valueStr == "BOTH_SETTINGS_DISABLED")
                {
                    _oALRepeatedSettingFeatureManager.SetCurrentValue(ValueEnum.ALRepetitiveSettingVal_Disabled);
                    _oALComplexSettingFeatureManager.SetCurrentValue(ValueEnum.ALComplexSettingVal_Disabled);
                }
                else if (valueStr == "ONLY_COMPLEX_SETTINGS_ENABLED")
                {
                    _oALComplexSettingFeatureManager.SetCurrentValue(ValueEnum.ALComplexSettingVal_Enabled);
                    _oALRepeatedSettingFeatureManager.SetCurrentValue(ValueEnum.ALRepetitiveSettingVal_Disabled);
                }
                else if (valueStr == "ONLY_REPEATED_SETTINGS_ENABLED")
                {
                    _oALComplexSettingFeatureManager.SetCurrentValue(ValueEnum.ALComplexSettingVal_Disabled);
                    _oALRepeatedSettingFeatureManager.SetCurrentValue(ValueEnum.ALRepetitiveSettingVal_Enabled);
                }
                else
                {
                    _oALComplexSettingFeatureManager.SetCurrentValue(ValueEnum.ALComplexSettingVal_Enabled);
					_oALRepeatedSettingFeatureManager.SetCurrentValue(ValueEnum.ALRepetitiveSettingVal_Enabled);
                }
            }


            #endregion AL Setting

            return true;
        }

        public void Dispose()
        {
        }

        #endregion IUIHandler

        #region IVDDialogListener Implementation

        /// <summary>
        /// Records the toggle states at open time so UserClickedOk can tell whether the user
        /// changed anything.
        /// </summary>
        public bool DialogIsOpening(string dialogId)
        {
            if (dialogId == "al-manage-suggestions-dialog")
            {
                // get the list of job-check settings
                IOptionFeatureManager AdaptiveLearningFeatureMngr_RepeatedJob =
                                        _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_ALREPEATEDSETTING));

                ValueEnum rptCheckDataValue = AdaptiveLearningFeatureMngr_RepeatedJob.GetCurrentValue();
                _bOldRepeatedJobCheckDataValue = rptCheckDataValue == ValueEnum.ALRepetitiveSettingVal_Enabled ? true : false;

                // get the list of job-check settings
                IOptionFeatureManager AdaptiveLearningFeatureMngr_ComplexJob =
                                        _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_ALCOMPLEXSETTING));

                ValueEnum cxCheckDataValue = AdaptiveLearningFeatureMngr_ComplexJob.GetCurrentValue();
                _bOldComplexJobCheckDataValue = cxCheckDataValue == ValueEnum.ALComplexSettingVal_Enabled ? true : false;
            }
            return true;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, VoyagerDesktopUIServices.ViewModel.Data.DialogData data)
        {
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        /// <summary>
        /// Reads both toggles, maps them to a property string and writes it only when one differs
        /// from the open-time snapshot. Returns true in every path.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {

            if (dialogId == "al-manage-suggestions-dialog")
            {
                #region get the value from UI and compare it with old values
                // get the list of job-check settings
                IOptionFeatureManager AdaptiveLearningFeatureMngr_RepeatedJob =
                                        _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_ALREPEATEDSETTING));

                ValueEnum rptCheckDataValue = AdaptiveLearningFeatureMngr_RepeatedJob.GetCurrentValue();
                bool bNewRepeatedJobCheckDataValue = rptCheckDataValue == ValueEnum.ALRepetitiveSettingVal_Enabled ? true : false;

                // get the list of job-check settings
                IOptionFeatureManager AdaptiveLearningFeatureMngr_ComplexJob =
                                        _uiServices.GetFeatureManagerProvider()
                                            .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FID_ALCOMPLEXSETTING));

                ValueEnum cxCheckDataValue = AdaptiveLearningFeatureMngr_ComplexJob.GetCurrentValue();
                bool bNewComplexJobCheckDataValue = cxCheckDataValue == ValueEnum.ALComplexSettingVal_Enabled ? true : false;



                String valueStr = null;

                // Example: repeated on and complex off gives "ONLY_REPEATED_SETTINGS_ENABLED";
                // both on gives "BOTH_SETTINGS_ENABLED".
                if (bNewRepeatedJobCheckDataValue == true || bNewComplexJobCheckDataValue == true)
                {
                    valueStr = "BOTH_SETTINGS_ENABLED";

                    if (bNewRepeatedJobCheckDataValue == false)
                    {
                        valueStr = "ONLY_COMPLEX_SETTINGS_ENABLED";
                    }
                    else if (bNewComplexJobCheckDataValue == false)
                    {
                        valueStr = "ONLY_REPEATED_SETTINGS_ENABLED";
                    }
                }
                else
                {
                    valueStr = "BOTH_SETTINGS_DISABLED";
                }

                // Example: both toggles enabled at open and at OK return here, leaving the stored
                // property untouched.
                if (_bOldRepeatedJobCheckDataValue == bNewRepeatedJobCheckDataValue &&
                    _bOldComplexJobCheckDataValue == bNewComplexJobCheckDataValue)
                {
                    // nothing has changed. so no need to store the updated value
                    return true;
                }

                #endregion get the value from UI and compare it with old values

                if (_userProperties != null)
                {
                    try
                    {
                        // A failing write is swallowed without retry, so the old property value
                        // remains.
                        _userProperties.SetString("TrackUserData", valueStr);
                    }
                    catch (Exception)
                    {
                    }
                }


            }

            return true;
        }

        public void DialogIsClosing(string dialogId, bool isOk)
        {
        }

        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }

        #endregion  IVDDialogListener Implementation


    }
}
