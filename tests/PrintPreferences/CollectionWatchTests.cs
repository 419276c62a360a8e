using CoreInterop;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.ViewModel;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.PrintPreferences
{
    /// <summary>
    /// What the handlers watch and ask the model for beyond single features, on the preferences'
    /// own model: the members of the job's annotation list.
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
    }
}
