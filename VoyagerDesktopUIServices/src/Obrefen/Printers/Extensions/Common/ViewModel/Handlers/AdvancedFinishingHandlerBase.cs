/*
 * Keeps a set of core finishing features (staples, punches, coil punch, fold, perfect binding, pad
 * printing, two-sided trimmer, DFA, booklet and an unspecified feature) in step with three UI
 * option features: basic finishing, finishing with the pad panel open, and finishing with the
 * trimmer panel open. IntegrateSourceData finds the supported core managers, builds a value list
 * for each UI feature, registers those features, wires the listeners and computes restriction
 * overrides. A UI selection goes through UIFeature_CurrentValueChanged, which keeps the chosen
 * core feature and clears the others. In the other direction, GetUiFeatureValueFromCoreFeatures
 * reduces the core values to a single UI value. Core listeners are detached while UI choices are
 * written and while saved settings load, so the two directions do not trigger each other. The
 * class also answers string requests, building finishing labels with position details and summary
 * names.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CoreInterop;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;

#endregion Using Directives

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// Extends the base finishing handler with staples, punches, perfect binding, pad printing, a
    /// two-sided trimmer, DFA and an unspecified feature. Several managers it reads come from the
    /// base class, such as _uiFeatureManager, _foldFeatureManager, _coilPunchFeatureManager and the
    /// booklet managers. IntegrateSourceData has to run before the event handlers, UpdateUiStates
    /// or the multiple-selection path, because it assigns the managers and handler delegates those
    /// methods use.
    /// </summary>
    public abstract class AdvancedFinishingHandlerBase : FinishingHandlerBase, IUIHandler, IDisposable, IStringRequestHandler
    {
        #region Private/Protected data

        /// <summary>
        /// Core one-staple manager. It stays null when the feature is absent or unsupported;
        /// GetUiFeatureValueFromCoreFeatures then reads it as not specified and
        /// UpdateUiStateForFeature counts it as restricted.
        /// </summary>
        protected IOptionFeatureManager _1StapleFeatureManager = null;
        /// <summary>
        /// Two-staple manager. With the one, four and center staple managers it forms the staple
        /// group, which counts once in UpdateUiStates and once in the multiple-selection decision
        /// of IntegrateSourceData.
        /// </summary>
        protected IOptionFeatureManager _2StapleFeatureManager = null;
        /// <summary>
        /// Four-staple manager. It comes after one and two staples in the derivation order, so a
        /// one- or two-staple value set at the same time wins.
        /// </summary>
        protected IOptionFeatureManager _4StapleFeatureManager = null;
        /// <summary>
        /// Center-staple manager, the last staple checked in the derivation order.
        /// </summary>
        protected IOptionFeatureManager _centerStapleFeatureManager = null;
        /// <summary>
        /// Two-hole punch manager. Punches are collected first in IntegrateSourceData, so their UI
        /// values head every UI list.
        /// </summary>
        protected IOptionFeatureManager _2PunchFeatureManager = null;
        /// <summary>
        /// Three-hole punch manager, part of the punch group that counts toward multiple selection.
        /// </summary>
        protected IOptionFeatureManager _3PunchFeatureManager = null;
        /// <summary>
        /// Four-hole punch manager. Coil punch is kept in a base field and is not part of this
        /// group.
        /// </summary>
        protected IOptionFeatureManager _4PunchFeatureManager = null;
        /// <summary>
        /// Core unspecified manager, kept only when the feature is supported and otherwise set back
        /// to null. ClearAllFinishingFeaturesExceptFor marks it specified for any other choice, and
        /// it is among the core features listened to.
        /// </summary>
        protected IOptionFeatureManager _unspecifiedFeatureManager = null;
        /// <summary>
        /// Perfect binding manager, looked up under the booklet parent path. Choosing it is the
        /// only choice that leaves the tab finishing option unchanged.
        /// </summary>
        protected IOptionFeatureManager _perfectBindingFeatureManager = null;
        /// <summary>
        /// Pad printing core manager. Its unspecified value comes from
        /// GetUnspecifiedValueForFeature, and multiple selection clears it only while the pad panel
        /// is closed.
        /// </summary>
        protected IOptionFeatureManager _padPrintingFeatureManager = null;
        /// <summary>
        /// DFA manager, looked up under FEAT_VMOPTIONBOOKLET. Multiple selection clears it.
        /// </summary>
        protected IOptionFeatureManager _dfaFinishingFeatureManager = null;
        /// <summary>
        /// Two-sided trimmer core manager. Like pad printing, it has its own unspecified value and
        /// keeps its value under multiple selection while its panel is open.
        /// </summary>
        protected IOptionFeatureManager _TwoSidedTrimmerFeatureManager = null;
        /// <summary>
        /// Created in IntegrateSourceData only when the basic UI feature offers multiple selection,
        /// and integrated with the same integrator and provider.
        /// </summary>
        protected MultipleFinishingHandler _multiFinishingHandler = null;

        #endregion Private/Protected data

        #region Public interface
        /// <summary>
        /// Only passes the services to the base. No manager exists until IntegrateSourceData runs.
        /// </summary>
        public AdvancedFinishingHandlerBase(IUIServices uiServices)
            : base(uiServices)
        {
        }

        /// <summary>
        /// Records whether the pad panel is open and ties the pad UI feature's change events to
        /// that state, so pad UI changes reach UIFeature_CurrentValueChanged only while the panel
        /// is open. Two calls with true in a row add the handler twice, because C# events keep
        /// duplicate delegates, and a single call with false then removes only one of them.
        /// </summary>
        public void SetPadPrintingFlag(bool bPadPrintingOpen)
        {
            // Set before the null check, so the flag takes effect in the value derivation, the
            // clear, multiple selection and the display strings even when the pad UI manager does
            // not exist.
            _bPadPrintingOpen = bPadPrintingOpen;
            // The pad UI manager is null before IntegrateSourceData or when the provider returned
            // none. In that case only the flag changes.
            if (_uiPadFinishingFeatureManager != null)
            {
                // Closing detaches the handler, so values written to the pad UI feature while the
                // panel is closed do not trigger a core update.
                if (!_bPadPrintingOpen)
                {
                    _uiPadFinishingFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
                }
                else
                {
                    _uiPadFinishingFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
                }
            }
        }

        /// <summary>
        /// Returns the value last passed to SetPadPrintingFlag, which is false until that method is
        /// called.
        /// </summary>
        public bool IsPadPrintingPanelOpen()
        {
            return _bPadPrintingOpen;
        }
        /// <summary>
        /// Follows the same pattern as SetPadPrintingFlag for the two-sided trimmer panel and its
        /// UI feature. The two flags are independent and can both be true.
        /// </summary>
        public void SetTwoSidedTrimmerFlag(bool bTwosidedTrimmerOpen)
        {
            // Read by the same methods as the pad flag. In GetUiFeatureValueFromCoreFeatures the
            // pad test runs first, so with both panels open the pad value wins.
            _bTwosidedTrimmerOpen = bTwosidedTrimmerOpen;
            if (_uiTwoSidedTrimmerFeatureManager != null)
            {
                if (!_bTwosidedTrimmerOpen)
                {
                    _uiTwoSidedTrimmerFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
                }
                else
                {
                    _uiTwoSidedTrimmerFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
                }
            }
        }
        /// <summary>
        /// Returns the value last passed to SetTwoSidedTrimmerFlag, which is false until that
        /// method is called.
        /// </summary>
        public bool IsTwoSidedTrimmerPanelOpen()
        {
            return _bTwosidedTrimmerOpen;
        }
        /// <summary>
        /// Reduces the core finishing features to one UI value. Order matters: staples are checked
        /// first, then punches, coil punch, perfect binding, pad printing, the two-sided trimmer,
        /// DFA, folding, booklet and unspecified, and the first match wins. A manager that is null
        /// counts as not specified.
        /// </summary>
        protected override ValueEnum GetUiFeatureValueFromCoreFeatures(IOptionFeatureManager uiFeature)
        {
            // The pad and two-sided trimmer UI features use the same mapping as the basic
            // finishing feature. These flags stop a pad or trimmer UI feature from reporting its
            // own panel as its value.
            bool bPad = (uiFeature != null) && (uiFeature.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_UI_FINISHING_WHEN_PAD_OPEN);
            // Both flags are false when uiFeature is null. That is how IntegrateSourceData gets
            // the basic-feature result before _uiFeatureManager exists.
            bool bTwosidedTrimmer = (uiFeature != null) && (uiFeature.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_UI_FINISHING_WHEN_TWO_SIDED_TRIMMER_OPEN);
            // Each core value is read once, up front. A missing manager yields
            // VAL_BOOLEAN_NOT_SPECIFIED, so the tests below compare against that value. The
            // exceptions are pad printing and the trimmer, which are compared with their active
            // values.
            ValueEnum e262 = _1StapleFeatureManager != null ? _1StapleFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e264 = _2StapleFeatureManager != null ? _2StapleFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e773 = _4StapleFeatureManager != null ? _4StapleFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e263 = _centerStapleFeatureManager != null ? _centerStapleFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e265 = _2PunchFeatureManager != null ? _2PunchFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e266 = _3PunchFeatureManager != null ? _3PunchFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e267 = _4PunchFeatureManager != null ? _4PunchFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            // Coil punch, fold and both booklet managers are base-class fields. The booklet ones
            // stay null unless booklet finishing is managed.
            ValueEnum e598 = _coilPunchFeatureManager != null ? _coilPunchFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e268 = _foldFeatureManager != null ? _foldFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e331 = _bookletFinishingFeatureManager != null ? _bookletFinishingFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e199 = _bookletFeatureManager != null ? _bookletFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e804 = _perfectBindingFeatureManager != null ? _perfectBindingFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            // Pad and trimmer are tested for their active value rather than for being specified,
            // because at rest they hold their own unspecified value from
            // GetUnspecifiedValueForFeature.
            ValueEnum e923 = _padPrintingFeatureManager != null ? _padPrintingFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e136 = _dfaFinishingFeatureManager != null ? _dfaFinishingFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e1007 = _TwoSidedTrimmerFeatureManager != null ? _TwoSidedTrimmerFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            ValueEnum e881 = _unspecifiedFeatureManager != null ? _unspecifiedFeatureManager.GetCurrentValue() : ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;

            // With a staple set, an open or selected pad or trimmer panel takes precedence over
            // the staple. A punch or fold set alongside the staple makes the value the
            // multiple-finishing selection.
            if (e262 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Example: deriving for the pad UI with the pad panel open and only one staple
                // set. bPad is true, so this test fails; the trimmer test fails and no punch or
                // fold is set, so the result is VAL_UI_1_STAPLE.
                if (!bPad && (_bPadPrintingOpen || (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING)))
                    return ValueEnum.VAL_UI_PADFINISHING;
                else if (!bTwosidedTrimmer && (_bTwosidedTrimmerOpen || (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING)))
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                else if (e265 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e266 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e267 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e268 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
                    return ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION;
                else
                    return ValueEnum.VAL_UI_1_STAPLE;
            }
            else if (e264 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Example: two staples and a three-hole punch set, both panels closed, pad and
                // trimmer at rest. The first branch is skipped because e262 is not specified, both
                // panel tests here fail, and e266 matches, so the result is
                // VAL_UI_MULTIPLE_FINISHING_SELECTION.
                if (!bPad && (_bPadPrintingOpen || (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING)))
                    return ValueEnum.VAL_UI_PADFINISHING;
                else if (!bTwosidedTrimmer && (_bTwosidedTrimmerOpen || (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING)))
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                else if (e265 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e266 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e267 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e268 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
                    return ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION;
                else
                    return ValueEnum.VAL_UI_2_STAPLES;
            }
            else if (e773 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Same rules as the other staple branches. A one- or two-staple value set together
                // with four staples never reaches this branch.
                if (!bPad && (_bPadPrintingOpen || (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING)))
                    return ValueEnum.VAL_UI_PADFINISHING;
                else if (!bTwosidedTrimmer && (_bTwosidedTrimmerOpen || (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING)))
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                else if (e265 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e266 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e267 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e268 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
                    return ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION;
                else
                    return ValueEnum.VAL_UI_4_STAPLES;
            }
            else if (e263 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Center staple is the last staple branch. A coil punch or booklet value alongside
                // a staple is not tested, so the staple result stands.
                if (!bPad && (_bPadPrintingOpen || (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING)))
                    return ValueEnum.VAL_UI_PADFINISHING;
                else if (!bTwosidedTrimmer && (_bTwosidedTrimmerOpen || (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING)))
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                else if (e265 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e266 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e267 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED || e268 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
                    return ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION;
                else
                    return ValueEnum.VAL_UI_CENTER_STAPLE;
            }
            else if (e265 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // For punches, only a fold alongside counts as multiple finishing, because staples
                // were already ruled out by the branches above.
                if (!bPad && (_bPadPrintingOpen || (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING)))
                    return ValueEnum.VAL_UI_PADFINISHING;
                else if (!bTwosidedTrimmer && (_bTwosidedTrimmerOpen || (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING)))
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                else if (e268 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
                    return ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION;
                else
                    return ValueEnum.VAL_UI_2_PUNCH_HOLES;
            }
            else if (e266 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Three-hole punch is reached only when no staple and no two-hole punch is set.
                if (!bPad && (_bPadPrintingOpen || (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING)))
                    return ValueEnum.VAL_UI_PADFINISHING;
                else if (!bTwosidedTrimmer && (_bTwosidedTrimmerOpen || (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING)))
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                else if (e268 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
                    return ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION;
                else
                    return ValueEnum.VAL_UI_3_PUNCH_HOLES;
            }
            else if (e267 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Four-hole punch follows the same pad, trimmer and fold rules as the other
                // punches.
                if (!bPad && (_bPadPrintingOpen || (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING)))
                    return ValueEnum.VAL_UI_PADFINISHING;
                else if (!bTwosidedTrimmer && (_bTwosidedTrimmerOpen || (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING)))
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                else if (e268 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
                    return ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION;
                else
                    return ValueEnum.VAL_UI_4_PUNCH_HOLES;
            }
            else if (e598 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Coil punch never combines into multiple finishing. Only the pad and trimmer
                // panels override it.
                if (!bPad && (_bPadPrintingOpen || (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING)))
                    return ValueEnum.VAL_UI_PADFINISHING;
                else if (!bTwosidedTrimmer && (_bTwosidedTrimmerOpen || (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING)))
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                else
                    return ValueEnum.VAL_UI_COIL_PUNCH;
            }
            else if (e804 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Perfect binding is not overridden by the pad or trimmer panel flags.
                return ValueEnum.VAL_UI_PERFECT_BINDING;
            }
            else if (e923 == ValueEnum.VAL_PAD_FINISHING_PADPRINTING && !bPad)
            {
                // Unlike the branches above, an open pad flag alone does not reach this result.
                // The core pad feature itself has to hold the pad printing value.
                return ValueEnum.VAL_UI_PADFINISHING;
            }
            else if (e1007 == ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING && !bTwosidedTrimmer)
            {
                // In the same way, the trimmer result here needs the core trimmer value, not only
                // an open panel.
                return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
            }
            else if (e136 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Any specified DFA value gives the DFA UI value. The specific DFA choice appears
                // only in the display string.
                return ValueEnum.VAL_UI_DENMARK_FINISHING;
            }
            else if (e268 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
            {
                // Every fold value collapses to the single UI folding value through
                // GetUiFoldingValue.
                return GetUiFoldingValue(e268);
            }
            else if ((e331 != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED && e331 != ValueEnum.VAL_OFF) || e199 == ValueEnum.VAL_VMOPTIONBOOKLET_BOOKLETMAKER)
            {
                // Booklet counts when booklet finishing holds a value other than off, or the
                // booklet option holds the booklet-maker value. The UI value comes from the base
                // class.
                return GetUIFinishingValueForBooklet();
            }
            else if (e881 == ValueEnum.VAL_UNSPECIFIED && (!bPad && !bTwosidedTrimmer))
            {
                // Only the basic feature can report the not-specified state. For the pad or
                // trimmer UI, a core unspecified value falls through to "No finishing".
                return ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            }

            // The fallback is the "No finishing" UI value.
            return ValueEnum.VAL_UI_UNSPECIFIED;
        }

        /// <summary>
        /// Handles changes to the saved-settings flag and to the basic, pad or trimmer UI features.
        /// UI selections are ignored while saved settings are loading.
        /// </summary>
        protected override void UIFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            // The saved-settings flag is the only boolean manager wired to this handler, so the
            // type test and its feature id separate it from the three option UI features.
            if (sender is VoyagerDesktopUIServices.Model.VoyagerDataModelBooleanFeatureManager &&
                ((VoyagerDesktopUIServices.Model.VoyagerDataModelBooleanFeatureManager)sender).GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_UI_LOADING_SAVED_SETTINGS_FLAG)
            {
                // The cached flag gates later calls: while it is true, option-feature changes fall
                // to the else-if below and are ignored.
                _bLoadingSavedSettingsInProcess = _LoadingSavedSettingsFlagFeatureManager.GetCurrentValue();

                // Processing Basic Finishing UI is required at initial start of while loading saved settings,
                // If feature is TRUE - take no action
                if (_bLoadingSavedSettingsInProcess)
                {
                    // While loading, all listeners are detached and every finishing feature is
                    // cleared, so loaded core values are not overwritten by UI reactions.
                    _uiFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
                    // Core listeners go off before the clear, so that clearing does not feed back
                    // through CoreFeature_CurrentValueChanged.
                    UnregisterCoreFeaturesForCurrentValueChanges();
                    // Passing null keeps no feature. Because null differs from a non-null
                    // unspecified manager, the override also marks the unspecified feature as
                    // specified.
                    ClearAllFinishingFeaturesExceptFor(null);
                }
                // If feature is FALSE - process and update the selected Basic Finishing UI value now as saved settings are loaded
                else
                {
                    // Once loading ends, the pad and trimmer UI values are derived before the
                    // basic UI value. Listeners are reattached only after all three values are
                    // set, so these SetCurrentValue calls do not re-enter this handler.
                    if (_uiPadFinishingFeatureManager != null)
                    {
                        // Each SetCurrentValue here runs while the UI listener is detached from
                        // the basic feature.
                        _uiPadFinishingFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiPadFinishingFeatureManager));
                    }
                    if (_uiTwoSidedTrimmerFeatureManager != null)
                    {
                        _uiTwoSidedTrimmerFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiTwoSidedTrimmerFeatureManager));
                    }
                    // Passing the basic manager makes bPad and bTwosidedTrimmer false, so an open
                    // panel can take over the basic value.
                    _uiFeatureManager?.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiFeatureManager));

                    // Register for Basic Finishing UI value changes
                    _uiFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
                    // Register again for individual Core Feature value change as unregistered during Data Integration
                    RegisterCoreFeaturesForCurrentValueChanges();
                }
            }

            // Exclude processing if saved settings are loading in progress
            else if (!_bLoadingSavedSettingsInProcess)
            {
                // Core listeners stay off while core values are written below, so
                // CoreFeature_CurrentValueChanged does not run in the middle of an update. They
                // are re-registered at the end.
                UnregisterCoreFeaturesForCurrentValueChanges();
                // A sender that is not an option manager leaves this default, which routes the
                // switch to the not-specified case and clears the finishing features.
                ValueEnum eFeatureValue = ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
                // These two flags are read only by the "No finishing" case, to keep the core
                // feature of the panel the change came from.
                bool bIsPadPrintingOptionEnabled = false;
                bool bIsTwosidedTrimmerOptionEnabled = false;
                if (sender is VoyagerDesktopUIServices.Model.VoyagerDataModelOptionFeatureManager)
                {
                    // Only the pad and trimmer UI features are told apart by feature id. Any other
                    // option sender is read as the basic finishing feature. A sender that is not
                    // an option feature manager leaves the value as not-specified.
                    bIsPadPrintingOptionEnabled = (((VoyagerDesktopUIServices.Model.VoyagerDataModelOptionFeatureManager)sender).GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_UI_FINISHING_WHEN_PAD_OPEN);
                    bIsTwosidedTrimmerOptionEnabled = (((VoyagerDesktopUIServices.Model.VoyagerDataModelOptionFeatureManager)sender).GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_UI_FINISHING_WHEN_TWO_SIDED_TRIMMER_OPEN);
                    // Pad is tested before trimmer. Any other option sender, including the basic
                    // feature, reads the basic UI value.
                    eFeatureValue = bIsPadPrintingOptionEnabled ? _uiPadFinishingFeatureManager.GetCurrentValue() : bIsTwosidedTrimmerOptionEnabled ? _uiTwoSidedTrimmerFeatureManager.GetCurrentValue() : _uiFeatureManager.GetCurrentValue();
                }

                // The execution context is tagged with the value and the basic feature's display
                // name. The using block disposes it on every exit from the switch, including an
                // exception.
                using (new Common.Utility.ObrefenExecutionContext(Common.Utility.ExecutionContextEnum.ADVANCEDFINISHINGHANDLERBASE_UIFEATURE_CURRENTVALUECHANGED,
                        "{0} for {1}", eFeatureValue.ToString(), _uiFeatureManager != null ? _uiFeatureManager.GetFeature().DisplayString : "",
                        Common.Utility.ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
                {
                    // Each single-feature case keeps only its core feature through
                    // ClearAllFinishingFeaturesExceptFor. This class does not write the chosen
                    // feature's own value.
                    switch (eFeatureValue)
                    {
                        case ValueEnum.VAL_UI_UNSPECIFIED:
                            // "No finishing" keeps the pad printing or trimmer core feature when
                            // the change came from that panel, so closing the selection there does
                            // not cancel the panel itself.
                            ClearAllFinishingFeaturesExceptFor(bIsPadPrintingOptionEnabled ? _padPrintingFeatureManager : bIsTwosidedTrimmerOptionEnabled ? _TwoSidedTrimmerFeatureManager : null);
                            break;

                        // Unspecified selected
                        case ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED:
                            // Unspecified is the only case where the unspecified manager is
                            // excluded from being marked as specified. It is set to unspecified
                            // after the clear.
                            ClearAllFinishingFeaturesExceptFor(_unspecifiedFeatureManager, false, false);
                            // The clear above did not mark unspecified as specified, because the
                            // kept manager is the unspecified one, so this write is the only
                            // change made to it.
                            _unspecifiedFeatureManager.SetCurrentValue(ValueEnum.VAL_UNSPECIFIED);
                            break;

                        // 1 Staple selected
                        case ValueEnum.VAL_UI_1_STAPLE:
                            // Example: choosing 1 staple keeps the one-staple core value, clears
                            // the other finishing features through the base clear, switches the
                            // tab option off and marks unspecified as specified.
                            ClearAllFinishingFeaturesExceptFor(_1StapleFeatureManager);
                            break;

                        // 2 Staples selected
                        case ValueEnum.VAL_UI_2_STAPLES:
                            ClearAllFinishingFeaturesExceptFor(_2StapleFeatureManager);
                            break;

                        // Staple Four selected
                        case ValueEnum.VAL_UI_4_STAPLES:
                            ClearAllFinishingFeaturesExceptFor(_4StapleFeatureManager);
                            break;

                        // Center Staple selected
                        case ValueEnum.VAL_UI_CENTER_STAPLE:
                            ClearAllFinishingFeaturesExceptFor(_centerStapleFeatureManager);
                            break;

                        // 2 Punch Holes selected
                        case ValueEnum.VAL_UI_2_PUNCH_HOLES:
                            ClearAllFinishingFeaturesExceptFor(_2PunchFeatureManager);
                            break;

                        // 3 Punch Holes selected
                        case ValueEnum.VAL_UI_3_PUNCH_HOLES:
                            ClearAllFinishingFeaturesExceptFor(_3PunchFeatureManager);
                            break;

                        // 4 Punch Holes selected
                        case ValueEnum.VAL_UI_4_PUNCH_HOLES:
                            ClearAllFinishingFeaturesExceptFor(_4PunchFeatureManager);
                            break;

                        // Folding selected
                        case ValueEnum.VAL_DEVICE_FOLDING_ZIG_ZAG:
                            // The folding UI value is the single zig-zag value, the same one
                            // GetUiValueForFinishingFeature gives for FEAT_FOLDING and
                            // GetUiFoldingValue gives for any fold. A fold choice therefore
                            // arrives here.
                            ClearAllFinishingFeaturesExceptFor(_foldFeatureManager);
                            break;

                        // Coil Punch selected
                        case ValueEnum.VAL_UI_COIL_PUNCH:
                            ClearAllFinishingFeaturesExceptFor(_coilPunchFeatureManager);
                            break;

                        // Perfect Binding selected
                        case ValueEnum.VAL_UI_PERFECT_BINDING:
                            // Perfect binding is the one choice for which the override leaves the
                            // tab finishing option unchanged.
                            ClearAllFinishingFeaturesExceptFor(_perfectBindingFeatureManager);
                            break;

                        // DFA Finishing selected
                        case ValueEnum.VAL_UI_DENMARK_FINISHING:
                            ClearAllFinishingFeaturesExceptFor(_dfaFinishingFeatureManager);
                            break;

                        // PAD PRINTING selected
                        case ValueEnum.VAL_UI_PADFINISHING:
                            // When the pad UI selects pad printing, both panel flags go to the
                            // base clear as they stand.
                            ClearAllFinishingFeaturesExceptFor(_padPrintingFeatureManager);
                            break;

                        // TWO SIDED TRIMMER selected
                        case ValueEnum.VAL_UI_TWOSIDEDTRIMMER:
                            ClearAllFinishingFeaturesExceptFor(_TwoSidedTrimmerFeatureManager);
                            break;

                        // OP SERVICE REQ#270542 - step 5: Multiple Finishing UI selected
                        case ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION:
                            // Multiple selection clears only the single-choice features that
                            // cannot combine, through ProcessMultiFinishingSelection.
                            ProcessMultiFinishingSelection();
                            // Features that can combine stay as set. The override then clears
                            // perfect binding and DFA, and clears pad and trimmer only when their
                            // panels are closed.
                            break;

                        // Booklet Finishing selected
                        case ValueEnum.VAL_EXIT_ONLY_OR_BOOKLET_FINISHING:
                            // This is the value GetUiValueForFinishingFeature gives for
                            // FEAT_TRIMMER_BASIC_FINISHING.
                            ClearAllFinishingFeaturesExceptFor(_bookletFinishingFeatureManager);
                            break;

                        default:
                            // Unmatched values only assert. No core feature changes, and the core
                            // listeners are still registered again below.
                            Common.Utility.ObrefenDebug.Assert(false, "Unhandled value for FEAT_UI_BASIC_FINISHING: " + eFeatureValue.ToString());
                            break;
                    }
                }

                // Reached after every case, including the default one, so the unregister at the
                // top of this branch is matched.
                RegisterCoreFeaturesForCurrentValueChanges();
            }
        }

        /// <summary>
        /// Note that the pad and trimmer parameters are ignored: the fields _bPadPrintingOpen and
        /// _bTwosidedTrimmerOpen are passed to the base instead.
        /// </summary>
        protected override void ClearAllFinishingFeaturesExceptFor(IOptionFeatureManager featureManager,
                                                                   bool bPadPrintingOpen = false,
                                                                   bool bIsTwosidedTrimmerOpen = false)
        {
            // The context is named after the kept feature, or an empty string when none is kept.
            using (new Common.Utility.ObrefenExecutionContext(Common.Utility.ExecutionContextEnum.ADVANCEDFINISHINGHANDLERBASE_CLEARALLFINISHINGFEATURESEXCEPTFOR,
                    "{0}", featureManager != null ? featureManager.GetFeature().DisplayString : "",
                    Common.Utility.ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                // The tab finishing option is turned off for every choice except perfect binding.
                if (featureManager == null || featureManager.GetFeature().GetLeafFeatureEnumClr() != FeatureEnum.FEAT_PERFECTBIND)
                {
                    // The tab option manager is fetched on each call and used only if it is
                    // present and supported. It is not kept in a field.
                    IOptionFeatureManager denali = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_TTYP_FINISHING_TAB_OPT));
                    // Handling TTYP_FINISHING_TAB_OPT Feature
                    if (denali != null && denali.IsSupported())
                    {
                        // Every choice except perfect binding, null and unspecified included,
                        // switches the tab option off.
                        denali.SetCurrentValue(ValueEnum.VAL_TTYP_FINISHING_TAB_OPT_OFF);
                    }
                }
                base.ClearAllFinishingFeaturesExceptFor(featureManager, _bPadPrintingOpen, _bTwosidedTrimmerOpen);
                // Any choice other than unspecified marks the unspecified feature as specified
                // again.
                if (_unspecifiedFeatureManager != null && featureManager != _unspecifiedFeatureManager)
                {
                    // Runs after the base clear. The comparison is by reference, so only passing
                    // the unspecified manager itself skips this write; passing null does not.
                    _unspecifiedFeatureManager.SetCurrentValue(ValueEnum.VAL_BOOLEAN_IS_SPECIFIED);
                }
            }
        }

        /// <summary>
        /// This method returns MODEA Value of Finishing Featue.
        /// </summary>
        /// <param name="eFeature"></param>
        /// <returns></returns>
        protected ValueEnum GetUiValueForFinishingFeature(FeatureEnum eFeature)
        {
            // One switch feeds both the value lists in InitializeFeatureManager and the override
            // states in UpdateUiStateForFeature, so a feature's list entry and its restriction
            // entry share the same UI value.
            switch (eFeature)
            {
                case FeatureEnum.FEAT_STAPLEPOS_ONE:
                    return ValueEnum.VAL_UI_1_STAPLE;
                case FeatureEnum.FEAT_STAPLEPOS_TWO:
                    return ValueEnum.VAL_UI_2_STAPLES;
                case FeatureEnum.FEAT_STAPLEPOS_FOUR:
                    return ValueEnum.VAL_UI_4_STAPLES;
                case FeatureEnum.FEAT_STAPLEPOS_CENTER:
                    return ValueEnum.VAL_UI_CENTER_STAPLE;
                case FeatureEnum.FEAT_PUNCHPOS_TWO:
                    return ValueEnum.VAL_UI_2_PUNCH_HOLES;
                case FeatureEnum.FEAT_PUNCHPOS_THREE:
                    return ValueEnum.VAL_UI_3_PUNCH_HOLES;
                case FeatureEnum.FEAT_PUNCHPOS_FOUR:
                    return ValueEnum.VAL_UI_4_PUNCH_HOLES;
                case FeatureEnum.FEAT_PUNCHPOS_COIL:
                    return ValueEnum.VAL_UI_COIL_PUNCH;
                case FeatureEnum.FEAT_FOLDING:
                    // Fold maps to the zig-zag value, which GetUiFoldingValue also returns for any
                    // fold.
                    return ValueEnum.VAL_DEVICE_FOLDING_ZIG_ZAG;
                case FeatureEnum.FEAT_TRIMMER_BASIC_FINISHING:
                    return ValueEnum.VAL_EXIT_ONLY_OR_BOOKLET_FINISHING;
                case FeatureEnum.FEAT_UNSPECIFIED:
                    // Not-specified is the value InitializeFeatureManager treats as "add nothing
                    // to the list", so the unspecified feature gets no list entry.
                    return ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
                case FeatureEnum.FEAT_PERFECTBIND:
                    return ValueEnum.VAL_UI_PERFECT_BINDING;
                case FeatureEnum.FEAT_POST_DENMARK_GLUELINER_6C1U_SKIVE_TRIM:
                    return ValueEnum.VAL_UI_DENMARK_FINISHING;
                case FeatureEnum.FEAT_UI_PAD_PRINTING:
                    return ValueEnum.VAL_UI_PADFINISHING;
                case FeatureEnum.FEAT_UI_TWO_SIDED_TRIMMER:
                    return ValueEnum.VAL_UI_TWOSIDEDTRIMMER;
                // Unknown features assert and map to not-specified. InitializeFeatureManager
                // treats that value as "add no UI value".
                default:
                    Common.Utility.ObrefenDebug.Assert(false, "Unexpected feature: " + eFeature.ToString());
                    return ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED;
            }
        }
        /// <summary>
        /// Returns true only when the fold feature is unrestricted and at least one of its Z-fold
        /// half-sheet options is unrestricted.
        /// </summary>
        protected bool IsZFoldHalfsheetUnrestricted()
        {
            // A missing fold manager means no half-sheet fold, which UpdateUiStates counts as
            // zero.
            if (_foldFeatureManager == null)
                return false;
            else if (_foldFeatureManager.IsRestricted()) {
                return false;
            }

            // Each option carries its own restriction, so one usable half-sheet value is enough
            // even when other fold values are restricted.
            IList<OptionWithStateCS> optionsWithState = _foldFeatureManager.GetOptionsWithState();
            foreach (OptionWithStateCS optionWithState in optionsWithState)
                if (IsZFoldHalfsheetValue(optionWithState.Value) && !optionWithState.IsRestricted)
                    return true;
            return false;
        }
        /// <summary>
        /// Four values count as half sheet here, the same four tested inline in
        /// IntegrateSourceData. VAL_FOLDING_Z_FOLD_HALF_SHEET, which the display code also treats
        /// as half sheet, is not in this set.
        /// </summary>
        protected bool IsZFoldHalfsheetValue(ValueEnum value)
        {
            return (value == ValueEnum.VAL_DEVICE_FOLDING_Z_HALF_SHEET ||
                value == ValueEnum.VAL_DEVICE_FOLDING_Z_FOLD_HALF_SHEET ||
                value == ValueEnum.VAL_UI_Z_FOLD_HALF ||
                value == ValueEnum.VAL_UI_Z_FOLD_HALF_SHEET);
        }

        /// <summary>
        /// Updates the Ui state for one feature.
        /// </summary>
        /// <param name="featureManager">The feature manager.</param>
        /// <returns>true if completely restricted</returns>
        protected bool UpdateUiStateForFeature(IOptionFeatureManager featureManager)
        {
            // A null manager adds nothing to the list and counts as restricted, which is why
            // UpdateUiStates can pass absent features without checking them.
            if (featureManager != null)
            {

                // The feature's leaf enum selects the UI value whose state is recorded.
                ValueEnum uiFeatureValue = GetUiValueForFinishingFeature(featureManager.GetFeature().GetLeafFeatureEnumClr());

                bool isRestricted = false;
                // A feature counts as usable only if at least one real value is unrestricted.
                if (featureManager.IsRestricted())
                    isRestricted = true;
                else
                    isRestricted = AreAllNonUnspecifiedValuesRestricted(featureManager);
                // A new state object is built on each call. The manager's info messages are not
                // copied into it.
                OptionWithStateCS optionWithState = new OptionWithStateCS(uiFeatureValue);
                optionWithState.IsRestricted = isRestricted;
                // Added to the shared list that UpdateUiStates rebuilds and then passes on at the
                // end.
                _uiFeatureOptionsWithState.Add(optionWithState);
                // Returns true when restricted, so callers negate the result to get "usable".
                return isRestricted;
            }
            return true;
        }
        /// <summary>
        /// After the base handling, clears perfect binding and DFA. Pad printing and the trimmer
        /// are cleared only while their panels are closed, so an open panel keeps its value under
        /// multiple finishing.
        /// </summary>
        protected override void ProcessMultiFinishingSelection()
        {
            using (new Common.Utility.ObrefenExecutionContext(Common.Utility.ExecutionContextEnum.ADVANCEDFINISHINGHANDLERBASE_PROCESSMULTIFINISHINGSELECTION,
                    "{0}", _perfectBindingFeatureManager != null ? _perfectBindingFeatureManager.GetFeature().DisplayString : "",
                    Common.Utility.ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                // The base handling runs first. Each check after it writes only a feature that
                // still holds a value other than its unspecified value.
                base.ProcessMultiFinishingSelection();
                // Comparing before writing means SetCurrentValue is not called on a feature that
                // is already clear.
                if (_perfectBindingFeatureManager != null && _perfectBindingFeatureManager.GetCurrentValue() != GetUnspecifiedValueForFeature(_perfectBindingFeatureManager))
                {
                    _perfectBindingFeatureManager.SetCurrentValue(GetUnspecifiedValueForFeature(_perfectBindingFeatureManager));
                }
                // While the pad panel is open, pad printing stays set under multiple finishing.
                if (!_bPadPrintingOpen && _padPrintingFeatureManager != null && _padPrintingFeatureManager.GetCurrentValue() != GetUnspecifiedValueForFeature(_padPrintingFeatureManager))
                {
                    _padPrintingFeatureManager.SetCurrentValue(GetUnspecifiedValueForFeature(_padPrintingFeatureManager));
                }
                if (_dfaFinishingFeatureManager != null && _dfaFinishingFeatureManager.GetCurrentValue() != GetUnspecifiedValueForFeature(_dfaFinishingFeatureManager))
                {
                    _dfaFinishingFeatureManager.SetCurrentValue(GetUnspecifiedValueForFeature(_dfaFinishingFeatureManager));
                }
                // The trimmer follows the same rule with its own panel flag.
                if (!_bTwosidedTrimmerOpen && _TwoSidedTrimmerFeatureManager != null && _TwoSidedTrimmerFeatureManager.GetCurrentValue() != GetUnspecifiedValueForFeature(_TwoSidedTrimmerFeatureManager))
                {
                    _TwoSidedTrimmerFeatureManager.SetCurrentValue(GetUnspecifiedValueForFeature(_TwoSidedTrimmerFeatureManager));
                }
            }
        }
        /// <summary>
        /// Pad printing and the two-sided trimmer have their own unspecified values. The other
        /// features use the base value.
        /// </summary>
        protected override ValueEnum GetUnspecifiedValueForFeature(IOptionFeatureManager featureManager)
        {
            // The comparison is by reference. Callers in this class pass non-null managers; a null
            // argument would match whichever of these fields is also null.
            if (featureManager == _padPrintingFeatureManager)
            {
                return ValueEnum.VAL_PAD_FINISHING_PADPRINTING_UNSPECIFIED;
            }
            else if (featureManager == _TwoSidedTrimmerFeatureManager)
            {
                return ValueEnum.VAL_TWO_SIDED_TRIMMER_FINISHING_UNSPECIFIED;
            }
            else
            {
                // All other features, perfect binding and DFA included, take the base unspecified
                // value.
                return base.GetUnspecifiedValueForFeature(featureManager);
            }
        }

        /// <summary>
        /// Updates the value override states for the basic finishing feature manager.
        /// </summary>
        protected override void UpdateUiStates()
        {
            using (new Common.Utility.ObrefenExecutionContext(Common.Utility.ExecutionContextEnum.ADVANCEDFINISHINGHANDLERBASE_UPDATEUISTATES,
                    Common.Utility.ObrefenExecutionContext.ExecutionContextLocation.E_ADD_LOCATION))
            {
                // The list is rebuilt on every call and then pushed as overrides. numValues counts
                // the finishing groups that have some unrestricted option: staples, punches and
                // Z-fold half sheet.
                _uiFeatureOptionsWithState = new List<OptionWithStateCS>();
                // Each group adds at most one, so numValues ranges from 0 to 3.
                int numValues = 0;

                // Only care about the restricted stated of these features: staples, punches, one fold option
                bool isOneStapleUnrestricted = !UpdateUiStateForFeature(_1StapleFeatureManager);
                // UpdateUiStateForFeature is called first, so that each feature's state is added
                // to the list even when the group is already known to be unrestricted.
                isOneStapleUnrestricted = !UpdateUiStateForFeature(_2StapleFeatureManager) || isOneStapleUnrestricted;
                // Each call returns true for restricted or missing, so the negation plus OR keeps
                // the group usable once any member is usable.
                isOneStapleUnrestricted = !UpdateUiStateForFeature(_4StapleFeatureManager) || isOneStapleUnrestricted;
                isOneStapleUnrestricted = !UpdateUiStateForFeature(_centerStapleFeatureManager) || isOneStapleUnrestricted;
                // Example: one-staple and center missing, two-staple restricted and four-staple
                // unrestricted give false, false, true and true in turn, so the staple group adds
                // 1.
                if (isOneStapleUnrestricted)
                    numValues++;

                // The punch group works the same way. Coil punch is left out of it.
                bool isOnePunchUnrestricted = !UpdateUiStateForFeature(_2PunchFeatureManager);
                isOnePunchUnrestricted = !UpdateUiStateForFeature(_3PunchFeatureManager) || isOnePunchUnrestricted;
                isOnePunchUnrestricted = !UpdateUiStateForFeature(_4PunchFeatureManager) || isOnePunchUnrestricted;
                if (isOnePunchUnrestricted)
                    numValues++;

                // The fold's own state is added here, but only the Z-fold half-sheet counts toward
                // multiple selection.
                UpdateUiStateForFeature(_foldFeatureManager);
                // Half-sheet Z-fold is the only fold that counts as a group. A fold feature that
                // offers only other folds adds its state entry but nothing to numValues.
                if (IsZFoldHalfsheetUnrestricted())
                    numValues++;

                // The coil punch state is recorded but does not count toward multiple selection.
                UpdateUiStateForFeature(_coilPunchFeatureManager);

                // Unspecified is special, only add to UI feature if supported
                UpdateUiStateForFeature(_unspecifiedFeatureManager);

                // Always add perfect binding and dfa features (restricted states will determine what UI will do)
                UpdateUiStateForFeature(_perfectBindingFeatureManager);
                // Pad printing and the trimmer get state entries in the same way as perfect
                // binding.
                UpdateUiStateForFeature(_padPrintingFeatureManager);
                UpdateUiStateForFeature(_TwoSidedTrimmerFeatureManager);

                // Multiple selection gets an entry only if the basic feature lists it.
                // IntegrateSourceData decides that from the supported groups.
                if (_uiFeatureManager.IsValueSupported(ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION))
                {
                    OptionWithStateCS multiSelectionState = new OptionWithStateCS(ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION);
                    // Multiple selection needs at least two usable groups, for example staples and
                    // punches. It is still left enabled while it is the current value, so an
                    // active choice is not shown as restricted.
                    multiSelectionState.IsRestricted = ((numValues < 2) && !(_uiFeatureManager.GetCurrentValue() == ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION));
                    // Example: numValues of 1 while the current value is not multiple selection
                    // gives IsRestricted true. If multiple selection is the current value, it is
                    // false even with numValues of 0.
                    _uiFeatureOptionsWithState.Add(multiSelectionState);
                }

                if (_uiFeatureManager.IsValueSupported(ValueEnum.VAL_EXIT_ONLY_OR_BOOKLET_FINISHING))
                {
                    // The booklet option's existing state on the basic feature is the starting
                    // point, including its messages.
                    OptionWithStateCS uiOptionWithState = (_uiFeatureManager.GetOptionWithStateForValue(ValueEnum.VAL_EXIT_ONLY_OR_BOOKLET_FINISHING));

                    // The copy keeps the restriction and both messages. Only IsRestricted may
                    // change below.
                    OptionWithStateCS bookletMakingState = new OptionWithStateCS(ValueEnum.VAL_EXIT_ONLY_OR_BOOKLET_FINISHING, uiOptionWithState.IsRestricted, uiOptionWithState.InfoBtnMsg, uiOptionWithState.CbrBtnMsg);
                    // If unrestricted and no restricted message, *and* Booklet maker tray options are likewise restricted, restrict the booklet making option.
                    // Note: This will prevent "All features on" or "Exit only" from lighting up the booklet making option, since those override the UI feature state.
                    if (uiOptionWithState.InfoBtnMsg.Length == 0)
                    {
                        // Reached only when there is no info message. Booklet making is restricted
                        // when every real booklet finishing value is restricted and the booklet
                        // option is absent or restricted. Example: all booklet finishing values
                        // restricted with an unrestricted booklet option gives false.
                        bookletMakingState.IsRestricted = AreAllNonUnspecifiedValuesRestricted(_bookletFinishingFeatureManager) && (_bookletFeatureManager == null || _bookletFeatureManager.IsRestricted());
                    }
                    _uiFeatureOptionsWithState.Add(bookletMakingState);
                }

                // "No finishing" is always selectable.
                OptionWithStateCS unspecifiedState = new OptionWithStateCS(ValueEnum.VAL_UI_UNSPECIFIED);
                // Set explicitly so "No finishing" never carries a restriction.
                unspecifiedState.IsRestricted = false;
                _uiFeatureOptionsWithState.Add(unspecifiedState);

                // The whole list is passed in one call, after every entry has been built.
                _uiFeatureManager.SetValueStateOverrides(_uiFeatureOptionsWithState);
            }
        }

        /// <summary>
        /// Gets the feature manager of a core finishing feature and, if supported, registers it and adds its UI value.
        /// </summary>
        /// <param name="featureEnum">The FeatureEnum value to use to create the core finishing feature object.</param>
        /// <param name="values">The values.</param>
        private IOptionFeatureManager InitializeFeatureManager(FeatureEnum featureEnum, List<ValueEnum> values)
        {
            // Hack: The following core finishing features may be conditionally under parent features the way
            // the meta data specifies. If not found, try again without the conditional feature.
            FeatureIdentifierClr featureIdentifier;
            // Perfect binding and DFA are looked up under booklet parent features.
            if (featureEnum == FeatureEnum.FEAT_PERFECTBIND)
                featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_VMOPTIONBOOKLET, FeatureEnum.FEAT_FINISHING_OPTION_PERFECTBIND, featureEnum);
            else if (featureEnum == FeatureEnum.FEAT_POST_DENMARK_GLUELINER_6C1U_SKIVE_TRIM)
                featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_VMOPTIONBOOKLET, featureEnum);
            else
                featureIdentifier = new FeatureIdentifierClr(featureEnum);
            // Looked up with the identifier chosen above, which for perfect binding and DFA
            // includes the parent features.
            IOptionFeatureManager featureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
            // A missing or unsupported feature returns null, and the caller's support flags stay
            // false.
            if (featureManager != null && IsFeatureSupported(featureManager))
            {
                // Add UI mappings for supported feature.
                AddStateChangeEventHandlers(featureManager);
                // Added to the base list of data-model managers.
                _dataModelFeatureManagerList.Add(featureManager);
                // The UI value comes from the requested enum, which matches the feature leaf that
                // UpdateUiStateForFeature uses later.
                ValueEnum value = GetUiValueForFinishingFeature(featureEnum);
                // A not-specified mapping means the feature is tracked and has state handlers, but
                // gets no list entry.
                if (value != ValueEnum.VAL_BOOLEAN_NOT_SPECIFIED)
                {
                    // The list is shared across calls, so call order decides the position in the
                    // UI lists.
                    values.Add(value);
                }
                // Returned so the caller can store it in its field and set its support flags.
                return featureManager;
            }
            // Null tells the caller that the feature is absent or unsupported.
            return null;
        }

        /// <summary>
        /// Base features register first, then the unspecified manager. Unregistering follows the
        /// same order, so each pair stays matched.
        /// </summary>
        protected override void RegisterCoreFeaturesForCurrentValueChanges()
        {
            // Register for common finishing features
            base.RegisterCoreFeaturesForCurrentValueChanges();

            // Register for Advance Finishing core (not UI) feature value change
            if (_unspecifiedFeatureManager != null)
            {
                // Uses the core delegate created in IntegrateSourceData. Before that delegate
                // exists, adding a null delegate subscribes nothing.
                _unspecifiedFeatureManager.CurrentValueChanged += _coreFeatureCurrentValueChangedEventHandler;
            }
        }

        protected override void UnregisterCoreFeaturesForCurrentValueChanges()
        {
            // Unregister for common finishing features
            base.UnregisterCoreFeaturesForCurrentValueChanges();

            // Unregister for Advance Finishing core (not UI) feature value change
            if (_unspecifiedFeatureManager != null)
            {
                // Removes the same delegate instance. Removing one that was never added changes
                // nothing.
                _unspecifiedFeatureManager.CurrentValueChanged -= _coreFeatureCurrentValueChangedEventHandler;
            }
        }

        // These functions has no meaning for this mode like in classic.
        protected override ValueEnum GetUiFoldingValue(ValueEnum eFoldValue)
        {
            // Every core fold value becomes the zig-zag UI value, so the basic UI feature has a
            // single folding entry.
            return ValueEnum.VAL_DEVICE_FOLDING_ZIG_ZAG;
        }

        protected override ValueEnum GetUiValueForCoreValue(ValueEnum coreValue)
        {
            // Core values pass through unchanged.
            return coreValue;
        }

        /// <summary>
        /// Adds nothing, so folding appears in the basic list only through the FEAT_FOLDING mapping
        /// in InitializeFeatureManager.
        /// </summary>
        protected override void AddSupportedBasicFoldingValues(List<ValueEnum> values)
        {
        }

        /// <summary>
        /// Creates the core managers, builds three UI value lists and integrates the basic, pad and
        /// trimmer UI features. Returns false when no finishing option is supported, and in that
        /// case no UI feature is added.
        /// </summary>
        public virtual bool IntegrateSourceData(Obrefen.Printers.Extensions.Common.Model.Interfaces.ISourceDataIntegrator sourceDataIntegrator,
                                                Obrefen.Printers.Extensions.Common.Model.Interfaces.IFeatureManagerProvider featureManagerProvider)
        {
            // Any supported feature sets this flag. If it stays false, the method returns before
            // any UI feature is added.
            bool bSupportedFinishingOption = false;
            // The group flags drive the multiple-selection entries below. Coil punch, perfect
            // binding, pad, trimmer and DFA set none of them.
            bool bIsStaplingSupported = false;
            bool bIsHolePunchingSupported = false;
            // Folding counts as a group only when a half-sheet Z-fold capability exists, not for
            // any fold.
            bool bIsFoldingSupported = false;

            // If any 1 of the stapling options is supported, both the stapling and the UI feature should be available
            int numberOfFinishingTypes = 0;

            // Collect supported PUNCH values first so that they appear on top of the supported values list in the UI.
            List<ValueEnum> values = new List<ValueEnum>();
            // Call order sets the UI list order: punches first, then staples, then the remaining
            // features.
            _2PunchFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_PUNCHPOS_TWO, values);
            // Each manager is stored even when null, so the fields show only what this call found.
            if (_2PunchFeatureManager != null)
            {
                bIsHolePunchingSupported = true;
                bSupportedFinishingOption = true;
            }
            _3PunchFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_PUNCHPOS_THREE, values);
            if (_3PunchFeatureManager != null)
            {
                bIsHolePunchingSupported = true;
                bSupportedFinishingOption = true;
            }
            _4PunchFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_PUNCHPOS_FOUR, values);
            if (_4PunchFeatureManager != null)
            {
                bIsHolePunchingSupported = true;
                bSupportedFinishingOption = true;
            }

            // Coil punch sets only the general flag, so it does not count as a punch group.
            _coilPunchFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_PUNCHPOS_COIL, values);
            if (_coilPunchFeatureManager != null)
            {
                bSupportedFinishingOption = true;
            }

            // Create a copy of the list for the UI features
            List<ValueEnum> punchingValues = new List<ValueEnum>(values);

            // Collect support STAPLE values first so that they appear on top of the supported values list in the UI.
            _1StapleFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_STAPLEPOS_ONE, values);
            // punchingValues was copied just above, before any staple was added, so it holds only
            // punch and coil values and becomes the trimmer UI list.
            if (_1StapleFeatureManager != null)
            {
                bIsStaplingSupported = true;
                bSupportedFinishingOption = true;
            }
            _2StapleFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_STAPLEPOS_TWO, values);
            if (_2StapleFeatureManager != null)
            {
                bIsStaplingSupported = true;
                bSupportedFinishingOption = true;
            }
            _4StapleFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_STAPLEPOS_FOUR, values);
            if (_4StapleFeatureManager != null)
            {
                bIsStaplingSupported = true;
                bSupportedFinishingOption = true;
            }
            _centerStapleFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_STAPLEPOS_CENTER, values);
            if (_centerStapleFeatureManager != null)
            {
                bIsStaplingSupported = true;
                bSupportedFinishingOption = true;
            }

            // Create a copy of the list for the UI features
            List<ValueEnum> star_swinger_values = new List<ValueEnum>(values);

            // star_swinger_values was copied just above and holds only punches and staples. It
            // becomes the pad UI list, so features added from here on appear only in the basic
            // list.
            _perfectBindingFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_PERFECTBIND, values);
            if (_perfectBindingFeatureManager != null)
            {
                bSupportedFinishingOption = true;
            }

            // InitializeFeatureManager looks DFA up under FEAT_VMOPTIONBOOKLET.
            _dfaFinishingFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_POST_DENMARK_GLUELINER_6C1U_SKIVE_TRIM, values);
            if (_dfaFinishingFeatureManager != null)
            {
                bSupportedFinishingOption = true;
            }

            // Pad printing and the trimmer are core features here, and their UI values go into the
            // basic list.
            _padPrintingFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_UI_PAD_PRINTING, values);
            if (_padPrintingFeatureManager != null)
            {
                bSupportedFinishingOption = true;
            }

            _TwoSidedTrimmerFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_UI_TWO_SIDED_TRIMMER, values);
            if (_TwoSidedTrimmerFeatureManager != null)
            {
                bSupportedFinishingOption = true;
            }

            // Fold is added to the basic list as the zig-zag value, whatever its capabilities are.
            _foldFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_FOLDING, values);
            if (_foldFeatureManager != null)
            {
                bSupportedFinishingOption = true;
                // Capabilities decide only bIsFoldingSupported. A fold feature with no half-sheet
                // value still adds folding to the list.
                IList<ValueEnum> capabilities = _foldFeatureManager.GetCapabilities();
                foreach (ValueEnum capability in capabilities)
                {
                    if (capability == ValueEnum.VAL_DEVICE_FOLDING_Z_HALF_SHEET ||
                        capability == ValueEnum.VAL_DEVICE_FOLDING_Z_FOLD_HALF_SHEET ||
                        capability == ValueEnum.VAL_UI_Z_FOLD_HALF ||
                        capability == ValueEnum.VAL_UI_Z_FOLD_HALF_SHEET)
                    {
                        bIsFoldingSupported = true;
                    }
                }
            }

            // Booklet finishing is handled only when the base flag asks for it.
            if (_manageBookletFinishing)
            {
                _bookletFinishingFeatureManager = InitializeFeatureManager(FeatureEnum.FEAT_TRIMMER_BASIC_FINISHING, values);
                if (_bookletFinishingFeatureManager != null)
                {
                    bSupportedFinishingOption = true;
                    // The booklet option is fetched directly, not through
                    // InitializeFeatureManager, so it adds no UI value and is not put in the
                    // data-model list.
                    _bookletFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_FINISHING_OPTION_BOOKLET));
                    if (_bookletFeatureManager != null && IsFeatureSupported(_bookletFeatureManager))
                    {
                        // Add UI mappings for supported feature.
                        AddStateChangeEventHandlers(_bookletFeatureManager);
                    }
                }
            }

            // False means every lookup above returned null, so no handler has been added and no UI
            // feature is integrated.
            if (!bSupportedFinishingOption) return false;

            // Add "No finishing" for UI
            values.Add(ValueEnum.VAL_UI_UNSPECIFIED);
            // All three lists end with "No finishing", after the supported values.
            star_swinger_values.Add(ValueEnum.VAL_UI_UNSPECIFIED);
            // The trimmer list gets the same entry, placed after the punch and coil values.
            punchingValues.Add(ValueEnum.VAL_UI_UNSPECIFIED);

            // The flag passed on is inverted: it stays true unless the core unspecified feature is
            // supported. An unsupported manager is dropped to null so later checks skip it.
            bool bUnspecifiedSupported = true;
            // The unspecified feature is looked up directly, because it has no UI list entry.
            _unspecifiedFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_UNSPECIFIED));
            if (_unspecifiedFeatureManager != null)
            {
                if (_unspecifiedFeatureManager.IsSupported())
                {
                    // A supported unspecified feature turns the flag false. The flag is the last
                    // argument when the basic feature is added.
                    bUnspecifiedSupported = false;
                    AddStateChangeEventHandlers(_unspecifiedFeatureManager);
                }
                else
                {
                    // Set to null so that the register, clear and state methods skip it.
                    _unspecifiedFeatureManager = null;
                }
            }

            // If multiple finishing options, add "Multiple Finishing Selection"
            if (bIsStaplingSupported)
                numberOfFinishingTypes++;

            // Example: punches alone give a count of 1, so neither the pad list nor, without a
            // half-sheet fold, the basic list gets multiple selection.
            if (bIsHolePunchingSupported)
                numberOfFinishingTypes++;
            // The pad list offers multiple selection when both stapling and punching exist. The
            // basic list also counts Z-fold half sheet, so folding with one other group is enough
            // there. Example: staples and folding give a count of 2, so only the basic list gets
            // it.
            if (numberOfFinishingTypes > 1)
            {
                // The trimmer list never gets multiple selection.
                star_swinger_values.Add(ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION);
            }

            // Folding is counted after the pad decision, so it affects only the basic list.
            if (bIsFoldingSupported)
                numberOfFinishingTypes++;
            if (numberOfFinishingTypes > 1)
            {
                // Needs two of the three groups: staples, punches and half-sheet Z-fold.
                values.Add(ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION);
            }

            // Integrate UI Finishing feature to source data.
            FeatureIdentifierClr b_finishing = new FeatureIdentifierClr(FeatureEnum.FEAT_UI_BASIC_FINISHING);
            // _uiFeatureManager is still unset here, so the initial value is computed as for the
            // basic feature.
            ValueEnum uiFeatureValue = GetUiFeatureValueFromCoreFeatures(_uiFeatureManager);
            // The basic feature defaults to "No finishing" and starts at the derived value.
            sourceDataIntegrator.AddOptionFeatureAsSupported(b_finishing, values, ValueEnum.VAL_UI_UNSPECIFIED,
                    uiFeatureValue, bUnspecifiedSupported);
            // Read back from the provider after it is added. From here on,
            // GetUiFeatureValueFromCoreFeatures can be called with it.
            _uiFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(b_finishing);

            // Integrate UI Pad Finishing feature to source data.
            FeatureIdentifierClr a_padfinishing = new FeatureIdentifierClr(FeatureEnum.FEAT_UI_FINISHING_WHEN_PAD_OPEN);
            // The pad and trimmer UI features start at "No finishing" and receive their derived
            // values further down.
            sourceDataIntegrator.AddOptionFeatureAsSupported(a_padfinishing, star_swinger_values, ValueEnum.VAL_UI_UNSPECIFIED,
                    ValueEnum.VAL_UI_UNSPECIFIED, true, true);
            _uiPadFinishingFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(a_padfinishing);

            // Integrate UI TwoSided Trimmer Finishing feature to source data.
            FeatureIdentifierClr c_twosidedfinishing = new FeatureIdentifierClr(FeatureEnum.FEAT_UI_FINISHING_WHEN_TWO_SIDED_TRIMMER_OPEN);
            // The trimmer UI list is punchingValues, which holds punches and coil punch only.
            sourceDataIntegrator.AddOptionFeatureAsSupported(c_twosidedfinishing, punchingValues, ValueEnum.VAL_UI_UNSPECIFIED,
                    ValueEnum.VAL_UI_UNSPECIFIED, true, true);
            _uiTwoSidedTrimmerFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(c_twosidedfinishing);

            // Handlers are created only after all UI managers exist, and core listeners are
            // registered before the UI ones.
            _coreFeatureCurrentValueChangedEventHandler = new EventHandler(CoreFeature_CurrentValueChanged);
            // Core listeners register first, using the delegate created on the line above.
            RegisterCoreFeaturesForCurrentValueChanges();

            // One UI delegate is created and reused for the three UI features and the
            // saved-settings flag, so each removal elsewhere removes this same instance.
            _uiFeatureChangedEventHandler = new EventHandler(UIFeature_CurrentValueChanged);
            // Only the basic UI feature is subscribed here. The pad and trimmer UI features are
            // subscribed by SetPadPrintingFlag and SetTwoSidedTrimmerFlag.
            _uiFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;

            // The pad and trimmer values are set after the basic listener is attached. The bPad
            // and bTwosidedTrimmer checks keep them from reporting their own panel value.
            if (_uiPadFinishingFeatureManager != null)
            {
                // This write reaches the UI handler only if the pad flag was set to true before
                // integration, because that setter is what subscribes the pad UI feature.
                _uiPadFinishingFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiPadFinishingFeatureManager));
            }
            if (_uiTwoSidedTrimmerFeatureManager != null)
            {
                // The same holds for the trimmer UI feature and its flag setter.
                _uiTwoSidedTrimmerFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiTwoSidedTrimmerFeatureManager));
            }

            if (_uiFeatureManager != null)
            {
                // The multiple-finishing handler exists only when the basic UI feature offers
                // multiple selection.
                if (_uiFeatureManager.GetCapabilities().Contains(ValueEnum.VAL_UI_MULTIPLE_FINISHING_SELECTION))
                {
                    // The multiple-finishing handler integrates its own features with the same
                    // integrator and provider.
                    _multiFinishingHandler = new MultipleFinishingHandler(_uiServices);
                    _multiFinishingHandler.IntegrateSourceData(sourceDataIntegrator, featureManagerProvider);
                }
            }

            // Register core feature FEAT_UI_LOADING_SAVED_SETTINGS_FLAG
            FeatureIdentifierClr loadingSavedSettingsFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_UI_LOADING_SAVED_SETTINGS_FLAG);
            // Added with the value false, so no loading is in progress at start.
            sourceDataIntegrator.AddBooleanFeatureAsSupported(loadingSavedSettingsFeature, false);
            // Read back as a boolean manager. UIFeature_CurrentValueChanged tells it apart from
            // the option features by its type.
            _LoadingSavedSettingsFlagFeatureManager = _uiServices.GetFeatureManagerProvider().GetBooleanFeatureManager(loadingSavedSettingsFeature);
            // The saved-settings flag shares the UI handler, which tells it apart by its feature
            // id.
            _LoadingSavedSettingsFlagFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;

            // Restriction overrides are computed last, once all managers are known.
            UpdateUiStates();
            // True once the basic, pad and trimmer UI features and the saved-settings flag are in
            // place.
            return true;
        }
        public override bool IsFeatureSetSupported(FeatureSetEnum featureSet)
        {
            // Advanced finishing is answered here. Other feature sets are passed to the base.
            if (featureSet == FeatureSetEnum.FS_ADVANCED_FINISHING)
                return true;
            else
                return base.IsFeatureSetSupported(featureSet);
        }

        /// <summary>
        /// Handles two pad requests and leaves any other request untouched. It returns true in
        /// every case.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            if (stringData.Request == StringRequest.NUMBER_OF_PADS_ALERT)
            {
                // The pad limit manager's capabilities are a tuple, and its second item is taken
                // as the maximum.
                IIntegerFeatureManager padlimit = _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_PADPAGE_LIMIT));
                // The pad limit shown is the maximum of the limit's capabilities, taken from
                // Item2. The format string takes the copy count as {0} and the maximum as {1}.
                int padmax = padlimit.GetCapabilities().Item2;

                // Copies are read from FEAT_COPIES under FEAT_SET_FINISH_NUMCOPIES.
                IIntegerFeatureManager finishCopies = _uiServices.GetFeatureManagerProvider().
                    GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_SET_FINISH_NUMCOPIES, FeatureEnum.FEAT_COPIES));
                int copies = finishCopies.GetCurrentValue();
                string text = stringRequestManager.LoadString(stringData.BaseString);
                // Example: with 5 copies and a maximum of 100, the loaded format string receives 5
                // as {0} and 100 as {1}.
                stringData.SetDisplayString(String.Format(text, copies, padmax));

            }
            else if (stringData.Request == StringRequest.PAD_COPIES_FORMAT)
            {
                string text = stringRequestManager.LoadString(stringData.BaseString);
                // The pad copies format is always filled with 1.
                stringData.SetDisplayString(String.Format(text, 1));
            }
            // Also true for requests that are not handled, which leave stringData as it was.
            return true;
        }
        /// <summary>
        /// Answers finishing requests. Staple, punch, fold and DFA requests get the base string
        /// plus a detail line built from the current core positions. FINISHING requests in summary
        /// context get a general type name. Returns false only for requests outside both sets.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData,
                                        FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            //Check For Stapling
            if (stringData.Request == StringRequest.STAPLING || stringData.Request == StringRequest.ONE_STAPLE ||
                stringData.Request == StringRequest.TWO_STAPLES || stringData.Request == StringRequest.FOUR_STAPLES || stringData.Request == StringRequest.CENTER_STAPLE
                || stringData.Request == StringRequest.PUNCHING || stringData.Request == StringRequest.TWO_HOLE_PUNCH || stringData.Request == StringRequest.THREE_HOLE_PUNCH ||
                stringData.Request == StringRequest.FOUR_HOLE_PUNCH || stringData.Request == StringRequest.COIL_PUNCH
                || stringData.Request == StringRequest.FOLDING || stringData.Request == StringRequest.BI_FOLD || stringData.Request == StringRequest.C_TRI_FOLD
                || stringData.Request == StringRequest.Z_TRI_FOLD || stringData.Request == StringRequest.DFA_FINISHING)
            {
                // prefix is the request's base string. Details are added after a newline and two
                // spaces.
                string prefix = stringRequestManager.LoadString(stringData.BaseString);
                // Stays empty unless a branch below finds a known position.
                string position = String.Empty;

                //Check which finishing is Applied.
                CoreInterop.FeatureIdentifierClr finishingFeature = new CoreInterop.FeatureIdentifierClr(FeatureEnum.FEAT_UI_BASIC_FINISHING);

                // The basic UI feature is fetched from the provider on each call, not through
                // _uiFeatureManager.
                IOptionFeatureManager featureMgr = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(finishingFeature);
                if (featureMgr != null)
                {
                    // The basic UI value chooses the staple or punch branch, unless a panel is
                    // open.
                    ValueEnum valueEnum = featureMgr.GetCurrentValue();
                    if (stringData.Request == StringRequest.STAPLING || stringData.Request == StringRequest.ONE_STAPLE ||
                        stringData.Request == StringRequest.TWO_STAPLES || stringData.Request == StringRequest.FOUR_STAPLES || stringData.Request == StringRequest.CENTER_STAPLE)
                    {
                        // The basic UI value selects the staple line. While the pad or trimmer
                        // panel is open, the requested value, or the general stapling request with
                        // a known position, is used instead.
                        if (valueEnum == ValueEnum.VAL_UI_1_STAPLE || ((_bPadPrintingOpen || _bTwosidedTrimmerOpen) && (value == ValueEnum.VAL_UI_1_STAPLE ||
                            (stringData.Request == StringRequest.STAPLING && GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_STAPLEPOS_ONE).Length > 0))))
                        {
                            // Example: request ONE_STAPLE, basic value 1 staple and a one-staple
                            // position of top left. The result is the base string, a newline, two
                            // spaces and the top-left text.
                            position = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_STAPLEPOS_ONE);
                            // With no readable position the branch ends here and the plain base
                            // string is used below.
                            if (position.Length > 0)
                            {
                                // The general request names the staple type before the position.
                                if (stringData.Request == StringRequest.STAPLING)
                                {
                                    // The general request appends the type name and the position.
                                    // A specific request appends only the position.
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_STAPLE_ONE") + ", " + position;
                                }
                                else if (stringData.Request == StringRequest.ONE_STAPLE)
                                {
                                    prefix = prefix + "\n  " + position;
                                }
                                // If the matched type differs from a specific request, for example
                                // FOUR_STAPLES while the basic value is 1 staple, neither append
                                // runs and the plain base string is set.
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                        else if (valueEnum == ValueEnum.VAL_UI_2_STAPLES || ((_bPadPrintingOpen || _bTwosidedTrimmerOpen) && (value == ValueEnum.VAL_UI_2_STAPLES ||
                            (stringData.Request == StringRequest.STAPLING && GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_STAPLEPOS_TWO).Length > 0))))
                        {
                            // Reached only when the one-staple test fails. The branches are tried
                            // in the order 1, 2, 4, center.
                            position = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_STAPLEPOS_TWO);
                            if (position.Length > 0)
                            {
                                if (stringData.Request == StringRequest.STAPLING)
                                {
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_STAPLE_TWO") + ", " + position;
                                }
                                else if (stringData.Request == StringRequest.TWO_STAPLES)
                                {
                                    prefix = prefix + "\n  " + position;
                                }
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                        else if (valueEnum == ValueEnum.VAL_UI_4_STAPLES || ((_bPadPrintingOpen || _bTwosidedTrimmerOpen) && (value == ValueEnum.VAL_UI_4_STAPLES ||
                            (stringData.Request == StringRequest.STAPLING && GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_STAPLEPOS_FOUR).Length > 0))))
                        {
                            // Four staples follows the same rules with FEAT_STAPLEPOS_FOUR.
                            position = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_STAPLEPOS_FOUR);
                            if (position.Length > 0)
                            {
                                if (stringData.Request == StringRequest.STAPLING)
                                {
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_STAPLE_FOUR") + ", " + position;
                                }
                                else if (stringData.Request == StringRequest.FOUR_STAPLES)
                                {
                                    prefix = prefix + "\n  " + position;
                                }
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                        else if (valueEnum == ValueEnum.VAL_UI_CENTER_STAPLE || ((_bPadPrintingOpen || _bTwosidedTrimmerOpen) && (value == ValueEnum.VAL_UI_CENTER_STAPLE ||
                            (stringData.Request == StringRequest.STAPLING && GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_STAPLEPOS_CENTER).Length > 0))))
                        {
                            // Center staple is the last staple branch. If none matches, the code
                            // reaches the base string at the end.
                            position = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_STAPLEPOS_CENTER);
                            if (position.Length > 0)
                            {
                                if (stringData.Request == StringRequest.STAPLING)
                                {
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_CENTER_STAPLE") + ", " + position;
                                }
                                else if (stringData.Request == StringRequest.CENTER_STAPLE)
                                {
                                    prefix = prefix + "\n  " + position;
                                }
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                    }
                    else if (stringData.Request == StringRequest.PUNCHING || stringData.Request == StringRequest.TWO_HOLE_PUNCH ||
                        stringData.Request == StringRequest.THREE_HOLE_PUNCH || stringData.Request == StringRequest.FOUR_HOLE_PUNCH || stringData.Request == StringRequest.COIL_PUNCH)
                    {
                        // The punch branches follow the staple pattern, in the order 2, 3, 4,
                        // coil.
                        if (valueEnum == ValueEnum.VAL_UI_2_PUNCH_HOLES || ((_bPadPrintingOpen || _bTwosidedTrimmerOpen) && (value == ValueEnum.VAL_UI_2_PUNCH_HOLES ||
                            (stringData.Request == StringRequest.PUNCHING && GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_PUNCHPOS_TWO).Length > 0))))
                        {
                            position = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_PUNCHPOS_TWO);
                            if (position.Length > 0)
                            {
                                if (stringData.Request == StringRequest.PUNCHING)
                                {
                                    // The general punching request adds the hole count name before
                                    // the position.
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_PUNCH_2_HOLE") + ", " + position;
                                }
                                else if (stringData.Request == StringRequest.TWO_HOLE_PUNCH)
                                {
                                    prefix = prefix + "\n  " + position;
                                }
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                        else if (valueEnum == ValueEnum.VAL_UI_3_PUNCH_HOLES || ((_bPadPrintingOpen || _bTwosidedTrimmerOpen) && (value == ValueEnum.VAL_UI_3_PUNCH_HOLES ||
                            (stringData.Request == StringRequest.PUNCHING && GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_PUNCHPOS_THREE).Length > 0))))
                        {
                            position = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_PUNCHPOS_THREE);
                            if (position.Length > 0)
                            {
                                if (stringData.Request == StringRequest.PUNCHING)
                                {
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_PUNCH_3_HOLE") + ", " + position;
                                }
                                else if (stringData.Request == StringRequest.THREE_HOLE_PUNCH)
                                {
                                    prefix = prefix + "\n  " + position;
                                }
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                        else if (valueEnum == ValueEnum.VAL_UI_4_PUNCH_HOLES || ((_bPadPrintingOpen || _bTwosidedTrimmerOpen) && (value == ValueEnum.VAL_UI_4_PUNCH_HOLES ||
                            (stringData.Request == StringRequest.PUNCHING && GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_PUNCHPOS_FOUR).Length > 0))))
                        {
                            position = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_PUNCHPOS_FOUR);
                            if (position.Length > 0)
                            {
                                if (stringData.Request == StringRequest.PUNCHING)
                                {
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_PUNCH_4_HOLE") + ", " + position;
                                }
                                else if (stringData.Request == StringRequest.FOUR_HOLE_PUNCH)
                                {
                                    prefix = prefix + "\n  " + position;
                                }
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                        else if (valueEnum == ValueEnum.VAL_UI_COIL_PUNCH || ((_bPadPrintingOpen || _bTwosidedTrimmerOpen) && (value == ValueEnum.VAL_UI_COIL_PUNCH ||
                            (stringData.Request == StringRequest.PUNCHING && GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_PUNCHPOS_COIL).Length > 0))))
                        {
                            // Coil punch is handled here with the punch requests and uses
                            // FEAT_PUNCHPOS_COIL for its position.
                            position = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_PUNCHPOS_COIL);
                            if (position.Length > 0)
                            {
                                if (stringData.Request == StringRequest.PUNCHING)
                                {
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_COIL_PUNCH") + ", " + position;
                                }
                                else if (stringData.Request == StringRequest.COIL_PUNCH)
                                {
                                    prefix = prefix + "\n  " + position;
                                }
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // The fold requests share one branch, entered only while the basic value
                        // is folding.
                        if (stringData.Request == StringRequest.FOLDING || stringData.Request == StringRequest.BI_FOLD ||
                            stringData.Request == StringRequest.C_TRI_FOLD || stringData.Request == StringRequest.Z_TRI_FOLD)
                        {
                            // Fold details are shown only when the basic UI value is folding.
                            // Otherwise the code falls through to the DFA check and then to the
                            // base string.
                            if (valueEnum == ValueEnum.VAL_DEVICE_FOLDING_ZIG_ZAG)
                            {
                                // The fold feature is fetched from the provider on each call.
                                CoreInterop.FeatureIdentifierClr foldingFeature = new CoreInterop.FeatureIdentifierClr(FeatureEnum.FEAT_FOLDING);

                                IOptionFeatureManager foldingFeatureMgr = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(foldingFeature);
                                // The fold value chooses the name and whether an inside or outside
                                // detail appears.
                                ValueEnum foldingValue = foldingFeatureMgr.GetCurrentValue();
                                // For folds this is the inside or outside text, or the half-sheet
                                // name.
                                string foldPosition = GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_FOLDING);
                                string postFix = String.Empty;
                                // Holds the in and out variants of the current fold, so support
                                // for both can be tested.
                                List<ValueEnum> bothValues = new List<ValueEnum>();

                                if (foldPosition.Length > 0)
                                {
                                    // Runs only when a position string exists. Otherwise prefix
                                    // goes out unchanged below.
                                    switch (foldingValue)
                                    {
                                        case ValueEnum.VAL_DEVICE_FOLDING_TRI_FOLD_IN:
                                        case ValueEnum.VAL_DEVICE_FOLDING_TRI_OUT:
                                            //Tri fold
                                            bothValues.Add(ValueEnum.VAL_DEVICE_FOLDING_TRI_FOLD_IN);
                                            bothValues.Add(ValueEnum.VAL_DEVICE_FOLDING_TRI_OUT);
                                            // Example: current fold is the tri-fold-in value and
                                            // the request is FOLDING. With both variants
                                            // supported, the result adds the C tri fold name, a
                                            // comma and the inside text; with only one variant
                                            // supported, it adds only the name.
                                            if (stringData.Request == StringRequest.FOLDING)
                                            {
                                                //Check if both supported
                                                if (AreAllValuesSupported(bothValues, _foldFeatureManager))
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_C_TRI_FOLD") + ", " + foldPosition;
                                                else
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_C_TRI_FOLD");

                                            }
                                            else if (stringData.Request == StringRequest.C_TRI_FOLD && AreAllValuesSupported(bothValues, _foldFeatureManager))
                                            {
                                                // The C tri fold request adds nothing when only one
                                                // variant is supported.
                                                postFix = "\n  " + foldPosition;
                                            }
                                            break;
                                        case ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_FOLD_IN:
                                        case ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_OUT:
                                            bothValues.Add(ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_FOLD_IN);
                                            bothValues.Add(ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_OUT);
                                            if (stringData.Request == StringRequest.FOLDING)
                                            {
                                                //Check if both supported
                                                if (AreAllValuesSupported(bothValues, _foldFeatureManager))
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_Z_TRI_FOLD") + ", " + foldPosition;
                                                else
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_Z_TRI_FOLD");

                                            }
                                            else if (stringData.Request == StringRequest.Z_TRI_FOLD && AreAllValuesSupported(bothValues, _foldFeatureManager))
                                            {
                                                postFix = "\n  " + foldPosition;
                                            }
                                            break;
                                        case ValueEnum.VAL_DEVICE_FOLDING_Z_HALF_SHEET:
                                        case ValueEnum.VAL_DEVICE_FOLDING_Z_FOLD_HALF_SHEET:
                                        case ValueEnum.VAL_UI_Z_FOLD_HALF:
                                        case ValueEnum.VAL_UI_Z_FOLD_HALF_SHEET:
                                        case ValueEnum.VAL_FOLDING_Z_FOLD_HALF_SHEET:
                                            // Z-fold half sheet has no in/out variant, so only its
                                            // name is added.
                                            if (stringData.Request == StringRequest.FOLDING)
                                            {
                                                // Half sheet appends only its name, since
                                                // foldPosition would repeat it. The other fold
                                                // requests add nothing here.
                                                postFix = "\n  " + stringRequestManager.LoadString("IDS_Z_FOLD_HALF");
                                            }
                                            break;
                                        case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_IN:
                                        case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_OUT:
                                            bothValues.Add(ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_IN);
                                            bothValues.Add(ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_OUT);
                                            // For the BI_FOLD request, the single-sheet string
                                            // replaces the fold name when both variants are
                                            // supported.
                                            if (stringData.Request == StringRequest.FOLDING)
                                            {
                                                //Check if both supported
                                                if (AreAllValuesSupported(bothValues, _foldFeatureManager))
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_SINGLE") + ", " + foldPosition;
                                                else
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_SINGLE");
                                            }
                                            else if (stringData.Request == StringRequest.BI_FOLD)
                                            {
                                                //Check if both supported
                                                if (AreAllValuesSupported(bothValues, _foldFeatureManager))
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_SINGLE_SHEET") + ", " + foldPosition;
                                                else
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_SINGLE");
                                            }
                                            break;
                                        case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_IN:
                                        case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_OUT:
                                            bothValues.Add(ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_OUT);
                                            bothValues.Add(ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_IN);
                                            // The both-sheets bi fold uses the multiple-sheet
                                            // strings in the same way.
                                            if (stringData.Request == StringRequest.FOLDING)
                                            {
                                                //Check if both supported
                                                if (AreAllValuesSupported(bothValues, _foldFeatureManager))
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS") + ", " + foldPosition;
                                                else
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS");

                                            }
                                            else if (stringData.Request == StringRequest.BI_FOLD)
                                            {
                                                //Check if both supported
                                                if (AreAllValuesSupported(bothValues, _foldFeatureManager))
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_MULTIPLE_SHEET") + ", " + foldPosition;
                                                else
                                                    postFix = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS");

                                            }
                                            break;
                                        // Other fold values add no postfix.
                                        default: break;
                                    }
                                    // An empty postfix leaves prefix as the plain base string.
                                    prefix += postFix;
                                }
                                // Fold requests return here while the basic value is folding, even
                                // with no position.
                                stringData.SetDisplayString(prefix);
                                return true;
                            }
                        }
                        //Check for DFA Finishing
                        if (stringData.Request == StringRequest.DFA_FINISHING && valueEnum == ValueEnum.VAL_UI_DENMARK_FINISHING)
                        {
                            // The same identifier path InitializeFeatureManager uses for DFA.
                            CoreInterop.FeatureIdentifierClr dfaFeature = new CoreInterop.FeatureIdentifierClr(FeatureEnum.FEAT_VMOPTIONBOOKLET, FeatureEnum.FEAT_POST_DENMARK_GLUELINER_6C1U_SKIVE_TRIM);

                            IOptionFeatureManager dfaFeatureMgr = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(dfaFeature);

                            if (dfaFeatureMgr != null)
                            {
                                ValueEnum dfaValue = dfaFeatureMgr.GetCurrentValue();

                                // The signature booklet maker value uses its own string. Other DFA
                                // values use the manager's display string for that value.
                                if (dfaValue == ValueEnum.VAL_POST_DENMARK_GLUELINER_SIGNATURE_BOOKLET_MAKER)
                                    prefix = prefix + "\n  " + stringRequestManager.LoadString("IDS_SIGNATURE_BOOKLET_MAKER");
                                else
                                {
                                    string disp = dfaFeatureMgr.GetDisplayStringForValue(dfaValue);
                                    prefix = prefix + "\n  " + disp;
                                }
                            }
                            // Set even when the DFA manager is missing, in which case the result
                            // is the plain base string.
                            stringData.SetDisplayString(prefix);
                            return true;
                        }
                    }
                }
                // Reached when no branch returned. The base string replaces any earlier display
                // string.
                stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString));
                return true;
            }
            else if (stringData.Request == StringRequest.FINISHING)
            {
                // In summary context, a finishing value is shown as its general type without its
                // position. Outside summary, a fold with both variants supported falls through to
                // the base string.
                switch (value)
                {
                    // Tri fold: outside summary context, with both variants supported, the case
                    // breaks and the base string is used.
                    case ValueEnum.VAL_DEVICE_FOLDING_TRI_FOLD_IN:
                    case ValueEnum.VAL_DEVICE_FOLDING_TRI_OUT:
                        // Reads _foldFeatureManager, set during integration, rather than fetching
                        // the feature again.
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.VAL_DEVICE_FOLDING_TRI_FOLD_IN) ||
                                !_foldFeatureManager.IsValueSupported(ValueEnum.VAL_DEVICE_FOLDING_TRI_OUT) ||
                                context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_C_TRI_FOLD"));
                            return true;
                        }
                        break;
                    case ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_FOLD_IN:
                    case ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_OUT:
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_FOLD_IN) ||
                                !_foldFeatureManager.IsValueSupported(ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_OUT) ||
                                context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_Z_TRI_FOLD"));
                            return true;
                        }
                        break;
                    case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_IN:
                    case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_OUT:
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_IN) ||
                                !_foldFeatureManager.IsValueSupported(ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_OUT) ||
                                context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_BI_FOLD"));
                            return true;
                        }
                        break;
                    case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_OUT:
                    case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_IN:
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_OUT) ||
                                !_foldFeatureManager.IsValueSupported(ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_IN) ||
                                context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS"));
                            return true;
                        }
                        break;
                    case ValueEnum.VAL_DEVICE_FOLDING_Z_HALF_SHEET:
                    case ValueEnum.VAL_DEVICE_FOLDING_Z_FOLD_HALF_SHEET:
                    case ValueEnum.VAL_UI_Z_FOLD_HALF:
                    case ValueEnum.VAL_UI_Z_FOLD_HALF_SHEET:
                        // Half sheet has no variants, so only summary context changes its text.
                        if (context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_Z_FOLD_HALF"));
                            return true;
                        }
                        break;
                    // Single-corner positions are summarized as one staple.
                    case ValueEnum.VAL_STAPLING_POS_TOP_LEFT:
                    case ValueEnum.VAL_STAPLING_POS_BOTTOM_LEFT:
                    case ValueEnum.VAL_STAPLING_POS_TOP_RIGHT:
                    case ValueEnum.VAL_STAPLING_POS_BOTTOM_RIGHT:
                        if (context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_STAPLE_ONE"));
                            return true;
                        }
                        break;
                    // Two-staple side positions are summarized as two staples.
                    case ValueEnum.VAL_TWO_STAPLING_POS_LEFT:
                    case ValueEnum.VAL_TWO_STAPLING_POS_TOP:
                    case ValueEnum.VAL_TWO_STAPLING_POS_RIGHT:
                    case ValueEnum.VAL_TWO_STAPLING_POS_BOTTOM:
                        if (context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_STAPLE_TWO"));
                            return true;
                        }
                        break;
                    case ValueEnum.VAL_FOUR_STAPLING_POS_LEFT:
                    case ValueEnum.VAL_FOUR_STAPLING_POS_TOP:
                    case ValueEnum.VAL_FOUR_STAPLING_POS_RIGHT:
                    case ValueEnum.VAL_FOUR_STAPLING_POS_BOTTOM:
                        if (context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_STAPLE_FOUR"));
                            return true;
                        }
                        break;
                    case ValueEnum.VAL_CENTER_STAPLING_POS_LEFT:
                    case ValueEnum.VAL_CENTER_STAPLING_POS_TOP:
                    case ValueEnum.VAL_CENTER_STAPLING_POS_RIGHT:
                    case ValueEnum.VAL_CENTER_STAPLING_POS_BOTTOM:
                        if (context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_CENTER_STAPLE"));
                            return true;
                        }
                        break;
                    case ValueEnum.VAL_PUNCH_HOLE_LEFT:
                    case ValueEnum.VAL_PUNCH_HOLE_TOP:
                    case ValueEnum.VAL_PUNCH_HOLE_BOTTOM:
                    case ValueEnum.VAL_PUNCH_HOLE_RIGHT:
                        if (context == DisplayContext.SUMMARY)
                        {
                            // The same position values serve several punch features, so the
                            // feature's leaf enum chooses the hole count.
                            if (feature.GetLeafFeatureEnumClr() == FeatureEnum.FEAT_PUNCHPOS_TWO)
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_PUNCH_2_HOLE"));
                                return true;
                            }
                            else if (feature.GetLeafFeatureEnumClr() == FeatureEnum.FEAT_PUNCHPOS_THREE)
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_PUNCH_3_HOLE"));
                                return true;
                            }
                            else if (feature.GetLeafFeatureEnumClr() == FeatureEnum.FEAT_PUNCHPOS_FOUR)
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_PUNCH_4_HOLE"));
                                return true;
                            }
                            // Other punch features keep the display string as it stands.
                            return true;
                        }
                        break;
                    // Device punch hole positions are summarized as coil punch.
                    case ValueEnum.VAL_DEVICE_PUNCH_HOLE_TOP:
                    case ValueEnum.VAL_DEVICE_PUNCH_HOLE_BOTTOM:
                    case ValueEnum.VAL_DEVICE_PUNCH_HOLE_LEFT:
                    case ValueEnum.VAL_DEVICE_PUNCH_HOLE_RIGHT:
                        if (context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_COIL_PUNCH"));
                            return true;
                        }
                        break;
                    // Only summary context changes 1 staple, and the text comes from the offset
                    // stapling feature.
                    case ValueEnum.VAL_UI_1_STAPLE:
                        if (context == DisplayContext.SUMMARY)
                        {
                            // According to the MOD-A doc, when 1-staple Device Folding Value is VAL_UI_1_STAPLE
                            // If CFX Offset Stapling Position is 8023 then show ONE_STAPLE_TOP_LEFT as the Summary Stapling Position
                            // If CFX Offset Stapling Position is 8024 then show ONE_STAPLE_BOTTOM_LEFT as the Summary Stapling Position
                            // If CFX Offset Stapling Position is 8025 then show ONE_STAPLE_TOP_RIGHT as the Summary Stapling Position
                            // If CFX Offset Stapling Position is 8026 then show ONE_STAPLE_BOTTOM_RIGHT as the Summary Stapling Position
                            IOptionFeatureManager staplingPosition = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_OFFSET_STAPLING));
                            // Summary for one staple shows the corner from the offset stapling
                            // feature. An unlisted value falls back to the base string.
                            switch (staplingPosition.GetCurrentValue())
                            {
                                // Each corner maps to its own one-staple string. Any other value
                                // breaks out, and the base string is set below.
                                case ValueEnum.VAL_STAPLING_POS_TOP_LEFT:
                                    stringData.SetDisplayString(stringRequestManager.LoadString("IDS_ONE_STAPLE_TOP_LEFT"));
                                    return true;
                                case ValueEnum.VAL_STAPLING_POS_TOP_RIGHT:
                                    stringData.SetDisplayString(stringRequestManager.LoadString("IDS_ONE_STAPLE_TOP_RIGHT"));
                                    return true;
                                case ValueEnum.VAL_STAPLING_POS_BOTTOM_LEFT:
                                    stringData.SetDisplayString(stringRequestManager.LoadString("IDS_ONE_STAPLE_BOTTOM_LEFT"));
                                    return true;
                                case ValueEnum.VAL_STAPLING_POS_BOTTOM_RIGHT:
                                    stringData.SetDisplayString(stringRequestManager.LoadString("IDS_ONE_STAPLE_BOTTOM_RIGHT"));
                                    return true;
                            }
                        }
                        break;
                    // Several perfect binding values share one summary name.
                    case ValueEnum.VAL_PERFECTBIND_YES:
                    case ValueEnum.VAL_PERFECTBIND_ON:
                    case ValueEnum.VAL_PERFECT_STAPLE_YES:
                    case ValueEnum.VAL_POSTFOLDING_PERFECT_BIND:
                        if (context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_PERFECT_BINDING"));
                            return true;
                        }
                        break;
                }

                // when no summary text found, reset with BaseString
                stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString));
                return true;
            }
            // False tells the caller that this handler did not handle the request.
            return false;
        }
        /// <summary>
        /// Maps the feature's current value to a position string. It is empty when the feature is
        /// absent or the value is not a known position, and callers treat empty as "no position".
        /// </summary>
        private string GetFinishingPositionDisplayString(StringRequestManager stringRequestManager, FeatureEnum efeature)
        {
            // Empty is the result for a missing feature or an unknown value.
            string position = String.Empty;
            //Check for Finishing Positon
            CoreInterop.FeatureIdentifierClr finishingPositionFeature = new CoreInterop.FeatureIdentifierClr(efeature);

            // Fetched on each call. Callers may call this twice in one branch, once to test and
            // once to use the result.
            IOptionFeatureManager finishingPositionFeatureMgr = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(finishingPositionFeature);
            if (finishingPositionFeatureMgr != null)
            {
                switch (finishingPositionFeatureMgr.GetCurrentValue())
                {
                    // Corner values come only from the one-staple positions.
                    case ValueEnum.VAL_STAPLING_POS_TOP_LEFT:
                        position = stringRequestManager.LoadString("IDS_TOP_LEFT");
                        break;
                    case ValueEnum.VAL_STAPLING_POS_TOP_RIGHT:
                        position = stringRequestManager.LoadString("IDS_TOP_RIGHT");
                        break;
                    case ValueEnum.VAL_STAPLING_POS_BOTTOM_RIGHT:
                        position = stringRequestManager.LoadString("IDS_BOTTOM_RIGHT");
                        break;
                    case ValueEnum.VAL_STAPLING_POS_BOTTOM_LEFT:
                        position = stringRequestManager.LoadString("IDS_BOTTOM_LEFT");
                        break;
                    // Side values of center, two and four staples and of both punch kinds share
                    // one string per side.
                    case ValueEnum.VAL_CENTER_STAPLING_POS_LEFT:
                    case ValueEnum.VAL_TWO_STAPLING_POS_LEFT:
                    case ValueEnum.VAL_PUNCH_HOLE_LEFT:
                    case ValueEnum.VAL_DEVICE_PUNCH_HOLE_LEFT:
                    case ValueEnum.VAL_FOUR_STAPLING_POS_LEFT:
                        position = stringRequestManager.LoadString("IDS_LEFT");
                        break;
                    case ValueEnum.VAL_CENTER_STAPLING_POS_TOP:
                    case ValueEnum.VAL_TWO_STAPLING_POS_TOP:
                    case ValueEnum.VAL_PUNCH_HOLE_TOP:
                    case ValueEnum.VAL_DEVICE_PUNCH_HOLE_TOP:
                    case ValueEnum.VAL_FOUR_STAPLING_POS_TOP:
                        position = stringRequestManager.LoadString("IDS_TOP");
                        break;
                    case ValueEnum.VAL_CENTER_STAPLING_POS_RIGHT:
                    case ValueEnum.VAL_TWO_STAPLING_POS_RIGHT:
                    case ValueEnum.VAL_PUNCH_HOLE_RIGHT:
                    case ValueEnum.VAL_DEVICE_PUNCH_HOLE_RIGHT:
                    case ValueEnum.VAL_FOUR_STAPLING_POS_RIGHT:
                        position = stringRequestManager.LoadString("IDS_RIGHT");
                        break;
                    case ValueEnum.VAL_CENTER_STAPLING_POS_BOTTOM:
                    case ValueEnum.VAL_TWO_STAPLING_POS_BOTTOM:
                    case ValueEnum.VAL_PUNCH_HOLE_BOTTOM:
                    case ValueEnum.VAL_DEVICE_PUNCH_HOLE_BOTTOM:
                    case ValueEnum.VAL_FOUR_STAPLING_POS_BOTTOM:
                        position = stringRequestManager.LoadString("IDS_BOTTOM");
                        break;
                    // In-fold variants map to the print-inside string and out-fold variants to the
                    // print-outside string.
                    case ValueEnum.VAL_DEVICE_FOLDING_TRI_FOLD_IN:
                    case ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_FOLD_IN:
                    case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_IN:
                    case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_IN:
                        position = stringRequestManager.LoadString("IDS_PRINT_INSIDE");
                        break;
                    case ValueEnum.VAL_DEVICE_FOLDING_TRI_OUT:
                    case ValueEnum.VAL_DEVICE_FOLDING_Z_TRI_OUT:
                    case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_OUT:
                    case ValueEnum.VAL_DEVICE_FOLDING_SADDLE_STITCH_BI_FOLD_BOTH_SHEETS_OUT:
                        position = stringRequestManager.LoadString("IDS_PRINT_OUTSIDE");
                        break;
                    // Half sheet returns its own name, which makes a non-empty position for that
                    // fold.
                    case ValueEnum.VAL_DEVICE_FOLDING_Z_HALF_SHEET:
                    case ValueEnum.VAL_DEVICE_FOLDING_Z_FOLD_HALF_SHEET:
                    case ValueEnum.VAL_UI_Z_FOLD_HALF:
                    case ValueEnum.VAL_UI_Z_FOLD_HALF_SHEET:
                    case ValueEnum.VAL_FOLDING_Z_FOLD_HALF_SHEET:
                        position = stringRequestManager.LoadString("IDS_Z_FOLD_HALF");
                        break;
                    default: break;
                }
            }
            // Callers compare Length with zero to decide whether to add a detail.
            return position;
        }
        #endregion Public interface
    }
}
