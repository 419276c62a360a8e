using System;
using CoreInterop;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using QueueSettingsMgr;
using static ObbeNo.DataModelIdsClr;

namespace Tests.QueueSettings
{
    // The device settings program below its window, on a queue of the printer host stand-in: the
    // queue's context and property bag as App gets them, and the data model manager it builds on
    // them (the services and handlers QUIManager adds on top are the window's).
    internal sealed class DeviceSettings : IDisposable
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
            DataModelManager.ReadyToUseDataModel();
        }

        public IPrinterExtensionContext Context { get; private set; }

        public QueuePropertyBag QueuePropertyBag { get; private set; }

        public QDataModelManager DataModelManager { get; private set; }

        public IOptionFeatureManager OptionFeature(FeatureEnum eFeature)
        {
            return DataModelManager.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(eFeature));
        }

        public IStringFeatureManager StringFeature(FeatureEnum eFeature)
        {
            return DataModelManager.GetFeatureManagerProvider().GetStringFeatureManager(new FeatureIdentifierClr(eFeature));
        }

        public void Dispose()
        {
            DataModelManager.Dispose();
            QueuePropertyBag.Dispose();
        }
    }
}
