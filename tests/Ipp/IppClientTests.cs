/*
 * These tests run IppGetPrinterAttributes and IppGetJobs against a local IppPrinter server loaded
 * from XML data files, then parse the XML payload each request returns. Each test opens the server
 * in a using block, awaits the request inside it, and parses only after the server is disposed.
 * The data files are found relative to this source file, so the working directory does not matter.
 * The tests also cover a host name, a tray without capacity, an error status that yields the bare
 * payloads, and an address where nothing listens, which yields empty strings.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.Linq;
using Stubs.IppPrinter;
using VoyagerDesktopUIServices.Ipp;
using Xunit;

namespace Tests.Ipp
{
    /// <summary>
    /// The IPP client's jobs (IppGetPrinterAttributes, IppGetJobs) against the printer stand-in. The
    /// client always calls port 631, so each test run's stand-in listens on a loopback address of
    /// its own, made from the process id, and runs beside other runs without meeting them.
    /// </summary>
    public class IppClientTests
    {
        /// <summary>
        /// Builds a loopback address from the process id. For example, id 1000 gives 1000/254 = 3
        /// and 1000 % 254 + 1 = 239, so the address is 127.0.3.239. The last octet stays between 1
        /// and 254.
        /// </summary>
        private static readonly string Host = "127.0." + (Process.GetCurrentProcess().Id / 254 % 256) + "." + (Process.GetCurrentProcess().Id % 254 + 1);
        /// <summary>
        /// Two levels up from this test folder leads to the stubs folder that holds the default
        /// printer data.
        /// </summary>
        private static readonly string PrinterData = Path.Combine(SourceFolder(), "..", "..", "stubs", "IppPrinter", "IppPrinter.xml");
        private static readonly string NoAttributesData = Path.Combine(SourceFolder(), "IppPrinterNoAttributes.xml");
        private static readonly string TrayWithoutCapacityData = Path.Combine(SourceFolder(), "IppPrinterTrayWithoutCapacity.xml");

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so the data files are
        /// located next to the source rather than the build output.
        /// </summary>
        private static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Collects the text of every descendant with that name, in document order. The assertions
        /// therefore also check ordering.
        /// </summary>
        private static string[] Values(XContainer element, string name)
        {
            return element.Descendants(name).Select(e => e.Value).ToArray();
        }

        [Fact]
        public async Task PrinterAttributesComeBackAsTheGetPrinterElementsPayload()
        {
            string xml;
            // Disposing the server ends the exchange, so the request is awaited inside the using
            // block.
            using (new IppPrinter(PrinterData, Host))
            {
                xml = await new IppGetPrinterAttributes(Host).BELMERENXmlDataFromIppResponse();
            }

            XElement root = XDocument.Parse(xml).Root;
            Assert.Equal("GetPrinterElementsResponse", root.Name.LocalName);
            Assert.Equal("4", root.Element("printer-state").Value);
            Assert.Equal(new[] { "media-low", "toner-low" }, Values(root.Element("printer-state-reasons"), "value"));
            // The ampersand survives as text, showing that the payload escapes it correctly.
            Assert.Equal("Second floor & copy room", root.Element("printer-location").Value);

            XElement trays = root.Element("input-trays-col");
            // Each tray's name, level, media type and feed orientation come back as parallel lists
            // in tray order.
            Assert.Equal(new[] { "tray-1", "tray-2" }, Values(trays, "tray-name"));
            Assert.Equal(new[] { "50", "10" }, Values(trays, "tray-level"));
            Assert.Equal(new[] { "stationery", "cardstock" }, Values(trays, "media-type"));
            Assert.Equal(new[] { "short-edge-first", "long-edge-first" }, Values(trays, "feed-orientation"));

            Assert.Equal(new[] { "black", "cyan", "magenta", "yellow" }, Values(root.Element("colorant-housing-col"), "colorant"));
            XElement alert = root.Element("alert-status-col").Element("value");
            Assert.Equal("mediaLow", alert.Element("alert-functional-area").Value);
            Assert.Equal("Tray 2 is low on paper", alert.Element("alert-text-detailed").Value);
        }

        [Fact]
        public async Task JobListComesBackAsTheGetPrintJobsPayload()
        {
            string xml;
            using (new IppPrinter(PrinterData, Host))
            {
                xml = await new IppGetJobs(Host).BELMERENXmlDataFromIppResponse();
            }

            XElement root = XDocument.Parse(xml).Root;
            Assert.Equal("GetPrintJobsResponse", root.Name.LocalName);
            XElement[] jobs = root.Element("job-object-attributes").Elements("value").ToArray();
            Assert.Equal(2, jobs.Length);

            // The not-completed jobs come first.
            Assert.Equal("102", jobs[0].Element("job-id").Value);
            // Angle brackets in a job name come back as plain text.
            Assert.Equal("Photo <draft>", jobs[0].Element("job-name").Value);
            Assert.Equal("5", jobs[0].Element("job-state").Value);
            Assert.Equal(new[] { "job-printing", "media-low" }, Values(jobs[0].Element("job-state-reasons"), "value"));
            // A job that has not completed has no completion timestamp element at all.
            Assert.Null(jobs[0].Element("date-time-at-completed"));

            Assert.Equal("101", jobs[1].Element("job-id").Value);
            Assert.Equal("9", jobs[1].Element("job-state").Value);
            Assert.Equal("alice", jobs[1].Element("job-originating-user-name").Value);
            Assert.Equal("2", jobs[1].Element("job-copies").Value);
            Assert.Equal("2024-05-01T10:16:30+02:00", jobs[1].Element("date-time-at-completed").Value);
        }

        [Fact]
        public async Task APrinterGivenByHostNameIsAsked()
        {
            string printerXml, jobsXml;
            // Both requests accept a host name as well as an IP address.
            using (new IppPrinter(PrinterData, "localhost"))
            {
                printerXml = await new IppGetPrinterAttributes("localhost").BELMERENXmlDataFromIppResponse();
                jobsXml = await new IppGetJobs("localhost").BELMERENXmlDataFromIppResponse();
            }

            Assert.Equal("4", XDocument.Parse(printerXml).Root.Element("printer-state").Value);
            Assert.Equal(2, XDocument.Parse(jobsXml).Root.Element("job-object-attributes").Elements("value").Count());
        }

        [Fact]
        public async Task ATrayWithoutCapacityHasLevelZero()
        {
            string xml;
            // This data file has a tray without a capacity value, and its level is reported as
            // "0".
            using (new IppPrinter(TrayWithoutCapacityData, Host))
            {
                xml = await new IppGetPrinterAttributes(Host).BELMERENXmlDataFromIppResponse();
            }

            XElement root = XDocument.Parse(xml).Root;
            Assert.Equal("3", root.Element("printer-state").Value);
            Assert.Equal(new[] { "0" }, Values(root.Element("input-trays-col"), "tray-level"));
        }

        [Fact]
        public async Task AnErrorStatusGivesTheBarePayloads()
        {
            string printerXml, jobsXml;
            using (new IppPrinter(NoAttributesData, Host))
            {
                printerXml = await new IppGetPrinterAttributes(Host).BELMERENXmlDataFromIppResponse();
                jobsXml = await new IppGetJobs(Host).BELMERENXmlDataFromIppResponse();
            }

            // With an error status, the printer-attributes result is exactly the bare payload, and
            // the job list has an empty job-object-attributes element.
            Assert.Equal(new IppXmlPayloadGPA().GetBareXmlPayload(true), printerXml);
            Assert.Empty(XDocument.Parse(jobsXml).Root.Element("job-object-attributes").Elements());
        }

        [Fact]
        public async Task AnUnreachablePrinterGivesNoPayload()
        {
            // No server is started, so nothing answers at Host, and both requests return an empty
            // string.
            Assert.Equal(string.Empty, await new IppGetPrinterAttributes(Host).BELMERENXmlDataFromIppResponse());
            Assert.Equal(string.Empty, await new IppGetJobs(Host).BELMERENXmlDataFromIppResponse());
        }
    }
}
