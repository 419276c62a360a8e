/*
 * Exposes a UI-only advanced folding feature whose options mirror the core FinFold feature, except
 * that the four z-fold half sheet values collapse into a single UIAdvFolding_Disable entry.
 * IntegrateSourceData builds that option list, subscribes to value and state changes on both
 * features, listens for the two z-fold dialogs and registers a folding image handler. Core value
 * changes are copied to the UI feature through SyncUiFeatureToCoreFeatures, and UI changes are
 * copied back through UIFeature_CurrentValueChanged. The shared _syncInProgress flag keeps one
 * direction's write from starting the other. UpdateUiState recomputes the UI options' restriction
 * states whenever core option states or listened states change.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using ObbeNo;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Sits between the core FinFold feature and the derived UIAdvFolding feature, and also acts as
    /// listener for the z-fold half sheet dialogs.
    /// </summary>
    public class VDAdvancedFoldingHandler : IUIHandler, IVDDialogListener
    {
        private IUIServices _uiServices;
        private FeatureIdentifierClr _foldingFeature;
        private FeatureIdentifierClr _uiAdvFoldingFeature;
        /// <summary>
        /// Manager for the core FinFold feature; every sync and every restriction pass reads from
        /// it.
        /// </summary>
        private IOptionFeatureManager _foldingFeatureManager;
        /// <summary>
        /// Manager for the UIAdvFolding feature; it is only available after IntegrateSourceData has
        /// added that feature as supported.
        /// </summary>
        private IOptionFeatureManager _uiAdvFoldingFeatureManager;
        private IFeatureManagerProvider _featureManagerProvider;
        /// <summary>
        /// Re-entrancy guard shared by SyncUiFeatureToCoreFeatures and
        /// UIFeature_CurrentValueChanged, so one value write does not bounce back through the other
        /// handler.
        /// </summary>
        private bool _syncInProgress = false;

        public VDAdvancedFoldingHandler(IUIServices uiServices)
        {
            _uiServices = uiServices;
        }
        #region FeatureChanges
        private void UIAdvFoldingFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            SyncUiFeatureToCoreFeatures();
        }

        /// <summary>
        /// Rebuilds the UI feature's restriction overrides from the core option states. For
        /// example, if ZFoldHalfSheet_None is unrestricted and ZFold_L_To_T is restricted, the
        /// disable entry comes out unrestricted. If all four z-fold values are restricted, or none
        /// of them is present, it comes out restricted.
        /// </summary>
        private void UpdateUiState()
        {
            using (ObrefenExecutionContext xc = new ObrefenExecutionContext(
                ExecutionContextEnum.EC_FINISH_HANDLER_UPDATE, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                // Set folding state overrides here
                if (_uiAdvFoldingFeature != null)
                {
                    List<OptionWithStateCS> listok = new List<OptionWithStateCS>();
                    if (_foldingFeatureManager != null)
                    {
                        // Starts restricted; any single unrestricted z-fold value clears it, so
                        // the disable entry is available whenever at least one z-fold variant is.
                        bool restrictUIDisabled = true;
                        // Read from core folding immediate states,
                        List<OptionWithStateCS> coreStates = _foldingFeatureManager.GetOptionsWithState();
                        // put all that whose option restricted flags are false into the UI advanced folding list and
                        // figure out value restricted for it.
                        foreach (OptionWithStateCS option in coreStates)
                        {
                            if (option.Value == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None
                                || option.Value == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None_OversizedMedia
                                || option.Value == DataModelIdsClr.ValueEnum.ZFold_L_To_T
                                || option.Value == DataModelIdsClr.ValueEnum.ZFold_L_To_T_OversizedMedia)
                            {
                                // The disable option stays restricted unless one of the z fold half sheet options is not restricted.
                                if (!option.IsRestricted)
                                {
                                    restrictUIDisabled = false;
                                }
                            }
                            else
                            {
                                // Non z-fold values keep the restriction the core reports for
                                // them.
                                listok.Add(new OptionWithStateCS(option.Value, option.IsRestricted));
                            }
                        }
                        // Append the new UIAdvFolding value.
                        listok.Add(new OptionWithStateCS(DataModelIdsClr.ValueEnum.UIAdvFolding_Disable, restrictUIDisabled));
                    }
                    // When the core manager is missing, an empty override list is applied.
                    _uiAdvFoldingFeatureManager.SetValueStateOverrides(listok);
                }
            }
        }

        /// <summary>
        /// Writes into the UI feature the value derived from the current core folding value. The
        /// write goes from core to UI, even though the name suggests the reverse.
        /// </summary>
        private void SyncUiFeatureToCoreFeatures()
        {
            if (_syncInProgress)
            {
                return;
            }
            // Set before the write, so that if SetCurrentValue raises
            // UIFeature_CurrentValueChanged in the same call, that handler returns early instead
            // of writing back to the core.
            _syncInProgress = true;
            using (ObrefenExecutionContext xc = new ObrefenExecutionContext(
               ExecutionContextEnum.EC_FINISH_HANDLER_SYNC, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                _uiAdvFoldingFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures());
            }
            _syncInProgress = false;
        }

        /// <summary>
        /// Raised by the core FinFold manager; it keeps the UI feature in step with core changes
        /// made elsewhere.
        /// </summary>
        private void FoldingFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            // When the core folding value changes, update UI feature.
            SyncUiFeatureToCoreFeatures();
        }

        /// <summary>
        /// Copies the user's UI choice onto core FinFold, under the same guard, so the resulting
        /// core change event does not re-enter SyncUiFeatureToCoreFeatures.
        /// </summary>
        private void UIFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            if (_syncInProgress)
            {
                return;
            }
            _syncInProgress = true;
            // Read before the execution context is built, because the context message includes
            // this value's display string.
            DataModelIdsClr.ValueEnum e1 = _uiAdvFoldingFeatureManager.GetCurrentValue();
            using (ObrefenExecutionContext xc = new ObrefenExecutionContext(
                ExecutionContextEnum.EC_FINISH_PANEL, "{0} for {1}",
                ValueIdClr.GetDisplayStringFromValueEnum(e1),
                _uiAdvFoldingFeatureManager != null ?_uiAdvFoldingFeatureManager.GetFeature().DisplayString : "",
                ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                // Disable has no core counterpart, so choosing it leaves the core value untouched;
                // it may still hold a z-fold value set through the dialog. Any other UI value X
                // sets the core value to X.
                if (e1 != DataModelIdsClr.ValueEnum.UIAdvFolding_Disable)
                {
                    _foldingFeatureManager.SetCurrentValue(_uiAdvFoldingFeatureManager.GetCurrentValue());
                }
            }
            _syncInProgress = false;
        }

        /// <summary>
        /// Maps the core value onto the UI value set. Each of the four z-fold values maps to
        /// UIAdvFolding_Disable, and any other core value is returned unchanged. For example,
        /// ZFold_L_To_T gives Disable, while a plain fold value gives that same value.
        /// </summary>
        private DataModelIdsClr.ValueEnum GetUiFeatureValueFromCoreFeatures()
        {
            DataModelIdsClr.ValueEnum retVal = DataModelIdsClr.ValueEnum.UIAdvFolding_Disable;
            DataModelIdsClr.ValueEnum folding = _foldingFeatureManager.GetCurrentValue();
            if (folding == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None || folding == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None_OversizedMedia
                || folding == DataModelIdsClr.ValueEnum.ZFold_L_To_T || folding == DataModelIdsClr.ValueEnum.ZFold_L_To_T_OversizedMedia)
            {
                retVal = DataModelIdsClr.ValueEnum.UIAdvFolding_Disable;
            }
            else
            {
                retVal = _foldingFeatureManager.GetCurrentValue();
            }
            return retVal;
        }

        /// <summary>
        /// Raised when core option restriction states change; the UI overrides are rebuilt to
        /// match.
        /// </summary>
        private void FoldingValueStatesChanged(object sender, EventArgs e)
        {
            UpdateUiState();
        }

        #endregion FeatureChanges

        #region IUIHandler
        /// <summary>
        /// Main IUI handler function. This function identifies all features and
        /// options that it will be handling.
        /// </summary>
        /// <returns></returns>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;
            _foldingFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FinFold);
            _foldingFeatureManager = featureManagerProvider.GetOptionFeatureManager(_foldingFeature);
            // Without a FinFold manager nothing is registered and the handler reports itself as
            // not integrated.
            if (_foldingFeatureManager == null)
            {
                return false;
            }

            // Option list for the UI feature, built in the core's order.
            List<DataModelIdsClr.ValueEnum> listok = new List<DataModelIdsClr.ValueEnum>();
            bool addUIAdvFoldingDisable = false;
            // Add supported folding option to a new options list for our UIAdvFolding feature
            // Get all folding options with lock states
            List<OptionWithStateCS> states = _foldingFeatureManager.GetOptionsWithState();
            foreach (OptionWithStateCS option in states)
            {
                // Z-fold values are not offered directly in the UI feature; their presence only
                // decides whether the disable entry exists.
                if (option.Value == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None
                    || option.Value == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None_OversizedMedia
                    || option.Value == DataModelIdsClr.ValueEnum.ZFold_L_To_T
                    || option.Value == DataModelIdsClr.ValueEnum.ZFold_L_To_T_OversizedMedia)
                {
                    // Check to see if any are supported. If not, than do not add UIAdvFolding_Disable option.
                    addUIAdvFoldingDisable = true;
                }
                else
                {
                    listok.Add(option.Value);
                }
            }
           
            // Only add UIAdvFolding_Disable option if one of the "new" folding options was supported.
            if (addUIAdvFoldingDisable)
            {
                // Appended last, after all pass-through options.
                listok.Add(DataModelIdsClr.ValueEnum.UIAdvFolding_Disable);
            }

            // The starting value is taken from the core before the UI feature is added, so the
            // feature starts in step with FinFold.
            DataModelIdsClr.ValueEnum currentValue = GetUiFeatureValueFromCoreFeatures();
            // Add UIAdvFolding feature with supported options, and default value
            _uiAdvFoldingFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.UIAdvFolding);
            sourceDataIntegrator.AddOptionFeatureAsSupported(_uiAdvFoldingFeature, listok, DataModelIdsClr.ValueEnum.None, currentValue, false, true);
            // This lookup must come after AddOptionFeatureAsSupported, since the UI feature
            // manager exists only once the feature has been added.
            _uiAdvFoldingFeatureManager = featureManagerProvider.GetOptionFeatureManager(_uiAdvFoldingFeature);
            // Subscriptions are made after the initial value is in place, so setting up the
            // feature does not trigger a sync.
            _foldingFeatureManager.CurrentValueChanged += new EventHandler(FoldingFeature_CurrentValueChanged);
            _foldingFeatureManager.ValueStatesChanged += new EventHandler(FoldingValueStatesChanged);
            _uiAdvFoldingFeatureManager.CurrentValueChanged += UIFeature_CurrentValueChanged;

            // Both the normal and the oversized z-fold dialog route their callbacks to this
            // handler.
            _uiServices.GetDialogManager().AddDialogListener("z-fold-half-sheet-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("z-fold-half-sheet-oversized-dialog", this);

            _uiServices.GetImageRequestManager().RegisterImageRequestHandler(ImageRequest.FOLDING,
                 new FoldingImageRequestHandler(_featureManagerProvider));

            // The initial restriction pass runs once all managers are set, because UpdateUiState
            // needs both of them.
            UpdateUiState();
            return true;
        }

        /// <summary>
        /// Releases only the two feature identifiers created in IntegrateSourceData; either may be
        /// null if integration stopped early.
        /// </summary>
        public void Dispose()
        {
            if (_foldingFeature != null)
            {
                _foldingFeature.Dispose();
            }
            if (_uiAdvFoldingFeature != null)
            {
                _uiAdvFoldingFeature.Dispose();
            }
        }

        /// <summary>
        /// Any listened state change triggers a full rebuild of the UI restriction overrides.
        /// </summary>
        public void OnStateChanged(string stateId, StateEnum eState)
        {
            UpdateUiState();
        }

        #endregion

        #region IVDDialogListener
        /// <summary>
        /// Called just before the dialog is shown.
        /// Returns false to cancel opening of the dialog.
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns></returns>
        public bool DialogIsOpening(string dialogId)
        {
            // If z fold half sheet is not selected yet, select the first binding that is not restricted.
            if (!IsZFoldHalfSheetSpecified())
            {
                // Only ZFoldHalfSheet_None and ZFold_L_To_T are considered as defaults; the
                // oversized variants are never picked here. A value missing from the list counts
                // as unsupported.
                List<OptionWithStateCS> options = _foldingFeatureManager.GetOptionsWithState();
                bool leftOptionSupported = false;
                bool topOptionSupported = false;
                foreach (OptionWithStateCS option in options)
                {
                    if (option.Value == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None)
                    {
                        leftOptionSupported = (!option.IsRestricted);
                    }
                    else if (option.Value == DataModelIdsClr.ValueEnum.ZFold_L_To_T)
                    {
                        topOptionSupported = (!option.IsRestricted);
                    }
                }
                // ZFoldHalfSheet_None wins when both are available; ZFold_L_To_T is used only when
                // ZFoldHalfSheet_None is restricted or absent.
                if (leftOptionSupported)
                {
                    _foldingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None);
                }
                else if (topOptionSupported)
                {
                    _foldingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.ZFold_L_To_T);
                }
                else
                {
                    ObrefenDebug.Assert(false, "Both Left and Top binding are disabled for Z Fold Half Sheet. Should not have been able to open this dialog!", "false", 307, "DialogIsOpening", "D:\\git_workspaces\\V4\\Free_DA\\src\\VoyagerDesktopUIServices\\ViewModel\\Handlers\\VDAdvancedFoldingHandler.cs");
                    // After the debug assert, core folding is cleared to None rather than keeping
                    // a non z-fold value.
                    _foldingFeatureManager.SetCurrentValue(DataModelIdsClr.ValueEnum.None);
                }
            }

            FeatureIdentifierClr zFoldHalfSheetOrientationFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.ZFoldHalfSheetOrientation);
            IOptionFeatureManager zFoldHalfSheetOrientationFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(zFoldHalfSheetOrientationFeature);
            ObrefenDebug.Assert(zFoldHalfSheetOrientationFeatureManager != null, "Z Fold Orientation feature not supported. Did you forget to add z-fold-halfsheet-api-supported to the XCAP file?", "zFoldHalfSheetOrientationFeatureManager != null", 316, "DialogIsOpening", "D:\\git_workspaces\\V4\\Free_DA\\src\\VoyagerDesktopUIServices\\ViewModel\\Handlers\\VDAdvancedFoldingHandler.cs");
            // Returning false cancels the opening of the dialog when the orientation feature is
            // not available.
            if (zFoldHalfSheetOrientationFeatureManager == null)
            {
                return false;
            }
            // Orientation is defaulted only when still unset: landscape media gives landscape, and
            // any other media orientation gives portrait.
            if (zFoldHalfSheetOrientationFeatureManager.GetCurrentValue() == DataModelIdsClr.ValueEnum.None)
            {
                FeatureIdentifierClr feature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.MediaOrientation);
                IOptionFeatureManager mediaFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(feature);
                zFoldHalfSheetOrientationFeatureManager.SetCurrentValue(
                    mediaFeatureManager.GetCurrentValue() == DataModelIdsClr.ValueEnum.MediaOrientation_Landscape ?
                        DataModelIdsClr.ValueEnum.ZFoldHalfSheetOrientation_Landscape : DataModelIdsClr.ValueEnum.ZFoldHalfSheetOrientation_Portrait);
            }

            // Each entry is passed with a false restriction flag, so None, Portrait and Landscape
            // are all selectable in the dialog whatever the core states say.
            List<OptionWithStateCS> stateOverlist = new List<OptionWithStateCS>();
            // Allow all orientation options in our own sub panel.
            OptionWithStateCS noneOptionRestricted = new OptionWithStateCS(DataModelIdsClr.ValueEnum.None, false);
            stateOverlist.Add(noneOptionRestricted);
            OptionWithStateCS portraitOptionRestricted = new OptionWithStateCS(DataModelIdsClr.ValueEnum.ZFoldHalfSheetOrientation_Portrait, false);
            stateOverlist.Add(portraitOptionRestricted);
            OptionWithStateCS landscapeOptionRestricted = new OptionWithStateCS(DataModelIdsClr.ValueEnum.ZFoldHalfSheetOrientation_Landscape, false);
            stateOverlist.Add(landscapeOptionRestricted);

            using (ObrefenExecutionContext xc = new ObrefenExecutionContext(
                ExecutionContextEnum.EC_FINISH_HANDLER_UPDATE, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                zFoldHalfSheetOrientationFeatureManager.SetValueStateOverrides(stateOverlist);
            }
            return true;
        }

        /// <summary>
        /// Checks to see if someone explicitly selected z-fold half sheet as folding mode.
        /// </summary>
        private bool IsZFoldHalfSheetSpecified()
        {
            // Uses the same four-value test as GetUiFeatureValueFromCoreFeatures, so true here
            // means the UI feature shows Disable.
            DataModelIdsClr.ValueEnum folding = _foldingFeatureManager.GetCurrentValue();
            if (folding == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None || folding == DataModelIdsClr.ValueEnum.ZFoldHalfSheet_None_OversizedMedia
                || folding == DataModelIdsClr.ValueEnum.ZFold_L_To_T || folding == DataModelIdsClr.ValueEnum.ZFold_L_To_T_OversizedMedia)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method is called just prior to the dialog opening.
        /// </summary>
        /// <param name="dialogId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
        }

        /// <summary>
        /// This is called when the user clicks okay
        /// Update handler state variables from user input.
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns>true if it is okay to close the dialog</returns>
        public bool UserClickedOk(string dialogId)
        {
            // Re-derives the UI value from the core folding chosen in the dialog; with a z-fold
            // value set, the UI feature moves to Disable. The dialog is always allowed to close.
            SyncUiFeatureToCoreFeatures();
            return true;
        }

        /// <summary>
        /// This is called when the user clicks on cancel.
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns></returns>
        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        /// <summary>
        /// This is called just after the dialog closes.
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns></returns>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
        }

        /// <summary>
        /// Called even when the dialog framework thinks a dialog needs to be opened. This allows the handler to determine if the
        /// dialog really needs to be opened and if there is a different one that should be opened in its stead. In this case they
        /// will check if the job media is oversized
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns></returns>
        public string CalculateDialogToDisplay(string dialogId)
        {
            // Only the normal z-fold dialog id is expected; the oversized id is produced here and
            // is never passed in.
            ObrefenDebug.Assert(dialogId == "z-fold-half-sheet-dialog", "",
                "dialogId == \"z-fold-half-sheet-dialog\"", 388, "CalculateDialogToDisplay", "D:\\git_workspaces\\V4\\Free_DA\\src\\VoyagerDesktopUIServices\\ViewModel\\Handlers\\VDAdvancedFoldingHandler.cs");
            // When the job media is oversized, the oversized variant of the dialog is shown
            // instead of the requested one.
            bool paperIsGTLetter = FinishingUtility.IsJobMediaOversized(_uiServices);
            return paperIsGTLetter ? "z-fold-half-sheet-oversized-dialog" : dialogId;
        }

        #endregion IVDDialogListener

        #region folding ImageHandler
        /// <summary>
        /// Chooses the folding icon from whether FinFold supports LTOT_Fold.
        /// </summary>
        private class FoldingImageRequestHandler : IImageRequestHandler
        {
            private IFeatureManagerProvider _featureManagerProvider;

            public FoldingImageRequestHandler(IFeatureManagerProvider featureManager)
            {
                _featureManagerProvider = featureManager;
            }

            public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData)
            {
                // The FinFold manager is looked up on every request rather than cached, so the
                // icon follows the current feature support.
                IOptionFeatureManager finFoldFeatureManager = _featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.FinFold));
                // Only a present manager that lacks LTOT_Fold selects the plain image; a missing
                // manager falls through to the outside variant.
                if (finFoldFeatureManager != null && !finFoldFeatureManager.IsValueSupported(DataModelIdsClr.ValueEnum.LTOT_Fold))
                {
                    return "Finishing_24_Folding_BiFold_Multiple.png";
                }

                return "Finishing_24_Folding_BiFold_Multiple_Outside.png";
            }

            /// <summary>
            /// The option value is ignored; every value gets the same folding image.
            /// </summary>
            public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData, DataModelIdsClr.ValueEnum value)
            {
                return GetImageFilename(imageRequestManager, imageData);
            }
        }
        #endregion folding ImageHandler
    }
}
