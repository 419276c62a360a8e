/*
 * Builds the summary image for a spot colorant or extended gamut setting from two layers: a base
 * picture chosen by the first summary item and an overlay picked from the current option value.
 * UpdateSummaryImageBasedOnCurrentValues first sets the base through SetSummaryImage and then
 * calls SetSummaryImageOverlay on every run, so each refresh replaces both layers instead of
 * adding to them. Every summary row reports the single-feature height.
 */
using CoreInterop;
using System;
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.View.Interfaces;
using VoyagerDesktopUIServices.View;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.View
{
    class SpotColorantSummaryHelper : SummaryHelper
    {
        /// <summary>
        /// Passes null as the action context to the base helper.
        /// </summary>
        public SpotColorantSummaryHelper(SummaryData data, IViewModelServices viewModelServices, ISummaryDataSource dataSource,
            List<OptionData> options) : base(data, viewModelServices, dataSource, options, null)
        {
        }

        /// <summary>
        /// The body is empty, so user input causes no summary update through this method.
        /// </summary>
        public void UpdateSummaryAfterUserInput(FeatureEnum eFeature)
        {
        }

        /// <summary>
        /// Every item uses the single-feature height, whatever the index.
        /// </summary>
        protected override int GetSummaryHeight(int index)
        {
            return VDConstants.SUMMARY_HEIGHT_1_FEATURE;
        }

        public override void UpdateSummaryImageBasedOnCurrentValues()
        {
            // The base image starts with no source. It gets one only when one of the branches
            // below assigns it.
            ImageData image = new ImageData();
            ImageData overlay = null;

            // The spot colorant feature stays the queried feature unless the first item is another
            // feature and extended gamut define is supported.
            FeatureEnum spotColorantFeature = FeatureEnum.GMM_ENHANCEMENTS_ADDITIONAL_SPOT_COLORANT;
            FeatureIdentifierClr overlayFeature = new FeatureIdentifierClr(spotColorantFeature);

            // The first summary item decides which feature and base image apply, so SummaryItems
            // must not be empty. If that item is not the spot colorant feature and extended gamut
            // is unsupported, the base image gets no source and the spot colorant feature is still
            // queried.
            if (overlayFeature.Equals(_summaryData.SummaryItems[0].Feature))
            {
                spotColorantFeature = FeatureEnum.GMM_ENHANCEMENTS_ADDITIONAL_SPOT_COLORANT;
                image.Source = "Image_Enhancements_24_AdditionalSpotColorant_Colorant_None.png";
            }
            else
            {
                if (_dataSource.IsFeatureSupported(FeatureEnum.GMM_COLOR_CORRECTION_EXTENDED_GAMUT_DEFINE))
                {
                    // For example, when the first item is not the spot colorant feature and
                    // extended gamut define is supported, the base shows the extended gamut "None"
                    // picture and the PE_BLUE, PE_GREEN or PE_ORANGE values pick the overlay.
                    spotColorantFeature = FeatureEnum.GMM_COLOR_CORRECTION_EXTENDED_GAMUT_DEFINE;
                    image.Source = "Image_ColorCorrection_24_Custom_ExtendedGamut_None.png";
                }
            }

            // The base image is applied before the overlay is worked out, so a base with no source
            // is still set when neither branch assigned one.
            SetSummaryImage(image);

            using (FeatureIdentifierClr spotColorantFeatureIdentifier = new FeatureIdentifierClr(spotColorantFeature))
            {
                // An unsupported feature leaves the overlay null, which clears any earlier
                // overlay.
                if (_dataSource.IsFeatureSupported(spotColorantFeatureIdentifier))
                {
                    ValueEnum spotColorantValue = _dataSource.GetOptionValue(spotColorantFeatureIdentifier);

                    // Gold, silver, clear and white use spot colorant layers. Blue, green and
                    // orange use extended gamut layers. Any other value leaves the overlay null.
                    if (spotColorantValue == ValueEnum.PC_GOLDEN)
                    {
                        // Each matching branch builds a new ImageData, so no overlay object is
                        // shared between refreshes.
                        overlay = new ImageData();
                        overlay.Source = "Image_Enhancements_24_AdditionalSpotColorant_Summary_LYR_Au.png";
                    }
                    else if (spotColorantValue == ValueEnum.PC_SILVER)
                    {
                        overlay = new ImageData();
                        overlay.Source = "Image_Enhancements_24_AdditionalSpotColorant_Summary_LYR_Ag.png";
                    }
                    else if (spotColorantValue == ValueEnum.PC_SPOT_CLEAR)
                    {
                        overlay = new ImageData();
                        overlay.Source = "Image_Enhancements_24_AdditionalSpotColorant_Summary_LYR_Cl.png";
                    }
                    else if (spotColorantValue == ValueEnum.PC_SPOT_WHITE)
                    {
                        overlay = new ImageData();
                        overlay.Source = "Image_Enhancements_24_AdditionalSpotColorant_Summary_LYR_White.png";
                    }
                    else if (spotColorantValue == ValueEnum.PE_BLUE)
                    {
                        // The extended gamut values only occur when the queried feature holds
                        // them. Under the spot colorant feature, values other than these fall
                        // through every branch.
                        overlay = new ImageData();
                        overlay.Source = "Image_ColorCorrection_24_Custom_ExtendedGamut_LYR_Blue.png";
                    }
                    else if (spotColorantValue == ValueEnum.PE_GREEN)
                    {
                        overlay = new ImageData();
                        overlay.Source = "Image_ColorCorrection_24_Custom_ExtendedGamut_LYR_Green.png";
                    }
                    else if (spotColorantValue == ValueEnum.PE_ORANGE)
                    {
                        overlay = new ImageData();
                        overlay.Source = "Image_ColorCorrection_24_Custom_ExtendedGamut_LYR_Orange.png";
                    }
                    else if (spotColorantValue == ValueEnum.PM_UNSPECIFIED)
                    {
                        // An unspecified value shows the printer-default layer instead of leaving
                        // the overlay null.
                        overlay = new ImageData();
                        overlay.Source = "Image_Enhancements_24_PrnDef.png";
                    }
                }
            }

            // This call is made whether or not any value matched, so the overlay always reflects
            // the current refresh.
            SetSummaryImageOverlay(overlay);
        }
    }
}
