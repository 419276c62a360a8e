using System;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Interfaces;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Obrefen.Printers.Extensions.Common.ViewModel.Interfaces;
using QueueSettingsMgr;
using VoyagerDesktopUIServices.ViewModel;
using static ObbeNo.DataModelIdsClr;

namespace Tests.QueueSettings
{
    // The device settings program below its window, on a queue of the printer host stand-in: the
    // queue's context and property bag as App gets them, the data model manager, and the services
    // and auto-configuration handler as QUIManager wires them (without the UI builder, whose tiles
    // are WPF). The window's parts are played by this class: it takes the dialogs the handler
    // opens and listens to the last-sync message, as MainWindow does.
    internal sealed class DeviceSettings : IDisposable, IActionTaker, IStringRequestListener
    {
        public DeviceSettings(string sQueue)
        {
            PrinterExtensionManager manager = new PrinterExtensionManager();
            manager.OnPrinterQueuesEnumerated += (sender, contexts) =>
            {
                foreach (IPrinterExtensionContext context in contexts)
                {
                    if (context.Queue.Name == sQueue)
                    {
                        Context = context;
                    }
                }
            };
            manager.EnableEvents(new Guid(PrintSpoolerApi.GetV4PrinterDriverIDByReverseEngineering(sQueue)));

            QueuePropertyBag = new QueuePropertyBag(Context.Queue);
            DataModelManager = new QDataModelManager(Context.DriverProperties, Context.UserProperties, QueuePropertyBag, Context.Queue);
            DataModelManager.Initialize();

            UIServices = new UIServices(new MoleculeContainerManager(), null, DataModelManager.GetFeatureManagerProvider(), DataModelManager.GetTransactionServices(), Context.DriverProperties, Context.Queue);
            ActionCenter = new ActionCenter(UIServices);
            UIServices.SetActionCenter(ActionCenter);
            StringRequestManager = new StringRequestManager(DataModelManager.GetStringOverrideUtility(), DataModelManager.GetFeatureManagerProvider());
            UIServices.SetStringRequestManager(StringRequestManager);
            UIServices.SetDialogManager(new DialogManager(UIServices));
            UIServices.SetProductDataUtility(DataModelManager.GetProductDataUtility());
            AutoConfigHandler = new AutoConfigHandler(Context.DriverProperties, Context.Queue, UIServices, DataModelManager, QueuePropertyBag);
            AutoConfigHandler.IntegrateSourceData(DataModelManager.GetSourceDataIntegrator(), DataModelManager.GetFeatureManagerProvider());
            DataModelManager.ReadyToUseDataModel();

            ActionCenter.RegisterAndReplaceActionTaker(ActionRequest.OPEN_DIALOG, this);
            StringRequestManager.RegisterStringRequestListener(StringRequest.AUTO_CONFIG_LAST_SYNC_MSG, this);
            UIServices.UiInitialized = true;
        }

        public IPrinterExtensionContext Context { get; private set; }

        public QueuePropertyBag QueuePropertyBag { get; private set; }

        public QDataModelManager DataModelManager { get; private set; }

        public UIServices UIServices { get; private set; }

        public ActionCenter ActionCenter { get; private set; }

        public StringRequestManager StringRequestManager { get; private set; }

        public AutoConfigHandler AutoConfigHandler { get; private set; }

        // The last dialog the handler opened, and the last sync message it told the window.
        public string OpenedDialog { get; private set; }

        public string LastSyncMessage { get; private set; }

        public IOptionFeatureManager OptionFeature(FeatureEnum eFeature)
        {
            return DataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(eFeature));
        }

        public bool TakeAction(ActionData actionData)
        {
            OpenedDialog = actionData.Dialog;
            return true;
        }

        public void ProcessStringRequestValueChanged(StringRequest request, string displayString)
        {
            LastSyncMessage = displayString;
        }

        public void Dispose()
        {
            AutoConfigHandler.Dispose();
            DataModelManager.Dispose();
            QueuePropertyBag.Dispose();
        }
    }
}
