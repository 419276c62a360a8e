using System.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using VoyagerDesktopUIServices.ViewModel;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.PrintPreferences
{
    /// <summary>
    /// The watermarks of the document tab's annotation list, on the preferences' own model: the
    /// list's buttons (its tile is WPF: its clicks as RecordingPresentationProvider makes them) and
    /// the dialogs they open, below their windows.
    /// </summary>
    public sealed partial class PrintPreferencesTests
    {
        // The annotation handler as UIManager registers it, and the document tab.
        private AnnotationHandler DocumentTab()
        {
            StartUI();
            AnnotationHandler annotations = Handler(new AnnotationHandler(_dataModelManager, _uiServices, _driverEvent.UserProperties));
            _uiServices.SetAnnotationService(annotations);
            Integrate();
            _uiServices.GetUIBuilder().BuildUI("document-options-tab").Activate(false);
            return annotations;
        }

        // The document tab with annotations turned on in its annotations list.
        private AnnotationHandler AnnotationList()
        {
            AnnotationHandler annotations = DocumentTab();
            Pick("document-options-tab", "ui_annotations_in_use", ValueEnum.use_annotation);
            return annotations;
        }

        private void Click(string button)
        {
            _presentation.ButtonTiles.Last(tile => tile.Label == button).Click();
        }

        private void AddComment(string text)
        {
            _dialogs.User = () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.ANN_TEXT).SetCurrentValue(text);
            Click("comment");
        }

        // The document tab's fork on the annotations list shows the list tile (its child container)
        // for "use annotation" and hides it for "no annotation", as the user picks them in the list.
        [Fact]
        public void Annotations_TheListTileIsShownWhileAnnotationsAreInUse()
        {
            DocumentTab();
            IContainerPresentation listTile = _uiServices.GetMoleculeContainer("annotation-container").TileContainer;
            Assert.True(listTile.IsHidden);

            Pick("document-options-tab", "ui_annotations_in_use", ValueEnum.use_annotation);
            Assert.False(listTile.IsHidden);
            Pick("document-options-tab", "ui_annotations_in_use", ValueEnum.no_annotation);
            Assert.True(listTile.IsHidden);
        }

        [Fact]
        public void Annotations_ACommentAddedFromTheListTravelsWithTheJobAndDeletedAfterReopeningLeavesNoTrace()
        {
            AnnotationHandler annotations = AnnotationList();
            AddComment("DRAFT");
            Assert.Equal("DRAFT", annotations.GetAnnotation().GetAnnotationElementCol().Single().Text);

            // OK, then the preferences opened again on the job's ticket: the comment is listed, and
            // deleted it is gone from the list and the model (the job's ticket holds it beneath).
            Assert.True(_dataModelManager.OnOk());
            _dataModelManager.Dispose();
            _dataModelManager = OpenPreferences();
            annotations = AnnotationList();
            Assert.Equal("DRAFT", annotations.GetAnnotation().GetAnnotationElementCol().Single().Text);
            Click("delete");

            Assert.Empty(annotations.GetAnnotation().GetAnnotationElementCol());
            Assert.Equal("", _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.anno_elements, FeatureEnum.ANN_ANNOTATION, 0u, FeatureEnum.ANN_TEXT)).GetCurrentValue());
        }

        [Fact]
        public void Annotations_ASetSavedFromTheListIsOfferedByLoad()
        {
            AnnotationHandler annotations = AnnotationList();
            AddComment("DRAFT");

            // Save: the name typed into its dialog; its OK stores the annotation under the name, as
            // here (the handler's OK holds WPF's MessageBox).
            _dialogs.User = () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.ui_annotation_store_save).SetCurrentValue("Weekly");
            Click("save");
            _dataModelManager.GetAnnotationServicesClr().SaveAnnotationInStore(_dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.ui_annotation_store_save)).GetCurrentValue());

            // Load: its dialog's list of the stored sets offers it.
            bool offered = false;
            _dialogs.User = () => offered = _presentation.Observers.Last().Presentation == ObserverMoleculeData.PresentationType.ANNOTATION_STORE_SUMMERY
                && annotations.GetAnnotation().GetAnnotationHeader().GetAnnotationStoreCol().Contains("Weekly");
            Click("load");
            Assert.True(offered);
        }
    }
}
