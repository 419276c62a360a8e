/*
 * Builds the queue settings window with the adaptive-learning suggestions handler registered, then
 * clicks the button that opens that handler's dialog. DialogBelowTheWindow replaces the action
 * center's dialog openers, so the click builds the dialog's container, lets the scripted user
 * change a setting, and confirms it with OK. The handler is the dialog's listener, so it is asked
 * on opening and on OK, and the transaction is committed. A second DeviceSettings on the same
 * queue then reads the user's stored suggestion mode back.
 */
using System.Linq;
using System.Reflection;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel;
using QueueSettingsMgr;
using Tests.Utilities;
using Tests.UI;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Handlers;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.QueueSettings
{
    public partial class QueueSettingsJobTests
    {
        // The window as QUIManager.Initialize builds it (QUIData.xml as App loads it, its option
        // molecules, WPF types, left out) with the adaptive-learning suggestions handler it adds on
        // the user's property bag: the window's button that names the handler's dialog, clicked (its
        // action taken through the action center as the button's tile takes it), opens the dialog;
        // complex-job suggestions turned off there and OK keep only the repeated-job ones for the user.
        [Fact]
        public void ComplexJobSuggestionsTurnedOffInTheWindowsSuggestionsDialogAreKeptForTheUser()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    IFeatureManagerProvider features = settings.DataModelManager.GetFeatureManagerProvider();
                    RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
                    UIServices uiServices = new UIServices(new MoleculeContainerManager(), presentation, features,
                        settings.DataModelManager.GetTransactionServices(), settings.Context.DriverProperties, settings.Context.Queue);
                    // The dialog manager set here owns the listener map that is later searched for
                    // the handler, so it must exist before the handlers are initialized.
                    uiServices.SetActionCenter(new ActionCenter(uiServices));
                    uiServices.SetDialogManager(new DialogManager(uiServices));
                    uiServices.SetContextTracker(new ContextTracker());
                    uiServices.SetProductDataUtility(settings.DataModelManager.GetProductDataUtility());
                    uiServices.SetStateManager(new VoyagerStateManager(settings.DataModelManager, features));
                    UIHandlerManager handlers = new UIHandlerManager(uiServices);
                    ALManageSuggestionsHandler suggestions = new ALManageSuggestionsHandler(uiServices, settings.Context.UserProperties);
                    handlers.AddHandler(suggestions);
                    uiServices.SetALManageSuggestionsHandler(suggestions);
                    handlers.Initialize(settings.DataModelManager.GetSourceDataIntegrator(), features);
                    Assembly program = typeof(QDataModelManager).Assembly;
                    // Option molecules are stripped because their data holds WPF types; the user's
                    // choice instead goes through a binding built directly for the dialog's
                    // feature.
                    uiServices.SetUIBuilder(new XmlUIBuilder(DialogBelowTheWindow.ProgramUIDataWithoutOptions(program, "quidata.xml"), uiServices));
                    uiServices.GetUIBuilder().BuildUI("queue-settings-main-window").Activate(false);
                    uiServices.UiInitialized = true;

                    // Single fails unless exactly one dialog lists the handler among its
                    // listeners; the key of that entry is the dialog's id.
                    string dialogId = DialogBelowTheWindow.Listeners(uiServices).Single(listeners => listeners.Value.Contains(suggestions)).Key;
                    DialogBelowTheWindow dialogs = new DialogBelowTheWindow(uiServices) { Listener = suggestions };
                    // Runs inside Ok's group transaction, after the dialog's container is built
                    // and before the listener's UserClickedOk, so the change is committed with the
                    // dialog.
                    dialogs.User = () => DialogBelowTheWindow.OptionBinding<OptionFeatureDataBinding>(uiServices, program, "quidata.xml", dialogId, "FID_ALCOMPLEXSETTING")
                        .SetCurrentValue(ValueEnum.ALComplexSettingVal_Disabled);
                    // Cancels is left false, so TakeAction goes through Ok with the handler as
                    // listener; only these two requests are rerouted.
                    uiServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, dialogs);
                    uiServices.GetActionCenter().RegisterAndReplaceActionTaker(ActionRequest.CALCULATE_AND_OPEN_DIALOG, dialogs);
                    // Single fails unless exactly one button tile carries an action naming this
                    // dialog.
                    Assert.True(uiServices.GetActionCenter().TakeAction(presentation.ButtonTiles.Single(button => button.Data.Action.Dialog == dialogId).Data.Action));
                }
                using (DeviceSettings reopened = new DeviceSettings("Office"))
                {
                    // Read from the user's properties as a fresh session loads them, so the value
                    // must have been written when OK was handled.
                    Assert.Equal("ONLY_REPEATED_SETTINGS_ENABLED", reopened.Context.UserProperties.GetString("TrackUserData"));
                }
            }
        }
    }
}
