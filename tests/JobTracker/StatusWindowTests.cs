/*
 * Tests the job tracker's status window view model, with no WPF involved. Each test opens a
 * JTDataModelManager on a PrinterHostFolder, initializes it and builds the window from the
 * program's jtuidata.xml after ProgramUIDataWithoutOptions has stripped the option molecules.
 * OpenWindow registers the services in order, builds and activates the main window, and gives its
 * tile container to a RecordingPresentationProvider so the tests can inspect tiles, tabs and
 * hidden states. The asynchronous tests subscribe to a BidiUtility event before calling
 * ReadyToUseDataModel, then wait up to 30 seconds for the printer's data. Each BidiUtility is
 * disposed through a using block.
 */
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Xml.Linq;
using JobTracker;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Tests.Utilities;
using Tests.UI;
using Obrefen.Printers.Extensions.Common.Data;
using Obrefen.Printers.Extensions.Common.Model.Interfaces;
using Obrefen.Printers.Extensions.Common.Molecules;
using Obrefen.Printers.Extensions.Common.ViewModel;
using VoyagerDesktopUIServices.Ipp;
using VoyagerDesktopUIServices.ViewModel;
using VoyagerDesktopUIServices.ViewModel.Molecules;
using Xunit;

namespace Tests.JobTracker
{
    /// <summary>
    /// The status window's view model, as JTUIManager builds it from JTUIData.xml for a queue
    /// (JTUIManager and the window are WPF).
    /// </summary>
    [Collection("Printer host")]
    public class StatusWindowTests
    {
        /// <summary>
        /// Registers only the services that building the tabs needs: there is no state manager or
        /// action center, so OpenWindow is not used here. The window must come out as exactly one
        /// molecule, a TabMolecule.
        /// </summary>
        [Fact]
        public void TheStatusWindowHoldsItsTabs()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                IPrinterExtensionContext office = JobTrackingTests.Office(host);
                using (JTDataModelManager model = JobTrackingTests.NewModel(office, -1))
                {
                    // The model is initialized before its feature manager provider, transaction
                    // services and product data utility are handed to UIServices.
                    model.Initialize();
                    // The services the tabs ask for, as JTUIManager.Initialize registers them.
                    UIServices uiServices = new UIServices(new MoleculeContainerManager(), new RecordingPresentationProvider(), model.GetFeatureManagerProvider(), model.GetTransactionServices(), office.DriverProperties, office.Queue);
                    uiServices.SetProductDataUtility(model.GetProductDataUtility());
                    uiServices.SetContextTracker(new ContextTracker());
                    uiServices.SetBidiUtility(new BidiUtility(uiServices, model));
                    // The builder reads a fresh stream, already rewound to position 0 by
                    // ProgramUIDataWithoutOptions.
                    XmlUIBuilder builder = new XmlUIBuilder(ProgramUIDataWithoutOptions(), uiServices);
                    uiServices.SetUIBuilder(builder);

                    Assert.IsType<TabMolecule>(Assert.Single(builder.BuildUI("device-status-main-window").AllMolecules));
                }
            }
        }

        [Fact]
        public async Task TheDeviceTabShowsThePrintersStatusAndItsDetailsTheExtendedStatusUntilClosed()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            using (JobTrackingTests.PrinterOfOffice())
            {
                IPrinterExtensionContext office = JobTrackingTests.Office(host);
                RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
                using (JTDataModelManager model = JobTrackingTests.NewModel(office, -1))
                {
                    model.Initialize();
                    // Opens on the device tab, so its status tiles are built into the recording
                    // presentation.
                    UIServices uiServices = OpenWindow(model, office, presentation, "status-device-tab");
                    using (BidiUtility bidi = uiServices.GetBidiUtility())
                    {
                        // The handler is attached before ReadyToUseDataModel, so the first status
                        // change cannot be missed; TrySetResult lets later events fire harmlessly.
                        TaskCompletionSource<bool> shown = new TaskCompletionSource<bool>();
                        bidi.DeviceStatusDataChanged += (sender, e) => shown.TrySetResult(true);
                        model.ReadyToUseDataModel();
                        // WhenAny returns whichever task finishes first. If the 30000 ms delay
                        // wins, Assert.Same fails instead of the test hanging.
                        Assert.Same(shown.Task, await Task.WhenAny(shown.Task, Task.Delay(30000)));

                        // The tiles VDPresentationProvider makes a StatusTile and an
                        // ExtendedStatusTile of; both show the printer's alerts as BidiUtility gives them.
                        RecordingPresentationProvider.Tile status = presentation.FeaturelessTiles.Single(tile => tile.Presentation == FeaturelessMoleculeData.PresentationType.SIMPLE_STATUS || tile.Presentation == FeaturelessMoleculeData.PresentationType.SIMPLE_STATUS_WITH_MESSAGES);
                        // Single throws unless exactly one tile has either of the two extended
                        // presentation types; the status tile above is found the same way.
                        RecordingPresentationProvider.Tile details = presentation.FeaturelessTiles.Single(tile => tile.Presentation == FeaturelessMoleculeData.PresentationType.EXTENDED_STATUS || tile.Presentation == FeaturelessMoleculeData.PresentationType.EXTENDED_DEVICE_STATUS);
                        PrinterStatusData printerStatus = bidi.GetPrinterStatus();
                        Assert.Equal(PrinterStatusData.AlertStatus.FAULT, printerStatus.eOverallStatus);
                        // Job entries are filtered out, so only device alerts are compared, in the
                        // order BidiUtility lists them.
                        Assert.Equal(new[] { "Paper jam in tray 1", "Tray 2 is low on paper" }, printerStatus.StatusList.Where(item => !item.IsJobData).Select(item => item.Status));

                        // The states those WPF tiles set: the extended status hides itself when
                        // made, the status's details request shows it, its close button goes back.
                        IStateManager states = uiServices.GetStateManager();
                        // Replays the state changes the WPF tiles make. Hiding the extended status
                        // first leaves the simple status visible.
                        states.SetStateForId("ui-extended-status", StateEnum.HIDDEN);
                        Assert.False(status.IsHidden);
                        Assert.True(details.IsHidden);
                        // Showing the details hides the device status and the product mimic, then
                        // unhides the extended status, which swaps which tile is hidden.
                        states.SetStateForId("ui-device-status", StateEnum.HIDDEN);
                        states.SetStateForId("ui-product-mimic", StateEnum.HIDDEN);
                        states.SetStateForId("ui-extended-status", StateEnum.UNRESTRICTED);
                        Assert.True(status.IsHidden);
                        Assert.False(details.IsHidden);
                        // The close button undoes the swap in reverse: the extended status is
                        // hidden and the other two are shown again.
                        states.SetStateForId("ui-extended-status", StateEnum.HIDDEN);
                        states.SetStateForId("ui-device-status", StateEnum.UNRESTRICTED);
                        states.SetStateForId("ui-product-mimic", StateEnum.UNRESTRICTED);
                        Assert.False(status.IsHidden);
                        Assert.True(details.IsHidden);
                    }
                }
            }
        }

        [Fact]
        public async Task OnTheWindowsOneAnswerTheJobQueueTabListsThePrintersJobsAndARowsDeleteCancelsThatJobOnThePrinter()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            using (JobTrackingTests.PrinterOfOffice())
            {
                IPrinterExtensionContext office = JobTrackingTests.Office(host);
                RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
                using (JTDataModelManager model = JobTrackingTests.NewModel(office, -1))
                {
                    model.Initialize();
                    using (BidiUtility bidi = OpenWindow(model, office, presentation, "status-job-queue-tab").GetBidiUtility())
                    {
                        TaskCompletionSource<bool> listed = new TaskCompletionSource<bool>();
                        bidi.JobQueueDataChanged += (sender, e) => listed.TrySetResult(true);
                        model.ReadyToUseDataModel();
                        // Waits for the first job queue data, with the same 30-second limit as the
                        // device tab test.
                        Assert.Same(listed.Task, await Task.WhenAny(listed.Task, Task.Delay(30000)));

                        // The tab becomes enabled only once queue data has arrived;
                        // AClosedWindowsJobQueueTabIsLeftAloneWhenTheJobsArrive checks the
                        // opposite case.
                        Assert.True(presentation.TabItems.Single(tab => tab.ContainerId == "status-job-queue-tab").IsEnabled);
                        // Names are sorted before comparing, so the check does not depend on the
                        // order the printer returns jobs in.
                        Assert.Equal(new[] { "Report.xlsx", "Someone else's job" }, bidi.GetJobQueue().Select(job => job.JobName).OrderBy(name => name));
                        Assert.Equal(new[] { "Minutes.docx", "Photos.pdf", "Poster.pdf", "Slides.pptx" }, bidi.GetCompletedJobs().Select(job => job.JobName).OrderBy(name => name));

                        // A row is its own job, with its copies; its Delete (JobQueueTile.DeleteJob,
                        // WPF) cancels that job on the printer and the list is read again.
                        JobData report = bidi.GetJobQueue().Single(job => job.JobName == "Report.xlsx");
                        Assert.Equal(419, report.JobId);
                        Assert.Equal(3, report.Copies);
                        // DeleteJob takes the job id as a string; afterwards the queue is read
                        // again and only the other job remains.
                        Assert.True(bidi.DeleteJob(report.JobId.ToString()));
                        Assert.Equal(new[] { "Someone else's job" }, bidi.GetJobQueue().Select(job => job.JobName));
                        // Asks the printer directly with an IPP Get-Jobs request, separate from
                        // BidiUtility's own list, to confirm the deletion reached the printer.
                        XElement jobs = XDocument.Parse(await new IppGetJobs(JobTrackingTests.Host).BELMERENXmlDataFromIppResponse()).Root.Element("job-object-attributes");
                        // In IPP, job-state 7 means canceled, so the job still exists on the
                        // printer but has been canceled, not removed.
                        Assert.Equal("7", jobs.Elements("value").Single(job => job.Element("job-id").Value == "419").Element("job-state").Value);
                    }
                }
            }
        }

        [Fact]
        public async Task AClosedWindowsJobQueueTabIsLeftAloneWhenTheJobsArrive()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            using (JobTrackingTests.PrinterOfOffice())
            {
                IPrinterExtensionContext office = JobTrackingTests.Office(host);
                RecordingPresentationProvider presentation = new RecordingPresentationProvider { TakesTiles = true };
                using (JTDataModelManager model = JobTrackingTests.NewModel(office, -1))
                {
                    model.Initialize();
                    UIServices uiServices = OpenWindow(model, office, presentation, "status-job-queue-tab");
                    using (BidiUtility bidi = uiServices.GetBidiUtility())
                    {
                        // Deleting the main window's container before any data arrives disposes
                        // its molecules, so the later queue event has no tab molecule left to
                        // enable the tab.
                        uiServices.DeleteMoleculeContainer("device-status-main-window");
                        TaskCompletionSource<bool> listed = new TaskCompletionSource<bool>();
                        bidi.JobQueueDataChanged += (sender, e) => listed.TrySetResult(true);
                        model.ReadyToUseDataModel();
                        // The event still fires on BidiUtility even though the window is gone.
                        Assert.Same(listed.Task, await Task.WhenAny(listed.Task, Task.Delay(30000)));

                        // The disposed tab molecule no longer listens: its tab stays as it was left.
                        Assert.False(presentation.TabItems.Single(tab => tab.ContainerId == "status-job-queue-tab").IsEnabled);
                    }
                }
            }
        }

        [Fact]
        public void HelpOnEachTabIsThatTabsPage()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                IPrinterExtensionContext office = JobTrackingTests.Office(host);
                using (JTDataModelManager model = JobTrackingTests.NewModel(office, -1))
                {
                    model.Initialize();
                    // Each tab gets a fresh window and presentation on the same initialized model.
                    foreach (string sTab in new[] { "status-device-tab", "status-job-queue-tab", "status-notifications-tab" })
                    {
                        UIServices uiServices = OpenWindow(model, office, new RecordingPresentationProvider { TakesTiles = true }, sTab);
                        // Disposes the BidiUtility of this iteration's window without needing a
                        // variable for it.
                        using (uiServices.GetBidiUtility())
                        {
                            // The window's Help (JTUIManager.OnHelp, LAUNCH_HELP): HelpLauncher opens
                            // the help page of the current help context, which the shown tab set
                            // (Mono's Process.Start opens no browser for its URL).
                            Assert.Equal(sTab, uiServices.GetUIBuilder().GetDataForContainer(uiServices.GetContextTracker().GetCurrentHelpContext()).HelpId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The window of a launch opening on a tab, on the initialized model: the services, main
        /// window and activation of JTUIManager.Initialize (a WPF class), the tiles taken as WPF
        /// takes them.
        /// </summary>
        private static UIServices OpenWindow(JTDataModelManager model, IPrinterExtensionContext office, RecordingPresentationProvider presentation, string sTab)
        {
            // The caller's presentation is passed in so that tests can inspect the tiles and tabs
            // it records.
            UIServices uiServices = new UIServices(new MoleculeContainerManager(), presentation, model.GetFeatureManagerProvider(), model.GetTransactionServices(), office.DriverProperties, office.Queue);
            uiServices.SetActionCenter(new ActionCenter(uiServices));
            uiServices.SetStringRequestManager(new StringRequestManager(model.GetStringOverrideUtility(), model.GetFeatureManagerProvider()));
            ContextTracker contextTracker = new ContextTracker();
            // The tab is set on the context tracker before the UI is built.
            // HelpOnEachTabIsThatTabsPage expects this tab to be the current help context
            // afterwards.
            contextTracker.SetCurrentTabId(sTab);
            uiServices.SetContextTracker(contextTracker);
            uiServices.SetProductDataUtility(model.GetProductDataUtility());
            // The state manager is needed by the device tab test, which drives hidden states
            // through GetStateManager.
            uiServices.SetStateManager(new VoyagerStateManager(model, model.GetFeatureManagerProvider()));
            // BidiUtility is built after the other services are registered on uiServices. Callers
            // take it back with GetBidiUtility and dispose it.
            uiServices.SetBidiUtility(new BidiUtility(uiServices, model));
            uiServices.SetUIBuilder(new XmlUIBuilder(ProgramUIDataWithoutOptions(), uiServices));
            // Activation has to come before the presentation receives the tile container, as in
            // the window's own start-up.
            MoleculeContainer mainContainer = uiServices.GetUIBuilder().BuildUI("device-status-main-window");
            mainContainer.Activate(false);
            presentation.SetMainWindowContents(mainContainer.TileContainer);
            return uiServices;
        }

        /// <summary>
        /// JTUIData.xml as the program carries it, its option molecules (WPF types) left out.
        /// </summary>
        private static Stream ProgramUIDataWithoutOptions()
        {
            // The program's compiled XAML resources live in the resource set named after the
            // assembly with a ".g" suffix, keyed by lowercase file names.
            System.Reflection.Assembly program = typeof(JTDataModelManager).Assembly;
            XDocument uiData = XDocument.Load(new ResourceManager(program.GetName().Name + ".g", program).GetStream("jtuidata.xml"));
            // Each option-molecule-data element's parent (the whole molecule) is removed from the
            // document, not only the data element.
            uiData.Descendants("option-molecule-data").Select(data => data.Parent).Remove();
            MemoryStream stream = new MemoryStream();
            uiData.Save(stream);
            // Save leaves the stream at its end, so it is rewound before XmlUIBuilder reads it.
            stream.Position = 0;
            return stream;
        }
    }
}
