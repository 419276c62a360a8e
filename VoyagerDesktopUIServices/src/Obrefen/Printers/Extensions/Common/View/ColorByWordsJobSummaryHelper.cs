namespace Obrefen.Printers.Extensions.Common.View
{
    using System.Collections.Generic;
    using System.Windows;
    using CoreInterop;
    using Common.Data;
    using Common.Interfaces;
    using static ObbeNo.DataModelIdsClr;
    using System.Windows.Media.Imaging;
    using System;
    using VoyagerDesktopUIServices.View;
    using Common.View.Interfaces;

    /// <summary>
    /// Color By Words Job based Summary Helper
    /// </summary>
    internal class ColorByWordsJobSummaryHelper : SummaryHelper
    {
        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorByWordsJobSummaryHelper" /> class.
        /// </summary>
        /// <param name="data">Summary data</param>
        /// <param name="viewModelServices">Reference to ViewModelServices</param>
        /// <param name="dataSource">Summary Data Source</param>
        /// <param name="options">Options for Summary</param>
        public ColorByWordsJobSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options)
            : base(data, viewModelServices, dataSource, options, null)
        {
        }

        #endregion Public Constructor

        #region Public Methods

        /// <summary>
        /// Build summary lines
        /// </summary>
        public void ResetSummaryLines()
        {
            // Each keyword sentence becomes one summary line, and at most six rows are shown.
            IList<string> cbwStrings = _dataSource.GetListOfStringsValue(new FeatureIdentifierClr(FeatureEnum.REX, FeatureEnum.FAR_CBW_KEYWORD));

            // Rows from a previous, longer list are hidden before the current rows are built.
            Line2 = this.CreateHiddenSummaryLineItem();
            Line3 = this.CreateHiddenSummaryLineItem();
            Line4 = this.CreateHiddenSummaryLineItem();
            Line5 = this.CreateHiddenSummaryLineItem();
            Line6 = this.CreateHiddenSummaryLineItem();

            // The index starts at zero, and each line created below raises it by one, so it ends
            // equal to the number of rows shown.
            SummaryTemplateIndex = 0;

            if (cbwStrings.Count == 0)
            {
                // An empty list still yields one row, "Off", which brings the index to 1.
                Line1 = this.CreateOffSummaryLineItem();
            }

            if (cbwStrings.Count >= 1)
            {
                Line1 = this.CreateSummaryLineItem(cbwStrings[0]);
            }

            if (cbwStrings.Count >= 2)
            {
                Line2 = this.CreateSummaryLineItem(cbwStrings[1]);
            }

            if (cbwStrings.Count >= 3)
            {
                Line3 = this.CreateSummaryLineItem(cbwStrings[2]);
            }

            if (cbwStrings.Count >= 4)
            {
                Line4 = this.CreateSummaryLineItem(cbwStrings[3]);
            }

            if (cbwStrings.Count >= 5)
            {
                Line5 = this.CreateSummaryLineItem(cbwStrings[4]);
            }

            // Exactly six keywords are all shown, while seven or more show five keywords and then
            // an ellipsis row. For example, eight keywords give five sentences plus the ellipsis,
            // with an index of 6.
            if (cbwStrings.Count == 6)
            {
                Line6 = this.CreateSummaryLineItem(cbwStrings[5]);
            }
            else if (cbwStrings.Count > 6)
            {
                 Line6 = this.CreateMoreSummaryLineItem();
            }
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
            // The lines must exist before the height is recomputed from the visible lines.
            ResetSummaryLines();

            UpdateImage();

            UpdateSummaryHeightBasedOnVisibleLines();
        }

        /// <summary>
        /// Updates the Line item for a giving SummaryLineItem
        /// </summary>
        /// <param name="summaryLineItem">Summary Line Item</param>
        protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
        }

        #endregion Protected Overrides

        #region Private Methods

        /// <summary>
        /// Adds string for each CBW line
        /// </summary>
        /// <param name="cbwString">CBW string</param>
        /// <returns>Summary line created</returns>
        private SummaryLineItem CreateSummaryLineItem(string cbwString)
        {
            SummaryLineItem lineItem = new SummaryLineItem(null);

            lineItem.ItemVisibility = Visibility.Visible;
            lineItem.DisplayString = GenerateDisplayStringforCBWString(cbwString);

            // Increment for the next summary item
            SummaryTemplateIndex++;

            return lineItem;
        }

        /// <summary>
        /// Generated a displayString for CBW String
        /// </summary>
        /// <param name="cbwString">CBW string</param>
        /// <returns>DisplayString</returns>
        private string GenerateDisplayStringforCBWString(string cbwString)
        {
            return VoyagerDesktopUIServices.View.Tiles.ColorByWordsTile.GetListBoxItemDisplayStringFromCBWSentence(cbwString, true, ValueEnum.DEFAULT_VALUE);
        }

        /// <summary>
        /// Creates string fo  more item
        /// </summary>
        /// <returns>Summary Line Item</returns>
        private SummaryLineItem CreateMoreSummaryLineItem()
        {
            SummaryLineItem lineItem = new SummaryLineItem(null);

            lineItem.ItemVisibility = Visibility.Visible;
            lineItem.DisplayString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_ELLIPSIS"); // Get String from Resource

            // Increment for the next summary item
            SummaryTemplateIndex++;

            return lineItem;
        }

        /// <summary>
        /// Creates a hidden line item for an unused row
        /// </summary>
        /// <returns>Summary Line Item</returns>
        private SummaryLineItem CreateHiddenSummaryLineItem()
        {
            SummaryLineItem lineItem = new SummaryLineItem(null);

            lineItem.ItemVisibility = Visibility.Collapsed;

            return lineItem;
        }

        /// <summary>
        /// Creates string for off item
        /// </summary>
        /// <returns>Summary Line Item</returns>
        private SummaryLineItem CreateOffSummaryLineItem()
        {
            SummaryLineItem lineItem = new SummaryLineItem(null);

            lineItem.ItemVisibility = Visibility.Visible;
            lineItem.DisplayString = _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_OFF"); // Get String from Resource

            // Increment for the next summary item
            SummaryTemplateIndex++;

            return lineItem;
        }

        /// <summary>
        /// Set the image for the summary
        /// </summary>
        private void UpdateImage()
        {
            // set summary image for CBW
            string imagePath = ImageData.GetImagePath("Image_ColorByWords_24_Icon.png");

            BitmapImage image = new BitmapImage(new Uri(imagePath, UriKind.Relative));

            SelectedImage = image;
            ImageVisibility = Visibility.Visible;
        }

        #endregion Private Methods
    }
}
