using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Tests.Utilities;
using Tests.UI;
using VoyagerDesktopApp;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.PrintPreferences
{
    /// <summary>
    /// Printing preferences (001) below its windows, joined as VoyagerDesktopApplication joins
    /// them: the print system's driver event for a queue of the printer host stand-in
    /// (manager_OnDriverEvent), the data model that DisplayPrintPreferences builds over the event's
    /// property bags, print ticket and request (VDDataModelManager), and what OnOk and OnCancel do
    /// with it. The windows are WPF and don't open here.
    /// </summary>
    [Collection("Printer host")]
    public sealed partial class PrintPreferencesTests : IDisposable
    {
        private const string Queue = "Office";
        private const string OpenCommand = "EC8F261F-267C-469F-B5D6-3933023C29CC";

        private readonly PrinterHostFolder _host = new PrinterHostFolder();
        private PrinterExtensionEventArgs _driverEvent;
        private VDDataModelManager _dataModelManager;
        private readonly string _originalTicket;

        public PrintPreferencesTests()
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utilities", "Data");
            File.Copy(Path.Combine(data, "PrintTicket.xml"), _host.QueueFile(Queue, "PrintTicket.xml"));
            File.Copy(Path.Combine(data, "PrintCapabilities.xml"), _host.QueueFile(Queue, "PrintCapabilities.xml"));
            _originalTicket = File.ReadAllText(_host.QueueFile(Queue, "PrintTicket.xml"));

            // The user opens Printing Preferences: the print system starts the program with the
            // driver's id and raises the open command for the queue.
            File.WriteAllText(_host.QueueFile(Queue, "DriverEvent.txt"), "ReasonId=" + OpenCommand + "\nSourceApplication=rundll32.exe\nWindowModal=true\n");
            PrinterExtensionManager manager = new PrinterExtensionManager();
            manager.OnDriverEvent += (sender, args) => _driverEvent = args;
            manager.EnableEvents(new Guid(PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(Queue)));

            _dataModelManager = OpenPreferences();
        }

        private VDDataModelManager OpenPreferences()
        {
            ApplicationContextDataSourceClr applicationContext = new ApplicationContextDataSourceClr(_driverEvent.SourceApplication, _driverEvent.WindowParent, _driverEvent.WindowModal);
            VDDataModelManager dataModelManager = new VDDataModelManager(_driverEvent.DriverProperties, _driverEvent.UserProperties, _driverEvent.Queue,
                new PrintSchemaPrintTicket(_driverEvent.Ticket), false, applicationContext, _driverEvent.Request);
            dataModelManager.Initialize();
            dataModelManager.SetInitialApplicationUiMode();
            dataModelManager.GetTransactionServices().RecordTransactions();
            dataModelManager.ReadyToUseDataModel();
            return dataModelManager;
        }

        public void Dispose()
        {
            _dataModelManager.Dispose();
            _host.Dispose();
        }

        private IOptionFeatureManager Option(FeatureEnum feature)
        {
            return Option(_dataModelManager, feature);
        }

        private string DriverEventResult()
        {
            string path = _host.QueueFile(Queue, "DriverEventResult.txt");
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        [Fact]
        public void AValueChangedThenOkReachesThePrintTicketAndCompletesTheRequest()
        {
            Assert.Equal(ValueEnum.VAL_1_SIDED, Option(FeatureEnum.FEAT_DUPLEX).GetCurrentValue());

            // The 2-sided control of the main window sets the feature.
            Option(FeatureEnum.FEAT_DUPLEX).SetCurrentValue(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE);
            Assert.True(_dataModelManager.OnOk());

            XNamespace psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
            XElement duplex = XDocument.Load(_host.QueueFile(Queue, "PrintTicket.xml")).Root.Elements(psf + "Feature")
                .Single(feature => (string)feature.Attribute("name") == "psk:JobDuplexAllDocumentsContiguously");
            Assert.Equal("psk:TwoSidedLongEdge", (string)duplex.Element(psf + "Option").Attribute("name"));
            Assert.Equal("Complete", DriverEventResult());
        }


        [Fact]
        public void TheDriversFeaturesReachTheHandlersAndAStaplePickedTravelsWithTheJob()
        {
            // The features the queue's driver offers (its Product.xcp), as the finishing, booklet
            // and n-up handlers read them.
            IFeatureManagerProvider features = _dataModelManager.GetFeatureManagerProvider();
            foreach (FeatureEnum feature in new[] { FeatureEnum.FEAT_STAPLE, FeatureEnum.FEAT_HOLE_PUNCH, FeatureEnum.FEAT_BOOKLET, FeatureEnum.FEAT_PAGE_LAYOUT })
            {
                Assert.True(Option(feature).IsSupported());
            }
            UIServices uiServices = new UIServices(new MoleculeContainerManager(), null, features, _dataModelManager.GetTransactionServices(), _driverEvent.DriverProperties, _driverEvent.Queue);
            uiServices.SetActionCenter(new ActionCenter(uiServices));
            uiServices.SetFeatureSetSupportManager(new FeatureSetSupportManager(features));
            uiServices.SetDialogManager(new DialogManager(uiServices));
            uiServices.SetStringRequestManager(new StringRequestManager(_dataModelManager.GetStringOverrideUtility(), features));
            VDBasicFinishingHandler finishing = new VDBasicFinishingHandler(uiServices);
            Assert.True(finishing.IntegrateSourceData(_dataModelManager.GetSourceDataIntegrator(), features));

            // The finishing control: staple top left; OK writes it into the ticket's driver block.
            Option(FeatureEnum.FEAT_UI_BASIC_FINISHING).SetCurrentValue(ValueEnum.IW_IDS_BASIC_FINISHING_STAPLE_TOP_LEFT);
            Assert.Equal(ValueEnum.FS_STAPLE_1, Option(FeatureEnum.FEAT_STAPLE).GetCurrentValue());
            Assert.True(_dataModelManager.OnOk());
            Assert.Contains("JobObrefenCompleteDocSettings", File.ReadAllText(_host.QueueFile(Queue, "PrintTicket.xml")));

            // Opened again on the ticket, the job is stapled.
            using (VDDataModelManager reopened = OpenPreferences())
            {
                Assert.Equal(ValueEnum.FS_STAPLE_1, reopened.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_STAPLE)).GetCurrentValue());
            }
        }

        [Fact]
        public void ThePaperSizesTheTicketOffersAreOfferedAndTheOneChosenReachesTheTicket()
        {
            IOptionFeatureManager paperSize = Option(FeatureEnum.FEAT_MEDIA_SIZE);
            ValueEnum letter = paperSize.GetCapabilities().First(size => size != paperSize.GetCurrentValue());

            paperSize.SetCurrentValue(letter);
            Assert.True(_dataModelManager.OnOk());

            Assert.Contains("psk:NorthAmericaLetter", File.ReadAllText(_host.QueueFile(Queue, "PrintTicket.xml")));
        }

        [Fact]
        public void OpenedAgainOnTheTicketOkReturnedTheTwoSidedAndPaperSizeListsKeepThePrintersValues()
        {
            // The queue's driver declares neither: the lists come from the ticket's capabilities.
            IOptionFeatureManager duplex = Option(FeatureEnum.FEAT_DUPLEX);
            IOptionFeatureManager paperSize = Option(FeatureEnum.FEAT_MEDIA_SIZE);
            ValueEnum[] sides = duplex.GetCapabilities().ToArray();
            ValueEnum[] sizes = paperSize.GetCapabilities().ToArray();
            ValueEnum size = paperSize.GetCurrentValue();
            Assert.True(sides.Length > 1 && sizes.Length > 1);
            duplex.SetCurrentValue(ValueEnum.VAL_1_SIDED);
            Assert.True(_dataModelManager.OnOk());

            using (VDDataModelManager reopened = OpenPreferences())
            {
                duplex = Option(reopened, FeatureEnum.FEAT_DUPLEX);
                paperSize = Option(reopened, FeatureEnum.FEAT_MEDIA_SIZE);
                Assert.Equal(sides, duplex.GetCapabilities().ToArray());
                Assert.Equal(ValueEnum.VAL_1_SIDED, duplex.GetCurrentValue());
                Assert.Equal(sizes, paperSize.GetCapabilities().ToArray());
                Assert.Equal(size, paperSize.GetCurrentValue());
            }
        }

        [Fact]
        public void CancelLeavesThePrintTicketUnchangedAndCancelsTheRequest()
        {
            Option(FeatureEnum.FEAT_DUPLEX).SetCurrentValue(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE);
            _dataModelManager.OnCancel();
            _dataModelManager.Dispose();

            Assert.Equal(_originalTicket, File.ReadAllText(_host.QueueFile(Queue, "PrintTicket.xml")));
            Assert.StartsWith("Cancel", DriverEventResult());
        }

        [Fact]
        public void StandaloneOkAppliesTheSettingsToTheQueuesDefaultTicket()
        {
            // "<queue> -standalone -ok": the queue's context among those the driver's events
            // enumerate, its default ticket through System.Printing, no request; then OK.
            IPrinterExtensionContext queueContext = null;
            PrinterExtensionManager manager = new PrinterExtensionManager();
            manager.OnPrinterQueuesEnumerated += (sender, args) => queueContext = args.First(context => context.Queue.Name == Queue);
            manager.EnableEvents(new Guid(PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(Queue)));
            SystemPrintingPrintTicket ticket = SystemPrintingPrintTicket.GetUserDefaultSystemPrintingPrintTicketForQueueAsAdmin(Queue, false);
            using (VDDataModelManager standalone = new VDDataModelManager(queueContext.DriverProperties, queueContext.UserProperties, queueContext.Queue, ticket, false,
                new ApplicationContextDataSourceClr(Process.GetCurrentProcess().MainModule.FileName, IntPtr.Zero, true), null))
            {
                standalone.Initialize();
                standalone.GetTransactionServices().RecordTransactions();
                standalone.ReadyToUseDataModel();
                standalone.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_DUPLEX)).SetCurrentValue(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE);

                Assert.True(standalone.OnOk());
            }

            Assert.Contains("psk:TwoSidedLongEdge", File.ReadAllText(_host.QueueFile(Queue, "PrintTicket.xml")));
        }

        [Fact]
        public void TheDefaultPresetsTheProgramShipsApplyToTheJob()
        {
            // The Presets menu and the One Touch window list the presets of the store; the user
            // has saved none, so they are the program's default store.
            ISavedSettingsServicesClr savedSettings = _dataModelManager.GetManagedDataModelManager();
            FeatureIdentifierClr preset = new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_CURRENT_SAVED_SETTING_ITEM_INDEX, 0u);
            Assert.True(savedSettings.IsDefaultSavedSettingsStore());
            Assert.True(savedSettings.IsSavedSettingsInStore(preset));
            Assert.Equal(ValueEnum.VALUE_ENUM_RSS_TRUE, savedSettings.GetOptionValueFromSavedSettingsItemInStore(preset, new FeatureIdentifierClr(FeatureEnum.FEATURE_ID_NWSP_SAVE_SETTING_AS_ONE_TOUCH_PRESET)));

            savedSettings.LoadSavedSettingsFromStore(preset);
            Assert.Equal(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE, Option(FeatureEnum.FEAT_DUPLEX).GetCurrentValue());
        }

        [Fact]
        public void InFaxModeTheFaxWindowIsShownAndAdvancedAndHelpOpenTheFaxPages()
        {
            // The mode the user left the preferences in, as the mode buttons store it.
            Option(FeatureEnum.feature_ui_mode).SetCurrentValue(ValueEnum.value_ui_objects_fax_multi_mode);

            // UIManager.Initialize: the services the mode manager uses, the program's UI data and
            // the mode manager.
            RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
            UIServices uiServices = new UIServices(new MoleculeContainerManager(), presentation, _dataModelManager.GetFeatureManagerProvider(),
                _dataModelManager.GetTransactionServices(), _driverEvent.DriverProperties, _driverEvent.Queue);
            uiServices.SetActionCenter(new ActionCenter(uiServices));
            uiServices.SetDialogManager(new DialogManager(uiServices));
            uiServices.SetContextTracker(new ContextTracker());
            uiServices.SetProductDataUtility(_dataModelManager.GetProductDataUtility());
            Assembly program = typeof(VDDataModelManager).Assembly;
            uiServices.SetUIBuilder(new XmlUIBuilder(new ResourceManager(program.GetName().Name + ".g", program).GetStream("uidata.xml"), uiServices));

            UIModeManager modeManager = new UIModeManager(uiServices, presentation, _dataModelManager, null);
            modeManager.Initialize();

            Assert.Equal(UIMode.Fax, modeManager.CurrentMode);
            Assert.Equal("fax-main-window", presentation.MainWindowContents.Single().ContainerId);
            Assert.Equal("fax-advanced-dialog", modeManager.CalculateDialogToDisplay("advanced-dialog"));
            Assert.Equal("jobnotes-dialog", modeManager.CalculateDialogToDisplay("jobnotes-dialog"));
            // The main window's Help: HelpLauncher opens the page of the help context, which the
            // shown tab set.
            Assert.Equal("fax-recipients-tab", ((IVDUIBuilder)uiServices.GetUIBuilder()).GetDataForContainer(uiServices.GetContextTracker().GetCurrentHelpContext()).HelpId);
        }

        [Fact]
        public void TheHandlersThatReadTheJobsAnnotationAndColourStartOnThePrintersModel()
        {
            // As UIManager.Initialize adds them (those below the windows), on the sample printer: fax
            // (the annotation handler's fax branch) and 4-channel colour.
            UIServices uiServices = new UIServices(new MoleculeContainerManager(), null, _dataModelManager.GetFeatureManagerProvider(),
                _dataModelManager.GetTransactionServices(), _driverEvent.DriverProperties, _driverEvent.Queue);
            uiServices.SetActionCenter(new ActionCenter(uiServices));
            uiServices.SetDialogManager(new DialogManager(uiServices));
            uiServices.SetStringRequestManager(new StringRequestManager(_dataModelManager.GetStringOverrideUtility(), _dataModelManager.GetFeatureManagerProvider()));
            uiServices.SetImageRequestManager(new ImageRequestManager(uiServices, _dataModelManager.GetFeatureManagerProvider()));
            uiServices.SetChangedSettingsUtility(new ChangedSettingsUtility(uiServices, _dataModelManager));
            UIHandlerManager handlerManager = new UIHandlerManager(uiServices);
            AnnotationHandler annotationHandler = new AnnotationHandler(_dataModelManager, uiServices, _driverEvent.UserProperties);
            handlerManager.AddHandler(annotationHandler);
            handlerManager.AddHandler(new ImageOptionsHandler(uiServices, _dataModelManager));

            handlerManager.Initialize(_dataModelManager.GetSourceDataIntegrator(), _dataModelManager.GetFeatureManagerProvider());

            Assert.Equal(ValueEnum.ImageOptions_ColorStandard, Option(FeatureEnum.FeatureJobImageOptionsType).GetCurrentValue());
            Assert.False(annotationHandler.GetAnnotation().IsAnnotationActive());
            // The driver's adaptive learning, on unless the queue's configuration turns it off: the AL
            // handler saves the settings on OK only while it is on. (The AL handler itself isn't built
            // here: its changed-settings utility follows FaxHandler's fax services, which need WPF.)
            Assert.Equal(ValueEnum.ALVal_Enabled, Option(FeatureEnum.FID_ADAPTIVE_LEARNING).GetCurrentValue());
        }

        [Fact]
        public void AJobSettingThatAdaptiveLearningWatchesIsCountedWhileItDiffersFromItsDefault()
        {
            // UIManager.Initialize: the special pages and annotation services, then the AL handler's
            // changed-settings utility, which watches the job settings the program ships beside it
            // (ALFeatureData.xml). It then listens to the fax services, FaxHandler, which needs WPF and
            // isn't set here, so it is taken from the special pages' listeners.
            UIServices uiServices = new UIServices(new MoleculeContainerManager(), null, _dataModelManager.GetFeatureManagerProvider(),
                _dataModelManager.GetTransactionServices(), _driverEvent.DriverProperties, _driverEvent.Queue);
            uiServices.SetActionCenter(new ActionCenter(uiServices));
            uiServices.SetDialogManager(new DialogManager(uiServices));
            uiServices.SetFeatureSetSupportManager(new FeatureSetSupportManager(_dataModelManager.GetFeatureManagerProvider()));
            SpecialPagesHandler specialPages = new SpecialPagesHandler(uiServices, _dataModelManager);
            uiServices.SetSpecialPagesHandler(specialPages);
            uiServices.SetAnnotationService(new AnnotationHandler(_dataModelManager, uiServices, _driverEvent.UserProperties));
            try
            {
                new ALChangedSettingsUtility(uiServices);
            }
            catch (NullReferenceException)
            {
            }
            ALChangedSettingsUtility changedSettings = ((EventHandler)typeof(SpecialPagesHandlerBase).GetField("_SpecialPagesChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(specialPages)).GetInvocationList().Select(listener => listener.Target).OfType<ALChangedSettingsUtility>().Single();
            Assert.Empty(changedSettings.GetNonDefaultedFeatureList());

            // 2-sided (from the ticket) and a staple (from the driver's Product.xcp) are picked; the
            // 2-sided set back to its default no longer counts.
            Option(FeatureEnum.FEAT_DUPLEX).SetCurrentValue(ValueEnum.VAL_SIDES_TWO_SIDED_FLIP_LONG_EDGE);
            Option(FeatureEnum.FEAT_STAPLE).SetCurrentValue(ValueEnum.FS_STAPLE_1);
            Assert.Equal(2, changedSettings.GetNonDefaultedFeatureList().Count);
            Option(FeatureEnum.FEAT_DUPLEX).SetCurrentValue(ValueEnum.VAL_1_SIDED);
            Assert.Equal(((int)ValueEnum.FS_STAPLE_1).ToString(), changedSettings.GetNonDefaultedFeatureList().Single(setting => setting.Key == (int)FeatureEnum.FEAT_STAPLE).Value);
            Assert.Single(changedSettings.GetNonDefaultedFeatureList());
        }

        [Fact]
        public void TheUsersJobNotificationsAllOffTurnTheSoundOffAndAnyOnTurnsItOn()
        {
            // As UIManager.Initialize adds the handler, on the notification settings the model
            // takes from the user's property bag.
            UIServices uiServices = new UIServices(new MoleculeContainerManager(), null, _dataModelManager.GetFeatureManagerProvider(),
                _dataModelManager.GetTransactionServices(), _driverEvent.DriverProperties, _driverEvent.Queue);
            UIHandlerManager handlerManager = new UIHandlerManager(uiServices);
            handlerManager.AddHandler(new JobNotificationHandler(uiServices));
            handlerManager.Initialize(_dataModelManager.GetSourceDataIntegrator(), _dataModelManager.GetFeatureManagerProvider());

            Option(FeatureEnum.FEAT_JOB_COMPLETION_NOTIFICATION).SetCurrentValue(ValueEnum.NOT_NOTIFY_COMPLETION_CHANGE);
            Option(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED).SetCurrentValue(ValueEnum.NOT_NOTIFY_COMPLETED);
            Option(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED_WITH_ERROR).SetCurrentValue(ValueEnum.NOT_NOTIFY_ERROR);
            Assert.Equal(ValueEnum.NOTIFY_WITHOUT_SOUND, Option(FeatureEnum.FEAT_NOTIFICATION_SOUND).GetCurrentValue());
            Option(FeatureEnum.FEAT_NOTIFY_WHEN_COMPLETED_WITH_ERROR).SetCurrentValue(ValueEnum.NOTIFY_ERROR);
            Assert.Equal(ValueEnum.NOTIFY_SOUND, Option(FeatureEnum.FEAT_NOTIFICATION_SOUND).GetCurrentValue());
        }

        [Fact]
        public void TheJobNotesButtonShowsWhereThePrinterHasTheJobNotesTheDialogEdits()
        {
            // MainWindow shows Job Notes when JobNotesUtility finds them; the dialog edits the
            // feature UIData.xml names.
            JobNotesUtility jobNotes = _dataModelManager.GetJobNotesUtility(_dataModelManager.GetFeatureManagerProvider());

            Assert.True(jobNotes.IsJobNotesSupported());
        }

        [Fact]
        public void TheModeChosenThenOkIsTheModeThePreferencesOpenInNextTime()
        {
            Assert.Equal(ValueEnum.value_ui_objects_print_multi_mode, Option(FeatureEnum.feature_ui_mode).GetCurrentValue());
            Option(FeatureEnum.feature_ui_mode).SetCurrentValue(ValueEnum.value_ui_objects_one_touch_multi_mode);
            Assert.True(_dataModelManager.OnOk());

            using (VDDataModelManager reopened = OpenPreferences())
            {
                Assert.Equal(ValueEnum.value_ui_objects_one_touch_multi_mode,
                    reopened.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.feature_ui_mode)).GetCurrentValue());
            }
        }

    }
}
