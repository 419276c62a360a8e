/*
 * Builds the color correction summary, either through the shared base behavior or through a custom
 * single-line summary. The constructor records once whether the data source supports
 * FAREnhancementOptions. When it does, both initialization and image updates hand off to the base
 * class. Otherwise initialization builds one line reading on or printer default, sets the header
 * and template index, then refreshes the image. The line text and the image both rest on the same
 * test: whether any of nine user-defined color features is supported and holds a non-default
 * value.
 */
namespace Obrefen.Printers.Extensions.Common.View
{
    using System.Windows;
    using System.Collections.Generic;
    using static ObbeNo.DataModelIdsClr;
    using CoreInterop;
    using Common.Data;
    using Common.Interfaces;
    using VoyagerDesktopUIServices.View;
    using Utility;
    using Common.View.Interfaces;

    /// <summary>
    /// Color Correction summary helper
    /// </summary>
    internal class ColorCorrectionSummaryHelper : SummaryHelper
    {
        #region Private Members
        /// <summary>
        /// Is color correction supported.
        /// </summary>
        private bool _isDisplayColorCorrectionSupported;
        #endregion

        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ColorCorrectionSummaryHelper" /> class.
        /// </summary>
        /// <param name="data">Summary Data</param>
        /// <param name="viewModelServices">Reference to ViewModelServices</param>
        /// <param name="dataSource">Summary Data Source</param>
        /// <param name="options">Options for Summary</param>
        public ColorCorrectionSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null)
        {
            // Read only here, so the choice between base and custom behavior stays fixed for the
            // life of this helper.
            this._isDisplayColorCorrectionSupported = dataSource.IsFeatureSupported(FeatureEnum.FAREnhancementOptions);
        }
        #endregion

        #region Protected Overriden functions
        /// <summary>
        /// Update summary lines after initialization
        /// </summary>
        /// <param name="isSavedOrChangedSettings">Flag to determine if job settings are saved or not</param>
        protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
            // With enhancement options supported, the base class builds the lines and image;
            // returning early skips the custom single-line setup below.
            if (this._isDisplayColorCorrectionSupported)
            {
                base.OnInitializeSummaryCompleted(isSavedOrChangedSettings);
                return;
            }

            // Assumes the summary data holds at least one item; only the first one backs the
            // single line built here.
            SummaryItemData data = _summaryData.SummaryItems[0];
            SummaryLineItem lineItem = new SummaryLineItem(data);
            // Any one non-default custom color feature is enough for the line to read on.
            if (IsColorCorrectionFeatureSet())
            {
                lineItem.DisplayString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_ON");
            }
            else
            {
                lineItem.DisplayString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTER_DEFAULT");
            }

            Line1 = lineItem;
            SummaryTemplateIndex = 1;
            SummaryHeaderLabel = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_CUSTOM_COLOR");
            // Runs last so the image uses the same test as the line text; the support flag is
            // false on this path, so the override below takes its custom branch.
            UpdateSummaryImageBasedOnCurrentValues();
        }

        /// <summary>
        /// Updates the image associated with this summary based on the provided values by using
        /// summaryTemplateData
        /// </summary>
        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            if (this._isDisplayColorCorrectionSupported)
            {
                base.UpdateSummaryImageBasedOnCurrentValues();
                return;
            }

            ImageData imageData;
            // For example, if only ImagesUserDefinedRendering is supported and changed, the custom
            // image is shown; if none are supported, the printer default image is shown.
            if (this.IsColorCorrectionFeatureSet())
            {
                imageData = new ImageData();
                imageData.Source = "Image_ColorCorrection_24_Custom.png";
                SetSummaryImage(imageData);
            }
            else
            {   
                ImageData image1 = new ImageData();
                image1.Source = "Image_ColorCorrection_24_PrnDef.png";
                SetSummaryImage(image1);
            }
        }
        #endregion

        #region Private helper functions
        private bool IsColorCorrectionFeatureSet()
        {
            bool isSet = false;

            // Each line uses the short-circuit OR, so once one feature counts as set the remaining
            // features are not queried; the result is true if any of the nine counts as set.
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.TextGraphicsUserDefinedCyanRed);
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.ImagesUserDefinedCyanRed);
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.TextGraphicsUserDefinedYellowBlue);
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.ImagesUserDefinedYellowBlue);
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.TextUserDefinedMagentaGreen);
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.GraphicsUserDefinedMagentaGreen);
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.ImagesUserDefinedRendering);
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.TextGraphicsUserDefinedMagentaGreen);
            isSet = isSet || this.IsCustomColorFeatureSet(FeatureEnum.ImagesUserDefinedMagentaGreen);
            return isSet;
        }

        private bool IsCustomColorFeatureSet(FeatureEnum eFeature)
        {
            FeatureIdentifierClr featureIdentifierClr = new FeatureIdentifierClr(eFeature);

            // A feature counts as set only when it is supported and not at its default value, so
            // an unsupported feature never makes the summary read on.
            if (this._dataSource.IsFeatureSupported(featureIdentifierClr) &&
                !this._dataSource.DoesFeatureHaveDefaultValue(featureIdentifierClr))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion Private helper functions
    }
}
