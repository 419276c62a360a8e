/*
 * Keeps five advanced color features in step with the user's choice of color correction mode.
 * IntegrateSourceData saves the current value of each supported feature into _initialValues. Later
 * the action center passes color correction selections to TakeAction. That method either writes
 * the saved values back or sets the color correction feature to VALUE_ENUM_SCHOOL. The values must
 * be saved before any reset, because the reset writes back whatever the dictionary holds for each
 * feature.
 */
using CoreInterop;

using System.Collections.Generic;

using UIS = VoyagerDesktopUIServices.ViewModel;
using UI = VoyagerDesktopUIServices.ViewModel.Handlers;

using Obrefen.Printers.Extensions.Common.ViewModel.Utility;

using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Data;
using static ObbeNo.DataModelIdsClr;

namespace VoyagerDesktopUIServices.ViewModel.Handlers
{
    //handles advanced color correction settings
    public class AdvancedColorHandler : IUIHandler, IActionTaker
    {
        private VoyagerDesktopUIServices.ViewModel.Interfaces.IVDUIServices _uiServices = null;
        private ColorMonoUtility _colorMonoUtility = null;

        /// <summary>
        /// Values saved by IntegrateSourceData, keyed by feature. A feature has an entry only if it
        /// was supported when the values were saved.
        /// </summary>
        private Dictionary<FeatureEnum, ValueEnum> _initialValues = new Dictionary<FeatureEnum, ValueEnum>();

        public AdvancedColorHandler(VoyagerDesktopUIServices.ViewModel.Interfaces.IVDUIServices uiServices)
        {
            _uiServices = uiServices;
            _colorMonoUtility = new ColorMonoUtility(_uiServices);
            // Registration happens in the constructor, so this handler receives color correction
            // selections for its whole lifetime.
            _uiServices.GetActionCenter().RegisterActionTaker(ActionRequest.PROCESS_COLOR_CORRECTION_SELECTION, this);
        }

        public bool OnOk() //IUIHandler method
        {
            return true;
        }

        /// <summary>
        /// Writes back to the same five features that IntegrateSourceData records, so a feature
        /// added to or removed from one list must be changed in the other too.
        /// </summary>
        private void ResetAdvancedColorCorrectionValues()
        {
            ClearFeatureIfSupported(FeatureEnum.FEATURE_ENUM_INTENSITY);
            ClearFeatureIfSupported(FeatureEnum.FEATURE_ENUM_BACKGROUND_SUPPRESSION);
            ClearFeatureIfSupported(FeatureEnum.FEATURE_ENUM_COLOR_EFFECTS);
            ClearFeatureIfSupported(FeatureEnum.FEATURE_ENUM_CONTRAST);
            ClearFeatureIfSupported(FeatureEnum.FEATURE_ENUM_COLOR_ENHANCEMENT);
        }

        /// <summary>
        /// A feature with no manager, or one not supported on this device, is skipped without any
        /// write.
        /// </summary>
        private void ClearFeatureIfSupported(FeatureEnum eFeature)
        {
            //get the feature manager
            IOptionFeatureManager ofm = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(eFeature));

            //restore the initial value
            if (ofm != null && ofm.IsSupported())
            {
                ValueEnum targetValue = ValueEnum.VALUE_ENUM_AUTO;

                _initialValues.TryGetValue(eFeature, out targetValue);

                ofm.SetCurrentValue(targetValue);
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the feature already has an entry, so each feature's value is
        /// saved once per handler instance.
        /// </summary>
        private void AddInitialValue(FeatureEnum eFeature)
        {
            IOptionFeatureManager ofm = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(eFeature));

            if (ofm != null && ofm.IsSupported())
            {
                _initialValues.Add(eFeature, ofm.GetCurrentValue());
            }
        }

        /// <summary>
        /// Changes only the color correction feature itself and leaves the five advanced values as
        /// they are.
        /// </summary>
        private void UpdateColorCorrectionValue()
        {
            //update color correction value
            IOptionFeatureManager ofm = _uiServices.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ENUM_COLOR_CORRECTION));

            if(ofm != null && ofm.IsSupported())
            {
                ofm.SetCurrentValue(ValueEnum.VALUE_ENUM_SCHOOL);
            }
        }

        public bool IntegrateSourceData(ISourceDataIntegrator sourceDataIntegrator, IFeatureManagerProvider featureManagerProvider)
        {
            AddInitialValue(FeatureEnum.FEATURE_ENUM_INTENSITY);
            AddInitialValue(FeatureEnum.FEATURE_ENUM_BACKGROUND_SUPPRESSION);
            AddInitialValue(FeatureEnum.FEATURE_ENUM_COLOR_EFFECTS);
            AddInitialValue(FeatureEnum.FEATURE_ENUM_CONTRAST);
            AddInitialValue(FeatureEnum.FEATURE_ENUM_COLOR_ENHANCEMENT);
            
            return true;
        }

        public bool TakeAction(ActionData actionData)
        {
            // The parameter is matched by its string form. "color-correction" restores the saved
            // advanced values, "advanced-color-correction" switches the mode, and any other value
            // is ignored. True is returned in every case.
            if(actionData.Param.ToString() == "color-correction")
            {
                ResetAdvancedColorCorrectionValues();
            }
            else if(actionData.Param.ToString() == "advanced-color-correction")
            {
                UpdateColorCorrectionValue();
            }

            return true;
        }

        public void Dispose()
        {
        }
    }
}
