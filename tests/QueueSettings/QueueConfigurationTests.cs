using Microsoft.Samples.Printing.PrinterExtension;
using Tests.Utilities;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.QueueSettings
{
    // The device settings program's model under the configuration CalvaRel stored with the queue
    // Office (BiDiDataWriter: ObrefenQueuePrePostConfiguration).
    [Collection("Printer host")]
    public class QueueConfigurationTests
    {
        // A configured default user id: the id the user types is stored on OK and is the one the
        // next launch shows; the configured one stays its default.
        [Fact]
        public void AUserIdTypedOverTheConfiguredDefaultIsKeptOnTheNextLaunch()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                using (QueuePropertyBag queuePropertyBag = new QueuePropertyBag("Office"))
                {
                    queuePropertyBag.ObrefenQueuePropertiesReaderWriter.SetObrefenQueuePrePostConfiguration(
                        "<?xml version=\"1.0\" encoding=\"utf-8\"?><ConfigurationPolicy><ModelName>Voyager Global PCL6</ModelName>" +
                        "<Feature Name=\"AccountingCodesUserID\"><Setting Name=\"frontdesk\" Behavior=\"Default\" /></Feature></ConfigurationPolicy>");
                }
                using (DeviceSettings settings = new DeviceSettings("Office"))
                {
                    settings.StringFeature(FeatureEnum.F_AC_USR_ID_CLIENT).SetCurrentValue("jdoe");
                    Assert.True(settings.DataModelManager.OnOk());
                }

                using (DeviceSettings reopened = new DeviceSettings("Office"))
                {
                    Assert.Equal("jdoe", reopened.StringFeature(FeatureEnum.F_AC_USR_ID_CLIENT).GetCurrentValue());
                    Assert.Equal("frontdesk", reopened.StringFeature(FeatureEnum.F_AC_USR_ID_CLIENT).GetDefaultValue());
                }
            }
        }
    }
}
