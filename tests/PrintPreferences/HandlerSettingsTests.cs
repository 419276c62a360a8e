using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Tests.UI;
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
            _presentation.ButtonTiles.Single(button => button.Label == "covers").Click();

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
            _dialogs.User = () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.FEAT_JOB_PASSWORD).SetCurrentValue("2468");
            Choose("printing-options-tab", ValueEnum.VAL_JOB_TYPE_SECURE_PRINT);

            Assert.Equal("2468", _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_PASSWORD)).GetCurrentValue());
            Assert.Equal("2468", AfterOkAndReopening(reopened => reopened.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_JOB_PASSWORD)).GetCurrentValue()));
        }

        // OK as VoyagerDesktopApplication.OnOk presses it: UIManager.OnOk (the job type handler's
        // check), then the data model's OK. A job whose details are missing is held back by the
        // required message, opened through DialogManager.LaunchDialog, which holds WPF's Window
        // (under Mono it doesn't load).
        private bool PressOk(JobTypeHandler jobType)
        {
            return jobType.ValidateJobType() && _dataModelManager.OnOk();
        }

        private void AssertOkOpensTheRequiredMessage(JobTypeHandler jobType)
        {
            Assert.StartsWith("PresentationFramework", Assert.Throws<FileNotFoundException>(() => PressOk(jobType)).FileName);
        }

        [Fact]
        public void JobType_OkOnASavedJobWithoutANameShowsTheRequiredMessageAndWithANameGoesThrough()
        {
            StartUI();
            JobTypeHandler jobType = Handler(new JobTypeHandler(_uiServices, _driverEvent.UserProperties));
            Integrate();
            // Saved job chosen as the printing tab's job type opens its dialog, which the user cancels.
            _dialogs.Cancels = true;
            Choose("printing-options-tab", ValueEnum.VAL_JOB_TYPE_SAVED_PRINT);

            AssertOkOpensTheRequiredMessage(jobType);

            // The dialog the handler opens again after its message.
            DialogBelowTheWindow.Ok(_uiServices, "saved-job-dialog", jobType,
                () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.FEAT_SAVE_NAME).SetCurrentValue("Quarterly"));
            Assert.True(PressOk(jobType));
        }

        [Fact]
        public void JobType_OkOnAStoreInFolderJobWithoutAFolderShowsTheRequiredMessageAndWithAFolderGoesThrough()
        {
            StartUI();
            JobTypeHandler jobType = Handler(new JobTypeHandler(_uiServices, _driverEvent.UserProperties));
            Integrate();
            // The job type whose folder number the handler offers (store in folder), chosen on the
            // printing tab: its dialog opens, and the user cancels it.
            _dialogs.Cancels = true;
            Choose("printing-options-tab", ValueEnum.VAL_JOB_TYPE_SAVE);

            AssertOkOpensTheRequiredMessage(jobType);

            // The dialog the handler opens again after its message.
            DialogBelowTheWindow.Ok(_uiServices, "store-file-in-folder-dialog", jobType, () =>
            {
                _presentation.EditBinding<IntegerFeatureDataBinding>(FeatureEnum.FEAT_UI_SAVE_LOCATION_MAILBOX_NUMBER).SetCurrentValue(7);
                _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.FEAT_SAVE_NAME).SetCurrentValue("Minutes");
            });
            Assert.True(PressOk(jobType));
        }

        [Fact]
        public void PaperAndSavedJob_SettingsInsideACollectionOrAListComeBackFromTheJobsTicket()
        {
            StartUI();
            Handler(new VDPaperHandler(_uiServices, _dataModelManager));
            JobTypeHandler jobType = Handler(new JobTypeHandler(_uiServices, _driverEvent.UserProperties));
            Integrate();
            FeatureIdentifierClr tray = FeatureIdentifierClr.ConstructFromXmlFeatureElement("FEAT_MEDIA_COL/FEAT_INPUT_TRAY");
            FeatureIdentifierClr name = FeatureIdentifierClr.ConstructFromXmlFeatureElement("FEAT_JOB_SAVE_DISPOSITION/FEAT_SAVE_INFO/0/FEAT_SAVE_NAME");
            FeatureIdentifierClr folder = FeatureIdentifierClr.ConstructFromXmlFeatureElement("FEAT_JOB_SAVE_DISPOSITION/FEAT_SAVE_INFO/0/FEAT_SAVE_LOCATION_MAILBOX_NUMBER");

            Pick("printing-options-tab", "Media/MediaType", ValueEnum.VAL_MEDIA_TYPE_HEAVYWEIGHT);
            Pick("printing-options-tab", "Media/MediaColor", ValueEnum.VAL_MEDIA_COLOR_YELLOW);
            Pick("printing-options-tab", "FEAT_MEDIA_COL/FEAT_INPUT_TRAY", ValueEnum.E_TRAY_TRAY_2);
            // The dialogs the job types open: a saved job's name, then a store-in-folder number.
            _dialogs.Listener = jobType;
            _dialogs.User = () => _presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.FEAT_SAVE_NAME).SetCurrentValue("Quarterly report");
            Choose("printing-options-tab", ValueEnum.VAL_JOB_TYPE_SAVED_PRINT);
            _dialogs.User = () => _presentation.EditBinding<IntegerFeatureDataBinding>(FeatureEnum.FEAT_UI_SAVE_LOCATION_MAILBOX_NUMBER).SetCurrentValue(7);
            Choose("printing-options-tab", ValueEnum.VAL_JOB_TYPE_SAVE);

            Assert.Equal(7, _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(folder).GetCurrentValue());
            Assert.Equal(Tuple.Create(ValueEnum.VAL_MEDIA_TYPE_HEAVYWEIGHT, ValueEnum.VAL_MEDIA_COLOR_YELLOW, ValueEnum.E_TRAY_TRAY_2, "Quarterly report", 7), AfterOkAndReopening(reopened =>
            {
                IFeatureManagerProvider features = reopened.GetFeatureManagerProvider();
                return Tuple.Create(features.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.Media, FeatureEnum.MediaType)).GetCurrentValue(),
                    features.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.Media, FeatureEnum.MediaColor)).GetCurrentValue(),
                    features.GetOptionFeatureManager(tray).GetCurrentValue(), features.GetStringFeatureManager(name).GetCurrentValue(),
                    features.GetIntegerFeatureManager(folder).GetCurrentValue());
            }));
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

        // Adaptive learning: the suggestion the AL handler opens on OK of a repeated or complex job.

        // The main window's dialogs (WPF windows: not here) as the action center opens and closes
        // them; Opening runs as one opens.
        private sealed class WindowDialogs : IActionTaker
        {
            public readonly List<string> Taken = new List<string>();
            public Action<string> Opening = dialog => { };

            public bool TakeAction(ActionData actionData)
            {
                bool open = actionData.Request == ActionRequest.OPEN_DIALOG;
                Taken.Add((open ? "open " : "ok ") + actionData.Dialog);
                if (open)
                {
                    Opening(actionData.Dialog);
                }
                return true;
            }
        }

        // UIManager.Initialize's AL handler, after the special pages, presets and annotation
        // services. Its constructor stops at its changed-settings utility, which then listens to
        // FaxHandler's fax services (WPF types: not here); the utility (found among the special
        // pages' listeners) and the dialog listeners the constructor adds after it are joined here
        // as it joins them.
        private ALHandler ALHandlerBelowTheFaxServices(SpecialPagesHandler specialPages)
        {
            ALHandler alHandler = (ALHandler)FormatterServices.GetUninitializedObject(typeof(ALHandler));
            try
            {
                typeof(ALHandler).GetConstructors().Single().Invoke(alHandler, new object[] { _uiServices, _driverEvent.UserProperties });
            }
            catch (TargetInvocationException e) when (e.InnerException is NullReferenceException)
            {
            }
            typeof(ALHandler).GetField("_changedSettingsUtil", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(alHandler,
                ((EventHandler)typeof(SpecialPagesHandlerBase).GetField("_SpecialPagesChanged", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(specialPages))
                .GetInvocationList().Select(listener => listener.Target).OfType<ALChangedSettingsUtility>().Single());
            foreach (string dialog in new[] { "alsave-these-settings-dialog", "almanage-suggestions-dialog", DialogManager.SS_SAVE_AS_DIALOG_ID })
            {
                _uiServices.GetDialogManager().AddDialogListener(dialog, alHandler);
            }
            return alHandler;
        }

        [Fact]
        public void AdaptiveLearning_TheSuggestionsControlsOpenTheNewPresetAndTheSuggestionsSettingsAndSkipIt()
        {
            // The handler's record of the user's jobs (the user's local application data).
            string record = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Obrefen", "AdaptiveLearning.xml");
            File.Delete(record);
            try
            {
                StartUI();
                // (The changed-settings utility the presets read follows the fax services too.)
                _uiServices.SetChangedSettingsUtility(null);
                SpecialPagesHandler specialPages = Handler(new SpecialPagesHandler(_uiServices, _dataModelManager));
                _uiServices.SetSpecialPagesHandler(specialPages);
                _uiServices.SetSavedSettingsHandler(Handler(new SavedSettingsHandler(_uiServices, _dataModelManager, _driverEvent.UserProperties)));
                _uiServices.SetAnnotationService(Handler(new AnnotationHandler(_dataModelManager, _uiServices, _driverEvent.UserProperties)));
                ALHandler alHandler = Handler(ALHandlerBelowTheFaxServices(specialPages));
                Integrate();
                WindowDialogs window = new WindowDialogs();
                _uiServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, window);
                _uiServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OK_OUT_OF_PARENT_DIALOG, window);
                // A complex job: six of the settings adaptive learning watches are changed.
                Option(FeatureEnum.FEAT_DUPLEX).SetCurrentValue(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE);
                Option(FeatureEnum.FEAT_STAPLE).SetCurrentValue(ValueEnum.FS_STAPLE_1);
                Option(FeatureEnum.FEAT_HOLE_PUNCH).SetCurrentValue(ValueEnum.FS_DETENT_2H_LEFT);
                Option(FeatureEnum.FEAT_FOLDING).SetCurrentValue(ValueEnum.FS_ZFOLD_HALFSHEET);
                _dataModelManager.GetFeatureManagerProvider().GetIntegerFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_COPIES)).SetCurrentValue(3);
                _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_BANNER_MESSAGE)).SetCurrentValue("Proofs");

                // OK (UIManager.OnOk): the suggestion opens below its window, and the user clicks
                // each of its buttons (TextButtonTile.Button_Click takes the molecule's action); the
                // dialogs they open are noted.
                window.Opening = suggestion =>
                {
                    window.Opening = dialog => { };
                    DialogBelowTheWindow.Ok(_uiServices, suggestion, alHandler,
                        () => _presentation.ButtonTiles.ToList().ForEach(button => _uiServices.GetActionCenter().TakeAction(button.Data.Action)));
                };
                alHandler.SaveTheseSettings();

                // Saved as a new preset, the suggestions managed, or skipped (the handler closes the
                // suggestion with OK).
                Assert.Equal(new[] { "ok alsave-these-settings-dialog", "open almanage-suggestions-dialog", "open alsave-these-settings-dialog",
                    "open " + DialogManager.SS_SAVE_AS_DIALOG_ID }, window.Taken.OrderBy(action => action));
                // Skipped, the same job is not suggested again.
                window.Taken.Clear();
                alHandler.SaveTheseSettings();
                Assert.Empty(window.Taken);
            }
            finally
            {
                File.Delete(record);
            }
        }
    }
}
