/*
 * Supplies the display text for custom media sizes and offers media size and weight helpers. The
 * constructor registers the object with the string request manager for CUSTOM_MEDIA_SIZE requests.
 * When asked with feature and value context, it reads the current X and Y media sizes in microns
 * from the feature manager provider. If both sides lie within a hundredth of an inch of a multiple
 * of one eighth inch, it formats them in inches, and otherwise in whole millimeters. Inch values
 * are written as a whole number plus an optional eighth-based decimal built by GetSizeInInches.
 */
using System;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    // This class exists to "align" a document's media capabilities with the UI.
    // The job ticket's media information will initially be supportable,
    // and, since there is close control over the image chain, nonsensical
    // combinations can be guaranteed to be avoided in the UI.  In the unsupported
    // corner case, all guesses are wrong, and so none are made, and we just punt.
    public class UIMediaUtility : Obrefen.Printers.Extensions.Common.ViewModel.Interfaces.IStringRequestHandler
    {
        public UIMediaUtility(IUIServices uiServices, IFeatureManagerProvider featureManagerProvider)
        {
            // Save references
            _uiServices = uiServices;
            _featureManagerProvider = featureManagerProvider;

            // Install a string request hander for Custom Size
            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.CUSTOM_MEDIA_SIZE, this);
        }

        /// <summary>
        /// The overload without feature and value context returns false for every request and
        /// leaves stringData unchanged.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            return false;
        }

        /// <summary>
        /// Returns false and leaves the display string unset when the request is not
        /// CUSTOM_MEDIA_SIZE or either dimension cannot be read. For example, 215900 by 279400
        /// microns is inch-style and fills IDS_CUSTOM_SIZE_FORMAT with 8.5 and 11. By contrast,
        /// 210000 by 297000 is not inch-style and fills the millimeter format with 210 and 297.
        /// </summary>
        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ValueEnum value, DisplayContext context)
        {
            ObrefenDebug.Assert(stringData.Request == StringRequest.CUSTOM_MEDIA_SIZE);
            if (stringData.Request == StringRequest.CUSTOM_MEDIA_SIZE)
            {
                int xsize = 0;
                int ysize = 0;
                bool valid = _featureManagerProvider.GetCurrentDimensionValueInMicrons(new FeatureIdentifierClr(FeatureEnum.FEAT_MEDIA_SIZE_MEDIA_PROPERTIES, FeatureEnum.FEAT_XSIZE), out xsize);
                // The short-circuit && means Y is read only after X succeeded.
                valid = valid && _featureManagerProvider.GetCurrentDimensionValueInMicrons(new FeatureIdentifierClr(FeatureEnum.FEAT_MEDIA_SIZE_MEDIA_PROPERTIES, FeatureEnum.FEAT_YSIZE), out ysize);
                if (!valid)
                {
                    return false;
                }
                bool isEnglishStyle = LooksLikeAnEnglishPaperSize(xsize, ysize);

                // xsize and ysize are in microns
                if (isEnglishStyle)
                {
                    // Convert into inches
                    string xsizeString = GetSizeInInches(stringRequestManager, xsize);
                    string ysizeString = GetSizeInInches(stringRequestManager, ysize);

                    // Create an inches variant
                    string inchesString = string.Format(stringRequestManager.LoadString("IDS_CUSTOM_SIZE_FORMAT", true), xsizeString, ysizeString);

                    // Set inches variant as localized display string
                    stringData.SetDisplayString(inchesString);
                    return true;

                }
                else
                {
                    // Convert microns into millimeters
                    // We should be careful with rounding, so add a small value before dividing
                    int xsizeInMilliMeters = (xsize + 100) / microMeterToMilliMeterDivisor;
                    // Both sides use the same rounding: adding 100 microns before integer division
                    // pushes values just under a millimeter up, so 209950 gives 210. Anything more
                    // than 100 microns below still truncates, so 209800 gives 209.
                    int ysizeInMilliMeters = (ysize + 100) / microMeterToMilliMeterDivisor;

                    // Create a millimeter variant
                    string millimeterString = string.Format(stringRequestManager.LoadString("IDS_CUSTOM_SIZE_FORMAT_MM", true), xsizeInMilliMeters, ysizeInMilliMeters);

                    // Set millimeter variant as localized display string
                    stringData.SetDisplayString(millimeterString);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A side passes when its remainder modulo 3175 microns (one eighth inch) is at most 254
        /// (one hundredth inch) or at least 2921, that is, within 254 of a multiple. For example,
        /// 215900 leaves 0 and passes, while 210000 leaves 450 and fails, so that size is shown in
        /// millimeters.
        /// </summary>
        public bool LooksLikeAnEnglishPaperSize(int lengthMicrons, int widthMicrons)
        {
            int lengthMod = lengthMicrons % oneEighthInchInMicrons;
            int widthMod = widthMicrons % oneEighthInchInMicrons;

            bool isLengthMultipleOf1_8 = (lengthMod <= oneHundredthInchInMicrons || (lengthMod >= (oneEighthInchInMicrons - oneHundredthInchInMicrons)));
            bool isWidthMultipleOf1_8 = (widthMod <= oneHundredthInchInMicrons || (widthMod >= (oneEighthInchInMicrons - oneHundredthInchInMicrons)));


            return (isLengthMultipleOf1_8 && isWidthMultipleOf1_8);
        }

        /// <summary>
        /// True only for the three listed weight values; every other value returns false.
        /// </summary>
        public static bool IsWellKnownMediaWeightValue(ValueEnum eWeightValue)
        {
            if (    (eWeightValue == ValueEnum.VALUE_MEDIA_NUMBER1_MEDIA_WEIGHT) || 
                    (eWeightValue == ValueEnum.VALUE_IMAGE_PDL_ANY_BODY_MEDIA) || 
                    (eWeightValue == ValueEnum.VALUE_IMAGE_PDL_MEDIA_DEFAULT_MEDIA)) 
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Rounds to eighths with a tolerance of one hundredth inch: each threshold constant is an
        /// eighth-inch mark minus 254 microns. A fraction within 254 microns of a full inch bumps
        /// the whole number instead, and a fraction of 2921 or less adds no decimals. For example,
        /// 215900 has whole part 8 and fraction 12700, which exceeds 12446 and prints 8, the
        /// decimal point and 5, while 254000 prints 10.
        /// </summary>
        private string GetSizeInInches(StringRequestManager stringRequestManager, int xSizeInMicrons)
        {
            // First the whole part
            int wholePart = xSizeInMicrons / microMetersPerInch;
            string retVal = wholePart.ToString();

            // Second the fractional part
            string stringFractionalPart = "";
            
            int fractionalPart = xSizeInMicrons % microMetersPerInch;
            if (fractionalPart >= microMetersPerInch - oneHundredthInchInMicrons)
            {
                retVal = (wholePart + 1).ToString();
            }
            else if (fractionalPart > sevenEightsOfAnInchInMicrons)
            {
                stringFractionalPart = "875";
            }
            else if (fractionalPart > threeQuartersOfAnInchInMicrons)
            {
                stringFractionalPart = "75";
            }
            else if (fractionalPart > fiveEighthsOfAnInchInMicrons)
            {
                stringFractionalPart = "625";
            }
            else if (fractionalPart > halfOfAnInchInMicrons)
            {
                stringFractionalPart = "5";
            }
            else if (fractionalPart > threeEighthsOfAnInchInMicrons)
            {
                stringFractionalPart = "375";
            }
            else if (fractionalPart > oneQuarterOfAnInchInMicrons)
            {
                stringFractionalPart = "25";
            }
            else if (fractionalPart > oneEighthOfAnInchInMicrons)
            {
                stringFractionalPart = "125";
            }

            // Concatenate the fractional part
            if (stringFractionalPart.Length > 0)
            {
                // The separator comes from IDS_DECIMAL_POINT, so it follows the localized string
                // table rather than a hard-coded period.
                retVal = retVal + stringRequestManager.LoadString("IDS_DECIMAL_POINT", true) + stringFractionalPart;
            }

            return retVal;
        }



        private IUIServices _uiServices;
        private IFeatureManagerProvider _featureManagerProvider;

        /// <summary>
        /// Conversion factors: 25400 microns per inch, 3175 per eighth inch and 254 per hundredth
        /// inch. The constants from sevenEights down to oneEighth are each an eighth-inch mark
        /// minus 254.
        /// </summary>
        const int microMeterToMilliMeterDivisor = 1000;
        const int oneEighthInchInMicrons = 3175;
        const int oneHundredthInchInMicrons = 254;
        const int microMetersPerInch = 25400;
        const int sevenEightsOfAnInchInMicrons = 21971;
        const int threeQuartersOfAnInchInMicrons = 18796;
        const int fiveEighthsOfAnInchInMicrons = 15621;
        const int halfOfAnInchInMicrons = 12446;
        const int threeEighthsOfAnInchInMicrons = 9271;
        const int oneQuarterOfAnInchInMicrons = 6096;
        const int oneEighthOfAnInchInMicrons = 2921;

    }
}
