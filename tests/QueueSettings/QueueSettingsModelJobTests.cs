using System.IO;
using Microsoft.Samples.Printing.PrinterExtension;
using Obrefen.Printers.Extensions.Common.Data;
using Tests.Lib004;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.QueueSettings
{
    // The device settings jobs that need the device settings in the data model: the queue
    // property bag's data source (005) declares the installable options and the auto-config
    // status and writes them back on apply. Out of the build (Tests.csproj) until it does.
    [Collection("Printer host")]
    public class QueueSettingsModelJobTests
    {
        // A printer with its duplex unit installed, which the query found synchronized (status 3).
        private const string DuplexInstalledAnswer =
            "<PrinterQuery>" +
            "<installable-options-actual-col><installable-duplex-unit-actual>VAL_DUPLEX_UNIT_INSTALLED</installable-duplex-unit-actual></installable-options-actual-col>" +
            "<_DriverPrivateAdditions_><AutoConfigStatus>3</AutoConfigStatus></_DriverPrivateAdditions_>" +
            "</PrinterQuery>";

        private static int StoredAutoConfigStatus()
        {
            using (QueuePropertyBag queuePropertyBag = new QueuePropertyBag("Office"))
            {
                return new ObrefenBiDi("ObrefenPrinterDriverV4").GetAutoConfigStatus(queuePropertyBag);
            }
        }

        [Fact]
        public void SyncWithAPrinterThatReportsItsOptionsChangesTheModelAndTheQueuesStatus()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                File.WriteAllText(host.QueueFile("Office", "PrinterQuery.xml"), DuplexInstalledAnswer);
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    // What the Sync button asks for.
                    settings.ActionCenter.TakeAction(new ActionData { Request = ActionRequest.SENSOR_REFRESH });

                    Assert.Equal(ValueEnum.VAL_DUPLEX_UNIT_INSTALLED, settings.OptionFeature(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT).GetCurrentValue());
                    Assert.Equal(3, StoredAutoConfigStatus());
                    Assert.Equal("auto-config-sync-success", settings.OpenedDialog);
                }
            }
        }

        [Fact]
        public void OkWritesAChangedSettingToTheQueuePropertyBag()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                string sQueueProperties = host.QueueFile("Office", "QueueProperties", "ObrefenQueueProperties");
                string sStoredBefore = File.ReadAllText(sQueueProperties);
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    using (global::CoreInterop.TransactionRefClr transaction = settings.UIServices.GetOpenTransactionRefClr())
                    {
                        settings.OptionFeature(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT).SetCurrentValue(ValueEnum.VAL_DUPLEX_UNIT_INSTALLED);
                        transaction.Close(true);
                    }

                    Assert.True(settings.DataModelManager.OnOk());
                }

                Assert.NotEqual(sStoredBefore, File.ReadAllText(sQueueProperties));
                using (DeviceSettings reopened = new DeviceSettings("Office"))
                {
                    Assert.Equal(ValueEnum.VAL_DUPLEX_UNIT_INSTALLED, reopened.OptionFeature(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT).GetCurrentValue());
                }
            }
        }
    }
}
