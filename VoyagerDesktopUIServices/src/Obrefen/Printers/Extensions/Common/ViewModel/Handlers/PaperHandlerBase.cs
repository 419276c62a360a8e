/*
 * Keeps paper-related features of the printer data model consistent with each other, and supplies
 * display strings for several paper string requests. IntegrateSourceData is the entry point. It
 * builds the shared UIHandlerUtility, adds the pre-cut-tab location option wherever its backing
 * image-shift dimension is supported, and subscribes change handlers in the base context, the
 * tab-media collections and each item of the exception and insert collections. Those handlers then
 * mirror values in both directions: media type drives which sequence counts are specified, the
 * location option and the image-shift dimension follow each other, and the media-order option and
 * the existing-bank integer follow each other. Dispose releases the two collection observers.
 */
using CoreInterop;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;

using System;
using System.Collections.Generic;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Handlers
{
    /// <summary>
    /// Base class for Media handler.  Contains methods that are shared by both the Tab media
    /// and Media By Index handlers.
    /// </summary>
    public class PaperHandlerBase : IUIHandler, IDisposable, IStringRequestHandler
    {
        /// <summary>
        /// Services shared by every member. _featureManagerProvider and _sourceDataIntegrator stay
        /// null until IntegrateSourceData assigns them.
        /// </summary>
        protected IUIServices _uiServices;
        protected IDataModelManager _dataModelManager;
        protected IFeatureManagerProvider _featureManagerProvider;
        protected ISourceDataIntegrator _sourceDataIntegrator;

        /// <summary>
        /// Created only in IntegrateSourceData. Every context lookup below goes through it, so
        /// those methods can only be called after IntegrateSourceData has run.
        /// </summary>
        protected UIHandlerUtility _handlerUtility;

        /// <summary>
        /// Observers for the exception and insert collections. Each is assigned only when its
        /// collection feature is supported, so either may still be null when Dispose runs.
        /// </summary>
        protected FeatureChangeObserverClr _exceptionCollectionObserver;
        protected FeatureChangeObserverClr _insertCollectionObserver;

        /// <summary>
        /// Consutructor that sets some common variables used by media handlers.
        /// </summary>
        /// <param name="uiServices">UIServices to deal with feature manager provider and UI utilities.</param>
        /// <param name="dataModelManager">DataModelManager to access certain information in the data model.</param>
        public PaperHandlerBase(IUIServices uiServices, IDataModelManager dataModelManager)
            : base()
        {
            // Only stores the services. No feature lookups happen here, because the feature
            // manager provider and source data arrive later through IntegrateSourceData.
            _uiServices = uiServices;
            _dataModelManager = dataModelManager;
        }

        /// <summary>
        /// Reports whether the source option selects something other than
        /// PRODUCT_COMMON_SOURCE_AUTO. With no context, only the base PRODUCT_INPUT_CHOICES value
        /// counts. With a context, such as one item of a special-page collection, the option must
        /// also be explicitly specified, so an unspecified item override reports false even if its
        /// value differs from AUTO. A missing or unsupported option also gives false.
        /// </summary>
        public bool IsSelectByTray(FeatureIdentifierClr context = null)
        {
            bool selectByTray = false;

            // Builds the lookup path: the context prefix followed by PRODUCT_INPUT_CHOICES, or
            // PRODUCT_INPUT_CHOICES alone when no context is given. Several methods below repeat
            // this pattern.
            FeatureIdentifierClr fullContext = (context == null ?
                new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES) :
               new FeatureIdentifierClr(context,
               new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES)));

            IOptionFeatureManager selectByTrayOption = _handlerUtility.GetOptionFeatureInContext(
               ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_COMMON_SOURCE, fullContext);
            if (selectByTrayOption != null && selectByTrayOption.IsSupported())
            {
                if (context == null)
                {
                    selectByTray = (selectByTrayOption.GetCurrentValue() !=
                        ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_COMMON_SOURCE_AUTO);
                }
                else
                {
                    selectByTray = (selectByTrayOption.IsSpecified() &&
                  selectByTrayOption.GetCurrentValue() !=
                        ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_COMMON_SOURCE_AUTO);
                }
            }

            return selectByTray;
        }

        /// <summary>
        /// Checks only whether the base-context source option exists and is supported. It ignores
        /// the option's current value, unlike IsSelectByTray.
        /// </summary>
        public bool IsSelectByTraySupported()
        {
            FeatureIdentifierClr fullContext = new FeatureIdentifierClr(
               ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES);

            IOptionFeatureManager selectByTrayOption = _handlerUtility.GetOptionFeatureInContext(
               ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_COMMON_SOURCE, fullContext);
            if (selectByTrayOption != null && selectByTrayOption.IsSupported())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The order matters. _handlerUtility must exist before any registration or
        /// CalculatePreCutTabsImageShiftOptionsValueInContext runs, because all of them resolve
        /// features through it. The method returns true on every path.
        /// </summary>
        public virtual bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            _featureManagerProvider = featureManagerProvider;

            _sourceDataIntegrator = sourceDataIntegrator;
            // Built from the incoming integrator rather than from a stored field, so it reflects
            // the source data passed to this call.
            _handlerUtility = new UIHandlerUtility(_uiServices, sourceDataIntegrator);
            // The null context registers the base media type. Each registration also normalises
            // the sequence counts straight away, so the model is consistent before any change
            // event fires.
            RegisterSequenceFeaturesForCurrentValueChangeNotifications(null);
            RegisterSequenceFeaturesForCurrentValueChangeNotifications(
              new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_SETUP_TAB_MEDIA_COLLECTION));
            RegisterSequenceFeaturesForCurrentValueChangeNotifications(
              new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_TAB_MEDIA_COLLECTION));
            // These five requests route to the UpdateDisplayString overloads of this class.
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.CUSTOM_MEDIA_WEIGHT, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.UNSPECIFIED, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.UNSPECIFIED_TYPE, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.UNSPECIFIED_COLOR, this);
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.ADD_PREVIEW_AS_TO_PAPER_SIZE, this);

            IDimensionFeatureManager dimensionManager = _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(
              new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_MEDIA_INFEED_IMAGE_SHIFT_3_HOLE_PUNCH));
            // Branch taken when the image-shift dimension is supported in the base context. It
            // adds the derived location option in the base and special-page contexts, and hooks
            // both directions of synchronisation.
            if (dimensionManager != null && dimensionManager.IsSupported())
            {
                dimensionManager.CurrentValueChanged += new EventHandler(this.OnPctImageShiftFeatureCurrentValueChanged);
                List<ObbeNo.DataModelIdsClr.ValueEnum> values = new List<ObbeNo.DataModelIdsClr.ValueEnum>
        {
          ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_AUTOMATIC,
          ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_LEFT_EDGE,
          ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_SPECIFY_VALUE_
        };

                // The initial option value comes from the current dimension value. For example, a
                // shift of 0 gives AUTOMATIC, so the option starts out matching the dimension.
                ObbeNo.DataModelIdsClr.ValueEnum value = CalculatePreCutTabsImageShiftOptionsValueInContext();
                // The derived value is passed as both the default and the current value of the
                // newly added option.
                sourceDataIntegrator.AddOptionFeatureAsSupported(
                  new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS),
                  values, value, value, true, true);

                // The option manager is fetched only after the add call above, because that call
                // is what creates the option feature.
                IOptionFeatureManager optionManger = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
                  new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS));
                // Option edits in the base context are pushed back into the dimension through
                // UpdatePreCutTabsImageShiftValueInContext.
                optionManger.CurrentValueChanged += new EventHandler(this.OnPCTImageShiftOptionsFeature_CurrentValueChanged);

                // Adds the option to each special-page collection context whose dimension is
                // supported. Here AUTOMATIC is used as default and current, instead of a value
                // derived from the dimension.
                AddOptionFeatureToSpecialPageContextsFromDimensionFeature(
                  ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_MEDIA_INFEED_IMAGE_SHIFT_3_HOLE_PUNCH,
                  ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS,
                  values,
                    ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_AUTOMATIC,
                    ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_AUTOMATIC,
                  true,
                  false);

                // Hooks the option under both tab-media collection contexts, so edits there also
                // update their dimension.
                RegisterPctFeaturesForCurrentValueChangeNotifications(ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_SETUP_TAB_MEDIA_COLLECTION);
                RegisterPctFeaturesForCurrentValueChangeNotifications(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_TAB_MEDIA_COLLECTION);
            }

            else
            {
                // Fallback when the base dimension is unsupported: it checks for the dimension
                // only inside the exception-media collection context.
                dimensionManager = _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(
                    new FeatureIdentifierClr(
                    ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_EXCEPTION_MEDIA_COLLECTION,
                 ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_MEDIA_INFEED_IMAGE_SHIFT_3_HOLE_PUNCH));
                if (dimensionManager != null && dimensionManager.IsSupported())
                {

                    List<ObbeNo.DataModelIdsClr.ValueEnum> values = new List<ObbeNo.DataModelIdsClr.ValueEnum>
        {
          ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_AUTOMATIC,
          ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_LEFT_EDGE,
          ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_SPECIFY_VALUE_
        };

                    // Adds the option only in the exception collection context, with AUTOMATIC as
                    // default and current. No handler is attached here; per-item handlers are
                    // attached later by SpecialPagesCollectionChanged.
                    sourceDataIntegrator.AddOptionFeatureAsSupported(
                    new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_EXCEPTION_MEDIA_COLLECTION,
                        ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS),
                      values,
                        ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_AUTOMATIC,
                        ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_AUTOMATIC,
                      true,
                      false);
                }

            }

            // First runs the handler once with null notifications, which
            // SpecialPagesCollectionChanged treats as the initial pass and uses to sync the option
            // values of existing items. It then registers an observer so later collection changes
            // rerun it.
            if (featureManagerProvider.IsSupported(
              new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_EXCEPTION_MEDIA_COLLECTION)))
            {
                // The priority argument is ignored by OnExceptionsChanged; only the null
                // notification list matters here.
                OnExceptionsChanged(null, ObbeNo.ObserverEnumsClr.ObserverPriorityEnum.WU_BASIC_TEST_PRIORITY);
                _exceptionCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(
                  OnExceptionsChanged, new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_EXCEPTION_MEDIA_COLLECTION),
                    ObbeNo.ObserverEnumsClr.ObserverPriorityEnum.WU_BASIC_UI_PRIORITY);
            }
            // Same pattern as above, for the insert collection.
            if (featureManagerProvider.IsSupported(
              new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_INSERT_PAPER_COLLECTION)))
            {
                OnInsertsChanged(null, ObbeNo.ObserverEnumsClr.ObserverPriorityEnum.WU_BASIC_TEST_PRIORITY);
                _insertCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(
                  OnInsertsChanged,
                    new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_INSERT_PAPER_COLLECTION),
                    ObbeNo.ObserverEnumsClr.ObserverPriorityEnum.WU_BASIC_UI_PRIORITY);
            }

            return true;
        }

        /// <summary>
        /// Two-argument overload. In a non-job context, all three "unspecified" requests show the
        /// job-setting text. In a job context, only UNSPECIFIED_TYPE gets special text.
        /// UNSPECIFIED, UNSPECIFIED_COLOR and all other requests fall through to loading the
        /// request's base string. Every path returns true.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            if (stringData.Request == StringRequest.UNSPECIFIED ||
              stringData.Request == StringRequest.UNSPECIFIED_TYPE ||
              stringData.Request == StringRequest.UNSPECIFIED_COLOR)
            {
                if (_uiServices.GetContextTracker().IsNonJobContextForDisplayPurposes())
                {
                    // Non-job context
                    stringData.SetDisplayString(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_USE_JOB_SETTING"));
                    return true;
                }
                else
                {
                    // UNSPECIFIED_TYPE shows printer default on advanced paper models and
                    // auto-select otherwise.
                    if (stringData.Request == StringRequest.UNSPECIFIED_TYPE)
                    {
                        if (IsAdvancedPaperModel())
                        {
                            stringData.SetDisplayString(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTER_DEFAULT"));
                        }
                        else
                        {
                            stringData.SetDisplayString(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_AUTOSELECT"));
                        }
                        return true;
                    }
                }
            }

            // Default path: shows the request's own base string as loaded by the caller's manager.
            stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));

            return true;
        }

        /// <summary>
        /// Feature-aware overload. It handles the media weight summary, the "unspecified" family
        /// with a per-value string override for colour, and the preview-as wrapper for paper size.
        /// Anything not matched, including CUSTOM_MEDIA_WEIGHT outside the summary context, ends at
        /// the base-string fallback. Every path returns true.
        /// </summary>
        public bool UpdateDisplayString(
          StringRequestManager stringRequestManager,
          StringData stringData,
          FeatureIdentifierClr feature,
          ObbeNo.DataModelIdsClr.ValueEnum value,
          DisplayContext context)
        {
            if (stringData.Request == StringRequest.CUSTOM_MEDIA_WEIGHT)
            {
                if (context == DisplayContext.SUMMARY)
                {
                    IIntegerFeatureManager customGsmValue =
                      _uiServices.GetFeatureManagerProvider().GetIntegerFeatureManager(
              new FeatureIdentifierClr(
              ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES,
                        ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_SETUP_MEDIA_WEIGHT));
                    // If the weight feature is missing or unsupported, the display string is left
                    // unchanged, but the method still returns true.
                    if (customGsmValue != null && customGsmValue.IsSupported())
                    {
                        // The integer weight is converted to text and inserted into the GSM units
                        // resource format. For example, a value of 80 replaces the format's
                        // placeholder with "80".
                        string gsmValue = customGsmValue.GetCurrentValue().ToString();
                        string newDisplayString = string.Format(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_MEDIA_WEIGHT_UNITS_GSM"), gsmValue);
                        stringData.SetDisplayString(newDisplayString);
                    }

                    return true;
                }
            }
            else if (stringData.Request == StringRequest.UNSPECIFIED ||
              stringData.Request == StringRequest.UNSPECIFIED_TYPE ||
              stringData.Request == StringRequest.UNSPECIFIED_COLOR)
            {
                // A non-job context uses the same job-setting text as the two-argument overload.
                if (_uiServices.GetContextTracker().IsNonJobContextForDisplayPurposes())
                {
                    // Non-job context
                    stringData.SetDisplayString(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_USE_JOB_SETTING"));
                    return true;
                }
                else
                {
                    if (stringData.Request == StringRequest.UNSPECIFIED_TYPE ||
                      stringData.Request == StringRequest.UNSPECIFIED_COLOR)
                    {
                        // On an advanced paper model, both type and colour show printer default.
                        // Plain UNSPECIFIED skips this block and falls through to the base string.
                        if (IsAdvancedPaperModel())
                        {
                            stringData.SetDisplayString(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTER_DEFAULT"));
                        }
                        else if (stringData.Request == StringRequest.UNSPECIFIED_TYPE)
                        {
                            stringData.SetDisplayString(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_AUTOSELECT"));
                        }
                        else
                        {
                            // Colour on a non-advanced model: a string override is looked up by
                            // the feature's leaf enum and the value being displayed.
                            String sOverrideString = (String)_uiServices.GetStringOverrideUtility().GetStringOverride(feature.GetLeafFeatureEnumClr(), value, null);
                            if (sOverrideString != null)
                            {
                                String sTmp = (String)_uiServices.GetStringRequestManager().LoadString(sOverrideString, false);
                                // A null or empty loaded override falls back to the request's base
                                // string, so the display string is never set to empty text from
                                // this branch.
                                if ((sTmp != null) && (sTmp.Length > 0))
                                {
                                    stringData.SetDisplayString(sTmp);
                                    return true;
                                }
                            }
                            stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));
                        }

                        return true;
                    }
                }
            }
            else if (stringData.Request == StringRequest.ADD_PREVIEW_AS_TO_PAPER_SIZE)
            {
                // Temporarily relabels the request as FROM_DATA_MODEL so the manager fills in the
                // plain data-model text for this feature and value. The original request is
                // restored immediately afterwards, so the caller still sees
                // ADD_PREVIEW_AS_TO_PAPER_SIZE.
                StringRequest oldStringRequest = stringData.Request;
                stringData.Request = StringRequest.FROM_DATA_MODEL;
                stringRequestManager.UpdateDisplayString(stringData, feature, value, DisplayContext.UNSPECIFIED);
                stringData.Request = oldStringRequest;
                // Only output-size and original-size features get the preview-as wrapper around
                // the text just produced. Other features keep the plain data-model string.
                if (feature.GetLeafFeatureEnumClr() == ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_BASIC_OUTPUT ||
                  feature.GetLeafFeatureEnumClr() == ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_BASIC_ORIGINAL_SIZE)
                {
                    String sPreviewAsString = String.Format(_uiServices.GetStringRequestManager().GetStringFromTextResources("IDS_PREVIEW_AS_FILL_IN_STRING"), stringData.DisplayString);
                    stringData.SetDisplayString(sPreviewAsString);
                }

                return true;

            }

            stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));

            return true;
        }

        /// <summary>
        /// Runs when a media type option changes. It resolves the sender's context and updates that
        /// context's pre-cut sequence and tab sequence counts together.
        /// </summary>
        protected void MediaType_CurrentValueChanged(object sender, EventArgs e)
        {
            FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);
            IOptionFeatureManager mediaType = sender as IOptionFeatureManager;
            IIntegerFeatureManager preCutSequenceCount = _handlerUtility.GetIntegerFeatureInContext(
              new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_EXISTING_BANK), context);
            IIntegerFeatureManager tabSequenceCount = _handlerUtility.GetIntegerFeatureInContext(
              new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_ACCORDING_TO_SEQUENCE),
              context);

            // The two dependent updates are grouped between BeginMassSet and EndMassSet as one set
            // of model writes.
            _dataModelManager.GetTransactionServices().BeginMassSet();
            SetMediaTypeDefaultSetting(mediaType, preCutSequenceCount);
            UpdateSequenceCount(mediaType, tabSequenceCount);
            _dataModelManager.GetTransactionServices().EndMassSet();

        }

        /// <summary>
        /// For the five by-sequence media types, the pre-cut sequence count is marked specified.
        /// Any other type resets it to its default and marks it unspecified. Nothing happens when
        /// the media type is missing or unsupported, and a count already in the target state is
        /// left alone.
        /// </summary>
        protected void SetMediaTypeDefaultSetting(IOptionFeatureManager mediaType,
          IIntegerFeatureManager preCutSequence)
        {
            if (mediaType != null && mediaType.IsSupported())
            {
                ObbeNo.DataModelIdsClr.ValueEnum mediaTypeValue = mediaType.GetCurrentValue();
                if (mediaTypeValue == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_PLAIN ||
                  mediaTypeValue == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_LETTERHEAD ||
                  mediaTypeValue == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_COLOR ||
                  mediaTypeValue == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_PREPRINTED ||
                  mediaTypeValue == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_ARCHIVE)
                {
                    if (preCutSequence != null && preCutSequence.IsSupported() && !preCutSequence.IsSpecified())
                    {
                        preCutSequence.SetIsSpecified(true);
                    }
                }
                else
                {
                    if (preCutSequence != null && preCutSequence.IsSupported() && preCutSequence.IsSpecified())
                    {
                        // The default value is written before the specified flag is cleared, so
                        // the unspecified count holds its default.
                        preCutSequence.SetCurrentValue(preCutSequence.GetDefaultValue());
                        preCutSequence.SetIsSpecified(false);
                    }
                }
            }
        }

        /// <summary>
        /// CUSTOM_NAME media type marks the sequence count specified. Any other type clears the
        /// flag if it is set. Both managers must exist and be supported, or nothing changes.
        /// </summary>
        protected void UpdateSequenceCount(IOptionFeatureManager mediaTypeFeatureManager,
          IIntegerFeatureManager sequenceCountFeatureManager)
        {
            if (mediaTypeFeatureManager != null && mediaTypeFeatureManager.IsSupported() &&
              sequenceCountFeatureManager != null && sequenceCountFeatureManager.IsSupported())
            {
                if (mediaTypeFeatureManager.GetCurrentValue() ==
                  ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_CUSTOM_NAME)
                {
                    sequenceCountFeatureManager.SetIsSpecified(true);
                }
                else if (sequenceCountFeatureManager.IsSpecified())
                {
                    sequenceCountFeatureManager.SetIsSpecified(false);
                }
            }
        }

        /// <summary>
        /// Derives the location option from the image-shift dimension measured in micro-inches. A
        /// value of 0 gives AUTOMATIC, 1270 gives LEFT_EDGE, and any other value, such as 1000,
        /// gives SPECIFY_VALUE_. This is the inverse of UpdatePreCutTabsImageShiftValueInContext.
        /// </summary>
        protected ObbeNo.DataModelIdsClr.ValueEnum CalculatePreCutTabsImageShiftOptionsValueInContext(FeatureIdentifierClr context = null)
        {
            IDimensionFeatureManager preCutTabsImageShiftDimension = _handlerUtility.GetDimensionFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_MEDIA_INFEED_IMAGE_SHIFT_3_HOLE_PUNCH,
              context);

            DimensionClr imageShiftValue = preCutTabsImageShiftDimension.GetCurrentValue();
            // Converting to an integer in one unit lets values set in inches (0.0) and in
            // micro-inches (1270.0) be compared against the same constants.
            int preCutTabsImageShiftValue = imageShiftValue.GetValue(DimensionClr.UnitsEnumClr.MEASUREMENT_UNITS_MICRO_INCH).GetIntValue();
            if (preCutTabsImageShiftValue == 0)
            {
                return ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_AUTOMATIC;
            }
            else if (preCutTabsImageShiftValue == 1270)
            {
                return ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_LEFT_EDGE;
            }

            return ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_SPECIFY_VALUE_;
        }


        /// <summary>
        /// Writes the option value derived from the dimension in the same context. With a null
        /// context, the lookup resolves the base features.
        /// </summary>
        protected void UpdatePreCutTabsImageShiftOptionsValueInContext(FeatureIdentifierClr context = null)
        {
            IOptionFeatureManager optionManager = _handlerUtility.GetOptionFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS,
              context);

            optionManager.SetCurrentValue(CalculatePreCutTabsImageShiftOptionsValueInContext(context));
        }

        /// <summary>
        /// Pushes the location option into the dimension. AUTOMATIC writes 0 and LEFT_EDGE writes
        /// 1270 micro-inches, which map straight back to the same options in
        /// CalculatePreCutTabsImageShiftOptionsValueInContext.
        /// </summary>
        protected void UpdatePreCutTabsImageShiftValueInContext(FeatureIdentifierClr context = null)
        {
            IDimensionFeatureManager dimensionManager = _handlerUtility.GetDimensionFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_MEDIA_INFEED_IMAGE_SHIFT_3_HOLE_PUNCH,
              context);

            IOptionFeatureManager optionManager = _handlerUtility.GetOptionFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS,
              context);
            switch (optionManager.GetCurrentValue())
            {
                case ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_AUTOMATIC:
                    dimensionManager.SetCurrentValue(new DimensionClr(0.0, DimensionClr.UnitsEnumClr.MEASUREMENT_UNITS_INCHES));
                    break;
                case ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_LEFT_EDGE:
                    dimensionManager.SetCurrentValue(new DimensionClr(1270.0, DimensionClr.UnitsEnumClr.MEASUREMENT_UNITS_MICRO_INCH));
                    break;
                case ObbeNo.DataModelIdsClr.ValueEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS_SPECIFY_VALUE_:
                    // SPECIFY_VALUE_ keeps whatever shift is already stored and only marks it
                    // specified, so the user's value can then be edited. Any other option value
                    // changes nothing.
                    dimensionManager.SetIsSpecified(true);
                    break;
            }
        }

        /// <summary>
        /// The sender is the option manager of one context, so only that context's dimension is
        /// updated.
        /// </summary>
        protected void OnPCTImageShiftOptionsFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            UpdatePreCutTabsImageShiftValueInContext(_handlerUtility.GetContextFromSenderObject(sender));
        }

        /// <summary>
        /// Observer callbacks for the two collections. The priority is ignored, and the
        /// notification list is passed on only to tell the initial pass apart from later changes.
        /// </summary>
        protected void OnExceptionsChanged(IList<FeatureChangeNotificationClr> notifications,
          ObbeNo.ObserverEnumsClr.ObserverPriorityEnum priority)
        {
            SpecialPagesCollectionChanged(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_EXCEPTION_MEDIA_COLLECTION, notifications);
        }

        protected void OnInsertsChanged(IList<FeatureChangeNotificationClr> notifications,
          ObbeNo.ObserverEnumsClr.ObserverPriorityEnum priority)
        {
            SpecialPagesCollectionChanged(ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_INSERT_PAPER_COLLECTION, notifications);
        }

        /// <summary>
        /// Walks every item of the given special-page collection and attaches per-item handlers for
        /// location, sequence, tab bank, media order count and select-by-tray. Location options are
        /// also synced from their dimensions, but only on the initial pass.
        /// </summary>
        protected void SpecialPagesCollectionChanged(ObbeNo.DataModelIdsClr.FeatureEnum collectionFeature,
          IList<FeatureChangeNotificationClr> notifications)
        {
            // Null notifications mean the initial pass from IntegrateSourceData. Observer calls
            // carry a list, so they skip the option sync.
            bool baseCollection = (notifications == null);
            FeatureIdentifierClr collectionIdentifier = new FeatureIdentifierClr(collectionFeature);

            // Get the number of exception contexts...
            uint numberOfExceptions = 0;
            // The list reference is disposed as soon as the item count has been read.
            using (ListOfValuesRefClr exceptionMedia = _dataModelManager.GetManagedDataModelManager().
              GetManagedFeatureRef(collectionIdentifier) as ListOfValuesRefClr)
            {
                numberOfExceptions = exceptionMedia.GetNumberOfListOfValuesItems();
            }

            // Item contexts are addressed by collection and index. For example, a collection of 2
            // items gives contexts (collection, 0) and (collection, 1). An empty collection
            // attaches nothing.
            for (uint i = 0; i < numberOfExceptions; i++)
            {
                FeatureIdentifierClr specialPageContext = new FeatureIdentifierClr(collectionFeature, i);

                IDimensionFeatureManager dimensionManager = _handlerUtility.GetDimensionFeatureInContext(
                 ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_MEDIA_INFEED_IMAGE_SHIFT_3_HOLE_PUNCH,
                specialPageContext);

                if (dimensionManager != null && dimensionManager.IsSupported())
                {
                    IOptionFeatureManager optionManager = _handlerUtility.GetOptionFeatureInContext(
                    ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS,
                    specialPageContext);


                    if (optionManager != null)
                    {
                        optionManager.CurrentValueChanged += new EventHandler(this.OnPCTImageShiftOptionsFeature_CurrentValueChanged);
                        // Only the initial pass overwrites the option from the dimension value.
                        // Later passes leave the user's option choices in place.
                        if (baseCollection)
                        {
                            // Handle base collections...
                            UpdatePreCutTabsImageShiftOptionsValueInContext(specialPageContext);
                        }
                    }
                }

                // These four registrations run for every item, whether or not the image-shift
                // dimension is supported there.
                RegisterSequenceFeaturesForCurrentValueChangeNotifications(specialPageContext);
                RegisterTabBankFeaturesForCurrentValueChangeNotifications(specialPageContext);
                RegisterMediaOrderCountFeaturesForCurrentValueChangeNotifications(specialPageContext);
                RegisterSelectByTrayFeaturesForCurrentValueChangeNotifications(specialPageContext);
            }
        }

        /// <summary>
        /// Hooks the location option under one cover collection context. It is skipped when the
        /// option is missing or unsupported in that collection.
        /// </summary>
        protected void RegisterPctFeaturesForCurrentValueChangeNotifications(ObbeNo.DataModelIdsClr.FeatureEnum coverFeature)
        {
            IOptionFeatureManager optionInterface = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
              new FeatureIdentifierClr(coverFeature, ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_MEDIA_LOCATION_OF_PRECUT_TABS));
            if (optionInterface != null && optionInterface.IsSupported())
            {
                optionInterface.CurrentValueChanged += new EventHandler(this.OnPCTImageShiftOptionsFeature_CurrentValueChanged);
            }
        }

        private void OnPctImageShiftFeatureCurrentValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Attaches the media-type handler in the given context, then applies the same
        /// sequence-count normalisation once straight away. This is grouped between BeginMassSet
        /// and EndMassSet, just as MediaType_CurrentValueChanged does for later changes.
        /// </summary>
        protected void RegisterSequenceFeaturesForCurrentValueChangeNotifications(FeatureIdentifierClr context)
        {
            IOptionFeatureManager mediaType = _handlerUtility.GetOptionFeatureInContext(
              new FeatureIdentifierClr(
              ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES,
                ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_COMMON_INPUT_TYPE_NAME),
              context);
            if (mediaType != null && mediaType.IsSupported())
            {
                mediaType.CurrentValueChanged += new EventHandler(this.MediaType_CurrentValueChanged);

                IIntegerFeatureManager preCutSequenceCount = _handlerUtility.GetIntegerFeatureInContext(
                  new FeatureIdentifierClr(
                  ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES,
                    ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_EXISTING_BANK),
                  context);
                IIntegerFeatureManager tabSequenceCount = _handlerUtility.GetIntegerFeatureInContext(
                  new FeatureIdentifierClr(
                  ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES,
                    ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_ACCORDING_TO_SEQUENCE),
                  context);

                _dataModelManager.GetTransactionServices().BeginMassSet();
                SetMediaTypeDefaultSetting(mediaType, preCutSequenceCount);
                UpdateSequenceCount(mediaType, tabSequenceCount);
                _dataModelManager.GetTransactionServices().EndMassSet();
            }
        }

        /// <summary>
        /// For each of the four collection contexts, adds the option feature only where the test
        /// dimension feature is supported there. The caller's values, default, current and flags
        /// are passed through unchanged.
        /// </summary>
        protected void AddOptionFeatureToSpecialPageContextsFromDimensionFeature(
          ObbeNo.DataModelIdsClr.FeatureEnum eTestFeature,
          ObbeNo.DataModelIdsClr.FeatureEnum eUIFeature,
          List<ObbeNo.DataModelIdsClr.ValueEnum> values,
          ObbeNo.DataModelIdsClr.ValueEnum defaultValue,
          ObbeNo.DataModelIdsClr.ValueEnum currentValue,
          bool isRequired,
          bool initialValueIsCurrentValue)
        {
            List<ObbeNo.DataModelIdsClr.FeatureEnum> specialFeatures = new List<ObbeNo.DataModelIdsClr.FeatureEnum>
      {
        ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_INSERT_PAPER_COLLECTION,
        ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_EXCEPTION_MEDIA_COLLECTION,
        ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_TAB_MEDIA_COLLECTION,
        ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_SETUP_TAB_MEDIA_COLLECTION
      };

            foreach (ObbeNo.DataModelIdsClr.FeatureEnum specialFeature in specialFeatures)
            {
                FeatureIdentifierClr context = new FeatureIdentifierClr(specialFeature);
                IDimensionFeatureManager testFeature = _handlerUtility.GetDimensionFeatureInContext(
                  eTestFeature,
                  context);
                if (testFeature != null && testFeature.IsSupported())
                {
                    _handlerUtility.AddOptionFeatureAsSupported(
                      eUIFeature, context, values, defaultValue, currentValue, isRequired, initialValueIsCurrentValue);
                }
            }
        }

        /// <summary>
        /// Like the dimension variant, but it checks an integer feature across eight contexts. It
        /// also requires that integer to have a usable range, derives the option value from the
        /// current tab bank, and hooks the bank and option change handlers.
        /// </summary>
        protected void AddOptionFeatureToSpecialPageContextsFromIntegerFeature(
            FeatureIdentifierClr testFeature,
          ObbeNo.DataModelIdsClr.FeatureEnum eUIFeature,
          List<ObbeNo.DataModelIdsClr.ValueEnum> values,
          ObbeNo.DataModelIdsClr.ValueEnum defaultValue,
          ObbeNo.DataModelIdsClr.ValueEnum currentValue,
          bool isRequired,
          bool initialValueIsCurrentValue)
        {
            List<ObbeNo.DataModelIdsClr.FeatureEnum> specialFeatures = new List<ObbeNo.DataModelIdsClr.FeatureEnum>
      {
        ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_INSERT_PAPER_COLLECTION,
        ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_AUTO_SELECT_EXCEPTION_MEDIA_COLLECTION,
        ObbeNo.DataModelIdsClr.FeatureEnum.JOB_SETUP_TAB_MEDIA_COLLECTION,
        ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_SETUP_TAB_MEDIA_COLLECTION,
        ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_SETUP_MEDIA_COLLECTION,
        ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_SETUP_GROUP_SHEETS,
        ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_SETUP_PROCESSING,
        ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_SETTINGS,
      };

            foreach (ObbeNo.DataModelIdsClr.FeatureEnum specialFeature in specialFeatures)
            {
                FeatureIdentifierClr context = new FeatureIdentifierClr(specialFeature);
                IIntegerFeatureManager integerManager = _handlerUtility.GetIntegerFeatureInContext(
                  testFeature,
                  context);
                if (integerManager != null && integerManager.IsSupported() && HasSufficientValues(integerManager))
                {
                    // The defaultValue and currentValue parameters are overwritten here by the
                    // value derived from the existing bank in this context. For example, a bank of
                    // 4 gives BY_SEQUENCE_IN_THE_EXISTING_BANK_ as both, so the caller's values
                    // are not used.
                    defaultValue = currentValue = CalculateTabBankOptionsValueInContext(context);
                    _handlerUtility.AddOptionFeatureAsSupported(
                      eUIFeature, context, values, defaultValue, currentValue, isRequired, initialValueIsCurrentValue);

                    IOptionFeatureManager mediaTypeInContext = _handlerUtility.GetOptionFeatureInContext(
                     new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES,
                       ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_COMMON_INPUT_TYPE_NAME),
                        context);

                    // For by-sequence media types, the media-order option is synced from the bank
                    // index right away.
                    if (mediaTypeInContext.GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_PLAIN ||
                        mediaTypeInContext.GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_LETTERHEAD ||
                        mediaTypeInContext.GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_COLOR ||
                        mediaTypeInContext.GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_PREPRINTED ||
                        mediaTypeInContext.GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_ARCHIVE)
                    {
                        // Appends PRODUCT_INPUT_CHOICES so the paper drawer and bank lookups in
                        // CalculateMediaOrderCountValueInContext resolve under the input choices
                        // of this context.
                        FeatureIdentifierClr contextFullFeature = new FeatureIdentifierClr(context,
                     new FeatureIdentifierClr((ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES)));

                        CalculateMediaOrderCountValueInContext(contextFullFeature);
                    }

                    RegisterTabBankFeaturesForCurrentValueChangeNotifications(context);
                    RegisterMediaOrderCountFeaturesForCurrentValueChangeNotifications(context);


                }
            }
        }

        /// <summary>
        /// Compares the two values returned by GetCapabilities. For example, (3, 3) gives false and
        /// (3, 8) gives true.
        /// </summary>
        private bool HasSufficientValues(IIntegerFeatureManager featureManagerInContext)
        {
            var capabilities = featureManagerInContext.GetCapabilities();
            
            return (capabilities.Item1 != capabilities.Item2);
        }

        /// <summary>
        /// True when any manager exists for the variable-size-support feature, whether or not it is
        /// supported. This decides between printer default and auto-select texts. It relies on
        /// _featureManagerProvider being set in IntegrateSourceData.
        /// </summary>
        protected bool IsAdvancedPaperModel()
        {
            return (_featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(
                                    ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES,
                                    ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_CAPABILITY_VARIABLE_SIZE_SUPPORT)) != null);
        }

        /// <summary>
        /// Maps the existing-bank integer to an option value: 3, 4, 5 and 8 have their own values,
        /// and anything else, such as 6, gives SPECIFY_VALUE_.
        /// </summary>
        protected ObbeNo.DataModelIdsClr.ValueEnum CalculateTabBankOptionsValueInContext(FeatureIdentifierClr context = null)
        {
            FeatureIdentifierClr fullContext = (context == null ?
                new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES) :
               new FeatureIdentifierClr(context,
               new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES)));

            IIntegerFeatureManager tabBankValue = _handlerUtility.GetIntegerFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_EXISTING_BANK,
              fullContext);

            switch (tabBankValue.GetCurrentValue())
            {
                case 3:
                    return ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_ACCORDING_TO_SEQUENCE_;
                case 4:
                    return ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_IN_THE_EXISTING_BANK_;
                case 5:
                    return ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_IN_THE_NEXT_BANK_;
                case 8:
                    return ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_VIRTUAL_;
            }

            return ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_SPECIFY_VALUE_;
        }

        /// <summary>
        /// Sets the media-order option of the context's top-level collection from a bank index. The
        /// index comes from this context when the paper drawer is specified there, and from the
        /// base PRODUCT_INPUT_CHOICES otherwise. An unspecified index clears the option instead of
        /// setting a value.
        /// </summary>
        protected void CalculateMediaOrderCountValueInContext(FeatureIdentifierClr context = null)
        {
            // The option lives at the top context feature only. For example, an item context
            // inside JOB_SETUP_TAB_MEDIA_COLLECTION resolves the option directly under that
            // collection.
            ObbeNo.DataModelIdsClr.FeatureEnum topContext = context.GetTopContextFeatureEnum();
            IOptionFeatureManager option = _handlerUtility.GetOptionFeatureInContext(
             ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_PRODUCT_INPUT_CHOICES,
              new FeatureIdentifierClr(topContext));
            IOptionFeatureManager paperDrawer = _handlerUtility.GetOptionFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_COMMON_INPUT_TYPE_NAME, context);
            IIntegerFeatureManager paperIndex = null;

            // An unspecified drawer in this context means the base-level bank index is used in
            // place of the context's own.
            if (!paperDrawer.IsSpecified())
            {
                var fullecontext = new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES);
                paperIndex = _handlerUtility.GetIntegerFeatureInContext(
                ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_EXISTING_BANK, fullecontext);
            }
            else
            {
                paperIndex = _handlerUtility.GetIntegerFeatureInContext(
                  ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_EXISTING_BANK,
                  context);
            }

            if (!paperIndex.IsSpecified())
            {
                option.SetIsSpecified(false);
                return;
            }

            // Same mapping as CalculateTabBankOptionsValueInContext. For example, 5 sets
            // IN_THE_NEXT_BANK_, and 7 falls to the default case and sets SPECIFY_VALUE_.
            switch (paperIndex.GetCurrentValue())
            {
                case 3:
                    option.SetCurrentValue(ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_ACCORDING_TO_SEQUENCE_);
                    break;
                case 4:
                    option.SetCurrentValue(ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_IN_THE_EXISTING_BANK_);
                    break;
                case 5:
                    option.SetCurrentValue(ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_IN_THE_NEXT_BANK_);
                    break;
                case 8:
                    option.SetCurrentValue(ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_VIRTUAL_);
                    break;
                default:
                    option.SetCurrentValue(ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_SPECIFY_VALUE_);
                    break;
            }
        }


        /// <summary>
        /// Registered on the media-order option by
        /// RegisterTabBankFeaturesForCurrentValueChangeNotifications, so an option edit writes the
        /// bank index.
        /// </summary>
        protected void OnTabBankFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            UpdateMediaOrderCountValueInContext(_handlerUtility.GetContextFromSenderObject(sender));
        }

        /// <summary>
        /// Registered on the existing-bank integer by
        /// RegisterMediaOrderCountFeaturesForCurrentValueChangeNotifications, so a bank edit
        /// rewrites the option.
        /// </summary>
        protected void OnMediaOrderCountFeature_CurrentValueChanged(object sender, EventArgs e)
        {
            CalculateMediaOrderCountValueInContext(_handlerUtility.GetContextFromSenderObject(sender));
        }

        /// <summary>
        /// The reverse of CalculateMediaOrderCountValueInContext: it writes the bank index from the
        /// option. This happens only when the paper drawer is specified in the context.
        /// </summary>
        protected void UpdateMediaOrderCountValueInContext(FeatureIdentifierClr context = null)
        {
            IOptionFeatureManager option = _handlerUtility.GetOptionFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_PRODUCT_INPUT_CHOICES,
              context);
            FeatureIdentifierClr fullContext = (context == null ?
                new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES) :
                new FeatureIdentifierClr(context,
                new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES)));

            IIntegerFeatureManager paperIndex = _handlerUtility.GetIntegerFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_EXISTING_BANK,
              fullContext);
            IOptionFeatureManager paperDrawer = _handlerUtility.GetOptionFeatureInContext(
             ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_COMMON_INPUT_TYPE_NAME, fullContext);

            if (paperDrawer.IsSpecified())
            {
                // SPECIFY_VALUE_ and any unlisted value leave the bank index unchanged, so the
                // user can enter their own number.
                switch (option.GetCurrentValue())
                {
                    case ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_ACCORDING_TO_SEQUENCE_:
                        paperIndex.SetCurrentValue(3);
                        break;
                    case ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_IN_THE_EXISTING_BANK_:
                        paperIndex.SetCurrentValue(4);
                        break;
                    case ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_IN_THE_NEXT_BANK_:
                        paperIndex.SetCurrentValue(5);
                        break;
                    case ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_INPUT_CHOICES_BY_SEQUENCE_VIRTUAL_:
                        paperIndex.SetCurrentValue(8);
                        break;
                }

            }
        }

        /// <summary>
        /// Hooks the media-order option in the given context. It is skipped when the option is
        /// missing or unsupported.
        /// </summary>
        protected void RegisterTabBankFeaturesForCurrentValueChangeNotifications(FeatureIdentifierClr context)
        {
            IOptionFeatureManager mediaOrderCount = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
              new FeatureIdentifierClr(context, new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.WORKFLOW_COVER_PRODUCT_INPUT_CHOICES)));

            if (mediaOrderCount != null && mediaOrderCount.IsSupported())
            {
                mediaOrderCount.CurrentValueChanged += new EventHandler(this.OnTabBankFeature_CurrentValueChanged);
            }
        }

        /// <summary>
        /// Hooks the existing-bank integer under context plus PRODUCT_INPUT_CHOICES, or the base
        /// PRODUCT_INPUT_CHOICES when the context is null.
        /// </summary>
        protected void RegisterMediaOrderCountFeaturesForCurrentValueChangeNotifications(FeatureIdentifierClr context)
        {
            FeatureIdentifierClr fullContext = (context == null ?
                new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES) :
               new FeatureIdentifierClr(context,
               new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES)));

            IIntegerFeatureManager tab = _handlerUtility.GetIntegerFeatureInContext(
              ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES_EXISTING_BANK, fullContext);

            if (tab != null && tab.IsSupported())
            {
                tab.CurrentValueChanged += new EventHandler(this.OnMediaOrderCountFeature_CurrentValueChanged);
            }
        }

        /// <summary>
        /// Hooks the auto-select-paper override option in the given context. It is skipped when the
        /// option is missing or unsupported.
        /// </summary>
        protected void RegisterSelectByTrayFeaturesForCurrentValueChangeNotifications(FeatureIdentifierClr context)
        {
            IOptionFeatureManager mediaOrderCount = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(
              new FeatureIdentifierClr(context, new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_COMMON_FINISHING_PRODUCT_INPUT_1RST_DETAILS_OVERRIDE_AUTO_SELECT_PAPER)));

            if (mediaOrderCount != null && mediaOrderCount.IsSupported())
            {
                mediaOrderCount.CurrentValueChanged += new EventHandler(this.OnSelectByTrayFeatureCurrentValueChanged);
            }
        }

        /// <summary>
        /// Runs when the override option changes. Choosing INPUT_TRAY_SELECT_BY_TRAY resets the
        /// source option in the same context to AUTO, but only if that source is explicitly
        /// specified. Any other value, or an unspecified source, leaves the source as it is.
        /// </summary>
        private void OnSelectByTrayFeatureCurrentValueChanged(object sender, EventArgs e)
        {
            IOptionFeatureManager optionFeatureManager = sender as IOptionFeatureManager;
            if ((optionFeatureManager!= null) && 
                (optionFeatureManager.GetCurrentValue() == ObbeNo.DataModelIdsClr.ValueEnum.INPUT_TRAY_SELECT_BY_TRAY))
            {
                FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);

                FeatureIdentifierClr fullContext = (context == null ?
                    new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES) :
                   new FeatureIdentifierClr(context,
                   new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_INPUT_CHOICES)));

                IOptionFeatureManager autoPaperOption = _handlerUtility.GetOptionFeatureInContext(
                ObbeNo.DataModelIdsClr.FeatureEnum.PRODUCT_COMMON_SOURCE, fullContext);
                if ((autoPaperOption != null) && (autoPaperOption.IsSpecified()))
                {
                    autoPaperOption.SetCurrentValue(ObbeNo.DataModelIdsClr.ValueEnum.PRODUCT_COMMON_SOURCE_AUTO);
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes only the observers that IntegrateSourceData actually registered.
        /// </summary>
        public void Dispose()
        {
            if (_exceptionCollectionObserver != null)
            {
                _exceptionCollectionObserver.Dispose();
            }
            if (_insertCollectionObserver != null)
            {
                _insertCollectionObserver.Dispose();
            }
        }

        #endregion
    }
}
