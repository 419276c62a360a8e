namespace Obrefen.Printers.Extensions.Common.View
{
    using System.Collections.Generic;
    using static ObbeNo.DataModelIdsClr;
    using Common.Data;
    using Common.Interfaces;
    using VoyagerDesktopUIServices.View;
    using Common.View.Interfaces;

    /// <summary>
    /// Helper class for the covers summary
    /// </summary>
    internal class CoversSummaryHelper : PaperBaseSummaryHelper
    {
        #region Private Data Members
        /// <summary>
        /// sets the type for representing the drop-down values.
        /// Select by Attribute - true, Select by Name - false.
        /// </summary>
        private bool _isSelectByAttribute;
        #endregion Private Data Members

        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CoversSummaryHelper" /> class.
        /// </summary>
        /// <param name="data">Summary data</param>
        /// <param name="actionContext">The Context for accessing RequestManager</param>
        /// <param name="viewModelServices">Reference to ViewModelServices</param>
        /// <param name="dataSource">Summary data source</param>
        /// <param name="options">Options for Summary</param>
        /// <param name="isSelectByAttribute">True for select by attribute, false for select by name</param>
        public CoversSummaryHelper(SummaryData data, string actionContext, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options, bool isSelectByAttribute)
            : base(data, actionContext, viewModelServices, dataSource, options)
        {
            _isSelectByAttribute = isSelectByAttribute;
        }
        #endregion Public Constructor

        #region Public Methods
        /// <summary>
        /// Update a particular summary line for a given feature and update the summary image
        /// </summary>
        /// <param name="eFeature">Feature enum to update</param>
        public override void UpdateSummaryAfterUserInput(FeatureEnum eFeature)
        {
            bool select;
            bool invert;

            if (_isSelectByAttribute)
            {
                if ((eFeature == FeatureEnum.OutputDeviceSource) ||
                    (eFeature == FeatureEnum.InputDeviceMedia))
                {
                    if (_dataSource.IsFeatureSupported(FeatureEnum.OutputDeviceSource))
                    {
                        // Whether media is selected by name only is recomputed whenever the source
                        // or media changes, before the visibility rules below use it.
                        _isMediaByNameOnly = (_dataSource.GetOptionValue(FeatureEnum.OutputDeviceSource) == ValueEnum.OutputDeviceByName);
                        UpdateSummaryLineItemText(this.GetSummaryLineByFeatureEnum(FeatureEnum.InputDeviceMedia));
                        this.UpdateSummaryImageBasedOnCurrentValues();
                    }
                }
                select = (this.GetCurrentValueForFeature(FeatureEnum.InputDeviceMedia) == ValueEnum.AutoSelect);
                // When media is selected by name or set to auto select, the media line is shown
                // and the attribute lines are hidden.
                invert = _isMediaByNameOnly || select;
                this.SetSummaryLineVisibility(FeatureEnum.InputDeviceMedia, invert);
                ValueEnum inputDeviceImageShift = this.GetCurrentValueForFeature(FeatureEnum.DeviceImageShift);
                // Image shift counts as active unless it is none or off, and an active image shift
                // also hides the punch and limits lines.
                bool isImageShift = (inputDeviceImageShift != ValueEnum.ImageShiftEnum_None) && (inputDeviceImageShift != ValueEnum.Off);
                this.SetSummaryLineVisibility(FeatureEnum.CoversPublicationStd, !invert && (this.GetCurrentValueForFeature(FeatureEnum.CoversPublicationStd) != ValueEnum.Off));
                this.SetSummaryLineVisibility(FeatureEnum.PunchStd, !invert && !isImageShift && (this.GetCurrentValueForFeature(FeatureEnum.PunchStd) != ValueEnum.Off));
                this.SetSummaryLineVisibility(FeatureEnum.InputOutputLimits, !invert && !isImageShift && (this.GetCurrentValueForFeature(FeatureEnum.InputOutputLimits) != ValueEnum.Off));
                // The post-feed line is shown based on the special exceptions value, not on its
                // own feature.
                this.SetSummaryLineVisibility(FeatureEnum.DevicePostFeedMinimumEnableStd, !invert && (this.GetCurrentValueForFeature(FeatureEnum.FoiSpecialExceptionsV2) != ValueEnum.Off));
                this.SetSummaryLineVisibility(FeatureEnum.DeviceImageShift, !invert && isImageShift);
            }
            else
            {
                ValueEnum deviceImageShift = this.GetCurrentValueForFeature(FeatureEnum.DeviceImageShift);
                bool isImageShift = (deviceImageShift != ValueEnum.ImageShiftEnum_None) && (deviceImageShift != ValueEnum.Off);
                this.SetSummaryLineVisibility(FeatureEnum.DeviceImageShift, isImageShift);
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
            if (_isSelectByAttribute)
            {
                // The height grows with the optional features. Attribute mode shows 3 rows, 4 with
                // input and output limits, and 5 when special exceptions are also supported.
                if (_dataSource.IsFeatureSupported(FeatureEnum.InputOutputLimits))
                {
                    if (_dataSource.IsFeatureSupported(FeatureEnum.FoiSpecialExceptionsV2))
                    {
                        return VDConstants.SUMMARY_HEIGHT_5_FEATURE;
                    }
                    return VDConstants.SUMMARY_HEIGHT_4_FEATURE;
                }
                else
                {
                    return VDConstants.SUMMARY_HEIGHT_3_FEATURE;
                }
               
            }
            else
            {
                return VDConstants.SUMMARY_HEIGHT_3_FEATURE;
            }
        }


        /// <summary>
        /// Updates the image associated with this summary based on the provided values by using
        /// summaryTemplateData
        /// </summary>
        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            if (!_isSelectByAttribute)
            {
                ValueEnum eSource = this._dataSource.GetOptionValue(FeatureEnum.DeviceImageShift);
                ImageData imageData = GetImageForCurrentValueForFeature(FeatureEnum.DeviceImageShift);
                this.SetSummaryImage(imageData);
                // Reset the overlay image.  Only show overlay image when media color/type is one of the base images
                this.SetSummaryImageOverlay(null);
            }
            else
            {
                if (_dataSource.IsFeatureSupported(FeatureEnum.InputDeviceMedia))
                {
                    ValueEnum eSource = this._dataSource.GetOptionValue(FeatureEnum.InputDeviceMedia);
                    // Media takes priority for the icon unless it is off or selected by name; next
                    // comes an active image shift, and otherwise the media colour and type images
                    // are used.
                    if ((eSource != ValueEnum.Off) && (!_isMediaByNameOnly))
                    {
                        ImageData imageData = GetImageForCurrentValueForFeature(FeatureEnum.InputDeviceMedia);
                        this.SetSummaryImage(imageData);
                        // Reset the overlay image.  Only show overlay image when media color/type is one of the base images
                        this.SetSummaryImageOverlay(null);
                        return;
                    }
                }
                if (_dataSource.IsFeatureSupported(FeatureEnum.DeviceImageShift))
                {
                    ValueEnum eSource = this._dataSource.GetOptionValue(FeatureEnum.DeviceImageShift);
                    if ((eSource != ValueEnum.ImageShiftEnum_None) && (eSource != ValueEnum.Off))
                    {
                        ImageData imageData = GetImageForCurrentValueForFeature(FeatureEnum.DeviceImageShift);
                        this.SetSummaryImage(imageData);
                        // Reset the overlay image.  Only show overlay image when media color/type is one of the base images
                        this.SetSummaryImageOverlay(null);
                        return;
                    }
                }
                this.SetMediaImagesBasedOnColorAndType();
            }
        }
        #endregion Protected Overrides
    }
}
