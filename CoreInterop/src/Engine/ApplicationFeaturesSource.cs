using System.Collections.Generic;
using static ObbeNo.DataModelIdsClr;

namespace CoreInterop.Engine
{
    /// <summary>
    /// The built-in data source of the application's own features, which the handlers keep
    /// themselves: the labels of the fax cover sheet's text (ui_anno_elements_text), the paper of
    /// the document preview (preview_context_placeholder/preview) and of the fax annotations'
    /// preview (ui_anno_elements_fax_paper), which offer the job's output sizes, and the
    /// adaptive-learning suggestions the user allows (the manage suggestions dialog keeps the
    /// choice in the user's TrackUserData). The built-in sets of the print dialog
    /// extension (001) and of the application layers (007) have it.
    /// </summary>
    internal sealed class ApplicationFeaturesSource : EngineDataSource
    {
        public static bool IsInSet(BuiltInDataSourceSetEnumClr eSet)
        {
            return eSet == BuiltInDataSourceSetEnumClr.PrintDialogExtensionBuiltInDataSourceSetClr
                || eSet == BuiltInDataSourceSetEnumClr.ManagedCoreLibrary_TwoLayer_With_Application_and_Customer_AUX_Layers;
        }

        public override void IntegrateSourceData()
        {
            SettingPath oText = SettingPath.Of(FeatureEnum.ui_anno_elements_text);
            Model.AddFeatureAsSupported(oText, false, null);
            Model.SetValue(SettingsLayer.Current, oText, "");
            SettingPath oPreview = SettingPath.Of(FeatureEnum.preview_context_placeholder, FeatureEnum.preview);
            Model.AddFeatureAsSupported(oPreview, false, null);
            Model.BeginFeatureClone(oPreview, SettingPath.Of(MediaSizes.JobLevelOutputSizeFeatures[0]));
            SettingPath oFaxPreview = SettingPath.Of(FeatureEnum.ui_anno_elements_fax_paper);
            Model.AddFeatureAsSupported(oFaxPreview, false, null);
            Model.BeginFeatureClone(oFaxPreview, SettingPath.Of(MediaSizes.JobLevelOutputSizeFeatures[0]));
            Declare(FeatureEnum.FID_ALREPEATEDSETTING, ValueEnum.ALRepetitiveSettingVal_Enabled, ValueEnum.ALRepetitiveSettingVal_Disabled);
            Declare(FeatureEnum.FID_ALCOMPLEXSETTING, ValueEnum.ALComplexSettingVal_Enabled, ValueEnum.ALComplexSettingVal_Disabled);
        }

        /// <summary>
        /// An option feature whose first value is its default and current value.
        /// </summary>
        private void Declare(FeatureEnum eFeature, params ValueEnum[] aeValues)
        {
            SettingPath oPath = SettingPath.Of(eFeature);
            Model.AddFeatureAsSupported(oPath, false, new List<ValueEnum>(aeValues));
            Model.SetValue(SettingsLayer.FactoryDefault, oPath, aeValues[0]);
            Model.SetValue(SettingsLayer.Current, oPath, aeValues[0]);
        }
    }
}
