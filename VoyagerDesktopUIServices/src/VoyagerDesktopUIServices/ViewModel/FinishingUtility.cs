/*
 * Decides whether the job media counts as oversized. It reads the current VD_JOB_MEDIA_SOURCE
 * value and the restriction state of one option of the BANNERPAGERESTRICTION feature, both through
 * the feature managers of the UI services.
 */
using System.Collections.Generic;

using CoreInterop;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;

using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Interfaces;

namespace VoyagerDesktopUIServices.ViewModel
{
    public class FinishingUtility
    {
        #region bypass restriction

        /// <summary>
        /// viewModelServices must also implement IUIServices. Otherwise the as-cast yields null and
        /// the next line throws NullReferenceException.
        /// </summary>
        public static bool IsJobMediaOversized(IViewModelServices viewModelServices)
        {
            bool isJobMediaOversized = false;
            IUIServices uiServices = viewModelServices as IUIServices;
            IOptionFeatureManager userSettingMediaSizeManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.VD_JOB_MEDIA_SOURCE));
            ValueEnum currentJobMediaSource = userSettingMediaSizeManager.GetCurrentValue();
            IOptionFeatureManager StitchingBottomTrayMeadiaSizesCanMbFlattened = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.BANNERPAGERESTRICTION));
            List<OptionWithStateCS> StitchingBottomTrayMeadiaSizesCanMbFlattenedList = StitchingBottomTrayMeadiaSizesCanMbFlattened.GetOptionsWithState();
            // Only the VD_STACKING_ORIENTATION_BIND_LEFT option matters. If it is missing the
            // result stays false, and if it appears more than once the last match wins.
            foreach (OptionWithStateCS options in StitchingBottomTrayMeadiaSizesCanMbFlattenedList)
            {
                if (options.Value == (ValueEnum.VD_STACKING_ORIENTATION_BIND_LEFT))
                {
                    // The restriction flag is used directly for the bypass-tray source and
                    // inverted for any other source. For example, IsRestricted = true gives true
                    // on VD_JOB_MEDIA_SOURCE_BUYPASS_TRAY and false on any other source.
                    if (currentJobMediaSource == ValueEnum.VD_JOB_MEDIA_SOURCE_BUYPASS_TRAY)
                    {
                        isJobMediaOversized = options.IsRestricted;
                    }
                    else
                    {
                        isJobMediaOversized = (!options.IsRestricted);
                    }
                }
            }

            return isJobMediaOversized;
        }
        #endregion
    }
}
