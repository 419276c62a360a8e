/*
 * Keeps a UI-level color-effects choice (standard, black and white, custom, auto) in step with the
 * core COLOR_MODE feature and a group of custom color adjustment features, in both directions.
 * IntegrateSourceData must run first. It creates the utility the other paths rely on, adds the UI
 * feature and subscribes the value-change handlers. A UI change flows to core COLOR_MODE and can
 * clear the custom adjustments. A core COLOR_MODE change flows back through
 * GetUiFeatureValuesFromCoreFeatures to recompute the UI value. Dialog callbacks for the
 * custom-color and exceptions dialogs set flags and a dialog context that gate and steer those
 * handlers, and Dispose releases the collection observer.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.ObserverEnumsClr;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Acts as both the UI handler and the dialog listener, so the dialog flags below are the state
    /// the value-change handlers and the dialog callbacks share.
    /// </summary>
    public class ColorEffectsHandler : IUIHandler, IDisposable, IVDDialogListener
    {
        private IVDUIServices _uiServices;
        /// <summary>
        /// True from DialogIsOpening to DialogIsClosing for "custom-color-dialog". While it is set,
        /// a core COLOR_MODE change does not rewrite the UI color-effects value.
        /// </summary>
        private bool bCustomDialog;
        /// <summary>
        /// True from DialogIsOpening to DialogIsClosing for "exceptions-dialog".
        /// ExceptionUIColorEffectsFeature_CurrentValueChanged changes nothing unless it is set.
        /// </summary>
        private bool bExceptionDialog;
        /// <summary>
        /// Assigned only in IntegrateSourceData, so every handler and dialog callback that calls it
        /// depends on that method having run.
        /// </summary>
        private UIHandlerUtility _handlerUtility;
        /// <summary>
        /// Set only when COLOR_MODE under COLLECTION is supported in the color-control path;
        /// Dispose disposes it when present.
        /// </summary>
        private FeatureChangeObserverClr _exceptionCollectionObserver;
        /// <summary>
        /// Context the dialogs act on. It is DOCUMENT_GROUP on custom-dialog opening, the non-job
        /// context (or DOCUMENT_GROUP) on custom-dialog OK, and the non-job context on
        /// exceptions-dialog opening when one exists.
        /// </summary>
        FeatureIdentifierClr m_dialogContext;
        private IDataModelManager _dataModelManager;

        /// <summary>
        /// Only stores dependencies and registers for dialog callbacks; no features are touched
        /// until IntegrateSourceData.
        /// </summary>
        public ColorEffectsHandler(IVDUIServices uiServices, IDataModelManager dataModelManager)
        {
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
            // These two dialog ids must match the string literals compared in UserClickedOk,
            // DialogIsOpening and DialogIsClosing.
            _uiServices.GetDialogManager().AddDialogListener("custom-color-dialog", this);
            _uiServices.GetDialogManager().AddDialogListener("exceptions-dialog", this);
        }

        /// <summary>
        /// Subscribes the exception color-effects handler for every item in the COLLECTION list,
        /// addressing item i as FeatureIdentifierClr(COLLECTION, i). It never reads notifications
        /// or priority, so the direct call with null behaves like an observer callback and depends
        /// only on the current list size.
        /// </summary>
        private void OnExceptionsChanged(IList<FeatureChangeNotificationClr> notifications, ObserverPriorityEnum priority)
        {
            IFeatureManagerProvider fmProvider = _uiServices.GetFeatureManagerProvider();
            // Gate: without a supported COLOR_MODE under COLLECTION, no exception item gets a
            // handler.
            IOptionFeatureManager exceptionFeatureMgr = fmProvider.GetOptionFeatureManager(
                new FeatureIdentifierClr(
                    FeatureEnum.COLLECTION,
                    FeatureEnum.COLOR_MODE));

            if (null != exceptionFeatureMgr && exceptionFeatureMgr.IsSupported())
            {
                FeatureIdentifierClr collectionFeature = new FeatureIdentifierClr(FeatureEnum.COLLECTION);
                uint numOfExceptions = 0;
                // The using block disposes the list reference as soon as the item count has been
                // read.
                using (var listOfValues = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(collectionFeature) as ListOfValuesRefClr)
                {
                    numOfExceptions = listOfValues.GetNumberOfListOfValuesItems();
                }
                // Example: with 3 exceptions, items 0, 1 and 2 are looked up in turn.
                for (uint exceptionId = 0; exceptionId < numOfExceptions; exceptionId++)
                {
                    // HANDLE for Collection Exception exceptions
                    FeatureIdentifierClr exceptionCollectionFeatureId =
                        new FeatureIdentifierClr(FeatureEnum.COLLECTION, exceptionId);
                    // Looks up TLI_UI_COLOR_EFFECTS within the exception item's context; missing
                    // or unsupported items are skipped.
                    IOptionFeatureManager uiExceptionOptionFeatureManager =
                        _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TLI_UI_COLOR_EFFECTS, exceptionCollectionFeatureId);
                    if (null != uiExceptionOptionFeatureManager &&
                         uiExceptionOptionFeatureManager.IsSupported())
                    {
                        uiExceptionOptionFeatureManager.CurrentValueChanged += ExceptionUIColorEffectsFeature_CurrentValueChanged;
                    }
                }
            }
        }


        /// <summary>
        /// Applies the same UI-to-core mapping as UIColorEffectsFeature_CurrentValueChanged, but
        /// for exception items and only while the exceptions dialog is open. The context comes from
        /// the sender, so this one handler serves every exception item it is attached to.
        /// </summary>
        private void ExceptionUIColorEffectsFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);
            IOptionFeatureManager colorMode = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TLI_UI_COLOR_EFFECTS, context);
            IOptionFeatureManager cpssColorMode = GetOptionFeatureManagerInContext(FeatureEnum.COLOR_MODE, context);
            if (cpssColorMode != null && cpssColorMode.IsSupported() && colorMode != null && colorMode.IsSupported() && (bExceptionDialog))
            {
                // STANDARD and CUSTOM both give COLOR_IMAGES, marked specified. Only STANDARD then
                // clears the custom adjustments, so CUSTOM keeps them. AUTO_COLOR sets the value
                // without marking it specified. Any other value leaves COLOR_MODE unchanged.
                switch (colorMode.GetCurrentValue())
                {
                    case ValueEnum.TLI_VALUE_STANDARD_COLOR:
                        cpssColorMode.SetIsSpecified(true);
                        cpssColorMode.SetCurrentValue(ValueEnum.COLOR_IMAGES);
                        UnspecifyCustomColorFeatures(sender, e);
                        break;
                    case ValueEnum.TLI_VALUE_BLACK_AND_WHITE_COLOR:
                        cpssColorMode.SetIsSpecified(true);
                        cpssColorMode.SetCurrentValue(ValueEnum.BLACK_AND_WHITE_IMAGES);
                        break;
                    case ValueEnum.TLI_VALUE_CUSTOM_COLOR:
                        cpssColorMode.SetIsSpecified(true);
                        cpssColorMode.SetCurrentValue(ValueEnum.COLOR_IMAGES);
                        break;
                    case ValueEnum.AUTO_COLOR:
                        cpssColorMode.SetCurrentValue(ValueEnum.AUTO_COLOR);
                        UnspecifyCustomColorFeatures(sender, e);
                        break;
                }
            }

        }

        /// <summary>
        /// Runs on core COLOR_MODE changes. Unless the custom-color dialog is open, it first
        /// recomputes the UI value from the core features. It then resets CUSTOM_COLOR to its
        /// default when the mode is black and white.
        /// </summary>
        private void CpssColorEffectsFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);
            IOptionFeatureManager cpssColorEffectsFeature = GetOptionFeatureManagerInContext(FeatureEnum.TLI_UI_COLOR_EFFECTS, context);
            // Skipped while bCustomDialog is true, so core edits made inside the custom-color
            // dialog do not replace the UI selection.
            if (cpssColorEffectsFeature != null && cpssColorEffectsFeature.IsSupported() && !bCustomDialog)
            {
                ValueEnum colorModeVal = GetUiFeatureValuesFromCoreFeatures(context);
                cpssColorEffectsFeature.SetCurrentValue(colorModeVal);
            }

            // This second step runs whatever the dialog state, and whether or not the UI feature
            // exists, as in the auto-color path where no UI feature is added.
            IOptionFeatureManager cpssColorMode = GetOptionFeatureManagerInContext(FeatureEnum.COLOR_MODE, context);
            IOptionFeatureManager cpssCustomColor = GetOptionFeatureManagerInContext(FeatureEnum.CUSTOM_COLOR, context);
            if ((cpssColorMode != null) && (cpssColorMode.GetCurrentValue() == ValueEnum.BLACK_AND_WHITE_IMAGES) && (cpssCustomColor != null))
            {
                cpssCustomColor.SetCurrentValue(cpssCustomColor.GetDefaultValue());
            }
        }

        /// <summary>
        /// Maps the UI selection in the sender's context onto core COLOR_MODE. No case handles
        /// TLI_VALUE_CUSTOM_COLOR, so picking custom leaves COLOR_MODE as it is; DialogIsOpening
        /// covers that case for the custom dialog.
        /// </summary>
        private void UIColorEffectsFeature_CurrentValueChanged(object sender, System.EventArgs e)
        {
            FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);
            IOptionFeatureManager colorMode = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TLI_UI_COLOR_EFFECTS, context);
            IOptionFeatureManager cpssColorMode = GetOptionFeatureManagerInContext(FeatureEnum.COLOR_MODE, context);
            IOptionFeatureManager cpssCustomColor = GetOptionFeatureManagerInContext(FeatureEnum.CUSTOM_COLOR, context);
            if (cpssColorMode != null && cpssColorMode.IsSupported() && colorMode != null && colorMode.IsSupported())
            {
                switch (colorMode.GetCurrentValue())
                {
                    // Example: STANDARD makes COLOR_MODE COLOR_IMAGES (specified). Every specified
                    // custom adjustment is then unspecified, and flat-field correction is turned
                    // OFF.
                    case ValueEnum.TLI_VALUE_STANDARD_COLOR:
                        cpssColorMode.SetIsSpecified(true);
                        cpssColorMode.SetCurrentValue(ValueEnum.COLOR_IMAGES);
                        UnspecifyCustomColorFeatures(sender, e);
                        break;
                    case ValueEnum.TLI_VALUE_BLACK_AND_WHITE_COLOR:
                        cpssColorMode.SetIsSpecified(true);
                        cpssColorMode.SetCurrentValue(ValueEnum.BLACK_AND_WHITE_IMAGES);
                        cpssCustomColor.SetDefaultValue(cpssCustomColor.GetDefaultValue());
                        break;
                    // Unlike the other cases, AUTO_COLOR does not mark COLOR_MODE specified.
                    case ValueEnum.AUTO_COLOR:
                        cpssColorMode.SetCurrentValue(ValueEnum.AUTO_COLOR);
                        UnspecifyCustomColorFeatures(sender, e);
                        break;
                }
            }
        }

        /// <summary>
        /// Derives the UI value from the core features in the given context. COLOR_MODE is fetched
        /// through the handler utility, while the adjustment features use the local lookup helper.
        /// </summary>
        private ValueEnum GetUiFeatureValuesFromCoreFeatures(FeatureIdentifierClr context)
        {
            IOptionFeatureManager cpssColorMode = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.COLOR_MODE, context);
            IOptionFeatureManager cpssMonoCyanScale = GetOptionFeatureManagerInContext(FeatureEnum.MONO_CYAN_SCALE, context);
            IOptionFeatureManager cpssMonoMagentaScale = GetOptionFeatureManagerInContext(FeatureEnum.MONO_MAGENTA_SCALE, context);
            IOptionFeatureManager cpssCustomColor = GetOptionFeatureManagerInContext(FeatureEnum.CUSTOM_COLOR, context);
            IOptionFeatureManager cpssCyanScale = GetOptionFeatureManagerInContext(FeatureEnum.CYAN_SCALE, context);
            IOptionFeatureManager cpssMonoColorLevel = GetOptionFeatureManagerInContext(FeatureEnum.MONO_COLOR_LEVEL, context);
            IOptionFeatureManager cpssColorLevel = GetOptionFeatureManagerInContext(FeatureEnum.COLOR_LEVEL, context);
            IOptionFeatureManager cpssYellowMagentaLevel = GetOptionFeatureManagerInContext(FeatureEnum.YELLOW_MAGENTA_LEVEL, context);
            IOptionFeatureManager cpssGreenCyanLevel = GetOptionFeatureManagerInContext(FeatureEnum.GREEN_CYAN_LEVEL, context);
            IOptionFeatureManager cpssYellowLevel = GetOptionFeatureManagerInContext(FeatureEnum.YELLOW_LEVEL, context);
            IOptionFeatureManager cpssMagentaLevel = GetOptionFeatureManagerInContext(FeatureEnum.MAGENTA_LEVEL, context);
            IOptionFeatureManager cpssFlatFieldCorrection = GetOptionFeatureManagerInContext(FeatureEnum.FLAT_FIELD_CORRECTION, context);

            if (cpssColorMode != null && cpssColorMode.IsSupported())
            {
                switch (cpssColorMode.GetCurrentValue())
                {
                    case ValueEnum.COLOR_IMAGES:
                        // COLOR_IMAGES counts as custom when any adjustment is specified.
                        // Flat-field correction counts only when it is also yellow, magenta or
                        // cyan. Example: only CYAN_SCALE specified returns TLI_VALUE_CUSTOM_COLOR.
                        // Nothing specified, with flat-field specified but OFF, returns
                        // TLI_VALUE_STANDARD_COLOR.
                        if ((cpssMonoCyanScale != null && cpssMonoCyanScale.IsSpecified()) ||
                            (cpssMonoMagentaScale != null && cpssMonoMagentaScale.IsSpecified()) ||
                            (cpssCustomColor != null && cpssCustomColor.IsSpecified()) ||
                            (cpssCyanScale != null && cpssCyanScale.IsSpecified()) ||
                            (cpssMonoColorLevel != null && cpssMonoColorLevel.IsSpecified()) ||
                            (cpssColorLevel != null && cpssColorLevel.IsSpecified()) ||
                            (cpssYellowMagentaLevel != null && cpssYellowMagentaLevel.IsSpecified()) ||
                            (cpssGreenCyanLevel != null && cpssGreenCyanLevel.IsSpecified()) ||
                            (cpssYellowLevel != null && cpssYellowLevel.IsSpecified()) ||
                            (cpssMagentaLevel != null && cpssMagentaLevel.IsSpecified()) ||
                            (cpssFlatFieldCorrection != null && cpssFlatFieldCorrection.IsSpecified() &&
                            (cpssFlatFieldCorrection.GetCurrentValue() == ValueEnum.FLAT_FIELD_CORRECTION_YELLOW
                            || cpssFlatFieldCorrection.GetCurrentValue() == ValueEnum.FLAT_FIELD_CORRECTION_MAGENTA
                            || cpssFlatFieldCorrection.GetCurrentValue() == ValueEnum.FLAT_FIELD_CORRECTION_CYAN)))

                        {
                            return ValueEnum.TLI_VALUE_CUSTOM_COLOR;
                        }
                        return ValueEnum.TLI_VALUE_STANDARD_COLOR;
                    case ValueEnum.BLACK_AND_WHITE_IMAGES:
                        return ValueEnum.TLI_VALUE_BLACK_AND_WHITE_COLOR;
                    case ValueEnum.AUTO_COLOR:
                        return ValueEnum.AUTO_COLOR;
                }
            }
            // Reached when COLOR_MODE is missing or unsupported, or holds a value that no case
            // matches.
            return ValueEnum.AUTO_COLOR;
        }

        /// <summary>
        /// True only when all ten adjustment features exist and are unspecified; any missing one
        /// gives false. When flat-field correction is supported, its value must also be AUTO_COLOR
        /// or FLAT_FIELD_CORRECTION_OFF, whether or not it is specified. The parameter hides the
        /// field of the same name.
        /// </summary>
        private bool IsCustomColorValueSetToDefault(FeatureIdentifierClr m_dialogContext)
        {
            IOptionFeatureManager cpssMonoCyanScale = GetOptionFeatureManagerInContext(FeatureEnum.MONO_CYAN_SCALE, m_dialogContext);
            IOptionFeatureManager cpssMonoMagentaScale = GetOptionFeatureManagerInContext(FeatureEnum.MONO_MAGENTA_SCALE, m_dialogContext);
            IOptionFeatureManager cpssCustomColor = GetOptionFeatureManagerInContext(FeatureEnum.CUSTOM_COLOR, m_dialogContext);
            IOptionFeatureManager cpssCyanScale = GetOptionFeatureManagerInContext(FeatureEnum.CYAN_SCALE, m_dialogContext);
            IOptionFeatureManager cpssMonoColorLevel = GetOptionFeatureManagerInContext(FeatureEnum.MONO_COLOR_LEVEL, m_dialogContext);
            IOptionFeatureManager cpssColorLevel = GetOptionFeatureManagerInContext(FeatureEnum.COLOR_LEVEL, m_dialogContext);
            IOptionFeatureManager cpssYellowMagentaLevel = GetOptionFeatureManagerInContext(FeatureEnum.YELLOW_MAGENTA_LEVEL, m_dialogContext);
            IOptionFeatureManager cpssGreenCyanLevel = GetOptionFeatureManagerInContext(FeatureEnum.GREEN_CYAN_LEVEL, m_dialogContext);
            IOptionFeatureManager cpssYellowLevel = GetOptionFeatureManagerInContext(FeatureEnum.YELLOW_LEVEL, m_dialogContext);
            IOptionFeatureManager cpssMagentaLevel = GetOptionFeatureManagerInContext(FeatureEnum.MAGENTA_LEVEL, m_dialogContext);
            IOptionFeatureManager cpssFlatFieldCorrection = GetOptionFeatureManagerInContext(FeatureEnum.FLAT_FIELD_CORRECTION, m_dialogContext);

            if (cpssFlatFieldCorrection != null && cpssFlatFieldCorrection.IsSupported())
            {
                if ((cpssMonoCyanScale != null && !cpssMonoCyanScale.IsSpecified()) &&
                             (cpssMonoMagentaScale != null && !cpssMonoMagentaScale.IsSpecified()) &&
                             (cpssCustomColor != null && !cpssCustomColor.IsSpecified()) &&
                             (cpssCyanScale != null && !cpssCyanScale.IsSpecified()) &&
                             (cpssMonoColorLevel != null && !cpssMonoColorLevel.IsSpecified()) &&
                             (cpssColorLevel != null && !cpssColorLevel.IsSpecified()) &&
                             (cpssYellowMagentaLevel != null && !cpssYellowMagentaLevel.IsSpecified()) &&
                             (cpssGreenCyanLevel != null && !cpssGreenCyanLevel.IsSpecified()) &&
                             (cpssYellowLevel != null && !cpssYellowLevel.IsSpecified()) &&
                             (cpssMagentaLevel != null && !cpssMagentaLevel.IsSpecified()) &&
                             ((cpssFlatFieldCorrection.GetCurrentValue() == ValueEnum.AUTO_COLOR) ||
                              (cpssFlatFieldCorrection.GetCurrentValue() == ValueEnum.FLAT_FIELD_CORRECTION_OFF)))
                    return true;
            }
            else
            {
                // Without flat-field support, only the ten adjustment features are checked.
                if ((cpssMonoCyanScale != null && !cpssMonoCyanScale.IsSpecified()) &&
                                 (cpssMonoMagentaScale != null && !cpssMonoMagentaScale.IsSpecified()) &&
                                 (cpssCustomColor != null && !cpssCustomColor.IsSpecified()) &&
                                 (cpssCyanScale != null && !cpssCyanScale.IsSpecified()) &&
                                 (cpssMonoColorLevel != null && !cpssMonoColorLevel.IsSpecified()) &&
                                 (cpssColorLevel != null && !cpssColorLevel.IsSpecified()) &&
                                 (cpssYellowMagentaLevel != null && !cpssYellowMagentaLevel.IsSpecified()) &&
                                 (cpssGreenCyanLevel != null && !cpssGreenCyanLevel.IsSpecified()) &&
                                 (cpssYellowLevel != null && !cpssYellowLevel.IsSpecified()) &&
                                 (cpssMagentaLevel != null && !cpssMagentaLevel.IsSpecified()))
                {
                    return true;
                }
            }


            return false;
        }
        /// <summary>
        /// Clears custom adjustments in the sender's context. If any of them, or flat-field
        /// correction, is specified, all ten are unspecified. Flat-field correction, when
        /// supported, is set to OFF instead of being unspecified.
        /// </summary>
        private void UnspecifyCustomColorFeatures(object sender, System.EventArgs e)
        {
            FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);
            IOptionFeatureManager cpssMonoCyanScale = GetOptionFeatureManagerInContext(FeatureEnum.MONO_CYAN_SCALE, context);
            IOptionFeatureManager cpssMonoMagentaScale = GetOptionFeatureManagerInContext(FeatureEnum.MONO_MAGENTA_SCALE, context);
            IOptionFeatureManager cpssCustomColor = GetOptionFeatureManagerInContext(FeatureEnum.CUSTOM_COLOR, context);
            IOptionFeatureManager cpssCyanScale = GetOptionFeatureManagerInContext(FeatureEnum.CYAN_SCALE, context);
            IOptionFeatureManager cpssMonoColorLevel = GetOptionFeatureManagerInContext(FeatureEnum.MONO_COLOR_LEVEL, context);
            IOptionFeatureManager cpssColorLevel = GetOptionFeatureManagerInContext(FeatureEnum.COLOR_LEVEL, context);
            IOptionFeatureManager cpssYellowMagentaLevel = GetOptionFeatureManagerInContext(FeatureEnum.YELLOW_MAGENTA_LEVEL, context);
            IOptionFeatureManager cpssGreenCyanLevel = GetOptionFeatureManagerInContext(FeatureEnum.GREEN_CYAN_LEVEL, context);
            IOptionFeatureManager cpssYellowLevel = GetOptionFeatureManagerInContext(FeatureEnum.YELLOW_LEVEL, context);
            IOptionFeatureManager cpssMagentaLevel = GetOptionFeatureManagerInContext(FeatureEnum.MAGENTA_LEVEL, context);
            IOptionFeatureManager cpssFlatFieldCorrection = GetOptionFeatureManagerInContext(FeatureEnum.FLAT_FIELD_CORRECTION, context);
            // When nothing is specified, no feature is written.
            if ((cpssMonoCyanScale != null && cpssMonoCyanScale.IsSpecified()) ||
                (cpssMonoMagentaScale != null && cpssMonoMagentaScale.IsSpecified()) ||
                (cpssCustomColor != null && cpssCustomColor.IsSpecified()) ||
                (cpssCyanScale != null && cpssCyanScale.IsSpecified()) ||
                (cpssMonoColorLevel != null && cpssMonoColorLevel.IsSpecified()) ||
                (cpssColorLevel != null && cpssColorLevel.IsSpecified()) ||
                (cpssYellowMagentaLevel != null && cpssYellowMagentaLevel.IsSpecified()) ||
                (cpssGreenCyanLevel != null && cpssGreenCyanLevel.IsSpecified()) ||
                (cpssYellowLevel != null && cpssYellowLevel.IsSpecified()) ||
                (cpssMagentaLevel != null && cpssMagentaLevel.IsSpecified()) ||
                (cpssFlatFieldCorrection != null && cpssFlatFieldCorrection.IsSpecified()))
            {
                if (cpssMonoCyanScale != null) cpssMonoCyanScale.SetIsSpecified(false);
                if (cpssMonoMagentaScale != null) cpssMonoMagentaScale.SetIsSpecified(false);
                if (cpssCustomColor != null) cpssCustomColor.SetIsSpecified(false);
                if (cpssCyanScale != null) cpssCyanScale.SetIsSpecified(false);
                if (cpssMonoColorLevel != null) cpssMonoColorLevel.SetIsSpecified(false);
                if (cpssColorLevel != null) cpssColorLevel.SetIsSpecified(false);
                if (cpssYellowMagentaLevel != null) cpssYellowMagentaLevel.SetIsSpecified(false);
                if (cpssGreenCyanLevel != null) cpssGreenCyanLevel.SetIsSpecified(false);
                if (cpssYellowLevel != null) cpssYellowLevel.SetIsSpecified(false);
                if (cpssMagentaLevel != null) cpssMagentaLevel.SetIsSpecified(false);
                if ((cpssFlatFieldCorrection != null) && (cpssFlatFieldCorrection.IsSupported()))
                    cpssFlatFieldCorrection.SetCurrentValue(ValueEnum.FLAT_FIELD_CORRECTION_OFF);
            }
        }
        #region IUIHandler implementation
        /// <summary>
        /// Wires the handler into the source data. It returns true only in the color-control path,
        /// where the UI color-effects feature is added and subscribed. Auto-color capability only
        /// hooks the core-side handler and returns false. Any other capability, or no COLOR_IMAGES
        /// support, returns false after at most forcing black and white.
        /// </summary>
        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            // Creates the utility every later handler and dialog callback uses, so this must
            // happen before any subscription below can fire.
            _handlerUtility = new UIHandlerUtility(_uiServices, sourceDataIntegrator);
            IOptionFeatureManager colorMode = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COLOR_MODE));
            //Fix WRO11TLI-27019
            FeatureIdentifierClr exceptionContext = new FeatureIdentifierClr(FeatureEnum.COLLECTION);
            // COLOR_MODE under COLLECTION decides below whether exception items get the UI feature
            // and a collection observer.
            IOptionFeatureManager cpssExceptionColorMode = GetOptionFeatureManagerInContext(FeatureEnum.COLOR_MODE, exceptionContext);

            // Stays AUTO_COLOR when the capabilities feature is missing or unsupported.
            ValueEnum colorCorrectionCapability = ValueEnum.AUTO_COLOR;  // Added to control UI display of color effects
            IOptionFeatureManager colorCorrectionCapabilities = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COLOR_CORRECTION_CAPABILITIES));
            IOptionFeatureManager colorCorrection =
                featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.COLOR_CORRECTION));

            // Runs before the capability check and the UI default are computed, so both paths see
            // the forced black-and-white core value.
            if (colorCorrection != null && colorCorrection.IsSupported() && colorCorrection.GetCurrentValue() == ValueEnum.COLOR_CORRECTION_OFF)
            {
                //Force black and white, if color correction is set to off. (Release note#7)
                colorMode.SetCurrentValue(ValueEnum.BLACK_AND_WHITE_IMAGES);
            }

            if (colorCorrectionCapabilities != null && colorCorrectionCapabilities.IsSupported())
            {
                colorCorrectionCapability = colorCorrectionCapabilities.GetCurrentValue();
            }

            // Requires COLOR_IMAGES to be an allowed value, not just that COLOR_MODE is supported.
            bool bIsColorModeSupported = (colorMode != null && colorMode.IsSupported() && colorMode.IsValueSupported(ValueEnum.COLOR_IMAGES));

            if (colorCorrectionCapability == ValueEnum.COLOR_CORRECTION_CAPABILITY_COLOR_CONTROL && bIsColorModeSupported)
            {
                // Order of the choices offered in the UI; AUTO_COLOR is not among them, yet the
                // exception feature below uses it for both its values.
                List<ValueEnum> orderedColorEffectScaleValues = new List<ValueEnum>
                                                                    {
                                                                        ValueEnum.TLI_VALUE_STANDARD_COLOR,
                                                                        ValueEnum.TLI_VALUE_BLACK_AND_WHITE_COLOR,
                                                                        ValueEnum.TLI_VALUE_CUSTOM_COLOR
                                                                    };
                // Two values passed to AddOptionFeatureAsSupported: a fixed STANDARD, and one
                // derived from the current DOCUMENT_GROUP core features.
                ValueEnum colorDefaultUIValue = ValueEnum.TLI_VALUE_STANDARD_COLOR;
                ValueEnum cpssColorDefaultvalue = ValueEnum.AUTO_COLOR;

                if (colorMode != null && colorMode.IsSupported())
                {
                    cpssColorDefaultvalue = GetUiFeatureValuesFromCoreFeatures(new FeatureIdentifierClr(FeatureEnum.DOCUMENT_GROUP));
                    IOptionFeatureManager defaultCycanScale = _handlerUtility.AddOptionFeatureAsSupported(
                                                                FeatureEnum.TLI_UI_COLOR_EFFECTS,
                                                                null,
                                                                orderedColorEffectScaleValues,
                                                                colorDefaultUIValue,
                                                                cpssColorDefaultvalue,
                                                                false,
                                                                true);
                    // Two-way link: UI changes drive core COLOR_MODE, and core COLOR_MODE changes
                    // drive the UI value.
                    defaultCycanScale.CurrentValueChanged += UIColorEffectsFeature_CurrentValueChanged;
                    colorMode.CurrentValueChanged += CpssColorEffectsFeature_CurrentValueChanged;
                }

                if (cpssExceptionColorMode != null && cpssExceptionColorMode.IsSupported())
                {
                    // Adds the UI feature for exception items, then watches COLLECTION so the
                    // exception handler is attached again whenever the collection's value changes.
                    sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.COLLECTION,
                                                                                               FeatureEnum.TLI_UI_COLOR_EFFECTS),
                                                                         orderedColorEffectScaleValues,
                                                                         ValueEnum.AUTO_COLOR,
                                                                         ValueEnum.AUTO_COLOR, false, false);
                    _exceptionCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(OnExceptionsChanged,
                        new FeatureIdentifierClr(FeatureEnum.COLLECTION), ObserverPriorityEnum.NORMAL | ObserverPriorityEnum.HIGH_TEMP_MIDWAY);
                }

                // Attaches handlers to exception items that exist now; the null notification list
                // is never read by OnExceptionsChanged.
                if (featureManagerProvider.IsSupported(exceptionContext))
                {
                    OnExceptionsChanged(null, ObserverPriorityEnum.HIGH_TEMP_MIDWAY);
                }
                return true;
            }

            // Auto-color capability: no UI feature is added, but core COLOR_MODE changes still run
            // the core-side handler, including its CUSTOM_COLOR reset.
            if (colorCorrectionCapability == ValueEnum.COLOR_CORRECTION_CAPABILITY_AUTO_COLOR && bIsColorModeSupported)
            {
                colorMode.CurrentValueChanged += CpssColorEffectsFeature_CurrentValueChanged;
            }
            return false;
        }
        /// <summary>
        /// A non-null context builds a nested identifier (context, feature). A null context falls
        /// back to the top-level feature.
        /// </summary>
        private IOptionFeatureManager GetOptionFeatureManagerInContext(FeatureEnum eFeature, FeatureIdentifierClr context)
        {

            if (null != context)
            {
                return _uiServices.GetFeatureManagerProvider().
                    GetOptionFeatureManager(new FeatureIdentifierClr(context, new FeatureIdentifierClr(eFeature)));
            }
            else
            {
                return _uiServices.GetFeatureManagerProvider().
                        GetOptionFeatureManager(new FeatureIdentifierClr(eFeature));
            }
        }

        /// <summary>
        /// Same lookup rule as GetOptionFeatureManagerInContext, returning an integer feature
        /// manager instead.
        /// </summary>
        private IIntegerFeatureManager GetIntegerFeatureManagerInContext(FeatureEnum eFeature, FeatureIdentifierClr context)
        {
            if (null != context)
            {
                return _uiServices.GetFeatureManagerProvider().
                    GetIntegerFeatureManager(new FeatureIdentifierClr(context, new FeatureIdentifierClr(eFeature)));
            }
            else
            {
                return _uiServices.GetFeatureManagerProvider().
                        GetIntegerFeatureManager(new FeatureIdentifierClr(eFeature));
            }
        }

        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        /// <summary>
        /// On OK in the custom-color dialog, sets the UI value to STANDARD when every custom
        /// adjustment is back at its default, whatever the value was before. It returns true for
        /// every dialog id, so OK is never held back.
        /// </summary>
        public bool UserClickedOk(string dialogId)
        {
            if (dialogId == "custom-color-dialog")
            {
                // no color context, take the global context                    
                if (_uiServices.GetContextTracker().GetNonJobContext() != null)
                {

                    m_dialogContext = _uiServices.GetContextTracker().GetNonJobContext();

                }
                else //use global context for non-color stuff
                {

                    // Without a non-job context, the DOCUMENT_GROUP context is used.
                    m_dialogContext = new FeatureIdentifierClr(FeatureEnum.DOCUMENT_GROUP);
                }

                IOptionFeatureManager exceptionUIColorEffects = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TLI_UI_COLOR_EFFECTS, m_dialogContext);

                if (exceptionUIColorEffects != null && exceptionUIColorEffects.IsSupported() &&
                IsCustomColorValueSetToDefault(m_dialogContext))
                    exceptionUIColorEffects.SetCurrentValue(ValueEnum.TLI_VALUE_STANDARD_COLOR);

            }
            return true;
        }

        public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
        {
        }

        public string CalculateDialogToDisplay(string dialogId)
        {
            return dialogId;
        }

        /// <summary>
        /// Clears only the flag of the dialog that is closing, whether or not it closed with OK.
        /// </summary>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
            if (dialogId == "custom-color-dialog")
            {
                bCustomDialog = false;
            }
            if (dialogId == "exceptions-dialog")
            {
                bExceptionDialog = false;
            }
        }

        /// <summary>
        /// Sets the dialog flag and m_dialogContext before the dialog shows; it returns true for
        /// every dialog id.
        /// </summary>
        public bool DialogIsOpening(string dialogId)
        {
            if (dialogId == "custom-color-dialog")
            {
                bCustomDialog = true;
                // The custom dialog's context starts as DOCUMENT_GROUP. With a non-job context
                // present nothing more is done. Otherwise a UI value of CUSTOM sets core
                // COLOR_MODE to COLOR_IMAGES, which the UI handler does not do for CUSTOM.
                m_dialogContext = new FeatureIdentifierClr(FeatureEnum.DOCUMENT_GROUP);
                if ((_uiServices.GetContextTracker().GetNonJobContext()) != null)
                {
                    return true;
                }
                else //use global context for non-color stuff
                {
                    IOptionFeatureManager exceptionUIColorEffects = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TLI_UI_COLOR_EFFECTS, m_dialogContext);
                    IOptionFeatureManager cpssColorMode = GetOptionFeatureManagerInContext(FeatureEnum.COLOR_MODE, m_dialogContext);
                    if (cpssColorMode != null && cpssColorMode.IsSupported() && exceptionUIColorEffects != null && exceptionUIColorEffects.IsSupported() &&
                      (exceptionUIColorEffects.GetCurrentValue() == ValueEnum.TLI_VALUE_CUSTOM_COLOR))
                    {
                        cpssColorMode.SetCurrentValue(ValueEnum.COLOR_IMAGES);
                    }
                }
                return true;
            }

            if (dialogId == "exceptions-dialog")
            {
                bExceptionDialog = true;
                // Without a non-job context the exceptions dialog opens with no values synced.
                if ((_uiServices.GetContextTracker().GetNonJobContext()) != null)
                {
                    m_dialogContext = _uiServices.GetContextTracker().GetNonJobContext();
                }
                else
                {
                    return true;
                }
                // Recomputes the UI value for that context from its core features, so the dialog
                // opens showing the current core state. bExceptionDialog is already true, so the
                // exception handler's flag check does not skip a change raised by this write.
                ValueEnum colorModeVal = GetUiFeatureValuesFromCoreFeatures(m_dialogContext);
                IOptionFeatureManager exceptionUIColorEffects = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TLI_UI_COLOR_EFFECTS, m_dialogContext);
                if (exceptionUIColorEffects != null && exceptionUIColorEffects.IsSupported())
                {
                    exceptionUIColorEffects.SetCurrentValue(colorModeVal);
                }
                return true;
            }
            return true;
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes the collection observer when one was registered and does nothing else.
        /// </summary>
        public void Dispose()
        {
            if (_exceptionCollectionObserver != null)
                _exceptionCollectionObserver.Dispose();
        }

        #endregion
    }
}
