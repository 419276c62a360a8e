using CoreInterop;
using System;
using VoyagerDesktopUIServices.ViewModel.Data;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using ObbeNo;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    /// <summary>
    /// Adds warning, weight and tab dialogs and the icons for unspecified media to the shared paper
    /// handling in the base class.
    /// </summary>
    public class VDPaperHandler : PaperHandlerBase, IVDDialogListener
    {
        private IVDUIServices _vdUIServices;

        public VDPaperHandler(IUIServices uiServices, IDataModelManager dataModelManager) : base(uiServices, dataModelManager)
        {
            _vdUIServices = uiServices as IVDUIServices;
        }

        public override bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            if (!base.IntegrateSourceData(sourceDataIntegrator, featureManagerProvider))
            {
                return false;
            }

            _vdUIServices.GetDialogManager().AddDialogListener("punched-paper-warning-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("custom-media-weight-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("pre-cut-tabs-sequence-dialog", this);
            _vdUIServices.GetDialogManager().AddDialogListener("envelope-paper-size-warning-dialog", this);

            // Register the image request handlers
            _uiServices.GetImageRequestManager().RegisterImageRequestHandler(ImageRequest.UNSPECIFIED_MEDIA_COLOR, new UnspecifiedMediaColorImageRequestHandler(_featureManagerProvider));
            _uiServices.GetImageRequestManager().RegisterImageRequestHandler(ImageRequest.UNSPECIFIED_MEDIA_TYPE, new UnspecifiedMediaTypeImageRequestHandler(_featureManagerProvider));
            _uiServices.GetImageRequestManager().RegisterImageRequestHandler(ImageRequest.BYPASS_TRAY_PICK_BY_TRAY, new BypassTrayPickByTrayImageHandler(_featureManagerProvider));

            return true;
        }

        #region IVDDialogListener
        /// <summary>
        /// Called even when the dialog framework thinks a dialog needs to be opened. This allows the handler to determine if the
        /// dialog really needs to be opened.
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns></returns>
        public bool DialogIsOpening(string dialogId)
        {
            // The punched paper warning is only shown when punched media is supported.
            if (dialogId == "punched-paper-warning-dialog")
            {
                // An unsupported MediaPunched feature suppresses the warning completely.
                using (OptionFeatureRefClr fRef = _featureManagerProvider.GetFeatureRef(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.MediaPunched)) as OptionFeatureRefClr)
                {
                    return fRef.IsSupported();
                }
            }

            // Custom weight should be enterable regardless of whether custom media size is specified or not.
            if (dialogId == "custom-media-weight-dialog")
            {
                FeatureIdentifierClr customMediaSizeFeature = null;
                // Chooses which CustomMediaSizeSelect to mark: under the non-job context, under
                // the accessory sheet settings sheet, or at job level when there is no non-job
                // context.
                if (_vdUIServices.GetContextTracker().GetNonJobContext() != null)
                {
                    if (_vdUIServices.GetContextTracker().GetNonJobContext().GetLeafFeatureEnumClr() != DataModelIdsClr.FeatureEnum.AccSheetSettingsSheet)
                    {
                        customMediaSizeFeature = new FeatureIdentifierClr(_vdUIServices.GetContextTracker().GetNonJobContext(), new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.Media, DataModelIdsClr.FeatureEnum.CustomMediaSizeSelect));
                    }
                    else
                    {
                        customMediaSizeFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.AccessoryContext, DataModelIdsClr.FeatureEnum.AccSheetSettingsSheet, DataModelIdsClr.FeatureEnum.Media, DataModelIdsClr.FeatureEnum.CustomMediaSizeSelect);
                    }
                }
                else
                {
                    customMediaSizeFeature = new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.Media, DataModelIdsClr.FeatureEnum.CustomMediaSizeSelect);
                }
                using (FeatureRefClr isSpecifiedFeatureRef = _featureManagerProvider.GetFeatureRef(customMediaSizeFeature))
                {
                    // Marking the size as specified lets the weight be entered even when no custom
                    // size was picked. The dialog still opens.
                    isSpecifiedFeatureRef.SetIsSpecified(true);
                }
            }

            // The envelope warning is not shown when it has been turned off.
            if (dialogId == "envelope-paper-size-warning-dialog")
            {
                using (OptionFeatureRefClr envelopeWarningRef = _uiServices.GetFeatureManagerProvider().GetFeatureRef(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.EnvelopePaperSizeWarning)) as OptionFeatureRefClr)
                {
                    // A missing warning feature, or any value other than DontShowAgain, lets the
                    // dialog open.
                    if (envelopeWarningRef != null && envelopeWarningRef.GetCurrentOptionValue(DataModelIdsClr.ValueEnum.None) == DataModelIdsClr.ValueEnum.EnvelopePaperSizeWarning_DontShowAgain)
                    {
                        return false;
                    }
                }
            }
            return true;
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
        /// </summary>
        /// <param name="dialogId">The Id of the dialog to open.</param>
        /// <returns>true if it is okay to close the dialog</returns>
        public bool UserClickedOk(string dialogId)
        {
            // Nothing needs syncing on OK for these dialogs.
            return true;
        }

        /// <summary>
        /// This is called when the user clicks on cancel
        /// </summary>
        /// <param name="dialogId">The ID of the dialog that is closing.</param>
        /// <returns></returns>
        public void ProcessDialogCancelBeforeRollingBackTransaction(string dialogId)
        {
        }

        /// <summary>
        /// This is called just after the dialog closes
        /// 
        /// </summary>
        /// <param name="dialogId">The ID of the dialog that is closing.</param>
        /// <returns></returns>
        public void DialogIsClosing(string dialogId, bool isOk)
        {
        }

        /// <summary>
        /// Called even when the dialog framework thinks a dialog needs to be opened. This allows the handler to determine if the
        /// dialog really needs to be opened and if there is a different one that should be opened in its stead. In this case the
        /// pre-cut tabs dialog is only displayed when the tab cut sequence is not fixed to one.
        /// </summary>
        /// <param name="dialogId"></param>
        /// <returns></returns>
        public string CalculateDialogToDisplay(string dialogId)
        {
            // Any other dialog id, or a tab manager that does not exist, gives null.
            if (dialogId == "pre-cut-tabs-sequence-dialog")
            {
                Tuple<int, int> capabilities = new Tuple<int, int>(0, 0);
                FeatureIdentifierClr tabFeatureRef = new FeatureIdentifierClr(
                    DataModelIdsClr.FeatureEnum.DocumentSpec,
                    DataModelIdsClr.FeatureEnum.Media,
                    DataModelIdsClr.FeatureEnum.PaperTabStockCutSequence);
                IIntegerFeatureManager tabFeatureManager = _vdUIServices.GetFeatureManagerProvider().GetIntegerFeatureManager(tabFeatureRef);
                if (tabFeatureManager != null)
                {
                    capabilities = tabFeatureManager.GetCapabilities();
                    if (capabilities != null)
                    {
                        // Capabilities are read as a min and max pair. The dialog opens unless
                        // both are 1, so a range of 1 to 1 means there is no choice to make.
                        if (capabilities.Item1 != 1 || capabilities.Item2 != 1)
                        {
                            return dialogId;
                        }
                    }
                }
            }
            return null;
        }
        #endregion IVDDialogListener
    }

    /// <summary>
    /// Chooses the icon for the unspecified media color entry from the placeholder values the
    /// device supports.
    /// </summary>
    class UnspecifiedMediaColorImageRequestHandler : IImageRequestHandler
    {
        private IFeatureManagerProvider _featureManagerProvider;

        public UnspecifiedMediaColorImageRequestHandler(IFeatureManagerProvider featureManager)
        {
            _featureManagerProvider = featureManager;
        }

        public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData)
        {
            // The printer-driven localization placeholder is checked before the use-ready
            // placeholder, so when both are supported the system-default icon wins.
            IOptionFeatureManager mediaColorIdxFeatureManager = _featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.Media, DataModelIdsClr.FeatureEnum.MediaColor));
            if (mediaColorIdxFeatureManager != null)
            {
                if (mediaColorIdxFeatureManager.IsValueSupported(DataModelIdsClr.ValueEnum.Unknown_StringUsePrinterDrivenLocalization))
                {
                    return "Paper_24_Type_system-default.png";
                }
                if (mediaColorIdxFeatureManager.IsValueSupported(DataModelIdsClr.ValueEnum.Unknown_StringUseReady))
                {
                    return "Paper_24_Type_use-ready.png";
                }
            }
            // With neither placeholder supported, the presence of a color classification feature
            // picks the system-default icon.
            if (_featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.Media, DataModelIdsClr.FeatureEnum.MediaColorClassification)) != null)
            {
                return "Paper_24_Type_system-default.png";
            }

            return "Paper_24_Type_use-ready.png";
        }

        /// <summary>
        /// Returns the path to the specified image.
        /// </summary>
        /// <param name="imageRequestManager"></param>
        /// <param name="imageData"></param>
        /// <returns></returns>
        public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData, DataModelIdsClr.ValueEnum value)
        {
            return GetImageFilename(imageRequestManager, imageData);
        }
    }

    /// <summary>
    /// Uses the same fallback order as the color handler, but with the media type placeholders.
    /// </summary>
    class UnspecifiedMediaTypeImageRequestHandler : IImageRequestHandler
    {
        private IFeatureManagerProvider _featureManagerProvider;

        public UnspecifiedMediaTypeImageRequestHandler(IFeatureManagerProvider featureManager)
        {
            _featureManagerProvider = featureManager;
        }

        public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData)
        {
            IOptionFeatureManager mediaTypeFeatureManager = _featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.Media, DataModelIdsClr.FeatureEnum.MediaType));
            if (mediaTypeFeatureManager != null)
            {
                if (mediaTypeFeatureManager.IsValueSupported(DataModelIdsClr.ValueEnum.Unknown_StringPrinterSelect))
                {
                    return "Paper_24_Type_system-default.png";
                }
                if (mediaTypeFeatureManager.IsValueSupported(DataModelIdsClr.ValueEnum.Unknown_StringReady))
                {
                    return "Paper_24_Type_use-ready.png";
                }
            }
            if (_featureManagerProvider.GetOptionFeatureManager(new FeatureIdentifierClr(DataModelIdsClr.FeatureEnum.Media, DataModelIdsClr.FeatureEnum.MediaColorClassification)) != null)
            {
                return "Paper_24_Type_system-default.png";
            }

            return "Paper_24_Type_use-ready.png";
        }

        /// <summary>
        /// Returns the path to the specified image.
        /// </summary>
        /// <param name="imageRequestManager"></param>
        /// <param name="imageData"></param>
        /// <returns></returns>
        public string GetImageFilename(ImageRequestManager imageRequestManager, ImageData imageData, DataModelIdsClr.ValueEnum value)
        {
            return GetImageFilename(imageRequestManager, imageData);
        }
    }
}
