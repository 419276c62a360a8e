/*
 * Keeps a job's image-shift, image-options-type and rendering-intent features consistent with each
 * other in the feature model, for the main job and for each job exception. The constructor only
 * registers the handler with the dialog, image-request, string-request and changed-settings
 * services. IntegrateSourceData must run next: it builds the shared _handlerUtility, adds the
 * derived features and subscribes the change handlers. Those handlers copy first-side shifts to
 * the second side, reshape the shift dimensions when the Yes/No option or duplex changes, and keep
 * the text, picture and graphics intents in step. Exception entries get the same wiring through
 * OnExceptionsChanged, which runs once directly and then from a data-model observer that Dispose
 * releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.Data;
using System.Windows.Controls;
using System.Windows;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUIServices.ViewModel.Data;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using CoreInterop;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
	/// <summary>
	/// All feature values live in the feature managers, which are looked up again on each call. The
	/// only state held here is the services, the utility built at integration and the observer
	/// handle.
	/// </summary>
	[CLSCompliant(false)]
	public class ImageOptionsHandler : IUIHandler, IVDDialogListener, IImageRequestHandler, IStringRequestHandler, IFeatureSetChangedDeterminer
    {
            /// <summary>
            /// Set once in the constructor and used to reach the main feature manager provider and
            /// the dialog, image, string and context services.
            /// </summary>
            IVDUIServices _uiServices;
            ISourceDataIntegrator mySourceDataIntegrator;
            /// <summary>
            /// Null until IntegrateSourceData creates it. Every change handler, IsDuplexSet and
            /// AddSameObjectRenderingFeature call through it, so none of them may run before
            /// integration.
            /// </summary>
            UIHandlerUtility _handlerUtility;
            /// <summary>
            /// Used to count the job exception entries and to register the observer on the
            /// exception collection.
            /// </summary>
            IDataModelManager _dataModelManager;
            /// <summary>
            /// Set only when the second-side right shift is supported in the exception-collection
            /// context. It stays null otherwise, which Dispose checks for.
            /// </summary>
            FeatureChangeObserverClr _exceptionCollectionObserver;

            /// <summary>
            /// Touches no feature managers, because the utility they are reached through does not
            /// exist until IntegrateSourceData runs.
            /// </summary>
            public ImageOptionsHandler(IVDUIServices uiServices, IDataModelManager dataModelManager)
            {
                _uiServices = uiServices;
                _dataModelManager = dataModelManager;

                _uiServices.GetDialogManager().AddDialogListener("trapping-on-dialog", this);
                _uiServices.GetDialogManager().AddDialogListener("image-shift-on-dialog", this);
                _uiServices.GetDialogManager().AddDialogListener("clear-dry-ink-on-dialog", this);
                _uiServices.GetDialogManager().AddDialogListener("white-coat-dialog", this);
                _uiServices.GetImageRequestManager().RegisterImageRequestHandler(ImageRequest.COLOR_MONO, this);
                _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.JOB_OR_PAGE_SETTINGS, this);

                // IsFeatureSetChanged is asked about the color-correction feature set through this
                // registration.
                _uiServices.GetChangedSettingsUtility().AddFeatureSetChangedDeterminer(Obrefen.Printers.Extensions.Common.Model.FeatureSetEnum.FS_COLOR_CORRECTION, this);
            }


            /// <summary>
            /// Never blocks the OK action.
            /// </summary>
            public bool OnOk()
            {
                return true;
            }

            /// <summary>
            /// Derives a Yes, No or NotSpecified value for the image-shift option from the shift
            /// dimensions in a context, where null means the main job. For a simplex job with top
            /// specified as 0.0 and left specified as 1.5, the result is Yes. If both are 0.0 the
            /// result is No, and if either is unspecified the result is NotSpecified.
            /// </summary>
            private ValueEnum GetCurrentImageShiftValueInContext(FeatureIdentifierClr context)
            {
                IDimensionFeatureManager secondSideImageShiftRightFeatureManager = GetDimensionFeatureManagerInContext(FeatureEnum.SecondSideImageShiftRightDim, context);
                // Support for the second-side right shift decides for the whole group. The other
                // three managers are fetched only after this check passes.
                if (secondSideImageShiftRightFeatureManager.IsSupported())
                {
                    IDimensionFeatureManager imageShiftTopFeatureManager = GetDimensionFeatureManagerInContext(FeatureEnum.ImageShiftTopDim, context);
                    IDimensionFeatureManager secondSideImageShiftBottomFeatureManager = GetDimensionFeatureManagerInContext(FeatureEnum.SecondSideImageShiftBottomDim, context);
                    IDimensionFeatureManager imageShiftLeftFeatureManager = GetDimensionFeatureManagerInContext(FeatureEnum.ImageShiftLeftDim, context);

                    // IsDuplexSet falls back to the main job when an exception context leaves
                    // duplex NotSpecified.
                    bool bDuplexJob = IsDuplexSet(context);

                    if (bDuplexJob == true)
                    {
                        // A duplex job needs all four dimensions specified; one unspecified side
                        // is enough to make the result NotSpecified.
                        if (imageShiftTopFeatureManager.IsSpecified() == true &&
                            imageShiftLeftFeatureManager.IsSpecified() == true &&
                            secondSideImageShiftBottomFeatureManager.IsSpecified() == true &&
                            secondSideImageShiftRightFeatureManager.IsSpecified() == true)
                        {
                            // The comparison is exact, so any nonzero value counts as a shift. For
                            // example, the values 0, 0, 0 and -0.5 give Yes, while four zeros give
                            // No.
                            if (imageShiftTopFeatureManager.GetCurrentValue().GetValue().GetDoubleValue() != 0.0 ||
                                imageShiftLeftFeatureManager.GetCurrentValue().GetValue().GetDoubleValue() != 0.0 ||
                                secondSideImageShiftBottomFeatureManager.GetCurrentValue().GetValue().GetDoubleValue() != 0.0 ||
                                secondSideImageShiftRightFeatureManager.GetCurrentValue().GetValue().GetDoubleValue() != 0.0)
                            {
                                return ValueEnum.Yes;
                            }
                            else
                            {
                                return ValueEnum.No;
                            }
                        }
                        else
                        {
                            return ValueEnum.NotSpecified;
                        }
                    }
                    else
                    {
                        // In simplex the second-side dimensions are not consulted at all, even
                        // when they hold nonzero values.
                        if (imageShiftTopFeatureManager.IsSpecified() == true && imageShiftLeftFeatureManager.IsSpecified() == true)
                        {
                            if (imageShiftTopFeatureManager.GetCurrentValue().GetValue().GetDoubleValue() != 0.0 || imageShiftLeftFeatureManager.GetCurrentValue().GetValue().GetDoubleValue() != 0.0)
                            {
                                return ValueEnum.Yes;
                            }
                            else
                            {
                                return ValueEnum.No;
                            }
                        }
                        else
                        {
                            return ValueEnum.NotSpecified;
                        }
                    }
                }
                else
                {
                    // With no second-side right shift support, the option is reported as
                    // NotSpecified whatever the first-side values are.
                    return ValueEnum.NotSpecified;
                }
            }

            /// <summary>
            /// Copies the first-side top and left shifts into the second-side bottom and right
            /// shifts, as the chosen ImageShiftDirection dictates. It is raised by changes to the
            /// direction or to the first-side dimensions. The context comes from the sender, so the
            /// same handler serves the main job and every exception entry.
            /// </summary>
            private void OnImageShiftValueChanged(object sender, EventArgs e)
            {
                FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);

                // Support for duplex is checked on the main provider, but the value read next
                // comes from the sender's context.
                if(_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.Duplex)))
                {
                    IOptionFeatureManager duplexManager = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.Duplex, context);
                    var duplexValue = duplexManager.GetCurrentValue();
                    // The context's own duplex value decides here, with no fallback to the main
                    // job as in IsDuplexSet. A value of None leaves the second side untouched.
                    if (duplexValue != ValueEnum.None)
                    {
                        IOptionFeatureManager imageShiftDirectionManager = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.ImageShiftDirection, context);
                        var imageShiftDirValue = imageShiftDirectionManager.GetCurrentValue();
                        // Each case does the following. A1 copies nothing. A2 negates both. B1
                        // negates top into bottom only. B2 negates top and copies left unchanged.
                        // C1 copies both unchanged. C2 negates left only. D1 negates left and
                        // copies top. D2 copies top only. E1 copies left only. Any other value
                        // changes nothing.
                        switch (imageShiftDirValue)
                        {
                            case ValueEnum.ImageShiftDirection_A1:
                                break;
                            case ValueEnum.ImageShiftDirection_A2:
                                // The top value is sign-reversed and written as the second-side
                                // bottom; a top of 2.0 gives a bottom of -2.0. Only direction and
                                // the first-side dimensions are subscribed to this handler, so
                                // writing second-side values does not re-enter it.
                                DimensionClr imageShiftTop = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).GetCurrentValue();
                                imageShiftTop.ReverseSign();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetCurrentValue(imageShiftTop);
                                DimensionClr imageShiftLeft = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).GetCurrentValue();
                                imageShiftLeft.ReverseSign();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetCurrentValue(imageShiftLeft);
                                break;
                            case ValueEnum.ImageShiftDirection_B1:
                                imageShiftTop = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).GetCurrentValue();
                                imageShiftTop.ReverseSign();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetCurrentValue(imageShiftTop);
                                break;
                            case ValueEnum.ImageShiftDirection_B2:
                                imageShiftTop = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).GetCurrentValue();
                                imageShiftTop.ReverseSign();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetCurrentValue(imageShiftTop);
                                imageShiftLeft = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).GetCurrentValue();
                                // In B2 the left value is written without ReverseSign, unlike the
                                // top value above it.
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetCurrentValue(imageShiftLeft);
                                break;
                            case ValueEnum.ImageShiftDirection_C1:
                                imageShiftTop = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).GetCurrentValue();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetCurrentValue(imageShiftTop);
                                imageShiftLeft = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).GetCurrentValue();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetCurrentValue(imageShiftLeft);
                                break;
                            case ValueEnum.ImageShiftDirection_C2:
                                imageShiftLeft = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).GetCurrentValue();
                                imageShiftLeft.ReverseSign();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetCurrentValue(imageShiftLeft);
                                break;
                            case ValueEnum.ImageShiftDirection_D1:
                                imageShiftLeft = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).GetCurrentValue();
                                imageShiftLeft.ReverseSign();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetCurrentValue(imageShiftLeft);
                                imageShiftTop = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).GetCurrentValue();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetCurrentValue(imageShiftTop);
                                break;
                            case ValueEnum.ImageShiftDirection_D2:
                                imageShiftTop = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).GetCurrentValue();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetCurrentValue(imageShiftTop);
                                break;
                            case ValueEnum.ImageShiftDirection_E1:
                                imageShiftLeft = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).GetCurrentValue();
                                _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetCurrentValue(imageShiftLeft);
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// Reports whether a context counts as duplex. It gives false when duplex is
            /// unsupported, and true for any duplex value other than None, including NotSpecified
            /// in the main job. An exception whose duplex is NotSpecified inherits the main job's
            /// answer: if the main duplex is anything but None, the exception counts as duplex.
            /// </summary>
            private bool IsDuplexSet(FeatureIdentifierClr context)
            {
                bool bDuplexJob = false;
                if (!_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.Duplex)))
                {
                    return bDuplexJob;
                }

                ValueEnum duplexValue0 = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.Duplex, context).GetCurrentValue();

                // The fallback applies only to a non-null context. For the main job, NotSpecified
                // is compared directly and yields true.
                if (context != null && duplexValue0 == ValueEnum.NotSpecified)
                {
                    ValueEnum duplexValueMain = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.Duplex, null).GetCurrentValue();
                    bDuplexJob = (duplexValueMain != ValueEnum.None);
                }
                else
                {
                    bDuplexJob = (duplexValue0 != ValueEnum.None);
                }
                return bDuplexJob;
            }


            /// <summary>
            /// Reshapes the four shift dimensions to match the Yes/No image-shift option. It is
            /// raised by the option itself and by duplex changes, so the second side's state
            /// follows duplex. Values outside NotSpecified, No and Yes fall through with no change.
            /// </summary>
            void ImageShiftOptionFeature_CurrentValueChanged(object sender, EventArgs e)
            {
                FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);
                IOptionFeatureManager imageShiftOptionFeatureManager = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.ImageShiftOptions, context);
                bool bDuplexJob = IsDuplexSet(context);

                switch (imageShiftOptionFeatureManager.GetCurrentValue())
                {
                    case ValueEnum.NotSpecified:
                        // NotSpecified clears the specified state of all four dimensions, on both
                        // sides, whatever the duplex setting.
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).SetIsSpecified(false);
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).SetIsSpecified(false);
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetIsSpecified(false);
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetIsSpecified(false);
                        break;
                    case ValueEnum.No:
                        // A single default-constructed DimensionClr is written to every dimension
                        // that the No case sets.
                        DimensionClr dimension = new DimensionClr();
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).SetCurrentValue(dimension);
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).SetCurrentValue(dimension);
                        if (bDuplexJob == true)
                        {
                            _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetCurrentValue(dimension);
                            _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetCurrentValue(dimension);
                        }
                        else
                        {
                            // For a simplex job, No leaves the second side unspecified rather than
                            // setting it, matching GetCurrentImageShiftValueInContext, which
                            // ignores that side for simplex.
                            _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetIsSpecified(false);
                            _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetIsSpecified(false);
                        }
                        break;
                    case ValueEnum.Yes:
                        // Yes only marks the dimensions as specified and keeps whatever values
                        // they hold. The second side is specified exactly when the job is duplex.
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context).SetIsSpecified(true);
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context).SetIsSpecified(true);
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftBottomDim, context).SetIsSpecified(bDuplexJob);
                        _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.SecondSideImageShiftRightDim, context).SetIsSpecified(bDuplexJob);
                        break;
                }
            }

            /// <summary>
            /// Chooses one image-options type from the color mode and printer capabilities and adds
            /// FeatureJobImageOptionsType with that value as its only choice. Color with the
            /// matte-silver intent gives ColorSilver, and color without it gives ColorStandard.
            /// Monochrome with silver gives HardDisk if FeatureDOHP is supported, else FlashDrive
            /// if FeatureDOHP1_1 is supported, else plain MonochromeSilver. Monochrome without
            /// silver gives MonochromeStandard.
            /// </summary>
            private void AddImageOptionsTypeFeature(ISourceDataIntegrator sourceDataIntegrator, global::Obrefen.Printers.Extensions.Common.Model.Interfaces.IFeatureManagerProvider featureManagerProvider)
            {
                IOptionFeatureManager colorModeFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FeatureNCMValue));
                // Only ColorModeChannel_4 counts as color. Every other color-mode value, or a
                // printer without the feature, takes the monochrome branch.
                bool bColor = colorModeFeatureManager?.GetCurrentValue() == ValueEnum.ColorModeChannel_4;
                IOptionFeatureManager renderingCMYKFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.CMYKDeviceProfileRenderIntent));
                // The silver capability needs the CMYK render-intent feature to be supported and
                // to accept RIP_MATTE_SILVER. A missing manager yields false through the
                // null-conditional comparison with true.
                bool bMatteSliverRIPProfileEnabled =  renderingCMYKFeatureManager?.IsSupported() == true && renderingCMYKFeatureManager.IsValueSupported(ValueEnum.RIP_MATTE_SILVER);
                ValueEnum imageOptionsTypeValue = ValueEnum.NotSpecified;
                if (bColor == true)
                {
                    if (bMatteSliverRIPProfileEnabled == true)
                    {
                        imageOptionsTypeValue = ValueEnum.ImageOptions_ColorSilver;
                        // Only the color-silver branch adds SameRenderings and subscribes the
                        // rendering-intent handlers for the main job.
                        AddSameObjectRenderingFeature(sourceDataIntegrator, featureManagerProvider);
                    }
                    else
                    {
                        imageOptionsTypeValue = ValueEnum.ImageOptions_ColorStandard;
                    }
                }
                else
                {
                    if (bMatteSliverRIPProfileEnabled == true)
                    {
                        // FeatureDOHP is checked first, so when both drive features are supported
                        // the hard-disk value wins.
                        IIntegerFeatureManager hardDriveFeatureManager = featureManagerProvider.GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FeatureDOHP));
                        if (hardDriveFeatureManager?.IsSupported() == true)
                        {
                            imageOptionsTypeValue = ValueEnum.ImageOptions_MonochromeSilverHardDisk;
                        }
                        else
                        {
                            IIntegerFeatureManager hardDriveFeatureManager2 = featureManagerProvider.GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FeatureDOHP1_1));
                            if (hardDriveFeatureManager2?.IsSupported() == true)
                            {
                                imageOptionsTypeValue = ValueEnum.ImageOptions_MonochromeSilverFlashDrive;
                            }
                            else
                            {
                                imageOptionsTypeValue = ValueEnum.ImageOptions_MonochromeSilver;
                            }
                        }
                    }
                    else
                    {
                        imageOptionsTypeValue = ValueEnum.ImageOptions_MonochromeStandard;
                    }
                }

                // The list holds one value, which is also passed as default and current, so this
                // feature offers no other choice.
                List<ValueEnum> imageOptionsSupportedValues = new List<ValueEnum>();
                imageOptionsSupportedValues.Add(imageOptionsTypeValue);
                sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.FeatureJobImageOptionsType), imageOptionsSupportedValues, imageOptionsTypeValue, imageOptionsTypeValue, true, true);
            }

            /// <summary>
            /// Adds SameRenderings with Yes and No for the main job. Yes is the default, and Yes is
            /// also the current value only when the text, picture and graphics intents are all
            /// equal; for example, text A, picture A and graphics B give No. It then subscribes the
            /// intent and SameRenderings managers so later changes stay synchronized.
            /// </summary>
            private void AddSameObjectRenderingFeature(ISourceDataIntegrator sourceDataIntegrator, global::Obrefen.Printers.Extensions.Common.Model.Interfaces.IFeatureManagerProvider featureManagerProvider)
            {
                List<ValueEnum> sameRenderingSupportedValues = new List<ValueEnum>();
                sameRenderingSupportedValues.Add(ValueEnum.SameRendering_Yes);
                sameRenderingSupportedValues.Add(ValueEnum.SameRendering_No);
                IOptionFeatureManager textRenderingFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.TextRenderIntent));
                IOptionFeatureManager pictureRenderingFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.PictureRenderIntent));
                IOptionFeatureManager graphicsRenderingFeatureManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.GraphicsRenderIntent));
                ValueEnum allRenderintIntentSameValue = (textRenderingFeatureManager.GetCurrentValue() == pictureRenderingFeatureManager.GetCurrentValue() && textRenderingFeatureManager.GetCurrentValue() == graphicsRenderingFeatureManager.GetCurrentValue()) ? ValueEnum.SameRendering_Yes : ValueEnum.SameRendering_No;
                sourceDataIntegrator.AddOptionFeatureAsSupported(new FeatureIdentifierClr(FeatureEnum.SameRenderings), sameRenderingSupportedValues, ValueEnum.SameRendering_Yes, allRenderintIntentSameValue, true, true);

                FeatureIdentifierClr exceptionsContext = new FeatureIdentifierClr(FeatureEnum.JobExceptionCollection);
                // This relies on _handlerUtility, which IntegrateSourceData creates before calling
                // AddImageOptionsTypeFeature.
                IOptionFeatureManager textRenderingFeatureManagerExceptions = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TextRenderIntent, exceptionsContext);
                if (textRenderingFeatureManagerExceptions != null && textRenderingFeatureManagerExceptions.IsSupported())
                {
                    // If TextRenderIntent is supported in the job exceptions, then SameRendering is supported there too.
                    _handlerUtility.AddOptionFeatureAsSupported(FeatureEnum.SameRenderings, exceptionsContext, sameRenderingSupportedValues, ValueEnum.SameRendering_Yes, ValueEnum.SameRendering_Yes, true, false);
                }

                // These subscriptions cover the main job only. Exception entries get theirs in
                // OnExceptionsChanged.
                textRenderingFeatureManager.CurrentValueChanged += RenderingIntentCurrentValueChanged;
                pictureRenderingFeatureManager.CurrentValueChanged += RenderingIntentCurrentValueChanged;
                graphicsRenderingFeatureManager.CurrentValueChanged += RenderingIntentCurrentValueChanged;
                // The SameRenderings manager is fetched after the feature was added above, so it
                // reflects the newly added feature.
                IOptionFeatureManager sameRenderingManager = featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.SameRenderings));

                sameRenderingManager.CurrentValueChanged += SameRenderingCurrentValueChanged;
            }

            /// <summary>
            /// When SameRenderings is Yes in the sender's context, copies the changed intent's
            /// value to the other two intents. If a write raises CurrentValueChanged on its target,
            /// the re-entered handler copies the same value, so all three end equal. When
            /// SameRenderings is No, nothing is copied.
            /// </summary>
            private void RenderingIntentCurrentValueChanged(object sender, EventArgs e)
            {
                IOptionFeatureManager changedFeature = sender as IOptionFeatureManager;
                // The sender must be an option feature manager. SameRenderingCurrentValueChanged
                // passes the text manager as sender so that it meets this.
                ObrefenDebug.Assert(changedFeature != null);
                FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);

                if (_handlerUtility.GetOptionFeatureInContext(FeatureEnum.SameRenderings, context).GetCurrentValue() == ValueEnum.SameRendering_Yes)
                {
                    var changedValue = changedFeature.GetCurrentValue();
                    IOptionFeatureManager textRenderingManager = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TextRenderIntent, context);
                    // The reference comparison skips writing back to the feature that raised the
                    // change.
                    if (changedFeature != textRenderingManager)
                    {
                        textRenderingManager.SetCurrentValue(changedValue);
                    }
                    IOptionFeatureManager pictureRenderingManager = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.PictureRenderIntent, context);
                    if (changedFeature != pictureRenderingManager)
                    {
                        pictureRenderingManager.SetCurrentValue(changedValue);
                    }
                    IOptionFeatureManager graphicsRenderingManager = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.GraphicsRenderIntent, context);
                    if (changedFeature != graphicsRenderingManager)
                    {
                        graphicsRenderingManager.SetCurrentValue(changedValue);
                    }
                }
            }

            /// <summary>
            /// Turning SameRenderings to Yes replays the text intent as the source. With text A and
            /// picture B, both picture and graphics become A. Turning it to No copies nothing,
            /// because the check in the called handler fails.
            /// </summary>
            void SameRenderingCurrentValueChanged(object sender, EventArgs e)
            {
                FeatureIdentifierClr context = _handlerUtility.GetContextFromSenderObject(sender);
                RenderingIntentCurrentValueChanged(_handlerUtility.GetOptionFeatureInContext(FeatureEnum.TextRenderIntent, context), e);
            }

            /// <summary>
            /// Walks every job-exception entry by index and subscribes the image-shift, duplex and
            /// rendering-intent handlers on that entry's features. On the init pass it also seeds
            /// the entry's ImageShiftOptions from its dimensions, its ImageShiftDirection to A1 and
            /// its SameRenderings from intent equality.
            /// </summary>
            void OnExceptionsChanged(IList<FeatureChangeNotificationClr> notifications, ObserverEnumsClr.ObserverPriorityEnum priority)
            {
                // A null list marks the direct call from IntegrateSourceData. Observer calls pass
                // notifications and only subscribe, leaving values as they are.
                bool bInit = notifications == null;
                FeatureIdentifierClr exceptionsListFeatureRef = new FeatureIdentifierClr(FeatureEnum.JobExceptionCollection);
                uint count = 0;
                using (ListOfValuesRefClr listRef = _dataModelManager.GetManagedDataModelManager().GetManagedFeatureRef(exceptionsListFeatureRef) as ListOfValuesRefClr)
                {
                    // The count is read inside the using block so the list reference is released
                    // straight away. With a count of 0 the loop body never runs.
                    count = listRef.GetNumberOfListOfValuesItems();
                }
                for (uint i = 0; i < count; ++i)
                {
                    // Entries are addressed by index, from 0 to count - 1, inside the exception
                    // collection.
                    FeatureIdentifierClr context = new FeatureIdentifierClr(FeatureEnum.JobExceptionCollection, i);
                    IOptionFeatureManager jobExceptionsManager = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.ImageShiftOptions, context);
                    if (jobExceptionsManager != null && jobExceptionsManager.IsSupported())
                    {
                        jobExceptionsManager.CurrentValueChanged += ImageShiftOptionFeature_CurrentValueChanged;
                        if (bInit == true)
                        {
                            // For an entry with top and left both specified as 0 and duplex None,
                            // the option is seeded with No.
                            jobExceptionsManager.SetCurrentValue(GetCurrentImageShiftValueInContext(context));
                        }
                    }
                    IOptionFeatureManager jobExceptionsManager1 = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.ImageShiftDirection, context);
                    if (jobExceptionsManager1 != null && jobExceptionsManager1.IsSupported())
                    {
                        jobExceptionsManager1.CurrentValueChanged += OnImageShiftValueChanged;
                        if (bInit == true)
                        {
                            // A1 is the direction that copies nothing to the second side, so
                            // seeding it leaves existing second-side values alone.
                            jobExceptionsManager1.SetCurrentValue(ValueEnum.ImageShiftDirection_A1);
                        }
                    }
                    IDimensionFeatureManager dimensionFeatureManager = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftTopDim, context);
                    if (dimensionFeatureManager != null && dimensionFeatureManager.IsSupported())
                    {
                        dimensionFeatureManager.CurrentValueChanged += OnImageShiftValueChanged;
                    }
                    IDimensionFeatureManager dimensionFeatureManager1 = _handlerUtility.GetDimensionFeatureInContext(FeatureEnum.ImageShiftLeftDim, context);
                    if (dimensionFeatureManager1 != null && dimensionFeatureManager1.IsSupported())
                    {
                        dimensionFeatureManager1.CurrentValueChanged += OnImageShiftValueChanged;
                    }
                    IOptionFeatureManager jobExceptionsManager2 = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.Duplex, context);
                    if (jobExceptionsManager2 != null && jobExceptionsManager2.IsSupported())
                    {
                        // Duplex changes in an entry re-run the option handler, so that entry's
                        // second-side specified state follows its own duplex.
                        jobExceptionsManager2.CurrentValueChanged += ImageShiftOptionFeature_CurrentValueChanged;
                    }
                    IOptionFeatureManager dimensionFeatureManager2 = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.TextRenderIntent, context);
                    if (dimensionFeatureManager2 != null && dimensionFeatureManager2.IsSupported())
                    {
                        dimensionFeatureManager2.CurrentValueChanged += RenderingIntentCurrentValueChanged;
                    }
                    IOptionFeatureManager dimensionFeatureManager3 = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.PictureRenderIntent, context);
                    if (dimensionFeatureManager3 != null && dimensionFeatureManager3.IsSupported())
                    {
                        dimensionFeatureManager3.CurrentValueChanged += RenderingIntentCurrentValueChanged;
                    }
                    IOptionFeatureManager dimensionFeatureManager4 = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.GraphicsRenderIntent, context);
                    if (dimensionFeatureManager4 != null && dimensionFeatureManager4.IsSupported())
                    {
                        dimensionFeatureManager4.CurrentValueChanged += RenderingIntentCurrentValueChanged;
                    }
                    IOptionFeatureManager dimensionFeatureManager5 = _handlerUtility.GetOptionFeatureInContext(FeatureEnum.SameRenderings, context);
                    if (dimensionFeatureManager5 != null && dimensionFeatureManager5.IsSupported())
                    {
                        dimensionFeatureManager5.CurrentValueChanged += SameRenderingCurrentValueChanged;
                        if (bInit == true)
                        {
                            // The same equality rule as the main job: all three intents must match
                            // for Yes.
                            ValueEnum allRenderintIntentSameValue = (dimensionFeatureManager2.GetCurrentValue() == dimensionFeatureManager3.GetCurrentValue() && dimensionFeatureManager2.GetCurrentValue() == dimensionFeatureManager4.GetCurrentValue()) ? ValueEnum.SameRendering_Yes : ValueEnum.SameRendering_No;
                            dimensionFeatureManager5.SetCurrentValue(allRenderintIntentSameValue);
                        }
                    }
                }
            }

            /// <summary>
            /// Integration order matters. The utility is built first, because
            /// AddImageOptionsTypeFeature and every later step use it. The image-shift feature and
            /// all its wiring, including exceptions, are added only when the second-side right
            /// shift is supported. The method always returns true.
            /// </summary>
            public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, global::Obrefen.Printers.Extensions.Common.Model.Interfaces.IFeatureManagerProvider featureManagerProvider)
            {
                mySourceDataIntegrator = sourceDataIntegrator;
                _handlerUtility = new UIHandlerUtility(_uiServices, sourceDataIntegrator);

                AddImageOptionsTypeFeature(sourceDataIntegrator, featureManagerProvider);

                IDimensionFeatureManager secondSideImageShiftRightFeatureManager = GetDimensionFeatureManagerInContext(FeatureEnum.SecondSideImageShiftRightDim, null);
                if (secondSideImageShiftRightFeatureManager != null && secondSideImageShiftRightFeatureManager.IsSupported())
                {
                    List<ValueEnum> supportedValues = new List<ValueEnum>();
                    supportedValues.Add(ValueEnum.Yes);
                    supportedValues.Add(ValueEnum.No);
                    ValueEnum currentValue = GetCurrentImageShiftValueInContext(null);
                    bool isImageShiftRequired = secondSideImageShiftRightFeatureManager.IsRequired();
                    ValueEnum defaultImageShift;
                    // A required feature defaults to No and an optional one to NotSpecified. The
                    // current value is computed separately from the dimensions.
                    defaultImageShift = isImageShiftRequired ? ValueEnum.No : ValueEnum.NotSpecified;

                    var imageShiftFeatureManager = _handlerUtility.AddOptionFeatureAsSupported(FeatureEnum.ImageShiftOptions, null, supportedValues, defaultImageShift, currentValue, isImageShiftRequired, true);
                    // The handler is attached after the feature is added with its computed current
                    // value.
                    imageShiftFeatureManager.CurrentValueChanged += ImageShiftOptionFeature_CurrentValueChanged;

                    if (_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.Duplex)))
                    {
                        IOptionFeatureManager duplexChangedFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.Duplex));
                        // Duplex changes re-run the option handler so the second-side dimensions
                        // become specified or unspecified with duplex.
                        duplexChangedFeatureManager.CurrentValueChanged += ImageShiftOptionFeature_CurrentValueChanged;
                    }
                    IOptionFeatureManager imageShiftDirectionFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ImageShiftDirection));
                    // Direction and the first-side top and left dimensions drive the mirroring in
                    // OnImageShiftValueChanged. The second-side dimensions are not subscribed.
                    imageShiftDirectionFeatureManager.CurrentValueChanged += OnImageShiftValueChanged;

                    global::Obrefen.Printers.Extensions.Common.Model.Interfaces.IDimensionFeatureManager dimFeatureManager = _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ImageShiftTopDim));
                    dimFeatureManager.CurrentValueChanged += OnImageShiftValueChanged;

                    dimFeatureManager = _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ImageShiftLeftDim));
                    dimFeatureManager.CurrentValueChanged += OnImageShiftValueChanged;

                    // Iterate through all the exception and update Image Shift option based on exception configuration.
                    FeatureIdentifierClr exceptionsListFeatureRef = new FeatureIdentifierClr(FeatureEnum.JobExceptionCollection);

                    // Exception support for image shift is judged by the second-side right shift
                    // within the exception-collection context.
                    dimFeatureManager = GetDimensionFeatureManagerInContext(FeatureEnum.SecondSideImageShiftRightDim, exceptionsListFeatureRef);
                    if (dimFeatureManager != null && dimFeatureManager.IsSupported())
                    {

                        // Exceptions get the option with NotSpecified as default and current
                        // value. Per-entry values are seeded by the init pass of
                        // OnExceptionsChanged.
                        _handlerUtility.AddOptionFeatureAsSupported(FeatureEnum.ImageShiftOptions, exceptionsListFeatureRef, supportedValues, ValueEnum.NotSpecified, ValueEnum.NotSpecified, isImageShiftRequired, false);
                        // The observer reports later changes to the exception list at Low
                        // priority. Its handle is kept so Dispose can release it.
                        _exceptionCollectionObserver = _dataModelManager.RegisterCurrentValueChangeObserver(OnExceptionsChanged, exceptionsListFeatureRef, ObserverEnumsClr.ObserverPriorityEnum.Low);
                    }
                    //Run the same callback as the observer registration as the jobs process is running.
                    if (featureManagerProvider.IsSupported(exceptionsListFeatureRef) == true)
                    {
                        // The null notification list makes this the init pass. It runs whenever
                        // the exception collection is supported, whether or not the observer was
                        // registered above.
                        OnExceptionsChanged(null, ObserverEnumsClr.ObserverPriorityEnum.VeryLow);
                    }

                }
                return true;
            }

            /// <summary>
            /// Builds the feature identifier itself, nesting the feature under the context when one
            /// is given. It goes straight to the main provider, so it does not need
            /// _handlerUtility.
            /// </summary>
            IDimensionFeatureManager GetDimensionFeatureManagerInContext(FeatureEnum eFeature, FeatureIdentifierClr context)
            {
                if (context != null)
                {
                    return _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(context, new FeatureIdentifierClr(eFeature)));
                }
                else
                {
                    return _uiServices.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(eFeature));
                }
            }

            #region IVDDialogListener
            /// <summary>
            /// Every dialog listener callback accepts the step and performs no extra work.
            /// </summary>
            public bool DialogIsOpening(string dialogId)
            {
                return true;
            }

            public void AdjustDialogDataPriorToOpening(string dialogId, DialogData data)
            {

            }

            public bool UserClickedOk(string dialogId)
            {
                return true; //return true to continue the saveToJD
            }

            public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
            {

            }

            public void DialogIsClosing(string dialogId, bool isOk)
            {

            }
            #endregion IVDDialogListener

            #region IUIHandler
            /// <summary>
            /// Returns null to suppress any requested dialog when FeatureVersaPOP is unsupported.
            /// Otherwise the id passes through unchanged.
            /// </summary>
            public string CalculateDialogToDisplay(string dialogId)
            {
                using (IntegerFeatureRefClr versaPOP = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(FeatureEnum.FeatureVersaPOP)) as IntegerFeatureRefClr)
                {
                    if (!versaPOP.IsSupported())
                    {
                        dialogId = null;
                    }
                }
                return dialogId;
            }
            /// <summary>
            /// Releases the exception observer if one was registered.
            /// </summary>
            public void Dispose()
            {
                if (_exceptionCollectionObserver != null)
                {
                    _exceptionCollectionObserver.Dispose();
                }
            }
            #endregion IUIHandler

            #region IImageRequestHandler
            /// <summary>
            /// Returns the image source given in the request when the matte-silver intent is
            /// available. Otherwise it returns a fixed file name.
            /// </summary>
            public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData)
            {
                IOptionFeatureManager renderingCMYKFeatureManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.CMYKDeviceProfileRenderIntent));
                bool bContPdAvailable = (renderingCMYKFeatureManager != null && renderingCMYKFeatureManager.IsSupported() && renderingCMYKFeatureManager.IsValueSupported(ValueEnum.RIP_MATTE_SILVER));
                if (bContPdAvailable == true)
                {
                    return imageData.Source;
                }
                else
                {
                    return "Image_ObrefenBW_24_On.png"; //Generic Voyager choice in case a SSOT file is not defined.
                }
            }

            /// <summary>
            /// Returns custom image file name that should be displayed based on current value of the feature with the id featureId.
            /// </summary>
            /// <param name="imageData">information about image from ImageRequestManager</param>
            /// <param name="value">valueId of the feature which image should be updated</param>
            /// <returns>string that specifies the file name for current value of the feature with the feature id featureId.</returns>
            public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData, ValueEnum value)
            {
                // The value-specific overload ignores the value and always returns the requested
                // source.
                return imageData.Source;
            }

            #endregion

            #region IStringRequestHandler

            /// <summary>
            /// The strings this handler makes do not depend on the feature or value.
            /// </summary>
            public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, CoreInterop.FeatureIdentifierClr feature, ObbeNo.DataModelIdsClr.ValueEnum value, DisplayContext context)
            {
                // Always reports true, as the two-argument overload does.
                return UpdateDisplayString(stringRequestManager, stringData);
            }

            /// <summary>
            /// For JOB_OR_PAGE_SETTINGS while a non-job context is active, shows the page-settings
            /// text. Every other case loads the base string, and both paths return true.
            /// </summary>
            public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
            {
                if (StringRequest.JOB_OR_PAGE_SETTINGS == stringData.Request && _uiServices.GetContextTracker().GetNonJobContext() != null)
                {
                    stringData.SetDisplayString(TextResources.TextResources.IDS_PAGE_SETTINGS);
                    return true;
                }
                stringData.SetDisplayString(stringRequestManager.LoadString(stringData.BaseString, true));
                return true;
            }
            #endregion

            #region IFeatureSetChangedDeterminer
            /// <summary>
            /// The featureSet argument is not examined. Only the MonochromeSilverFlashDrive and
            /// MonochromeSilver types are decided by whether AllRenderIntentSame differs from its
            /// default. Every other type, including MonochromeSilverHardDisk and both color types,
            /// reports a change, and so does a missing AllRenderIntentSame manager.
            /// </summary>
            public bool IsFeatureSetChanged(Obrefen.Printers.Extensions.Common.Model.FeatureSetEnum featureSet)
            {
                IOptionFeatureManager imageOptionsType = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FeatureJobImageOptionsType));
                ValueEnum imageOptionsTypeValue = imageOptionsType.GetCurrentValue();
                if (imageOptionsTypeValue == ValueEnum.ImageOptions_MonochromeSilverFlashDrive ||
                    imageOptionsTypeValue == ValueEnum.ImageOptions_MonochromeSilver)
                {
                    IOptionFeatureManager allRenderIntentSameManager = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.AllRenderIntentSame));
                    if (allRenderIntentSameManager != null)
                    {
                        return allRenderIntentSameManager.IsCurrentValueDifferentFromDefaultValue();
                    }
                }
                return true;
            }
            #endregion
    }
}
