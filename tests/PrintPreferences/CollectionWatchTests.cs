using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.ViewModel;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.PrintPreferences
{
    /// <summary>
    /// What the handlers watch and ask the model for beyond single features, on the preferences'
    /// own model: the members of the job's annotation list, a preset's list of feature set
    /// names, and the fax annotations' preview paper.
    /// </summary>
    public sealed partial class PrintPreferencesTests
    {
        [Fact]
        public void Annotations_ADeletedWatermarkLeavesTheListAtOnce()
        {
            StartUI();
            AnnotationHandler annotations = Handler(new AnnotationHandler(_dataModelManager, _uiServices, _driverEvent.UserProperties));
            Integrate();
            _dialogs.User = () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.ANN_TEXT).SetCurrentValue("DRAFT");
            annotations.NewAnnotationElement("annotation-comment-dialog");

            // The annotation summary's delete button.
            annotations.DeleteAnnotationElement();

            Assert.Empty(annotations.GetAnnotation().GetAnnotationElementCol());
            Assert.False(annotations.GetAnnotation().IsAnnotationActive());
        }

        [Fact]
        public void Presets_APresetSavedThenThePreferencesClosedRaisesNothing()
        {
            // What "save as" and its dialog's OK do with the model (the handler's OK holds WPF's
            // MessageBox; its request asks the changed-settings utility, which listens to the fax
            // services, WPF): a new preset, its name and feature sets, then the preset stored.
            ISavedSettingsServicesClr savedSettings = _dataModelManager.GetSavedSettingsServicesClr();
            IFeatureManagerProvider features = _dataModelManager.GetFeatureManagerProvider();
            FeatureIdentifierClr preset = savedSettings.InitializeSavedSettingForAdd();
            features.GetStringFeatureManager(new FeatureIdentifierClr(preset, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_USER_SPECIFIED_SETTING_NAME))).SetCurrentValue("Weekly");
            features.GetListOfStringsFeatureManager(new FeatureIdentifierClr(preset, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_SAVED_SETTING_PARTICIPATING_FEATURE_SETS)))
                .SetCurrentValue(new List<string> { FeatureSetEnum.FS_SIDES_IMAGED.ToString() });
            Assert.True(savedSettings.SaveSavedSettingsInStore(preset, new List<FeatureIdentifierClr> { new FeatureIdentifierClr(FeatureEnum.FEAT_DUPLEX) }));
            Assert.True(_dataModelManager.OnOk());

            // The preferences closed.
            _dataModelManager.Dispose();
        }

        [Fact]
        public void Modes_FaxModeChosenThenPrintModeAgainRaisesNothing()
        {
            StartUI();
            AnnotationHandler annotations = Handler(new AnnotationHandler(_dataModelManager, _uiServices, _driverEvent.UserProperties));
            Integrate();

            // The mode buttons: Fax, then Print again.
            Option(FeatureEnum.ui_mode).SetCurrentValue(ValueEnum.value_ui_objects_fax_multi_mode);
            Option(FeatureEnum.ui_mode).SetCurrentValue(ValueEnum.value_ui_objects_print_multi_mode);

            Assert.Equal(FeatureEnum.anno_elements, annotations.GetAnnotation().GetAnnotationCollectionEnum());
        }
    }
}
