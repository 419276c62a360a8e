/*
 * Builds XmlOnlyPrintTicket objects from data files against one capabilities file. It reads
 * option, media size and range values, sets values and reloads the saved XML to see which changes
 * stuck. It also checks that an option absent from the capabilities leaves the XML as it was, and
 * that malformed ticket XML only fails when first read. QueuePrintTicketTests checks that a
 * missing queue gives a null ticket.
 */
using System.IO;
using System.Linq;
using System.Xml;
using VoyagerDesktopUtilities.PrintTicketUtilities;
using Xunit;

namespace Tests.Utilities
{
    public class PrintTicketTests
    {
        /// <summary>
        /// Reads from Utilities/Data under the test run's base directory, so the data files must be
        /// copied to the output folder.
        /// </summary>
        private static string DataFile(string name)
        {
            return File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Utilities", "Data", name));
        }

        private static XmlOnlyPrintTicket NewTicket(string ticketXml)
        {
            // Every ticket here is checked against the same PrintCapabilities.xml, with the same
            // use type and false flag.
            return new XmlOnlyPrintTicket(ticketXml, DataFile("PrintCapabilities.xml"), AbstractPrintTicketForUseWithAppAndDriverType.E_PT_NOT_FOR_USE_WITH_PSA, false);
        }

        [Fact]
        public void FeaturesAreReadAndChangedWithinTheCapabilities()
        {
            XmlOnlyPrintTicket ticket = NewTicket(DataFile("PrintTicket.xml"));

            Assert.Equal("OneSided", ticket.GetCurrentValueOptionFeature("JobDuplexAllDocumentsContiguously"));
            Assert.Equal(new[] { "OneSided", "TwoSidedLongEdge" }, ticket.GetCapabilitiesOptionFeature("JobDuplexAllDocumentsContiguously").Select(o => o.sOptionName));
            Assert.Equal("2-Sided Printing", ticket.GetFeatureDisplayName("JobDuplexAllDocumentsContiguously"));
            MediaSizeFeatureValue mediaSize = ticket.GetCurrentValueMediaSizeFeature("PageMediaSize");
            Assert.Equal("ISOA4", mediaSize.sSelectedPrintTicketMediaSizeName);
            // 297000 microns is 297 mm, the height of ISO A4.
            Assert.Equal(297000u, mediaSize.uiHeightInMicrons);
            Assert.Equal(999, ticket.GetRangeCapability("JobCopiesAllDocuments").iMax);

            ticket.SetCurrentValueOptionFeature("JobDuplexAllDocumentsContiguously", "TwoSidedLongEdge");
            // TwoSidedShortEdge is not among the two options listed above, so this call leaves
            // TwoSidedLongEdge in place, as the reload below shows.
            ticket.SetCurrentValueOptionFeature("JobDuplexAllDocumentsContiguously", "TwoSidedShortEdge");
            ticket.SetCurrentValueIntegerFeature("JobCopiesAllDocuments", 3);
            // 215900 by 279400 microns is 215.9 by 279.4 mm, which is 8.5 by 11 inches.
            ticket.SetCurrentValueMediaSizeFeature("PageMediaSize", "NorthAmericaLetter", 215900, 279400);

            // Rebuilding from the saved XML string shows the changes survive serialization, not
            // just the object's in-memory state.
            XmlOnlyPrintTicket saved = NewTicket(ticket.GetPrintTicketAsXmlString(false));
            Assert.Equal("TwoSidedLongEdge", saved.GetCurrentValueOptionFeature("JobDuplexAllDocumentsContiguously"));
            Assert.Equal(3, saved.GetCurrentValueIntegerFeature("JobCopiesAllDocuments"));
            Assert.Equal(215900u, saved.GetCurrentValueMediaSizeFeature("PageMediaSize").uiWidthInMicrons);
        }

        [Fact]
        public void AnOptionFeatureTheCapabilitiesLackLeavesTheTicketAsItWas()
        {
            XmlOnlyPrintTicket ticket = NewTicket(DataFile("PrintTicket.xml"));
            string sBefore = ticket.GetPrintTicketAsXmlString(false);

            // The capabilities file lists no stapling feature, so the whole ticket text must stay
            // the same.
            ticket.SetCurrentValueOptionFeature("JobStapleAllDocuments", "StapleTopLeft");

            Assert.Equal(sBefore, ticket.GetPrintTicketAsXmlString(false));
        }

        [Fact]
        public void ATicketThatIsNotXmlIsRejectedOnFirstUse()
        {
            // Construction accepts the truncated XML without throwing; parsing happens later.
            XmlOnlyPrintTicket ticket = NewTicket("<psf:PrintTicket");

            // ThrowsAny also accepts exceptions derived from XmlException.
            Assert.ThrowsAny<XmlException>(() => ticket.GetCurrentValueOptionFeature("JobDuplexAllDocumentsContiguously"));
        }
    }

    [Collection("Printer host")]
    public class QueuePrintTicketTests
    {
        [Fact]
        public void AQueueThatIsGoneHasNoTicket()
        {
            using (new PrinterHostFolder())
            {
                // A queue that is not there yields null rather than an exception.
                Assert.Null(SystemPrintingPrintTicket.GetUserDefaultSystemPrintingPrintTicketForQueueAsUser("Gone", false));
            }
        }
    }
}
