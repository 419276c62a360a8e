/*
 * Runs CalvaRel's jobs end to end inside a CalvaRelHost that each test creates and disposes in a
 * using block. A test first seeds BiDi responses, registry values, sessions, connections or a
 * configuration file, then calls Run with a switch. It then checks Run's return value against the
 * queue data, registry bytes, log and host text files the run leaves behind. Run is expected to
 * return 2 when both printers get events, 0 when a rerun changes nothing or the warm-up starts
 * nothing, and 1 for the native-image install and uninstall. Those image requests reach Ngen.txt
 * partly in the background, so WaitForLines polls that file before it is read.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static global::ObbeNo.DataModelIdsClr;

namespace Tests.CalvaRel
{
    // The jobs of CalvaRel.exe, started from Main with the switches its callers give it.
    public class CalvaRelJobTests
    {
        /// <summary>
        /// The two queues report different tray counts, and each gets its own installable-options
        /// value. Sales, at 4-trays, takes the configured user id, the secure-print-only value and
        /// a monochrome default. Office, at 2-trays, keeps the text old as its user id and a color
        /// default, so the configuration lands only on the queue whose options it matches.
        /// </summary>
        [Fact]
        public void ChangedPrintersTakeTheDevicesOptionsAndTheConfigurationThatMatchesThem()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                host.AddBiDiResponse("ChangeEvents", "Sales", "4-trays");
                host.AddBiDiResponse("ChangeEvents", "Office", "2-trays");

                // Two change events were queued, one per printer, and Run is expected to return 2.
                Assert.Equal(2, host.Run("-c"));

                Assert.Contains("<installable-input-paper-trays-actual>4-trays<", host.QueueText("Sales", "PrinterData", "InstallableOptions"));
                Assert.Contains("syntax=\"text\">jdoe<", host.QueueText("Sales", "QueueProperties", "ObrefenQueueProperties"));
                Assert.Contains(">secure-print-only-enabled<", host.QueueText("Sales", "QueueProperties", "ObrefenQueueProperties"));
                Assert.Contains("psk:Monochrome", host.DefaultTicket("Sales"));
                Assert.Contains("<installable-input-paper-trays-actual>2-trays<", host.QueueText("Office", "PrinterData", "InstallableOptions"));
                Assert.Contains("syntax=\"text\">old<", host.QueueText("Office", "QueueProperties", "ObrefenQueueProperties"));
                Assert.Contains("psk:Color", host.DefaultTicket("Office"));
            }
        }

        // A configured user id with an accented letter is stored with the queue as written.
        [Fact]
        public void AnAccentedUserIdIsStoredAsConfigured()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                string configuration = Path.Combine(host.Root, "Config", "CommonConfiguration.xml");
                // The edit goes into the host's copy of the configuration before Run reads it;
                // File.WriteAllText without an encoding writes UTF-8.
                File.WriteAllText(configuration, File.ReadAllText(configuration).Replace("jdoe", "Zo\u00eb"));
                host.AddBiDiResponse("ChangeEvents", "Sales", "4-trays");

                host.Run("-c");

                Assert.Contains("syntax=\"text\">Zo\u00eb<", host.QueueText("Sales", "QueueProperties", "ObrefenQueueProperties"));
            }
        }

        /// <summary>
        /// The queues snapshot taken after the first run is the baseline. The same change event is
        /// given again, and the rerun must return 0 and leave the snapshot string identical.
        /// </summary>
        [Fact]
        public void ASecondRunWithTheSameDataChangesNothing()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                host.AddBiDiResponse("ChangeEvents", "Sales", "4-trays");
                host.Run("-c");
                string afterFirstRun = host.QueuesSnapshot();

                host.AddBiDiResponse("ChangeEvents", "Sales", "4-trays");
                Assert.Equal(0, host.Run("-c"));

                Assert.Equal(afterFirstRun, host.QueuesSnapshot());
            }
        }

        [Fact]
        public void AConfigurationWithABadElementIsLoggedAndNotApplied()
        {
            // The host starts from BadElementConfiguration.xml instead of the common one.
            using (CalvaRelHost host = new CalvaRelHost("BadElementConfiguration.xml"))
            {
                host.AddBiDiResponse("ChangeEvents", "Sales", "2-trays");

                host.Run("-c");

                // The parse error must reach the log, and Sales keeps a color default with no
                // ObrefenQueuePrePostConfiguration property, so nothing of a configuration that
                // fails to load reaches the queue.
                Assert.Contains("Encountered <Printer> element when expecting a <Feature> element", host.Log);
                Assert.Contains("psk:Color", host.DefaultTicket("Sales"));
                Assert.DoesNotContain("ObrefenQueuePrePostConfiguration", host.QueueText("Sales", "QueueProperties", "ObrefenQueueProperties"));
            }
        }

        // A user's own default for a configured queue; the configuration file is then made
        // unreadable and put back.
        [Fact]
        public void AConfigurationThatCantBeReadChangesNothingNorDoesPuttingItBack()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                // DevModePerUser under the user's key holds that user's own DevMode per queue.
                string devModes = @"Users\S-1-5-21-1001\Printers\DevModePerUser";
                // Each pass queues one change event per printer and runs -c, so the three passes
                // see the same device data and differ only in the configuration.
                Action run = () => { host.AddBiDiResponse("ChangeEvents", "Sales", "2-trays"); host.AddBiDiResponse("ChangeEvents", "Office", "2-trays"); host.Run("-c"); };
                host.SetRegistryValues(devModes, "Sales", CalvaRelHost.DevMode(CalvaRelHost.ColorTicket));
                run();
                // The user's color DevMode is written again after the first run, so the baseline
                // snapshots hold it whatever that run did.
                host.SetRegistryValues(devModes, "Sales", CalvaRelHost.DevMode(CalvaRelHost.ColorTicket));
                string queues = host.QueuesSnapshot(), registry = host.QueuesSnapshot("Registry");

                // With the unreadable configuration, both the queue snapshot and the Registry
                // snapshot must stay equal to the baseline.
                host.SetConfiguration("BadElementConfiguration.xml");
                run();
                Assert.Contains("Encountered <Printer> element when expecting a <Feature> element", host.Log);
                Assert.Equal(queues, host.QueuesSnapshot());
                Assert.Equal(registry, host.QueuesSnapshot("Registry"));

                // Putting the good configuration back must not rewrite anything either, including
                // the user's own default.
                host.SetConfiguration("CommonConfiguration.xml");
                run();
                Assert.Equal(queues, host.QueuesSnapshot());
                Assert.Equal(registry, host.QueuesSnapshot("Registry"));
            }
        }

        /// <summary>
        /// With no switch, Run takes RefreshEvents responses instead of ChangeEvents and is
        /// expected to return 2 for the two queues.
        /// </summary>
        [Fact]
        public void WithoutASwitchEveryPrinterIsRefreshed()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                host.AddBiDiResponse("RefreshEvents", "Sales", "4-trays");
                host.AddBiDiResponse("RefreshEvents", "Office", "3-trays");

                Assert.Equal(2, host.Run());

                Assert.Contains(">4-trays<", host.QueueText("Sales", "PrinterData", "InstallableOptions"));
                Assert.Contains(">3-trays<", host.QueueText("Office", "PrinterData", "InstallableOptions"));
            }
        }

        [Fact]
        public void ForTheUserTheConfigurationOfEachConnectedPrinterGoesToTheUsersDefaults()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                // The connection is created under CurrentUser. The -u run must write its DevMode,
                // and TicketOf reads the print ticket back out of those bytes.
                host.AddConnection("CurrentUser");

                host.Run("-u");

                Assert.Contains("psk:Monochrome", CalvaRelHost.TicketOf(host.RegistryBytes(@"CurrentUser\Printers\Connections\" + CalvaRelHost.Connection, "DevMode")));
            }
        }

        [Fact]
        public void ConnectionsOfALoggedOnUserAreLeftToTheProgramRestartedAsThatUser()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                // The session makes the user count as logged on, so for that user's connection -c
                // leaves the DevMode color. Instead it records a process started as that user:
                // HOST\ plus the user name, a tab, then a command line with -u -i and an argument
                // ending in the user key.
                host.AddSession("S-1-5-21-1001", "alice");
                host.AddConnection(@"Users\S-1-5-21-1001");

                host.Run("-c");

                string spawned = host.HostText("SpawnedProcesses.txt");
                Assert.StartsWith(@"HOST\alice" + "\t", spawned);
                Assert.Contains(" -u -i \"CalvaRel(", spawned);
                // The recorded line is lowercased before the check, so the case of the user key in
                // it does not matter.
                Assert.Contains("|s-1-5-21-1001\"", spawned.ToLowerInvariant());
                Assert.Contains("psk:Color", CalvaRelHost.TicketOf(host.RegistryBytes(@"Users\S-1-5-21-1001\Printers\Connections\" + CalvaRelHost.Connection, "DevMode")));
            }
        }

        // Mono has no WindowsIdentity.User, which the warm-up needs to find the user's session, so
        // only the warm-up's refusal without a logged-on user can run here.
        [Fact]
        public void WithoutALoggedOnUserTheWarmupStartsNothing()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                // -w must return 0 and log the token failure, and SpawnedProcesses.txt must stay
                // empty.
                Assert.Equal(0, host.Run("-w"));

                Assert.Contains("Failed to get a token to impersonate the currently logged in user", host.Log);
                Assert.Equal("", host.HostText("SpawnedProcesses.txt"));
            }
        }

        [Fact]
        public void InstallMakesNativeImagesOfTheDesktopAppsThePrintExperienceFirst()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                Assert.Equal(1, host.Run("-IN"));

                // Four install requests are expected. Only the first must be for the print
                // experience, so the rest are sorted with ordinal comparison before the names are
                // compared.
                string[] requests = WaitForLines(host, 4);
                Assert.StartsWith("install ", requests[0]);
                Assert.EndsWith("ObrefenPrintExperience.exe", requests[0]);
                Assert.Equal(new[] { "ObrefenDeviceSettings.exe", "ObrefenDeviceStatus.exe", "ObrefenPrintExperience.exe", "ValmeLio.exe" },
                    requests.Select(r => Path.GetFileName(r.Substring("install ".Length))).OrderBy(n => n, StringComparer.Ordinal));
            }
        }

        [Fact]
        public void UninstallRemovesTheNativeImagesOfTheDesktopApps()
        {
            using (CalvaRelHost host = new CalvaRelHost())
            {
                Assert.Equal(1, host.Run("-UN"));

                // Uninstall requests are compared in the order they were written: print
                // experience, device settings, device status, then ValmeLio.
                Assert.Equal(new[] { "ObrefenPrintExperience.exe", "ObrefenDeviceSettings.exe", "ObrefenDeviceStatus.exe", "ValmeLio.exe" },
                    WaitForLines(host, 4).Select(r => Path.GetFileName(r.Substring("uninstall ".Length))));
            }
        }

        // The option names of the device settings, as the payloads hold them.
        [Fact]
        public void TheBookletOutputHoldTrayOffNameIsAnOffValue()
        {
            // The dictionary maps a feature plus the option name used in the payload to a
            // ValueEnum; here the name off for booklettingOutputHoldTray must give VAL_OFF.
            EvvoNor.XmlConfigCpssOptionValueDictionary dictionary = new EvvoNor.XmlConfigCpssOptionValueDictionary();

            Assert.Equal(ValueEnum.VAL_OFF, dictionary.GetEntryByFeatureAndCpssName(FeatureEnum.booklettingOutputHoldTray, "off").Value);
        }

        // The install requests after the first are made in the background: wait for whole lines.
        private static string[] WaitForLines(CalvaRelHost host, int count)
        {
            // Polls Ngen.txt every 100 ms, at most 300 times (about 30 seconds), until it holds
            // count newlines. It then returns whatever lines exist, dropping empty entries from a
            // trailing newline. After a timeout the caller's asserts see a short array instead of
            // an exception.
            for (int i = 0; i < 300 && host.HostText("Ngen.txt").Count(c => c == '\n') < count; ++i)
            {
                Thread.Sleep(100);
            }
            return host.HostText("Ngen.txt").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
