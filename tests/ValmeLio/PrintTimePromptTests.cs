using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Tests.Utilities;
using Tests.UI;
using ValmeLio;
using VoyagerDesktopPrintTicketUtilities = VoyagerDesktopUtilities.PrintTicketUtilities;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using VoyagerDesktopUIServices.Model;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.ValmeLio
{
    /// <summary>
    /// The print-time prompts below App's windows, joined as App.ShowDialog and JMUIManager join
    /// them: the request's queue found among its driver's queues, its data model
    /// (JMDataModelManager), and the prompt's pop-up handler, which decides whether the prompt is
    /// shown, names its window in JMUIData.xml and gives what App writes back under
    /// CpssAttributesOut. The queue's accounting comes from the configuration CalvaRel stores
    /// with it; the job's code fields are those its driver's Product.xcp offers. (App, a WPF
    /// Application, reads the request and writes the result.)
    /// </summary>
    [Collection("Printer host")]
    public sealed class PrintTimePromptTests : IDisposable
    {
        private readonly PrinterHostFolder _host = new PrinterHostFolder();
        private IPrinterExtensionContext _queueContext;
        private JMDataModelManager _dataModelManager;
        private UIServices _uiServices;

        public PrintTimePromptTests()
        {
            // App.manager_OnPrinterQueuesEnumerated: the queue the request names, among the queues
            // of the request's driver.
            PrinterExtensionManager manager = new PrinterExtensionManager();
            manager.OnPrinterQueuesEnumerated += (sender, args) => _queueContext = args.FirstOrDefault(context => context.Queue.Name == "Office");
            manager.EnableEvents(new Guid(File.ReadAllText(Path.Combine(_host.Root, "Drivers", "Voyager Global PCL6", "PrinterDriverID"))));
            Open("", "");
        }

        // App.ShowDialog: the model of the queue, with the request's print ticket (fax prompts
        // only) and the queue's capabilities.
        private void Open(string sPrintTicketXml, string sPrintCapabilitiesXml)
        {
            _dataModelManager?.Dispose();
            _dataModelManager = new JMDataModelManager(_queueContext.DriverProperties, _queueContext.UserProperties, new QueuePropertyBag(_queueContext.Queue), _queueContext.Queue, sPrintTicketXml, sPrintCapabilitiesXml);
            _dataModelManager.Initialize();

            _uiServices = new UIServices(new MoleculeContainerManager(), null, _dataModelManager.GetFeatureManagerProvider(), _dataModelManager.GetTransactionServices(), _queueContext.DriverProperties, _queueContext.Queue);
            _uiServices.SetStringRequestManager(new StringRequestManager(_dataModelManager.GetStringOverrideUtility(), _dataModelManager.GetFeatureManagerProvider()));
        }

        public void Dispose()
        {
            _dataModelManager.Dispose();
            _host.Dispose();
        }

        // What a text or passcode molecule does with what the user types.
        private void Enter(FeatureEnum feature, string text)
        {
            Enter(new FeatureIdentifierClr(feature), text);
        }

        private void Enter(FeatureIdentifierClr feature, string text)
        {
            _dataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(feature).SetCurrentValue(text);
        }

        // FaxHandler.WriteJobRecipientsToModel (its WPF-typed members don't load under Mono): the
        // job's fax recipient list (the print ticket's), each recipient with a name and a fax number.
        private void EnterRecipients(IEnumerable<RecipientElement> entered)
        {
            FeatureIdentifierClr recipients = new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_INFO, FeatureEnum.FEATURE_RECIPIENTLIST);
            uint i = 0;
            foreach (RecipientElement recipient in entered)
            {
                Enter(new FeatureIdentifierClr(recipients, i, FeatureEnum.FEATURE_NAME), recipient.Name);
                Enter(new FeatureIdentifierClr(recipients, i++, FeatureEnum.FEATURE_FAX_ADDRESS_FAXNUMBER), recipient.FaxNumber);
            }
        }

        // OK, and the job's settings in the ticket App.UpdateTemporaryXmlFileWithResults returns.
        private string OkAndReturnedJobData(string sCapabilities)
        {
            Assert.True(_dataModelManager.OnOk());
            return new XmlOnlyPrintTicket(_dataModelManager.GetXmlForUpdatedPrintTicket(), sCapabilities, AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA, false).GetJobObrefenPublicDocSettingsXml();
        }

        // JMUIManager.Initialize: the handler joins the handler manager, which integrates it with
        // the data model before it is asked whether its prompt is needed.
        private bool NeedToDisplay(IEventManagerHandler handler)
        {
            UIHandlerManager handlerManager = new UIHandlerManager(_uiServices);
            handlerManager.AddHandler((IUIHandler)handler);
            handlerManager.Initialize(_dataModelManager.GetSourceDataIntegrator(), _dataModelManager.GetFeatureManagerProvider());
            return handler.NeedToDisplayPopup();
        }

        // The window JMUIManager builds (XmlUIBuilder.BuildUI) from the JMUIData.xml App loads.
        private static XElement WindowInJMUIData(string windowId)
        {
            using (Stream resources = typeof(JMUIManager).Assembly.GetManifestResourceStream("ValmeLio.g.resources"))
            using (ResourceReader reader = new ResourceReader(resources))
            {
                Stream uiData = (Stream)reader.Cast<DictionaryEntry>().Single(entry => (string)entry.Key == "jmuidata.xml").Value;
                return XDocument.Load(uiData).Root.Element("containers").Elements("container").SingleOrDefault(container => (string)container.Attribute("id") == windowId);
            }
        }

        // The queue's configuration as CalvaRel stores it (BiDiDataWriter, when the common
        // configuration file configures the queue's model; its model UID, empty when no model
        // order names one): standard accounting, the print-time prompt and code saving as given.
        private void ConfigureAccounting(string sPrintTimePrompt, string sRememberLastEnteredCodes = "Disabled")
        {
            new QueuePropertyBag(_queueContext.Queue).ObrefenQueuePropertiesReaderWriter.SetObrefenQueuePrePostConfiguration(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><ConfigurationPolicy><ModelName>Voyager Global PCL6</ModelName><UID />" +
                "<Feature Name=\"AccountingSystem\"><Setting Name=\"ObrefenStandardAccounting\" Behavior=\"EnforcedSetting\" /></Feature>" +
                "<Feature Name=\"PrintTimePrompt\"><Setting Name=\"" + sPrintTimePrompt + "\" Behavior=\"EnforcedSetting\" /></Feature>" +
                "<Feature Name=\"RememberLastEnteredCodes\"><Setting Name=\"" + sRememberLastEnteredCodes + "\" Behavior=\"EnforcedSetting\" /></Feature></ConfigurationPolicy>");
            Open("", "");
        }

        [Fact]
        public void AccountingPrompt_OkWithCodes_GivesTheCodesUnderTheirCpssNames()
        {
            ConfigureAccounting("Enabled");
            AccountingPopUpHandler handler = new AccountingPopUpHandler(_uiServices, _queueContext.UserProperties);

            Assert.True(NeedToDisplay(handler));
            Assert.Equal("main-window", (string)WindowInJMUIData(handler.GetMainWindowId()).Attribute("type"));

            Enter(FeatureEnum.FEATURE_USER_ID, "jdoe");
            Enter(FeatureEnum.FEATURE_JOB_ACCOUNT_ID, "4711");
            Assert.True(_dataModelManager.OnOk());
            handler.OnOk();
            List<Tuple<string, string>> cpssAttributes = new List<Tuple<string, string>>();

            Assert.True(handler.GetUserEnteredData(cpssAttributes));
            Assert.Equal(new[] { Tuple.Create("job-accounting-user-id", "jdoe"), Tuple.Create("job-billing-id", ""), Tuple.Create("job-account-id", "4711") }, cpssAttributes);
            Assert.False(handler.NeedToReturnPrintTicket());
        }

        [Fact]
        public void AccountingPrompt_OffersTheRememberedCodesElseTheQueuesDefaultCodes()
        {
            // The default codes 007 (or CalvaRel) keeps in the queue's device settings, and the
            // user id the user entered last time, which the configuration says to remember.
            new QueuePropertyBag(_queueContext.Queue).ObrefenQueuePropertiesReaderWriter.SetObrefenDeviceSettings(
                "<ObrefenDeviceSettings><xdrv-job-accounting-user-id>queue-user</xdrv-job-accounting-user-id><xdrv-job-billing-id>queue-billing</xdrv-job-billing-id></ObrefenDeviceSettings>");
            _queueContext.UserProperties.SetString("job-accounting-user-id", "remembered-user");
            ConfigureAccounting("Enabled", "Enabled");
            AccountingPopUpHandler handler = new AccountingPopUpHandler(_uiServices, _queueContext.UserProperties);

            Assert.True(NeedToDisplay(handler));
            List<Tuple<string, string>> cpssAttributes = new List<Tuple<string, string>>();
            handler.GetUserEnteredData(cpssAttributes);

            Assert.Contains(Tuple.Create("job-accounting-user-id", "remembered-user"), cpssAttributes);
            Assert.Contains(Tuple.Create("job-billing-id", "queue-billing"), cpssAttributes);
        }

        [Fact]
        public void AccountingPrompt_WhenTheQueuesConfigurationTurnsThePromptOff_NeedsNoAction()
        {
            ConfigureAccounting("Disabled");

            Assert.False(NeedToDisplay(new AccountingPopUpHandler(_uiServices, _queueContext.UserProperties)));
        }

        [Fact]
        public void SecurePrintPrompt_OkWithAPasscode_GivesItEncrypted()
        {
            SecurePrintPopUpHandler handler = new SecurePrintPopUpHandler(_uiServices, _queueContext.UserProperties);

            Assert.True(NeedToDisplay(handler));
            Assert.NotNull(WindowInJMUIData(handler.GetMainWindowId()));

            Enter(FeatureEnum.FTR_JOB_PASSWORD, "2468");
            Assert.True(_dataModelManager.OnOk());
            List<Tuple<string, string>> cpssAttributes = new List<Tuple<string, string>>();
            handler.GetUserEnteredData(cpssAttributes);

            Assert.Equal(new[] { Tuple.Create("job-password", VoyagerDesktopPrintTicketUtilities.DataEncrypter.EncryptStringWithObrefenSimple1("2468")) }, cpssAttributes);
            Assert.NotEqual("2468", cpssAttributes[0].Item2);
        }

        [Fact]
        public void FaxPrompt_RecipientsAddedReturnTheUpdatedPrintTicket()
        {
            string sData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utilities", "Data");
            File.Copy(Path.Combine(sData, "PrintCapabilities.xml"), _host.QueueFile("Office", "PrintCapabilities.xml"));
            // App.ShowDialog: the request's ticket, and the capabilities of the queue's ticket. On
            // OK, App.UpdateTemporaryXmlFileWithResults returns the updated ticket.
            string sCapabilities = SystemPrintingPrintTicket.GetUserDefaultSystemPrintingPrintTicketForQueueAsAdmin("Office", false).GetPrintCapabilitiesAsXmlString(false);
            Open(File.ReadAllText(Path.Combine(sData, "PrintTicket.xml")), sCapabilities);
            FaxPopUpHandler handler = new FaxPopUpHandler(_dataModelManager, _uiServices, _queueContext.UserProperties);

            Assert.True(NeedToDisplay(handler));
            Assert.NotNull(WindowInJMUIData(handler.GetMainWindowId()));

            // The recipient entered in the recipient dialog.
            EnterRecipients(new[] { new RecipientElement { Name = "Sales", FaxNumber = "5550100" } });
            Assert.True(_dataModelManager.OnOk());

            Assert.True(handler.GetUserEnteredData(new List<Tuple<string, string>>()));
            Assert.True(handler.NeedToReturnPrintTicket());
            XmlOnlyPrintTicket returned = new XmlOnlyPrintTicket(_dataModelManager.GetXmlForUpdatedPrintTicket(), sCapabilities, AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA, false);
            Assert.Equal("OneSided", returned.GetCurrentValueOptionFeature("JobDuplexAllDocumentsContiguously"));
        }

        // The fax prompt on the Office queue's job, and, as JMUIManager.Initialize makes them, the
        // services the fax window's dialogs use, over JMUIData.xml.
        private UIServices OpenFaxPrompt(RecordingPresentationProvider presentation, out string sCapabilities)
        {
            string sData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Utilities", "Data");
            File.Copy(Path.Combine(sData, "PrintCapabilities.xml"), _host.QueueFile("Office", "PrintCapabilities.xml"));
            sCapabilities = SystemPrintingPrintTicket.GetUserDefaultSystemPrintingPrintTicketForQueueAsAdmin("Office", false).GetPrintCapabilitiesAsXmlString(false);
            Open(File.ReadAllText(Path.Combine(sData, "PrintTicket.xml")), sCapabilities);
            UIServices uiServices = new UIServices(new MoleculeContainerManager(), presentation, _dataModelManager.GetFeatureManagerProvider(), _dataModelManager.GetTransactionServices(), _queueContext.DriverProperties, _queueContext.Queue);
            uiServices.SetContextTracker(new ContextTracker());
            uiServices.SetUIBuilder(new XmlUIBuilder(DialogBelowTheWindow.ProgramUIDataWithoutOptions(typeof(JMUIManager).Assembly, "jmuidata.xml"), uiServices));
            return uiServices;
        }

        [Fact]
        public void FaxPrompt_ARecipientAddedThroughTheRecipientDialogReachesTheReturnedTicket()
        {
            string sCapabilities;
            RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
            UIServices uiServices = OpenFaxPrompt(presentation, out sCapabilities);

            // FaxHandler.NewFaxRecipient opens the recipient dialog; the user types a name and a number.
            DialogBelowTheWindow.Ok(uiServices, FaxHandler.FAX_RECIPIENT_DIALOG_ID, null, () =>
            {
                presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.FEAT_LANFAX_RECIPIENT_NAME).SetCurrentValue("Sales");
                presentation.EditBinding<StringFeatureDataBinding>(FeatureEnum.FEAT_LANFAX_RECIPIENT_FAXNUMBER).SetCurrentValue("5550100");
            });
            // FaxHandler.TakeEnteredRecipient, on OK (its WPF-typed members don't load under Mono):
            // the entry becomes the job's recipient (WriteJobRecipientsToModel).
            IFeatureManagerProvider features = _dataModelManager.GetFeatureManagerProvider();
            EnterRecipients(new[] { new RecipientElement
            {
                Name = features.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_LANFAX_RECIPIENT_NAME)).GetCurrentValue(),
                FaxNumber = features.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEAT_LANFAX_RECIPIENT_FAXNUMBER)).GetCurrentValue()
            } });

            string jobData = OkAndReturnedJobData(sCapabilities);
            Assert.Contains("\"Sales\"", jobData);
            Assert.Contains("\"5550100\"", jobData);
        }

        [Fact]
        public void FaxPrompt_AnEntryPickedInThePhonebookDialogReachesTheReturnedTicket()
        {
            string sCapabilities;
            RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
            UIServices uiServices = OpenFaxPrompt(presentation, out sCapabilities);
            // The user's personal phonebook (FaxHandler.GetPhonebook; here in the host folder).
            string sPhonebook = Path.Combine(_host.Root, "FaxPhonebook.xml");
            new FaxPhonebook(sPhonebook).AddRecipient("Sales", "5550100", "", "", "", "");
            new FaxPhonebook(sPhonebook).AddRecipient("Support", "5550199", "", "", "", "");

            // The recipients list's phonebook button (FaxHandler.AddRecipientFromPhonebook): the fax
            // services' recipients are the phonebook's entries (ShowPhonebook) and the phonebook
            // dialog opens; in its recipients list, which shows them, the user picks Support.
            List<RecipientElement> shown = new FaxPhonebook(sPhonebook).GetRecipients().Select(entry => new RecipientElement { Name = entry.Name, FaxNumber = entry.FaxNumber }).ToList();
            DialogBelowTheWindow.Ok(uiServices, FaxHandler.FAX_PHONEBOOK_DIALOG_ID, null, () =>
            {
                Assert.Contains(presentation.Observers, data => data.Presentation == ObserverMoleculeData.PresentationType.FAX_RECIPIENTS_SUMMARY);
                shown.Single(recipient => recipient.Name == "Support").IsSelected = true;
            });
            // FaxHandler.AddSelectedPhonebookEntriesToJob, on OK (its WPF-typed members don't load
            // under Mono): the entries picked become the job's recipients (WriteJobRecipientsToModel).
            EnterRecipients(shown.Where(recipient => recipient.IsSelected));

            string jobData = OkAndReturnedJobData(sCapabilities);
            Assert.Contains("\"5550199\"", jobData);
            Assert.DoesNotContain("\"5550100\"", jobData);
        }

        [Fact]
        public void EveryPrompt_TheModelHoldsWhatAutoConfigHandlerFollows()
        {
            // JMUIManager adds AutoConfigHandler (007's) to every prompt; integrated with the
            // prompt's model, it follows the BiDi mode, the device configuration and the printer's
            // address and community, sets the sync status shown from the one the queue keeps and
            // opens its result dialogs after a refresh.
            IFeatureManagerProvider features = _dataModelManager.GetFeatureManagerProvider();
            Assert.NotNull(features.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_EMBEDDED_BIDI_ENABLED)));
            Assert.NotNull(features.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ODEV_DEVICE_CONFIGURATION)));
            Assert.NotNull(features.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ODEV_IPADDRESS)));
            Assert.NotNull(features.GetStringFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_ODEV_SNMP_READ_COMMUNITY_NAME)));
            IOptionFeatureManager status = features.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_INTEGRATED_UI_AUTO_CONFIG_STATUS));
            status.SetDefaultValue(ValueEnum.VE_AUTOCONFIG_STATUS_NO_SYNC_HAS_BEEN_RUN_YET);
            status.SetCurrentValue(ValueEnum.VE_AUTOCONFIG_STATUS_UNABLE_TO_COMMUNICATE_WITH_PRINTER);

            Assert.Equal(ValueEnum.VE_AUTOCONFIG_STATUS_UNABLE_TO_COMMUNICATE_WITH_PRINTER, status.GetCurrentValue());
            Assert.NotNull(WindowInJMUIData("auto-config-sync-success"));
            Assert.NotNull(WindowInJMUIData("auto-config-sync-failure"));
        }
    }
}
