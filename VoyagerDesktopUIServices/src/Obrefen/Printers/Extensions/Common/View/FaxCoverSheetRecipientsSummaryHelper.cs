namespace Obrefen.Printers.Extensions.Common.View
{
    using System;
    using System.Windows.Media.Imaging;
    using System.Collections.Generic;
    using VoyagerDesktopUIServices.View;
    using Common.Data;
    using Common.Interfaces;
    using static ObbeNo.DataModelIdsClr;
    using CoreInterop;
    using Common.View.Interfaces;

    /// <summary>
    /// Cover Sheet Recipients BUI page summary helper
    /// </summary>
    internal class FaxCoverSheetRecipientsSummaryHelper : SummaryHelper
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FaxCoverSheetRecipientsSummaryHelper" /> class.
        /// </summary>
        /// <param name="data">Summary data</param>
        /// <param name="viewModelServices">Reference to ViewModelServices</param>
        /// <param name="dataSource">Summary data source</param>
        /// <param name="options">Options for Summary</param>
        public FaxCoverSheetRecipientsSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null)
        {
        }
        #endregion

        #region Protected Overrides to Handle Different Summaries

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
        /// Updates Line item for a given SummaryLineItem
        /// </summary>
        /// <param name="summaryLineItem">Summary Line Item</param>
        protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
            // When the recipient is custom, the line shows the custom name directly and the image
            // is refreshed; otherwise the base text is used.
            if (this._dataSource.GetOptionValue(new FeatureIdentifierClr(FeatureEnum.CoverSheetCustomizeContent, FeatureEnum.CoverSheetTo)) == ValueEnum.Custom)
            {
                summaryLineItem.DisplayString = _dataSource.GetStringValue(new FeatureIdentifierClr(FeatureEnum.CoverSheetCustomizeContent, FeatureEnum.CoverSheetCustomName, FeatureEnum.CoverSheetCustomNameValue));
                this.UpdateSummaryImageBasedOnCurrentValues();
            }
            else
            {
                base.UpdateSummaryLineItemText(summaryLineItem);
            }
        }

        /// <summary>
        /// Updates the image based on current values
        /// </summary>
        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            string imagePath = "Fax_24_CoverSheet_Recipients.png";

            string finalImagePath = ImageData.GetImagePath(imagePath);

            BitmapImage image = new BitmapImage(new Uri(finalImagePath, UriKind.Relative));

            SelectedImage = image;

            ImageVisibility = System.Windows.Visibility.Visible;
        }

        #endregion Protected Overrides to Handle Different Summaries
    }
}
