/*
 * Decides whether four color-related feature sets should be offered, and on construction registers
 * itself for exactly those four with the feature set support manager. Color Adjustments and Image
 * Adjustments share one test: at least one of five color adjustment features must be supported.
 * The printer's color capability then picks which of those two applies. CMYK Color depends on the
 * current banner watermark color value, and Color Correction depends on how many of its features
 * are supported for saved settings.
 */
using System.Collections.Generic;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using CoreInterop;
using static ObbeNo.DataModelIdsClr;


namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    public class ColorMonoUtility : IFeatureSetSupportDeterminer
    {
        /// <summary>
        /// Supplies the support manager, feature manager provider, product data utility and feature
        /// set dictionary; it is set once in the constructor.
        /// </summary>
        private IUIServices _uiServices;

        /// <summary>
        /// Update List of Feature Set Support  Determiner.
        /// </summary>
        public ColorMonoUtility(IUIServices uiServices)
        {
            _uiServices = uiServices;
            // Registers this instance for four feature sets; IsFeatureSetSupported returns false
            // for any other set.
            _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_COLOR_ADJUSTMENTS, this);
            _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_IMAGE_ADJUSTMENTS, this);
            _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_CMYK_COLOR, this);
            _uiServices.GetFeatureSetSupportManager().AddFeatureSetSupportDeterminer(FeatureSetEnum.FS_COLOR_CORRECTION, this);
        }

        /*
         * Determines if the given color related feature set is available to default job.
        */
        public virtual bool IsFeatureSetSupported(FeatureSetEnum featureSet)
        {
            // True only when none of the five color adjustment features is supported; one
            // supported feature, such as saturation, makes it false and allows either adjustment
            // set.
            bool bIsColorAdjNotAvailableOrFeatureUnSupported = !_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.ColorAdjUnsharpMask)) &&
                                                               !_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.ColorAdjColorBalance)) &&
                                                               !_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.ColorAdjSaturation)) &&
                                                               !_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.ColorAdjHueShifting)) &&
                                                               !_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.ColorAdjtUnified));
            if (featureSet == FeatureSetEnum.FS_COLOR_ADJUSTMENTS)
            {
                // Color-capable printers get this set and mono printers get Image Adjustments, so
                // for a given capability value at most one of the two is reported.
                return (_uiServices.GetProductDataUtility().GetPrinterColorCapability() && !bIsColorAdjNotAvailableOrFeatureUnSupported);
            }
            
            // Image Adjustments are shown instead of Color Adjustments for mono printers.
            else if (featureSet == FeatureSetEnum.FS_IMAGE_ADJUSTMENTS)
            {
                return (!_uiServices.GetProductDataUtility().GetPrinterColorCapability() && !bIsColorAdjNotAvailableOrFeatureUnSupported);
            }
            else if (featureSet == FeatureSetEnum.FS_CMYK_COLOR)
            {
                // Without the banner watermark color feature this branch returns nothing, and
                // control falls through to the final false.
                if (_uiServices.GetFeatureManagerProvider().IsSupported(new FeatureIdentifierClr(FeatureEnum.InteractionBannerWatermarkColor)))
                {
                    ValueEnum coverColorOption = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new CoreInterop.FeatureIdentifierClr(FeatureEnum.InteractionBannerWatermarkColor)).GetCurrentValue();
                    // Both CMYK values count; any other current value yields false.
                    return ((coverColorOption == ValueEnum.InteractionBannerWatermarkColorCMYK) || (coverColorOption == ValueEnum.InteractionBannerWatermarkColorCMYK_InProcess));
                }
            }
            else if (featureSet == FeatureSetEnum.FS_COLOR_CORRECTION)
            {
                // Check to see if all colorCorrection values are not supported then don't display ColorCorrection feature set.
               List<FeatureIdentifierClr> supportedFeatures = _uiServices.GetFeatureSetDictionary().GetSupportedFeaturesForSavedSettings(FeatureSetEnum.FS_COLOR_CORRECTION);
                // Two or more supported features always show the set; for example, intensity plus
                // one other feature gives a count of 2 and returns true.
                if (supportedFeatures.Count > 1)
                {
                    return true;
                }
                else if (supportedFeatures.Count == 1 && supportedFeatures[0].GetLeafFeatureEnumClr() == FeatureEnum.ColorCorrectionIntensityR)
                { // If only supported value is IntensityLevel, don't need to show ColorCorrection feature set given ColoCorrection tab itself is unnecessary with only Intesity Level.
                    return false;
                }
                else if (supportedFeatures.Count == 1)
                {
                    return true;
                }
                else if(supportedFeatures.Count == 0)
                {
                    return false;
                }
            }
            // Reached for unregistered feature sets, and for CMYK when the watermark color feature
            // is unsupported.
            return false;
        }
    }
}
