using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Handlers;
using Obrefen.Printers.Extensions.Common.ViewModel.Utility;
using Tests.Handlers;
using Tests.UI;
using ValmeLio;
using VoyagerDesktopApp;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using VoyagerDesktopUIServices.ViewModel.Interfaces;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.PrintPreferences
{
    /// <summary>
    /// The UI data the programs carry (001's UIData.xml, 008's JMUIData.xml), read by XmlUIBuilder
    /// as the UI managers load them: the dialogs the handlers open are found there, and each
    /// molecule names a feature that the program's own model supports on the stand-in host's
    /// sample drivers.
    /// </summary>
    public class UIDataTests
    {
        internal static Stream ProgramUIData(Assembly program, string name)
        {
            return new ResourceManager(program.GetName().Name + ".g", program).GetStream(name);
        }
    }

    public sealed partial class PrintPreferencesTests
    {
        // The action center's dialog opener: notes the non-job context each dialog opens in.
        private sealed class DialogContexts : IActionTaker
        {
            private readonly UIServices _uiServices;
            public readonly List<FeatureIdentifierClr> Contexts = new List<FeatureIdentifierClr> { null };

            public DialogContexts(UIServices uiServices)
            {
                _uiServices = uiServices;
            }

            public bool TakeAction(ActionData actionData)
            {
                Contexts.Add(_uiServices.GetContextTracker().GetNonJobContext());
                return true;
            }
        }

        // The preferences' UI below the window (PreferencesUI); a new annotation element and a
        // preset edited open their dialogs in their contexts. Returns the molecules of UIData.xml
        // whose feature the model supports in none of the contexts, by container; advancedDialogs,
        // the dialogs the advanced finishing handler listens to.
        private List<string> MoleculesNotSupported(PrinterExtensionEventArgs driverEvent, VDDataModelManager model, out List<string> advancedDialogs)
        {
            IFeatureManagerProvider features = model.GetFeatureManagerProvider();
            AnnotationHandler annotations;
            SavedSettingsHandler savedSettings;
            UIServices ui = PreferencesUI(driverEvent, model, null, out annotations, out savedSettings);

            IDictionary listeners = (IDictionary)typeof(DialogManager).GetField("_dialogListeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ui.GetDialogManager());
            advancedDialogs = listeners.Keys.Cast<string>().Where(id => ((IEnumerable)listeners[id]).OfType<VDAdvancedFinishingHandler>().Any()).ToList();
            DialogContexts contexts = new DialogContexts(ui);
            ui.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, contexts);
            annotations.NewAnnotationElement("annotation-comment-dialog");
            savedSettings.EditItem(savedSettings.GetSavedSettingsItems(null).First());

            return XDocument.Load(UIDataTests.ProgramUIData(typeof(VDDataModelManager).Assembly, "uidata.xml")).Descendants()
                .Where(e => e.Name.LocalName.EndsWith("-molecule-data")).Elements("feature")
                .Where(f => !contexts.Contexts.Any(context => MoleculeSupported(features, f, context)))
                .Select(f => (string)f.Ancestors("container").First().Attribute("id") + ": " + f.Value).ToList();
        }

        // UIManager.Initialize below the window, on the preferences' own model of the queue's
        // driver: the services, and the handlers it registers (FaxHandler holds WPF types; the AL
        // handler follows it), integrated.
        private static UIServices PreferencesUI(PrinterExtensionEventArgs driverEvent, VDDataModelManager model, IVDPresentationProvider presentation, out AnnotationHandler annotations, out SavedSettingsHandler savedSettings)
        {
            IFeatureManagerProvider features = model.GetFeatureManagerProvider();
            UIServices ui = new UIServices(new MoleculeContainerManager(), presentation, features, model.GetTransactionServices(), driverEvent.DriverProperties, driverEvent.Queue);
            ui.SetSettingsManager(new SettingsManager(ui));
            ui.SetActionCenter(new ActionCenter(ui));
            ui.SetStringRequestManager(new StringRequestManager(model.GetStringOverrideUtility(), features));
            ui.SetImageRequestManager(new ImageRequestManager(ui, features));
            ui.SetDialogManager(new DialogManager(ui));
            ui.SetContextTracker(new ContextTracker());
            ui.SetProductMimicUtility(model.GetProductMimicUtility());
            ui.SetProductDataUtility(model.GetProductDataUtility());
            ui.SetStateManager(new VoyagerStateManager(model, features));
            ui.SetJobNotesUtility(model.GetJobNotesUtility(features));
            FeatureSetSupportManager featureSets = new FeatureSetSupportManager(features);
            ui.SetFeatureSetSupportManager(featureSets);
            ui.SetFeatureSetDictionary(new FeatureSetDictionary(featureSets));
            ui.SetChangedSettingsUtility(new ChangedSettingsUtility(ui, model));
            UIHandlerManager handlers = new UIHandlerManager(ui);
            IUIHandler finishing = FinishingHandlerBase.UseAdvancedFinishingModel(ui, features) ? (IUIHandler)new VDAdvancedFinishingHandler(ui) : new VDBasicFinishingHandler(ui);
            SpecialPagesHandler specialPages = new SpecialPagesHandler(ui, model);
            ui.SetSpecialPagesHandler(specialPages);
            savedSettings = new SavedSettingsHandler(ui, model, driverEvent.UserProperties);
            annotations = new AnnotationHandler(model, ui, driverEvent.UserProperties);
            ui.SetAnnotationService(annotations);
            foreach (IUIHandler handler in new[] { new VDBookletNupHandler(ui, model), finishing, new VDAdvancedFoldingHandler(ui), new ProductMimicHandler(ui),
                new VDPaperHandler(ui, model), new EarthSmartHandler(ui), new JobNotificationHandler(ui), new MultiPassHandler(ui, model), new ColorEffectsHandler(ui, model),
                new CustomValueHandler(ui), new VDBookletFinishingHandler(ui), new UnitsHandler(ui), new JobTypeHandler(ui, driverEvent.UserProperties), new JobNotesHandler(ui),
                new ImageOptionsHandler(ui, model), specialPages, savedSettings, new AdvancedColorHandler(ui), annotations, new ImportExportXpifHandler(ui, model),
                new OutputDestinationHandler(ui), new CbrHandler(ui) })
            {
                handlers.AddHandler(handler);
            }
            handlers.Initialize(model.GetSourceDataIntegrator(), features);
            ui.UiInitialized = true;
            return ui;
        }

        // As the molecule's binding finds its feature: in the non-job context, unless the
        // molecule is the job's only.
        private static bool MoleculeSupported(IFeatureManagerProvider features, XElement feature, FeatureIdentifierClr context)
        {
            FeatureIdentifierClr named = FeatureIdentifierClr.ConstructFromXmlFeatureElement(feature.Value);
            if ((string)feature.Parent.Parent.Attribute("job-context-only") == "true")
            {
                context = null;
            }
            using (FeatureRefClr reference = features.GetFeatureRef(context != null ? new FeatureIdentifierClr(context, named) : named))
            {
                return reference != null && reference.IsSupported();
            }
        }

        // JMUIManager.Initialize for each prompt, below the window, on 008's own model of the
        // queue with the job's ticket: the prompt's handler (the fax prompt's hold WPF types)
        // integrates. Returns the molecules of JMUIData.xml whose feature the model lacks.
        private List<string> PromptMoleculesNotSupported()
        {
            using (JMDataModelManager model = new JMDataModelManager(_driverEvent.DriverProperties, _driverEvent.UserProperties, new QueuePropertyBag(_driverEvent.Queue), _driverEvent.Queue,
                File.ReadAllText(_host.QueueFile(Queue, "PrintTicket.xml")), File.ReadAllText(_host.QueueFile(Queue, "PrintCapabilities.xml"))))
            {
                model.Initialize();
                IFeatureManagerProvider features = model.GetFeatureManagerProvider();
                // The queue's accounting type auxiliary (a type the driver offers, which the device's
                // configuration picks), for the auxiliary window's accounting layer.
                features.GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.FEATURE_JOB_ACCOUNTING_ACCT_SYSTEM, FeatureEnum.FEATURE_ACCOUNTING_ACTUAL_TYPE)).SetCurrentValue(ValueEnum.VALUE_AUXILIARY);
                foreach (Func<UIServices, IUIHandler> prompt in new Func<UIServices, IUIHandler>[] { ui => new AccountingPopUpHandler(ui, _driverEvent.UserProperties),
                    ui => new MessagePopUpHandler(ui, _driverEvent.UserProperties), ui => new SecurePrintPopUpHandler(ui, _driverEvent.UserProperties),
                    ui => new SavedJobPopUpHandler(ui, _driverEvent.UserProperties) })
                {
                    UIServices ui = new UIServices(new MoleculeContainerManager(), null, features, model.GetTransactionServices(), _driverEvent.DriverProperties, _driverEvent.Queue);
                    ui.SetSettingsManager(new SettingsManager(ui));
                    ui.SetActionCenter(new ActionCenter(ui));
                    ui.SetStringRequestManager(new StringRequestManager(model.GetStringOverrideUtility(), features));
                    ui.SetDialogManager(new DialogManager(ui));
                    ui.SetContextTracker(new ContextTracker());
                    UIHandlerManager handlers = new UIHandlerManager(ui);
                    handlers.AddHandler(prompt(ui));
                    handlers.Initialize(model.GetSourceDataIntegrator(), features);
                }
                return XDocument.Load(UIDataTests.ProgramUIData(typeof(JMUIManager).Assembly, "jmuidata.xml")).Descendants()
                    .Where(e => e.Name.LocalName.EndsWith("-molecule-data")).Elements("feature")
                    .Where(f => !MoleculeSupported(features, f, null))
                    .Select(f => (string)f.Ancestors("container").First().Attribute("id") + ": " + f.Value).ToList();
            }
        }

        // A molecule whose feature the model lacks is left out (a name that is no feature, on
        // every printer): on the sample drivers each molecule's feature is there.
        [Fact]
        public void EachMoleculeOfTheProgramsUIDataNamesAFeatureTheProgramsModelSupportsOnTheSampleDrivers()
        {
            Assert.Empty(PromptMoleculesNotSupported());

            // The Office queue's driver (basic finishing): each molecule but those of the dialogs
            // only the advanced finishing model opens.
            List<string> advancedDialogs;
            List<string> notOnOffice = MoleculesNotSupported(_driverEvent, _dataModelManager, out advancedDialogs);

            List<string> notOnProduction;
            using (VDDataModelManager production = OpenPreferencesOnTheProductionModel())
            {
                notOnProduction = MoleculesNotSupported(_driverEvent, production, out advancedDialogs);
            }

            Assert.NotEmpty(advancedDialogs);
            List<string> notSupported = notOnOffice.Where(molecule => !advancedDialogs.Contains(molecule.Split(':')[0]) || notOnProduction.Contains(molecule)).ToList();
            Assert.Empty(notSupported);
        }

        // The queue switched to the production model (advanced finishing), as the device
        // settings' model choice does, and the preferences opened again.
        private VDDataModelManager OpenPreferencesOnTheProductionModel()
        {
            bool fSupported;
            new GlobalPrintDriverModelManager(Queue, new QueuePropertyBag(Queue)).ManuallySetGlobalPrintDriverInfModel("ObrefenPrinterDriverV4", "Voyager C8000 PCL6", out fSupported);
            File.WriteAllText(_host.QueueFile(Queue, "DriverEvent.txt"), "ReasonId=" + OpenCommand + "\n");
            PrinterExtensionManager manager = new PrinterExtensionManager();
            manager.OnDriverEvent += (sender, args) => _driverEvent = args;
            manager.EnableEvents(new Guid(PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(Queue)));
            return OpenPreferences();
        }

        // The user's way to the dialogs, below the window: in the action center's place for the
        // dialog requests (taken as DialogManager takes them), each dialog asked for is opened,
        // walked and cancelled. Walking a container clicks the buttons of the tiles made for it
        // and chooses each option of its option lists that carries an action (their molecules
        // hold WPF types: their options are read as OptionMoleculeData reads them).
        private sealed class WindowWalk : IActionTaker
        {
            private readonly UIServices _ui;
            private readonly RecordingPresentationProvider _presentation;
            private readonly XElement _uiData = XDocument.Load(UIDataTests.ProgramUIData(typeof(VDDataModelManager).Assembly, "uidata.xml")).Root;
            private readonly HashSet<string> _opened = new HashSet<string>();
            public readonly HashSet<string> Asked = new HashSet<string>();

            public WindowWalk(UIServices ui, RecordingPresentationProvider presentation)
            {
                _ui = ui;
                _presentation = presentation;
            }

            // The dialogs asked for that opened (themselves or the variant their listener chose).
            public bool TakeAction(ActionData actionData)
            {
                string dialogId = DialogBelowTheWindow.DialogToOpen(_ui, actionData);
                if (dialogId == null || ((IVDUIBuilder)_ui.GetUIBuilder()).GetDataForDialog(dialogId) == null)
                {
                    return true;
                }
                Asked.Add(actionData.Dialog);
                if (_opened.Add(dialogId))
                {
                    int clicks = _presentation.ButtonTiles.Count;
                    try
                    {
                        DialogBelowTheWindow.Cancel(_ui, dialogId, () => Walk(dialogId, clicks));
                    }
                    catch (FileNotFoundException e) when (e.FileName.StartsWith("Presentation"))
                    {
                    }
                }
                return true;
            }

            public void Walk(string containerId, int clicks)
            {
                _presentation.ButtonTiles.Skip(clicks).ToList().ForEach(button => button.Click());
                foreach (var opener in DialogBelowTheWindow.Openers(_ui, _uiData, containerId).ToList())
                {
                    DialogBelowTheWindow.Choose(_ui, opener.Item1, opener.Item2);
                }
            }
        }

        // The preferences' print window below its window (the handlers UIManager registers, the
        // mode manager's window), each tab shown and walked, and a comment added from the
        // annotation tile; returns the dialogs asked for that opened, and the handlers' listeners
        // by dialog. (A listener holding WPF types, as the annotations' colours and the job
        // ticket's file dialogs, can't run here.)
        private static HashSet<string> WalkTheWindow(PrinterExtensionEventArgs driverEvent, VDDataModelManager model, out Dictionary<string, List<IVDDialogListener>> listeners)
        {
            AnnotationHandler annotations;
            SavedSettingsHandler savedSettings;
            RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
            UIServices ui = PreferencesUI(driverEvent, model, presentation, out annotations, out savedSettings);
            ui.SetUIBuilder(new XmlUIBuilder(DialogBelowTheWindow.ProgramUIDataWithoutOptions(typeof(VDDataModelManager).Assembly, "uidata.xml"), ui));
            WindowWalk walk = new WindowWalk(ui, presentation);
            DialogBelowTheWindow.OpenDialogsWith(ui, walk);
            new UIModeManager(ui, presentation, model, null).Initialize();
            int clicks = 0;
            foreach (string tab in presentation.TabItems.Select(tab => tab.ContainerId).ToList())
            {
                ui.GetMoleculeContainer(tab).Activate(false);
                walk.Walk(tab, clicks);
                clicks = presentation.ButtonTiles.Count;
            }
            annotations.NewAnnotationElement("annotation-comment-dialog");
            listeners = DialogBelowTheWindow.Listeners(ui);
            return walk.Asked;
        }

        [Fact]
        public void EachDialogOpensFromTheWindowThroughTheMoleculeOrHandlerThatOpensIt()
        {
            // On the Office queue's driver (basic finishing; its special pages tile's dialogs) and
            // on the production model (advanced finishing): each dialog a handler listens to that
            // an action of UIData.xml names (the dialogs it holds).
            Dictionary<string, List<IVDDialogListener>> listeners;
            HashSet<string> asked = WalkTheWindow(_driverEvent, _dataModelManager, out listeners);
            Assert.Empty(listeners.Keys.Where(id => listeners[id].OfType<SpecialPagesHandler>().Any()).Except(asked));
            HashSet<string> listened = new HashSet<string>(listeners.Keys);
            using (VDDataModelManager production = OpenPreferencesOnTheProductionModel())
            {
                asked.UnionWith(WalkTheWindow(_driverEvent, production, out listeners));
            }
            listened.UnionWith(listeners.Keys);
            XDocument uiData = XDocument.Load(UIDataTests.ProgramUIData(typeof(VDDataModelManager).Assembly, "uidata.xml"));
            listened.IntersectWith(uiData.Root.Element("containers").Elements("container").Select(container => (string)container.Attribute("id")));
            Assert.Empty(uiData.Descendants("action").Select(action => (string)action.Attribute("param")).Intersect(listened).Except(asked));

            // 008's fax prompt opens FaxHandler's dialogs from JMUIData.xml.
            XElement containers = XDocument.Load(UIDataTests.ProgramUIData(typeof(JMUIManager).Assembly, "jmuidata.xml")).Root.Element("containers");
            foreach (string id in new[] { FaxHandler.FAX_RECIPIENT_DIALOG_ID, FaxHandler.FAX_GROUP_DIALOG_ID, FaxHandler.FAX_PHONEBOOK_DIALOG_ID })
            {
                Assert.NotNull((string)containers.Elements("container").Single(c => (string)c.Attribute("id") == id).Attribute("dialog-template"));
            }
        }
    }
}
