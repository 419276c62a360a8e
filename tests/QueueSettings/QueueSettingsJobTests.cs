using System.IO;
using Microsoft.Samples.Printing.PrinterExtension;
using Obrefen.Printers.Extensions.Common.Data;
using Tests.Lib004;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.QueueSettings
{
    // The device settings program's jobs on the queue Office of the printer host stand-in, whose
    // printer answers the printer-query program with Queues/Office/PrinterQuery.xml.
    [Collection("Printer host")]
    public class QueueSettingsJobTests
    {
        // A printer that does not answer: the query reports that it could not communicate with
        // it (status 7) and no options.
        private const string NoAnswer =
            "<PrinterQuery><_DriverPrivateAdditions_><AutoConfigStatus>7</AutoConfigStatus></_DriverPrivateAdditions_></PrinterQuery>";

        [Fact]
        public void SyncWithAPrinterThatDoesNotAnswerLeavesTheModelAndTheLastSuccessAndReportsTheFailure()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                File.WriteAllText(host.QueueFile("Office", "PrinterQuery.xml"), NoAnswer);
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    ValueEnum eDuplexBefore = settings.OptionFeature(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT).GetCurrentValue();

                    settings.ActionCenter.TakeAction(new ActionData { Request = ActionRequest.SENSOR_REFRESH });

                    Assert.Equal(eDuplexBefore, settings.OptionFeature(FeatureEnum.FEAT_DEV_INSTALLABLE_DUPLEX_UNIT).GetCurrentValue());
                    using (QueuePropertyBag queuePropertyBag = new QueuePropertyBag("Office"))
                    {
                        ObrefenBiDi bidi = new ObrefenBiDi("ObrefenPrinterDriverV4");
                        Assert.Equal(7, bidi.GetAutoConfigStatus(queuePropertyBag));
                        Assert.Null(bidi.GetAutoConfigLastSuccessTime(queuePropertyBag));
                    }
                    Assert.Equal("auto-config-sync-failure", settings.OpenedDialog);
                    Assert.Equal(settings.StringRequestManager.LoadString("IDS_LAST_SYNC_FAILED"), settings.LastSyncMessage);
                }
            }
        }
    }
}
