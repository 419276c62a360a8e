using System;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;
using System.Runtime.InteropServices;
using Microsoft.Samples.Printing.PrinterExtension;
using System.Xml.Linq;
using Microsoft.Win32;


namespace CalvaRel
{
    /// <summary>
    /// Entry point. It applies any ngen request first, then takes one lock per request type, so
    /// that at most one instance does each kind of work while duplicate launches only set a shared
    /// event and exit.
    /// </summary>
    class Program
    {
        static BiDiDataWriter _app = null;

        static int Main(string[] args)
        {
            Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.PromptToAttachDebuggerForNonInteractiveProcesses();
            CoreInterop.VoyagerRuntimeConfigurationClr.InjectLowLevelFacilitiesIntoDependentComponents();

            string sModel = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(PackageFolderName), true).Cast<PackageFolderName>().Single().Name;
            AutoConfigLogger oAutoConfigLogger = new AutoConfigLogger(sModel);

            int iExitCode = 0;

            string sInvocationInfo;
            // Item1 is the mode to run and Item2 is the ngen action. Both can be set by one
            // command line; for example, "-IN -c" builds the native images and then handles new or
            // changed printers.
            Tuple<ExecutionModeEnum, NgenRequestEnum> executionModeInfo = ParseCommandLineArguments(args, out sInvocationInfo);
            ExecutionModeEnum eExecutionMode = executionModeInfo.Item1;
            NgenRequestEnum eNgenRequest = executionModeInfo.Item2;

            if (eNgenRequest != NgenRequestEnum.NgenNotRequested)
            {
                if (eNgenRequest == NgenRequestEnum.InstallNgenAllDesktopApps)
                {
                    oAutoConfigLogger.Instance.LogMessage("Processing request to (install) NGEN the desktop applications [" + sInvocationInfo + "].");
                    NgenServices.ExecuteNgenForDesktopApps(oAutoConfigLogger.Instance);
                    oAutoConfigLogger.Instance.LogMessage("Done with install NGEN. Processing additional requests, if any,...");
                }
                else if (eNgenRequest == NgenRequestEnum.UninstallOrRemoveNativeImages)
                {
                    oAutoConfigLogger.Instance.LogMessage("Processing request to uninstall/remove NGEN-generated native images for the desktop applications [" + sInvocationInfo + "].");
                    NgenServices.RemoveNgenImagesForDesktopApps(oAutoConfigLogger.Instance);
                    oAutoConfigLogger.Instance.LogMessage("Done with uninstall NGEN. Processing additional requests, if any,...");
                }

                // Ngen-only runs return 1 here, which this program treats as its success code
                // throughout, not as a failure.
                if (eExecutionMode == ExecutionModeEnum.NgenOnly)
                {
                    oAutoConfigLogger.Instance.LogMessage("Done...exiting.");
                    oAutoConfigLogger.Instance.LogMessage(" ");

                    // We've already performed an NGEN-related request, and we're asked to do nothing else.  We're done.
                    return 1;    // 1 = Successful Exit Code
                }
            }

            if (eExecutionMode == ExecutionModeEnum.XmlConfigForSpecificUser || eExecutionMode == ExecutionModeEnum.WarmupDesktopPrintExperience)
            {
                // NOTE: Do not multiplex these requests, as this instance is running in the context of a specific user (e.g., it could have an impact on other users).

                if (eExecutionMode == ExecutionModeEnum.XmlConfigForSpecificUser)
                {
                    // The user-specific objects carry no Global prefix, so they live in the
                    // session namespace. Adding the account name keeps each user's queue apart.
                    string sThisUserContext = WindowsIdentity.GetCurrent().Name;   // SYSTEM (when initiated from install); otherwise, this user.
                    string mutexXmlConfigForThisUserRequestEvent = "{1022EA9B-CC2A-420F-8F3C-E2D5ABAC7086} " + sModel + " " + sThisUserContext;
                    mutexXmlConfigForThisUserRequestEvent = mutexXmlConfigForThisUserRequestEvent.Replace('\\', '_');
                    // The event is created signaled, so the first owner's loop below runs at least
                    // once. Opening an event that already exists leaves its current state
                    // unchanged.
                    EventWaitHandle hRequestXmlConfigForThisUser = new EventWaitHandle(true, EventResetMode.AutoReset, mutexXmlConfigForThisUserRequestEvent);   // Shared Event to request instance to config for user.

                    string mutexProcessingXmlConfigForThisUserSignal = "{51364CA9-8E2C-4C10-9BE2-0BF33340DF48} " + sModel + " " + sThisUserContext;
                    mutexProcessingXmlConfigForThisUserSignal = mutexProcessingXmlConfigForThisUserSignal.Replace('\\', '_');
                    using (Mutex hOnlyOneParticularUserMutexBitDoor = new Mutex(false, mutexProcessingXmlConfigForThisUserSignal))
                    {
                        bool lGrabbedThisUserMutex = false;
                        try
                        {
                            // A zero timeout makes this a try-lock: the call returns at once,
                            // whether or not the lock was taken.
                            lGrabbedThisUserMutex = hOnlyOneParticularUserMutexBitDoor.WaitOne(0, false);
                        }
                        catch (System.Threading.AbandonedMutexException e)
                        {
                            // An abandoned mutex is still acquired by this thread, so it is
                            // treated as owned, and the finally block releases it.
                            System.Console.WriteLine(e.Message);
                            oAutoConfigLogger.Instance.LogMessage(e.Message);
                            lGrabbedThisUserMutex = true;
                        }

                        if (!lGrabbedThisUserMutex)
                        {
                            try
                            {
                                System.Console.WriteLine("#Redundant# An instance is already running to process XML Configuration for a specific user (" + sThisUserContext + ")...Queuing request and exiting extra instance [" + sInvocationInfo + "].");
                                oAutoConfigLogger.Instance.LogMessage("#Redundant# An instance is already running to process XML Configuration for a specific user (" + sThisUserContext + ")...Queuing request and exiting extra instance [" + sInvocationInfo + "].");
                                // Setting the auto-reset event records a single pending request.
                                // Any number of duplicates that arrive during one run fold into
                                // one more pass by the owner.
                                hRequestXmlConfigForThisUser.Set();
                            }
                            catch (Exception e)
                            {
                                oAutoConfigLogger.Instance.LogMessage("==== Exception! While queuing request to process XML Configuration for a specific user (" + sThisUserContext + ") [" + sInvocationInfo + "]: " + e.Message);
                            }
                            return 1;  // An instance is already running to process XML Config for this user...don't multiplex requests.
                        }

                        try
                        {
                            _app = new BiDiDataWriter();

                            // Run as long as newer requests continue to come in and/or amongst instance(s) that were redundant (and avoided processing), complete the pending requests as well.
                            int iTimesThisInstanceWasExecuting = 1; // First time.
                            // Each WaitOne(0) takes the pending signal and resets it. The loop
                            // ends on the first check that finds no request queued during the
                            // previous pass.
                            while (hRequestXmlConfigForThisUser.WaitOne(0))
                            {
                                if (iTimesThisInstanceWasExecuting > 1)
                                {
                                    // Masking events...
                                    oAutoConfigLogger.Instance.LogMessage("Processing queued request to process XML Configuration for a specific user (" + sThisUserContext + ") [" + sInvocationInfo + "].");
                                }
                                else
                                {
                                    oAutoConfigLogger.Instance.LogMessage("Processing request to process XML Configuration for a specific user (" + sThisUserContext + ") [" + sInvocationInfo + "].");
                                }
                                // Only the result of the last pass becomes the exit code.
                                iExitCode = _app.RunXmlConfigChange();  // Only do changed printers (i.e., skip the user prefs, configure desktop apps, default printer settings, etc.).
                                ++iTimesThisInstanceWasExecuting;
                            }

                            oAutoConfigLogger.Instance.LogMessage("Done...exiting.");
                            oAutoConfigLogger.Instance.LogMessage(" ");
                        }
                        catch (Exception e)
                        {
                            oAutoConfigLogger.Instance.LogMessage("==== Exception! While processing XML Configuration for a specific user (" + sThisUserContext + ") [" + sInvocationInfo + "]: " + e.Message);
                        }
                        finally
                        {
                            // Reached only after the mutex was taken, because the branch that did
                            // not take it has already returned.
                            hOnlyOneParticularUserMutexBitDoor.ReleaseMutex();
                        }
                    }
                }
                else if (eExecutionMode == ExecutionModeEnum.WarmupDesktopPrintExperience)
                {
                    // We use DPEs install folder as a differentiator over multiple versions of the driver installed on a machine across a version upgrade.
                    // Installer guarantees that DPEs and this app will be installed together and uninstalled together so little chance of mixing versions.
                    // The exception is the first install in the entire-machine-at-once case, but we uninstall this writer at the end of that process, so
                    // occurrences across versions should still be totallyed up independently (eg. this version's installation of V4 package co-exists adjacent to previous patch/point version's V4 package co-existing with the original installation of the V4 package).
                    string strFolderDifferentiator = Path.GetFileName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).ToLower();
                    int iExitStatus = 0;

                    string warmupMutexId = @"Global\{F8C2CE95-7EFB-4C64-94CD-996C53DBF8F8}" + strFolderDifferentiator;
                    using (Mutex warmupOnlyOneAtATimeMutex = new Mutex(false, warmupMutexId))
                    {
                        bool partialScanInProgress = false;
                        try
                        {
                            // In this branch the flag means the mutex is owned. It is passed by
                            // reference so the spawn step can clear it when it releases the mutex
                            // early.
                            partialScanInProgress = warmupOnlyOneAtATimeMutex.WaitOne(0, false);
                        }
                        catch (System.Threading.AbandonedMutexException e)
                        {
                            System.Console.WriteLine(e.Message);
                            oAutoConfigLogger.Instance.LogMessage("==== Exception! Caught AbandonedMutexException while attempting to detect another warmup instance!" + e.Message);
                            // An abandoned mutex is still acquired by this thread, so it is
                            // treated as owned, and the finally block releases it.
                            partialScanInProgress = true;
                        }

                        // If we succeeded to grab the mutex, we'll be the owner of warmup.
                        if (partialScanInProgress == true)
                        {
                            try
                            {
                                oAutoConfigLogger.Instance.LogMessage("Processing request to warmup the Desktop Print Experience app [" + sInvocationInfo + "].");

                                DesktopWarmupServices warmupService = new DesktopWarmupServices(oAutoConfigLogger);
                                bool wasWarmedUpSuccessfully = warmupService.WarmupDesktopAppForTheCurrentlyLoggedInUser(warmupOnlyOneAtATimeMutex, ref partialScanInProgress);
                                // 1 means warmed up and 0 means failed or skipped, which is the
                                // reverse of the usual process exit convention.
                                iExitStatus = wasWarmedUpSuccessfully ? 1 : 0;

                                oAutoConfigLogger.Instance.LogMessage("{0}. Done...exiting.", wasWarmedUpSuccessfully ? "Successfully warmed up a printer" : "Failed to warmup a printer");
                                oAutoConfigLogger.Instance.LogMessage(" ");
                            }
                            catch (Exception e)
                            {
                                oAutoConfigLogger.Instance.LogMessage("==== Exception! While processing request to warmup the Desktop Print Experience app [" + sInvocationInfo + "]: " + e.Message);
                            }
                            finally
                            {
                                // Release when done.
                                if (partialScanInProgress == true)
                                {
                                    warmupOnlyOneAtATimeMutex.ReleaseMutex();
                                    partialScanInProgress = false;
                                }
                            }
                        }
                        else
                        {
                            oAutoConfigLogger.Instance.LogMessage("Another warmup instance/request is running. Skipping request to warmup the Desktop Print Experience app [" + sInvocationInfo + "].");
                            // Another instance is already warming up, so this one skipping counts
                            // as success.
                            iExitStatus = 1;
                        }
                    }
                    return iExitStatus;
                }
                else
                {
                    oAutoConfigLogger.Instance.LogMessage("No other requests to process...exiting.");
                    oAutoConfigLogger.Instance.LogMessage(" ");
                    return 1;
                }
            }
            else
            {
                // Could be multiple instances of our configuration writer running at given time (spawned from various events [printer added/changed/time refresh]), so need to let only one single instance execute, and additional requests can be merged together in subsequent processing.

                // Many events can set this shared Event object, but all instances of this process should wait on mutex/lock, and when mutex is grabbed [which is allowed one at a time], do check to see if we're still supposed to continue executing (our request event was waiting), but only if event was set when we weren't processing.
                string mutexNewOrChangedRequestEvent = @"Global\{EDBA6A5F-3721-4114-BDC7-0C7C2501496B}"+ sModel;
                string mutexExpressNewOrChangedRequestEvent = @"Global\{6EA34C9A-F7BF-40D4-85DC-92A701EA80E6}"+ sModel;
                string mutexSingleScanInProgressSignal = @"Global\{FB16A1FF-1C3A-4BDD-9179-0B8F41CB8A90}"+ sModel;
                string mutexExpressSingleScanInProgressSignal = @"Global\{2FF1C268-02F1-4C83-A720-24D2147D2F12}"+ sModel;

                // The events are created signaled, so a fresh owner always makes at least one
                // pass. The Global prefix lets instances from every session share the same
                // objects.
                EventWaitHandle hRequestConfigUpdateForNewOrChangedPrinters = new EventWaitHandle(true, EventResetMode.AutoReset, mutexNewOrChangedRequestEvent);   // Shared Event to request candidacy for fresh driver usage for newly discovered or changed printers.
                EventWaitHandle hRequestConfigUpdateForExpressNewOrChangedPrinters = new EventWaitHandle(true, EventResetMode.AutoReset, mutexExpressNewOrChangedRequestEvent);   // Shared Event to request candidacy for fresh driver usage for newly discovered or changed printers.

                // Request to run restricted to intermittent refresh that doesn't take as long to execute as a full scan (which processes new, changed, or deleted printers).
                string mutexRemainingPrinterRequestEvent = @"Global\{68D8252B-CE58-4524-AC6E-8BA3C6D52B99}"+ sModel;
                string mutexPartialScanInProgressSignal = @"Global\{6EBB4578-517F-4B0D-ADDC-5D53BEE9C575}"+ sModel;
                EventWaitHandle hRequestConfigUpdateForRemainingPrinters = new EventWaitHandle(true, EventResetMode.AutoReset, mutexRemainingPrinterRequestEvent);  // Shared Event to request candidacy for fresh driver usage for all printers (new, changed, and existing: to catch missed changes and events, ensure freshest driver for all, and anything new we haven't see via print queue events).

                // Only one more than on in our multi-thread/process scenario can execute, and it will ask subsequent instances to wait for the finish of a given scan before the next instance takes over while the events were set in the interim only to process before quitting after one bit of processing.
                if (eExecutionMode == ExecutionModeEnum.NewOrChangedPrinters)
                {
                    // This mode follows the same pattern as the other scan modes: try-lock,
                    // otherwise queue one request and exit; the owner loops while requests remain.
                    using (Mutex hOnlyOneAtATimeMutexBitDoor = new Mutex(false, mutexSingleScanInProgressSignal))
                    {
                        bool lGrabbedMutex = false;
                        try
                        {
                            lGrabbedMutex = hOnlyOneAtATimeMutexBitDoor.WaitOne(0, false);
                        }
                        catch (System.Threading.AbandonedMutexException e)
                        {
                            System.Console.WriteLine(e.Message);
                            oAutoConfigLogger.Instance.LogMessage(e.Message);
                            // An abandoned mutex is owned by the caller, so processing goes ahead
                            // and the mutex is released in the finally block.
                            lGrabbedMutex = true;
                        }

                        if (!lGrabbedMutex)
                        {
                            try
                            {
                                System.Console.WriteLine("#Redundant Writer for NewOrChanged# An instance is already running to process new/changed printers...Queuing request and exiting extra instance [" + sInvocationInfo + "].");
                                oAutoConfigLogger.Instance.LogMessage("#Redundant Writer for NewOrChanged# An instance is already running to process new/changed printers...Queuing request and exiting extra instance [" + sInvocationInfo + "].");
                                hRequestConfigUpdateForNewOrChangedPrinters.Set();   // We were already running when we got this request, so queue the request for our running instance to take care of after what it's already working on.
                            }
                            catch (Exception e)
                            {
                                oAutoConfigLogger.Instance.LogMessage("==== Exception! While queuing request for new/changed printers [" + sInvocationInfo + "]: " + e.Message);
                            }
                            return 1;  // An instance is already running to process config update for newly discovered or changed printers...so this instance has nothing to process.
                        }

                        // Only one process/race check can exist through.  This scenario should allow us a queue-1 for new requests that arrive under this worker while it's executing.

                        try
                        {
                            _app = new BiDiDataWriter();

                            // Run as long as newer requests continue to come in and/or amongst instance(s) that were redundant (and avoided processing), complete the pending requests as well.
                            int iTimesThisInstanceWasExecuting = 1; // First time.
                            while (hRequestConfigUpdateForNewOrChangedPrinters.WaitOne(0))
                            {
                                if (iTimesThisInstanceWasExecuting > 1)
                                {
                                    // Masking events...
                                    oAutoConfigLogger.Instance.LogMessage("Processing queued write request from new/changed event [" + sInvocationInfo + "].");
                                }
                                else
                                {
                                    oAutoConfigLogger.Instance.LogMessage("Processing write request for new/changed event [" + sInvocationInfo + "].");
                                }

                                // The pass count tells Run whether this is the first pass or a
                                // queued one.
                                iExitCode = _app.Run(eExecutionMode, iTimesThisInstanceWasExecuting);
                                ++iTimesThisInstanceWasExecuting;
                            }

                            oAutoConfigLogger.Instance.LogMessage("Done...exiting.");
                            oAutoConfigLogger.Instance.LogMessage(" ");
                        }
                        catch (Exception e)
                        {
                            oAutoConfigLogger.Instance.LogMessage("==== Exception! While processing new/changed printers [" + sInvocationInfo + "]: " + e.Message);
                        }
                        finally
                        {
                            hOnlyOneAtATimeMutexBitDoor.ReleaseMutex();
                        }
                    }
                }
                else if (eExecutionMode == ExecutionModeEnum.ExpressNewOrChangedPrinters)
                {
                    using (Mutex hOnlyOneAtATimeMutexBitDoor = new Mutex(false, mutexExpressSingleScanInProgressSignal))
                    {
                        bool lGrabbedMutex = false;
                        try
                        {
                            lGrabbedMutex = hOnlyOneAtATimeMutexBitDoor.WaitOne(0, false);
                        }
                        catch (System.Threading.AbandonedMutexException e)
                        {
                            System.Console.WriteLine(e.Message);
                            oAutoConfigLogger.Instance.LogMessage(e.Message);
                            lGrabbedMutex = true;
                        }

                        if (!lGrabbedMutex)
                        {
                            try
                            {
                                System.Console.WriteLine("#Redundant Writer ExpressNewOrChanged# An instance is already running to express process new/changed printers...Queuing request and exiting extra instance [" + sInvocationInfo + "].");
                                oAutoConfigLogger.Instance.LogMessage("#Redundant Writer ExpressNewOrChanged# An instance is already running to express process new/changed printers...Queuing request and exiting extra instance [" + sInvocationInfo + "].");
                                hRequestConfigUpdateForExpressNewOrChangedPrinters.Set();   // We were already running when we got this request, so queue the request for our running instance to take care of after what it's already working on.
                            }
                            catch (Exception e)
                            {
                                oAutoConfigLogger.Instance.LogMessage("==== Exception! While queuing request for ExpressNewOrChanged printers [" + sInvocationInfo + "]: " + e.Message);
                            }
                            return 1;  // An instance is already running to process config update for newly discovered or changed printers...so this instance has nothing to process.
                        }

                        // Only one process/race check can exist through.  This scenario should allow us a queue-1 for new requests that arrive under this worker while it's executing.

                        try
                        {
                            _app = new BiDiDataWriter();

                            // Run as long as newer requests continue to come in and/or amongst instance(s) that were redundant (and avoided processing), complete the pending requests as well.
                            int iTimesThisInstanceWasExecuting = 1; // First time.
                            while (hRequestConfigUpdateForExpressNewOrChangedPrinters.WaitOne(0))
                            {
                                if (iTimesThisInstanceWasExecuting > 1)
                                {
                                    // Masking events...
                                    oAutoConfigLogger.Instance.LogMessage("Processing queued write request from ExpressNewOrChanged event [" + sInvocationInfo + "].");
                                }
                                else
                                {
                                    oAutoConfigLogger.Instance.LogMessage("Processing write request for ExpressNewOrChanged event [" + sInvocationInfo + "].");
                                }

                                iExitCode = _app.Run(eExecutionMode, iTimesThisInstanceWasExecuting);
                                ++iTimesThisInstanceWasExecuting;
                            }

                            oAutoConfigLogger.Instance.LogMessage("ExpressNewOrChanged done...exiting.");
                            oAutoConfigLogger.Instance.LogMessage(" ");
                        }
                        catch (Exception e)
                        {
                            oAutoConfigLogger.Instance.LogMessage("==== Exception! While processing ExpressNewOrChanged printers [" + sInvocationInfo + "]: " + e.Message);
                        }
                        finally
                        {
                            hOnlyOneAtATimeMutexBitDoor.ReleaseMutex();
                        }
                    }
                }
                else if (eExecutionMode == ExecutionModeEnum.RefreshAllPrinters)
                {
                    using (Mutex hOnlyOneAtATimeMutexBitDoor = new Mutex(false, mutexPartialScanInProgressSignal))
                    {
                        bool lGrabbedMutex = false;
                        try
                        {
                            // As in the other two scan modes, an abandoned mutex is owned by the
                            // caller, so processing goes ahead and the finally block releases it.
                            lGrabbedMutex = hOnlyOneAtATimeMutexBitDoor.WaitOne(0, false);
                        }
                        catch (System.Threading.AbandonedMutexException e)
                        {
                            System.Console.WriteLine(e.Message);
                            oAutoConfigLogger.Instance.LogMessage(e.Message);
                            lGrabbedMutex = true;
                        }

                        if (!lGrabbedMutex)
                        {
                            try
                            {
                                System.Console.WriteLine("#Redundant Writer for Refresh# An instance is already running to process timed refresh...Queuing request and exiting extra instance [" + sInvocationInfo + "].");
                                oAutoConfigLogger.Instance.LogMessage("#Redundant Writer for Refresh# An instance is already running to process timed refresh...Queuing request and exiting extra instance [" + sInvocationInfo + "].");
                                hRequestConfigUpdateForRemainingPrinters.Set();   // We were already running when we got this request, so queue the request for our running instance to take care of after what it's already working on.
                            }
                            catch (Exception e)
                            {
                                oAutoConfigLogger.Instance.LogMessage("==== Exception! While queuing request for timed refresh [" + sInvocationInfo + "]: " + e.Message);
                            }
                            return 1;  // An instance is already running to process config update for newly discovered or changed printers...so this instance has nothing to process.
                        }

                        // Only one process/race check can exist through.  This scenario should allow us a queue-1 for new requests that arrive under this worker while it's executing.
                        try
                        {
                            _app = new BiDiDataWriter();

                            // Run as long as newer requests continue to come in and/or amongst instance(s) that were redundant (and avoided processing), complete the pending requests as well.
                            int iTimesThisInstanceWasExecuting = 1; // First time.
                            while (hRequestConfigUpdateForRemainingPrinters.WaitOne(0))
                            {
                                if (iTimesThisInstanceWasExecuting > 1)
                                {
                                    // Masking events...
                                    oAutoConfigLogger.Instance.LogMessage("Processing queued write request from timed refresh event [" + sInvocationInfo + "].");
                                }
                                else
                                {
                                    oAutoConfigLogger.Instance.LogMessage("Processing write request for timed refresh event [" + sInvocationInfo + "].");
                                }

                                iExitCode = _app.Run(eExecutionMode, iTimesThisInstanceWasExecuting);
                                ++iTimesThisInstanceWasExecuting;
                            }

                            oAutoConfigLogger.Instance.LogMessage("Done...exiting.");
                            oAutoConfigLogger.Instance.LogMessage(" ");
                        }
                        catch (Exception e)
                        {
                            oAutoConfigLogger.Instance.LogMessage("==== Exception! While processing timed refresh [" + sInvocationInfo + "]: " + e.Message);
                        }
                        finally
                        {
                            hOnlyOneAtATimeMutexBitDoor.ReleaseMutex();
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }

            return iExitCode;
        }

        /// <summary>
        /// Arguments are matched case-insensitively with either "/" or "-". The last mode switch
        /// given wins, and the ngen switches are kept separately.
        /// </summary>
        public static Tuple<ExecutionModeEnum, NgenRequestEnum> ParseCommandLineArguments(string[] args, out string sInvocationInfo)
        {
            ExecutionModeEnum eExecutionMode = ExecutionModeEnum.NgenOnly;  // Fall-through / nothing-ish looking.
            NgenRequestEnum eNgenRequest = NgenRequestEnum.NgenNotRequested;

            sInvocationInfo = "";
            if (args.Count() >= 1)
            {
                for (int i = 0; i < args.Count(); ++i)
                {
                    string sArg = args[i].ToLowerInvariant();

                    if (sArg == "/c" || sArg == "-c")
                    {
                        eExecutionMode = ExecutionModeEnum.NewOrChangedPrinters;  // If we get another request further down below, this request will be overwritten (and thus: ignored).

                        if (sInvocationInfo.Length > 0)
                        {
                            sInvocationInfo += " ";
                        }
                        sInvocationInfo += "-c";   // For CONNECTED
                    }
                    // This is a new if chain, not part of the "-c" chain above, so "-c" is handled
                    // by the first test alone, and "-e", "-u", "-i" and the others are tested
                    // here.
                    if (sArg == "/e" || sArg == "-e")
                    {
                        eExecutionMode = ExecutionModeEnum.ExpressNewOrChangedPrinters;  // If we get another request further down below, this request will be overwritten (and thus: ignored).

                        if (sInvocationInfo.Length > 0)
                        {
                            sInvocationInfo += " ";
                        }
                        sInvocationInfo += "-e";   // For CONNECTED EXPRESS
                    }
                    else if (sArg == "/u" || sArg == "-u")
                    {
                        eExecutionMode = ExecutionModeEnum.XmlConfigForSpecificUser;  // If we get another request further down below, this request will be overwritten (and thus: ignored).

                        if (sInvocationInfo.Length > 0)
                        {
                            sInvocationInfo += " ";
                        }
                        sInvocationInfo += "-u";   // For USER
                    }
                    else if (sArg == "/i" || sArg == "-i")
                    {
                        // This is really just here for diagnostic use, to help identify instances of the writer in a live installation, so we can also pass/chain a string/GUID from an external source...and then allow our process to identify its cause/associated peer triggerings.
                        ++i;
                        if (i < args.Count())
                        {
                            if (sInvocationInfo.Length > 0)
                            {
                                sInvocationInfo += " ";
                            }
                            sInvocationInfo += args[i];   // Pass-thru incoming ID as a saucy piece of debugging toast.
                        }
                    }
                    else if (sArg == "/in" || sArg == "-in")
                    {
                        eNgenRequest = NgenRequestEnum.InstallNgenAllDesktopApps;

                        if (sInvocationInfo.Length > 0)
                        {
                            sInvocationInfo += " ";
                        }
                        sInvocationInfo += "-IN";   // Install/Add NGEN images
                    }
                    else if (sArg == "/un" || sArg == "-un")
                    {
                        eNgenRequest = NgenRequestEnum.UninstallOrRemoveNativeImages;

                        if (sInvocationInfo.Length > 0)
                        {
                            sInvocationInfo += " ";
                        }
                        sInvocationInfo += "-UN";   // Uninstall/Remove NGEN images
                    }
                    else if (sArg == "/w" || sArg == "-w")
                    {
                        eExecutionMode = ExecutionModeEnum.WarmupDesktopPrintExperience;

                        if (sInvocationInfo.Length > 0)
                        {
                            sInvocationInfo += " ";
                        }
                        sInvocationInfo += "-w";   // Warmup DPE / NGEN image generation
                    }
                }
            }

            // If no switch was recognized, including when there are no arguments, the mode becomes
            // a full refresh. An ngen-only command line keeps NgenOnly.
            if (eExecutionMode == ExecutionModeEnum.NgenOnly  && eNgenRequest == NgenRequestEnum.NgenNotRequested)
            {
                // We're being investigated by a perfmon trace, or some such thing (e.g.: not an install/acquisition event listener path)...
                // Switch back to default/old mode, we aren't supposed to be monitoring for printer changes before now...
                eExecutionMode = ExecutionModeEnum.RefreshAllPrinters;
            }

            return new Tuple<ExecutionModeEnum, NgenRequestEnum> (eExecutionMode, eNgenRequest);
        }

    }
}
