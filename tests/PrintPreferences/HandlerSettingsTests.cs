using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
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
    /// registers, the dialog a choice or a tile's button opens (below its window), OK, and the
    /// job's ticket opened again.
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
            DialogBelowTheWindow.OpenDialogsWith(_uiServices, _dialogs);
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

        // The user chooses, in an option list of a tab or dialog, a value that opens a dialog: as
        // the list's combo takes it, the value and its action.
        private void Choose(string containerId, ValueEnum value)
        {
            Tuple<OptionFeatureDataBinding, OptionData> opener = DialogBelowTheWindow.Openers(_uiServices, XDocument.Load(UIDataTests.ProgramUIData(Program, "uidata.xml")).Root, containerId)
                .First(option => option.Item2.ValueEnum == value);
            DialogBelowTheWindow.Choose(_uiServices, opener.Item1, opener.Item2);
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
        public void Booklet_ChosenOnTheDocumentTabOpensTheBookletDialog_4UpAsThePagesPerSheetTakesItOff()
        {
            StartUI();
            VDBookletNupHandler booklet = Handler(new VDBookletNupHandler(_uiServices, _dataModelManager));
            Integrate();
            FeatureIdentifierClr bookletMaker = FeatureIdentifierClr.ConstructFromXmlFeatureElement("FEAT_BOOKLET_CREATION/FEAT_BOOKLETMAKING/FEAT_BMGMTOPTION");

            _dialogs.Listener = booklet;
            _dialogs.User = () => Pick("booklet-creation-dialog", "FEAT_BOOKLET_CREATION/FEAT_BOOKLETMAKING/FEAT_BMGMTOPTION", ValueEnum.VAL_FIN_BOOKLET_MAKER);
            Choose("document-options-tab", ValueEnum.BOOKLET_YES);

            Assert.Equal(ValueEnum.BOOKLET_YES, Option(FeatureEnum.FEAT_BOOKLET).GetCurrentValue());
            Assert.Equal(ValueEnum.VAL_FIN_BOOKLET_MAKER, _dataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(bookletMaker).GetCurrentValue());

            // The handler's rules: pages per sheet chosen after turns the booklet off.
            Pick("document-options-tab", "FEAT_UI_BOOKLET_TYPE", ValueEnum.BOOKLET_4UP);
            Assert.Equal(ValueEnum.BOOKLET_NO, Option(FeatureEnum.FEAT_BOOKLET).GetCurrentValue());
            Assert.Equal(ValueEnum.BOOKLET_NO, AfterOkAndReopening(FeatureEnum.FEAT_BOOKLET));
        }

        [Fact]
        public void Finishing_AStapleChosenInTheMultiFinishingDialogIsTheJobsFinishing()
        {
            StartUI();
            VDBasicFinishingHandler finishing = Handler(new VDBasicFinishingHandler(_uiServices));
            Integrate();
            ValueEnum before = Option(FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue();

            // Multiple finishing chosen in the printing tab's finishing list opens the dialog.
            _dialogs.Listener = finishing;
            _dialogs.User = () => Pick("multi-finishing-dialog", "FEAT_STAPLE", ValueEnum.FS_STAPLE_2);
            Choose("printing-options-tab", ValueEnum.IW_IDS_BASIC_FINISH_MULTIPLE_SELECTION);

            Assert.NotEqual(before, Option(FeatureEnum.FEAT_UI_BASIC_FINISHING).GetCurrentValue());
            Assert.Equal(ValueEnum.FS_STAPLE_2, AfterOkAndReopening(FeatureEnum.FEAT_STAPLE));
        }

        [Fact]
        public void SpecialPages_ACoverChosenInTheCoversDialogTravelsWithTheJob()
        {
            StartUI();
            SpecialPagesHandler specialPages = Handler(new SpecialPagesHandler(_uiServices, _dataModelManager));
            Integrate();

            // The covers button of the document tab's special pages tile. (The handler's OK, which
            // does nothing for covers, holds WPF's MessageBox.)
            _uiServices.GetUIBuilder().BuildUI("document-options-tab").Activate(false);
            _dialogs.User = () => Pick("covers-dialog", "COVERS_OPTION", ValueEnum.E_COVERS_FRONT_ONLY);
            _presentation.Clicks.Single(click => click.Item1 == "covers").Item2();

            Assert.Equal(ValueEnum.E_COVERS_FRONT_ONLY, AfterOkAndReopening(FeatureEnum.COVERS_OPTION));
        }

        [Fact]
        public void ImageOptions_AnImageShiftTypedInTheShiftDialogIsTheJobsShift()
        {
            StartUI();
            ImageOptionsHandler imageOptions = Handler(new ImageOptionsHandler(_uiServices, _dataModelManager));
            Integrate();
            // The image tab's image shift turned on opens its dialog.
            _dialogs.Listener = imageOptions;
            _dialogs.User = () => _presentation.EditBinding<DimensionFeatureDataBinding>(FeatureEnum.ImageShiftTopDim).SetCurrentValue(5, DimensionClr.UnitsEnumClr.Millimeters);
            Choose("image-options-tab", ValueEnum.Yes);

            IDimensionFeatureManager top = _dataModelManager.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ImageShiftTopDim));
            Assert.True(top.IsSpecified());
            Assert.Equal(ValueEnum.Yes, Option(FeatureEnum.ImageShiftOptions).GetCurrentValue());
            Assert.Equal(5.0, AfterOkAndReopening(reopened => reopened.GetFeatureManagerProvider().GetDimensionFeatureManager(new FeatureIdentifierClr(FeatureEnum.ImageShiftTopDim))
                .GetCurrentValue().GetDoubleValue(DimensionClr.UnitsEnumClr.Millimeters, 1)));
        }

        [Fact]
        public void Paper_ATrayChosenOnThePrintingTabPicksThePaperByTray()
        {
            StartUI();
            VDPaperHandler paper = Handler(new VDPaperHandler(_uiServices, _dataModelManager));
            Integrate();
            Assert.False(paper.IsSelectByTray());

            Pick("printing-options-tab", "PRODUCT_INPUT_CHOICES/PRODUCT_COMMON_SOURCE", ValueEnum.E_TRAY_TRAY_1);

            Assert.True(paper.IsSelectByTray());
        }

        [Fact]
        public void MultiPass_WhiteMultiPassManualOnTheImageTabKeepsTheJobsMultiPassManual()
        {
            StartUI();
            Handler(new MultiPassHandler(_uiServices, _dataModelManager));
            Integrate();

            Pick("image-options-tab", "FEAT_UI_WHITE_PRINT_MULTIPASS", ValueEnum.VAL_UI_PRINT_MULTIPASS_MANUAL);

            Assert.Equal(ValueEnum.VAL_PRINT_MULTIPASS_MANUAL, Option(FeatureEnum.FEAT_PRINT_MULTIPASS).GetCurrentValue());
            // Opened again, the handler sets the job's multi-pass from the choice kept with the job.
            Assert.Equal(ValueEnum.VAL_PRINT_MULTIPASS_MANUAL, AfterOkAndReopening(reopened =>
            {
                new MultiPassHandler(_uiServices, reopened).IntegrateSourceData(reopened.GetSourceDataIntegrator(), reopened.GetFeatureManagerProvider());
                return reopened.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_PRINT_MULTIPASS)).GetCurrentValue();
            }));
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

            // Secure print chosen as the printing tab's job type opens its dialog.
            _dialogs.Listener = jobType;
            _dialogs.User = () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.FEATURE_502).SetCurrentValue("2468");
            Choose("printing-options-tab", ValueEnum.VAL_JOB_TYPE_SECURE_PRINT);

            Assert.Equal("2468", _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_502)).GetCurrentValue());
            Assert.Equal("2468", AfterOkAndReopening(reopened => reopened.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_502)).GetCurrentValue()));
        }

        [Fact]
        public void Annotations_AWatermarkTypedInTheCommentDialogIsTheJobsAnnotation()
        {
            StartUI();
            AnnotationHandler annotations = Handler(new AnnotationHandler(_dataModelManager, _uiServices, _driverEvent.UserProperties));
            Integrate();

            // The annotation tile's "add comment": the handler opens the element's dialog. (Its
            // listener's OK, which for a comment only swaps a font that can't show the text, holds
            // WPF's MessageBox.)
            _dialogs.User = () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.ANN_TEXT).SetCurrentValue("DRAFT");
            annotations.NewAnnotationElement("annotation-comment-dialog");

            Assert.True(annotations.GetAnnotation().IsAnnotationActive());
            Assert.Equal("DRAFT", annotations.GetAnnotation().GetAnnotationElementCol().Single().Text);
            Assert.Equal("DRAFT", AfterOkAndReopening(reopened => new Annotation(_uiServices, reopened, FeatureEnum.anno_elements).GetAnnotationElementCol().Single().Text));
        }
    }
}
