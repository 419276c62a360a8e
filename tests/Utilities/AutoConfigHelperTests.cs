/*
 * Asks AutoConfigHelper for the auto-configuration XML of queue "Office" on host "printer.test"
 * inside a PrinterHostFolder scope. It checks that the AutoConfigStatus element under
 * _DriverPrivateAdditions_ reads "1".
 */
using System.Xml.Linq;
using VoyagerDesktopUtilities;
using Xunit;

namespace Tests.Utilities
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel, so tests sharing "Printer host" take
    /// turns.
    /// </summary>
    [Collection("Printer host")]
    public class AutoConfigHelperTests
    {
        [Fact]
        public void ThePrinterQueryProgramReportsTheQueuesConfiguration()
        {
            using (new PrinterHostFolder())
            {
                string xml = AutoConfigHelper.GetAutoConfigDataAsXml("Office", "printer.test", "office-read");

                // Element(...) returns null when an element is absent, so a reply lacking either
                // element ends in a NullReferenceException rather than an assertion message.
                Assert.Equal("1", XDocument.Parse(xml).Root.Element("_DriverPrivateAdditions_").Element("AutoConfigStatus").Value);
            }
        }
    }
}
