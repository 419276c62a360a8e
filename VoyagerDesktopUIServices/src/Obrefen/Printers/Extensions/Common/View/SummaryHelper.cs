/*
 * Serves as the view model behind a summary tile: it turns the summary data's items into line
 * objects, fills each line's text from the matching option or from the data source, and picks the
 * tile's picture, template and height. The static factory picks the helper class for the data's
 * presentation type. Initialize must run first: it fills _lines, which every later lookup, text
 * update and option-based picture reads, and it copies the first seven lines into the slots behind
 * Line1 to Line7. Afterwards UpdateSummaryLineForFeature refreshes single lines, and the height
 * always follows the number of visible slots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using CoreInterop;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using VoyagerDesktopUIServices.View;

namespace Obrefen.Printers.Extensions.Common.View
{
    /// <summary>
    /// The view model of a summary (the lines, picture and header that a summary tile shows for
    /// a group of features). The lines are built from the summary data's items and read their
    /// values from the summary data source (the tile, or the presets and changed-settings
    /// utilities). This class is the standard summary; the helpers of the other summary
    /// presentations derive from it, and ConstructSummaryHelper picks the one for a summary.
    /// </summary>
    public class SummaryHelper : INotifyPropertyChanged
    {
        /// <summary>
        /// The pictures of the finishing summaries.
        /// </summary>
        protected enum FinishingImageEnum
        {
            /// <summary>
            /// NO_FINISHING has no case of its own in GetFinishingImageString, so it gets the
            /// default file name there, like any value without a case.
            /// </summary>
            NO_FINISHING,
            S1,
            S2,
            S4,
            SM,
            H2,
            H3,
            H4,
            ZHALF,
            MULTI_SHF,
            MULTI_SH,
            MULTI_SF,
            MULTI_HF,
            BOOKLET_FOLD,
            BOOKLET_FOLD_STAPLE,
            BOOKLET_LAYOUT,
            PAD,
            DFA,
            TRIMMING
        }

        /// <summary>
        /// Caps the bound lines: items past the seventh still get a line in _lines and are still
        /// updated and searched, but no LineN property shows them. Raising it also needs new LineN
        /// properties, because SetLine raises "Line" plus the slot number.
        /// </summary>
        private const int MAXIMUM_LINES = 7;

        protected SummaryData _summaryData;
        protected IViewModelServices _viewModelServices;
        protected ISummaryDataSource _dataSource;
        /// <summary>
        /// Never null after the constructor, so FindOption can fall back to it without a null
        /// check.
        /// </summary>
        protected List<OptionData> _options;
        protected string _actionContext;

        /// <summary>
        /// Every line Initialize built, in item order, including those past the seventh.
        /// </summary>
        private readonly List<SummaryLineItem> _lines = new List<SummaryLineItem>();
        /// <summary>
        /// Slot i backs property Line(i+1); a null slot means the template shows fewer lines.
        /// </summary>
        private readonly SummaryLineItem[] _numberedLines = new SummaryLineItem[MAXIMUM_LINES];
        private string _summaryHeaderLabel;
        private ImageSource _selectedImage;
        private ImageSource _selectedOverlayImage;
        /// <summary>
        /// The picture stays collapsed until SetSummaryImage creates an image source.
        /// </summary>
        private Visibility _imageVisibility = Visibility.Collapsed;
        private Visibility _summaryVisibility = Visibility.Visible;
        private Visibility _infoImageVisibility = Visibility.Collapsed;
        private string _infoButtonTooltip;
        private int _summaryTemplateIndex;
        private int _summaryHeight;

        public SummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource, List<OptionData> options, string actionContext = null)
        {
            _summaryData = data;
            _viewModelServices = viewModelServices;
            _dataSource = dataSource;
            // A null options list becomes an empty one, so option lookups simply find nothing.
            _options = options ?? new List<OptionData>();
            _actionContext = actionContext;
        }

        /// <summary>
        /// Makes the helper for the summary's presentation. The action context is given by
        /// summaries opened from a dialog action (paper and covers use it); the object to bind to
        /// is the tile the helper's properties are shown by.
        /// </summary>
        public static SummaryHelper ConstructSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource,
            List<OptionData> options, string actionContext = null, object objectToBindTo = null)
        {
            // data must not be null, because its presentation type is read first. Types without a
            // case fall through to this class itself.
            switch (data.PresentationType)
            {
                case SummaryData.SummaryPresentationType.PAPER_SUMMARY:
                    return new PaperSummaryHelper(data, actionContext, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.SPECIAL_PAGES_MEDIA_SUMMARY:
                    return new SpecialPagesMediaSummaryHelper(data, actionContext, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.ADVANCED_PAPER_SUMMARY:
                    return new AdvancedPaperSummaryHelper(data, actionContext, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.COVERS_SUMMARY:
                    // Covers and perfect binding covers share one helper class and differ only in
                    // this flag.
                    return new CoversSummaryHelper(data, actionContext, viewModelServices, dataSource, options, true);
                case SummaryData.SummaryPresentationType.PERFECT_BINDING_COVER_SUMMARY:
                    return new CoversSummaryHelper(data, actionContext, viewModelServices, dataSource, options, false);
                case SummaryData.SummaryPresentationType.FINISHING_SUMMARY:
                    return new FinishingSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.ADVANCED_FINISHING_SUMMARY:
                    return new AdvancedFinishingSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.PAD_ADVANCED_FINISHING_SUMMARY:
                    return new PadAdvancedFinishingSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.TRIMMER_ADVANCED_FINISHING_SUMMARY:
                    return new TwoSidedTrimAdvancedFinishingSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.LAYOUT_SUMMARY:
                    return new LayoutSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.COLOR_BY_WORDS_SUMMARY:
                    return new ColorByWordsSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.COLOR_BY_WORDS_JOB_SUMMARY:
                    return new ColorByWordsJobSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.IMAGE_SHIFT_SUMMARY:
                    return new ImageShiftSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.CUSTOM_COLOR_SUMMARY:
                    return new CustomColorSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.MULTI_STAPLE_SUMMARY:
                    return new MultiStapleSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.COPIES_COLLATION_SUMMARY:
                    return new CopiesCollationSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.ANNOTATION_SUMMARY:
                    return new AnnotationSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.COLOR_ADJUSTMENTS_SUMMARY:
                    return new ColorAdjustmentsSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.JOB_NOTES_SUMMARY:
                    return new JobNotesSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.SPOT_COLORANT_SUMMARY:
                    return new SpotColorantSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.COLOR_CORRECTION_SUMMARY:
                    return new ColorCorrectionSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.FAX_SENDER_SUMMARY:
                    return new FaxSenderSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.FAX_RECIPIENTS_LIST_SUMMARY:
                    return new FaxRecipientsSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.FAX_COVER_SHEET_RECIPIENTS_SUMMARY:
                    return new FaxCoverSheetRecipientsSummaryHelper(data, viewModelServices, dataSource, options);
                case SummaryData.SummaryPresentationType.FAX_SEND_TIME_SUMMARY:
                    return new FaxSendTimeSummaryHelper(data, viewModelServices, dataSource, options);
                default:
                    return new SummaryHelper(data, viewModelServices, dataSource, options, actionContext);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties shown by the summary templates

        /// <summary>
        /// Set by Initialize from the summary name; stays null when the summary has no name.
        /// </summary>
        public string SummaryHeaderLabel
        {
            get { return _summaryHeaderLabel; }
            set { _summaryHeaderLabel = value; OnPropertyChanged("SummaryHeaderLabel"); }
        }

        /// <summary>
        /// Setting a LineN property changes only the bound slot, not _lines, so feature lookups and
        /// option searches never see a line that was set this way.
        /// </summary>
        public SummaryLineItem Line1 { get { return _numberedLines[0]; } set { SetLine(0, value); } }
        public SummaryLineItem Line2 { get { return _numberedLines[1]; } set { SetLine(1, value); } }
        public SummaryLineItem Line3 { get { return _numberedLines[2]; } set { SetLine(2, value); } }
        public SummaryLineItem Line4 { get { return _numberedLines[3]; } set { SetLine(3, value); } }
        public SummaryLineItem Line5 { get { return _numberedLines[4]; } set { SetLine(4, value); } }
        public SummaryLineItem Line6 { get { return _numberedLines[5]; } set { SetLine(5, value); } }
        public SummaryLineItem Line7 { get { return _numberedLines[6]; } set { SetLine(6, value); } }

        public ImageSource SelectedImage
        {
            get { return _selectedImage; }
            set { _selectedImage = value; OnPropertyChanged("SelectedImage"); }
        }

        /// <summary>
        /// A picture drawn over SelectedImage (such as the media type over the paper colour).
        /// </summary>
        public ImageSource SelectedOverlayImage
        {
            get { return _selectedOverlayImage; }
            set { _selectedOverlayImage = value; OnPropertyChanged("SelectedOverlayImage"); }
        }

        /// <summary>
        /// Kept in step with SelectedImage by SetSummaryImage.
        /// </summary>
        public Visibility ImageVisibility
        {
            get { return _imageVisibility; }
            set { _imageVisibility = value; OnPropertyChanged("ImageVisibility"); }
        }

        public Visibility SummaryVisibility
        {
            get { return _summaryVisibility; }
            set { _summaryVisibility = value; OnPropertyChanged("SummaryVisibility"); }
        }

        public Visibility InfoImageVisibility
        {
            get { return _infoImageVisibility; }
            set { _infoImageVisibility = value; OnPropertyChanged("InfoImageVisibility"); }
        }

        public string InfoButtonTooltip
        {
            get { return _infoButtonTooltip; }
            set { _infoButtonTooltip = value; OnPropertyChanged("InfoButtonTooltip"); }
        }

        /// <summary>
        /// Which summary template the tile shows: by default the number of lines.
        /// </summary>
        public int SummaryTemplateIndex
        {
            get { return _summaryTemplateIndex; }
            set { _summaryTemplateIndex = value; OnPropertyChanged("SummaryTemplateIndex"); }
        }

        public int SummaryHeight
        {
            // Follows the count of visible lines, not the template index, so collapsing a line
            // shrinks the tile while the template stays the same.
            get { return _summaryHeight; }
            set { _summaryHeight = value; OnPropertyChanged("SummaryHeight"); }
        }

        #endregion

        /// <summary>
        /// Builds the lines from the summary items, fills in their text and the picture. With
        /// registerFeatures the data source is told which features the summary shows (a tile
        /// then listens to them); items whose feature it does not summarize get no line.
        /// </summary>
        public void Initialize(bool registerFeatures, bool isSavedOrChangedSettings)
        {
            if (_summaryData.SummaryName != null)
            {
                // The string request manager refreshes the name's display string before it is read
                // into the header.
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(_summaryData.SummaryName);
                SummaryHeaderLabel = _summaryData.SummaryName.DisplayString;
            }

            // Clearing lets Initialize run again and rebuild every line from scratch.
            _lines.Clear();
            // A null item list counts as empty: all seven slots then become null, the template
            // index is 0 and the height is the no-header value.
            foreach (SummaryItemData itemData in _summaryData.SummaryItems ?? new List<SummaryItemData>())
            {
                if (itemData.Feature == null)
                {
                    continue;
                }
                // The && short-circuits, so without registerFeatures the data source is never
                // asked and no item with a feature is dropped. With it, an item is dropped when
                // the source refuses to register its feature.
                if (registerFeatures && !_dataSource.RegisterFeatureAsBeingSummarized(itemData.Type, itemData.Feature.GetLeafFeatureEnumClr()))
                {
                    continue;
                }
                SummaryLineItem line = new SummaryLineItem(itemData);
                // Text is filled before visibility, and both before the line joins _lines.
                UpdateSummaryLineItemText(line);
                UpdateLineVisibilityForSpecified(line);
                _lines.Add(line);
            }

            // Every slot is written, including with null, so slots left from an earlier Initialize
            // are cleared and each LineN raises a change.
            for (int i = 0; i < MAXIMUM_LINES; i++)
            {
                SetLine(i, i < _lines.Count ? _lines[i] : null);
            }
            // Counts all built lines, collapsed ones included: 3 items give template 3, while 9
            // items give 7.
            SummaryTemplateIndex = Math.Min(_lines.Count, MAXIMUM_LINES);

            // Must follow the line loop, because an option-based picture reads the first line in
            // _lines.
            UpdateSummaryImageBasedOnCurrentValues();
            // The hook runs after the picture and before the height, so visibility changes made by
            // a helper are counted in the height.
            OnInitializeSummaryCompleted(isSavedOrChangedSettings);
            UpdateSummaryHeightBasedOnVisibleLines();
        }

        /// <summary>
        /// Refreshes the line of a feature after its value changed.
        /// </summary>
        public virtual void UpdateSummaryLineForFeature(FeatureEnum eFeature)
        {
            // If no line has this feature (it is not summarized, or Initialize has not run), the
            // method leaves everything unchanged.
            SummaryLineItem line = GetSummaryLineByFeatureEnum(eFeature);
            if (line == null)
            {
                return;
            }
            UpdateSummaryLineItemText(line);
            UpdateLineVisibilityForSpecified(line);
            // The line may have been collapsed or shown again, so the height is recomputed.
            UpdateSummaryHeightBasedOnVisibleLines();
        }

        /// <summary>
        /// Called by the views after they set the text of a line themselves.
        /// </summary>
        public virtual void LineItemDisplayStringChanged(SummaryLineItem lineItem)
        {
        }

        /// <summary>
        /// Sets the summary picture: the summary data's picture, or the picture of the current
        /// value of the first line when the picture follows the option.
        /// </summary>
        public virtual void UpdateSummaryImageBasedOnCurrentValues()
        {
            ImageData image = _summaryData.Image;
            // Only an option-based picture with at least one line follows the first line's current
            // value; otherwise the summary's own picture is used as it is, and an option-based one
            // with no lines is resolved by CreateImageSource.
            if (image != null && image.Request == ImageRequest.OPTION_BASED && _lines.Count > 0)
            {
                // When no option matches the current value or the option has no picture, this
                // yields null and the picture is hidden.
                image = GetImageForCurrentValueForFeature(_lines[0].Data.Feature);
            }
            SetSummaryImage(image);
        }

        public virtual SummaryLineItem GetSummaryLineByFeatureEnum(FeatureEnum eFeature)
        {
            // Compares leaf features; when two items share a feature, only the first line is ever
            // found.
            return _lines.FirstOrDefault(line => line.Data != null && line.Data.Feature != null && line.Data.Feature.GetLeafFeatureEnumClr() == eFeature);
        }

        /// <summary>
        /// Shows the information button with the restriction messages, or hides it.
        /// </summary>
        public void UpdateInfoButton(bool restrictionsApplied, bool configRestrictionsApplied, string informationString)
        {
            // The tooltip is set even when the button is collapsed.
            InfoButtonTooltip = informationString;
            // Either kind of restriction shows the button; it is hidden only when neither applies.
            InfoImageVisibility = (restrictionsApplied || configRestrictionsApplied) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The text of the visible lines, for screen readers.
        /// </summary>
        public string GetAutomationValueString()
        {
            // Reads only the seven slots, skipping hidden and empty lines; lines with texts "A4"
            // and "Plain" give "A4, Plain".
            return string.Join(", ", _numberedLines
                .Where(line => line != null && line.ItemVisibility == Visibility.Visible && !string.IsNullOrEmpty(line.DisplayString))
                .Select(line => line.DisplayString));
        }

        #region For the summary helpers

        protected virtual void OnInitializeSummaryCompleted(bool isSavedOrChangedSettings)
        {
        }

        protected virtual void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
            // Lines without data or feature keep whatever text they had.
            if (summaryLineItem.Data == null || summaryLineItem.Data.Feature == null)
            {
                return;
            }
            summaryLineItem.DisplayString = GetSummaryDisplayStringForFeature(summaryLineItem.Data.Feature.GetLeafFeatureEnumClr(), summaryLineItem);
        }

        /// <summary>
        /// The text of a line: for a selected option the display string of the current value's
        /// option, else (or when no option matches) what the data source makes of the item.
        /// </summary>
        protected virtual string GetSummaryDisplayStringForFeature(FeatureEnum eFeature, SummaryLineItem lineItem)
        {
            if (lineItem == null || lineItem.Data == null)
            {
                return null;
            }
            // A line with no feature of its own is looked up by the feature number that was passed
            // in.
            FeatureIdentifierClr feature = lineItem.Data.Feature ?? new FeatureIdentifierClr(eFeature);
            if (lineItem.Data.Type == SummaryItemData.SummaryItemType.SELECTED_OPTION)
            {
                // The current value is found among the options; a null result falls through to the
                // data source below.
                string displayString = GetSummaryDisplayStringFromSummaryLineItemData(lineItem, _dataSource.GetOptionValue(feature));
                if (displayString != null)
                {
                    return displayString;
                }
            }
            // Reached for item types other than a selected option, and for selected options whose
            // value has no listed option or no display data.
            return _dataSource.GetDisplayStringFromDataSource(lineItem.Data.Type, feature);
        }

        /// <summary>
        /// The display string of the option for the value, from the line's own options or the
        /// summary's; null when none is listed.
        /// </summary>
        protected string GetSummaryDisplayStringFromSummaryLineItemData(SummaryLineItem lineItem, ValueEnum eValue)
        {
            // A null feature lets FindOption accept the options of any line.
            OptionData option = FindOption(lineItem.Data != null ? lineItem.Data.Feature : null, eValue);
            if (option == null || option.DisplayData == null)
            {
                return null;
            }
            if (lineItem.Data != null && lineItem.Data.Feature != null)
            {
                // With a feature known, the display string is refreshed for that feature, value
                // and an unspecified context; without one, only from the display data.
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData, lineItem.Data.Feature, eValue, DisplayContext.UNSPECIFIED);
            }
            else
            {
                _viewModelServices.GetStringRequestManager().UpdateDisplayString(option.DisplayData);
            }
            return option.DisplayData.DisplayString;
        }

        protected ValueEnum GetCurrentValueForFeature(FeatureEnum eFeature)
        {
            return _dataSource.GetOptionValue(eFeature);
        }

        /// <summary>
        /// The public overloads all resolve the current or given value and end in the private
        /// method below.
        /// </summary>
        protected ImageData GetImageForCurrentValueForFeature(FeatureEnum eFeature)
        {
            return GetImageForValueForFeature(new FeatureIdentifierClr(eFeature), _dataSource.GetOptionValue(eFeature));
        }

        protected ImageData GetImageForCurrentValueForFeature(FeatureIdentifierClr feature)
        {
            return GetImageForValueForFeature(feature, _dataSource.GetOptionValue(feature));
        }

        protected ImageData GetImageForValueForFeature(FeatureEnum eFeature, ValueEnum eValue)
        {
            return GetImageForValueForFeature(new FeatureIdentifierClr(eFeature), eValue);
        }

        /// <summary>
        /// The picture of the option for the value, with an option-based request resolved to
        /// its file; null when the option has none.
        /// </summary>
        private ImageData GetImageForValueForFeature(FeatureIdentifierClr feature, ValueEnum eValue)
        {
            OptionData option = FindOption(feature, eValue);
            if (option == null || option.Image == null)
            {
                return null;
            }
            if (option.Image.Request == ImageRequest.OPTION_BASED)
            {
                // An option-based picture is resolved to a file name for this value and returned
                // as a new ImageData carrying only that source.
                return new ImageData() { Source = _viewModelServices.GetImageRequestManager().GetImageFilename(option.Image, eValue) };
            }
            return option.Image;
        }

        protected void SetSummaryImage(ImageData image)
        {
            // A null image, or one whose file name resolves to nothing, gives a null source and so
            // collapses the picture.
            SelectedImage = CreateImageSource(image);
            ImageVisibility = SelectedImage != null ? Visibility.Visible : Visibility.Collapsed;
        }

        protected void SetSummaryImageOverlay(ImageData image)
        {
            // The overlay has no visibility of its own; a null source simply draws nothing.
            SelectedOverlayImage = CreateImageSource(image);
        }

        /// <summary>
        /// Shows or hides the line of the feature; returns whether a line of the feature is now shown.
        /// </summary>
        public bool SetSummaryLineVisibility(FeatureEnum eFeature, bool isVisible)
        {
            // Only the first line of the feature is changed, and the height is not recomputed
            // here.
            return SetSummaryLineVisibility(GetSummaryLineByFeatureEnum(eFeature), isVisible);
        }

        public bool SetSummaryLineVisibility(SummaryLineItem line, bool isVisible)
        {
            if (line == null)
            {
                // No line to change, so no line is shown.
                return false;
            }
            line.ItemVisibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
            // Returns the requested state, which is what the line now shows.
            return isVisible;
        }

        /// <summary>
        /// Height of the summary for a template index (the number of lines); helpers whose
        /// templates differ override it.
        /// </summary>
        protected virtual int GetSummaryHeight(int index)
        {
            return GetSummaryHeightByIndex(index);
        }

        protected int GetSummaryHeightByIndex(int index)
        {
            // Index 0 maps to the no-header height, 1 to 5 to their own heights, and 6 and above
            // all share the six-feature height, so 7 visible lines get the six-line height.
            switch (index)
            {
                case 0:
                    return VDConstants.SUMMARY_HEIGHT_NO_HEADER_1_FEATURE;
                case 1:
                    return VDConstants.SUMMARY_HEIGHT_1_FEATURE;
                case 2:
                    return VDConstants.SUMMARY_HEIGHT_2_FEATURE;
                case 3:
                    return VDConstants.SUMMARY_HEIGHT_3_FEATURE;
                case 4:
                    return VDConstants.SUMMARY_HEIGHT_4_FEATURE;
                case 5:
                    return VDConstants.SUMMARY_HEIGHT_5_FEATURE;
                default:
                    return VDConstants.SUMMARY_HEIGHT_6_FEATURE;
            }
        }

        protected void UpdateSummaryHeightBasedOnVisibleLines()
        {
            // Counts only the seven slots and only lines that are visible, so hidden and unbound
            // lines add nothing.
            int visibleLines = _numberedLines.Count(line => line != null && line.ItemVisibility == Visibility.Visible);
            SummaryHeight = GetSummaryHeight(visibleLines);
        }

        protected string GetFinishingImageString(FinishingImageEnum eImage)
        {
            // Returns bare file names; the path is built later, when CreateImageSource loads the
            // picture.
            switch (eImage)
            {
                case FinishingImageEnum.S1:
                    return "Finishing_24_Stapling_1.png";
                case FinishingImageEnum.S2:
                    return "Finishing_24_Stapling_2.png";
                case FinishingImageEnum.S4:
                    return "Finishing_24_Stapling_4.png";
                case FinishingImageEnum.SM:
                    return "Finishing_24_Stapling_Multiple.png";
                case FinishingImageEnum.H2:
                    return "Finishing_24_HolePunching_2.png";
                case FinishingImageEnum.H3:
                    return "Finishing_24_HolePunching_3.png";
                case FinishingImageEnum.H4:
                    return "Finishing_24_HolePunching_4.png";
                case FinishingImageEnum.ZHALF:
                    return "Finishing_24_Folding_ZFoldHalf.png";
                case FinishingImageEnum.MULTI_SHF:
                    return "Finishing_24_MultiFin_St_Hp_Fld.png";
                case FinishingImageEnum.MULTI_SH:
                    return "Finishing_24_MultiFin_St_Hp.png";
                case FinishingImageEnum.MULTI_SF:
                    return "Finishing_24_MultiFin_St_Fld.png";
                case FinishingImageEnum.MULTI_HF:
                    return "Finishing_24_MultiFin_Hp_Fld.png";
                case FinishingImageEnum.BOOKLET_FOLD:
                    return "Finishing_24_BookletCreation_Fold.png";
                case FinishingImageEnum.BOOKLET_FOLD_STAPLE:
                    return "Finishing_24_BookletCreation_FoldAndStaple.png";
                case FinishingImageEnum.BOOKLET_LAYOUT:
                    return "PageLayout_24_PagesPerSheet_Booklet.png";
                case FinishingImageEnum.PAD:
                    return "Finishing_24_PadCreation_On.png";
                case FinishingImageEnum.DFA:
                    return "Finishing_24_DFA.png";
                case FinishingImageEnum.TRIMMING:
                    return "Finishing_24_Trimming.png";
                default:
                    return "Image_Enhancements_24_PrnDef.png";
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first so a subscriber leaving between the check and the call
            // cannot make it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        private void SetLine(int index, SummaryLineItem line)
        {
            _numberedLines[index] = line;
            // The raised name must match a property: index 0 gives "Line1" and index 6 gives
            // "Line7".
            OnPropertyChanged("Line" + (index + 1));
        }

        /// <summary>
        /// A line whose item hides unspecified values is collapsed while its feature is not
        /// specified.
        /// </summary>
        private void UpdateLineVisibilityForSpecified(SummaryLineItem line)
        {
            // Only lines flagged to hide unspecified values are touched; other lines keep their
            // current visibility.
            if (line.Data != null && line.Data.HideIfUnspecified)
            {
                line.ItemVisibility = _dataSource.IsFeatureSpecified(line.Data.Feature) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private OptionData FindOption(FeatureIdentifierClr feature, ValueEnum eValue)
        {
            // Searches lines in item order and takes a line's options when either feature is
            // unknown or the leaf features match; the first option with the value wins.
            foreach (SummaryLineItem line in _lines)
            {
                SummaryItemWithOptionsData itemWithOptions = line.Data as SummaryItemWithOptionsData;
                if (itemWithOptions != null && itemWithOptions.Options != null
                    && (feature == null || line.Data.Feature == null || line.Data.Feature.GetLeafFeatureEnumClr() == feature.GetLeafFeatureEnumClr()))
                {
                    OptionData option = itemWithOptions.Options.FirstOrDefault(o => o.ValueEnum == eValue);
                    if (option != null)
                    {
                        return option;
                    }
                }
            }
            // When no line lists the value, the summary-wide options are searched; no match there
            // gives null.
            return _options.FirstOrDefault(o => o.ValueEnum == eValue);
        }

        private ImageSource CreateImageSource(ImageData image)
        {
            if (image == null)
            {
                return null;
            }
            // Pictures with no request or a direct request name their file in Source; every other
            // request is turned into a file name by the image request manager.
            string fileName = (image.Request == ImageRequest.NONE || image.Request == ImageRequest.Direct)
                ? image.Source
                : _viewModelServices.GetImageRequestManager().GetImageFilename(image);
            // An empty file name means no picture rather than a broken image.
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            // With an image utility present, it gets the full path and the base name (for
            // "Finishing_24_DFA.png", "Finishing_24_DFA"); otherwise the plain image path is used.
            string path = _viewModelServices.GetImageUtility() != null
                ? _viewModelServices.GetImageUtility().GetImageSource(ImageData.GetImagePath(fileName), System.IO.Path.GetFileNameWithoutExtension(fileName))
                : ImageData.GetImagePath(fileName);
            // The path is loaded as a relative URI.
            return new BitmapImage(new Uri(path, UriKind.Relative));
        }
    }
}
