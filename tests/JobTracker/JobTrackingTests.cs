/*
 * These tests run the job tracker's JTDataModelManager against a local IppPrinter server bound to
 * the address stored for the queue "Office". They read the tracked jobs' states and reasons, and
 * the device messages, the first time the model raises the matching event. FirstUpdate sets up the
 * host folder, server and model, registers for the event before calling ReadyToUseDataModel, and
 * waits up to 30 seconds. The last test saves notification settings from one model and reads them
 * back in a second model for the same queue. The class shares the "Printer host" collection, so
 * xUnit runs it serially with other tests in that collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CoreInterop;
using JobTracker;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Stubs.IppPrinter;
using Tests.Utilities;
using Xunit;
using static ObbeNo.DataModelIdsClr;
using static ObbeNo.ObserverEnumsClr;

namespace Tests.JobTracker
{
    /// <summary>
    /// Job-tracking mode: the tracker's data model asks the queue's printer (the IPP printer
    /// stand-in, on a loopback address of this run) for its job list, and the job-status event
    /// shows the tracked jobs' states, read and matched to the JobToTrack list as
    /// JobTrackerApplication.ProcessBidiUpdate reads them, and the user's notification settings
    /// that decide its notices (that class is a WPF Application, which doesn't load here).
    /// </summary>
    [Collection("Printer host")]
    public class JobTrackingTests
    {
        /// <summary>
        /// Same scheme as the IPP client tests but with a 127.1 prefix, so a test class using the
        /// 127.0 scheme in the same process does not bind the same address.
        /// </summary>
        internal static readonly string Host = "127.1." + (Process.GetCurrentProcess().Id / 254 % 256) + "." + (Process.GetCurrentProcess().Id % 254 + 1);

        private static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// One tracked job's state and reasons as read from the data model.
        /// </summary>
        private class TrackedJobState
        {
            public ValueEnum State;
            public List<ValueEnum> Reasons;
        }

        [Fact]
        public async Task TheTrackerSeesItsCompletedHeldPrintingAndAbortedJobsAndNoOther()
        {
            List<JobToTrack> jobsToTrack = new List<JobToTrack> { new JobToTrack("417"), new JobToTrack("418"), new JobToTrack("419"), new JobToTrack("420") };
            // Reads the model only inside the first job-status event.
            Dictionary<string, TrackedJobState> jobs = await FirstUpdate(EventEnum.EE_DEVICE_STATUS_JOB_STATUS_UPDATE, model => ReadTrackedJobs(model, jobsToTrack));

            // Sorting the keys makes the check independent of the dictionary's order. Exactly
            // these four tracked ids appear.
            Assert.Equal(new[] { "417", "418", "419", "420" }, jobs.Keys.OrderBy(k => k));
            Assert.Equal(ValueEnum.V_DEVICE_STATUS_JOB_STATE_COMPLETED, jobs["417"].State);
            Assert.Contains(ValueEnum.V_DEVICE_STATUS_JOB_COMPLETED_SUCCESSFULLY, jobs["417"].Reasons);
            Assert.Equal(ValueEnum.V_DEVICE_STATUS_JOB_STATE_PENDING_HELD, jobs["418"].State);
            // Still printing: one of the states the tracker keeps following.
            Assert.Equal(ValueEnum.V_DEVICE_STATUS_JOB_STATE_UNDETERMINED, jobs["419"].State);
            Assert.Equal(ValueEnum.V_DEVICE_STATUS_ABORTED, jobs["420"].State);
            Assert.Contains(ValueEnum.V_DEVICE_STATUS_JOB_CANCELED_DUE_TO_RESTRICTIONS, jobs["420"].Reasons);
        }

        [Fact]
        public async Task AJobThePrinterStoppedForItsEmptyTonerAndJamIsTheTrackersPausedJob()
        {
            List<JobToTrack> jobsToTrack = new List<JobToTrack> { new JobToTrack("418"), new JobToTrack("421") };
            Dictionary<string, TrackedJobState> jobs = await FirstUpdate(EventEnum.EE_DEVICE_STATUS_JOB_STATUS_UPDATE, model => ReadTrackedJobs(model, jobsToTrack));

            // ProcessBidiUpdate's paused notice: a held job out of ink or toner, or jammed.
            Assert.Equal(ValueEnum.V_DEVICE_STATUS_JOB_STATE_HELD, jobs["421"].State);
            Assert.Contains(ValueEnum.V_DEVICE_STATUS_PRINT_OUT_OF_INK_OR_TONER, jobs["421"].Reasons);
            Assert.Contains(ValueEnum.V_CPSS_DEVICE_STATUS_JAM_PAPER_12_02, jobs["421"].Reasons);
            // The printer's full output tray holds the held job too, which spares it the
            // resources notice.
            Assert.Contains(ValueEnum.V_STATUS_DEVICE_PAPER_DELIVERY_TRAY_1_FULL, jobs["418"].Reasons);
        }

        [Fact]
        public async Task ThePrintersErrorAlertIsTheTrackersDeviceNoticeAndItsWarningIsNot()
        {
            // Only the message with an error severity that is flagged as a failed print is
            // returned. The warning is filtered out.
            Assert.Equal(new[] { "Paper jam in tray 1" }, await FirstUpdate(EventEnum.EE_DEVICE_STATUS_DEVICE_STATUS_UPDATE, FailedPrintMessages));
        }

        [Fact]
        public void TheNotificationSettingsChosenInTheWindowAreTheTrackersNextTime()
        {
            using (PrinterHostFolder host = new PrinterHostFolder())
            {
                IPrinterExtensionContext office = Office(host);
                // The window's model and the tracker's model are built for the same queue, with
                // intervals -1 and 5000 respectively.
                using (JTDataModelManager window = NewModel(office, -1))
                {
                    window.Initialize();
                    window.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_NOTIFY_FOR_COMPLETED_JOBS)).SetCurrentValue(ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_COMPLETE_JOBS_OFF);
                    // OnOk must return true, so the setting change is saved for the next model.
                    Assert.True(window.OnOk());
                }

                using (JTDataModelManager tracker = NewModel(office, 5000))
                {
                    tracker.Initialize();
                    // The tracker's new model reads the completed-jobs notification as off, while
                    // the failed-jobs notification is still on.
                    Assert.Equal(ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_COMPLETE_JOBS_OFF, tracker.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_NOTIFY_FOR_COMPLETED_JOBS)).GetCurrentValue());
                    Assert.Equal(ValueEnum.V_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS_ON, tracker.GetFeatureManagerProvider().GetOptionFeatureManager(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_NOTIFY_FOR_FAILED_JOBS)).GetCurrentValue());
                }
            }
        }

        /// <summary>
        /// What the tracker's model of the queue Office shows when it first raises the event, its
        /// printer being the IPP printer stand-in.
        /// </summary>
        private static async Task<T> FirstUpdate<T>(EventEnum eEvent, Func<JTDataModelManager, T> read)
        {
            // The host folder is created before the server, because PrinterOfOffice writes the
            // server's address into the Office queue's properties.
            using (PrinterHostFolder host = new PrinterHostFolder())
            using (PrinterOfOffice())
            {
                // TrySetResult keeps only the first event's reading. Later events do nothing to
                // the result.
                TaskCompletionSource<T> seen = new TaskCompletionSource<T>();
                using (JTDataModelManager model = NewModel(Office(host), 5000))
                {
                    model.Initialize();
                    // The registration is made before ReadyToUseDataModel, so the first update
                    // cannot arrive before anyone is listening.
                    using (model.RegisterForEvent((e, ePriority) => seen.TrySetResult(read(model)), eEvent, ObserverPriorityEnum.OP_NORMAL))
                    {
                        model.ReadyToUseDataModel();
                        // If no event arrives within 30 seconds, Delay wins and the Same assertion
                        // fails the test.
                        Assert.Same(seen.Task, await Task.WhenAny(seen.Task, Task.Delay(30000)));
                    }
                }
                // The task has completed by this point, so Result returns without blocking.
                return seen.Task.Result;
            }
        }

        /// <summary>
        /// The IPP printer stand-in answering with Data/TrackedJobs.xml, at the address of the
        /// queue Office.
        /// </summary>
        internal static IppPrinter PrinterOfOffice()
        {
            IppPrinter printer = new IppPrinter(Path.Combine(SourceFolder(), "Data", "TrackedJobs.xml"), Host);
            // Stores Host as the Office queue's IP or host name, so the tracker's model asks this
            // server.
            new QueuePropertyBag("Office").ObrefenQueuePropertiesReaderWriter.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData(Host);
            return printer;
        }

        /// <summary>
        /// The queue's context, as the tracker gets it from the printer-extension enumeration.
        /// </summary>
        internal static IPrinterExtensionContext Office(PrinterHostFolder host)
        {
            // The queue file names the driver, and that driver's folder holds the GUID passed to
            // EnableEvents.
            string sDriverName = File.ReadAllText(host.QueueFile("Office", "DriverName")).Trim();
            Guid driverId = new Guid(File.ReadAllText(Path.Combine(host.Root, "Drivers", sDriverName, "PrinterDriverID")).Trim());
            IPrinterExtensionContext office = null;
            PrinterExtensionManager manager = new PrinterExtensionManager();
            // First throws if no queue named "Office" is enumerated.
            manager.OnPrinterQueuesEnumerated += (sender, queues) => office = queues.First(c => c.Queue.Name == "Office");
            manager.EnableEvents(driverId);
            // Holds null unless the enumeration handler has run by the time EnableEvents returns.
            return office;
        }

        internal static JTDataModelManager NewModel(IPrinterExtensionContext office, int iInterval)
        {
            return new JTDataModelManager(office.DriverProperties, office.UserProperties, new QueuePropertyBag(office.Queue), office.Queue, "Office", iInterval);
        }

        private static Dictionary<string, TrackedJobState> ReadTrackedJobs(JTDataModelManager model, List<JobToTrack> jobsToTrack)
        {
            // Walks every job in the print-queue list. Untracked ids are skipped, and a repeated
            // id overwrites the earlier entry.
            Dictionary<string, TrackedJobState> jobs = new Dictionary<string, TrackedJobState>();
            DataModelManagerClr manager = model.GetManagedDataModelManager();
            uint uiJobs;
            using (ListOfValuesRefClr queueRef = manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE)) as ListOfValuesRefClr)
            {
                uiJobs = queueRef.GetNumberOfListOfValuesItems();
            }
            for (uint i = 0; i < uiJobs; i++)
            {
                string sJobId;
                using (StringFeatureRefClr jobIdRef = manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE, i, FeatureEnum.F_DEVICE_STATUS_JOB_ID)) as StringFeatureRefClr)
                {
                    // An unsupported id reads as "", which matches no tracked job.
                    sJobId = jobIdRef.GetCurrentStringValue("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                }
                if (!jobsToTrack.Any(job => job.JobId == sJobId))
                {
                    continue;
                }
                TrackedJobState job = new TrackedJobState();
                using (OptionFeatureRefClr stateRef = manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE, i, FeatureEnum.F_STATUS_JOB_STATE)) as OptionFeatureRefClr)
                {
                    // Missing values default to V_UNDETERMINED for the state and to an empty list
                    // for the reasons.
                    job.State = stateRef.GetCurrentOptionValue(ValueEnum.V_UNDETERMINED, FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                }
                using (ListOfOptionsFeatureRefClr reasonsRef = manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_STATUS_PRINT_QUEUE, i, FeatureEnum.F_STATUS_JOB_STATE_REASONS)) as ListOfOptionsFeatureRefClr)
                {
                    job.Reasons = reasonsRef.GetCurrentListOfOptionsValue(new List<ValueEnum>(), FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF);
                }
                jobs[sJobId] = job;
            }
            return jobs;
        }

        /// <summary>
        /// The device messages the tracker raises a notice for, read as ProcessBidiUpdate reads
        /// them: not informational, and flagged as a failed print.
        /// </summary>
        private static List<string> FailedPrintMessages(JTDataModelManager model)
        {
            // Counts the device-message list, then reads each message's severity, print indicator
            // and text by index.
            List<string> messages = new List<string>();
            DataModelManagerClr manager = model.GetManagedDataModelManager();
            uint uiMessages;
            using (ListOfValuesRefClr messagesRef = manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES)) as ListOfValuesRefClr)
            {
                uiMessages = messagesRef.GetNumberOfListOfValuesItems();
            }
            for (uint i = 0; i < uiMessages; i++)
            {
                using (OptionFeatureRefClr severityRef = manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES, i, FeatureEnum.F_DEVICE_STATUS_MESSAGE_SEVERITY)) as OptionFeatureRefClr)
                using (OptionFeatureRefClr indicatorRef = manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES, i, FeatureEnum.F_DEVICE_STATUS_PRINT_MESSAGE_INDICATOR)) as OptionFeatureRefClr)
                using (StringFeatureRefClr textRef = manager.GetManagedFeatureRef(new FeatureIdentifierClr(FeatureEnum.F_DEVICE_STATUS_MESSAGES, i, FeatureEnum.F_DEVICE_STATUS_HUMAN_READABLE_STRING)) as StringFeatureRefClr)
                {
                    // Keeps a message only if its severity is not informational and its indicator
                    // marks a failed print. Unsupported values read as V_UNDETERMINED, which fails
                    // the second test.
                    if ((severityRef.GetCurrentOptionValue(ValueEnum.V_UNDETERMINED, FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF) != ValueEnum.V_STATUS_DEVICE_MESSAGE_SEVERITY_INFORMATIONAL)
                        && (indicatorRef.GetCurrentOptionValue(ValueEnum.V_UNDETERMINED, FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF) == ValueEnum.V_STATUS_DEVICE_PRINT_MESSAGE_FAILED_ERROR))
                    {
                        messages.Add(textRef.GetCurrentStringValue("", FeatureRefClr.UnsupportedFeatureAssertEnumClr.A_UNSUPPORTED_FEATURE_ASSERT_OFF));
                    }
                }
            }
            return messages;
        }
    }
}
