/*
 * Connects the shared basic finishing handler to the desktop dialog manager, action center and
 * string requests. Once the base integration succeeds, it listens to three dialogs, takes the
 * PREP_FOR_FINISHING_SELECTION action and handles FINISHING string requests. While the
 * multi-finishing dialog is open, core feature change notifications are unregistered. They are
 * registered again when that dialog closes, after the UI feature is updated in the data model. The
 * booklet dialogs lose their UNITS button when neither booklet feature is supported.
 */
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

using CoreInterop;
using ObbeNo;
using System.Windows;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class VDBasicFinishingHandler : BasicFinishingHandlerBase, IVDDialogListener, IActionTaker
    {
        private IVDUIServices _vdUIServices = null;
        /// <summary>
        /// The services object must also implement IVDUIServices: the as-cast yields null otherwise
        /// and the assert reports it. The dialog manager and action center calls in
        /// IntegrateSourceData go through this field.
        /// </summary>
        public VDBasicFinishingHandler(IUIServices uiServices) : base(uiServices)
        {
            _vdUIServices = uiServices as IVDUIServices;
            ObrefenDebug.Assert(_vdUIServices != null, "");
        }

        public override bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // Nothing is registered when the base integration fails, so the handler then gets no
            // dialog, action or string callbacks.
            if (!base.IntegrateSourceData(sourceDataIntegrator, featureManagerProvider))
                return false;

            // Based on current/extra code rules, we need this handler to never return false
            _needsToExist = true;

            // The same instance is listener for these three dialog ids, action taker and FINISHING
            // string handler.
            _vdUIServices.GetDialogManager().AddDialogListener("multi-finishing-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("booklet-creation-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("layout-booklet-creation-dialog", this);
            _vdUIServices.GetActionCenter().RegisterActionTaker(ActionRequest.PREP_FOR_FINISHING_SELECTION, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.FINISHING, this);
            return true;
        }


        public bool DialogIsOpening(string dialogId)
        {
            // Core change notifications stay off while the multi-finishing dialog is open and are
            // turned back on in DialogIsClosing for the same id. True is returned for every dialog
            // id.
            if (dialogId == "multi-finishing-dialog")
            {                
                UnregisterCoreFeaturesForCurrentValueChanges();                
            }
            else if (dialogId == "booklet-creation-dialog")
            {

            }
            return true;
        }
        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
            // The UNITS button is dropped only when neither the booklet making management option
            // nor the booklet cover layout feature is supported. The first match is removed and
            // the method returns at once, so the loop never goes on over the changed list.
            if (dialogId == "booklet-creation-dialog" || dialogId == "layout-booklet-creation-dialog")
            {
                FeatureIdentifierClr bookletMakingAdvFeature =
                    new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEAT_BOOKLET_CREATION, DataModelIdsClr.FeatureEnum.FEAT_BOOKLETMAKING, DataModelIdsClr.FeatureEnum.FEAT_BMGMTOPTION);
                FeatureIdentifierClr bookletLayoutFeature =
                    new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FEAT_BOOKLET_CREATION, DataModelIdsClr.FeatureEnum.FEAT_UL_BOOKLET_LAYOUT, DataModelIdsClr.FeatureEnum.FEAT_ULBM_COVER_LAYOUT);
                if (!_uiServices.GetFeatureManagerProvider().IsSupported(bookletMakingAdvFeature)
                    && !_uiServices.GetFeatureManagerProvider().IsSupported(bookletLayoutFeature))
                {

                    foreach (var btn in data.Buttons)
                    {
                        if (btn.Type == DialogButton.DialogButtonType.UNITS)
                        {
                            data.Buttons.Remove(btn);
                            return;
                        }
                    }
                }   
            }
        }

        public bool UserClickedOk(string dialogId)
        {
            // Commit all changes
            return true;
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        public void DialogIsClosing(string dialogId, bool isOk)
        {
            // This runs whether the dialog closed with OK or cancel. For the multi-finishing
            // dialog the UI feature is updated before notifications are registered again, pairing
            // the unregister in DialogIsOpening.
            if (dialogId == "booklet-creation-dialog")
            {
                UpdateUiFeatureInDataModel();
            }
            else if (dialogId == "multi-finishing-dialog")
            {
                UpdateUiFeatureInDataModel();
                RegisterCoreFeaturesForCurrentValueChanges();
            }
        }

        /// <summary>
        /// Callers must not route this request here; it always throws.
        /// </summary>
        public string CalculateDialogToDisplay(string dialogId)
        {
            throw new NotImplementedException("Not expecting VDBasicFinishingHandler to handle CalculateDialogToDisplay");
        }

        public bool TakeAction(ActionData actionData)
        {
            // Only FEAT_FINISHING_FOLD is expected as the param, and it is passed on with the fold
            // feature manager and both flags false. Any other param trips a debug assert, and true
            // is returned in every case.
            if (actionData.Request == ActionRequest.PREP_FOR_FINISHING_SELECTION)
            {
                var feature = actionData.Param.ToString();
                if (feature == "FEAT_FINISHING_FOLD")
                {
                    ClearAllFinishingFeaturesExceptFor(_foldFeatureManager, false, false);
                }
                else
                {
                    ObrefenDebug.Assert(false, "Unexpected feature param on action PREP_FOR_FINISHING_SELECTION: " + actionData.Param?.ToString());
                }
            }
            return true;
        }
    }
}
