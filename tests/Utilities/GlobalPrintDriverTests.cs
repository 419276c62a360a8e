/*
 * Exercises GlobalPrintDriverModelManager inside a PrinterHostFolder scope. The tests cover
 * mapping device SysObjectIDs to driver models, with and without a bidi fallback flag, and
 * checking model names. They also cover a queue that does not exist, and syncing queue "Office" to
 * the model its device reports.
 */
using Microsoft.Samples.Printing.PrinterExtension;
using Xunit;
using BidiDataFlag = Microsoft.Samples.Printing.PrinterExtension.GlobalPrintDriverModelManager.BidiDataFlag;

namespace Tests.Utilities
{
    /// <summary>
    /// Shares the "Printer host" collection with the other queue tests, so none of them run at the
    /// same time.
    /// </summary>
    [Collection("Printer host")]
    public class GlobalPrintDriverTests
    {
        [Fact]
        public void TheModelForASysObjectIdComesFromTheProductData()
        {
            using (new PrinterHostFolder())
            {
                GlobalPrintDriverModelManager manager = new GlobalPrintDriverModelManager("Office", new QueuePropertyBag("Office"));
                bool fSupported;

                // A listed id matches itself and the ids below it, for a driver of this build.
                Assert.Equal("Voyager C8000 PCL6", manager.GetInfModelFromSysObjectID("Office", "1.3.6.1.4.1.64999.1.2549.3", out fSupported));
                Assert.True(fSupported);
                // 25491 is not below 2549.
                Assert.Equal("Voyager Global PCL6", manager.GetInfModelFromSysObjectID("Office", "1.3.6.1.4.1.64999.1.25491", out fSupported));
                Assert.False(fSupported);
                // A model whose driver isn't in this build falls back by how the device answered.
                Assert.Equal("Voyager Color Fallback", manager.GetInfModelFromSysObjectID("Office", "1.3.6.1.4.1.64999.1.77", out fSupported, BidiDataFlag.BELMEREN_COLOR));
                Assert.False(fSupported);

                // A model whose driver is in this build is valid, while the fallback name returned
                // above is not.
                Assert.True(manager.IsInfModelValid("Office", "Voyager B100 PCL6"));
                Assert.False(manager.IsInfModelValid("Office", "Voyager Color Fallback"));
            }
        }

        [Fact]
        public void AMissingQueueHasNoModelAndIsNoGlobalPrintDriver()
        {
            using (new PrinterHostFolder())
            {
                // A queue named "Gone" with a null property bag stands for a queue that is not
                // there.
                GlobalPrintDriverModelManager manager = new GlobalPrintDriverModelManager("Gone", null);

                // The missing queue yields an empty string, not null.
                Assert.Equal("", manager.GetInfModelOfDriverInstalledOnQueue());
                Assert.False(manager.IsGlobalPrintDriverFlagSetInProductDataXml());
                // For the missing queue, the display name returned is the model name passed in,
                // unchanged.
                Assert.Equal("Voyager B100 PCL6", GlobalPrintDriverModelManager.GetGlobalPrintDriverDisplayNameForMatchingXmlConfig("Gone", "Voyager B100 PCL6"));
            }
        }

        [Fact]
        public void TheQueueIsSwitchedToTheModelOfTheDevice()
        {
            using (new PrinterHostFolder())
            {
                GlobalPrintDriverModelManager manager = new GlobalPrintDriverModelManager("Office", new QueuePropertyBag("Office"));
                bool fChanged, fSupported;
                string sSysObjectId;
                BidiDataFlag eBidiDataFlag;

                // Returns true and fills every out value in one call.
                Assert.True(manager.SyncAutoModelSelectionIfGlobalPrintDriver("pkg", "printer.test", "office-read", false, out fChanged, out sSysObjectId, out fSupported, out eBidiDataFlag));

                Assert.True(fChanged);
                // The device answered with the same id the first test maps to "Voyager C8000
                // PCL6".
                Assert.Equal("1.3.6.1.4.1.64999.1.2549.3", sSysObjectId);
                Assert.Equal(BidiDataFlag.BELMEREN_COLOR, eBidiDataFlag);
                // After the sync, the queue's installed model reads as the model mapped from the
                // reported id.
                Assert.Equal("Voyager C8000 PCL6", manager.GetInfModelOfDriverInstalledOnQueue());
            }
        }
    }
}
