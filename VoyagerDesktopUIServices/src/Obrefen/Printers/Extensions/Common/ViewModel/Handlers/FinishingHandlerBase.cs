/*
 * Base for view-model handlers that link a UI-level finishing feature to a list of device
 * data-model finishing features and keep them in step. The constructor registers the instance as
 * support determiner for the basic and advanced finishing sets. A core value change reaches
 * UpdateUiFeatureInDataModel through the delegate a subclass stores in
 * _coreFeatureCurrentValueChangedEventHandler. That method recomputes UI features through the
 * abstract GetUiFeatureValueFromCoreFeatures. Restriction and value-state changes lead to the
 * abstract UpdateUiStates. ClearAllFinishingFeaturesExceptFor resets competing core features, and
 * the static UseAdvancedFinishingModel probes a device to pick a finishing model.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

#endregion

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    public abstract class FinishingHandlerBase : IFeatureSetSupportDeterminer
    {
        #region Fields

        /// <summary>
        /// Core finishing features that ClearAllFinishingFeaturesExceptFor resets and the register
        /// and unregister methods subscribe to. This class only reads the list, so its contents
        /// come from derived classes.
        /// </summary>
        protected List<IOptionFeatureManager> _dataModelFeatureManagerList = new List<IOptionFeatureManager>();
        protected IUIServices _uiServices;
        protected IOptionFeatureManager _coilPunchFeatureManager;
        protected IOptionFeatureManager _foldFeatureManager;
        
        protected IOptionFeatureManager _bookletFinishingFeatureManager;
        /// <summary>
        /// Kept outside the list. It is subscribed separately and, when no feature is kept, set to
        /// VAL_FOLDING_OFF rather than to an unspecified value.
        /// </summary>
        protected IOptionFeatureManager _bookletFeatureManager;
        
        protected IOptionFeatureManager _uiFeatureManager;
        protected IOptionFeatureManager _uiPadFinishingFeatureManager;
        /// <summary>
        /// May be null. ClearAllFinishingFeaturesExceptFor then treats the trimmer value as
        /// VAL_FINISHING_NONE, and UpdateUiFeatureInDataModel skips it.
        /// </summary>
        protected IOptionFeatureManager _uiTwoSidedTrimmerFeatureManager;
        protected IBooleanFeatureManager _LoadingSavedSettingsFlagFeatureManager;

        protected bool _bLoadingSavedSettingsInProcess = false;

        /// <summary>
        /// Null until a derived class assigns it. The register and unregister methods both use
        /// whatever delegate this field holds when they are called, so it must not be reassigned
        /// between the two calls.
        /// </summary>
        protected EventHandler _coreFeatureCurrentValueChangedEventHandler = null;
        /// <summary>
        /// Created together with the value-state delegate on the first AddStateChangeEventHandlers
        /// call, then shared by every feature passed there.
        /// </summary>
        protected EventHandler _coreFeatureStateChangedEventHandler = null;
        protected EventHandler _coreFeatureValueStateChangedEventHandler = null;
        protected EventHandler _uiFeatureChangedEventHandler = null;
        protected List<OptionWithStateCS> _uiFeatureOptionsWithState = null;

        protected bool _manageBookletFinishing = true;
        /// <summary>
        /// These two flags decide whether UpdateUiFeatureInDataModel also refreshes the two-sided
        /// trimmer and pad finishing UI features.
        /// </summary>
        protected bool _bTwosidedTrimmerOpen = false;
        protected bool _bPadPrintingOpen = false;

        

        #endregion

        #region Constructor

        public FinishingHandlerBase(IUIServices uiServices)
        {
            _uiServices = uiServices;
            // The same instance is registered for both finishing sets, so IsFeatureSetSupported
            // must answer according to the set it is given.
            _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_BASIC_FINISHING, this);
            _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_ADVANCED_FINISHING, this);
        }
        #endregion

        /// <summary>
        /// Picks the finishing model from features looked up through the provider that uiServices
        /// returns, checked in a fixed order.
        /// </summary>
        public static bool UseAdvancedFinishingModel(IUIServices uiServices, IFeatureManagerProvider featureManagerProvider)
        {
            FeatureIdentifierClr advFinFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_COLLECTION_OFFSET); // It's supported when this - the highest-level feature - IS supported
            IOptionFeatureManager featureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(advFinFeature);
            // If the offset collection feature exists at all, its IsSupported result is final and
            // none of the later probes run, even when it reports unsupported.
            if (featureManager != null)
            {
                IOptionFeatureManager basicStapleFeatureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_OUTPUT_ATTRIBUTES_STAPLE));
                if (basicStapleFeatureManager != null)
                {
                    // Flags a device that reports both the advanced offset feature and basic
                    // staple as supported. The value returned below is the same either way.
                    ObrefenDebug.Assert(!(featureManager.IsSupported() && basicStapleFeatureManager.IsSupported()), "This product illegally supports BOTH basic and advanced finishing models. Only one finishing model should be support for any given device.");
                }

                return featureManager.IsSupported();
            }

            // When the offset collection feature is absent, any probe below that succeeds returns
            // true. Coil bind counts only if it is supported and its capabilities include one of
            // the two offset values. The fold, post hole type, punch control and bind control
            // features count as soon as they exist and are supported. If every probe fails, the
            // basic model is used.
            FeatureIdentifierClr finInDeviceOffsetFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_FINISHING_COILBIND);
            featureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(finInDeviceOffsetFeature);
            if (featureManager != null && featureManager.IsSupported())
            {  // If any of these are true, we're using Advanced Finishing:
                if (featureManager.GetCapabilities().Contains(ValueEnum.OFF_ALL_OFFSET_OFFSET)) return true; // eg AJ series
                if (featureManager.GetCapabilities().Contains(ValueEnum.OFF_ALL_OFFSET_NO_OFFSET)) return true;
            }

            FeatureIdentifierClr finInDeviceFoldingFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_FINISHING_INDEVICE_FOLD_SUBMODE, FeatureEnum.FEAT_COLLECTION_PAPER_FOLD);
            featureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(finInDeviceFoldingFeature);
            if (featureManager != null && featureManager.IsSupported())
            {
                return true;
            }

            FeatureIdentifierClr finPostHoleTypeFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_FINISHING_POST_HOLE_TYPE, FeatureEnum.FEAT_PUNCH_POST_HOLETYPE);
            featureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(finPostHoleTypeFeature);
            if (featureManager != null && featureManager.IsSupported())
            {
                return true;
            }

            FeatureIdentifierClr jcbPunchControlFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_FINISHING_JCBPUNCH_CONTROL);
            featureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(jcbPunchControlFeature);
            if (featureManager != null && featureManager.IsSupported())
            {
                return true;
            }

            FeatureIdentifierClr jcbBindControlFeature = new FeatureIdentifierClr(FeatureEnum.FEAT_FINISHING_JCBBIND_CONTROL, FeatureEnum.FEAT_GRANDPLAN_2SIDEDTRIM_STATE);
            featureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(jcbBindControlFeature);
            if (featureManager != null && featureManager.IsSupported())
            {
                return true;
            }

            return false;
        }

        #region Datamodel Side of Base Class



        /// <summary>
        /// Resets every list entry other than featureManager to its unspecified value, so that
        /// choosing one finishing option clears competing ones. A null featureManager resets the
        /// whole list and turns the booklet feature off. The two flags add exceptions for pad
        /// printing and the two-sided trimmer.
        /// </summary>
        protected virtual void ClearAllFinishingFeaturesExceptFor(IOptionFeatureManager featureManager, bool bPadPrintingOpen = false, bool bIsTwosidedTrimmerOpen = false)
        {
            // The context label is the kept feature's display string, or empty when no feature is
            // kept.
            using (var context = new ObrefenExecutionContext(ExecutionContextEnum.E_ClearAllFinishingFeaturesExceptFor, "{0}", featureManager != null ? featureManager.GetFeature().DisplayString : ""))
            {
                foreach (IOptionFeatureManager dataModelFeatureManager in _dataModelFeatureManagerList)
                {
                    // bEqual true means this entry may be cleared. The exception rules below run
                    // only when a panel flag is set and a feature is being kept.
                    bool bEqual = true;
                    if((bPadPrintingOpen || bIsTwosidedTrimmerOpen) && featureManager != null)
                    {
                        // The pad finishing value read here and the trimmer value below drive all
                        // of the exception rules.
                        ValueEnum padPrintingValue = _uiPadFinishingFeatureManager.GetCurrentValue();
                        FeatureIdentifierClr featureIdUiPadFinishing = new FeatureIdentifierClr(FeatureEnum.FEAT_AV_PAGECOPY_PADPRINT_PADBINDING);
                        IOptionFeatureManager uiPadFinishingFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(featureIdUiPadFinishing);
                        ValueEnum uiPadFinishingValue = uiPadFinishingFeatureManager.GetCurrentValue();

                        // A null trimmer manager leaves this at VAL_FINISHING_NONE, so the trimmer
                        // rule further down cannot match.
                        ValueEnum uiTwoSidedTrimmerValue = ValueEnum.VAL_FINISHING_NONE;
                        if(_uiTwoSidedTrimmerFeatureManager != null)
                        {
                            uiTwoSidedTrimmerValue = _uiTwoSidedTrimmerFeatureManager.GetCurrentValue();
                        }
                        // && binds tighter than ||, so the test reads: (kept feature is a
                        // collection or advanced finishing feature AND (entry is pad binding OR
                        // pad value is VAL_ADVANCED_PAD)) OR (entry is the two-sided trim state OR
                        // trimmer value is VAL_ADVANCED_PAD). Example: keeping
                        // FEAT_COLLECTION_STAPLE while the pad value is VAL_ADVANCED_PAD makes the
                        // first half true for every entry, so nothing in the list is cleared.
                        if(
                            (featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_OFFSET || featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_ADVANCED_MODE || featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_ADV_MODE_SETTING || featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_STAPLE || featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_HOLE_PUNCH || featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_SADDLE_STITCH || featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_TRIM || featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_COILBIND)
                            && (dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_AV_PAGECOPY_PADPRINT_PADBINDING || padPrintingValue == ValueEnum.VAL_ADVANCED_PAD)
                            ||
                            (dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_GRANDPLAN_2SIDEDTRIM_STATE || uiTwoSidedTrimmerValue == ValueEnum.VAL_ADVANCED_PAD))
                        {
                            bEqual = false;  
                        }
                        else if (padPrintingValue != ValueEnum.VAL_FINISHING_NONE  && featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_AV_PAGECOPY_PADPRINT_PADBINDING)
                        {
                            // When pad binding is the kept feature and has a value, the collection
                            // and advanced finishing entries are spared. Other entries are still
                            // cleared.
                            if (dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_OFFSET
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_ADVANCED_MODE
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_ADV_MODE_SETTING
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_STAPLE
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_HOLE_PUNCH
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_SADDLE_STITCH
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_TRIM
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_COILBIND
                                )
                            {
                              bEqual= false;
                            }  

                        }
                        else if (uiTwoSidedTrimmerValue != ValueEnum.VAL_FINISHING_NONE  && featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_GRANDPLAN_2SIDEDTRIM_STATE)
                        {
                            // The same rule applies to a kept two-sided trim state whose value is
                            // not VAL_FINISHING_NONE. This branch is reached only when the trimmer
                            // clause in the first test was false.
                            if (dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_OFFSET
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_ADVANCED_MODE
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_ADV_MODE_SETTING
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_STAPLE
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_HOLE_PUNCH
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_SADDLE_STITCH
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_TRIM
                                || dataModelFeatureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_FINISHING_COILBIND
                                )
                            {
                                bEqual= false;
                            }  

                        }
                    }

                    // The kept feature is never touched. An entry already at its unspecified value
                    // is skipped, so no redundant SetCurrentValue is issued.
                    if (bEqual && dataModelFeatureManager != featureManager && dataModelFeatureManager.GetCurrentValue() != GetUnspecifiedValueForFeature(dataModelFeatureManager))
                        dataModelFeatureManager.SetCurrentValue(GetUnspecifiedValueForFeature(dataModelFeatureManager));
                }

                // Only a full clear, with no kept feature, turns the booklet feature off. Because
                // that feature is outside the list, the loop never resets it.
                if (_bookletFeatureManager != null && featureManager == null)
                    _bookletFeatureManager.SetCurrentValue(ValueEnum.VAL_FOLDING_OFF);
            }
        }

        /// <summary>
        /// ClearAllFinishingFeaturesExceptFor uses this reset value both to compare and to set.
        /// Overrides can return a different value for each feature.
        /// </summary>
        protected virtual ValueEnum GetUnspecifiedValueForFeature(IOptionFeatureManager featureManager)
        {
            return ValueEnum.VAL_NOT_SPECIFIED;
        }

        /// <summary>
        /// Subscribes the list and the booklet feature to the stored delegate. Each call adds
        /// another subscription, so pair it with UnregisterCoreFeaturesForCurrentValueChanges.
        /// </summary>
        protected virtual void RegisterCoreFeaturesForCurrentValueChanges()
        {
            foreach (IOptionFeatureManager optionFeatureManager in _dataModelFeatureManagerList)
                optionFeatureManager.CurrentValueChanged += _coreFeatureCurrentValueChangedEventHandler;

            if (_bookletFeatureManager != null)
                _bookletFeatureManager.CurrentValueChanged += _coreFeatureCurrentValueChangedEventHandler;
        }
        protected virtual void UnregisterCoreFeaturesForCurrentValueChanges()
        {
            foreach (IOptionFeatureManager optionFeatureManager in _dataModelFeatureManagerList)
                optionFeatureManager.CurrentValueChanged -= _coreFeatureCurrentValueChangedEventHandler;

            if (_bookletFeatureManager != null)
                _bookletFeatureManager.CurrentValueChanged -= _coreFeatureCurrentValueChangedEventHandler;
        }
        /// <summary>
        /// Every core value change recomputes the UI features from scratch, whichever core feature
        /// changed.
        /// </summary>
        protected virtual void CoreFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_CoreFeatureCurrentValuesChanged))
            {
                UpdateUiFeatureInDataModel();
            }
        }
        //Sets UI Staple Feature values based on whether Staple, Bind, or Booklet was changed
        protected void UpdateUiFeatureInDataModel()
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_CoreFeatureCurrentValuesChanged, "{0}", _uiFeatureManager != null ? _uiFeatureManager.GetFeature().DisplayString : ""))
            {
                // Detaching the UI handler around this write stops UIFeature_CurrentValueChanged
                // from running for a value derived here from the core features. The handler is
                // reattached straight afterwards.
                _uiFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
                _uiFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiFeatureManager));
                _uiFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
                // The trimmer and pad UI features are refreshed only while their panels are marked
                // open, using the same detach, set and reattach order.
                if(_uiTwoSidedTrimmerFeatureManager != null && _bTwosidedTrimmerOpen)
                {
                    _uiTwoSidedTrimmerFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
                    _uiTwoSidedTrimmerFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiTwoSidedTrimmerFeatureManager));
                    _uiTwoSidedTrimmerFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
                }
                if (_uiPadFinishingFeatureManager != null && _bPadPrintingOpen)
                {
                    _uiPadFinishingFeatureManager.CurrentValueChanged -= _uiFeatureChangedEventHandler;
                    _uiPadFinishingFeatureManager.SetCurrentValue(GetUiFeatureValueFromCoreFeatures(_uiPadFinishingFeatureManager));
                    _uiPadFinishingFeatureManager.CurrentValueChanged += _uiFeatureChangedEventHandler;
                }
            }
        }

        protected abstract ValueEnum GetUiFeatureValueFromCoreFeatures(IOptionFeatureManager uiFeature);

        /// <summary>
        /// Resets booklet finishing to VAL_NOT_SPECIFIED, and does nothing when that feature is
        /// absent.
        /// </summary>
        protected virtual void ProcessMultiFinishingSelection()
        {
            using (new ObrefenExecutionContext(ExecutionContextEnum.E_ProcessMultiFinishingSelection, "{0}", _bookletFinishingFeatureManager != null ? _bookletFinishingFeatureManager.GetFeature().DisplayString : ""))
            {
                if (_bookletFinishingFeatureManager != null)
                {
                    _bookletFinishingFeatureManager.SetCurrentValue(ValueEnum.VAL_NOT_SPECIFIED);
                }
            }
        }

        #endregion

        #region UI Side of Base Class

        /// <summary>
        /// Both state delegates created in AddStateChangeEventHandlers point here.
        /// </summary>
        protected void CoreFeature_StateChanged(object sender, EventArgs e)
        {
            UpdateUiStates();
        }

        /// <summary>
        /// Example: options {VAL_NOT_SPECIFIED, A restricted, B unrestricted} return false because
        /// B can still be chosen; if B is restricted too, the result is true. A restricted feature
        /// returns true at once, an empty option list returns true, and a null manager returns
        /// false.
        /// </summary>
        protected bool AreAllNonUnspecifiedValuesRestricted(IOptionFeatureManager featureManager)
        {
            if (featureManager != null)
            {
                if (featureManager.IsRestricted())
                {
                    return true;
                }

                List<OptionWithStateCS> optionsWithState = featureManager.GetOptionsWithState();
                foreach (OptionWithStateCS option in optionsWithState)
                {
                    if (option.Value != ValueEnum.VAL_NOT_SPECIFIED && !option.IsRestricted)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
                return false;
        }

        protected void AddStateChangeEventHandlers(IOptionFeatureManager optionFeatureManager)
        {
            // Both delegates are created together on first use, so a single null check covers
            // them.
            if (_coreFeatureStateChangedEventHandler == null)
            {
                _coreFeatureStateChangedEventHandler = new EventHandler(CoreFeature_StateChanged);
                _coreFeatureValueStateChangedEventHandler = new EventHandler(CoreFeature_StateChanged);
            }

            // Each call adds a subscription, so calling this twice for one feature runs
            // UpdateUiStates twice per change.
            optionFeatureManager.RestrictedStateChanged += _coreFeatureStateChangedEventHandler;
            optionFeatureManager.ValueStatesChanged += _coreFeatureValueStateChangedEventHandler;
        }

        /// <summary>
        /// A feature counts as supported when IsSupported is true and it has more than one
        /// capability. For example, a feature reporting supported with a single capability returns
        /// false, except FEAT_COLLECTION_PAPER_FOLD, which passes on IsSupported alone.
        /// </summary>
        protected bool IsFeatureSupported(IOptionFeatureManager featureManager)
        {
            // Device sometimes reports supported while all capabilities are not supported.
            if (!featureManager.IsSupported()) return false;
            IList<ValueEnum> caps = featureManager.GetCapabilities();
            return (caps.Count > 1) || (featureManager.GetFeature().GetLeafFeatureEnumClr() == FeatureEnum.FEAT_COLLECTION_PAPER_FOLD);
        }

        /// <summary>
        /// Returns true for an empty list and stops at the first value the feature does not
        /// support.
        /// </summary>
        protected bool AreAllValuesSupported(List<ValueEnum> values, IOptionFeatureManager featureManager)
        {
            foreach (var value in values)
            {
                if (!featureManager.IsValueSupported(value))
                {
                    return false;
                }
            }
            return true;
        }

        protected abstract void UIFeature_CurrentValueChanged(object sender, EventArgs e);
        protected abstract void UpdateUiStates();
        protected abstract ValueEnum GetUiValueForCoreValue(ValueEnum coreValue);
        protected abstract ValueEnum GetUiFoldingValue(ValueEnum eFoldValue);
        /// <summary>
        /// Always returns the booklet finishing panel value, whatever the current state.
        /// </summary>
        protected ValueEnum GetUIFinishingValueForBooklet()
        {
            return ValueEnum.VAL_BOOKLETFINISHING_PANEL;
        }

        

        protected abstract void AddSupportedBasicFoldingValues(List<ValueEnum> values);
        /// <summary>
        /// The default answers false for every set, including the two registered in the
        /// constructor. Derived classes override it to report support.
        /// </summary>
        public virtual bool IsFeatureSetSupported(FeatureSetEnum featureSet)
        {
            return false;
        }

        #endregion
        /// <summary>
        /// Does nothing, so event subscriptions this class added are not removed here.
        /// </summary>
        public void Dispose()
        {
        }

    }

}
