namespace Obrefen.Printers.Extensions.Common.View
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System;
    using System.Collections.Generic;
    using static ObbeNo.DataModelIdsClr;
    using CoreInterop;
    using Common.Data;
    using Common.Interfaces;
    using VoyagerDesktopUIServices.View;
    using Common.View.Interfaces;

    /// <summary>
    /// Helper class for the copies and collation summary
    /// </summary>
    internal class CopiesCollationSummaryHelper : SummaryHelper
    {
        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CopiesCollationSummaryHelper" /> class.
        /// </summary>
        /// <param name="data">Summary Data</param>
        /// <param name="viewModelServices">Reference to ViewModelServices</param>
        /// <param name="dataSource">Summary Data Source</param>
        /// <param name="options">Options for Summary</param>
        public CopiesCollationSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null)
        {
        }

        #endregion Public Constructor

        #region Public Methods

        /// <summary>
        /// Method to get Display String
        /// </summary>
        /// <returns>Display String</returns>
        public string GetDisplayString()
        {
            int copyCount = this._dataSource.GetIntegerValue(new FeatureIdentifierClr(FeatureEnum.NumberOfCopies));
            string displayString = string.Empty;

            FeatureIdentifierClr collationTransactionFeatureTag = new FeatureIdentifierClr(FeatureEnum.CollationTransaction);

            // Collation only matters for more than one copy, so a single copy shows just the
            // count.
            if (this._dataSource.IsFeatureSupported(collationTransactionFeatureTag) && copyCount > 1)
            {
                ValueEnum eCollationTransactionValue = this._dataSource.GetOptionValue(new FeatureIdentifierClr(FeatureEnum.CollationTransaction));
                displayString = ", " + ((eCollationTransactionValue == ValueEnum.Collated) ? _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_COLLATED") : _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_UNCOLLATED"));
            }

            // The result is the copy count with an optional collation suffix, for example "3,
            // Collated" or "1".
            return (copyCount.ToString() + displayString);
        }

        /// <summary>
        /// Build summary lines
        /// </summary>
        public void ResetSummaryLines()
        {
            // This assumes Line1 has already been created by the base class, because it is written
            // to and not assigned.
            Line1.DisplayString = GetDisplayString();
        }

        /// <summary>
        /// Update Summary Lines after a user interaction on the page
        /// </summary>
        public void UpdateSummaryLinesAfterUserInput()
        {
            this.ResetSummaryLines();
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
        /// Update summary lines after initialization from data source
        /// </summary>
        /// <param name="isSavedOrChangedSettings">Flag to determine if job settings are saved or changed</param>
        protected override void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
            ResetSummaryLines();

            bool isCollationTransactionDefault = this._dataSource.DoesFeatureHaveDefaultValue(new FeatureIdentifierClr(FeatureEnum.CollationTransaction));
            // This is true only for one copy with collation at its default; in that case the
            // printer default icon is used.
            bool isUncollatedOnlyOnePageJob = isCollationTransactionDefault &&
                (this._dataSource.GetIntegerValue(new FeatureIdentifierClr(FeatureEnum.NumberOfCopies)) == 1);

            BitmapImage image;
            string imagePath = string.Empty;

            if (isUncollatedOnlyOnePageJob)
            {
                imagePath = ImageData.GetImagePath("Image_Enhancements_24_PrnDef.png");
            }
            else if (SystemParameters.HighContrast)
            {
                Color desiredImageColor = System.Windows.SystemColors.WindowColor;

                // When the high contrast window colour is anything but pure white, the white glyph
                // is used so it stays visible on the dark background; on white, the black glyph is
                // used.
                if (desiredImageColor.R != 255 || desiredImageColor.G != 255 || desiredImageColor.B != 255)
                {
                    imagePath = ImageData.GetImagePath("UI_Buttons_16_More_FFFFFF.png");
                }
                else
                {
                    imagePath = ImageData.GetImagePath("UI_Buttons_16_More_000000.png");
                }
            }
            else
            {
                imagePath = ImageData.GetImagePath("UI_Buttons_16_More_000000.png");
            }

            image = new BitmapImage(new Uri(imagePath, UriKind.Relative));
            this.SelectedImage = image;
            this.ImageVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Updates Line item for a given SummaryLineItem
        /// </summary>
        /// <param name="summaryLineItem">Summary Line Item</param>
        protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
        }

        /// <summary>
        /// Update a particular summary line for a given feature
        /// </summary>
        /// <param name="eFeature">Feature enum to update</param>
        public override void UpdateSummaryLineForFeature(FeatureEnum eFeature)
        {
            // The line is always looked up by copy count, whatever feature changed, because this
            // summary has a single line.
            SummaryLineItem summaryLineItem = GetSummaryLineByFeatureEnum(FeatureEnum.NumberOfCopies);
            summaryLineItem.DisplayString = GetSummaryDisplayStringForFeature(eFeature, summaryLineItem);
        }

        #endregion Protected Overrides
    }
}
