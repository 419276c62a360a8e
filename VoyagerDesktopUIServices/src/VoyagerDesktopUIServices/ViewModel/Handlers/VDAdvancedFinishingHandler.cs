/*
 * Adapts the shared advanced-finishing handler to the desktop UI. Once IntegrateSourceData gets
 * past its checks, the handler is registered as listener for seven finishing dialogs, as action
 * taker for finishing-selection preparation and as handler for three string requests. Opening a
 * dialog switches the UI finishing option to the matching mode. For the multi-finishing dialogs it
 * also suspends core value-change registration, which is restored when the dialog closes. The pad
 * and two-sided-trimmer dialogs set a flag on opening and clear it on closing, and an OK on the
 * pad dialog clamps pad copies to the imposition maximum and raises alerts.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using VoyagerDesktopUIServices.TextResources;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    public class VDAdvancedFinishingHandler : AdvancedFinishingHandlerBase, IVDDialogListener, IActionTaker, IStringRequestHandler
    {
        /// <summary>
        /// Holds the same object as _uiServices, seen through the desktop-specific interface. It is
        /// used for the dialog listener and action-taker registrations.
        /// </summary>
        private IVDUIServices _vdUIServices;
        
        //Uses UI Services as opposed to IUIServices to access VD functionality
        public VDAdvancedFinishingHandler(IUIServices uiServices) : base (uiServices)
        {
            // The as-cast yields null when the passed services do not implement IVDUIServices. The
            // assert flags that case, and later registrations through _vdUIServices depend on the
            // field being set.
            _vdUIServices = uiServices as IVDUIServices;
            ObrefenDebug.Assert(_vdUIServices != null, "");
        }

        protected override void ProcessMultiFinishingSelection()
        {
            // The execution context is tagged with the fold feature's display string, or an empty
            // string when there is no fold manager. It spans both the base processing and the fold
            // adjustment below.
            using (new ObrefenExecutionContext(ExecutionContextEnum.DESKTOP_UI_FINISHING, "{0}", _foldFeatureManager != null ? _foldFeatureManager.GetFeature().DisplayString : ""
                , ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                base.ProcessMultiFinishingSelection();

                //For Finishing UI revamp
                if (_foldFeatureManager != null)
                {
                    // After the base selection, fold keeps its value only for the four saddle
                    // single-sheet edge values. Any other fold value, including one the base step
                    // just set, is reset to NONE.
                    switch (_foldFeatureManager.GetCurrentValue())
                    {
                        case ValueEnum.E_VALUE_SADDLE_SINGLE_SHEET_EDGE_LTOR_CW:
                        case ValueEnum.E_VALUE_SADDLE_SINGLE_SHEET_EDGE_RTOL_CW:
                        case ValueEnum.E_VALUE_SADDLE_SINGLE_SHEET_LONG_EDGE_LTOR_CW:
                        case ValueEnum.E_VALUE_SADDLE_SINGLE_SHEET_LONG_EDGE_RTOL_CW:
                            break;
                        default:
                            _foldFeatureManager.SetCurrentValue(ValueEnum.E_VALUE_NONE);
                            break;
                    }
                }
            }
        }

        //2 Core features use this function which places Unspecified into an unexpected spot.
        protected override ValueEnum GetUnspecifiedValueForFeature(IOptionFeatureManager featureManager)
        {
            // FEAT_NUMBER_OF_SETS and FEAT_2_SIDED_TRIMMING each map to a fixed unspecified value,
            // while every other feature takes the base result.
            if (featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_NUMBER_OF_SETS)
            {
                return ValueEnum.E_VALUE_TWO_PERF_UNSPECIFIED_DFA;
            }

            if (featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_2_SIDED_TRIMMING)
            {
                return ValueEnum.E_VALUE_X_FOLD_UNSPECIFIED_DFA;
            }

            return base.GetUnspecifiedValueForFeature(featureManager);
        }

        #region IVDDialogListener methods

        /// <summary>
        /// Applies an OK on the pad-creation dialog. When number of sets is not PAD, the only
        /// change is to move a UI mode that is still on pad printing creation back to finishing
        /// creation.
        /// </summary>
        private void ProcessPadCreationDialogClosing()
        {
            IOptionFeatureManager numberOfSetsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_NUMBER_OF_SETS));
            if (numberOfSetsFeatureManager.GetCurrentValue() != ValueEnum.E_VALUE_PAD)
            {
                if(_uiFeatureManager.GetCurrentValue() == ValueEnum.E_VALUE_PAD_PRINTING_CREATION)
                {
                    _uiFeatureManager.SetCurrentValue(ValueEnum.E_VALUE_FINISHING_CREATION);
                }
                return;
            }

            IIntegerFeatureManager impositionFeatureManager = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_SPLIT_IMPOSITION_COLLATIONS));
            // Item2 of the imposition capabilities serves as the upper bound for the product of
            // pad copies and lines per pad.
            int maximumSetsCapability = impositionFeatureManager.GetCapabilities().Item2;

            IIntegerFeatureManager padCopiesFeatureManager = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_PADDING, FeatureEnum.FEAT_DF_PADDING_COPIES));
            int numSets = padCopiesFeatureManager.GetCurrentValue();

            IIntegerFeatureManager padLinesFeatureManager = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_PADDING, FeatureEnum.FEAT_DF_PADDING_LINES));
            // Lines per pad stays null unless the padding-lines feature is specified, so an
            // unspecified value skips both the clamp and the FEAT_PADS update.
            int? linesPerPad = null;

            // Clamp to maximum value, and open alert if necessary - only necessary if sets multiply with pad lines to exceed maximum.
            if (padLinesFeatureManager.IsSpecified())
            {
                linesPerPad = padLinesFeatureManager.GetCurrentValue();
            }
            if (linesPerPad != null)
            {
                // Integer division brings the product back within the bound. For example, with a
                // maximum of 1000, 50 lines and 25 copies the product is 1250, so copies become
                // 1000 / 50 = 20 and the number-of-pads alert opens.
                if (linesPerPad.Value * numSets > maximumSetsCapability)
                {
                    numSets = maximumSetsCapability / linesPerPad.Value;
                    padCopiesFeatureManager.SetCurrentValue(numSets);

                    ActionData actionData = new ActionData();
                    actionData.Dialog = "number-of-pads-alert";
                    actionData.Request = ActionRequest.OPEN_DIALOG;

                    _uiServices.GetActionCenter().TakeAction(actionData);
                }
            }

            if (linesPerPad != null)
            {
                IIntegerFeatureManager padmanager = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_PADS));

                if (padmanager != null && padmanager.IsSupported())
                {
                    // The specified flag is read before the write and put back after it, so
                    // copying lines per pad into FEAT_PADS leaves its specified state as it was.
                    bool isSpecified = padmanager.IsSpecified();
                    padmanager.SetCurrentValue(linesPerPad.Value);
                    padmanager.SetIsSpecified(isSpecified);
                }
            }

            // The pad-printing alert is requested on every OK with PAD selected. It uses a
            // conditional open request, unlike the plain open used for the number-of-pads alert.
            ActionData actionData2 = new ActionData();
            actionData2.Dialog = "pad-printing-alert";
            actionData2.Request = ActionRequest.OPEN_CONDITIONAL_DIALOG;

            _uiServices.GetActionCenter().TakeAction(actionData2);
        }
        
        /// <summary>
        /// When the base integration returns false, registration still goes ahead, but only if both
        /// the number-of-sets and the two-sided-trimming managers exist. A true base result skips
        /// those checks, and every path that reaches the registrations returns true.
        /// </summary>
        public override bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            if(!base.IntegrateSourceData(sourceDataIntegrator, featureManagerProvider))
            {
                // Pad Printing customization
                IOptionFeatureManager numberOfSetsFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_NUMBER_OF_SETS));
                if (numberOfSetsFeatureManager == null)
                {
                    return false; // abort registration
                }

                IOptionFeatureManager twoSidedTrimmingFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_2_SIDED_TRIMMING));
                if (twoSidedTrimmingFeatureManager == null)
                {
                    return false; // abort registration
                }
            }
     
            // layout-booklet-creation-dialog is registered here too, but among the listener
            // methods only AdjustDialogDataPriorToOpening has a case for it.
            _vdUIServices.GetDialogManager().AddDialogListener("advanced-multi-finishing-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("pad-advanced-multi-finishing-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("booklet-creation-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("pad-creation-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("two-sided-trimmer-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("trimmer-advanced-multi-finishing-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("layout-booklet-creation-dialog", this);

            _vdUIServices.GetActionCenter().RegisterActionTaker(ActionRequest.PREP_FOR_FINISHING_SELECTION, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.FINISHING, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.NUMBER_OF_PADS_ALERT, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.PAD_COPIES_FORMAT, this);

            return true;
        }



        public bool DialogIsOpening(string dialogId)
        {
            // True is returned for every id, so opening is never refused; ids without a case, such
            // as layout-booklet-creation-dialog, change nothing here.
            switch (dialogId)
            {
                case "advanced-multi-finishing-dialog":
                case "pad-advanced-multi-finishing-dialog":
                case "trimmer-advanced-multi-finishing-dialog":
                    //Initialize UI Features
                    if (_coilPunchFeatureManager != null && _coilPunchFeatureManager.GetCurrentValue() != ValueEnum.E_VALUE_NONE)
                    {
                        _coilPunchFeatureManager.SetCurrentValue(ValueEnum.E_VALUE_NONE);
                    }

                    //Get values and register for current value changes
                    UnregisterCoreFeaturesForCurrentValueChanges();
                    // Core features stay unregistered for value changes while the dialog is open.
                    // The matching RegisterCoreFeaturesForCurrentValueChanges call is made in
                    // DialogIsClosing for the same three ids.
                    if (_multiFinishingHandler != null)
                    {
                        _multiFinishingHandler.InitializeUIFeatures();
                    }

                    // The UI mode is written only when it differs, as in the booklet branch.
                    if (_uiFeatureManager.GetCurrentValue() != ValueEnum.E_VALUE_ADVANCED_MULTI_FINISHING)
                    {
                        _uiFeatureManager.SetCurrentValue(ValueEnum.E_VALUE_ADVANCED_MULTI_FINISHING);
                    }
                    break;

                case "booklet-creation-dialog":
                    if (_uiFeatureManager.GetCurrentValue() != ValueEnum.E_VALUE_BOOKLET_CREATION)
                    {
                        _uiFeatureManager.SetCurrentValue(ValueEnum.E_VALUE_BOOKLET_CREATION);
                    }
                    break;

                case "pad-creation-dialog":
                    //Set Flag for pad printing
                    SetPadPrintingFlag(true);
                    // The pad-printing flag is set before the pad UI feature is derived from the
                    // core features. DialogIsClosing clears the flag whether the dialog ended with
                    // OK or not.
                    if (_uiPadFinishingFeatureManager != null)
                    {
                        _uiPadFinishingFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiPadFinishingFeatureManager));
                    }
                    break;

                case "two-sided-trimmer-dialog":
                    //Set Flag for two sided trimmer
                    SetTwoSidedTrimmerFlag(true);
                    // Same pattern as the pad branch: the flag is set first and is cleared in
                    // DialogIsClosing on any close.
                    if (_uiTwoSidedTrimmerFeatureManager != null)
                    {
                        _uiTwoSidedTrimmerFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiTwoSidedTrimmerFeatureManager));
                    }
                    break;

            }

            return true;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
            // For both booklet dialogs, the UNITS button is dropped when neither the saddle-fold
            // nor the side-stitch custom size units feature is supported.
            if (dialogId == "booklet-creation-dialog" || dialogId == "layout-booklet-creation-dialog")
            {
                FeatureIdentifierClr saddleCustomSizeUnitsFeature = new FeatureIdentifierClr(
                    FeatureEnum.FEAT_OBREFEN_BOOKLET_PRODUCTION, 
                    FeatureEnum.FEAT_SADDLE_FOLD_SINGLE_SHEET_SETUP, 
                    FeatureEnum.FEAT_CUSTOM_SIZE_UNITS);

                FeatureIdentifierClr sideStitchCustomSizeUnitsFeature = new FeatureIdentifierClr(
                    FeatureEnum.FEAT_OBREFEN_BOOKLET_PRODUCTION, 
                    FeatureEnum.FEAT_STAPLES, 
                    FeatureEnum.FEAT_ST_CUSTOM_SIZE_UNITS);

                if (!_uiServices.GetFeatureManagerProvider().IsSupported(saddleCustomSizeUnitsFeature)
                    && !_uiServices.GetFeatureManagerProvider().IsSupported(sideStitchCustomSizeUnitsFeature))
                {
                    foreach (DialogButton button in data.Buttons)
                    {
                        if (button.Type == DialogButton.DialogButtonType.UNITS)
                        {
                            // Only the first UNITS button is removed, and returning right after
                            // Remove keeps the loop from advancing over the changed collection.
                            data.Buttons.Remove(button);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// OK is never blocked; the changes are applied in DialogIsClosing.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {
            return true;
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        public void DialogIsClosing(string dialogId, bool isOk)
        {
            // The booklet and multi-finishing closes push the UI feature to the data model
            // whatever isOk is. The multi-finishing close then lets the multi-finishing handler
            // revert its values and re-registers the core features, while pad processing runs only
            // on OK.
            switch (dialogId)
            {
                case "booklet-creation-dialog":
                    UpdateUiFeatureInDataModel();
                    break;

                case "advanced-multi-finishing-dialog":
                case "pad-advanced-multi-finishing-dialog":
                case "trimmer-advanced-multi-finishing-dialog":
                    UpdateUiFeatureInDataModel();
                    //Revert values back to core and unregister for current value changes
                    if (_multiFinishingHandler != null)
                    {
                        _multiFinishingHandler.DialogIsClosing();
                    }
                    RegisterCoreFeaturesForCurrentValueChanges();
                    break;

                case "pad-creation-dialog":
                    if (isOk)
                    {
                        ProcessPadCreationDialogClosing();
                    }

                    //Reset pad printing flag to default
                    SetPadPrintingFlag(false);
                    break;

                case "two-sided-trimmer-dialog":                    
                    //Reset two sided trimming flag to default
                    SetTwoSidedTrimmerFlag(false);
                    break;
            }
        }

        public string CalculateDialogToDisplay(string dialogId)
        {
            // Calling this always throws NotImplementedException.
            throw new System.NotImplementedException("Not expecting VDAdvancedFinishingHandler to handle CalculateDialogToDisplay");
        }

        #endregion

        #region IActionTaker

        public bool TakeAction(ActionData actionData)
        {
            // The string form of the action parameter names the finishing feature about to be
            // selected, and all other finishing features are cleared while that one is kept. An
            // unknown name asserts and clears nothing, and true is returned for every request.
            switch (actionData.Request)
            {
                case ActionRequest.PREP_FOR_FINISHING_SELECTION:

                    switch (actionData.Param.ToString())
                    {
                        case "FEAT_FINISHING_1_STAPLE":
                            ClearAllFinishingFeaturesExceptFor(_1StapleFeatureManager);
                            break;
                        case "FEAT_FINISHING_2_STAPLES":
                            ClearAllFinishingFeaturesExceptFor(_2StapleFeatureManager);
                            break;
                        case "FEAT_FINISHING_4_STAPLES":
                            ClearAllFinishingFeaturesExceptFor(_4StapleFeatureManager);
                            break;
                        case "FEAT_FINISHING_CENTER_STAPLE":
                            ClearAllFinishingFeaturesExceptFor(_centerStapleFeatureManager);
                            break;
                        case "FEAT_FINISHING_FOLD":
                            ClearAllFinishingFeaturesExceptFor(_foldFeatureManager);
                            break;
                        case "FEAT_FINISHING_2_HOLE_PUNCH":
                            ClearAllFinishingFeaturesExceptFor(_2PunchFeatureManager);
                            break;
                        case "FEAT_FINISHING_3_HOLE_PUNCH":
                            ClearAllFinishingFeaturesExceptFor(_3PunchFeatureManager);
                            break;
                        case "FEAT_FINISHING_4_HOLE_PUNCH":
                            ClearAllFinishingFeaturesExceptFor(_4PunchFeatureManager);
                            break;
                        case "FEAT_FINISHING_COIL_PUNCH":
                            ClearAllFinishingFeaturesExceptFor(_coilPunchFeatureManager);
                            break;
                        case "FEAT_FINISHINGS_CUSTOM":
                            ClearAllFinishingFeaturesExceptFor(_dfaFinishingFeatureManager);
                            break;
                        default:
                            ObrefenDebug.Assert(false, "Unexpected feature param on action PREP_FOR_FINISHING_SELECTION: " + actionData.Param?.ToString());
                            break;
                    }
                    break;
            }
            return true;
        }

        #endregion
    }


}
