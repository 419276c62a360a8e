/*
 * Keeps UI option features for stapling, punching, z-fold orientation and on/off, the one-staple
 * corner and the binding edge in step with the device's core finishing features, in both
 * directions. IntegrateSourceData must run first: it looks up the supported core features,
 * registers the UI features with their option lists and subscribes to change events.
 * InitializeUIFeatures runs when the dialog opens and copies core values into the UI. While the
 * dialog flag is set, UI choices become core values placed at the binding edge, and core changes
 * are mirrored back. A list of UI features being updated keeps these two paths from feeding each
 * other, and UpdateMultipleFinishingStates recomputes which UI options are restricted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObbeNo;
using static ObbeNo.DataModelIdsClr;

using CoreInterop;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// One instance is tied to one IUIServices. Every feature manager it works with is looked up
    /// through that service's feature manager provider during IntegrateSourceData, and all later
    /// handlers only read and write those stored managers.
    /// </summary>
    public class MultipleFinishingHandler : IUIHandler, IDisposable, IActionTaker
    {
        /// <summary>
        /// A binding edge that does not depend on ValueEnum. GetBindEdge converts the UI binding
        /// edge value into it, and GetLocationValueForFeature turns it, together with a core
        /// feature, into that feature's location value.
        /// </summary>
        private enum BindEdge
        {
            LEFT,
            RIGHT,
            TOP,
            BOTTOM
        }

        private IUIServices _vdUIServices;

        /// <summary>
        /// Every core feature manager that passes IsFeatureSupported in InitializeFeatureManager is
        /// appended here, in the order IntegrateSourceData initializes them.
        /// </summary>
        private List<IOptionFeatureManager> _dataModelFeatureManagerList = new List<IOptionFeatureManager>();

        /// <summary>
        /// Core feature managers. Each one stays null when the provider has no such feature or
        /// IsFeatureSupported rejects it, so most uses below check for null first.
        /// </summary>
        private IOptionFeatureManager _1StapleFeatureManager;
        private IOptionFeatureManager _2StapleFeatureManager;
        private IOptionFeatureManager _4StapleFeatureManager;
        private IOptionFeatureManager _centerStapleFeatureManager;

        private IOptionFeatureManager _2PunchFeatureManager;
        private IOptionFeatureManager _3PunchFeatureManager;
        private IOptionFeatureManager _4PunchFeatureManager;

        private IOptionFeatureManager _foldFeatureManager;
        /// <summary>
        /// Holds the FEAT_DocumentProcesing manager. Its value changes go to the binding-location
        /// handler, so changing it re-places the set finishing locations just as a binding edge
        /// change does.
        /// </summary>
        private IOptionFeatureManager _orientationFeatureManager;

        /// <summary>
        /// UI features registered through the source data integrator. The binding edge feature is
        /// always registered and is used without null checks. The z-fold on/off feature is
        /// registered only when the z-fold orientation feature exists, so code that has the
        /// orientation manager may assume the on/off one too.
        /// </summary>
        private IOptionFeatureManager _uiBindEdgeFeatureManager;
        private IOptionFeatureManager _uiStapleFeatureManager;
        private IOptionFeatureManager _ui1StapleFeatureManager;
        private IOptionFeatureManager _uiPunchFeatureManager;
        private IOptionFeatureManager _uiZFoldHalfsheetOrientationFeatureManager;
        private IOptionFeatureManager _uiZFoldHalfsheetOnFeatureManager;

        /// <summary>
        /// These delegates are kept in fields so that the register and unregister methods add and
        /// remove the same handler objects. IntegrateSourceData assigns them before its first call
        /// to RegisterUIFeaturesForCurrentValueChanges.
        /// </summary>
        private EventHandler _uiFeatureChangedEventHandler;
        private EventHandler _bindLocationChangedEventHandler;

        /// <summary>
        /// Set by InitializeUIFeatures and cleared by DialogIsClosing. While it is false, every
        /// change handler and UpdateMultipleFinishingStates returns at once, so core and UI
        /// features may differ until the next InitializeUIFeatures.
        /// </summary>
        private bool _isMultipleFinishingDialogOpen = false;

        /// <summary>
        /// UI features whose change is currently being pushed into core features.
        /// CoreFeature_CurrentValueChanged ignores core changes whose mapped UI feature is in this
        /// list, so a UI change is not written back into the same UI feature while it is still
        /// being carried out.
        /// </summary>
        private List<IOptionFeatureManager> _uiFeaturesBeingUpdated = new List<IOptionFeatureManager>();

        /// <summary>
        /// Only stores the service and asserts that it is non-null. No feature manager is looked up
        /// until IntegrateSourceData runs.
        /// </summary>
        public MultipleFinishingHandler(IUIServices uiServices)
        {
            _vdUIServices = uiServices;

            ObrefenDebug.Assert(_vdUIServices != null, "uiServices cannot be null");
        }

        /// <summary>
        /// Copies the current core finishing values into the UI features when the dialog opens,
        /// then recomputes restrictions. It relies on IntegrateSourceData having run. While the
        /// dialog is already open it returns without doing anything, so a repeated call cannot
        /// overwrite choices the user made since the first one.
        /// </summary>
        public void InitializeUIFeatures()
        {
            //This method is expected to called on all item loaded and on event from UI
            if (_isMultipleFinishingDialogOpen)
                return;

            // The work runs inside a menu, user-initiated execution context named after the
            // method; the other handlers follow the same pattern.
            using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "InitializeUIFeatures"))
            {
                // UI handlers are removed before any UI value is set, so the SetCurrentValue calls
                // below do not flow back into core features. Registering again at the end keeps a
                // single subscription, however often the dialog is opened.
                UnregisterUIFeaturesForCurrentValueChanges();

                // The flag is raised before the updates because UpdateMultipleFinishingStates
                // returns early while it is false.
                _isMultipleFinishingDialogOpen = true;

                // We defined required selection currently only for stapling since only one staple must be selected
                // at any given time.
                // All remaining uiFeatures are toggle buttons hence ignore.
                bool isFoldHalfSheetInUI = false;
                // Each group first resets its UI selection to PleaseSelect, then lets every set
                // core feature of that group overwrite it. The flag records whether any call
                // matched a binding edge location. If several core features are set, the last one
                // processed decides both the UI value and the binding edge.
                if (_uiStapleFeatureManager != null)
                {
                    _uiStapleFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    isFoldHalfSheetInUI |= InitializeUIFeaturesForFeature(_2StapleFeatureManager, _uiStapleFeatureManager);
                    isFoldHalfSheetInUI |= InitializeUIFeaturesForFeature(_4StapleFeatureManager, _uiStapleFeatureManager);
                    isFoldHalfSheetInUI |= InitializeUIFeaturesForFeature(_centerStapleFeatureManager, _uiStapleFeatureManager);
                }

                if (_uiPunchFeatureManager != null)
                {
                    _uiPunchFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    isFoldHalfSheetInUI |= InitializeUIFeaturesForFeature(_2PunchFeatureManager, _uiPunchFeatureManager);
                    isFoldHalfSheetInUI |= InitializeUIFeaturesForFeature(_3PunchFeatureManager, _uiPunchFeatureManager);
                    isFoldHalfSheetInUI |= InitializeUIFeaturesForFeature(_4PunchFeatureManager, _uiPunchFeatureManager);
                }

                if (_uiZFoldHalfsheetOrientationFeatureManager != null)
                {
                    // Z-fold is processed after staple and punch, so a z-fold set at a known
                    // location overrides any binding edge they chose.
                    bool hasZFoldValue = InitializeUIFeaturesForFeature(_foldFeatureManager, _uiZFoldHalfsheetOrientationFeatureManager);

                    // If hasZFoldValue is false set the ZFoldHalfsheetOrientation selection to PleaseSelect. If hasZFoldValue is true, then
                    // the Z-fold value has already been set, and the ZFoldHalfsheetOrientation selection will scet the ZFoldHalfsheetOn toggle
                    if (!hasZFoldValue)
                    {
                        _uiZFoldHalfsheetOrientationFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }
                    else
                    {
                        // No null check is needed here, because the on/off toggle is registered
                        // whenever the orientation feature exists.
                        _uiZFoldHalfsheetOnFeatureManager.SetCurrentValue(ValueEnum.ZFoldHalfExactHalfFold);
                    }

                    isFoldHalfSheetInUI |= hasZFoldValue;
                }

                // Update UI features based on what the core features were set to.
                // If a staple selection does not need a corresponding uiFeature to be set then the core staple
                // value is set to please select
                if (_1StapleFeatureManager != null)
                {
                    // One-staple is handled last and never goes through
                    // InitializeUIFeaturesForFeature. It sets the binding edge only when no other
                    // finishing feature has already matched one. Example: core value
                    // OneStapleOnLeftEdgeHorizontally, with no staple, punch or fold set, gives UI
                    // staple OneStaple and ShortEdgeLeftBinding. Any value other than the two left
                    // ones gives ShortEdgeRightBinding.
                    ValueEnum stapleValue = _1StapleFeatureManager.GetCurrentValue();

                    if (stapleValue != ValueEnum.PleaseSelect)
                    {
                        _uiStapleFeatureManager.SetCurrentValue(ValueEnum.OneStaple);

                        if (!isFoldHalfSheetInUI)
                        {
                            if (stapleValue == ValueEnum.OneStapleOnLeftEdgeVertically || stapleValue == ValueEnum.OneStapleOnLeftEdgeHorizontally)
                            {
                                _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.ShortEdgeLeftBinding);
                            }
                            else
                            {
                                _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.ShortEdgeRightBinding);
                            }
                        }
                    }

                    // The one-staple UI feature takes the raw core value, PleaseSelect included,
                    // because its options are the core feature's own capabilities.
                    _ui1StapleFeatureManager.SetCurrentValue(stapleValue);
                }

                // Runs before the handlers are registered again. It changes only restriction
                // overrides, not current values.
                UpdateMultipleFinishingStates();

                RegisterUIFeaturesForCurrentValueChanges();
            }
        }

        /// <summary>
        /// Only lowers the flag. Subscriptions stay in place, and the handlers simply return until
        /// the next InitializeUIFeatures.
        /// </summary>
        public void DialogIsClosing()
        {
            _isMultipleFinishingDialogOpen = false;
        }

        /// <summary>
        /// Mirrors one core feature into the UI. When the feature has a value, the UI feature gets
        /// the group value for it, and the binding edge is set to the edge whose location value
        /// equals the core value. Returns true only when an edge matched; a null manager or
        /// PleaseSelect returns false and changes nothing. Example: FEAT_Punch3PosType at
        /// TopSideOption sets UI punch to ThreeHole and the edge to LongEdgeTopBinding.
        /// </summary>
        private bool InitializeUIFeaturesForFeature(IOptionFeatureManager featureManager, IOptionFeatureManager uiFeatureManager)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "InitializeUIFeaturesForFeature"))
            {
                bool hasNonNoneValue = false;

                if (featureManager != null)
                {
                    ValueEnum featureValue = featureManager.GetCurrentValue();

                    if (featureValue != ValueEnum.PleaseSelect)
                    {
                        // The UI value is set even when no edge matches below. A core value
                        // outside the four locations therefore still selects the group option but
                        // leaves the binding edge as it was.
                        uiFeatureManager.SetCurrentValue(GetUiValueForFinishingFeature(featureManager.GetFeature().GetLeafFeatureEnumClr()));

                        if (featureValue == GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.LEFT))
                        {
                            _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.ShortEdgeLeftBinding);
                            hasNonNoneValue = true;
                        }

                        if (featureValue == GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.RIGHT))
                        {
                            _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.ShortEdgeRightBinding);
                            hasNonNoneValue = true;
                        }

                        if (featureValue == GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.TOP))
                        {
                            _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.LongEdgeTopBinding);
                            hasNonNoneValue = true;
                        }

                        if (featureValue == GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.BOTTOM))
                        {
                            _uiBindEdgeFeatureManager.SetCurrentValue(ValueEnum.LongEdgeBottomBinding);
                            hasNonNoneValue = true;
                        }
                    }
                }

                return hasNonNoneValue;
            }
        }

        /// <summary>
        /// Accepts a core feature only if it is supported and offers a real choice. In general that
        /// means more than one capability; for z-fold it means at least one of the four half-fold
        /// values. Example: a z-fold feature with two capabilities, neither of them a half-fold
        /// value, is rejected.
        /// </summary>
        private bool IsFeatureSupported(IOptionFeatureManager featureManager)
        {
            if (!featureManager.IsSupported())
            {
                return false;
            }

            IList<ValueEnum> capabilitiesList = featureManager.GetCapabilities();
            if (featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_ZFolding)
            {
                foreach (ValueEnum capability in capabilitiesList)
                {
                    switch (capability)
                    {
                        case ValueEnum.ZFoldHalfFolder:
                        case ValueEnum.ZFoldHalfFolderRotated:
                        case ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedRight:
                        case ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedLeft:
                            return true;
                    }
                }
                return false;
            }
            return (capabilitiesList.Count > 1);
        }

        /// <summary>
        /// Looks up a core feature and, if it is supported, records it, appends its UI group value
        /// to values and subscribes to its value and restriction changes. The call order in
        /// IntegrateSourceData therefore fixes the order of options in the UI lists. Returns null
        /// for an unsupported feature and leaves values unchanged.
        /// </summary>
        private IOptionFeatureManager InitializeFeatureManager(FeatureEnum featureEnum, List<ValueEnum> values)
        {
            CoreInterop.FeatureIdentifierClr featureItem = new CoreInterop.FeatureIdentifierClr(featureEnum);
            IOptionFeatureManager optionFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureItem);

            if (optionFeatureManager != null && IsFeatureSupported(optionFeatureManager))
            {
                _dataModelFeatureManagerList.Add(optionFeatureManager);
                values.Add(GetUiValueForFinishingFeature(featureEnum));

                // These core subscriptions are made once, here, and the register and unregister
                // methods do not touch them. Core events keep arriving while the dialog is closed,
                // so the handlers check the dialog flag themselves.
                optionFeatureManager.CurrentValueChanged += CoreFeature_CurrentValueChanged;
                optionFeatureManager.RestrictedStateChanged += CoreFeature_RestrictedStateChanged;

                return optionFeatureManager;
            }

            return null;
        }

        /// <summary>
        /// Maps each one-staple capability to its UI edge option: vertical left to left, vertical
        /// right to right, horizontal left to top, horizontal right to bottom. Any other capability
        /// is dropped, so the result can be shorter than the capability list, or empty.
        /// </summary>
        private IEnumerable<ValueEnum> GetUiValuesForOneStaple(IOptionFeatureManager oneStapleFeatureManager)
        {
            List<ValueEnum> values = new List<ValueEnum>();
            foreach (ValueEnum value in oneStapleFeatureManager.GetCapabilities())
            {
                switch (value)
                {
                    case ValueEnum.OneStapleOnLeftEdgeVertically:
                        values.Add(ValueEnum.StapleOnLeftEdgeOption);
                        break;
                    case ValueEnum.OneStapleOnRightEdgeVertically:
                        values.Add(ValueEnum.StapleOnRightEdgeOption);
                        break;
                    case ValueEnum.OneStapleOnLeftEdgeHorizontally:
                        values.Add(ValueEnum.StapleOnTopEdgeOption);
                        break;
                    case ValueEnum.OneStapleOnRightEdgeHorizontally:
                        values.Add(ValueEnum.StapleOnBottomEdgeOption);
                        break;
                    default:
                        break;
                }
            }
            return values;
        }

        /// <summary>
        /// Returns the FEAT_FoldResultSheetOrientation manager only when it exists and the core
        /// z-fold feature offers at least one of the four half-fold values. Otherwise it returns
        /// null, which turns off all z-fold orientation and on/off handling. It must run after
        /// _foldFeatureManager is assigned.
        /// </summary>
        private IOptionFeatureManager InitializeZFoldHalfSheetOrientation()
        {
            CoreInterop.FeatureIdentifierClr featureItem = new CoreInterop.FeatureIdentifierClr(FeatureEnum.FEAT_FoldResultSheetOrientation);
            IOptionFeatureManager optionFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureItem);

            if (optionFeatureManager != null && _foldFeatureManager != null)
            {
                bool foldHasSupportedZFoldingValues = false;
                IList<ValueEnum> foldCapabilitiesList = _foldFeatureManager.GetCapabilities();
                foreach (ValueEnum capability in foldCapabilitiesList)
                {
                    switch (capability)
                    {
                        case ValueEnum.ZFoldHalfFolder:
                        case ValueEnum.ZFoldHalfFolderRotated:
                        case ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedRight:
                        case ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedLeft:
                            foldHasSupportedZFoldingValues = true;
                            break;
                    }
                }

                if (foldHasSupportedZFoldingValues)
                {
                    return optionFeatureManager;
                }
            }

            return null;
        }

        /// <summary>
        /// Any core restriction change can change which UI options are available, so all overrides
        /// are rebuilt. The callee returns at once while the dialog is closed.
        /// </summary>
        private void CoreFeature_RestrictedStateChanged(object sender, EventArgs e)
        {
            UpdateMultipleFinishingStates();
        }

        /// <summary>
        /// Mirrors a core change into the UI. Staple changes, one-staple included, and punch
        /// changes recompute their group's UI value from all core features of that group. Z-fold
        /// changes go to SyncFoldingFeature, and other features are ignored.
        /// </summary>
        private void CoreFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            if (!_isMultipleFinishingDialogOpen)
            {
                return;
            }

            using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "CoreFeature_CurrentValueChanged"))
            {
                IOptionFeatureManager uiFeatureManager = GetUiFeatureForCoreFeature(sender as IOptionFeatureManager);

                // A change caused by UIFeature_CurrentValueChanged for the mapped UI feature is
                // ignored. This way the UI value is not recomputed from core features that are
                // still being cleared and set by that handler.
                if (uiFeatureManager != null && _uiFeaturesBeingUpdated.Contains(uiFeatureManager))
                {
                    return;
                }

                IOptionFeatureManager modifiedCoreFeatureManager = sender as IOptionFeatureManager;

                if (modifiedCoreFeatureManager != null)
                {
                    FeatureEnum feature = modifiedCoreFeatureManager.GetFeature().GetLeafFeatureEnumClr();

                    switch (feature)
                    {
                        case FeatureEnum.FEAT_Staple1:
                        case FeatureEnum.FEAT_Staple2:
                        case FeatureEnum.FEAT_Staple4:
                        case FeatureEnum.FEAT_StapleCenter:
                            {
                                ValueEnum uiValue = GetCurrentUiValueFromDataModelFeatures(FeatureEnum.UI_STAPLE);
                                // The UI value is written only when it really differs, which
                                // avoids a redundant set of an unchanged value.
                                if (_uiStapleFeatureManager.GetCurrentValue() != uiValue)
                                {
                                    _uiStapleFeatureManager.SetCurrentValue(uiValue);
                                }

                                break;
                            }
                        case FeatureEnum.FEAT_Punch2PosType:
                        case FeatureEnum.FEAT_Punch3PosType:
                        case FeatureEnum.FEAT_Punch4PosType:
                            {
                                ValueEnum uiValue = GetCurrentUiValueFromDataModelFeatures(FeatureEnum.UI_PUNCH);
                                if (_uiPunchFeatureManager.GetCurrentValue() != uiValue)
                                {
                                    _uiPunchFeatureManager.SetCurrentValue(uiValue);
                                }

                                break;
                            }
                        case FeatureEnum.FEAT_ZFolding:
                            SyncFoldingFeature(modifiedCoreFeatureManager);
                            break;

                        default:
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Aligns the z-fold UI features with the core z-fold value. PleaseSelect clears the
        /// orientation and sets the toggle to the whole-sheet option. Any of the four half-fold
        /// values sets the toggle to exact half fold and chooses OrientationOversized if no
        /// orientation was chosen yet. Any other value clears only the orientation. The
        /// FEAT_FoldResultSheetOrientation branch works the other way, from orientation to core
        /// z-fold.
        /// </summary>
        private void SyncFoldingFeature(IOptionFeatureManager optionFeatureManager)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "SyncFoldingFeature"))
            {
                FeatureEnum feature = optionFeatureManager.GetFeature().GetLeafFeatureEnumClr();

                if (feature == FeatureEnum.FEAT_ZFolding)
                {
                    if (optionFeatureManager.GetCurrentValue() == ValueEnum.PleaseSelect)
                    {
                        _uiZFoldHalfsheetOrientationFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                        _uiZFoldHalfsheetOnFeatureManager.SetCurrentValue(ValueEnum.ZFoldHalfWholeSheetOneFold);
                    }
                    else if (optionFeatureManager.GetCurrentValue() == ValueEnum.ZFoldHalfFolder ||
                            optionFeatureManager.GetCurrentValue() == ValueEnum.ZFoldHalfFolderRotated ||
                            optionFeatureManager.GetCurrentValue() == ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedRight ||
                            optionFeatureManager.GetCurrentValue() == ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedLeft)
                    {
                        // An orientation the user has already chosen is kept; OrientationOversized
                        // is only the fallback.
                        if (_uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue() == ValueEnum.PleaseSelect)
                        {
                            _uiZFoldHalfsheetOrientationFeatureManager.SetCurrentValue(ValueEnum.OrientationOversized);
                        }
                        _uiZFoldHalfsheetOnFeatureManager.SetCurrentValue(ValueEnum.ZFoldHalfExactHalfFold);
                    }
                    else
                    {
                        _uiZFoldHalfsheetOrientationFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }
                }
                else if (feature == FeatureEnum.FEAT_FoldResultSheetOrientation)
                {
                    // Orientation PleaseSelect clears the core z-fold. Either oversized
                    // orientation places z-fold at the current binding edge's location, even when
                    // z-fold was unset.
                    if (optionFeatureManager.GetCurrentValue() == ValueEnum.PleaseSelect)
                    {
                        _foldFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }
                    else if (optionFeatureManager.GetCurrentValue() == ValueEnum.OrientationOversized ||
                            optionFeatureManager.GetCurrentValue() == ValueEnum.JobOrientationOversized)
                    {
                        SetCurrentValueBasedOnBindingEdge(_foldFeatureManager, true);
                    }
                }
            }
        }

        /// <summary>
        /// The inverse of the group mapping: one-staple maps to its own UI feature, the other
        /// staples and the punches map to their group feature, and z-fold maps to the orientation
        /// feature. Managers are compared by reference, so a manager this handler did not store
        /// maps to null. Null is handled first, so a null field never matches.
        /// </summary>
        private IOptionFeatureManager GetUiFeatureForCoreFeature(IOptionFeatureManager coreFeatureManager)
        {
            if (coreFeatureManager == null)
            {
                return null;
            }
            if (coreFeatureManager == _1StapleFeatureManager)
            {
                return _ui1StapleFeatureManager;
            }
            else if (coreFeatureManager == _2StapleFeatureManager ||
                coreFeatureManager == _4StapleFeatureManager || coreFeatureManager == _centerStapleFeatureManager)
            {
                return _uiStapleFeatureManager;
            }
            else if (coreFeatureManager == _2PunchFeatureManager ||
                coreFeatureManager == _3PunchFeatureManager || coreFeatureManager == _4PunchFeatureManager)
            {
                return _uiPunchFeatureManager;
            }
            else if (coreFeatureManager == _foldFeatureManager)
            {
                return _uiZFoldHalfsheetOrientationFeatureManager;
            }

            return null;
        }

        /// <summary>
        /// Gives the UI group value for a core feature. Staples map to OneStaple, TwoStaples,
        /// ThreeStaples for FEAT_Staple4, and SaddleStitch; punches map to TwoHole, ThreeHole and
        /// FourHole. For z-fold the result depends on the orientation feature and the media size.
        /// An unlisted feature asserts and returns PleaseSelect.
        /// </summary>
        private ValueEnum GetUiValueForFinishingFeature(FeatureEnum eFeature)
        {
            switch (eFeature)
            {
                case FeatureEnum.FEAT_Staple1:
                    return ValueEnum.OneStaple;
                case FeatureEnum.FEAT_Staple2:
                    return ValueEnum.TwoStaples;
                case FeatureEnum.FEAT_Staple4:
                    return ValueEnum.ThreeStaples;
                case FeatureEnum.FEAT_StapleCenter:
                    return ValueEnum.SaddleStitch;
                case FeatureEnum.FEAT_Punch2PosType:
                    return ValueEnum.TwoHole;
                case FeatureEnum.FEAT_Punch3PosType:
                    return ValueEnum.ThreeHole;
                case FeatureEnum.FEAT_Punch4PosType:
                    return ValueEnum.FourHole;
                case FeatureEnum.FEAT_ZFolding:
                    {
                        // Without the orientation feature, this case breaks out of the switch and
                        // reaches the final PleaseSelect return without asserting.
                        if (_uiZFoldHalfsheetOrientationFeatureManager != null)
                        {
                            bool isJobSizeOversized = FinishingUtility.IsJobMediaOversized(_vdUIServices);
                            // For oversized media the result depends on the orientation choice and
                            // on document processing. Example: with an orientation set and
                            // document processing at DocumentProcessingDefaults, the result is
                            // OrientationOversized. Any other document processing value gives
                            // JobOrientationOversized, and orientation PleaseSelect gives
                            // PleaseSelect.
                            if (isJobSizeOversized)
                            {
                                bool isDocProcessingDefaults = _vdUIServices.GetFeatureManagerProvider()
                                    .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FEAT_DocumentProcesing))
                                    .GetCurrentValue() == ValueEnum.DocumentProcessingDefaults;
                                if (_uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue() == ValueEnum.PleaseSelect)
                                {
                                    return ValueEnum.PleaseSelect;
                                }
                                else if (isDocProcessingDefaults)
                                {
                                    return ValueEnum.OrientationOversized;
                                }
                                else
                                {
                                    return ValueEnum.JobOrientationOversized;
                                }
                            }
                            else
                            {
                                // For media that is not oversized, an orientation already chosen
                                // is returned as it stands.
                                if (_uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue() != ValueEnum.PleaseSelect)
                                {
                                    return _uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue();
                                }
                                // returned from device, zfolding is selected but orientation is pleaseselect so map per core feature value
                                ValueEnum coreZFoldValue = _foldFeatureManager.GetCurrentValue();
                                if (coreZFoldValue == ValueEnum.ZFoldHalfFolder ||
                                    coreZFoldValue == ValueEnum.ZFoldHalfFolderRotated ||
                                    coreZFoldValue == ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedRight ||
                                    coreZFoldValue == ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedLeft)
                                {
                                    return ValueEnum.OrientationOversized;
                                }
                                else
                                {
                                    return ValueEnum.PleaseSelect;
                                }
                            }
                        }
                        break;
                    }
                default:
                    ObrefenDebug.Assert(false, "Unexpected feature: " + eFeature.ToString());
                    break;
            }

            return ValueEnum.PleaseSelect; //default value
        }

        /// <summary>
        /// Derives a UI group value from the core features by priority. The first core feature of
        /// the group with a value other than PleaseSelect wins, in the order one, two, four, center
        /// for staples and two, three, four for punches. Example: with two-staple and center both
        /// set, the result is TwoStaples. UI_COVERSHEETMATERIAL returns the raw one-staple value.
        /// Any other feature, or a group with nothing set, gives PleaseSelect.
        /// </summary>
        private ValueEnum GetCurrentUiValueFromDataModelFeatures(FeatureEnum featureEnum)
        {
            switch (featureEnum)
            {
                case FeatureEnum.UI_STAPLE:
                    {
                        if (_1StapleFeatureManager != null && _1StapleFeatureManager.GetCurrentValue() != ValueEnum.PleaseSelect)
                        {
                            return ValueEnum.OneStaple;
                        }

                        if (_2StapleFeatureManager != null && _2StapleFeatureManager.GetCurrentValue() != ValueEnum.PleaseSelect)
                        {
                            return ValueEnum.TwoStaples;
                        }

                        if (_4StapleFeatureManager != null && _4StapleFeatureManager.GetCurrentValue() != ValueEnum.PleaseSelect)
                        {
                            return ValueEnum.ThreeStaples;
                        }

                        if (_centerStapleFeatureManager != null && _centerStapleFeatureManager.GetCurrentValue() != ValueEnum.PleaseSelect)
                        {
                            return ValueEnum.SaddleStitch;
                        }

                        return ValueEnum.PleaseSelect;
                    }
                case FeatureEnum.UI_PUNCH:
                    {
                        if (_2PunchFeatureManager != null && _2PunchFeatureManager.GetCurrentValue() != ValueEnum.PleaseSelect)
                        {
                            return ValueEnum.TwoHole;
                        }

                        if (_3PunchFeatureManager != null && _3PunchFeatureManager.GetCurrentValue() != ValueEnum.PleaseSelect)
                        {
                            return ValueEnum.ThreeHole;
                        }

                        if (_4PunchFeatureManager != null && _4PunchFeatureManager.GetCurrentValue() != ValueEnum.PleaseSelect)
                        {
                            return ValueEnum.FourHole;
                        }

                        return ValueEnum.PleaseSelect;
                    }
                case FeatureEnum.UI_COVERSHEETMATERIAL:
                    {
                        if (_1StapleFeatureManager != null)
                        {
                            return _1StapleFeatureManager.GetCurrentValue();
                        }

                        return ValueEnum.PleaseSelect;
                    }
                default:
                    return ValueEnum.PleaseSelect;
            }
        }

        private void UIFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            // MultipleFinishingHandler advises UI updates of the final state of an operation.
            // Updates to the UI signified by the state of the UI elements and their visibility as
            // selected by the user.
            // Core features are defined as the result of operations selected in the UI (with some
            // exception). Multiple core features can be updated from a single UI feature selection.

            if (!_isMultipleFinishingDialogOpen)
            {
                return;
            }

            // The sender is marked as being updated before any core value is set, so
            // CoreFeature_CurrentValueChanged ignores the core changes made here. It is removed
            // only at the end of the method.
            IOptionFeatureManager uiFeatureManager = sender as IOptionFeatureManager;

            if (!_uiFeaturesBeingUpdated.Contains(uiFeatureManager))
            {
                _uiFeaturesBeingUpdated.Add(uiFeatureManager);
            }

            // Staple selection clears the other staple core features first and then sets only the
            // chosen one, so at most one staple core feature stays set.
            if (sender == _uiStapleFeatureManager)
            {
                ValueEnum eSelectedOption = _uiStapleFeatureManager.GetCurrentValue();

                using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, "{0} for {1}",
                    ValueIdClr.GetDisplayStringFromValueEnum(eSelectedOption), _uiStapleFeatureManager?.GetFeature().DisplayString,
                    ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "UIFeature_CurrentValueChanged"))
                {
                    // Only allow one staple value to be updated, all other core staple options are reset.
                    // However, if 1 staple is selected, we allow the user to select more options and then reset its value.
                    if (_1StapleFeatureManager != null && eSelectedOption != ValueEnum.OneStaple
                                                       && eSelectedOption != ValueEnum.StapleOnLeftEdgeOption
                                                       && eSelectedOption != ValueEnum.StapleOnBottomEdgeOption
                                                       && eSelectedOption != ValueEnum.StapleOnTopEdgeOption
                                                       && eSelectedOption != ValueEnum.StapleOnRightEdgeOption)
                    {
                        // Example: choosing TwoStaples clears the core one-staple and the
                        // one-staple UI feature. Choosing OneStaple or one of the four edge
                        // options keeps them.
                        _1StapleFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);

                        if (_ui1StapleFeatureManager != null)
                        {
                            _ui1StapleFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                        }
                    }

                    // The other three staple features are always cleared, even when the same
                    // option is chosen again; the branches below set the chosen one back.
                    if (_2StapleFeatureManager != null)
                    {
                        _2StapleFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }

                    if (_4StapleFeatureManager != null)
                    {
                        _4StapleFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }

                    if (_centerStapleFeatureManager != null)
                    {
                        _centerStapleFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }

                    // 1 staple has multiple options (staple location) exposed
                    if (eSelectedOption == ValueEnum.StapleOnLeftEdgeOption)
                    {
                        // Edge options set the core one-staple directly, with no binding edge or
                        // restriction check. This is the inverse of the mapping in
                        // GetUiValuesForOneStaple.
                        _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnLeftEdgeVertically);
                    }
                    else if (eSelectedOption == ValueEnum.StapleOnBottomEdgeOption)
                    {
                        _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnRightEdgeHorizontally);
                    }
                    else if (eSelectedOption == ValueEnum.StapleOnTopEdgeOption)
                    {
                        _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnLeftEdgeHorizontally);
                    }
                    else if (eSelectedOption == ValueEnum.StapleOnRightEdgeOption)
                    {
                        _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnRightEdgeVertically);
                    }
                    else if (eSelectedOption == ValueEnum.TwoStaples)
                    {
                        // Group options are forced to the location for the current binding edge,
                        // or to PleaseSelect if that location is restricted. Choosing OneStaple
                        // itself or PleaseSelect sets nothing here, so after the resets above only
                        // one-staple can remain set.
                        SetCurrentValueBasedOnBindingEdge(_2StapleFeatureManager, true);
                    }
                    else if (eSelectedOption == ValueEnum.ThreeStaples)
                    {
                        SetCurrentValueBasedOnBindingEdge(_4StapleFeatureManager, true);
                    }
                    else if (eSelectedOption == ValueEnum.SaddleStitch)
                    {
                        SetCurrentValueBasedOnBindingEdge(_centerStapleFeatureManager, true);
                    }
                }
            }
            else if (sender == _ui1StapleFeatureManager)
            {
                // The one-staple UI feature holds raw core values and is copied straight into the
                // core. The staple group then follows it: a value selects OneStaple, and clearing
                // it clears the group only if OneStaple was the group's choice.
                ValueEnum coverSheetMaterialValue = _ui1StapleFeatureManager.GetCurrentValue();

                using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, "{0} for {1}",
                    ValueIdClr.GetDisplayStringFromValueEnum(coverSheetMaterialValue), _uiStapleFeatureManager?.GetFeature().DisplayString,
                    ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "UIFeature_CurrentValueChanged"))
                {
                    _1StapleFeatureManager.SetCurrentValue(coverSheetMaterialValue);

                    if (coverSheetMaterialValue != ValueEnum.PleaseSelect)
                    {
                        _uiStapleFeatureManager.SetCurrentValue(ValueEnum.OneStaple);
                    }
                    else if (_uiStapleFeatureManager.GetCurrentValue() == ValueEnum.OneStaple)
                    {
                        _uiStapleFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }
                }
            }
            else if (sender == _uiPunchFeatureManager)
            {
                // Punch works like staple, without a one-staple special case. All three punch
                // features are cleared, then the chosen one is set at the location for the current
                // edge. PleaseSelect leaves all three cleared.
                ValueEnum eSelectedOption = _uiPunchFeatureManager.GetCurrentValue();

                using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, "{0} for {1}",
                    ValueIdClr.GetDisplayStringFromValueEnum(eSelectedOption), _uiPunchFeatureManager?.GetFeature().DisplayString,
                    ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "UIFeature_CurrentValueChanged"))
                {

                    if (_2PunchFeatureManager != null)
                    {
                        _2PunchFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }

                    if (_3PunchFeatureManager != null)
                    {
                        _3PunchFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }

                    if (_4PunchFeatureManager != null)
                    {
                        _4PunchFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }

                    if (eSelectedOption == ValueEnum.TwoHole)
                    {
                        SetCurrentValueBasedOnBindingEdge(_2PunchFeatureManager, true);
                    }
                    else if (eSelectedOption == ValueEnum.ThreeHole)
                    {
                        SetCurrentValueBasedOnBindingEdge(_3PunchFeatureManager, true);
                    }
                    else if (eSelectedOption == ValueEnum.FourHole)
                    {
                        SetCurrentValueBasedOnBindingEdge(_4PunchFeatureManager, true);
                    }
                }
            }
            else if (sender == _uiZFoldHalfsheetOrientationFeatureManager)
            {
                // Any chosen orientation, oversized or job, places core z-fold at the location for
                // the current binding edge. The orientation value itself is not sent to the core
                // here.
                ValueEnum zFoldHalfsheetOrientationValue = _uiZFoldHalfsheetOrientationFeatureManager.GetCurrentValue();
                using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, "{0} for {1}",
                    ValueIdClr.GetDisplayStringFromValueEnum(zFoldHalfsheetOrientationValue), _uiZFoldHalfsheetOrientationFeatureManager?.GetFeature().DisplayString,
                    ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "UIFeature_CurrentValueChanged"))
                {
                    if (zFoldHalfsheetOrientationValue == ValueEnum.PleaseSelect)
                    {
                        _foldFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }
                    else
                    {
                        SetCurrentValueBasedOnBindingEdge(_foldFeatureManager, true);
                    }
                }
            }
            else if (sender == _uiZFoldHalfsheetOnFeatureManager)
            {
                // The whole-sheet option turns core z-fold off. The exact half fold option turns
                // it on at the current binding edge's location.
                ValueEnum zFoldHalfsheetOnValue = _uiZFoldHalfsheetOnFeatureManager.GetCurrentValue();
                using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, "{0} for {1}",
                    ValueIdClr.GetDisplayStringFromValueEnum(zFoldHalfsheetOnValue), _uiZFoldHalfsheetOrientationFeatureManager?.GetFeature().DisplayString,
                    ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "UIFeature_CurrentValueChanged"))
                {
                    if (zFoldHalfsheetOnValue == ValueEnum.ZFoldHalfWholeSheetOneFold)
                    {
                        _foldFeatureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                    }
                    else
                    {
                        SetCurrentValueBasedOnBindingEdge(_foldFeatureManager, true);
                    }
                }
            }

            // Removal happens on every path through the method, including when the sender matched
            // none of the branches.
            _uiFeaturesBeingUpdated.Remove(uiFeatureManager);
        }

        /// <summary>
        /// Reacts to a binding edge change, and also to document processing changes, because that
        /// feature uses the same delegate. It moves a set one-staple corner to fit the new edge,
        /// re-places every set staple, punch and z-fold feature at the new edge's location, then
        /// rebuilds restrictions.
        /// </summary>
        private void BindLocation_CurrentValueChanged(object sender, EventArgs e)
        {
            if (!_isMultipleFinishingDialogOpen)
            {
                return;
            }

            ValueEnum eSelectedOption = _uiBindEdgeFeatureManager.GetCurrentValue();

            using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, "{0} for {1}",
                ValueIdClr.GetDisplayStringFromValueEnum(eSelectedOption), _uiBindEdgeFeatureManager?.GetFeature().DisplayString,
                ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "BindLocation_CurrentValueChanged"))
            {
                if (_1StapleFeatureManager != null)
                {
                    // Each case turns a corner that does not fit the new edge into one that does.
                    // Example: edge ShortEdgeRightBinding with corner
                    // OneStapleOnLeftEdgeVertically becomes OneStapleOnRightEdgeHorizontally. The
                    // corner is read once, so after the first if changes the core value, the
                    // second if still tests the old value and cannot also fire.
                    ValueEnum corner = _1StapleFeatureManager.GetCurrentValue();

                    if (corner != ValueEnum.PleaseSelect)
                    {
                        switch (eSelectedOption)
                        {
                            case ValueEnum.ShortEdgeLeftBinding:
                                if (corner == ValueEnum.OneStapleOnRightEdgeHorizontally)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnLeftEdgeVertically);
                                }
                                if (corner == ValueEnum.OneStapleOnRightEdgeVertically)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnLeftEdgeHorizontally);
                                }
                                break;
                            case ValueEnum.ShortEdgeRightBinding:
                                if (corner == ValueEnum.OneStapleOnLeftEdgeVertically)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnRightEdgeHorizontally);
                                }
                                if (corner == ValueEnum.OneStapleOnLeftEdgeHorizontally)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnRightEdgeVertically);
                                }
                                break;
                            case ValueEnum.LongEdgeTopBinding:
                                if (corner == ValueEnum.OneStapleOnLeftEdgeHorizontally)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnLeftEdgeVertically);
                                }
                                if (corner == ValueEnum.OneStapleOnRightEdgeVertically)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnRightEdgeHorizontally);
                                }
                                break;
                            case ValueEnum.LongEdgeBottomBinding:
                                if (corner == ValueEnum.OneStapleOnLeftEdgeVertically)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnLeftEdgeHorizontally);
                                }
                                if (corner == ValueEnum.OneStapleOnRightEdgeHorizontally)
                                {
                                    _1StapleFeatureManager.SetCurrentValue(ValueEnum.OneStapleOnRightEdgeVertically);
                                }
                                break;
                        }
                    }
                }

                // Passing false re-places only features that already have a value. Unset features
                // stay PleaseSelect, so changing the edge never switches a finishing option on.
                SetCurrentValueBasedOnBindingEdge(_2StapleFeatureManager, false);
                SetCurrentValueBasedOnBindingEdge(_4StapleFeatureManager, false);
                SetCurrentValueBasedOnBindingEdge(_centerStapleFeatureManager, false);
                SetCurrentValueBasedOnBindingEdge(_2PunchFeatureManager, false);
                SetCurrentValueBasedOnBindingEdge(_3PunchFeatureManager, false);
                SetCurrentValueBasedOnBindingEdge(_4PunchFeatureManager, false);
                SetCurrentValueBasedOnBindingEdge(_foldFeatureManager, false);

                UpdateMultipleFinishingStates();
            }
        }

        /// <summary>
        /// Sets a core feature to its location for the current binding edge. It acts only if the
        /// feature already has a value or the flag is true. A null manager, or a binding edge
        /// outside the four known values, does nothing. A restricted location is replaced by
        /// PleaseSelect, so the feature is cleared rather than left at the old edge. Example: edge
        /// LongEdgeTopBinding and FEAT_Punch3PosType give TopSideOption, or PleaseSelect if that
        /// option is restricted.
        /// </summary>
        private void SetCurrentValueBasedOnBindingEdge(IOptionFeatureManager featureManager, bool setValueEvenIfFeatureUnspecified)
        {
            ValueEnum bindEdgeValue = _uiBindEdgeFeatureManager.GetCurrentValue();

            if (featureManager != null)
            {
                using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "SetCurrentValueBasedOnBindingEdge"))
                {
                    if ((featureManager.GetCurrentValue() != ValueEnum.PleaseSelect) || setValueEvenIfFeatureUnspecified)
                    {
                        switch (bindEdgeValue)
                        {
                            case ValueEnum.ShortEdgeLeftBinding:
                                {
                                    ValueEnum newFastValue = GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.LEFT);

                                    if (!featureManager.GetOptionWithStateForValue(newFastValue).IsRestricted)
                                    {
                                        featureManager.SetCurrentValue(newFastValue);
                                    }
                                    else
                                    {
                                        featureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                                    }
                                    break;
                                }
                            case ValueEnum.ShortEdgeRightBinding:
                                {
                                    ValueEnum newFastValue = GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.RIGHT);

                                    if (!featureManager.GetOptionWithStateForValue(newFastValue).IsRestricted)
                                    {
                                        featureManager.SetCurrentValue(newFastValue);
                                    }
                                    else
                                    {
                                        featureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                                    }
                                    break;
                                }
                            case ValueEnum.LongEdgeTopBinding:
                                {
                                    ValueEnum newFastValue = GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.TOP);

                                    if (!featureManager.GetOptionWithStateForValue(newFastValue).IsRestricted)
                                    {
                                        featureManager.SetCurrentValue(newFastValue);
                                    }
                                    else
                                    {
                                        featureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                                    }
                                    break;
                                }
                            case ValueEnum.LongEdgeBottomBinding:
                                {
                                    ValueEnum newFastValue = GetLocationValueForFeature(featureManager.GetFeature().GetLeafFeatureEnumClr(), BindEdge.BOTTOM);

                                    if (!featureManager.GetOptionWithStateForValue(newFastValue).IsRestricted)
                                    {
                                        featureManager.SetCurrentValue(newFastValue);
                                    }
                                    else
                                    {
                                        featureManager.SetCurrentValue(ValueEnum.PleaseSelect);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a core feature's location value for an edge. The three punch features share one
        /// set of side options. One-staple has no entry, so FEAT_Staple1 or any other unlisted
        /// feature asserts and returns PleaseSelect. Example: FEAT_Staple4 with BindEdge.TOP gives
        /// StitchBottomLeft.
        /// </summary>
        private ValueEnum GetLocationValueForFeature(FeatureEnum feature, BindEdge bindEdge)
        {
            switch (feature)
            {
                case FeatureEnum.FEAT_Staple2:
                    {
                        switch (bindEdge)
                        {
                            case BindEdge.LEFT:
                                return ValueEnum.SaddleStitchLeft;
                            case BindEdge.RIGHT:
                                return ValueEnum.SaddleStitchRight;
                            case BindEdge.TOP:
                                return ValueEnum.SaddleStitchTop;
                            case BindEdge.BOTTOM:
                                return ValueEnum.SaddleStitchBottom;
                        }
                        break;
                    }
                case FeatureEnum.FEAT_StapleCenter:
                    {
                        switch (bindEdge)
                        {
                            case BindEdge.LEFT:
                                return ValueEnum.SaddleStitch3LeftCorner;
                            case BindEdge.RIGHT:
                                return ValueEnum.SaddleStitch3RightCorner;
                            case BindEdge.TOP:
                                return ValueEnum.SaddleStitch3TopCorner;
                            case BindEdge.BOTTOM:
                                return ValueEnum.SaddleStitch3BottomCorner;
                        }
                        break;
                    }
                case FeatureEnum.FEAT_Staple4:
                    {
                        switch (bindEdge)
                        {
                            case BindEdge.LEFT:
                                return ValueEnum.StitchTopLeft;
                            case BindEdge.RIGHT:
                                return ValueEnum.StitchTopRight;
                            case BindEdge.TOP:
                                return ValueEnum.StitchBottomLeft;
                            case BindEdge.BOTTOM:
                                return ValueEnum.StitchBottomRight;
                        }
                        break;
                    }
                case FeatureEnum.FEAT_Punch2PosType:
                case FeatureEnum.FEAT_Punch3PosType:
                case FeatureEnum.FEAT_Punch4PosType:
                    {
                        switch (bindEdge)
                        {
                            case BindEdge.LEFT:
                                return ValueEnum.LeftSideOption;
                            case BindEdge.RIGHT:
                                return ValueEnum.RightSideOption;
                            case BindEdge.TOP:
                                return ValueEnum.TopSideOption;
                            case BindEdge.BOTTOM:
                                return ValueEnum.BottomSideOption;
                        }
                        break;
                    }
                case FeatureEnum.FEAT_ZFolding:
                    {
                        switch (bindEdge)
                        {
                            case BindEdge.LEFT:
                                return ValueEnum.ZFoldHalfFolder;
                            case BindEdge.RIGHT:
                                return ValueEnum.ZFoldHalfFolderRotated;
                            case BindEdge.TOP:
                                return ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedRight;
                            case BindEdge.BOTTOM:
                                return ValueEnum.ZFoldHalfExactHalfFoldFolderRotatedLeft;
                        }
                        break;
                    }
            }

            ObrefenDebug.Assert(false, "Unhandled feature " + feature.ToString() + " or location " + bindEdge.ToString());
            return ValueEnum.PleaseSelect;
        }

        /// <summary>
        /// Subscribes the UI handler to each existing UI option feature, and the binding-location
        /// handler to the binding edge and document processing features. A second call without
        /// unregistering in between would add the handlers again; InitializeUIFeatures keeps the
        /// order by unregistering first.
        /// </summary>
        private void RegisterUIFeaturesForCurrentValueChanges()
        {
            if (_uiStapleFeatureManager != null)
            {
                _uiStapleFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
            }

            if (_uiPunchFeatureManager != null)
            {
                _uiPunchFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
            }

            if (_uiZFoldHalfsheetOrientationFeatureManager != null)
            {
                _uiZFoldHalfsheetOrientationFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
            }

            if (_uiZFoldHalfsheetOnFeatureManager != null)
            {
                _uiZFoldHalfsheetOnFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
            }

            if (_ui1StapleFeatureManager != null)
            {
                _ui1StapleFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
            }

            // No null check: the binding edge feature is always registered in IntegrateSourceData
            // before this method first runs.
            _uiBindEdgeFeatureManager.CurrentValueChanged += _bindLocationChangedEventHandler;

            if (_orientationFeatureManager != null)
            {
                _orientationFeatureManager.CurrentValueChanged += _bindLocationChangedEventHandler;
            }
        }

        /// <summary>
        /// Mirror of the register method. It removes the same delegate objects from the same
        /// features, so the two must be kept in step when a UI feature is added.
        /// </summary>
        private void UnregisterUIFeaturesForCurrentValueChanges()
        {
            if (_uiStapleFeatureManager != null)
            {
                _uiStapleFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }

            if (_uiPunchFeatureManager != null)
            {
                _uiPunchFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }

            if (_uiZFoldHalfsheetOrientationFeatureManager != null)
            {
                _uiZFoldHalfsheetOrientationFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }

            if (_uiZFoldHalfsheetOnFeatureManager != null)
            {
                _uiZFoldHalfsheetOnFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }

            if (_ui1StapleFeatureManager != null)
            {
                _ui1StapleFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
            }

            _uiBindEdgeFeatureManager.CurrentValueChanged -= _bindLocationChangedEventHandler;

            if (_orientationFeatureManager != null)
            {
                _orientationFeatureManager.CurrentValueChanged -= _bindLocationChangedEventHandler;
            }
        }

        /// <summary>
        /// Converts the UI binding edge value to BindEdge. An unknown value asserts and falls back
        /// to LEFT.
        /// </summary>
        private BindEdge GetBindEdge()
        {
            ValueEnum bindEdge = _uiBindEdgeFeatureManager.GetCurrentValue();

            switch (bindEdge)
            {
                case ValueEnum.ShortEdgeLeftBinding:
                    return BindEdge.LEFT;
                case ValueEnum.ShortEdgeRightBinding:
                    return BindEdge.RIGHT;
                case ValueEnum.LongEdgeTopBinding:
                    return BindEdge.TOP;
                case ValueEnum.LongEdgeBottomBinding:
                    return BindEdge.BOTTOM;
            }

            ObrefenDebug.Assert(false, "Unexpected binding edge value: " + _uiBindEdgeFeatureManager.GetCurrentValue().ToString());

            return BindEdge.LEFT; //default value
        }

        /// <summary>
        /// Rebuilds the restriction overrides of the staple, punch and z-fold orientation UI
        /// options from the core features and the current binding edge. Each list starts with an
        /// unrestricted PleaseSelect, so the user can always clear a choice. Returns at once while
        /// the dialog is closed.
        /// </summary>
        private void UpdateMultipleFinishingStates()
        {
            if (!_isMultipleFinishingDialogOpen)
            {
                return;
            }

            using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED | ExecutionContextEnum.INTERNAL, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "UpdateMultipleFinishingStates"))
            {
                BindEdge eBindEdgeSelection = GetBindEdge();

                if (_uiStapleFeatureManager != null)
                {
                    List<OptionWithStateCS> newStates = new List<OptionWithStateCS>();

                    OptionWithStateCS pleaseSelect = new OptionWithStateCS(ValueEnum.PleaseSelect);
                    pleaseSelect.IsRestricted = false;
                    newStates.Add(pleaseSelect);

                    // One-staple is checked only as a whole feature. No edge location is tested
                    // for it, because GetLocationValueForFeature has no entry for FEAT_Staple1.
                    if (_1StapleFeatureManager != null)
                    {
                        OptionWithStateCS oneStaple = new OptionWithStateCS(GetUiValueForFinishingFeature(_1StapleFeatureManager.GetFeature().GetLeafFeatureEnumClr()));
                        oneStaple.IsRestricted = _1StapleFeatureManager.IsRestricted();
                        newStates.Add(oneStaple);
                    }

                    UpdateValueStateForFeature(_2StapleFeatureManager, newStates, eBindEdgeSelection);
                    UpdateValueStateForFeature(_4StapleFeatureManager, newStates, eBindEdgeSelection);
                    UpdateValueStateForFeature(_centerStapleFeatureManager, newStates, eBindEdgeSelection);

                    _uiStapleFeatureManager.SetValueStateOverrides(newStates);
                }

                if (_uiPunchFeatureManager != null)
                {
                    List<OptionWithStateCS> newStates = new List<OptionWithStateCS>();

                    OptionWithStateCS pleaseSelect = new OptionWithStateCS(ValueEnum.PleaseSelect);
                    pleaseSelect.IsRestricted = false;
                    newStates.Add(pleaseSelect);

                    UpdateValueStateForFeature(_2PunchFeatureManager, newStates, eBindEdgeSelection);
                    UpdateValueStateForFeature(_3PunchFeatureManager, newStates, eBindEdgeSelection);
                    UpdateValueStateForFeature(_4PunchFeatureManager, newStates, eBindEdgeSelection);

                    _uiPunchFeatureManager.SetValueStateOverrides(newStates);
                }

                if (_uiZFoldHalfsheetOrientationFeatureManager != null)
                {
                    List<OptionWithStateCS> newStates = new List<OptionWithStateCS>();

                    OptionWithStateCS pleaseSelect = new OptionWithStateCS(ValueEnum.PleaseSelect);
                    pleaseSelect.IsRestricted = false;
                    newStates.Add(pleaseSelect);

                    // Z-fold orientation is blocked when the core z-fold feature is restricted, or
                    // when its location for the current edge is restricted.
                    bool isRotationRestricted = _foldFeatureManager.IsRestricted()
                        || _foldFeatureManager.GetOptionWithStateForValue(GetLocationValueForFeature(FeatureEnum.FEAT_ZFolding, eBindEdgeSelection)).IsRestricted;

                    bool isJobSizeOversized = FinishingUtility.IsJobMediaOversized(_vdUIServices);
                    // For oversized media the two orientation options exclude each other according
                    // to document processing. Example: with no rotation restriction and
                    // DocumentProcessingDefaults, OrientationOversized stays selectable and
                    // JobOrientationOversized is restricted; any other document processing value
                    // does the opposite. For other media, both options follow only the rotation
                    // restriction.
                    if (isJobSizeOversized)
                    {
                        bool isDocProcessingDefaults = _vdUIServices.GetFeatureManagerProvider()
                           .GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FEAT_DocumentProcesing))
                           .GetCurrentValue() == ValueEnum.DocumentProcessingDefaults;

                        OptionWithStateCS orientationOversized = new OptionWithStateCS(ValueEnum.OrientationOversized);
                        orientationOversized.IsRestricted = isRotationRestricted || !isDocProcessingDefaults;
                        newStates.Add(orientationOversized);

                        OptionWithStateCS jobOrientationOversized = new OptionWithStateCS(ValueEnum.JobOrientationOversized);
                        jobOrientationOversized.IsRestricted = isRotationRestricted || isDocProcessingDefaults;
                        newStates.Add(jobOrientationOversized);
                    }
                    else
                    {
                        OptionWithStateCS orientationOversized = new OptionWithStateCS(ValueEnum.OrientationOversized);
                        orientationOversized.IsRestricted = isRotationRestricted;
                        newStates.Add(orientationOversized);

                        OptionWithStateCS jobOrientationOversized = new OptionWithStateCS(ValueEnum.JobOrientationOversized);
                        jobOrientationOversized.IsRestricted = isRotationRestricted;
                        newStates.Add(jobOrientationOversized);
                    }

                    _uiZFoldHalfsheetOrientationFeatureManager.SetValueStateOverrides(newStates);
                }
            }
        }

        /// <summary>
        /// Appends one UI option state for a core feature. It is restricted if the feature as a
        /// whole, or its location for the given edge, is restricted. A null manager adds nothing,
        /// so the list holds entries only for existing core features. Example: two-hole punch with
        /// edge TOP is restricted when TopSideOption is restricted, even if LeftSideOption is free.
        /// </summary>
        private void UpdateValueStateForFeature(IOptionFeatureManager optionFeatureManager, List<OptionWithStateCS> states,
            BindEdge bindEdge)
        {
            if (optionFeatureManager != null)
            {
                FeatureEnum feature = optionFeatureManager.GetFeature().GetLeafFeatureEnumClr();

                OptionWithStateCS optionWithState = new OptionWithStateCS(GetUiValueForFinishingFeature(feature));
                optionWithState.IsRestricted = optionFeatureManager.IsRestricted() ||
                    optionFeatureManager.GetOptionWithStateForValue(GetLocationValueForFeature(feature, bindEdge)).IsRestricted;

                states.Add(optionWithState);
            }
        }

        /// <summary>
        /// Uses the same edge mapping as GetUiValuesForOneStaple, but for a single value. Anything
        /// else, PleaseSelect included, gives PleaseSelect.
        /// </summary>
        private ValueEnum ConvertOneStapleValueToUiValue(ValueEnum oneStapleValue)
        {
            switch (oneStapleValue)
            {
                case ValueEnum.OneStapleOnLeftEdgeVertically:
                    return ValueEnum.StapleOnLeftEdgeOption;
                case ValueEnum.OneStapleOnRightEdgeVertically:
                    return ValueEnum.StapleOnRightEdgeOption;
                case ValueEnum.OneStapleOnLeftEdgeHorizontally:
                    return ValueEnum.StapleOnTopEdgeOption;
                case ValueEnum.OneStapleOnRightEdgeHorizontally:
                    return ValueEnum.StapleOnBottomEdgeOption;
                default:
                    return ValueEnum.PleaseSelect;
            }
        }

        /// <summary>
        /// Sets up the core features, the UI features offered in the dialog, the action taker
        /// registration and the UI subscriptions. Order matters here. Staple core features come
        /// first, so the UI staple's current value can be derived from them. Z-fold comes before
        /// the orientation lookup, and both handler delegates are assigned before
        /// RegisterUIFeaturesForCurrentValueChanges. Always returns true.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            List<ValueEnum> staplingValues = new List<ValueEnum>();

            // Assigned before any registration, so the register method subscribes a non-null
            // delegate.
            _uiFeatureChangedEventHandler = UIFeature_CurrentValueChanged;

            _1StapleFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_Staple1, staplingValues);
            _2StapleFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_Staple2, staplingValues);
            _4StapleFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_Staple4, staplingValues);
            _centerStapleFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_StapleCenter, staplingValues);

            // The UI staple feature is added only when at least one staple core feature is
            // supported. Its default is PleaseSelect, and its current value comes from the core
            // features; for example, it is TwoStaples if two-staple is already set.
            if (staplingValues.Count > 0)
            {
                ValueEnum value = GetCurrentUiValueFromDataModelFeatures(FeatureEnum.UI_STAPLE);

                CoreInterop.FeatureIdentifierClr featureItem = new CoreInterop.FeatureIdentifierClr(FeatureEnum.UI_STAPLE);
                sourceDataIntegrator.AddOptionFeatureAsSupported(featureItem, staplingValues, ValueEnum.PleaseSelect, value, false, true);
                _uiStapleFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureItem);
            }

            List<ValueEnum> punchingValues = new List<ValueEnum>();
            _2PunchFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_Punch2PosType, punchingValues);
            _3PunchFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_Punch3PosType, punchingValues);
            _4PunchFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_Punch4PosType, punchingValues);

            // The UI punch feature follows the same rule: it exists only if at least one punch
            // core feature passed, and its starting value comes from the core by priority.
            if (punchingValues.Count > 0)
            {
                ValueEnum value = GetCurrentUiValueFromDataModelFeatures(FeatureEnum.UI_PUNCH);

                CoreInterop.FeatureIdentifierClr featureItem = new CoreInterop.FeatureIdentifierClr(FeatureEnum.UI_PUNCH);
                sourceDataIntegrator.AddOptionFeatureAsSupported(featureItem, punchingValues, ValueEnum.PleaseSelect, value, false, true);
                _uiPunchFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureItem);
            }


            List<ValueEnum> foldingValues = new List<ValueEnum>();
            _foldFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_ZFolding, foldingValues);
            // Requires _foldFeatureManager, so it must follow the z-fold initialization on the
            // line above.
            _uiZFoldHalfsheetOrientationFeatureManager = InitializeZFoldHalfSheetOrientation();


            List<ValueEnum> coverSheetMaterialValues = new List<ValueEnum>();
            // The one-staple UI feature offers exactly the core one-staple capabilities and starts
            // at the core's current value. This is why values can pass straight between the two in
            // the change handlers.
            if (_1StapleFeatureManager != null)
            {
                ValueEnum value = _1StapleFeatureManager.GetCurrentValue();
                CoreInterop.FeatureIdentifierClr featureItem = new CoreInterop.FeatureIdentifierClr(FeatureEnum.UI_COVERSHEETMATERIAL);

                IList<ValueEnum> oneStapleCapabilitiesList = _1StapleFeatureManager.GetCapabilities();
                foreach (ValueEnum capability in oneStapleCapabilitiesList)
                {
                    coverSheetMaterialValues.Add(capability);
                }

                sourceDataIntegrator.AddOptionFeatureAsSupported(featureItem, coverSheetMaterialValues, ValueEnum.PleaseSelect, value, false, true);
                _ui1StapleFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureItem);
            }

            List<ValueEnum> bindingValues = new List<ValueEnum>();
            {
                // stapleFM is used as one of retaining (and guaranteed to be non-null) capabilities feature manager
                // in case whoever deciding on binding edge was changed to be used feature manager it could be null 
                // accidentally so rather than if clause (which needs to be used whenever we decide go with another one) 
                // limiting validity of the variable only to this scope
                IOptionFeatureManager stapleFM = null;
                if (_2StapleFeatureManager != null)
                {
                    stapleFM = _2StapleFeatureManager;
                }
                else if (_4StapleFeatureManager != null)
                {
                    stapleFM = _4StapleFeatureManager;
                }
                else if (_centerStapleFeatureManager != null)
                {
                    stapleFM = _centerStapleFeatureManager;
                }

                // These assert that some multi-staple feature exists with at least four
                // capabilities. The binding edge feature below is registered whether or not they
                // hold.
                ObrefenDebug.Assert(stapleFM != null, "stapleFM cannot be null");
                ObrefenDebug.Assert(stapleFM.GetCapabilities().Count >= 4, "stapleFM.GetCapabilities().Count < 4");

                // The four binding edges, with ShortEdgeLeftBinding as both default and starting
                // value. The order here is the order passed to the integrator.
                bindingValues.Add(ValueEnum.LongEdgeBottomBinding);
                bindingValues.Add(ValueEnum.ShortEdgeLeftBinding);
                bindingValues.Add(ValueEnum.ShortEdgeRightBinding);
                bindingValues.Add(ValueEnum.LongEdgeTopBinding);

                CoreInterop.FeatureIdentifierClr featureItem = new CoreInterop.FeatureIdentifierClr(FeatureEnum.UI_MULTIPLE_FINISHING_BINDING_EDGE);

                sourceDataIntegrator.AddOptionFeatureAsSupported(featureItem, bindingValues, ValueEnum.ShortEdgeLeftBinding, ValueEnum.ShortEdgeLeftBinding, false, true);
                _uiBindEdgeFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureItem);
                _bindLocationChangedEventHandler = BindLocation_CurrentValueChanged;

                // The on/off toggle is created only together with the orientation feature. It
                // starts at the whole-sheet option, which the toggle handler treats as z-fold off.
                if (_uiZFoldHalfsheetOrientationFeatureManager != null)
                {
                    bindingValues = new List<ValueEnum>();
                    bindingValues.Add(ValueEnum.ZFoldHalfExactHalfFold);
                    bindingValues.Add(ValueEnum.ZFoldHalfWholeSheetOneFold);
                    CoreInterop.FeatureIdentifierClr featureItemOn = new CoreInterop.FeatureIdentifierClr(FeatureEnum.ZFolding_01);
                    sourceDataIntegrator.AddOptionFeatureAsSupported(featureItemOn, bindingValues, ValueEnum.ZFoldHalfWholeSheetOneFold,
                        ValueEnum.ZFoldHalfWholeSheetOneFold, false, true);
                    _uiZFoldHalfsheetOnFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureItemOn);
                }
                // Document processing changes reach BindLocation_CurrentValueChanged through the
                // registration below.
                _orientationFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.FEAT_DocumentProcesing));

                // Registers for the one-staple preparation request that TakeAction handles.
                _vdUIServices.GetActionCenter().RegisterActionTaker(ActionRequest.PREP_FOR_MULTI_FINISHING_SELECTION, this);

                // First subscription of the UI handlers. InitializeUIFeatures later unregisters
                // and re-registers them around its own updates.
                RegisterUIFeaturesForCurrentValueChanges();

                return true;
            }
        }

        /// <summary>
        /// Handles the one-staple preparation request by selecting OneStaple in the UI staple
        /// group. Any other parameter for this request asserts, other requests are ignored, and the
        /// method always returns true.
        /// </summary>
        public bool TakeAction(ActionData actionData)
        {
            if (actionData.Request == ActionRequest.PREP_FOR_MULTI_FINISHING_SELECTION)
            {
                string strFeature = actionData.Param.ToString();

                // The parameter is matched by its string form, so only this exact text selects
                // one-staple.
                if (strFeature == "FEAT_UI_MULTI_FINISHING_1_STAPLE")
                {
                    using (new ObrefenExecutionContext(ExecutionContextEnum.MENU | ExecutionContextEnum.USER_INITIATED, ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION, "TakeAction"))
                    {
                        _uiStapleFeatureManager.SetCurrentValue(
                            GetUiValueForFinishingFeature(FeatureEnum.FEAT_Staple1));
                    }
                }
                else
                {
                    ObrefenDebug.Assert(false, "Unexpected feature param on action PREP_FOR_MULTI_FINISHING_SELECTION: " + actionData.Param?.ToString());
                }
            }

            return true;
        }

        public void Dispose()
        {

        }
    }
}
