/*
 * Collects a string typed by the user and adds it as a new user-defined option on an option
 * feature. A GET_CUSTOM_VALUE action supplies the target feature identifier. TakeAction stores
 * that identifier, resets the limits and the shared string feature, then asks the action center to
 * open "custom-value-dialog". When that dialog closes with OK, the string held in the shared
 * custom-value feature becomes a user-defined option of the target, in the non-job context when
 * one exists, and is made its current value. IntegrateSourceData must run before the first action,
 * because it fills the string feature reference that InitializeDataContext and DialogIsClosing
 * both dereference.
 */
using System;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Data;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Utility;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class CustomValueHandler : IUIHandler, IDisposable, IVDDialogListener, IActionTaker, ICustomValueService
    {
        IVDUIServices _uiServices;
        int maxCharacters;
        String validCharacters;
        /// <summary>
        /// Target option feature taken from the latest GET_CUSTOM_VALUE action. It is read when the
        /// dialog is prepared and when it closes, and it is disposed by Dispose.
        /// </summary>
        FeatureIdentifierClr currentFeature;

        FeatureIdentifierClr _customValueFeature = new FeatureIdentifierClr(FeatureEnum.UserCustomValue);
        /// <summary>
        /// Holds the text the user types in the dialog. It stays null until IntegrateSourceData
        /// runs, and Dispose disposes and clears it.
        /// </summary>
        StringFeatureRefClr _customValueFeatureRef;

        public CustomValueHandler(IVDUIServices uiServices)
        {
            _uiServices = uiServices;
            // Registering under the same id that TakeAction opens routes this dialog's open, OK
            // and close callbacks back to this handler.
            _uiServices.GetDialogManager().AddDialogListener("custom-value-dialog", this);
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.GET_CUSTOM_VALUE, this);
        }

        /// <summary>
        /// Initialize the data model for the custom value dialog used in custom folder size, attribute level one text, and
        /// attribute level two text.
        /// </summary>
        private void InitializeDataContext()
        {
            // Set some initial data. These can be changed by the supported value range of the current feature.
            this.MaxCharacters = 30;
            this.ValidCharacters = " 0123456789@ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz"; //initial value

            // initially it is empty
            _customValueFeatureRef.SetCurrentStringValue("");

            // Get the supported value range
            Tuple<Int32, Int32> range = new Tuple<int, int>(0, 0);

            // If the target is not an option feature, the as-cast yields null, so the defaults of
            // 30 characters and the initial character set stay in effect.
            using (OptionFeatureRefClr optionRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(currentFeature) as OptionFeatureRefClr)
            {
                if (optionRef != null)
                {
                    range = optionRef.GetSupportedValueRangeForOption();
                    // Only the upper bound of the range becomes the character limit. For example,
                    // a range of (1, 16) sets MaxCharacters to 16 and leaves the lower bound
                    // unused.
                    MaxCharacters = range.Item2;
                    this.ValidCharacters = optionRef.GetSupportedCharacters();
                }
            }
        }

        public int MaxCharacters
        {
            get
            {
                return maxCharacters;
            }
            set
            {
                maxCharacters = value;
            }
        }
        public string ValidCharacters
        {
            get
            {
                return validCharacters;
            }
            set
            {
                validCharacters = value;
            }
        }
        public Boolean IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            sourceDataIntegrator.AddStringFeatureAsSupported(
                _customValueFeature, "");

            // The reference comes from the provider held in _uiServices rather than the
            // featureManagerProvider argument. The as-cast leaves it null if the returned
            // reference is not a string feature.
            _customValueFeatureRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(_customValueFeature) as StringFeatureRefClr;

            return true;
        }

        #region IVDDialogListener Members

        public Boolean DialogIsOpening(String dialogId)
        {
            return true;
        }


        public void AdjustDialogDataPriorToOpening(String dialogId, DialogData data)
        {
            // Nothing to do

        }

        public Boolean UserClickedOk(String dialogId)
        {
            return true;
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(String dialogId)
        {

        }
        #endregion

        #region IUIHandler Members

        public void DialogIsClosing(string dialogId, Boolean isOk)
        {
            if (isOk == true)
            {
                FeatureIdentifierClr contextCoupler = null;
                FeatureIdentifierClr featureIdentifier = null;
                contextCoupler = _uiServices.GetContextTracker().GetNonJobContext();
                // With no non-job context, the bare target identifier is used. Otherwise, a new
                // identifier pairs that context with the target.
                if (contextCoupler == null)
                    featureIdentifier = currentFeature;
                else
                    featureIdentifier = new FeatureIdentifierClr(contextCoupler, currentFeature);

                using (OptionFeatureRefClr optionFeature = _uiServices.GetFeatureManagerProvider().GetFeatureRef(featureIdentifier) as OptionFeatureRefClr)
                {
                    // A target that is not an option feature discards the typed value without
                    // changing anything.
                    if (optionFeature == null)
                        return;
                    // The add call returns the enum value of the new option, and selecting it
                    // right away makes the custom text the target's current choice after OK.
                    ValueEnum customValueEnum = optionFeature.AddUserDefinedOptionInAllContexts(_customValueFeatureRef.GetCurrentStringValue(""));
                    optionFeature.SetCurrentOptionValue(customValueEnum);
                }
            }
        }

        #endregion

        #region IChangeable Members

        #endregion

        #region IDisplayValueTranslator

        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }

        #endregion

        #region IStringDisplayValueTranslator

        #endregion

        #region IBoolDisplayValueTranslator

        #endregion

        #region IActionTaker Members

        public Boolean TakeAction(ActionData actionData)
        {
            ObrefenDebug.Assert(actionData.Request == ActionRequest.GET_CUSTOM_VALUE);
            // A parameter that is not a FeatureIdentifierClr leaves currentFeature null, and the
            // later feature lookups then receive null.
            currentFeature = actionData.Param as FeatureIdentifierClr;

            ActionData dialogActionData = new ActionData();
            dialogActionData.Request = ActionRequest.OPEN_DIALOG;
            dialogActionData.Dialog = "custom-value-dialog";

            // Resetting the limits and clearing the string before the open request means each
            // dialog starts from fresh data for the new target.
            InitializeDataContext();
            _uiServices.GetActionCenter().TakeAction(dialogActionData);
            return true;

        }
        #endregion

        #region IDisposable Members


        /// <summary>
        /// Disposes the three held wrappers and nulls each one, so a repeated Dispose call skips
        /// them. This includes currentFeature, which arrived through an action parameter.
        /// </summary>
        public void Dispose()
        {
            if (_customValueFeatureRef != null)
            {
                _customValueFeatureRef.Dispose();
                _customValueFeatureRef = null;
            }
            if (currentFeature != null)
            {
                currentFeature.Dispose();
                currentFeature = null;
            }
            if (_customValueFeature != null)
            {
                _customValueFeature.Dispose();
                _customValueFeature = null;
            }
        }

        #endregion
    }
}
