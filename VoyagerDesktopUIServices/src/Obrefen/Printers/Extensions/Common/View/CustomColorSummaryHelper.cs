namespace Obrefen.Printers.Extensions.Common.View
{
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System;
    using System.Collections.Generic;
    using static ObbeNo.DataModelIdsClr;
    using Common.Data;
    using Common.Interfaces;
    using VoyagerDesktopUIServices.View;
    using Utility;
    using Common.Utility;
    using Common.View.Interfaces;

    /// <summary>
    /// Custom Color summary helper, handles the custom color settings summary.  This
    /// summary is special in that it uses an image that has already been selected by
    /// the CustomColorDetails Page.
    /// </summary>
    internal class CustomColorSummaryHelper : SummaryHelper
    {
        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColorSummaryHelper" /> class.
        /// </summary>
        /// <param name="data">Summary Data</param>
        /// <param name="viewModelServices">Reference to ViewModelServices</param>
        /// <param name="dataSource">Summary Data Source</param>
        /// <param name="options">Options for Summary</param>
        public CustomColorSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null)
        {
        }
        #endregion

        #region Protected Overridden functions
        /// <summary>
        /// Updates the image associated with this summary based on the provided values by using
        /// summaryTemplateData
        /// </summary>
        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            // The image comes from the source already stored in the summary data, so this never
            // recomputes it from the current values.
            string imagePath = ImageData.GetImagePath(_summaryData.Image.Source);

            BitmapImage image = new BitmapImage(new Uri(imagePath, UriKind.Relative));
            SelectedImage = image;
            ImageVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Updates the <see cref="SummaryLineItem"/> passed in based on its DisplayString
        /// </summary>
        /// <param name="summaryLineItem">The line item to update</param>
        protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
            // The base text is built first, and the feature prefix is then added, for example
            // "Images: 10".
            base.UpdateSummaryLineItemText(summaryLineItem);

            string featureString = GetFeatureString(summaryLineItem);
            summaryLineItem.DisplayString = featureString + ": " + summaryLineItem.DisplayString;
        }

        /// <summary>
        /// Used by the views when the DisplayString for a <see cref="SummaryLineItem"/> is changed
        /// </summary>
        /// <param name="lineItem">The <see cref="SummaryLineItem"/> that was changed</param>
        public override void LineItemDisplayStringChanged(SummaryLineItem lineItem)
        {
            // The ": " check stops the prefix from being added twice, so this assumes a plain
            // value never contains ": " itself.
            if (lineItem.DisplayString != null && !lineItem.DisplayString.Contains(": "))
            {
                lineItem.DisplayString = GetFeatureString(lineItem) + ": " + lineItem.DisplayString;
            }
        }

        /// <summary>
        /// Gets the feature string for a summaryLineItem.  This should only be called if the displayString
        /// from the summaryLineItem has already been set.
        /// </summary>
        /// <param name="summaryLineItem">The line item to get the feature string for</param>
        /// <returns>The feature name for this summaryLineItem</returns>
        private string GetFeatureString(SummaryLineItem summaryLineItem)
        {
            string featureString = string.Empty;

            // Magenta/green has separate text and graphics features, so those two get their own
            // labels instead of the shared text/graphics one.
            switch (summaryLineItem.Data.Feature.GetLeafFeatureEnumClr())
            {
                case FeatureEnum.TextGraphicsUserDefinedCyanRed:
                case FeatureEnum.TextGraphicsUserDefinedMagentaGreen:
                case FeatureEnum.TextGraphicsUserDefinedYellowBlue:
                    featureString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_TEXT_SLASH_GRAPHICS");
                    break;
                case FeatureEnum.ImagesUserDefinedCyanRed:
                case FeatureEnum.ImagesUserDefinedMagentaGreen:
                case FeatureEnum.ImagesUserDefinedYellowBlue:
                case FeatureEnum.ImagesUserDefinedRendering:
                    featureString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_IMAGES");
                    break;
                case FeatureEnum.TextUserDefinedMagentaGreen:
                    featureString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_TEXT");
                    break;
                case FeatureEnum.GraphicsUserDefinedMagentaGreen:
                    featureString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_GRAPHICS");
                    break;
                default:
                    // For an unexpected feature this returns an empty label, which gives a line
                    // starting with ": ".
                    ObrefenDebug.Assert(false, "Unexpected feature: " + summaryLineItem.Data.Feature.GetLeafFeatureEnumClr().ToString());
                    break;
            }
            return featureString;
        }
        #endregion
    }
}
