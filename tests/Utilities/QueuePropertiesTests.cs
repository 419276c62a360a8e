using System.IO;
using Microsoft.Samples.Printing.PrinterExtension;
using Xunit;

namespace Tests.Utilities
{
    /// <summary>
    /// Each PrinterHostFolder sets the process-wide VOYAGER_HOST_DIR, so these tests join the
    /// collection that runs one at a time.
    /// </summary>
    [Collection("Printer host")]
    public class QueuePropertiesTests
    {
        [Fact]
        public void AddressCommunityAndFlagAreStoredInTheQueuePropertyBag()
        {
            using (new PrinterHostFolder())
            {
                ObrefenQueuePropertiesReaderWriter writer = new QueuePropertyBag("Office").ObrefenQueuePropertiesReaderWriter;
                // An address in brackets with an escaped zone: the brackets are dropped and "%25"
                // becomes "%", giving "fe80::1%4".
                writer.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData("[fe80::1%254]");
                writer.SetSnmpReadCommunityName("office-read");
                writer.SetRawIpOrHostNameManuallyOverridden(true);

                ObrefenQueuePropertiesReader reader = new QueuePropertyBag("Office").ObrefenQueuePropertiesReader;
                Assert.Equal("fe80::1%4", reader.GetRawIpOrHostName());
                Assert.Equal("office-read", reader.GetSnmpReadCommunityName());
                Assert.True(reader.GetRawIpOrHostNameManuallyOverridden());
                Assert.False(reader.GetSnmpReadCommunityNameManuallyOverridden());
                // The first address keeps what was known of the device.
                Assert.Equal("Front office", reader.GetDeviceName());
            }
        }

        [Fact]
        public void ANewAddressClearsTheDataOfTheOldDevice()
        {
            using (new PrinterHostFolder())
            {
                ObrefenQueuePropertiesReaderWriter writer = new QueuePropertyBag("Office").ObrefenQueuePropertiesReaderWriter;
                writer.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData("printer.test");
                writer.SetDeviceSerialNumber("SN1", true);
                // Writing the same address again is no change, so the serial number just stored
                // survives.
                writer.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData("printer.test");
                Assert.Equal("SN1", writer.GetDeviceSerialNumber());

                // A different address wipes the old device's serial number and name, and the
                // global print driver flag then reads true.
                writer.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData("other.test");

                Assert.Equal("other.test", writer.GetRawIpOrHostName());
                Assert.Equal("", writer.GetDeviceSerialNumber());
                Assert.Equal("", writer.GetDeviceName());
                Assert.True(writer.GetGlobalPrintDriver());
            }
        }

        [Fact]
        public void PropertiesThatAreNotXmlAreNeitherReadNorOverwritten()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                string file = host.QueueFile("Office", "QueueProperties", "ObrefenQueueProperties");
                // Truncated XML, which the property bag cannot parse.
                File.WriteAllText(file, "<ObrefenQueueProperties><DeviceName>");
                ObrefenQueuePropertiesReaderWriter writer = new QueuePropertyBag("Office").ObrefenQueuePropertiesReaderWriter;

                // With the file unparsable, this write is dropped, the read gives "" and the file
                // keeps its exact text.
                writer.SetSnmpReadCommunityName("office-read");

                Assert.Equal("", writer.GetSnmpReadCommunityName());
                Assert.Equal("<ObrefenQueueProperties><DeviceName>", File.ReadAllText(file));
            }
        }
    }
}
