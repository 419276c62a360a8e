/*
 * Feeds printer status and job payloads into the model through ImportBELMERENDeviceStatus and
 * ImportBELMERENJobStatus, then checks what a BidiUtility built over the same session reports.
 * Each test creates the utility after Start and, where the count matters, subscribes a counter to
 * its change event. It imports one payload and then reads the status, loaded stocks, toner or job
 * queue. The counters show that one import raises the change event exactly once. The alert tests
 * use a printer declared online, and one of them switches it offline.
 */
using System;
using System.Collections.Generic;
using CoreInterop;
using Obrefen.Printers.Extensions.Common.ViewModel;
using Xunit;
using static ObbeNo.DataModelIdsClr;

namespace Tests.Handlers
{
    /// <summary>
    /// Device status as the programs' UI managers create BidiUtility: the printer's status and job
    /// payloads (as 010's IPP classes build them) reach the model, and BidiUtility makes alerts
    /// and the job queue of them.
    /// </summary>
    public class DeviceStatusTests
    {
        /// <summary>
        /// Declares the connection feature with online as its default and starts the session, so
        /// callers get a ready UIServices with the printer online. Tests can later switch it to
        /// offline with SetOption.
        /// </summary>
        private static HandlerSession OnlinePrinter()
        {
            return new HandlerSession()
                .Option(FeatureEnum.BIDI_DEVICECONNECTIONMEDIUMINFO, ValueEnum.BID_DEVICE_STATUS_ONLINE, ValueEnum.BID_DEVICE_STATUS_OFFLINE)
                .Start();
        }

        /// <summary>
        /// Two alerts, listed warning first and critical second. The order the test expects
        /// therefore shows that the utility sorts them rather than keeping payload order.
        /// </summary>
        private const string StatusPayload =
            "<GetPrinterElementsResponse><printer-attributes><alert-status-col>" +
            "<value><alert-text-detailed>Toner is low</alert-text-detailed><xdev-alert-code>09-588</xdev-alert-code><alert-severity-level>warning</alert-severity-level></value>" +
            "<value><alert-text-detailed>Paper jam in tray 2</alert-text-detailed><xdev-alert-code>07-210</xdev-alert-code><alert-severity-level>critical</alert-severity-level></value>" +
            "</alert-status-col></printer-attributes></GetPrinterElementsResponse>";

        [Fact]
        public void Alerts_AStatusPayloadBecomesTheOverallFaultAndItsAlertsWorstFirst()
        {
            using (HandlerSession s = OnlinePrinter())
            using (BidiUtility bidi = new BidiUtility(s.UIServices, s.DataModel, true))
            {
                // Only this test registers the utility with UIServices; the other tests work
                // without that step.
                s.UIServices.SetBidiUtility(bidi);
                int changes = 0;
                bidi.DeviceStatusDataChanged += (sender, e) => changes++;

                // One import is expected to raise DeviceStatusDataChanged exactly once. The
                // overall status is FAULT because of the critical jam, whose text becomes the
                // summary. The list puts the jam before the toner warning, which keeps its code
                // 09-588.
                s.Model.ImportBELMERENDeviceStatus(StatusPayload);

                Assert.Equal(1, changes);
                PrinterStatusData status = bidi.GetPrinterStatus();
                Assert.Equal(PrinterStatusData.AlertStatus.FAULT, status.eOverallStatus);
                Assert.Equal("Paper jam in tray 2", status.SummaryStatus);
                Assert.Equal(new[] { "Paper jam in tray 2", "Toner is low" }, status.StatusList.ConvertAll(item => item.Status));
                Assert.Equal(PrinterStatusData.AlertStatus.WARNING, status.StatusList[1].eStatus);
                Assert.Equal("09-588", status.StatusList[1].ErrorCode);
            }
        }

        [Fact]
        public void Alerts_NoAlertsIsReadyAndAnOfflinePrinterIsAFault()
        {
            using (HandlerSession s = OnlinePrinter())
            using (BidiUtility bidi = new BidiUtility(s.UIServices, s.DataModel, true))
            {
                // An empty response carries no alerts, yet the utility reports a single READY
                // entry and OK overall rather than an empty list.
                s.Model.ImportBELMERENDeviceStatus("<GetPrinterElementsResponse/>");
                PrinterStatusData status = bidi.GetPrinterStatus();
                Assert.Equal(PrinterStatusData.AlertStatus.OK, status.eOverallStatus);
                Assert.Equal(PrinterStatusData.PrinterStatusPriority.READY, Assert.Single(status.StatusList).Priority);

                // The status is read only after a fresh import, so the switch to offline is
                // checked through the next payload. With the printer offline, the single entry is
                // a FAULT.
                s.SetOption(FeatureEnum.BIDI_DEVICECONNECTIONMEDIUMINFO, ValueEnum.BID_DEVICE_STATUS_OFFLINE);
                s.Model.ImportBELMERENDeviceStatus("<GetPrinterElementsResponse/>");
                Assert.Equal(PrinterStatusData.AlertStatus.FAULT, Assert.Single(bidi.GetPrinterStatus().StatusList).eStatus);
            }
        }

        // A printer's answer to Get-Printer-Attributes as IppXmlPayloadGPA writes it: its state,
        // toners and trays.
        private const string PrinterPayload =
            "<GetPrinterElementsResponse><printer-state syntax=\"enum\">3</printer-state><colorant-housing-col syntax=\"1setOf\">" +
            "<value syntax=\"collection\"><colorant-level>70</colorant-level><colorant>black</colorant><colorant-type>toner</colorant-type></value>" +
            "<value syntax=\"collection\"><colorant-level>50</colorant-level><colorant>cyan</colorant><colorant-type>toner</colorant-type></value>" +
            "</colorant-housing-col><input-trays-col syntax=\"1setOf\">" +
            "<value syntax=\"collection\"><tray-level>10</tray-level><tray-name>tray-2</tray-name><tray-paper-path>normal</tray-paper-path>" +
            "<media-col><media-color>blue</media-color><media-size-name>na-letter</media-size-name><media-type>cardstock</media-type></media-col></value>" +
            "<value syntax=\"collection\"><tray-level>50</tray-level><tray-name>tray-1</tray-name><tray-paper-path>normal</tray-paper-path>" +
            "<media-col><media-color>white</media-color><media-size-name>iso-a4</media-size-name><media-type>stationery</media-type></media-col></value>" +
            "</input-trays-col></GetPrinterElementsResponse>";

        [Fact]
        public void TraysAndToner_ThePrintersPayloadGivesTheLoadedStockOfEachTrayAndTheTonerLevel()
        {
            // This session declares no connection state, and the tray and toner figures are still
            // expected from the payload.
            using (HandlerSession s = new HandlerSession().Start())
            using (BidiUtility bidi = new BidiUtility(s.UIServices, s.DataModel, true))
            {
                int changes = 0;
                bidi.DeviceStatusDataChanged += (sender, e) => changes++;

                // The payload lists tray-2 (level 10, blue) before tray-1 (level 50, white). The
                // asserts expect tray-1 first, so the stocks come back reordered, with each level
                // and colour kept with its tray. The expected black figure is (70 + 50) / 2 = 60,
                // from the black and cyan toner levels.
                s.Model.ImportBELMERENDeviceStatus(PrinterPayload);

                Assert.Equal(1, changes);
                List<LoadedStockData> stocks = bidi.GetLoadedStocks();
                Assert.Equal(new List<ValueEnum> { ValueEnum.E_TRAY_TRAY_1, ValueEnum.E_TRAY_TRAY_2 }, stocks.ConvertAll(stock => stock.TrayName));
                Assert.Equal(new List<int> { 50, 10 }, stocks.ConvertAll(stock => stock.TrayLevel));
                Assert.Equal(new List<ValueEnum?> { ValueEnum.VAL_MEDIA_COLOR_WHITE, ValueEnum.VAL_MEDIA_COLOR_BLUE }, stocks.ConvertAll(stock => stock.Color));
                // BidiUtility halves the sum of the toner levels.
                Assert.Equal(60, bidi.GetTonerData().Black);
            }
        }

        [Fact]
        public void JobQueue_AJobPayloadFillsTheQueue()
        {
            using (HandlerSession s = OnlinePrinter())
            using (BidiUtility bidi = new BidiUtility(s.UIServices, s.DataModel, true))
            {
                int changes = 0;
                bidi.JobQueueDataChanged += (sender, e) => changes++;
                // One job owned by the current user, in state 3. The import is expected to raise
                // JobQueueDataChanged once and to switch the queue status to HAS_JOB_QUEUE_DATA.
                s.Model.ImportBELMERENJobStatus(
                    "<GetPrintJobsResponse><job-object-attributes><value><job-id>12</job-id><job-name>Report.docx</job-name>" +
                    "<job-originating-user-name>" + Environment.UserName + "</job-originating-user-name><job-state>3</job-state></value></job-object-attributes></GetPrintJobsResponse>");

                Assert.Equal(1, changes);
                Assert.Equal(BidiUtility.JobQueueStatus.HAS_JOB_QUEUE_DATA, bidi.JobQueueDataStatus);
                // Assert.Single fails unless the queue holds exactly this one job.
                JobData job = Assert.Single(bidi.GetJobQueue());
                Assert.Equal("Report.docx", job.JobName);
            }
        }
    }
}
