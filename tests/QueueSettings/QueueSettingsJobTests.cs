using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Microsoft.Samples.Printing.PrinterExtension;
using QueueSettingsMgr;
using Tests.Utilities;
using Tests.UI;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using VoyagerDesktopUtilities;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.QueueSettings
{
    // The device settings program's jobs on the queue Office of the printer host stand-in, whose
    // printer answers the printer-query program with Queues/Office/PrinterQuery.xml.
    [Collection("Printer host")]
    public partial class QueueSettingsJobTests
    {
        private const string PackageName = "ObrefenPrinterDriverV4";

        // A printer with its duplex unit installed, which the query found synchronized (status 3).
        private const string DuplexInstalledAnswer =
            "<PrinterQuery>" +
            "<installable-options-actual-col><installable-duplex-unit-actual>installed</installable-duplex-unit-actual></installable-options-actual-col>" +
            "<_DriverPrivateAdditions_><AutoConfigStatus>3</AutoConfigStatus></_DriverPrivateAdditions_>" +
            "</PrinterQuery>";

        // A printer that does not answer: the query reports that it could not communicate with
        // it (status 7) and no options.
        private const string NoAnswer =
            "<PrinterQuery><_DriverPrivateAdditions_><AutoConfigStatus>7</AutoConfigStatus></_DriverPrivateAdditions_></PrinterQuery>";

        // AutoConfigHandler.SyncAutoConfiguration sets WPF's wait cursor (Mouse.OverrideCursor),
        // which Mono lacks, so the sync runs here through the classes it calls, in its order: the
        // printer query with the address and community the model holds, the query's bookkeeping
        // stored with the queue, and, when the printer reported installed options, its answer
        // imported into the model.
        private static void Sync(DeviceSettings settings)
        {
            string sIpAddress = settings.StringFeature(FeatureEnum.FEATURE_ODEV_IPADDRESS).GetCurrentValue();
            string sCommunity = settings.StringFeature(FeatureEnum.FEATURE_ODEV_SNMP_READ_COMMUNITY_NAME).GetCurrentValue();
            string sAnswer = AutoConfigHelper.GetAutoConfigDataAsXml("Office", sIpAddress, sCommunity, 10000);
            AutoConfigRegData.CreateFromXml(XDocument.Parse(sAnswer)).SetAutoConfigRegDataInObrefenQueueProperties(settings.QueuePropertyBag.ObrefenQueuePropertiesReaderWriter, "Office", PackageName);
            if (new ObrefenBiDi(PackageName).GetInstalledOptions(sAnswer).Count != 0)
            {
                settings.DataModelManager.GetManagedDataModelManager().ImportXsdfDocumentAndEnsureCurrentSettingsGetValidated(sAnswer);
            }
        }

        private static ValueEnum Duplex(DeviceSettings settings)
        {
            return settings.OptionFeature(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT).GetCurrentValue();
        }

        [Fact]
        public void SyncWithAPrinterThatReportsItsOptionsChangesTheModelAndTheQueuesStatus()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                File.WriteAllText(host.QueueFile("Office", "PrinterQuery.xml"), DuplexInstalledAnswer);
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    Assert.Equal(ValueEnum.VAL_DUPLEX_UNIT_NOT_INSTALLED, Duplex(settings));

                    Sync(settings);

                    Assert.Equal(ValueEnum.VAL_DUPLEX_UNIT_INSTALLED, Duplex(settings));
                    Assert.Equal(3, new ObrefenBiDi(PackageName).GetAutoConfigStatus(settings.QueuePropertyBag));
                }
            }
        }

        [Fact]
        public void SyncWithAPrinterThatDoesNotAnswerLeavesTheModelAndTheLastSuccessAndRecordsTheFailure()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                File.WriteAllText(host.QueueFile("Office", "PrinterQuery.xml"), NoAnswer);
                using (QueuePropertyBag queuePropertyBag = new QueuePropertyBag("Office"))
                {
                    queuePropertyBag.SetInstallableOptions(new Dictionary<string, string> { { "installable-duplex-unit-actual", "installed" } });
                }
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    Sync(settings);

                    Assert.Equal(ValueEnum.VAL_DUPLEX_UNIT_INSTALLED, Duplex(settings));
                    ObrefenBiDi bidi = new ObrefenBiDi(PackageName);
                    Assert.Equal(7, bidi.GetAutoConfigStatus(settings.QueuePropertyBag));
                    Assert.Null(bidi.GetAutoConfigLastSuccessTime(settings.QueuePropertyBag));
                }
            }
        }

        // App.NotifyGlobalPrintDriverManualModelSelectectionChangedHandler (its OK on the
        // choose-model dialog), in its order: the model picked is named by its display string,
        // which gives the INF model to install on the queue; the rebuilt window opens on it.
        [Fact]
        public void AModelChosenByHandIsInstalledOnTheQueueAndTheReopenedModelShowsIt()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    IOptionFeatureManager models = settings.OptionFeature(FeatureEnum.FEATURE_DEV_UNIVERSAL_DRIVER_MODELS);
                    models.SetCurrentValue(models.GetCapabilities().Single(v => models.GetDisplayStringForValue(v) == "Voyager C8000"));
                    Assert.True(settings.DataModelManager.OnOk());

                    GlobalPrintDriverModelManager manager = new GlobalPrintDriverModelManager("Office", settings.QueuePropertyBag);
                    string sInfModel = manager.GetGlobalPrintDriverInfModelFromModelDisplayName("Office", models.GetDisplayStringForValue(models.GetCurrentValue()));
                    bool fIsSupportedModel;
                    manager.ManuallySetGlobalPrintDriverInfModel(PackageName, sInfModel, out fIsSupportedModel);

                    Assert.Equal("Voyager C8000 PCL6", manager.GetInfModelOfDriverInstalledOnQueue());
                }
                Assert.Equal(File.ReadAllText(Path.Combine(host.Root, "Drivers", "Voyager C8000 PCL6", "PrinterDriverID")).Trim(), PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering("Office"));
                using (DeviceSettings reopened = new DeviceSettings("Office"))
                {
                    IOptionFeatureManager models = reopened.OptionFeature(FeatureEnum.FEATURE_DEV_UNIVERSAL_DRIVER_MODELS);
                    Assert.Equal("Voyager C8000", models.GetDisplayStringForValue(models.GetCurrentValue()));
                }
            }
        }

        // App.OnOk without a pending model switch, after a sync in the window: after the save, a
        // queue the model sees as connected or configured automatically gets its stored status
        // reverted to unconfigured; one whose sync failed keeps its status.
        [Fact]
        public void OkRevertsTheAutoConfigStatusOfAQueueConfiguredAutomatically()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                ObrefenBiDi bidi = new ObrefenBiDi(PackageName);
                foreach (string sAnswer in new[] { NoAnswer, DuplexInstalledAnswer })
                {
                    File.WriteAllText(host.QueueFile("Office", "PrinterQuery.xml"), sAnswer);
                    using (DeviceSettings settings = new DeviceSettings("Office"))
                    {
                        Sync(settings);
                        Assert.True(settings.DataModelManager.OnOk());
                        ValueEnum eStatus = settings.OptionFeature(FeatureEnum.FEATURE_DEV_AUTO_CONFIG_STATUS).GetCurrentValue();
                        if (eStatus == ValueEnum.VALUE_CONFIGURED_AUTO || eStatus == ValueEnum.VALUE_CONFIGURED_AUTO_PENDING ||
                            eStatus == ValueEnum.VALUE_CONNECTED_AUTO || eStatus == ValueEnum.VALUE_CONNECTED_AUTO_PENDING)
                        {
                            bidi.RevertAutoConfigStatusToUnconfigured(settings.QueuePropertyBag);
                        }
                        Assert.Equal(sAnswer == NoAnswer ? 7 : 0, bidi.GetAutoConfigStatus(settings.QueuePropertyBag));
                    }
                }
            }
        }

        // The consent to share diagnostic data as QUIManager and App.OnOk handle it: QUIManager's
        // telemetry reads the user's consent from the model, and OK with the consent refused
        // turns it off for the user, which the next session's telemetry keeps.
        [Fact]
        public void ConsentRefusedOnOkTurnsTheNextSessionsTelemetryOff()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    TelemetryUtility telemetry = Telemetry(settings);
                    Assert.True(telemetry.IsTelemetryAllowed());
                    settings.OptionFeature(FeatureEnum.FEATURE_DEV_SHARE_DIAGNOSTIC).SetCurrentValue(ValueEnum.VALUE_TELEMETRY_CONSENT_REFUSED);
                    Assert.True(settings.DataModelManager.OnOk());
                    telemetry.SetTelemetryAllowedAtAll = settings.OptionFeature(FeatureEnum.FEATURE_DEV_SHARE_DIAGNOSTIC).GetCurrentValue() == ValueEnum.VALUE_TELEMETRY_CONSENT_FULL;
                }
                using (DeviceSettings reopened = new DeviceSettings("Office"))
                {
                    Assert.False(Telemetry(reopened).IsTelemetryAllowed());
                }
            }
        }

        private static TelemetryUtility Telemetry(DeviceSettings settings)
        {
            UIServices uiServices = new UIServices(new MoleculeContainerManager(), null, settings.DataModelManager.GetFeatureManagerProvider(),
                settings.DataModelManager.GetTransactionServices(), settings.Context.DriverProperties, settings.Context.Queue);
            return new TelemetryUtility(uiServices, settings.Context.UserProperties, true);
        }

        // Each of the queue's stores once: its properties (the address, whose change drops what
        // was learnt from the old device), its printer data (installable options) and its device
        // settings (BiDi mode); each read back under the name App gives it.
        [Fact]
        public void OkWritesTheChangedSettingsToTheQueuesPropertyBag()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                using (QueuePropertyBag queuePropertyBag = new QueuePropertyBag("Office"))
                {
                    queuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData("printer.test");
                }
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    Assert.Equal("printer.test", settings.StringFeature(FeatureEnum.FEATURE_ODEV_IPADDRESS).GetCurrentValue());
                    settings.StringFeature(FeatureEnum.FEATURE_DEV_IP_ADDRESS).SetCurrentValue("printer2.test");
                    settings.OptionFeature(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT).SetCurrentValue(ValueEnum.VAL_DUPLEX_UNIT_INSTALLED);
                    settings.OptionFeature(FeatureEnum.FEATURE_EMBEDDED_BIDI_ENABLED).SetCurrentValue(ValueEnum.VAL_BIDI_MANUAL);

                    Assert.True(settings.DataModelManager.OnOk());
                }

                using (DeviceSettings reopened = new DeviceSettings("Office"))
                {
                    Assert.Equal("printer2.test", reopened.QueuePropertyBag.ObrefenQueuePropertiesReader.GetRawIpOrHostName());
                    Assert.Equal("", reopened.QueuePropertyBag.ObrefenQueuePropertiesReader.GetDeviceName());
                    Assert.Equal("printer2.test", reopened.StringFeature(FeatureEnum.FEATURE_ODEV_IPADDRESS).GetCurrentValue());
                    Assert.Equal(ValueEnum.VAL_DUPLEX_UNIT_INSTALLED, Duplex(reopened));
                    Assert.Equal("bidi-communication-manual", XElement.Parse(reopened.QueuePropertyBag.ObrefenQueuePropertiesReader.GetObrefenDeviceSettings()).Element("xdrv-device-bidi-communication").Value);
                    Assert.Equal(ValueEnum.VAL_BIDI_MANUAL, reopened.OptionFeature(FeatureEnum.FEATURE_DEV_BIDI).GetCurrentValue());
                }
            }
        }

        // The Accounting tab as QUIManager.Initialize builds the window on it (the tab App opens
        // on, QUIData.xml as App loads it, its option molecules, WPF types, left out): its user id
        // field gets the binding whose length range TextEditTile takes its longest code from, and
        // OK stores the longest code and then an empty one in the queue's device settings.
        [Fact]
        public void TheAccountingTabsCodesKeepTheirLengthAndOkStoresACodeAndAnEmptyOne()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            using (DeviceSettings settings = new DeviceSettings("Office"))
            {
                RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
                UIServices uiServices = new UIServices(new MoleculeContainerManager(), presentation, settings.DataModelManager.GetFeatureManagerProvider(),
                    settings.DataModelManager.GetTransactionServices(), settings.Context.DriverProperties, settings.Context.Queue);
                ContextTracker contextTracker = new ContextTracker();
                contextTracker.SetCurrentTabId("accounting-tab");
                uiServices.SetContextTracker(contextTracker);
                uiServices.SetProductDataUtility(settings.DataModelManager.GetProductDataUtility());
                uiServices.SetStateManager(new VoyagerStateManager(settings.DataModelManager, settings.DataModelManager.GetFeatureManagerProvider()));
                Assembly program = typeof(QDataModelManager).Assembly;
                XDocument uiData = XDocument.Load(new ResourceManager(program.GetName().Name + ".g", program).GetStream("quidata.xml"));
                uiData.Descendants("option-molecule-data").Select(data => data.Parent).Remove();
                MemoryStream uiDataXml = new MemoryStream();
                uiData.Save(uiDataXml);
                uiDataXml.Position = 0;
                XmlUIBuilder builder = new XmlUIBuilder(uiDataXml, uiServices);
                uiServices.SetUIBuilder(builder);
                builder.BuildUI("queue-settings-main-window");

                Assert.All(presentation.TextEditBindings, binding => Assert.NotNull(binding.Range));
                StringFeatureDataBinding userId = presentation.TextEditBindings.Single(binding => binding.FeatureEnum == FeatureEnum.F_AC_USR_ID_CLIENT);
                string sLongest = new string('7', userId.Range.Item2);
                userId.CurrentValue = sLongest;
                Assert.True(settings.DataModelManager.OnOk());
                Assert.Equal(sLongest, XElement.Parse(settings.QueuePropertyBag.ObrefenQueuePropertiesReader.GetObrefenDeviceSettings()).Element("xdrv-job-accounting-user-id").Value);

                userId.CurrentValue = "";
                Assert.True(settings.DataModelManager.OnOk());
                Assert.Equal("", XElement.Parse(settings.QueuePropertyBag.ObrefenQueuePropertiesReader.GetObrefenDeviceSettings()).Element("xdrv-job-accounting-user-id").Value);
            }
        }

        // The accounting tab's handler as QUIManager adds it, on the model of a queue that the
        // configuration CalvaRel stored with it (BiDiDataWriter) gives standard accounting with the
        // print-time prompt off: the user id is required while every job is tracked, and may stay
        // empty when no job is; a code given is checked either way, and what is invalid is cleared
        // when the user leaves the settings (App).
        [Theory]
        [InlineData("TrackingforAllJobs", AccountingCodesHandler.ErrorType.EMPTY_REQUIRED_FIELD)]
        [InlineData("NoTracking", AccountingCodesHandler.ErrorType.NONE)]
        public void TheQueuesAccountingConfigurationDecidesWhichCodesAreRequired(string sTracking, AccountingCodesHandler.ErrorType eEmptyUserId)
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                using (QueuePropertyBag queuePropertyBag = new QueuePropertyBag("Office"))
                {
                    queuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetObrefenQueuePrePostConfiguration(
                        "<?xml version=\"1.0\" encoding=\"utf-8\"?><ConfigurationPolicy><ModelName>Voyager Global PCL6</ModelName>" +
                        "<Feature Name=\"AccountingSystem\"><Setting Name=\"ObrefenStandardAccounting\" Behavior=\"EnforcedSetting\" /></Feature>" +
                        "<Feature Name=\"AccountingCodesAccountType\"><Setting Name=\"Default-Group-Account\" Behavior=\"EnforcedSetting\" /></Feature>" +
                        "<Feature Name=\"PrintTimePrompt\"><Setting Name=\"Disabled\" Behavior=\"EnforcedSetting\" /></Feature>" +
                        "<Feature Name=\"TrackingOptions\"><Setting Name=\"" + sTracking + "\" Behavior=\"EnforcedSetting\" /></Feature></ConfigurationPolicy>");
                }
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    UIServices uiServices = new UIServices(new MoleculeContainerManager(), null, settings.DataModelManager.GetFeatureManagerProvider(), settings.DataModelManager.GetTransactionServices(), settings.Context.DriverProperties, settings.Context.Queue);
                    uiServices.SetStringRequestManager(new StringRequestManager(settings.DataModelManager.GetStringOverrideUtility(), settings.DataModelManager.GetFeatureManagerProvider()));
                    AccountingCodesHandler handler = new AccountingCodesHandler(uiServices);
                    UIHandlerManager handlerManager = new UIHandlerManager(uiServices);
                    handlerManager.AddHandler(handler);
                    handlerManager.Initialize(settings.DataModelManager.GetSourceDataIntegrator(), settings.DataModelManager.GetFeatureManagerProvider());

                    Assert.Equal(eEmptyUserId, handler.GetValidationError());
                    IStringFeatureManager userId = settings.DataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new global::CoreInterop.FeatureIdentifierClr(FeatureEnum.F_AC_USR_ID_CLIENT));
                    userId.SetCurrentValue("1234");
                    Assert.Equal(AccountingCodesHandler.ErrorType.NONE, handler.GetValidationError());
                    userId.SetCurrentValue("   ");
                    Assert.Equal(AccountingCodesHandler.ErrorType.INVALID_ID, handler.GetValidationError());
                    handler.ClearAllInvalidCodes();
                    Assert.Equal("", userId.GetCurrentValue());
                }
            }
        }
    }
}
