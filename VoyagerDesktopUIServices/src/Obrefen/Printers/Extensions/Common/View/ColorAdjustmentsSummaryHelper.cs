namespace Obrefen.Printers.Extensions.Common.View
{
    using System;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Collections.Generic;
    using static ObbeNo.DataModelIdsClr;
    using CoreInterop;
    using Common.Data;
    using Common.Interfaces;
    using VoyagerDesktopUIServices.View;
    using Common.View.Interfaces;

    /// <summary>
    /// Color Adjustments summary helper
    /// </summary>
    internal class ColorAdjustmentsSummaryHelper : SummaryHelper
    {
        #region Public Constructor

        /// <summary>
        /// Explicit constructor
        /// </summary>
        /// <param name="data">Summary Data</param>
        /// <param name="viewModelServices">View Model Services</param>
        /// <param name="dataSource">Summary Data Source</param>
        /// <param name="options">Options for Summary</param>
        public ColorAdjustmentsSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null)
        {
        }

        #endregion Public Constructor

        #region Public Methods

        /// <summary>
        /// Rebuilds summary lines
        /// </summary>
        public void ResetSummaryLines()
        {
            // The seven lines below are always assigned, so the template index is fixed at 7 and
            // does not depend on how many features the printer supports.
            SummaryTemplateIndex = 7;
            // Each line is null when its feature is unsupported, which is how the later height
            // update leaves that row out.
            Line1 = AddSummaryLineItemForFeature(FeatureEnum.FARE_LIGHTNESS, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_LIGHTNESS"));
            // The screen lightness line reuses the same lightness label, so both lightness rows
            // read alike and differ only in their value.
            Line2 = AddSummaryLineItemForFeature(FeatureEnum.FARE_SCREEN_LIGHTNESS, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_LIGHTNESS"));
            Line3 = AddSummaryLineItemForFeature(FeatureEnum.FARE_CONTRAST, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_CONTRAST"));
            Line4 = AddSummaryLineItemForFeature(FeatureEnum.FARE_SATURATION, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_SATURATION"));
            Line5 = AddSummaryLineItemForFeature(FeatureEnum.FARE_CYAN_RED, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_CYAN_TO_RED"));
            Line6 = AddSummaryLineItemForFeature(FeatureEnum.FARE_MAGENTA_GREEN, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_MAGENTA_TO_GREEN"));
            Line7 = AddSummaryLineItemForFeature(FeatureEnum.FARE_YELLOW_BLUE, _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_YELLOW_TO_BLUE"));
        }

        #endregion Public Methods

        #region Protected Overrides

        /// <summary>
        /// Returns the height of the summary
        /// </summary>
        /// <param name="index">Index in Summary Templates</param>
        /// <returns>Height of the Summary</returns>
        protected override int GetSummaryHeight(int index)
        {
            return VDConstants.SUMMARY_HEIGHT_1_FEATURE;
        }

        /// <summary>
        /// Updates summary lines after initialization
        /// </summary>
        /// <param name="isSavedOrChangedSettings">Flag to determine if job settings are saved or not</param>
        protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
            // The lines must be built before the height is recomputed, because the height counts
            // the visible lines.
            ResetSummaryLines();

            UpdateImage();

            UpdateSummaryHeightBasedOnVisibleLines();
        }

        /// <summary>
        /// Updates Line item for a given SummaryLineItem
        /// </summary>
        /// <param name="summaryLineItem">Summary Line Item</param>
        protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
        }

        #endregion Protected Overrides

        #region Private Methods

        /// <summary>
        /// Creates a summary line item for the given feature, showing its value or the printer default
        /// </summary>
        /// <param name="eFeature">Feature enum to make summary line item for</param>
        /// <param name="featureName">string for the feature name</param>
        /// <returns>The summary line created, or null if the feature is not supported</returns>
        private SummaryLineItem AddSummaryLineItemForFeature(FeatureEnum eFeature, string featureName)
        {
            SummaryLineItem summaryLineItem = new SummaryLineItem(null);

            // The identifier is disposed when this block ends, including on the early return for
            // an unsupported feature.
            using (FeatureIdentifierClr featureTag = new FeatureIdentifierClr(eFeature))
            {
                if (!_dataSource.IsFeatureSupported(featureTag))
                {
                    // Returning null rather than a hidden item lets the caller tell an unsupported
                    // feature apart from one that has a value.
                    return null;
                }

                string displayString = string.Empty;

                if (_dataSource.IsFeatureSpecified(featureTag))
                {
                    int intValue = _dataSource.GetIntegerValue(featureTag);
                    // A specified value is shown as its raw integer, for example "Contrast: 5"
                    // when the value is 5.
                    displayString = featureName + ": " + intValue.ToString();
                }
                else
                {
                    // An unspecified feature shows the localized printer default text instead of a
                    // number.
                    displayString = featureName + ": " + this._viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTER_DEFAULT");
                }

                summaryLineItem.ItemVisibility = Visibility.Visible;
                summaryLineItem.DisplayString = displayString;
            }

            return summaryLineItem;
        }

        /// <summary>
        /// Sets the image for the summary
        /// </summary>
        private void UpdateImage()
        {
            // Only the colour adjustments presentation gets the colour icon; every other
            // presentation type falls back to the black and white image.
            string imagePath = this._summaryData.PresentationType == Obrefen.Printers.Extensions.Common.Data.SummaryData.SummaryPresentationType.COLOR_ADJUSTMENTS_SUMMARY ? "Image_ColorAdjustments_24_Icon.png" : "Image_ObrefenBW_24_On.png";

            string finalImagePath = ImageData.GetImagePath(imagePath);

            BitmapImage image = new BitmapImage(new Uri(finalImagePath, UriKind.Relative));

            SelectedImage = image;

            ImageVisibility = Visibility.Visible;
        }

        #endregion Private Methods
    }
}
