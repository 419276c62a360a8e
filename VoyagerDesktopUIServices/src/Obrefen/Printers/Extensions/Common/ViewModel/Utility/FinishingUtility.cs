/*
 * Decides whether the current job's media counts as oversized by reading the restriction state of
 * the center-fold folding option and interpreting it according to the job orientation. The single
 * static method gets the orientation and folding feature managers from the services' feature
 * manager provider. It returns false early when the autosense orientation is selected, when the
 * orientation manager is missing or unsupported, or when the folding manager is missing. Only the
 * center-fold option's IsRestricted flag feeds the final answer.
 */
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Utility;
using ObbeNo;
using static ObbeNo.DataModelIdsClr;
using VoyagerDesktopUIServices.TextResources;

namespace Obrefen.Printers.Extensions.Common.ViewModel.Utility
{
    public class FinishingUtility
    {
        public static bool IsJobMediaOversized (IViewModelServices viewModelServices)
        {
            // default
            bool jobMediaIsOversized = false;

            IUIServices uiServices = viewModelServices as IUIServices;

            // jobOrientation
            IOptionFeatureManager oJobOrientOptionFeatureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_ORIENTATION_FID3, FeatureEnum.FEAT_ORIENTATION));
            // The orientation nested under FEAT_JOB_ORIENTATION_FID3 is checked first. When it is
            // set to autosense, the oversized test is skipped and false comes back without the
            // top-level orientation ever being read.
            if (oJobOrientOptionFeatureManager != null && oJobOrientOptionFeatureManager.GetCurrentValue() == ValueEnum.VALUE_AUTOSENSE_JOB_ORIENTATION_FID3)
            {
                // ignore oversized case for this orientation
                return false;
            }

            // jobOrientation
            IOptionFeatureManager jobOrientationFeatureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_ORIENTATION));
            // The assert reports a missing or unsupported orientation manager, and the check below
            // still guards the later GetCurrentValue call by returning false.
            ObrefenDebug.Assert(jobOrientationFeatureManager != null && jobOrientationFeatureManager.IsSupported());
            if (jobOrientationFeatureManager == null || !jobOrientationFeatureManager.IsSupported())
            {
                return false;
            }
            ValueEnum jobOrientationValue = jobOrientationFeatureManager.GetCurrentValue();

            // folding
            IOptionFeatureManager foldingFeatureManager = uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_FOLDING));
            ObrefenDebug.Assert(foldingFeatureManager != null && foldingFeatureManager.IsSupported());
            // Without a folding manager the media counts as not oversized.
            if (foldingFeatureManager == null)
            {
                return false;
            }
            List<OptionWithStateCS> foldingOptionsWithState = foldingFeatureManager.GetOptionsWithState();
            // If no option carries the center-fold value, the result stays at its default of
            // false. If several do, the last one decides.
            foreach (OptionWithStateCS option in foldingOptionsWithState)
            {
                // For long-edge orientation, a restricted center fold means oversized. Every other
                // orientation inverts this, so with short edge and IsRestricted false the result
                // is true.
                if (option.Value == ValueEnum.VALUE_CENTER_FOLD_FID12)
                {
                    // depending on orientation, restrictedness is true/false
                    if(jobOrientationValue == ValueEnum.VALUE_JOB_ORIENTATION_LONG_EDGE)
                    {
                        jobMediaIsOversized = option.IsRestricted;
                    }
                    else
                    {
                        jobMediaIsOversized = !option.IsRestricted;
                    }
                }
            }

            return jobMediaIsOversized;
        }
    }
}
