/*
 * Builds the summary text and preview images for paper settings on top of SummaryHelper, replacing
 * the base behavior for media weight, media-by-name and page-size entries and leaving every other
 * entry to the base class. Both media weight paths call IsWellKnownMediaWeightValue to choose
 * between the option's normal display string and a numeric weight built by GetMediaWeightString.
 * Unset values are shown through GetUnspecifiedDisplayString, whose text depends on whether an
 * action context was supplied. SetMediaImagesBasedOnColorAndType builds a base image from the
 * paper color and an overlay from the media type, and CorrectOverlayImage rewrites the overlay
 * file name to match the color. Two flags set from outside hold caller state, and the
 * media-by-name flag decides whether that line is shown.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using System.Windows;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.View
{
    class PaperBaseSummaryHelper : SummaryHelper
    {
        /// <summary>
        /// Picks one of two fixed image file names in GetImageFilename, used when the data source
        /// offers no image of its own.
        /// </summary>
        protected enum PaperImage
        {
            PLAIN_WHITE,
            CUSTOM
        };
        
        /// <summary>
        /// Read in UpdateSummaryLineItemText: only while this is true can the media-by-name line be
        /// visible; otherwise that line is collapsed.
        /// </summary>
        protected bool _isMediaByNameOnly = false;
        /// <summary>
        /// Protected state for derived classes, written only through SetProcessingLoadedStockClick.
        /// </summary>
        protected bool _processingLoadedStockClick;

        /// <summary>
        /// The constructor is protected, so only subclasses create this helper; note that
        /// actionContext is passed to the base constructor last, not second.
        /// </summary>
        protected PaperBaseSummaryHelper(SummaryData data, string actionContext, IViewModelServices viewModelServices, ISummaryDataSource dataSource, 
            List<OptionData> options) : base(data, viewModelServices, dataSource, options, actionContext)
        {
        }

        public void SetIsMediaByNameOnly(bool isByNameOnly)
        {
            _isMediaByNameOnly = isByNameOnly;
        }

        public void SetProcessingLoadedStockClick(bool processingLoadedStockClick)
        {
            _processingLoadedStockClick = processingLoadedStockClick;
        }

        /// <summary>
        /// Empty hook: subclasses override it to refresh the summary after the user changes the
        /// given feature.
        /// </summary>
        public virtual void UpdateSummaryAfterUserInput(FeatureEnum eFeature)
        {
        }

        /// <summary>
        /// Sets DisplayString, and for media-by-name also ItemVisibility, for media weight,
        /// media-by-name and (for a presets data source) page-size items; any other item, and any
        /// page-size case not settled here, goes to the base implementation.
        /// </summary>
        protected override void UpdateSummaryLineItemText(SummaryLineItem summaryLineItem)
        {
            if (summaryLineItem.Data.Type == SummaryItemData.SummaryItemType.MEDIA_WEIGHT)
            {
                // print out digits instead of printers default
                if (!IsWellKnownMediaWeightValue())
                {
                    // Returns early, so for a weight that is not well known the summary image is
                    // not refreshed on this path.
                    summaryLineItem.DisplayString = GetMediaWeightString();
                    return;
                }

                // A well-known weight is an enumerated option, so its text comes from the option
                // mapping like any other value, after which the summary image is rebuilt from the
                // current values.
                ValueEnum weightValue = _dataSource.GetOptionValue(new FeatureIdentifierClr(FeatureEnum.GMM_PAPER_SPEC, 
                    FeatureEnum.GMM_OCN_OUTPUT_MEDIA_WEIGHT));
                summaryLineItem.DisplayString = GetSummaryDisplayStringFromSummaryLineItemData(summaryLineItem, weightValue);
                UpdateSummaryImageBasedOnCurrentValues();
            }
            else if (summaryLineItem.Data.Type == SummaryItemData.SummaryItemType.MEDIA_BY_NAME)
            {
                // When the data source does not support media-by-name, the text is empty, and the
                // visibility rule below still runs.
                if (_dataSource.IsFeatureSupported(FeatureEnum.GMM_MEDIA_BY_NAME))
                {
                    ValueEnum mediaByNameValue = _dataSource.GetOptionValue(FeatureEnum.GMM_MEDIA_BY_NAME);

                    if (mediaByNameValue != ValueEnum.PM_UNSPECIFIED)
                    {
                        summaryLineItem.DisplayString = GetSummaryDisplayStringFromSummaryLineItemData(summaryLineItem, 
                            mediaByNameValue);
                        //if summaryLineItem is from mediaByName feature, most of the time it should return ""
                        if (summaryLineItem.DisplayString == null)
                        {
                            // Used when the option mapping has no string (null) for this value, so
                            // the data source supplies the text for the item's type and feature
                            // instead.
                            summaryLineItem.DisplayString = _dataSource.GetDisplayStringFromDataSource(summaryLineItem.Data.Type, summaryLineItem.Data.Feature);
                        }
                    }

                    else
                    {
                        summaryLineItem.DisplayString = GetUnspecifiedDisplayString();
                    }
                }

                else
                {
                    summaryLineItem.DisplayString = "";
                }

                // Both conditions are needed: the mode flag must be set and the item's leaf
                // feature must really be media-by-name; a supported and filled-in item is still
                // collapsed outside that mode.
                if (_isMediaByNameOnly && summaryLineItem.Data.Feature.GetLeafFeatureEnumClr() == FeatureEnum.GMM_MEDIA_BY_NAME)
                {
                    summaryLineItem.ItemVisibility = Visibility.Visible;
                }

                else
                {
                    summaryLineItem.ItemVisibility = Visibility.Collapsed;
                }
            }

            else if (summaryLineItem.Data.Feature.GetLeafFeatureEnumClr() == FeatureEnum.GMM_PAGE_SIZE
                &&  _dataSource is Common.ViewModel.Utility.PresetsSettingsUtility)
            {
                // Only for a presets data source: if the page size itself is unspecified but the
                // output page size is supported, the output page size's text is tried first.
                ValueEnum pageSizeValue = _dataSource.GetOptionValue(summaryLineItem.Data.Feature);

                if (pageSizeValue == ValueEnum.PM_UNSPECIFIED && _dataSource.IsFeatureSupported(FeatureEnum.POI_OUTPUT_PAGE_SIZE))
                {
                    pageSizeValue = _dataSource.GetOptionValue(FeatureEnum.POI_OUTPUT_PAGE_SIZE);

                    summaryLineItem.DisplayString = GetSummaryDisplayStringFromSummaryLineItemData(summaryLineItem, pageSizeValue);
                    // A null or empty result is not kept; the base call below then sets
                    // DisplayString again.
                    if (summaryLineItem.DisplayString != null && summaryLineItem.DisplayString.Length > 0)
                    {
                        return;
                    }
                }
                base.UpdateSummaryLineItemText(summaryLineItem);
            }

            else
            {
                base.UpdateSummaryLineItemText(summaryLineItem);
            }
        }

        /// <summary>
        /// With an action context, the "use job setting" resource text is returned as is; without
        /// one, a StringData for the printer-default key with the UNSPECIFIED request is resolved
        /// by the string request manager and its DisplayString is returned.
        /// </summary>
        protected string GetUnspecifiedDisplayString()
        {
            //CR7310 - do not show "Specified in the print job" 
            if(_actionContext != null)
            {
                return _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_USE_JOB_SETTING");
            }

            StringData unspecifiedString = new StringData("IDS_PRINTER_DEFAULT",
                StringRequest.UNSPECIFIED, false);
            _viewModelServices.GetStringRequestManager().UpdateDisplayString(unspecifiedString);

            return unspecifiedString.DisplayString;
        }

        /// <summary>
        /// Handles the media weight match feature with the same well-known-weight rule as the
        /// MEDIA_WEIGHT line item; for any other feature it uses the base string, and only for page
        /// size replaces a null or empty result.
        /// </summary>
        protected override string GetSummaryDisplayStringForFeature(FeatureEnum eFeature, SummaryLineItem lineItem)
        {
            if (eFeature == FeatureEnum.GMM_MEDIA_WEIGHT_MATCH)
            {
                // print out digits instead of printers default
                if (!IsWellKnownMediaWeightValue())
                {
                    return GetMediaWeightString();
                }

                // The text is looked up from the output media weight option, not from the match
                // feature passed in.
                return GetSummaryDisplayStringFromSummaryLineItemData(lineItem, _dataSource.GetOptionValue(
                    new FeatureIdentifierClr(FeatureEnum.GMM_PAPER_SPEC, FeatureEnum.GMM_OCN_OUTPUT_MEDIA_WEIGHT)));
            }

            string displayString = base.GetSummaryDisplayStringForFeature(eFeature, lineItem);

            // An empty base result is treated like a missing one; for features other than page
            // size it is returned unchanged.
            if (displayString == null || displayString.Length == 0)
            {
                // Fallback order for page size: the output page size if it is set, else the media
                // page size if it is set, else the unspecified text.
                if (eFeature == FeatureEnum.GMM_PAGE_SIZE)
                {
                    ValueEnum pageSizeValue = _dataSource.GetOptionValue(FeatureEnum.POI_OUTPUT_PAGE_SIZE);
                    if (pageSizeValue != ValueEnum.PM_UNSPECIFIED)
                    {
                        displayString = GetSummaryDisplayStringFromSummaryLineItemData(lineItem, pageSizeValue);
                        if (displayString == null)
                        {
                            // If the output page size value has no mapped string, the data source
                            // is asked for that feature's text for this item type.
                            displayString = _dataSource.GetDisplayStringFromDataSource(lineItem.Data.Type, new FeatureIdentifierClr(FeatureEnum.POI_OUTPUT_PAGE_SIZE));
                        }
                    }

                    else
                    {
                        pageSizeValue = _dataSource.GetOptionValue(FeatureEnum.MEDIA_OCN_PAGE_SIZE);
                        if (pageSizeValue != ValueEnum.PM_UNSPECIFIED)
                        {
                            // For the media page size only the data source string is used, with no
                            // attempt at the option mapping first.
                            displayString = _dataSource.GetDisplayStringFromDataSource(lineItem.Data.Type, 
                                new FeatureIdentifierClr(FeatureEnum.MEDIA_OCN_PAGE_SIZE));
                        }

                        else
                        {
                            displayString = GetUnspecifiedDisplayString();
                        }
                    }
                }
            }
            return displayString;
        }

        /// <summary>
        /// Returns "" when the weight match feature is unsupported, a default or unspecified text
        /// when it has no value, and otherwise the integer weight inserted into the resource format
        /// string; for example, a stored 90 is converted to "90" and passed to String.Format as its
        /// only argument.
        /// </summary>
        protected string GetMediaWeightString()
        {
            // The identifier is created in a using block, so it is disposed on every return path
            // below.
            using (FeatureIdentifierClr mediaWeightMatchFeature = new FeatureIdentifierClr(FeatureEnum.GMM_PAPER_SPEC,
                FeatureEnum.GMM_MEDIA_WEIGHT_MATCH))
            {
                if (!_dataSource.IsFeatureSupported(mediaWeightMatchFeature))
                {
                    return "";
                }

                if (!_dataSource.IsFeatureSpecified(mediaWeightMatchFeature))
                {
                    // CR8899- show printer defaullt - Firebird - : Media Weight not programatically set for media stock selected from Loaded Stock bin messages
                    if (_dataSource is Common.ViewModel.Utility.ChangedSettingsUtility)
                    {
                        return _viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_PRINTER_DEFAULT");
                    }

                    return GetUnspecifiedDisplayString();
                }

                string weightValue = _dataSource.GetIntegerValue(mediaWeightMatchFeature).ToString();
                return String.Format(_viewModelServices.GetStringRequestManager().GetStringFromTextResources("IDS_MEDIA_WEIGHT_UNITS_GSM"), 
                    weightValue);
            }
        }

        /// <summary>
        /// True only when the output media weight feature is supported and UIMediaUtility accepts
        /// its current option value; callers then show option text instead of a numeric weight.
        /// </summary>
        protected virtual bool IsWellKnownMediaWeightValue()
        {
            using (FeatureIdentifierClr weightFeature = new FeatureIdentifierClr(FeatureEnum.GMM_PAPER_SPEC, FeatureEnum.GMM_OCN_OUTPUT_MEDIA_WEIGHT))
            {
                ObrefenDebug.Assert(_dataSource.IsFeatureSupported(weightFeature),
                 "weight feature is not supported");

                // Support is checked again after the assertion, so the method returns false for an
                // unsupported feature whatever the assertion does.
                if (_dataSource.IsFeatureSupported(weightFeature) && Common.ViewModel.Utility.UIMediaUtility.IsWellKnownMediaWeightValue(_dataSource.GetOptionValue(weightFeature)))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true when the overlay file name contains one of the listed media kinds, and
        /// recolors it only when color is supported; true does not mean a color name was found or
        /// replaced.
        /// </summary>
        public static bool UpdateOverlayImageBasedOnColorAndType(ImageData overlayImage, bool isColorSupported, ValueEnum selectedColor)
        {
            // Scan order matters: the first listed name found in the file name is the one
            // replaced, so "Clear" wins over "White" if both appear.
            string[] colors = new string[] { "Clear", "White", "Pink", "Yellow", "Blue", "Green", "Buff", "Goldenrod", "Red", "Gray", "Ivory", "Orange" };
            if (overlayImage.Source.Contains("Plain")
                || overlayImage.Source.Contains("Paper_Mimic_Reload")
                || overlayImage.Source.Contains("FullCutTab")
                || overlayImage.Source.Contains("PreCutTab")
                || overlayImage.Source.Contains("Envelope")
                || overlayImage.Source.Contains("Postcard")
                || overlayImage.Source.Contains("Transparency")
                || overlayImage.Source.Contains("Carbonless"))
            {
                if (isColorSupported)
                {

                    string newColor = "";

                    // Any value without a case, including an unspecified color, falls back to
                    // "White".
                    switch (selectedColor)
                    {
                        case ValueEnum.PC_CLEAR:
                            newColor = "Clear";
                            break;
                        case ValueEnum.PC_WHITE:
                            newColor = "White";
                            break;
                        case ValueEnum.PC_PINK:
                            newColor = "Pink";
                            break;
                        case ValueEnum.PC_YELLOW:
                            newColor = "Yellow";
                            break;
                        case ValueEnum.PC_BLUE:
                            newColor = "Blue";
                            break;
                        case ValueEnum.PC_GREEN:
                            newColor = "Green";
                            break;
                        case ValueEnum.PC_BUFF:
                            newColor = "Buff";
                            break;
                        case ValueEnum.PC_GOLDENROD:
                            newColor = "Goldenrod";
                            break;
                        case ValueEnum.PC_RED:
                            newColor = "Red";
                            break;
                        case ValueEnum.PC_GRAY:
                            newColor = "Gray";
                            break;
                        case ValueEnum.PC_IVORY:
                            newColor = "Ivory";
                            break;
                        case ValueEnum.PC_ORANGE:
                            newColor = "Orange";
                            break;
                        default:
                            newColor = "White";
                            break;
                    }

                    foreach (var color in colors)
                    {
                        if (overlayImage.Source.Contains(color))
                        {
                            // String.Replace changes every occurrence of the matched color name,
                            // and the loop then stops; for example, a name containing "White" with
                            // PC_PINK selected ends up containing "Pink" instead.
                            overlayImage.Source = overlayImage.Source.Replace(color, newColor);
                            break;
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Works on a copy of the overlay, so the caller's ImageData keeps its Source. Item2 is
        /// true only for media kinds that can be tinted by color.
        /// </summary>
        public static Tuple<ImageData, bool> CorrectOverlayImage(IViewModelServices viewModelServices, ImageData overlay, ValueEnum selectedColor, bool isColorSupported)
        {
            ImageData newOverlay = new ImageData() { Request = overlay.Request, Source = overlay.Source };

            // Registered requests are resolved to a real file name by the image request manager;
            // unregistered and option-based requests already hold a usable Source.
            if (overlay.Request != ImageRequest.UNREGISTERED && overlay.Request != ImageRequest.OPTION_BASED)
            {
                newOverlay.Source = viewModelServices.GetImageRequestManager().GetImageFilename(overlay);
            }

            if (newOverlay.Source.Contains("_OtherType_"))
            {
                // The other-type marker becomes the generic layer marker and color handling is
                // skipped, so Item2 is false.
                newOverlay.Source = newOverlay.Source.Replace("_OtherType_", "_Mimic_Lyr_");
                return Tuple.Create(newOverlay, false);
            }

            if (PaperBaseSummaryHelper.UpdateOverlayImageBasedOnColorAndType(newOverlay, isColorSupported, selectedColor))
            {
                return Tuple.Create(newOverlay, true);
            }

            return Tuple.Create(newOverlay, false);
        }

        /// <summary>
        /// Sets the base summary image from the paper color and then, if media type is supported,
        /// the overlay from the media type; selectedColor stays PC_WHITE when paper color is
        /// unsupported.
        /// </summary>
        protected void SetMediaImagesBasedOnColorAndType()
        {
            bool isColorSupported;
            ValueEnum selectedColor = ValueEnum.PC_WHITE;

            if (_dataSource.IsFeatureSupported(FeatureEnum.GMM_PAPER_COLOR))
            {
                isColorSupported = true;
                selectedColor = _dataSource.GetOptionValue(FeatureEnum.GMM_PAPER_COLOR);

                ImageData paperColorBaseImage = null;
                if (selectedColor != ValueEnum.PM_UNSPECIFIED)
                {
                    paperColorBaseImage = GetImageForCurrentValueForFeature(FeatureEnum.GMM_PAPER_COLOR);
                } 

                // An unspecified color, or a color with no image, falls back to the white
                // paper-color image.
                if (paperColorBaseImage == null)
                {
                    paperColorBaseImage = GetImageForValueForFeature(FeatureEnum.GMM_PAPER_COLOR, ValueEnum.PC_WHITE);
                }
                
                SetSummaryImage(paperColorBaseImage);
            }
            else
            {
                isColorSupported = false;
                var image = new ImageData() { Source = GetImageFilename(PaperImage.PLAIN_WHITE) };
                SetSummaryImage(image);
            }
            
            if (_dataSource.IsFeatureSupported(FeatureEnum.GMM_MEDIA_TYPE))
            {
                ValueEnum currentValue = _dataSource.GetOptionValue(FeatureEnum.GMM_MEDIA_TYPE);

                ImageData overlay = GetImageForCurrentValueForFeature(FeatureEnum.GMM_MEDIA_TYPE);

                // A set media type without an image gets the custom overlay; an unspecified type
                // with no image leaves the overlay null.
                if (overlay == null && currentValue != ValueEnum.PM_UNSPECIFIED)
                {
                    overlay = new ImageData() { Source = GetImageFilename(PaperImage.CUSTOM) };
                }

                Tuple<ImageData, bool> res = Tuple.Create<ImageData, bool>(overlay, false);
                if (overlay != null)
                {
                    res = CorrectOverlayImage(_viewModelServices, overlay, selectedColor, isColorSupported);
                    // A tinted overlay already shows the color, so SelectedImage is cleared;
                    // otherwise, for the listed color values, the base image is reset to the white
                    // paper-color image.
                    if (res.Item2)
                    {
                        SelectedImage = null;
                    }
                    else if (selectedColor == ValueEnum.MX_CLEAR ||
                        selectedColor == ValueEnum.MX_PINK ||
                        selectedColor == ValueEnum.MX_YELLOW ||
                        selectedColor == ValueEnum.MX_BLUE ||
                        selectedColor == ValueEnum.MX_ORANGE ||
                        selectedColor == ValueEnum.MX_GREEN ||
                        selectedColor == ValueEnum.MX_RED ||
                        selectedColor == ValueEnum.MX_GRAY ||
                        selectedColor == ValueEnum.MX_IVORY ||
                        selectedColor == ValueEnum.MX_GOLDENROD ||
                        selectedColor == ValueEnum.MX_WHITE ||
                        selectedColor == ValueEnum.MX_BUFF ||
                        selectedColor == ValueEnum.MX_CARBONLESS ||
                        selectedColor == ValueEnum.MX_OTHERTYPE)
                    {
                        ImageData whiteOverlay = GetImageForValueForFeature(FeatureEnum.GMM_PAPER_COLOR, ValueEnum.PC_WHITE);
                        SetSummaryImage(whiteOverlay);
                    }
                }

                // Runs even when the overlay is null, so any earlier overlay is replaced.
                SetSummaryImageOverlay(res.Item1);
            }
        }

        /// <summary>
        /// Maps PLAIN_WHITE and CUSTOM to fixed file names; any other value gives an empty string.
        /// </summary>
        protected string GetImageFilename(PaperImage paperImageEnum)
        {
            if (paperImageEnum == PaperImage.PLAIN_WHITE)
            {
                return "Paper_24_Mimic_BASE_White.png";
            }
            else if (paperImageEnum == PaperImage.CUSTOM)
            {
                return "Paper_24_Mimic_LYR_custom.png";
            }

            return "";
        }
    }
}
