using System;
using System.Linq;
using System.Reflection;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Tests.UI010;
using VoyagerDesktopApp;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.PrintPreferences
{
    /// <summary>
    /// Each handler group's settings as the user changes them through the molecules of UIData.xml,
    /// on the preferences' own model of the stand-in queue: the handlers UIManager.Initialize
    /// registers, the dialog they open (below its window), OK, and the job's ticket opened again.
    /// </summary>
    public sealed partial class PrintPreferencesTests
    {
        private static readonly Assembly Program = typeof(VDDataModelManager).Assembly;
        private RecordingPresentationProvider _presentation;
        private UIServices _uiServices;
        private UIHandlerManager _handlerManager;
        private DialogBelowTheWindow _dialogs;

        // UIManager.Initialize: the services the handlers use, the program's UI data (its option
        // molecules left out: WPF types), the dialogs opened below their windows.
        private void StartUI()
        {
            IFeatureManagerProvider features = _dataModelManager.GetFeatureManagerProvider();
            _presentation = new RecordingPresentationProvider { TakesTiles = true };
            _uiServices = new UIServices(new MoleculeContainerManager(), _presentation, features, _dataModelManager.GetTransactionServices(), _driverEvent.DriverProperties, _driverEvent.Queue);
            _uiServices.SetActionCenter(new ActionCenter(_uiServices));
            _uiServices.SetDialogManager(new DialogManager(_uiServices));
            // DialogManager.LaunchDialog holds WPF's Window: the dialogs open below it.
            _dialogs = new DialogBelowTheWindow(_uiServices);
            _uiServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, _dialogs);
            _uiServices.SetContextTracker(new ContextTracker());
            _uiServices.SetStringRequestManager(new StringRequestManager(_dataModelManager.GetStringOverrideUtility(), features));
            _uiServices.SetImageRequestManager(new ImageRequestManager(_uiServices, features));
            _uiServices.SetProductDataUtility(_dataModelManager.GetProductDataUtility());
            _uiServices.SetStateManager(new VoyagerStateManager(_dataModelManager, features));
            _uiServices.SetFeatureSetSupportManager(new FeatureSetSupportManager(features));
            _uiServices.SetChangedSettingsUtility(new ChangedSettingsUtility(_uiServices, _dataModelManager));
            _uiServices.SetUIBuilder(new XmlUIBuilder(DialogBelowTheWindow.ProgramUIDataWithoutOptions(Program, "uidata.xml"), _uiServices));
            _handlerManager = new UIHandlerManager(_uiServices);
        }

        private T Handler<T>(T handler) where T : IUIHandler
        {
            _handlerManager.AddHandler(handler);
            return handler;
        }

        private void Integrate()
        {
            _handlerManager.Initialize(_dataModelManager.GetSourceDataIntegrator(), _dataModelManager.GetFeatureManagerProvider());
            _uiServices.UiInitialized = true;
        }

        // The user picks a value in an option molecule of a tab or dialog.
        private void Pick(string dialogId, string feature, ValueEnum value)
        {
            DialogBelowTheWindow.OptionBinding<OptionFeatureDataBinding>(_uiServices, Program, "uidata.xml", dialogId, feature).SetCurrentValue(value);
        }

        // OK, then the job's ticket opened again.
        private ValueEnum AfterOkAndReopening(FeatureEnum feature)
        {
            return AfterOkAndReopening(reopened => reopened.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(feature)).GetCurrentValue());
        }

        private T AfterOkAndReopening<T>(Func<VDDataModelManager, T> read)
        {
            Assert.True(_dataModelManager.OnOk());
            using (VDDataModelManager reopened = OpenPreferences())
            {
                return read(reopened);
            }
        }

        [Fact]
        public void Booklet_ChosenInTheBookletDialogLaysTheJobOutAsABooklet()
        {
            StartUI();
            VDBookletNupHandler booklet = Handler(new VDBookletNupHandler(_uiServices, _dataModelManager));
            Integrate();

            DialogBelowTheWindow.Ok(_uiServices, "booklet-creation-dialog", booklet,
                () => Pick("booklet-creation-dialog", "FEAT_UI_BOOKLET_TYPE", ValueEnum.BOOKLET_LAYOUT));

            Assert.Equal(ValueEnum.BOOKLET_YES, Option(FeatureEnum.FEAT_BOOKLET).GetCurrentValue());
            Assert.Equal(ValueEnum.BOOKLET_YES, AfterOkAndReopening(FeatureEnum.FEAT_BOOKLET));
        }

        [Fact]
        public void Finishing_AStapleChosenInTheMultiFinishingDialogIsTheJobsFinishing()
        {
            StartUI();
            VDBasicFinishingHandler finishing = Handler(new VDBasicFinishingHandler(_uiServices));
            Integrate();
            ValueEnum before = Option(FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue();

            DialogBelowTheWindow.Ok(_uiServices, "multi-finishing-dialog", finishing,
                () => Pick("multi-finishing-dialog", "FEAT_STAPLE", ValueEnum.FS_STAPLE_2));

            Assert.NotEqual(before, Option(FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue());
            Assert.Equal(ValueEnum.FS_STAPLE_2, AfterOkAndReopening(FeatureEnum.FEAT_STAPLE));
        }

        [Fact]
        public void SpecialPages_ACoverChosenInTheCoversDialogTravelsWithTheJob()
        {
            StartUI();
            SpecialPagesHandler specialPages = Handler(new SpecialPagesHandler(_uiServices, _dataModelManager));
            Integrate();

            // (The handler's OK, which does nothing for covers, holds WPF's MessageBox.)
            DialogBelowTheWindow.Ok(_uiServices, "covers-dialog", null,
                () => Pick("covers-dialog", "COVERS_OPTION", ValueEnum.E_COVERS_FRONT_ONLY));

            Assert.Equal(ValueEnum.E_COVERS_FRONT_ONLY, AfterOkAndReopening(FeatureEnum.COVERS_OPTION));
        }

        [Fact]
        public void ImageOptions_AnImageShiftTypedInTheShiftDialogIsTheJobsShift()
        {
            StartUI();
            ImageOptionsHandler imageOptions = Handler(new ImageOptionsHandler(_uiServices, _dataModelManager));
            Integrate();
            // The image tab's image shift turned on opens its dialog.
            Option(FeatureEnum.ImageShiftOptions).SetCurrentValue(ValueEnum.Yes);

            DialogBelowTheWindow.Ok(_uiServices, "image-shift-on-dialog", imageOptions,
                () => _presentation.EditBinding<DimensionFeatureDataBinding>(FeatureEnum.ImageShiftTopDim).SetCurrentValue(5, DimensionClr.UnitsEnumClr.Millimeters));

            IDimensionFeatureManager top = _dataModelManager.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ImageShiftTopDim));
            Assert.True(top.IsSpecified());
            Assert.Equal(ValueEnum.Yes, Option(FeatureEnum.ImageShiftOptions).GetCurrentValue());
            Assert.Equal(5.0, AfterOkAndReopening(reopened => reopened.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ImageShiftTopDim))
                .GetCurrentValue().GetDoubleValue(DimensionClr.UnitsEnumClr.Millimeters, 1)));
        }

        [Fact]
        public void EarthSmart_2SidedTurnedOffOnItsTabIsTheJobs2SidedSupplies()
        {
            StartUI();
            Handler(new EarthSmartHandler(_uiServices));
            Integrate();

            DialogBelowTheWindow.OptionBinding<BooleanFeatureDataBinding>(_uiServices, Program, "uidata.xml", "print-earth-smart-tab", "UI_PRIVATE_DUPLEX_D").SetCurrentValue(false);

            Assert.Equal(ValueEnum.COM_DUPLEX_OFF_D, Option(FeatureEnum.COM_DUPLEX_SUPPLIES_D).GetCurrentValue());
            Assert.Equal(ValueEnum.COM_DUPLEX_OFF_D, AfterOkAndReopening(FeatureEnum.COM_DUPLEX_SUPPLIES_D));
        }

        [Fact]
        public void JobNotification_ANoticeChosenOnTheCommunicationsTabTurnsTheAlertToneOnAndIsKept()
        {
            StartUI();
            Handler(new JobNotificationHandler(_uiServices));
            Integrate();

            Pick("communications-tab", "FEAT_NOTIFY_WHEN_COMPLETED", ValueEnum.NOTIFY_COMPLETED);

            Assert.Equal(ValueEnum.NOTIFY_SOUND, Option(FeatureEnum.FEAT_NOTIFICATION_SOUND).GetCurrentValue());
            Assert.Equal(ValueEnum.NOTIFY_COMPLETED, AfterOkAndReopening(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED));
        }

        [Fact]
        public void JobType_ASecurePrintPasscodeTypedInItsDialogIsTheJobs()
        {
            StartUI();
            JobTypeHandler jobType = Handler(new JobTypeHandler(_uiServices, _driverEvent.UserProperties));
            Integrate();

            DialogBelowTheWindow.Ok(_uiServices, "secure-print-dialog", jobType,
                () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.FEATURE_502).SetCurrentValue("2468"));

            Assert.Equal("2468", _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_502)).GetCurrentValue());
            Assert.Equal("2468", AfterOkAndReopening(reopened => reopened.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_502)).GetCurrentValue()));
        }

        [Fact]
        public void Annotations_AWatermarkTypedInTheCommentDialogIsTheJobsAnnotation()
        {
            StartUI();
            AnnotationHandler annotations = Handler(new AnnotationHandler(_dataModelManager, _uiServices, _driverEvent.UserProperties));
            Integrate();

            // The annotation tile's "add comment": the handler opens the element's dialog. Its
            // listener's OK (which holds WPF's MessageBox) reads the element it edits from the
            // handler's list: the list has it when OK is pressed.
            AnnotationElement atOk = null;
            _dialogs.User = () =>
            {
                _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.ANN_TEXT).SetCurrentValue("DRAFT");
                atOk = annotations.GetAnnotation().GetAnnotationElementCol().ElementAtOrDefault((int)annotations.GetSelectedAnnotationElement());
            };
            annotations.NewAnnotationElement("annotation-comment-dialog");

            Assert.Equal("DRAFT", atOk?.Text);
            Assert.True(annotations.GetAnnotation().IsAnnotationActive());
            Assert.Equal("DRAFT", annotations.GetAnnotation().GetAnnotationElementCol().Single().Text);
            Assert.Equal("DRAFT", AfterOkAndReopening(reopened => new Annotation(_uiServices, reopened, FeatureEnum.anno_elements).GetAnnotationElementCol().Single().Text));
        }
    }
}
