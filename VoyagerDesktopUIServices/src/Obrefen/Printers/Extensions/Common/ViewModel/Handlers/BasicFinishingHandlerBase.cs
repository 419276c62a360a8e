/*
 * Presents several printer finishing features (staple, hole punch, coil punch, folding and
 * optionally booklet finishing) as one combined basic-finishing option feature, and keeps the two
 * sides in step. IntegrateSourceData looks up the core feature managers, keeps the supported ones,
 * builds the list of UI values from their capabilities, and registers the UI feature. It then
 * subscribes the change handlers and computes the initial option states. A UI choice flows through
 * UIFeature_CurrentValueChanged, which clears the other finishing features and writes the matching
 * core value through GetValueForUiValue. Core changes are folded back into a single UI value by
 * GetUiFeatureValueFromCoreFeatures, with a fixed precedence. UpdateUiStates rebuilds the
 * restricted state of every UI option, and UpdateDisplayString composes fold and finishing texts
 * from the current fold value.
 */
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using System;
using System.Collections.Generic;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// Abstract handler that owns the mapping between core finishing values and the basic-finishing
    /// UI values. Every manager field it fills is left null when the feature is missing or
    /// unsupported, so the rest of the class reads a null manager as "feature not present".
    /// </summary>
    public abstract class BasicFinishingHandlerBase : FinishingHandlerBase, IUIHandler, IStringRequestHandler, IDisposable
    {
        /// <summary>
        /// Set in IntegrateSourceData and nulled there when unsupported. Staple UI values are only
        /// added to the UI feature while this is non-null. That is what lets
        /// UIFeature_CurrentValueChanged call SetCurrentValue on it without a null check; the punch
        /// manager below follows the same rule.
        /// </summary>
        protected IOptionFeatureManager _stapleFeatureManager;
        protected IOptionFeatureManager _punchFeatureManager;
        /// <summary>
        /// Read only by IsFeatureSetSupported. When true, FS_BASIC_FINISHING is reported as
        /// supported without asking the base class.
        /// </summary>
        protected bool _needsToExist = false;
        /// <summary>
        /// Becomes true in IntegrateSourceData when the fold capabilities include any of the four
        /// half-sheet Z-fold values. When true, folding counts toward the features that make a
        /// multiple selection possible.
        /// </summary>
        protected bool _doesSupportZFoldHalfsheet = false;
        /// <summary>
        /// Holds the last half-sheet Z-fold capability found, in capability order, or
        /// FS_UNSPECIFIED when there is none. For example, capabilities listing FS_ZFOLD_HALFSHEET
        /// and then FS_ZFOLD_HALFSHEET_NO_SHIFT leave FS_ZFOLD_HALFSHEET_NO_SHIFT here.
        /// </summary>
        protected ValueEnum _zFoldHalfSheetValue = ValueEnum.FS_UNSPECIFIED; // 5001
        /// <summary>
        /// Manager for the booklet edge-to-edge feature. Its change handler is only subscribed when
        /// the feature reports itself supported.
        /// </summary>
        protected IOptionFeatureManager _bookletNupFeatureManager;
        /// <summary>
        /// The delegate instance that IntegrateSourceData subscribes; removing the subscription
        /// with -= needs this same instance.
        /// </summary>
        protected EventHandler _bookletNupFeatureChangedEventHandler;

        /// <summary>
        /// No managers are looked up here; every manager field stays null until IntegrateSourceData
        /// runs.
        /// </summary>
        public BasicFinishingHandlerBase(IUIServices uiServices) : base(uiServices)
        {
        }

        /// <summary>
        /// Derives one UI value from the current core values, using a fixed precedence: staple,
        /// then punch, then coil punch, then fold, then booklet, and NONE when nothing is set. For
        /// example, staple FS_STAPLE_3 alone gives STAPLE_BOTTOM_LEFT, while staple FS_STAPLE_2
        /// together with punch FS_DETENT_2H_LEFT gives MULTIPLE_SELECTION. The result is used as
        /// the initial value when the UI feature is created.
        /// </summary>
        protected override ValueEnum GetUiFeatureValueFromCoreFeatures(IOptionFeatureManager uiFeature)
        {
            // A missing manager reads as FS_UNSPECIFIED, so absent features behave like features
            // with nothing selected in every test below.
            ValueEnum stapleValue = (_stapleFeatureManager == null ? ValueEnum.FS_UNSPECIFIED : _stapleFeatureManager.GetCurrentValue());
            ValueEnum punchValue = (_punchFeatureManager == null ? ValueEnum.FS_UNSPECIFIED : _punchFeatureManager.GetCurrentValue());
            ValueEnum coilPunchValue = (_coilPunchFeatureManager == null ? ValueEnum.FS_UNSPECIFIED : _coilPunchFeatureManager.GetCurrentValue());
            ValueEnum foldValue = (_foldFeatureManager == null ? ValueEnum.FS_UNSPECIFIED : _foldFeatureManager.GetCurrentValue());
            ValueEnum bookletFinishingValue = (_bookletFinishingFeatureManager == null ? ValueEnum.FS_UNSPECIFIED : _bookletFinishingFeatureManager.GetCurrentValue());
            ValueEnum bookletValue = (_bookletFeatureManager == null ? ValueEnum.FS_UNSPECIFIED : _bookletFeatureManager.GetCurrentValue());

            // Staple combined with punch or fold is reported as a multiple selection. Coil punch
            // and booklet values are not part of this test, so staple wins over them.
            if (stapleValue != ValueEnum.FS_UNSPECIFIED)
            {
                if (punchValue != ValueEnum.FS_UNSPECIFIED || foldValue != ValueEnum.FS_UNSPECIFIED)
                {
                    return ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION;
                }

                // A staple value outside these four cases falls out of the switch, and evaluation
                // continues with the punch checks instead of returning.
                switch (stapleValue)
                {
                    case ValueEnum.FS_STAPLE_1:
                        return ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_LEFT;
                    case ValueEnum.FS_STAPLE_2:
                        return ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_RIGHT;
                    case ValueEnum.FS_STAPLE_3:
                        return ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_BOTTOM_LEFT;
                    case ValueEnum.FS_STAPLE_4:
                        return ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_BOTTOM_RIGHT;
                }
            }

            // Reached when staple is unset or holds an unmapped value. Punch combined with fold is
            // again a multiple selection.
            if (punchValue != ValueEnum.FS_UNSPECIFIED)
            {
                if (foldValue != ValueEnum.FS_UNSPECIFIED)
                {
                    return ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION;
                }

                switch (punchValue)
                {
                    case ValueEnum.FS_DETENT_2H_LEFT:
                        return ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_TOP;
                    case ValueEnum.FS_DETENT_2H_RIGHT:
                        return ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_BOTTOM;
                    case ValueEnum.FS_DETENT_3H_LEFT:
                        return ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_LEFT;
                    case ValueEnum.VE_2P:
                        return ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_2P;
                }
            }

            if (coilPunchValue != ValueEnum.FS_UNSPECIFIED)  //Coil Punch has already been verified by GetValue, so it can not be combined with anything else os return the appropriate value
            {
                return ValueEnum.IW_IDS_BASIC_FINISHING_COIL_PUNCH;
            }

            // Any non-empty fold value is turned into a single UI value by GetUiFoldingValue,
            // which in this class returns QUICKLEFT whatever the fold value is.
            if (foldValue != ValueEnum.FS_UNSPECIFIED)
            {
                return GetUiFoldingValue(foldValue);
            }

            // Booklet also wins when the booklet-sheets value is FS_BOOKLET_NONE. Without a
            // booklet-sheets manager that value is FS_UNSPECIFIED, so only the booklet-finishing
            // value decides here.
            if (bookletFinishingValue != ValueEnum.FS_UNSPECIFIED || bookletValue == ValueEnum.FS_BOOKLET_NONE)
            {
                return GetUIFinishingValueForBooklet();
            }

            // Reached only when staple, punch, coil punch, fold and booklet all read as unset, or
            // when staple or punch holds a value outside the mapped cases.
            return ValueEnum.IW_IDS_BASIC_FINISHING_NONE;
        }

        /// <summary>
        /// Maps one core value to the UI value that stands for it. Staple, punch and coil punch
        /// values map one-to-one to UI ids, and GetValueForUiValue holds the reverse of those
        /// pairs, so both switches must change together. FS_UNSPECIFIED passes through unchanged,
        /// and callers use it as the "skip" marker. Any value not listed throws, so a core
        /// capability missing from this switch aborts whichever caller is iterating capabilities.
        /// </summary>
        protected override ValueEnum GetUiValueForCoreValue(ValueEnum coreValue)
        {
            switch (coreValue)
            {
                case ValueEnum.FS_UNSPECIFIED:
                    return ValueEnum.FS_UNSPECIFIED;
                case ValueEnum.FS_STAPLE_1:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_LEFT;
                case ValueEnum.FS_STAPLE_2:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_RIGHT;
                case ValueEnum.FS_STAPLE_3:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_BOTTOM_LEFT;
                case ValueEnum.FS_STAPLE_4:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_BOTTOM_RIGHT;
                case ValueEnum.FS_DETENT_2H_LEFT:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_TOP;
                case ValueEnum.FS_DETENT_2H_RIGHT:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_BOTTOM;
                case ValueEnum.FS_DETENT_3H_LEFT:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_LEFT;
                case ValueEnum.VE_2P:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_2P;
                // The coil punch feature's set value. It pairs with
                // IW_IDS_BASIC_FINISHING_COIL_PUNCH in both directions.
                case ValueEnum.FS_BOOKLET_SET:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_COIL_PUNCH;
                case ValueEnum.FS_C_TRI_FOLD_SHIFT_TOP_SHEET:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_GATEFOLD_OUTFOLD;
                // Several fold values return themselves rather than a UI id.
                // UpdateUiStateForFeature keeps them only if the UI feature reports them as
                // supported.
                case ValueEnum.FS_C_TRI_FOLD_SHIFT_BOTH_SHEET:
                    return ValueEnum.FS_C_TRI_FOLD_SHIFT_BOTH_SHEET;
                case ValueEnum.FS_Z_TRI_FOLD_SHIFT:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_GATEFOLD_INFOLD;
                case ValueEnum.FS_Z_TRI_FOLD_NO_SHIFT:
                    return ValueEnum.FS_Z_TRI_FOLD_NO_SHIFT;
                case ValueEnum.FS_BIFOLD_SHIFT_MULTI:
                    return ValueEnum.IW_IDS_BASIC_FINISHING_BIFOLD;
                case ValueEnum.FS_BIFOLD_SHIFT_MF:
                    return ValueEnum.FS_BIFOLD_SHIFT_MF;
                case ValueEnum.FS_BIFOLD_SHIFT_SF:
                    return ValueEnum.FS_BIFOLD_SHIFT_SF;
                case ValueEnum.FS_BIFOLD_SHIFT_SINGLE:
                    return ValueEnum.FS_BIFOLD_SHIFT_SINGLE;
                case ValueEnum.FS_ZFOLD_HALFSHEET:
                    return ValueEnum.FS_ZFOLD_HALFSHEET; 
                case ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP:
                    return ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP;
                case ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT:
                    return ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT;
                case ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT:
                    return ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT;
                default:
                    // Stops in debug builds first, then throws in all builds, so an unmapped value
                    // never yields a silent default.
                    ObrefenDebug.Assert(false, "Unhandled ValueEnum in GetUIValueForCoreValue, throwing System.ArgumentException: " + coreValue.ToString(), "false");
                    throw new ArgumentException("Unexpected value for coreValue: " + coreValue.ToString());
            }
        }

        /// <summary>
        /// Reverse of GetValueForUiValue's counterpart mapping, used to turn a chosen UI value into
        /// the core value to write. NONE, QUICKLEFT, MULTIPLE_SELECTION and FS_BOOKLET_FINISHING
        /// are not mapped and would throw. UIFeature_CurrentValueChanged therefore only calls this
        /// in the staple, punch, coil punch and gatefold/bi-fold cases.
        /// </summary>
        protected ValueEnum GetValueForUiValue(ValueEnum uiValue)
        {
            switch (uiValue)
            {
                case ValueEnum.FS_UNSPECIFIED:
                    return ValueEnum.FS_UNSPECIFIED;
                case ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_LEFT:
                    return ValueEnum.FS_STAPLE_1;
                case ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_RIGHT:
                    return ValueEnum.FS_STAPLE_2;
                case ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_BOTTOM_LEFT:
                    return ValueEnum.FS_STAPLE_3;
                case ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_BOTTOM_RIGHT:
                    return ValueEnum.FS_STAPLE_4;
                case ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_TOP:
                    return ValueEnum.FS_DETENT_2H_LEFT;
                case ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_BOTTOM:
                    return ValueEnum.FS_DETENT_2H_RIGHT;
                case ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_LEFT:
                    return ValueEnum.FS_DETENT_3H_LEFT;
                case ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_2P:
                    return ValueEnum.VE_2P;
                case ValueEnum.IW_IDS_BASIC_FINISHING_COIL_PUNCH:
                    return ValueEnum.FS_BOOKLET_SET;
                case ValueEnum.IW_IDS_BASIC_FINISHING_GATEFOLD_OUTFOLD:
                    return ValueEnum.FS_C_TRI_FOLD_SHIFT_TOP_SHEET;
                case ValueEnum.IW_IDS_BASIC_FINISHING_GATEFOLD_INFOLD:
                    return ValueEnum.FS_Z_TRI_FOLD_SHIFT;
                case ValueEnum.IW_IDS_BASIC_FINISHING_BIFOLD:
                    return ValueEnum.FS_BIFOLD_SHIFT_MULTI;
                default:
                    throw new ArgumentException("Unexpected value for uiValue: " + uiValue.ToString());
            }
        }

        /// <summary>
        /// Reacts to the booklet edge-to-edge feature. When its value becomes
        /// FS_BOOKLET_EDGE_TO_EDGE, it calls ClearAllFinishingFeaturesExceptFor with the
        /// booklet-finishing manager. The work is bracketed by the unregister and register calls,
        /// so those core writes are made while core-change registration is off. Registration is
        /// restored even when the manager is missing or unsupported.
        /// </summary>
        protected void BookletNupUIFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            UnregisterCoreFeaturesForCurrentValueChanges();

            if (_bookletNupFeatureManager != null && _bookletNupFeatureManager.IsSupported())
            {
                ValueEnum currentValue = _bookletNupFeatureManager.GetCurrentValue();

                // The using scope ties the clear to an execution context labelled with the new
                // value and the UI feature's display string. An empty label is used when the UI
                // manager does not exist.
                using (new ObrefenExecutionContext(ExecutionContextEnum.EC_BASIC_FINISHING_OPTION_CHANGED, "{0} for {1}", currentValue.ToString(),
                                                 (_uiFeatureManager != null ? _uiFeatureManager.GetFeature().DisplayString : "")))
                {
                    if (currentValue == ValueEnum.FS_BOOKLET_EDGE_TO_EDGE)
                    {
                        ClearAllFinishingFeaturesExceptFor(_bookletFinishingFeatureManager, false, false);
                    }
                }
            }

            RegisterCoreFeaturesForCurrentValueChanges();
        }

        /// <summary>
        /// Applies a choice made on the UI feature to the core features. Each case first calls
        /// ClearAllFinishingFeaturesExceptFor for the target manager, then writes the mapped core
        /// value. Clearing first means the value written afterwards is not wiped by the clear.
        /// Core-change registration is off for the whole switch and is restored at the end,
        /// whatever the case.
        /// </summary>
        protected override void UIFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            UnregisterCoreFeaturesForCurrentValueChanges();

            // Dereferenced without a check. IntegrateSourceData assigns _uiFeatureManager before
            // it subscribes this handler, so the manager exists whenever the handler runs.
            ValueEnum uiValue = _uiFeatureManager.GetCurrentValue();

            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_BASIC_FINISHING_OPTION_CHANGED, "{0} for {1}", uiValue.ToString(),
                                                 (_uiFeatureManager != null ? _uiFeatureManager.GetFeature().DisplayString : "")))
            {
                switch (uiValue)
                {
                    case ValueEnum.IW_IDS_BASIC_FINISHING_NONE:
                        // A null manager means no feature is exempt from the clear.
                        ClearAllFinishingFeaturesExceptFor(null, false, false);
                        break;
                    case ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_LEFT:
                    case ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_RIGHT:
                    case ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_BOTTOM_LEFT:
                    case ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_BOTTOM_RIGHT:
                        ClearAllFinishingFeaturesExceptFor(_stapleFeatureManager, false, false);
                        _stapleFeatureManager.SetCurrentValue(GetValueForUiValue(uiValue));
                        break;
                    case ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_TOP:
                    case ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_BOTTOM:
                    case ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_LEFT:
                    case ValueEnum.IW_IDS_BASIC_FINISHING_PUNCH_2P:
                        ClearAllFinishingFeaturesExceptFor(_punchFeatureManager, false, false);
                        _punchFeatureManager.SetCurrentValue(GetValueForUiValue(uiValue));
                        break;
                    // QUICKLEFT keeps the fold feature out of the clear but writes no fold value,
                    // so whatever fold value is current stays in place.
                    case ValueEnum.IW_IDS_FINISHING_QUICKLEFT:
                        ClearAllFinishingFeaturesExceptFor(_foldFeatureManager, false, false);
                        break;
                    case ValueEnum.IW_IDS_BASIC_FINISHING_COIL_PUNCH:
                        // The coil punch UI value is only offered when its manager exists, which
                        // makes the unchecked SetCurrentValue call here safe to reach. The value
                        // written is FS_BOOKLET_SET.
                        ClearAllFinishingFeaturesExceptFor(_coilPunchFeatureManager, false, false);
                        _coilPunchFeatureManager.SetCurrentValue(GetValueForUiValue(uiValue));
                        break;
                    case ValueEnum.IW_IDS_BASIC_FINISHING_GATEFOLD_OUTFOLD:
                    case ValueEnum.IW_IDS_BASIC_FINISHING_GATEFOLD_INFOLD:
                    case ValueEnum.IW_IDS_BASIC_FINISHING_BIFOLD:
                        ClearAllFinishingFeaturesExceptFor(_foldFeatureManager, false, false);
                        // Gatefold and bi-fold UI values map to FS_C_TRI_FOLD_SHIFT_TOP_SHEET,
                        // FS_Z_TRI_FOLD_SHIFT and FS_BIFOLD_SHIFT_MULTI respectively.
                        _foldFeatureManager.SetCurrentValue(GetValueForUiValue(uiValue));
                        break;
                    case ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION:
                        ProcessMultiFinishingSelection();
                        break;
                    // Booklet finishing only clears the other features. The booklet-finishing
                    // value itself is left to that feature's own control.
                    case ValueEnum.FS_BOOKLET_FINISHING:
                        ClearAllFinishingFeaturesExceptFor(_bookletFinishingFeatureManager, false, false);
                        break;
                    default:
                        // Unexpected values change nothing apart from the debug assert, and core
                        // registration is still restored after the switch.
                        ObrefenDebug.Assert(false, "Unhandled value for FEAT_UI_BASIC_FINISHING: " + uiValue.ToString(), "false");
                        break;
                }
            }

            RegisterCoreFeaturesForCurrentValueChanges();
        }

        /// <summary>
        /// Works out whether half-sheet Z-fold is currently blocked. That is the case when the
        /// whole fold feature is restricted, or when any of the four half-sheet options is
        /// individually restricted. The result is pushed onto the two Z-fold half-sheet options of
        /// the finishing-preference feature. Without a fold manager the flag stays false, so both
        /// preference options are marked unrestricted.
        /// </summary>
        protected void UpdateUiFeatureforMultipleFinishingZFoldHalfSheet()
        {
            bool isZFoldHalfsheetRestricted = false;
            if (_foldFeatureManager != null)
            {
                // A restricted fold feature already decides the result; the per-option scan below
                // runs only when the feature as a whole is open.
                isZFoldHalfsheetRestricted = _foldFeatureManager.IsRestricted();
                if (!_foldFeatureManager.IsRestricted())
                {
                    List<OptionWithStateCS> foldOptions = _foldFeatureManager.GetOptionsWithState();
                    foreach (OptionWithStateCS foldOwS in foldOptions)
                    {
                        if ((foldOwS.Value == ValueEnum.FS_ZFOLD_HALFSHEET && foldOwS.IsRestricted)
                            || (foldOwS.Value == ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP && foldOwS.IsRestricted)
                            || (foldOwS.Value == ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT && foldOwS.IsRestricted)
                            || (foldOwS.Value == ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT && foldOwS.IsRestricted))

                        {
                            isZFoldHalfsheetRestricted = true;
                            // The first restricted half-sheet option settles the answer, so the
                            // scan stops there.
                            break;
                        }
                    }
                }
            }
            FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_FINISHING_PREFERENCE); // 2082
            // The preference feature is looked up on every call rather than kept in a field.
            IOptionFeatureManager finishHandlingMultipleFinishingFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
            if ((finishHandlingMultipleFinishingFeatureManager != null) && (finishHandlingMultipleFinishingFeatureManager.IsSupported()))
            {
                // Only the two Z-fold half-sheet options are collected and passed to
                // SetValueStateOverrides. The state of the preference feature's other options is
                // not set here.
                List<OptionWithStateCS> finishHandlingFoldOptions = new List<OptionWithStateCS>();
                List<OptionWithStateCS> options = finishHandlingMultipleFinishingFeatureManager.GetOptionsWithState();
                foreach (OptionWithStateCS ow in options)
                {
                    switch (ow.Value)
                    {
                        case ValueEnum.VE_ZFOLDHS_SHIFT:
                            finishHandlingFoldOptions.Add(new OptionWithStateCS(ValueEnum.VE_ZFOLDHS_SHIFT, isZFoldHalfsheetRestricted));
                            break;
                        case ValueEnum.VE_ZFOLDHS_NO_SHIFT:
                            finishHandlingFoldOptions.Add(new OptionWithStateCS(ValueEnum.VE_ZFOLDHS_NO_SHIFT, isZFoldHalfsheetRestricted));
                            break;
                        default:
                            break;
                    }
                }

                finishHandlingMultipleFinishingFeatureManager.SetValueStateOverrides(finishHandlingFoldOptions);
            }
        }

        /// <summary>
        /// Appends the UI option states for one core feature to _uiFeatureOptionsWithState, so the
        /// list must already exist (UpdateUiStates creates it). A null manager adds nothing. Each
        /// core value is mapped with GetUiValueForCoreValue. Values that map to FS_UNSPECIFIED, or
        /// that the UI feature does not support, are skipped.
        /// </summary>
        protected void UpdateUiStateForFeature(IOptionFeatureManager featureManager)
        {
            if (featureManager != null)
            {
                if (featureManager.IsRestricted())
                {
                    // When the whole feature is restricted, every mapped capability is listed as
                    // restricted, regardless of the per-option states.
                    foreach (ValueEnum value in featureManager.GetCapabilities())
                    {
                        ValueEnum uiValue = GetUiValueForCoreValue(value);
                        if (uiValue != ValueEnum.FS_UNSPECIFIED && _uiFeatureManager.IsValueSupported(uiValue))
                        {
                            OptionWithStateCS owS = new OptionWithStateCS(uiValue);
                            owS.IsRestricted = true;
                            _uiFeatureOptionsWithState.Add(owS);
                        }
                    }
                }
                else
                {
                    // An open feature passes on each option's own restriction. For example, a
                    // staple option FS_STAPLE_4 restricted by itself yields STAPLE_BOTTOM_RIGHT
                    // restricted, while the other staple options stay enabled.
                    foreach (OptionWithStateCS owS in featureManager.GetOptionsWithState())
                    {
                        ValueEnum uiValue = GetUiValueForCoreValue(owS.Value);
                        if (uiValue != ValueEnum.FS_UNSPECIFIED && _uiFeatureManager.IsValueSupported(uiValue))
                        {
                            OptionWithStateCS uiOptionWithState = new OptionWithStateCS(uiValue);
                            uiOptionWithState.IsRestricted = owS.IsRestricted;
                            _uiFeatureOptionsWithState.Add(uiOptionWithState);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the complete option-state list from scratch and hands it to the UI feature in
        /// one call. NONE is always first and unrestricted. Then come the mapped staple, punch,
        /// coil punch and fold options, followed by QUICKLEFT, MULTIPLE_SELECTION and booklet
        /// finishing when the UI feature supports them. The preference feature's Z-fold overrides
        /// are updated just before the UI list is applied.
        /// </summary>
        protected override void UpdateUiStates()
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.FEAT_UI_UPDATE_BASIC_FINISHING_OPTIONS_SORTING))
            {
                _uiFeatureOptionsWithState = new List<OptionWithStateCS>();
                _uiFeatureOptionsWithState.Add(new OptionWithStateCS(ValueEnum.IW_IDS_BASIC_FINISHING_NONE, false));

                UpdateUiStateForFeature(_stapleFeatureManager);
                UpdateUiStateForFeature(_punchFeatureManager);
                UpdateUiStateForFeature(_coilPunchFeatureManager);
                UpdateUiStateForFeature(_foldFeatureManager);

                if (_uiFeatureManager.IsValueSupported(ValueEnum.IW_IDS_FINISHING_QUICKLEFT))
                {
                    OptionWithStateCS owS = new OptionWithStateCS(ValueEnum.IW_IDS_FINISHING_QUICKLEFT);
                    // QUICKLEFT stands for all fold choices together, so it is restricted when
                    // AreAllNonUnspecifiedValuesRestricted reports that for the fold feature.
                    owS.IsRestricted = AreAllNonUnspecifiedValuesRestricted(_foldFeatureManager);
                    _uiFeatureOptionsWithState.Add(owS);
                }

                if (_uiFeatureManager.IsValueSupported(ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION))
                {
                    OptionWithStateCS owS = new OptionWithStateCS(ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION);
                    owS.IsRestricted = IsMultipleFinishingRestricted();

                    _uiFeatureOptionsWithState.Add(owS);
                }

                if (_uiFeatureManager.IsValueSupported(ValueEnum.FS_BOOKLET_FINISHING))
                {
                    // Starts from the UI feature's own state for booklet finishing and copies its
                    // info and button messages, so those messages survive the rebuild.
                    OptionWithStateCS coreOwS = _uiFeatureManager.GetOptionWithStateForValue(ValueEnum.FS_BOOKLET_FINISHING);
                    OptionWithStateCS uiOwS = new OptionWithStateCS(ValueEnum.FS_BOOKLET_FINISHING, coreOwS.IsRestricted, coreOwS.InfoBtnMsg, coreOwS.CbrBtnMsg);

                    // if there is not specific restriction support for ID_FS_BOOKLET_FINISHING - restrict if all underlying controls are restricted
                    if (coreOwS.InfoBtnMsg.Length == 0)
                    {
                        // For example, booklet finishing with all values restricted but an
                        // unrestricted booklet-sheets feature leaves this option enabled. A
                        // missing booklet-sheets manager counts as restricted.
                        uiOwS.IsRestricted = (AreAllNonUnspecifiedValuesRestricted(_bookletFinishingFeatureManager) && (_bookletFeatureManager == null || _bookletFeatureManager.IsRestricted()));
                    }

                    _uiFeatureOptionsWithState.Add(uiOwS);
                }

                UpdateUiFeatureforMultipleFinishingZFoldHalfSheet();
                // Replaces all the UI feature's value states with the list built above.
                _uiFeatureManager.SetValueStateOverrides(_uiFeatureOptionsWithState);
            }
        }

        /// <summary>
        /// Decides whether the multiple-selection UI option should be restricted. It is never
        /// restricted while it is the current choice, so the current value is not shown as blocked.
        /// Otherwise it counts the usable features: staple, punch, and half-sheet Z-fold. Fewer
        /// than two means restricted. Coil punch and booklet do not count, which matches the
        /// counting in IntegrateSourceData. For example, usable staple plus an unrestricted
        /// FS_ZFOLD_HALFSHEET gives 2, so the option stays enabled.
        /// </summary>
        protected bool IsMultipleFinishingRestricted()
        {
            if (_uiFeatureManager.GetCurrentValue() == ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION)
            {
                return false;
            }

            int numberEnabledFeatures = 0;
            if (!AreAllNonUnspecifiedValuesRestricted(_stapleFeatureManager))
            {
                numberEnabledFeatures++;
            }
            if (!AreAllNonUnspecifiedValuesRestricted(_punchFeatureManager))
            {
                numberEnabledFeatures++;
            }
            // Folding counts only through its half-sheet Z-fold options, and only while the fold
            // feature as a whole is not restricted.
            if (_foldFeatureManager != null && !_foldFeatureManager.IsRestricted())
            {
                List<OptionWithStateCS> foldOptions = _foldFeatureManager.GetOptionsWithState();
                foreach (OptionWithStateCS foldOwS in foldOptions)
                {
                    if ((foldOwS.Value == ValueEnum.FS_ZFOLD_HALFSHEET && !foldOwS.IsRestricted)
                        || (foldOwS.Value == ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP && !foldOwS.IsRestricted)
                        || (foldOwS.Value == ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT && !foldOwS.IsRestricted)
                        || (foldOwS.Value == ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT && !foldOwS.IsRestricted))
                    {
                        numberEnabledFeatures++;
                        // Folding adds at most one to the count, however many half-sheet options
                        // are open.
                        break;
                    }
                }
            }

            return (numberEnabledFeatures < 2);
        }

        /// <summary>
        /// Every fold value collapses to QUICKLEFT here; the argument does not affect the result.
        /// </summary>
        protected override ValueEnum GetUiFoldingValue(ValueEnum eFoldValue)
        {
            return ValueEnum.IW_IDS_FINISHING_QUICKLEFT;
        }

        /// <summary>
        /// Folding contributes only QUICKLEFT to the UI values built in IntegrateSourceData. The
        /// gatefold and bi-fold UI values are not added by this method.
        /// </summary>
        protected override void AddSupportedBasicFoldingValues(List<ValueEnum> values)
        {
            values.Add(ValueEnum.IW_IDS_FINISHING_QUICKLEFT);
        }

        /// <summary>
        /// Narrows the finishing features to the combination that multiple selection allows. The
        /// base class processes first. Then fold is cleared unless it holds a half-sheet Z-fold
        /// value, and coil punch is cleared when set. For example, fold FS_BIFOLD_SHIFT_MULTI
        /// becomes FS_UNSPECIFIED, while FS_ZFOLD_HALFSHEET_NO_SHIFT is kept. This matches the
        /// staple, punch and half-sheet Z-fold set counted by IsMultipleFinishingRestricted.
        /// </summary>
        protected override void ProcessMultiFinishingSelection()
        {
            // The execution context is labelled with the fold and coil punch display strings,
            // using empty text for a missing manager.
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_BASIC_FINISHING_OPTION_MULTIPLE_SELECTED, "{0} and {1}",
                                             (_foldFeatureManager != null ? _foldFeatureManager.GetFeature().DisplayString : ""),
                                             (_coilPunchFeatureManager != null ? _coilPunchFeatureManager.GetFeature().DisplayString : "")))
            {
                base.ProcessMultiFinishingSelection();

                if (_foldFeatureManager != null)
                {
                    ValueEnum foldValue = _foldFeatureManager.GetCurrentValue();
                    if (foldValue != ValueEnum.FS_ZFOLD_HALFSHEET &&
                        foldValue != ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP &&
                        foldValue != ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT &&
                        foldValue != ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT)
                    {
                        _foldFeatureManager.SetCurrentValue(ValueEnum.FS_UNSPECIFIED);
                    }
                }

                if (_coilPunchFeatureManager != null)
                {
                    // Writes only when a value is set, so an already empty coil punch gets no
                    // redundant write.
                    if (_coilPunchFeatureManager.GetCurrentValue() != ValueEnum.FS_UNSPECIFIED)
                    {
                        _coilPunchFeatureManager.SetCurrentValue(ValueEnum.FS_UNSPECIFIED);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a core finishing feature changes. Booklet maker or postcard maker on the
        /// booklet-finishing feature clears the other finishing features first. The base handler
        /// then processes the change, so it sees the state after that clear.
        /// </summary>
        protected override void CoreFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.EC_BINARY_FINISHING_OPTION_CHANGED))
            {
                // Innerbooklet and booklet folding can be set at the same time because Folding can't
                // be set if Booklet is not none. There is no need to check with FeatureWithValueList here.
                //
                if (sender == _bookletFinishingFeatureManager)
                {
                    // Other booklet-finishing values leave the remaining features untouched.
                    if (_bookletFinishingFeatureManager.GetCurrentValue() == ValueEnum.FS_BOOKLET_MAKER ||
                        _bookletFinishingFeatureManager.GetCurrentValue() == ValueEnum.FS_POSTCARD_MAKER)
                    {
                        ClearAllFinishingFeaturesExceptFor(_bookletFinishingFeatureManager, false, false);
                    }
                }

                base.CoreFeature_CurrentValueChanged(sender, e);
            }
        }

        /// <summary>
        /// Discovers the supported core finishing features, then creates and wires the UI feature.
        /// Each core manager is kept only if IsFeatureSupported accepts it; otherwise it is set to
        /// null. Kept managers get state-change handlers and are added to
        /// _dataModelFeatureManagerList, except booklet sheets, which only gets handlers.
        /// numberEnabledFeatures counts staple, punch, and fold only when it offers half-sheet
        /// Z-fold. For example, staple with coil punch gives 1, so no MULTIPLE_SELECTION value is
        /// offered. Returns false, with no UI feature created, when no feature is supported.
        /// </summary>
        public virtual bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            bool haveSupport = false;
            int numberEnabledFeatures = 0;

            // Staple
            FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_STAPLE); // 259
            _stapleFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
            if (_stapleFeatureManager != null)
            {
                if (IsFeatureSupported(_stapleFeatureManager))
                {
                    haveSupport = true;
                    // Coil punch and booklet finishing set haveSupport but do not add to this
                    // count, so they never enable multiple selection on their own.
                    numberEnabledFeatures++;
                    AddStateChangeEventHandlers(_stapleFeatureManager);
                    _dataModelFeatureManagerList.Add(_stapleFeatureManager);
                }
                else
                {
                    _stapleFeatureManager = null;
                }
            }

            // Punch
            featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_HOLE_PUNCH); // 260
            _punchFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
            if (_punchFeatureManager != null)
            {
                if (IsFeatureSupported(_punchFeatureManager))
                {
                    haveSupport = true;
                    numberEnabledFeatures++;
                    AddStateChangeEventHandlers(_punchFeatureManager);
                    _dataModelFeatureManagerList.Add(_punchFeatureManager);
                }
                else
                {
                    _punchFeatureManager = null;
                }
            }

            // Coil Punch
            featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_COIL_PUNCH); // 598
            _coilPunchFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
            if (_coilPunchFeatureManager != null)
            {
                if (IsFeatureSupported(_coilPunchFeatureManager))
                {
                    haveSupport = true;
                    AddStateChangeEventHandlers(_coilPunchFeatureManager);
                    _dataModelFeatureManagerList.Add(_coilPunchFeatureManager);
                }
                else
                {
                    _coilPunchFeatureManager = null;
                }
            }

            // Fold
            featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_FOLDING); //268
            _foldFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
            if (_foldFeatureManager != null)
            {
                if (IsFeatureSupported(_foldFeatureManager))
                {
                    haveSupport = true;

                    IList<ValueEnum> foldingOptions = _foldFeatureManager.GetCapabilities(); // capabilities not overridesd by FeaturePolicy
                    foreach (ValueEnum value in foldingOptions)
                    {
                        // When several half-sheet values are present, the last one in capability
                        // order is kept.
                        if (value == ValueEnum.FS_ZFOLD_HALFSHEET || value == ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP ||
                            value == ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT || value == ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT)
                        {
                            _doesSupportZFoldHalfsheet = true;
                            _zFoldHalfSheetValue = value;
                        }
                    }

                    if (_doesSupportZFoldHalfsheet)
                    {
                        // Folding counts toward multiple selection only through half-sheet Z-fold.
                        // A fold feature with just tri-fold or bi-fold values is kept but not
                        // counted.
                        numberEnabledFeatures++;
                    }

                    _dataModelFeatureManagerList.Add(_foldFeatureManager);
                    AddStateChangeEventHandlers(_foldFeatureManager);
                }
                else
                {
                    _foldFeatureManager = null;
                }
            }

            if (_manageBookletFinishing) // if handler is asked to create UI control for booklet finishing
            {
                featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_BOOKLET_FINISHING); // 331
                _bookletFinishingFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
                if (_bookletFinishingFeatureManager != null)
                {
                    if (IsFeatureSupported(_bookletFinishingFeatureManager))
                    {
                        haveSupport = true;
                        AddStateChangeEventHandlers(_bookletFinishingFeatureManager);
                        _dataModelFeatureManagerList.Add(_bookletFinishingFeatureManager);

                        featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_BOOKLET_SHEETS); // 199
                        // Booklet sheets is only looked up when booklet finishing is supported.
                        // Its own support is not checked, only that the manager exists.
                        _bookletFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);
                        if (_bookletFeatureManager != null)
                        {
                            AddStateChangeEventHandlers(_bookletFeatureManager);
                        }
                    }
                    else
                    {
                        _bookletFinishingFeatureManager = null;
                    }
                }
            }

            // With nothing supported, the method stops before the UI feature, its handlers and its
            // states are created.
            if (!haveSupport)
            {
                return false;
            }

            // Computed from the core managers kept above, before the UI feature exists, so it
            // becomes the feature's initial current value. The default value stays NONE.
            ValueEnum eUiValue = GetUiFeatureValueFromCoreFeatures(_uiFeatureManager);
            List<ValueEnum> uiValues = new List<ValueEnum>();

            uiValues.Add(ValueEnum.IW_IDS_BASIC_FINISHING_NONE);

            // MULTIPLE_SELECTION is offered only when at least two of staple, punch and half-sheet
            // Z-fold are present.
            if (numberEnabledFeatures > 1)
            {
                uiValues.Add(ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION);
            }

            // Staple
            if (_stapleFeatureManager != null)
            {
                IList<ValueEnum> stapleValues = _stapleFeatureManager.GetCapabilities();

                foreach (ValueEnum value in stapleValues)
                {
                    if (value != ValueEnum.FS_UNSPECIFIED)
                    {
                        // Every non-empty staple capability is mapped. A capability missing from
                        // GetUiValueForCoreValue's switch throws and aborts integration; the punch
                        // capabilities below behave the same way.
                        uiValues.Add(GetUiValueForCoreValue(value));
                    }
                }
            }

            // Punch
            if (_punchFeatureManager != null)
            {
                IList<ValueEnum> punchValues = _punchFeatureManager.GetCapabilities();

                foreach (ValueEnum value in punchValues)
                {
                    if (value != ValueEnum.FS_UNSPECIFIED)
                    {
                        uiValues.Add(GetUiValueForCoreValue(value));
                    }
                }
            }

            // Coil Punch
            if (_coilPunchFeatureManager != null)
            {
                // Coil punch adds a single UI value whatever its capabilities contain.
                uiValues.Add(ValueEnum.IW_IDS_BASIC_FINISHING_COIL_PUNCH);
            }

            // Fold
            if (_foldFeatureManager != null)
            {
                // Fold values are added through the overridable AddSupportedBasicFoldingValues
                // rather than mapped capability by capability.
                AddSupportedBasicFoldingValues(uiValues);
            }

            // Booklet Finishing (IBF?)
            if (_bookletFinishingFeatureManager != null)
            {
                uiValues.Add(ValueEnum.FS_BOOKLET_FINISHING);
            }

            // Create UI Feature FEAT_UI_BASIC_FINISHING=830
            featureIdentifier = new FeatureIdentifierClr(FeatureEnum.FEAT_UI_BASIC_FINISHING); // 830

            // The UI feature is registered with NONE as its default and the value derived above as
            // its current value.
            sourceDataIntegrator.AddOptionFeatureAsSupported(featureIdentifier, uiValues, ValueEnum.IW_IDS_BASIC_FINISHING_NONE, eUiValue, false, true);

            // The manager is fetched from the provider after registration.
            // UIFeature_CurrentValueChanged and UpdateUiStates both dereference it without a
            // check, so this must come before they can run.
            _uiFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);

            // The core-change delegate is stored in the base field before
            // RegisterCoreFeaturesForCurrentValueChanges runs. The unregister/register pairs in
            // the handlers use the same registration calls.
            _coreFeatureCurrentValueChangedEventHandler = new EventHandler(CoreFeature_CurrentValueChanged);
            RegisterCoreFeaturesForCurrentValueChanges();

            _uiFeatureChangedEventHandler = new EventHandler(UIFeature_CurrentValueChanged);
            _uiFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;

            _bookletNupFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_BOOKLET_EDGE_TO_EDGE)); //841
            // The edge-to-edge handler is only subscribed when that feature exists and reports
            // itself supported.
            if (_bookletNupFeatureManager != null && _bookletNupFeatureManager.IsSupported())
            {
                _bookletNupFeatureChangedEventHandler = new EventHandler(BookletNupUIFeature_CurrentValueChanged);
                _bookletNupFeatureManager.CurrentValueChanged += _bookletNupFeatureChangedEventHandler;
            }

            // Option states are computed last, once the UI manager and every core manager are in
            // place.
            UpdateUiStates();
            return true;
        }

        /// <summary>
        /// Builds the fold display text. With no fold feature, or for any request not handled
        /// below, the base string is loaded as is. Fold requests add the fold type and/or print
        /// position on a new indented line only while the UI choice is QUICKLEFT. Finishing
        /// requests replace the text for fold values. The method returns false only for request
        /// kinds it does not handle.
        /// </summary>
        /// <summary>
        /// A request without a feature and value is answered as one for no particular value.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            // Because context is UNSPECIFIED, the SUMMARY shortcut in the FINISHING branch never
            // applies to this overload.
            return UpdateDisplayString(stringRequestManager, stringData, null, default(ValueEnum), DisplayContext.UNSPECIFIED);
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            ObrefenDebug.Assert(stringData.Request == StringRequest.FINISHING, "", "stringData.Request == StringRequest.FINISHING");

            // Without a fold manager, every request kind gets the base string and true, including
            // kinds the later branches would answer with false.
            if (_foldFeatureManager == null)
            {
                stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));
                return true;
            }

            // DFA_FINISHING enters this branch but is excluded by the inner request check, so it
            // always ends with the base string below.
            if (stringData.Request == StringRequest.FOLDING ||
                stringData.Request == StringRequest.BI_FOLD ||
                stringData.Request == StringRequest.C_TRI_FOLD ||
                stringData.Request == StringRequest.Z_TRI_FOLD ||
                stringData.Request == StringRequest.DFA_FINISHING)
            {
                // The base text is loaded first; a fold line may be appended to it further down.
                string strTemp = stringRequestManager.LoadString(stringData.BaseString, true);
                string strPosition = string.Empty;
                FeatureIdentifierClr finishingFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_UI_BASIC_FINISHING);
                // The basic-finishing UI manager is fetched through the provider here, not taken
                // from _uiFeatureManager.
                IOptionFeatureManager optionFeatureManagaer = this._uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(finishingFeature);
                // Get the display string for print position
                if (finishingFeature != null)
                {
                    ValueEnum uiValue = optionFeatureManagaer.GetCurrentValue();
                    if (stringData.Request == StringRequest.FOLDING ||
                        stringData.Request == StringRequest.BI_FOLD ||
                        stringData.Request == StringRequest.C_TRI_FOLD ||
                        stringData.Request == StringRequest.Z_TRI_FOLD)
                    {
                        // The extra fold line is added only while the combined UI choice is
                        // QUICKLEFT. Any other choice falls through to the plain base string.
                        if (uiValue == ValueEnum.IW_IDS_FINISHING_QUICKLEFT)
                        {
                            FeatureIdentifierClr foldingFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_FOLDING);
                            IOptionFeatureManager foldingFeatureManager = this._uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(foldingFeature);
                            ValueEnum foldingValue = foldingFeatureManager.GetCurrentValue();
                            // The position text comes from the fold feature's current value. It is
                            // empty for fold values GetFinishingPositionDisplayString does not
                            // map, and then no line is appended at all.
                            string printPositionString = this.GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_FOLDING);
                            string toAppend = string.Empty;
                            List<ValueEnum> valuesList = new List<ValueEnum>();
                            if (printPositionString.Length > 0)
                            {
                                // Example: a FOLDING request with fold FS_Z_TRI_FOLD_NO_SHIFT and
                                // both Z tri-fold values supported gives the base text, a newline
                                // and two spaces, the Z tri-fold text, a comma and the
                                // print-outside text. If only one of the pair is supported, the
                                // position part is left out. A C_TRI_FOLD request with that same Z
                                // value appends nothing.
                                switch (foldingValue)
                                {
                                    case ValueEnum.FS_C_TRI_FOLD_SHIFT_TOP_SHEET:
                                    case ValueEnum.FS_C_TRI_FOLD_SHIFT_BOTH_SHEET:
                                        valuesList.Add(ValueEnum.FS_C_TRI_FOLD_SHIFT_TOP_SHEET);
                                        valuesList.Add(ValueEnum.FS_C_TRI_FOLD_SHIFT_BOTH_SHEET);
                                        if (stringData.Request == StringRequest.FOLDING)
                                        {
                                            // The position is appended only when
                                            // AreAllValuesSupported accepts both variants of the
                                            // pair.
                                            if (AreAllValuesSupported(valuesList, _foldFeatureManager))
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_C_TRI_FOLD", true) + ", " + printPositionString;
                                            }
                                            else
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_C_TRI_FOLD", true);
                                            }
                                        }
                                        else if (stringData.Request == StringRequest.C_TRI_FOLD)
                                        {
                                            if (AreAllValuesSupported(valuesList, _foldFeatureManager))
                                            {
                                                toAppend = "\n  " + printPositionString;
                                            }
                                        }

                                        break;
                                    case ValueEnum.FS_Z_TRI_FOLD_SHIFT:
                                    case ValueEnum.FS_Z_TRI_FOLD_NO_SHIFT:
                                        valuesList.Add(ValueEnum.FS_Z_TRI_FOLD_SHIFT);
                                        valuesList.Add(ValueEnum.FS_Z_TRI_FOLD_NO_SHIFT);
                                        if (stringData.Request == StringRequest.FOLDING)
                                        {
                                            if (AreAllValuesSupported(valuesList, _foldFeatureManager))
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_Z_TRI_FOLD", true) + ", " + printPositionString;
                                            }
                                            else
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_Z_TRI_FOLD", true);
                                            }
                                        }
                                        else if (stringData.Request == StringRequest.Z_TRI_FOLD)
                                        {
                                            if (AreAllValuesSupported(valuesList, _foldFeatureManager))
                                            {
                                                toAppend = "\n  " + printPositionString;
                                            }
                                        }

                                        break;
                                    case ValueEnum.FS_ZFOLD_HALFSHEET:
                                    case ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP:
                                    case ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT:
                                    case ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT:
                                    // Half-sheet Z-fold values, including the UI id
                                    // IW_IDS_FINISHING_Z_FOLD_HALF, never add a position. Here
                                    // printPositionString is the Z-fold-half text itself, which is
                                    // what lets the length check above pass. Only FOLDING requests
                                    // get a line.
                                    case ValueEnum.IW_IDS_FINISHING_Z_FOLD_HALF:

                                        if (stringData.Request == StringRequest.FOLDING)
                                        {
                                            toAppend = "\n  " + stringRequestManager.LoadString("IDS_Z_FOLD_HALF", true);
                                        }

                                        break;
                                    case ValueEnum.FS_BIFOLD_SHIFT_SF:
                                    case ValueEnum.FS_BIFOLD_SHIFT_SINGLE:
                                        valuesList.Add(ValueEnum.FS_BIFOLD_SHIFT_SF);
                                        valuesList.Add(ValueEnum.FS_BIFOLD_SHIFT_SINGLE);
                                        if (stringData.Request == StringRequest.FOLDING)
                                        {
                                            if (AreAllValuesSupported(valuesList, _foldFeatureManager))
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_SINGLE", true) + ", " + printPositionString;
                                            }
                                            else
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_SINGLE", true);
                                            }
                                        }
                                        else if (stringData.Request == StringRequest.BI_FOLD)
                                        {
                                            // A BI_FOLD request names just the sheet kind before
                                            // the position. Without full pair support it falls
                                            // back to the full single-sheet bi-fold text without a
                                            // position.
                                            if (AreAllValuesSupported(valuesList, _foldFeatureManager))
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_SINGLE_SHEET", true) + ", " + printPositionString;
                                            }
                                            else
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_SINGLE", true);
                                            }
                                        }

                                        break;
                                    case ValueEnum.FS_BIFOLD_SHIFT_MF:
                                    case ValueEnum.FS_BIFOLD_SHIFT_MULTI:
                                        valuesList.Add(ValueEnum.FS_BIFOLD_SHIFT_MF);
                                        valuesList.Add(ValueEnum.FS_BIFOLD_SHIFT_MULTI);
                                        if (stringData.Request == StringRequest.FOLDING)
                                        {
                                            if (AreAllValuesSupported(valuesList, _foldFeatureManager))
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS", true) + ", " + printPositionString;
                                            }
                                            else
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS", true);
                                            }
                                        }
                                        else if (stringData.Request == StringRequest.BI_FOLD)
                                        {
                                            if (AreAllValuesSupported(valuesList, _foldFeatureManager))
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_MULTIPLE_SHEET", true) + ", " + printPositionString;
                                            }
                                            else
                                            {
                                                toAppend = "\n  " + stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS", true);
                                            }
                                        }

                                        break;
                                }

                                // When no case matched, toAppend is still empty and the text is
                                // unchanged.
                                strTemp += toAppend;
                            }

                            // Reached for every fold request while QUICKLEFT is chosen, whether or
                            // not a line was appended.
                            stringData.SetDisplayString(strTemp);
                            return true;
                        }
                    }
                }

                // Reached when the UI choice is not QUICKLEFT, or for DFA_FINISHING.
                stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));
                return true;
            }
            else if (stringData.Request == StringRequest.FINISHING)
            {
                List<ValueEnum> enValuesList = new List<ValueEnum>();
                // This branch switches on the value argument, not on the fold feature's current
                // value. Values outside these cases, or pairs whose condition fails, fall through
                // to the base string.
                switch (value)
                {
                    case ValueEnum.FS_C_TRI_FOLD_SHIFT_TOP_SHEET:
                    case ValueEnum.FS_C_TRI_FOLD_SHIFT_BOTH_SHEET:
                        // Outside a SUMMARY context, custom text is used only when
                        // IsValueSupported rejects one of the pair; otherwise the base string is
                        // used. In SUMMARY with both values supported, the tri-fold text gets its
                        // position appended.
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.FS_C_TRI_FOLD_SHIFT_TOP_SHEET)
                            || !_foldFeatureManager.IsValueSupported(ValueEnum.FS_C_TRI_FOLD_SHIFT_BOTH_SHEET) || context == DisplayContext.SUMMARY)
                        {
                            enValuesList.Add(ValueEnum.FS_C_TRI_FOLD_SHIFT_TOP_SHEET);
                            enValuesList.Add(ValueEnum.FS_C_TRI_FOLD_SHIFT_BOTH_SHEET);
                            if (AreAllValuesSupported(enValuesList, _foldFeatureManager))
                            {
                                // The position text is taken from the fold feature's current
                                // value, not from value.
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_C_TRI_FOLD", true) + ", " + this.GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_FOLDING));
                            }
                            else
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_C_TRI_FOLD", true));
                            }

                            return true;
                        }

                        break;
                    case ValueEnum.FS_Z_TRI_FOLD_SHIFT:
                    case ValueEnum.FS_Z_TRI_FOLD_NO_SHIFT:
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.FS_Z_TRI_FOLD_SHIFT)
                            || !_foldFeatureManager.IsValueSupported(ValueEnum.FS_Z_TRI_FOLD_NO_SHIFT) || context == DisplayContext.SUMMARY)
                        {
                            enValuesList.Add(ValueEnum.FS_Z_TRI_FOLD_SHIFT);
                            enValuesList.Add(ValueEnum.FS_Z_TRI_FOLD_NO_SHIFT);
                            if (AreAllValuesSupported(enValuesList, _foldFeatureManager))
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_Z_TRI_FOLD", true) + ", " + this.GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_FOLDING));
                            }
                            else
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_Z_TRI_FOLD", true));
                            }

                            return true;
                        }

                        break;
                    case ValueEnum.FS_BIFOLD_SHIFT_SF:
                    case ValueEnum.FS_BIFOLD_SHIFT_SINGLE:
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.FS_BIFOLD_SHIFT_SF)
                            || !_foldFeatureManager.IsValueSupported(ValueEnum.FS_BIFOLD_SHIFT_SINGLE) || context == DisplayContext.SUMMARY)
                        {
                            enValuesList.Add(ValueEnum.FS_BIFOLD_SHIFT_SF);
                            enValuesList.Add(ValueEnum.FS_BIFOLD_SHIFT_SINGLE);
                            if (AreAllValuesSupported(enValuesList, _foldFeatureManager))
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_BI_FOLD_SINGLE", true) + ", " + this.GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_FOLDING));
                            }
                            else
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_BI_FOLD_SINGLE", true));
                            }

                            return true;
                        }

                        break;
                    case ValueEnum.FS_BIFOLD_SHIFT_MF:
                    case ValueEnum.FS_BIFOLD_SHIFT_MULTI:
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.FS_BIFOLD_SHIFT_MF)
                            || !_foldFeatureManager.IsValueSupported(ValueEnum.FS_BIFOLD_SHIFT_MULTI) || context == DisplayContext.SUMMARY)
                        {
                            enValuesList.Add(ValueEnum.FS_BIFOLD_SHIFT_MF);
                            enValuesList.Add(ValueEnum.FS_BIFOLD_SHIFT_MULTI);
                            if (AreAllValuesSupported(enValuesList, _foldFeatureManager))
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS", true) + ", " + this.GetFinishingPositionDisplayString(stringRequestManager, FeatureEnum.FEAT_FOLDING));
                            }
                            else
                            {
                                stringData.SetDisplayString(stringRequestManager.LoadString("IDS_BI_FOLD_MULTIPLE_SHEETS", true));
                            }

                            return true;
                        }

                        break;
                    case ValueEnum.FS_ZFOLD_HALFSHEET:
                    case ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP:
                    case ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT:
                    case ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT:
                        // If any of the four half-sheet values is unsupported, or in SUMMARY, the
                        // Z-fold-half text is used with no position.
                        if (!_foldFeatureManager.IsValueSupported(ValueEnum.FS_ZFOLD_HALFSHEET)
                            || !_foldFeatureManager.IsValueSupported(ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP)
                            || !_foldFeatureManager.IsValueSupported(ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT)
                            || !_foldFeatureManager.IsValueSupported(ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT)
                            || context == DisplayContext.SUMMARY)
                        {
                            stringData.SetDisplayString(stringRequestManager.LoadString("IDS_Z_FOLD_HALF", true));
                            return true;
                        }

                        break;
                }

                // Fallback for FINISHING requests whose value has no custom text.
                stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));
                return true;
            }

            // False is returned only for request kinds that are neither fold nor finishing
            // requests.
            return false;
        }

        /// <summary>
        /// Reports FS_BASIC_FINISHING as supported when _needsToExist is set. Every other case,
        /// including FS_BASIC_FINISHING with the flag clear, is left to the base class.
        /// </summary>
        public override bool IsFeatureSetSupported(FeatureSetEnum featureSet)
        {
            if (featureSet == FeatureSetEnum.FS_BASIC_FINISHING)
            {
                if (_needsToExist)
                {
                    return true;
                }
            }

            return base.IsFeatureSetSupported(featureSet);
        }

        /// <summary>
        /// Returns the print-position text for the current value of the given feature. Inside-print
        /// shift values give IDS_PRINT_INSIDE, outside-print values give IDS_PRINT_OUTSIDE, and
        /// half-sheet Z-fold values give the Z-fold-half text. An empty string is returned for
        /// other values or when there is no manager. It is called here only with FEAT_FOLDING.
        /// </summary>
        private string GetFinishingPositionDisplayString(StringRequestManager stringRequestManager, FeatureEnum efeature)
        {
            string strPosition = string.Empty;
            FeatureIdentifierClr featureIdentifier = new FeatureIdentifierClr(efeature);
            IOptionFeatureManager foldFeatureManager = this._uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdentifier);

            if (foldFeatureManager != null)
            {
                // Example: FS_BIFOLD_SHIFT_SF gives the print-inside text, while
                // FS_BIFOLD_SHIFT_SINGLE gives the print-outside text. An unlisted value such as
                // FS_UNSPECIFIED leaves the string empty.
                switch (foldFeatureManager.GetCurrentValue())
                {
                    case ValueEnum.FS_C_TRI_FOLD_SHIFT_TOP_SHEET:
                    case ValueEnum.FS_Z_TRI_FOLD_SHIFT:
                    case ValueEnum.FS_BIFOLD_SHIFT_SF:
                    case ValueEnum.FS_BIFOLD_SHIFT_MF:
                        strPosition = stringRequestManager.LoadString("IDS_PRINT_INSIDE", true);
                        break;
                    case ValueEnum.FS_BIFOLD_SHIFT_SINGLE:
                    case ValueEnum.FS_C_TRI_FOLD_SHIFT_BOTH_SHEET:
                    case ValueEnum.FS_Z_TRI_FOLD_NO_SHIFT:
                    case ValueEnum.FS_BIFOLD_SHIFT_MULTI:
                        strPosition = stringRequestManager.LoadString("IDS_PRINT_OUTSIDE", true);
                        break;
                    case ValueEnum.FS_ZFOLD_HALFSHEET:
                    case ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP:
                    case ValueEnum.FS_ZFOLD_HALFSHEET_NO_SHIFT:
                    case ValueEnum.FS_ZFOLD_HALFSHEET_LEFT_GRIP_NO_SHIFT:
                    case ValueEnum.IW_IDS_FINISHING_Z_FOLD_HALF:
                        strPosition = stringRequestManager.LoadString("IDS_Z_FOLD_HALF", true);
                        break;
                }
            }

            return strPosition;
        }
    }
}
