/*
 * Produces the display string for the custom media size when the string request manager asks for
 * it, and the constructor registers it for that request. It reads the custom size's length and
 * width in microns and checks whether both lie close to a whole eighth of an inch. If they do, it
 * writes them as decimal inches, otherwise as whole millimeters, through localized format strings.
 * Only the overload that carries a feature, value and context does this work.
 */
using System;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class UIMediaUtility : IStringRequestHandler
    {
        private UIServices _uiServices;
        /// <summary>
        /// 3175 microns is exactly 1/8 inch and 254 microns is exactly 1/100 inch, the tolerance
        /// used by both the inch test and the inch rounding.
        /// </summary>
        private const int oneEighthInchInMicrons = 3175;
        private const int oneHundredthInchInMicrons = 254;
        private IFeatureManagerProvider _featureManagerProvider;

        public UIMediaUtility(UIServices uiServices, IFeatureManagerProvider featureManagerProvider)
        {
            _uiServices = uiServices;
            _featureManagerProvider = featureManagerProvider;

            _uiServices.GetStringRequestManager().RegisterStringRequestHandler(StringRequest.CUSTOM_MEDIA_SIZE, this);
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData)
        {
            throw new NotSupportedException();
        }

        public bool UpdateDisplayString(StringRequestManager stringRequestManager, StringData stringData, FeatureIdentifierClr feature, ObbeNo.DataModelIdsClr.ValueEnum value, DisplayContext context)
        {
            if (stringData.Request == StringRequest.CUSTOM_MEDIA_SIZE)
            {
                int lengthMicrons = 0;
                int widthMicrons = 0;

                bool gotSizes = _featureManagerProvider.GetCurrentDimensionValueInMicrons(new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FR_CUST_MEDIA_SIZE, ObbeNo.DataModelIdsClr.FeatureEnum.FR_LENGTH), out lengthMicrons);
                // The && skips reading the width when the length could not be read, and either
                // failure returns false with no string set.
                gotSizes = gotSizes && _featureManagerProvider.GetCurrentDimensionValueInMicrons(new FeatureIdentifierClr(ObbeNo.DataModelIdsClr.FeatureEnum.FR_CUST_MEDIA_SIZE, ObbeNo.DataModelIdsClr.FeatureEnum.FR_WIDTH), out widthMicrons);

                if (!gotSizes)
                {
                    return false;
                }

                // For example, US Letter at 215900 by 279400 microns is an exact multiple of 3175
                // in both dimensions, so it is shown in inches. A4's 210000 leaves a remainder of
                // 450, beyond the 254 tolerance, so A4 is shown in millimeters.
                bool bLooksLikeStandardEnglish = LooksLikeAnEnglishPaperSize(lengthMicrons, widthMicrons);
                if (bLooksLikeStandardEnglish)
                {
                    // round the sizes to the nearest 1/8th inch
                    string xSizeString = GetSizeInInches(stringRequestManager, lengthMicrons);
                    string ySizeString = GetSizeInInches(stringRequestManager, widthMicrons);

                    // The length string is passed as the first format argument and the width as
                    // the second.
                    string manySizeStringInEnglish = string.Format(stringRequestManager.LoadString(@"IDS_CUSTOM_SIZE_FORMAT", true), xSizeString, ySizeString);
                    stringData.SetDisplayString(manySizeStringInEnglish);
                    return true;
                }
                else
                {
                    // round the sizes to the nearest 1 mm
                    int xSizeMillimeters = (lengthMicrons + 500) / 1000; // round. add 1/2 of the 1000 microns in a mm, then divide
                    // For example, 210000 microns gives 210 and 215900 gives 216, and the width is
                    // rounded the same way as the length above.
                    int ySizeMillimeters = (widthMicrons + 500) / 1000; // round. add 1/2 of the 1000 microns in a mm, then divide

                    string manySizeStringInMillimeters = string.Format(stringRequestManager.LoadString(@"IDS_CUSTOM_SIZE_FORMAT_MM", true), xSizeMillimeters, ySizeMillimeters);
                    stringData.SetDisplayString(manySizeStringInMillimeters);
                    return true;
                }
            }

            return false;
        }

        public bool LooksLikeAnEnglishPaperSize(int lengthMicrons, int widthMicrons)
        {
            int xSizeRemainder = lengthMicrons % oneEighthInchInMicrons;
            int ySizeRemainder = widthMicrons % oneEighthInchInMicrons;

            // A remainder counts as near a multiple when it lies within 254 of either side.
            // Remainders from 0 to 254 or 2921 to 3174 pass, and 255 to 2920 fail.
            bool bSizeBigEnough = xSizeRemainder <= oneHundredthInchInMicrons
                || xSizeRemainder >= oneEighthInchInMicrons - oneHundredthInchInMicrons;

            bool bHeightBigEnough = ySizeRemainder <= oneHundredthInchInMicrons
                || ySizeRemainder >= oneEighthInchInMicrons - oneHundredthInchInMicrons;

            return bSizeBigEnough && bHeightBigEnough;
        }

        private string GetSizeInInches(StringRequestManager stringRequestManager, int xSizeInMicrons)
        {
            // Whole inches come from integer division by 25400 microns, and the remainder picks a
            // fraction bucket.
            int wholeNumberInInches = xSizeInMicrons / 25400;

            string xSizeString = wholeNumberInInches.ToString();

            string decimalInEnglish = "";

            // Each bucket starts 254 microns (1/100 inch) below its eighth mark; for example,
            // 12446 is 12700 minus 254. A remainder within 254 of the next inch raises the whole
            // number and adds no fraction. Traced for 215900, this gives 8 whole inches and a
            // remainder of 12700, which is above 12446, so the fraction is 5 and the result reads
            // 8, decimal point, 5.
            int micronsRemainder = xSizeInMicrons % 25400;

            // next whole inch bucket
            if (micronsRemainder >= 25400 - oneHundredthInchInMicrons)
            {
                xSizeString = (wholeNumberInInches + 1).ToString();
            }
            // 7/8 bucket
            else if (micronsRemainder > 21971)
            {
                decimalInEnglish = "875";
            }
            // 3/4 bucket
            else if (micronsRemainder > 18796)
            {
                decimalInEnglish = "75";
            }
            // 5/8 bucket
            else if (micronsRemainder > 15621)
            {
                decimalInEnglish = "625";
            }
            // 1/2 bucket
            else if (micronsRemainder > 12446)
            {
                decimalInEnglish = "5";
            }
            // 3/8 bucket
            else if (micronsRemainder > 9271)
            {
                decimalInEnglish = "375";
            }
            // 1/4 bucket
            else if (micronsRemainder > 6096)
            {
                decimalInEnglish = "25";
            }
            // 1/8 bucket
            else if (micronsRemainder > 2921)
            {
                decimalInEnglish = "125";
            }
            // otherwise, should be 0

            if (decimalInEnglish.Length > 0)
            {
                // A remainder of 2921 or less adds no fraction, so exactly 8 inches prints as 8
                // alone. The decimal separator comes from the string resources.
                xSizeString = xSizeString + stringRequestManager.LoadString(@"IDS_DECIMAL_POINT", true) + decimalInEnglish;
            }

            return xSizeString;
        }
    }
}
