/*
 * Reads the per-printer XML files that a BiDi query leaves in a folder chosen by the execution
 * mode, and auto-configures each local printer queue from them. Each queue is processed under a
 * per-queue inter-process mutex: the printer's reported installable options, model data and IP or
 * host name are compared with the queue property bag, and any differences are written back. The
 * queue's configuration from the common configuration file is then applied to installable options,
 * SNMP community name, device settings, the printer default DevMode and the DevModes stored in
 * every HKEY_USERS hive, with tracker objects recording what was applied so unchanged settings are
 * not reapplied. Run drives one pass over a mode's files and then walks every user's printer
 * connections, respawning the process into a user session when a connection DevMode must be edited
 * in that user's context. RunXmlConfigChange is the per-user entry point that edits connection
 * DevModes directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Printing;
using System.Printing.Interop;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Samples.Printing.PrinterExtension;
using Microsoft.Samples.Printing.PrinterExtension.Types;
using Microsoft.Win32;
using TerminalServices;
using UserTokenServices;
using Obrefen.Printers.Extensions.Common.Utility;
using Obrefen.Printers.ProductInformation;
using VoyagerDesktopUtilities;
using static ObbeNo.DataModelIdsClr;
using EvvoNor;

#pragma warning disable CA1416 // Validate platform compatibility

namespace CalvaRel
{
    /// <summary>
    /// Writes BiDi-derived and XML-configured settings into printer queues, DevModes and user
    /// registry hives. The two private fields are set once in the constructor and used throughout.
    /// The two public string fields are overwritten by every
    /// SetTelemetryAndStoreAppValuesInObrefenQueueProperties call, so after a Run they hold the
    /// values from the last response that reached that step.
    /// </summary>
    class BiDiDataWriter
    {
        /// <summary>
        /// Package folder name taken from the assembly attribute. GetBiDiXmlFolderPath uses it to
        /// pick the data-file folder, and it is also passed to the BiDi utility, the auto-config
        /// data writers and the model-switch sync.
        /// </summary>
        string _sPackageName;
        /// <summary>
        /// Logger built for this package; every log line in the class goes through its Instance.
        /// </summary>
        AutoConfigLogger _AutoConfigLogger;

        /// <summary>
        /// Names of child elements read directly under the root of the BiDi response XML. Both are
        /// joined as "model|id" when telemetry is written.
        /// </summary>
        public const string printerMakeAndModelValue_Name = "printer-make-and-model";
        public const string sysObjId_Name = "sys-obj-id";
        /// <summary>
        /// Both fields start empty and keep the values from the most recent telemetry write. A
        /// missing element casts to null through the explicit XElement-to-string conversion, so
        /// either field can become null after a call.
        /// </summary>
        public string printerMakeAndModel = "";
        public string sysObjId = "";

        /// <summary>
        /// Parameterless callback run while the per-queue mutex is held. The lambdas passed as this
        /// delegate report results only through captured variables, such as the update counter and
        /// the printer handle in LoopAndProcessAllXmlfilesForThisEvent.
        /// </summary>
        private delegate void MutexProtectedCallback();

        /// <summary>
        /// The constructor reads the first PackageFolderName attribute on the executing assembly.
        /// If the assembly carries none, GetCustomAttributes returns an empty array and indexing
        /// element 0 throws, so the object cannot be built.
        /// </summary>
        public BiDiDataWriter()
        {
            _sPackageName = (Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(PackageFolderName), true)[0] as PackageFolderName).Name;
            _AutoConfigLogger = new AutoConfigLogger(_sPackageName);
        }

        /// <summary>
        /// Folder holding the XML data files written by the BiDi query for the given event mode.
        /// </summary>
        /// <param name="eMode"></param>
        /// <returns></returns>
        public string GetBiDiXmlFolderPath(ExecutionModeEnum eMode)
        {
            // Only the three listed modes add a subfolder. Any other enum value leaves the suffix
            // empty, and the path then ends at the package folder itself.
            string orderFolder = "";
            switch (eMode)
            {
                case ExecutionModeEnum.NewOrChangedPrinters:
                    {
                        orderFolder = @"\ChangeEvents";
                        break;
                    }
                case ExecutionModeEnum.ExpressNewOrChangedPrinters:
                    {
                        orderFolder = @"\ExpressChangeEvents";
                        break;
                    }
                case ExecutionModeEnum.RefreshAllPrinters:
                    {
                        orderFolder = @"\RefreshEvents";
                        break;
                    }
            }

            // For example, with the package name "Pkg" and NewOrChangedPrinters, this gives
            // "%ProgramData%\Obrefen\PrinterDriver\V6.0\ObrefenPrinterConfiguration\Pkg\ChangeEvents".
            string sPathRoot = System.Environment.ExpandEnvironmentVariables("%ProgramData%") + "\\Obrefen\\PrinterDriver\\V6.0\\ObrefenPrinterConfiguration\\" + _sPackageName + orderFolder;
            return sPathRoot;
        }

        /// <summary>
        /// Reports whether the named queue is shared. Any exception, including an unknown printer
        /// name, is caught and leaves the result false, so false means either "not shared" or
        /// "could not be checked".
        /// </summary>
        public bool IsPrinterShared(PrintServer printServerOrNull, string printerName)
        {
            bool fIsShared = false;
            try
            {
                PrintServer printServer;
                // With a null argument a new local PrintServer is created for each call. Every
                // caller in this class passes null.
                if (printServerOrNull != null)
                {
                    printServer = printServerOrNull;
                }
                else
                {
                    printServer = new PrintServer();
                }
                PrintQueue printQueue = new PrintQueue(printServer, printerName);
                // The share flag is read from a PrintQueue opened by name on the chosen server.
                // Its constructor is where a bad printer name surfaces as an exception.
                fIsShared = printQueue.IsShared;
            }
            catch (Exception ex)
            {
                // Invalid printer name errors are expected here and are not logged.
                if (Marshal.GetHRForException(ex) != unchecked((int)0x80070709))
                {
                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Checking whether printer is shared (expected for IPP queues): " + ex.Message);
                }
            }
            return fIsShared;
        }

        /// <summary>
        /// Processes the BiDi data files for the given event mode.
        /// </summary>
        /// <param name="eMode"></param>
        /// <param name="iNumTimesCalled"></param>
        /// <returns>Number of printers updated</returns>
        public int Run(ExecutionModeEnum eMode, int iNumTimesCalled)
        {
            // Run works in a fixed order. It lists and orders the data files, purges stale user
            // DevModes for global-print-driver connections, loads the common configuration once,
            // processes every file, and applies configuration to every user's printer connections.
            // It then refreshes CBR caches and finally purges trackers for printers that are gone.
            // If listing the folder fails, none of the later steps run and 0 is returned.
            int iNumPrintersUpdated = 0;

            // Get the list of data files.

            List<string> dataFiles;
            try
            {
                string changeEventsFolderPath = GetBiDiXmlFolderPath(eMode);
                // Directory.GetFiles throws when the mode's folder does not exist. The catch below
                // then logs the error and Run returns 0 before any other step.
                string[] filesInFolder = Directory.GetFiles(changeEventsFolderPath);
                dataFiles = new List<string>();

                // Despite its name, this counts every non-empty file found in the first pass,
                // whatever its extension. That count is what the three mode log lines report as
                // the number of queues.
                int countOfFilesWithNonZeroLengthSkipped = 0;
                // The two passes split the files by size. For a folder listed as a (0 bytes), b
                // (10 bytes), c (5 bytes), the list becomes b, c, a: non-empty files first in
                // listing order, then the empty ones.
                for (int index = 1; index <= 2; index++)
                {
                    foreach (string datafile in filesInFolder)
                    {
                        try
                        {
                            // Two passes so that zero-length files are processed after all the files that have data.

                            if (index == 1)
                            {
                                FileInfo fi = new FileInfo(datafile);
                                if (fi.Length > 0)
                                {
                                    dataFiles.Add(datafile);
                                    ++countOfFilesWithNonZeroLengthSkipped;
                                }
                            }
                            else
                            {
                                FileInfo fi = new FileInfo(datafile);
                                if (fi.Length == 0)
                                {
                                    dataFiles.Add(datafile);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A file whose FileInfo cannot be read, for example one deleted after
                            // the folder was listed, is left out of the list. The remaining files
                            // are still collected.
                            _AutoConfigLogger.Instance.LogMessage("==== Exception! Getting FileInfo for " + datafile + ": " + ex.Message);
                        }
                    }
                }
                if(eMode == ExecutionModeEnum.RefreshAllPrinters)
                {
                    // Refresh mode reverses the two-pass list, so b, c, a becomes a, c, b. Empty
                    // files now come first and each group runs in reverse listing order.
                    dataFiles.Reverse();
                }
                if (eMode == ExecutionModeEnum.NewOrChangedPrinters)
                {
                    _AutoConfigLogger.Instance.LogMessage("Invoked for NewOrChanged event. Processing {0} queue(s).", countOfFilesWithNonZeroLengthSkipped);
                }
                else if (eMode == ExecutionModeEnum.ExpressNewOrChangedPrinters)
                {
                    _AutoConfigLogger.Instance.LogMessage("Invoked for ExpressNewOrChanged event. Processing {0} queue(s).", countOfFilesWithNonZeroLengthSkipped);
                }
                else if (eMode == ExecutionModeEnum.RefreshAllPrinters)
                {
                    _AutoConfigLogger.Instance.LogMessage("Invoked on-demand or for timed refresh. Processing {0} queue(s).", countOfFilesWithNonZeroLengthSkipped);
                }
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage("==== Exception! Getting Data Files: " + ex.Message);
                return 0;
            }

            _AutoConfigLogger.Instance.LogMessage("=== Special step to support the V4 X-GPD: Checking for stale user default settings for printer connections.");
            // This purge runs on every Run in every mode, before any data file is touched. Only a
            // non-empty description returned by the call is logged.
            string strStalePurgeDescription = GlobalPrintDriverModelManager.PurgeStaleUserDefaultDevmodesFromGlobalPrintDriverModelSwitches_ForAllPrinterConnections();
            if (strStalePurgeDescription.Length > 0)
            {
                _AutoConfigLogger.Instance.LogMessage("==== " + strStalePurgeDescription);
            }

            // The common configuration is read once per Run and the same object is handed to every
            // queue processed below, so a file change during a Run is only seen on the next one.
            CommonConfigurationFile oCommonConfigurationFile = GetCommonConfigurationFileAndLogStatus();

            // One CBR cache manager is shared by the whole Run. Each queue may register itself
            // during the loop, and the collected set is acted on after all files and connections
            // have been handled.
            CbrCacheManager cbrCacheManager = new CbrCacheManager(_AutoConfigLogger.Instance);

            List<string> existingLocalV4PrintersForWhichTrackingMustBeRetained;
            // The out list receives the printer name of every .xml file that passed the size
            // check, added before that file's processing starts. A queue whose processing later
            // fails therefore still keeps its tracking data in the purge below.
            iNumPrintersUpdated = LoopAndProcessAllXmlfilesForThisEvent(eMode, dataFiles, oCommonConfigurationFile, cbrCacheManager, out existingLocalV4PrintersForWhichTrackingMustBeRetained);

            // Connection processing for all user hives runs after the local queues, whether or not
            // any data file was found or processed.
            ApplyXmlConfigurationToAllPrinterConnectionsForAllLoggedInUsers();

            // The check runs again here even though the loop already used it to gate registration;
            // the caches are refreshed only on computers where refreshes are allowed.
            if (cbrCacheManager.AreCbrCacheRefreshesAllowedOnThisComputer())
            {
                cbrCacheManager.EnsureCbrCachesAreUpToDateForAllLoggedInUsers();
            }

            // The tracker purge needs three things: this must be the first call, at least one
            // local printer name must have been collected, and the mode must not be the express
            // mode. For example, an empty data folder gives an empty list, so the purge is skipped
            // rather than treating every tracked printer as gone.
            if ((1 == iNumTimesCalled) && (existingLocalV4PrintersForWhichTrackingMustBeRetained.Count > 0) && (eMode != ExecutionModeEnum.ExpressNewOrChangedPrinters))
            {
                PurgeTrackerStatusForNonExistentPrintersForAllUsers(existingLocalV4PrintersForWhichTrackingMustBeRetained);
            }
            else
            {
                _AutoConfigLogger.Instance.LogMessage("Queued request, or called only to process specific printers, so skipping purge of XML Configuration tracking data for all users for any local printers that no longer exist");
            }

            _AutoConfigLogger.Instance.LogMessage("Done processing. {0} printers updated", iNumPrintersUpdated);
            return iNumPrintersUpdated;
        }

        /// <summary>
        /// Processes each listed file in turn and returns a count of printers. A printer is counted
        /// when its BiDi data is newer than both the last attempted and the last successful run
        /// stored for the queue, whether or not any option value actually changed. Per-file
        /// failures are logged and the loop moves on, and each .xml file is deleted after its
        /// attempt.
        /// </summary>
        public int LoopAndProcessAllXmlfilesForThisEvent(ExecutionModeEnum eMode, List<string> dataFiles, CommonConfigurationFile oXmlConfigFile, CbrCacheManager cbrCacheManager, out List<string> existingLocalV4PrintersForWhichTrackingMustBeRetainedOut)
        {
            int numPrintersUpdated = 0;                           // Method output value
            // The out list is created before the loop, so the caller receives an empty list rather
            // than null when no file qualifies.
            existingLocalV4PrintersForWhichTrackingMustBeRetainedOut = new List<string>();      // Inititalized as empty

            // Utility object to handle BiDi requests through ObrefenBidiQuery.
            ObrefenBiDi oBidiUtility = new ObrefenBiDi(_sPackageName);


            // One BiDi utility instance is shared by all files. It parses installed options and
            // queries the printer's IP or host name for each queue.
            _AutoConfigLogger.Instance.LogMessage("Start processing {0} XML data files from ObrefenBidiQuery...", dataFiles.Count());
            foreach (string dataFile in dataFiles)
            {
                // The handle lives outside the callback so the loop can close it after the
                // mutex-protected work, even when that work returns early or throws.
                IntPtr hPrinterAllAccessHandle = IntPtr.Zero;
                try
                {
                    string datafileExtension = Path.GetExtension(dataFile).ToLowerInvariant();
                    // A file without an .xml extension is skipped by continue, which also jumps
                    // past the handle close and the delete below. Such files stay in the folder
                    // and are listed again on every Run.
                    if (datafileExtension != ".xml")
                    {
                        continue;
                    }

                    FileInfo fi = new FileInfo(dataFile);
                    // The limit is 1 × 1024 × 1024 = 1,048,576 bytes. A file of 1,048,577 bytes
                    // raises an ArgumentException that the catch at the end logs as just its
                    // message. The file is still deleted, and its printer name is never added to
                    // the retained list.
                    if (fi.Length > (1 * 1024 * 1024))
                    {
                        string msg = string.Format("WARNING: XML data file, {0}, is {1} bytes. Deleting without processing because the file exceeds the sanity check limit of 1 MB. ", dataFile, fi.Length);
                        throw new ArgumentException(msg);
                    }

                    // The queue name is recovered from the data file's name by the conversion
                    // utility. It is recorded in the out list before any queue access, so the name
                    // is kept even if every later step fails.
                    string sPrinterName = ConversionUtilities.ConvertSafeFileNameToPrinterName(dataFile);
                    existingLocalV4PrintersForWhichTrackingMustBeRetainedOut.Add(sPrinterName);
                    // V4 - Run the Code to read the ObrefenPrinterConfiguration XML file and process into QPB, Registry, and printer driver.
                    ExecuteAsExclusiveWithGpdModelSwitchAndQueueConfigOperationsForThisQueue (sPrinterName, "auto-configuring printer, "+ sPrinterName+" (from dataFile, "+ dataFile+")", () => {

                        // The property bag is disposed when the callback leaves this block,
                        // including through the early return when the printer cannot be opened.
                        using (QueuePropertyBag oQueuePropertyBag = new QueuePropertyBag(sPrinterName))
                        {

                            // The share flag is read once here and used twice: for the
                            // resident-font step and to decide whether an unchanged default
                            // DevMode is rewritten.
                            bool fQueueIsShared = IsPrinterShared(null, sPrinterName);

                            GlobalPrintDriverModelManager oGlobalPrintDriverManager = new GlobalPrintDriverModelManager(sPrinterName, oQueuePropertyBag, _AutoConfigLogger.Instance);

                            ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter = oQueuePropertyBag.ObrefenQueuePropertiesReaderWriter;

                            // This bookkeeping runs for every .xml file, including empty files and
                            // files later found to be stale. It runs before the BiDi data is read.
                            DoPerXmlFileProcessingNotRelatedToBiDiData(sPrinterName, oGlobalPrintDriverManager, oQueuePropertyBag, obrefenQueuePropertiesReaderWriter, fQueueIsShared);
                            // Whether the queue uses the global print driver is read after the
                            // fix-up above, which may have just rewritten the stored flag.
                            bool fIsGlobalPrintDriver = oGlobalPrintDriverManager.IsGlobalPrintDriver();

                            // V3 parity auto-configuration
                            bool fShouldModifyConfigBasedOnBiDiReturn = false;      // Decide this and use it to guide whether to only update telemetry and store-specific data or attempt to auto-configure
                            // These three variables stay null for a zero-length file. The else
                            // branch at the end of this section then builds its own auto-config
                            // data from the property bag.
                            AutoConfigRegData acrd_ForCurrentRun = null;            // Values from latest BiDi return
                            AutoConfigRegData acrdLast = null;
                            XDocument xdocBiDiResponse = null;
                            if (fi.Length > 0)
                            {
                                acrdLast = new AutoConfigRegData();

                                // The previous run's auto-config data comes from the property bag
                                // and is compared with the new file's data. Its last-attempt time
                                // decides staleness and its last-success time gates the option
                                // comparison.
                                acrdLast.ReadFromQueuePropertyBag(oQueuePropertyBag);       // Data captured during prior flow instance

                                // XDocument.Load throws on malformed XML. That exception leaves
                                // the callback, is logged by the mutex wrapper and the outer
                                // catch, and the file is then deleted.
                                xdocBiDiResponse = XDocument.Load(dataFile);

                                acrd_ForCurrentRun = AutoConfigRegData.CreateFromXml(xdocBiDiResponse);

                                // The file counts as new only when its last-attempt time is
                                // strictly later than the stored one. Equal times, for example a
                                // file replayed after being processed once, lead to the skip
                                // message and bookkeeping only.
                                bool fPollingMode = (acrd_ForCurrentRun.LastAttemptedAutoConfigTime > acrdLast.LastAttemptedAutoConfigTime);
                                if (fPollingMode)
                                {
                                    fShouldModifyConfigBasedOnBiDiReturn = true;        // Else skip further processing and do bookkeeping only.
                                }
                                else
                                {
                                    _AutoConfigLogger.Instance.LogMessage("==== Skipping XML file for '{0}' because it is older than the last one processed for this queue.", sPrinterName);
                                }
                            }

                            //
                            // Installable options must be set prior to applying print ticket data.
                            //
                            if (fShouldModifyConfigBasedOnBiDiReturn == true)
                            {
                                // The flag starts true, and only the global-print-driver branch
                                // can clear it. If DoGlobalPrintDriverAutoModelSelection throws,
                                // the flag keeps whatever it assigned before the throw, because an
                                // out argument is written through to this variable.
                                bool fInstallableOptionsDataIsCompatible = true;
                                try
                                {
                                    if (fIsGlobalPrintDriver == true)
                                    {
                                        bool fConfigChanged;
                                        // The returned change flag is not consulted afterwards.
                                        // Only the compatibility out value affects the option
                                        // handling below.
                                        fConfigChanged = DoGlobalPrintDriverAutoModelSelection(sPrinterName, acrdLast, acrd_ForCurrentRun, xdocBiDiResponse, oGlobalPrintDriverManager,
                                                                                                obrefenQueuePropertiesReaderWriter, out fInstallableOptionsDataIsCompatible);
                                    }
                                }
                                catch (Exception e)
                                {
                                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Checking or synching model vs. SysObjectID for Global Print Driver: " + e.Message);
                                }


                                // If the latest result is not newer than the last successful one, skip populating installable options, but still modify
                                // auto-config tracking information using the data that it returned.
                                if (acrd_ForCurrentRun.LastSuccessfulAutoConfigTime <= acrdLast.LastSuccessfulAutoConfigTime)
                                {
                                    // The status only selects which explanation is logged. All
                                    // three branches skip the option comparison and still fall
                                    // through to the telemetry and status writes that follow.
                                    if (acrd_ForCurrentRun.AutoConfigStatus == (int)eAutoConfigStatus.UNSUPPORTED_PRINTER)
                                    {
                                        _AutoConfigLogger.Instance.LogMessage("---- Skipping update of installable options for Printer: " + sPrinterName + ". (Already has more recent data.)");
                                    }
                                    else if (acrd_ForCurrentRun.AutoConfigStatus == (int)eAutoConfigStatus.IP_ADDRESS_MANUALLY_OVERRIDDEN ||
                                        acrd_ForCurrentRun.AutoConfigStatus == (int)eAutoConfigStatus.LOCAL_PRINTER_DELETED)
                                    {
                                        _AutoConfigLogger.Instance.LogMessage("---- Not updating installable options for Printer: " + sPrinterName + ". (No IP address.)");
                                    }
                                    else
                                    {
                                        _AutoConfigLogger.Instance.LogMessage("---- Skipping update of installable options for Printer: " + sPrinterName + ". (Query failed.)");
                                    }
                                }
                                else
                                {
                                    // V4 - Compare the installed options reported by the printer to the installed options in the Queue Prop Bag/registry
                                    List<ObrefenBiDi.InstallableOption> oLstIO = oBidiUtility.GetInstalledOptions(xdocBiDiResponse);
                                    // An empty list is only logged. The foreach below then has
                                    // nothing to compare, and the printer is still counted as
                                    // updated.
                                    if (oLstIO.Count == 0)
                                    {
                                        _AutoConfigLogger.Instance.LogMessage("---- No installed options found in BiDi data for printer: '" + sPrinterName + "'.");
                                    }

                                    bool bReveresEngineeredInstallableOptionOrPrinterPropertyValueChagesDetected = false;
                                    // Keys are installable-option names and values are their
                                    // current settings in the queue. Only options already present
                                    // here can be changed by the comparison, and the dictionary is
                                    // written back whole.
                                    Dictionary<string, string> InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions = oQueuePropertyBag.GetInstallableOptionsAndPrinterPropertiesUsingReverseEngineering();    //Gets all Installable Options based on reverse Engineering for (CPSS) based Queue.
                                    // In enhanced colour or monochrome mode a differing reported
                                    // value is looked up in the XCAP before it is accepted, and it
                                    // may be replaced by a mapped value.
                                    bool fIsEnhancedColorModeActive = oGlobalPrintDriverManager.IsGlobalPrintDriverInEnhancedColorOrMonochromeMode();
                                    // Data that is incompatible with the current driver model is
                                    // ignored unless enhanced mode is active. In that case the
                                    // status becomes NOT_CONFIGURED, which the status write below
                                    // stores for the queue.
                                    if (!fInstallableOptionsDataIsCompatible && !fIsEnhancedColorModeActive)
                                    {
                                        _AutoConfigLogger.Instance.LogMessage("---- Installable options data received not compatible with current driver model. Setting  '" + sPrinterName + "' to not-configured.");
                                        // This overwrites the status that came from the file. The
                                        // queue is still counted as updated, and no installable
                                        // option is changed.
                                        acrd_ForCurrentRun.AutoConfigStatus = (int)eAutoConfigStatus.NOT_CONFIGURED;
                                    }
                                    else if (InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions.Count == 0)
                                    {
                                        _AutoConfigLogger.Instance.LogMessage("---- No installable options found in Queue Property Bag for printer: '" + sPrinterName + "'. Nothing to auto-configure.");
                                    }
                                    else
                                    {
                                        _AutoConfigLogger.Instance.LogMessage("---- Confirming installed options for printer: '" + sPrinterName + "'.");
                                        // Counts differing options only for the summary line. The
                                        // write-back is driven by the separate boolean set when a
                                        // value is stored.
                                        int iInstallableOptionsChangedOut = 0;
                                        foreach (ObrefenBiDi.InstallableOption installableOption in oLstIO)
                                        {
                                            // Options the printer reports but the queue does not
                                            // have are ignored. The queue's option set is never
                                            // extended here.
                                            if (InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions.ContainsKey(installableOption.Name) == true)
                                            {
                                                // String inequality here is ordinal and
                                                // case-sensitive, so "On" against "on" counts as a
                                                // change.
                                                bool fInstallableOptionChanged = (InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions[installableOption.Name] != installableOption.Value);
                                                // sInputValue starts as the printer's value. Only
                                                // the enhanced-mode lookup can replace it with a
                                                // mapped value, which is then the value stored.
                                                string sInputValue = installableOption.Value;
                                                if (fIsEnhancedColorModeActive)
                                                {
                                                    if (fInstallableOptionChanged == true)
                                                    {
                                                        bool bFindAndKeepMappedValue = false;
                                                        bool bPropertyPresentInXcap = false;
                                                        // The lookup has four outcomes. If it fails, the
                                                        // change is dropped and an error is logged. If it
                                                        // succeeds but the option is not in the XCAP, the
                                                        // change is dropped silently. If the option is
                                                        // present but no kept mapping exists, the change is
                                                        // dropped and the status becomes NOT_CONFIGURED. If
                                                        // the option is present with a kept mapping, the
                                                        // change stands, possibly with a mapped value.
                                                        bool fDriverModeLookupSucceeded = oGlobalPrintDriverManager.LookUpInstallableOptionInXcap(installableOption.Name,
                                                                                                                                                        installableOption.Value, 
                                                                                                                                                        true, out bPropertyPresentInXcap, out bFindAndKeepMappedValue, out sInputValue);
                                                        // Only a successful lookup can keep the change.
                                                        // Every failure path below clears
                                                        // fInstallableOptionChanged.
                                                        if (fDriverModeLookupSucceeded == true)
                                                        {
                                                            if (bPropertyPresentInXcap == false ||
                                                                bFindAndKeepMappedValue == false)
                                                            {
                                                                fInstallableOptionChanged = false;      // No change
                                                            }
                                                            if (bPropertyPresentInXcap == true &&
                                                                 bFindAndKeepMappedValue == false)
                                                            {
                                                                // The status is downgraded even though the option
                                                                // keeps its old value, so the queue is recorded as
                                                                // not configured rather than silently mismatched.
                                                                acrd_ForCurrentRun.AutoConfigStatus = (int)eAutoConfigStatus.NOT_CONFIGURED;
                                                                string sLogMessage = string.Format ("\tWarning: {0}:{1} not found in the enhanced mode driver XCAP. Leaving current value: {2}, and setting status to not-configured.", installableOption.Name, installableOption.Value, InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions[installableOption.Name]);
                                                                _AutoConfigLogger.Instance.LogMessage(sLogMessage);
                                                                // The assertion fires only outside interactive
                                                                // processes, and the message passed to it matches
                                                                // the log line above.
                                                                Obrefen.Printers.Extensions.Common.Utility.ObrefenDebug.AssertInNoninteractiveProcess(false, sLogMessage);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            _AutoConfigLogger.Instance.LogMessage("\tERROR: Failed looking up {0}:{1} in the enhanced mode driver XCAP. Leaving current value: {2}", installableOption.Name, installableOption.Value, InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions[installableOption.Name]);
                                                            fInstallableOptionChanged = false;
                                                        }
                                                    }
                                                }


                                                // The conditional adds 1 for each option still
                                                // marked changed after the enhanced-mode checks.
                                                // Dropped changes are not counted.
                                                iInstallableOptionsChangedOut += (fInstallableOptionChanged == true) ? 1 : 0;

                                                // Three log forms follow: unchanged, changed to the
                                                // printer's value, or changed to a value mapped from
                                                // the printer's value. The mapped form can only
                                                // occur after the enhanced-mode lookup.
                                                if (fInstallableOptionChanged == false)
                                                {
                                                    _AutoConfigLogger.Instance.LogMessage("\t{0}={1}, unchanged.", installableOption.Name, InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions[installableOption.Name]);
                                                }
                                                else if (sInputValue == installableOption.Value)
                                                {
                                                    _AutoConfigLogger.Instance.LogMessage("\t*{0}={1}, changed was: {2}.", installableOption.Name, installableOption.Value, InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions[installableOption.Name]);

                                                }
                                                else    // Only possible in enhanced mode, when the value was mapped to another one from the XCAP
                                                {
                                                    _AutoConfigLogger.Instance.LogMessage("\t*{0}={1}, changed was: {2}. New value was silently mapped from: {3}.", installableOption.Name, sInputValue, InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions[installableOption.Name], installableOption.Value);
                                                }

                                                if (fInstallableOptionChanged == true)
                                                {
                                                    // The new value goes into the in-memory dictionary
                                                    // first. The registry and property bag are written
                                                    // once, after all options, and only if at least one
                                                    // changed.
                                                    InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions[installableOption.Name] = sInputValue;     // Ready to apply right back to Registry/QPB
                                                    bReveresEngineeredInstallableOptionOrPrinterPropertyValueChagesDetected = true;
                                                }
                                            }
                                        }
                                        if(iInstallableOptionsChangedOut > 0)
                                        {
                                            _AutoConfigLogger.Instance.LogMessage("   -- One or more installable options for '" + sPrinterName + "' changed (see above).");
                                        }
                                    }

                                    // If any changes were made, write them back to the registry
                                    if (bReveresEngineeredInstallableOptionOrPrinterPropertyValueChagesDetected == true)
                                    {
                                        // The whole dictionary is written back, including
                                        // unchanged entries, but only when some option changed.
                                        oQueuePropertyBag.SetInstallableOptions(InstallableOptionsFromQueueMinusCirculardependenciesInstallableOptions);
                                    }
                                    // Counted for every queue that reaches this branch, even when
                                    // no option changed or the data was marked incompatible.
                                    ++numPrintersUpdated;
                                }

                                try
                                {
                                    // Telemetry is written for every file newer than the last
                                    // attempt, including those skipped for installable options.
                                    // Its own catch keeps a failure here from blocking the status
                                    // write below.
                                    SetTelemetryAndStoreAppValuesInObrefenQueueProperties(obrefenQueuePropertiesReaderWriter, sPrinterName, _sPackageName, xdocBiDiResponse);
                                }
                                catch (Exception e)
                                {
                                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Writing telemetry values to PrinterDriverData for " + dataFile + ": " + e.Message);
                                }

                                try
                                {
                                    // The stored auto-config data is replaced with this file's
                                    // data. That data includes any NOT_CONFIGURED status set above
                                    // and the new last-attempt time that the next staleness check
                                    // compares against.
                                    acrd_ForCurrentRun.SetAutoConfigRegDataInObrefenQueueProperties(obrefenQueuePropertiesReaderWriter, sPrinterName, _sPackageName);
                                }
                                catch (Exception e)
                                {
                                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Writing to PrinterDriverData for " + dataFile + ": " + e.Message);
                                }
                            }
                            else
                            {
                                // Zero-length and stale files reach this branch. The stored data
                                // is re-read and written back through the queue-property
                                // reader-writer only when an IP or host name is stored. With an
                                // empty one, nothing is written.
                                acrd_ForCurrentRun = new AutoConfigRegData();
                                acrd_ForCurrentRun.ReadFromQueuePropertyBag(oQueuePropertyBag);
                                if (acrd_ForCurrentRun.IpOrHostName.Length > 0)
                                {
                                    try
                                    {
                                        acrd_ForCurrentRun.SetAutoConfigRegDataInObrefenQueueProperties(obrefenQueuePropertiesReaderWriter, sPrinterName, _sPackageName);
                                    }
                                    catch (Exception e)
                                    {
                                        _AutoConfigLogger.Instance.LogMessage("==== Exception! Writing to PrinterDriverData for " + dataFile + ": " + e.Message);
                                    }
                                }
                            }

                            #region Open handle from spooler for reading the hostname for testing later

                            // Full access is requested because the same handle is later used to
                            // read the driver name and to read and write the printer default
                            // DevMode.
                            PrintSpoolerApi.PrinterDefaults oPrinterDefaults = new PrintSpoolerApi.PrinterDefaults();
                            oPrinterDefaults.DesiredAccess = (UInt32)PrintSpoolerApi.AccessRightFlags.PRINTER_ALL_ACCESS;

                            bool fSuccess = PrintSpoolerApi.OpenPrinter(sPrinterName, ref hPrinterAllAccessHandle, ref oPrinterDefaults);
                            if (!fSuccess)
                            {
                                // The handle is reset to zero so the loop's close step skips it.
                                hPrinterAllAccessHandle = IntPtr.Zero;
                                int iLastError = Marshal.GetLastWin32Error();
                                _AutoConfigLogger.Instance.LogMessage("==== Error! Failed to open a printer handle for {0} with PRINTER_ALL_ACCESS with error code '{1}'. Can't process this printer!", sPrinterName, iLastError);
                                // The return leaves only the callback. Steps already done for this
                                // file stand, and the configuration, IP update and DevMode steps
                                // below are skipped. The mutex is released and the file is still
                                // deleted.
                                return;
                            }

                            // This identification call runs before the queue configuration is
                            // derived, using the same handle.
                            PrinterExtensionReason.EnsureThisIsIdentifiedAsV4CompatiblePrinterAssociatedWithLatestPrinterExtensionApp(hPrinterAllAccessHandle);


                            // Start by getting data on what the queue configuration should be

                            bool fApplyQueueConfigurationChangesToPrinter = false;
                            // The builder is null when the configuration could not be read or an
                            // exception occurred, and every later use checks for that. The ref
                            // flag becomes true only for a Created or Modified configuration, and
                            // it alone gates writing options and the printer default DevMode.
                            QueueConfigurationDataBuilder oQueueConfigurationDataBuilder = GetQueueConfigurationAndEnsurePropertyBagIsUpToDate(
                                oXmlConfigFile, obrefenQueuePropertiesReaderWriter, hPrinterAllAccessHandle, sPrinterName, fIsGlobalPrintDriver, ref fApplyQueueConfigurationChangesToPrinter);

                            // The manual-override flag is read once, before the BiDi query below,
                            // and decides whether the raw address may be replaced.
                            bool ensurePropertyBagIsUpToDate = obrefenQueuePropertiesReaderWriter.GetRawIpOrHostNameManuallyOverridden();         // If so, never copy the BiDi value over it.


                            if (fShouldModifyConfigBasedOnBiDiReturn == true)
                            {
                                // See if the JobAccountingRequired UI value has changed.
                                try
                                {
                                    // acrdLast is non-null here, because
                                    // fShouldModifyConfigBasedOnBiDiReturn can only be true for a
                                    // non-empty file. Job accounting values are copied only when
                                    // this file's last-success time is strictly later than the
                                    // stored one.
                                    if (acrd_ForCurrentRun.LastSuccessfulAutoConfigTime > acrdLast.LastSuccessfulAutoConfigTime)
                                    {
                                        string jobAccountingRequiredFromUiValue = obrefenQueuePropertiesReaderWriter.GetJobAccountingRequiredFromUiValue();

                                        // Each of the two job-accounting values is written only
                                        // when it differs from the stored value, so an unchanged
                                        // value causes no property-bag write.
                                        if (jobAccountingRequiredFromUiValue != acrd_ForCurrentRun.JobAccountingRequiredFromUiValue)
                                        {
                                            obrefenQueuePropertiesReaderWriter.SetJobAccountingRequiredFromUiValue(acrd_ForCurrentRun.JobAccountingRequiredFromUiValue);
                                            _AutoConfigLogger.Instance.LogMessage("\tJobAccountingRequiredFromUiValue changed to: {0}.)", acrd_ForCurrentRun.JobAccountingRequiredFromUiValue);
                                        }
                                        else
                                        {
                                            _AutoConfigLogger.Instance.LogMessage("\tJobAccountingRequiredFromUiValue, '{0}', unchanged.", acrd_ForCurrentRun.JobAccountingRequiredFromUiValue);
                                        }

                                        string jobAccountingRequiredFromBelmerenValue = obrefenQueuePropertiesReaderWriter.GetJobAccountingRequiredFromBelmerenValue();

                                        if (jobAccountingRequiredFromBelmerenValue != acrd_ForCurrentRun.JobAccountingRequiredFromBelmerenValue)
                                        {
                                            obrefenQueuePropertiesReaderWriter.SetobAccountingRequiredFromBelmerenValue(acrd_ForCurrentRun.JobAccountingRequiredFromBelmerenValue);
                                            _AutoConfigLogger.Instance.LogMessage("\t JobAccountingRequiredFromBelmerenValue changed to: {0}.)", acrd_ForCurrentRun.JobAccountingRequiredFromBelmerenValue);
                                        }
                                        else
                                        {
                                            _AutoConfigLogger.Instance.LogMessage("\tJobAccountingRequiredFromBelmerenValue, '{0}', unchanged.", acrd_ForCurrentRun.JobAccountingRequiredFromBelmerenValue);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Writing to the Queue Property Bag: " + e.Message);
                                }
                            }


                            // See if the IP or host name has changed.
                            string strNewIpOrHostNameFromBiDi = null;
                            string strNewSnmpReadCommunityName = null;
                            string strRotatedSetOfDevicesOfPrinter = null;

                            // Always force a poll of the RAW IP address
                            bool forcePollOfRawIpAddress = true;

                            // The address query runs for every .xml file, including empty and
                            // stale ones, so the stored addresses below are refreshed on every
                            // pass. Only the IP or host name result is used afterwards.
                            oBidiUtility.GetPrinterIpOrHostNameAndSnmpReadCommunityNameStandardMethod(sPrinterName, out strNewIpOrHostNameFromBiDi, out strNewSnmpReadCommunityName, out strRotatedSetOfDevicesOfPrinter, forcePollOfRawIpAddress);

                            // Don't overwrite a manually overridden RAW IP address
                            if (!ensurePropertyBagIsUpToDate)
                            {
                                // The raw address is replaced only when not manually overridden,
                                // while the automatic address below is always refreshed. For
                                // example, with an override, a stored raw "h1" and a BiDi result
                                // "h2", the raw value stays "h1" and the automatic value becomes
                                // "h2".
                                string strCurrentIpOrHostName = obrefenQueuePropertiesReaderWriter.GetRawIpOrHostName();
                                if (strCurrentIpOrHostName != strNewIpOrHostNameFromBiDi)
                                {
                                    obrefenQueuePropertiesReaderWriter.SetRawIpOrHostNameAndDoSimpleCleanupOfStaleData(strNewIpOrHostNameFromBiDi);
                                    _AutoConfigLogger.Instance.LogMessage("\tIpOrHostname in QPB changed to: '{0}'.)", strNewIpOrHostNameFromBiDi);
                                }
                            }

                            // The automatic address is kept in step with BiDi regardless of any
                            // manual override. It is written only when different.
                            string strCurrentAutomaticIpOrHostName = obrefenQueuePropertiesReaderWriter.GetAutomaticIpOrHostName();
                            if (strCurrentAutomaticIpOrHostName != strNewIpOrHostNameFromBiDi)
                            {
                                obrefenQueuePropertiesReaderWriter.SetAutomaticIpOrHostName(strNewIpOrHostNameFromBiDi);
                                _AutoConfigLogger.Instance.LogMessage("\tAutomaticIpOrHostname in QPB changed to: '{0}'.)", strNewIpOrHostNameFromBiDi);
                            }

                            // Write execution context information for subsequent crash and/or error analysis
                            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CfgIpHostName, strNewIpOrHostNameFromBiDi);
                            // These context entries describe the queue being processed now and are
                            // set before the configuration is applied. Any failure in the steps
                            // below is therefore recorded against this printer and address.
                            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.CfgPrinterName, sPrinterName);
                            ObrefenExecutionContext.AddContextInformation(ExecutionContextEnum.AppName, "v4-driver");
                            ObrefenExecutionContext.RemoveContextInformation(ExecutionContextEnum.APIProductAttrName);

                            #endregion


                            #region Apply any changes to installable options

                            try
                            {
                                // Configuration is pushed to the queue only when the builder
                                // exists and its status was Created or Modified. Restored, Deleted
                                // and unchanged configurations leave installable options, SNMP
                                // name and device settings alone.
                                if ((oQueueConfigurationDataBuilder != null) && (fApplyQueueConfigurationChangesToPrinter))
                                {
                                    // The options are re-read from the property bag rather than
                                    // reusing the earlier dictionary, so they include any write
                                    // made by the BiDi comparison above.
                                    Dictionary<string, string> oCurrentInstallableOptions = oQueuePropertyBag.GetInstallableOptionsAndPrinterPropertiesUsingReverseEngineering();    //Gets all Installable Options based on reverse Engineering for (CPSS) based Queue.
                                    // The dictionary is changed in place through ref. The
                                    // write-back that follows happens only when at least one
                                    // installed option got a new value.
                                    bool installableOptionsToApplyToPrinter = ApplyXMLConfigurationToPrinterInstallableOptions(hPrinterAllAccessHandle, sPrinterName, oQueueConfigurationDataBuilder, ref oCurrentInstallableOptions);
                                    if (installableOptionsToApplyToPrinter)
                                    {
                                        oQueuePropertyBag.SetInstallableOptions(oCurrentInstallableOptions);
                                    }

                                    // Both results are informational. Each method catches its own
                                    // exceptions, so a failure in one does not stop the other or
                                    // the DevMode step.
                                    bool fSnmpCommunityNameHasChanged = ApplyXMLConfigurationSNMPToPropertyBag(oQueueConfigurationDataBuilder, ref obrefenQueuePropertiesReaderWriter);

                                    bool fObrefenDeviceSettingsHaveChanged = ApplyXMLConfigurationToObrefenDeviceSettings(oQueueConfigurationDataBuilder, ref obrefenQueuePropertiesReaderWriter);
                                }
                            }
                            catch (Exception e)
                            {
                                _AutoConfigLogger.Instance.LogMessage("==== Exception! Setting XML configuration: " + e.Message);
                            }

                            #endregion

                            if ((fApplyQueueConfigurationChangesToPrinter == true) && (oQueueConfigurationDataBuilder != null))
                            {
                                // The printer default DevMode is updated after the installable
                                // options have been written, and under the same Created or
                                // Modified condition.
                                ApplyXMLConfigurationToPrinterDefaultDevMode(hPrinterAllAccessHandle, sPrinterName, fQueueIsShared, oQueueConfigurationDataBuilder);
                            }


                            // Handle the model-specific CBR cache
                            CbrLevelForProductEnum cbrLevelForVoyager = cbrCacheManager.DetermineCbrLevelForThisProductAndEnsureQueuePropertyBagCacheExists(obrefenQueuePropertiesReaderWriter, sPrinterName);
                            // Queues whose CBR level is NOT_VOYAGER, and all queues on computers
                            // where refreshes are disallowed, are not registered. Registered
                            // queues are refreshed by Run after every file has been processed.
                            if ((cbrLevelForVoyager != CbrLevelForProductEnum.NOT_VOYAGER) && cbrCacheManager.AreCbrCacheRefreshesAllowedOnThisComputer() == true)
                            {
                                cbrCacheManager.UpdateSetOfLocalPrintersThatMayRequireCbrCacheRefresh(obrefenQueuePropertiesReaderWriter, sPrinterName, cbrLevelForVoyager);
                            }

                            // Update tracked status before applying the configuration to all user default devmodes
                            if (oQueueConfigurationDataBuilder != null)
                            {
                                // The tracker for this queue is updated before any user DevMode is
                                // touched. It runs for every non-null builder, including ones
                                // whose configuration did not change.
                                oQueueConfigurationDataBuilder.EnsureTrackedStatusForQueueIsUpdated();

                                // Every user's stored DevModes for this local printer are updated
                                // under the same mutex. The user property-bag settings follow,
                                // taken from the same configuration data.
                                ApplyXmlConfigurationToAllUserDefaultDevmodesForThisLocalPrinter (sPrinterName, fApplyQueueConfigurationChangesToPrinter, oQueueConfigurationDataBuilder.QueueConfigurationDataInstance);
                                // Update user property bag settings
                                ApplyXMLConfigurationToUserPropertyBagSettings(oQueueConfigurationDataBuilder);
                            }
                        }
                    });
                }
                catch (ArgumentException aex)
                {
                    // This catch receives the size-limit exception, and also any ArgumentException
                    // thrown inside the callback. Exceptions from the callback reach here only
                    // after the mutex wrapper has logged them once with its own description.
                    _AutoConfigLogger.Instance.LogMessage(aex.Message);
                }
                catch (Exception ex)
                {
                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Processing, " + dataFile + ": " + ex.Message);
                }

                // The handle is closed after every attempt that opened it, whether the callback
                // finished, returned early or threw.
                if (hPrinterAllAccessHandle != IntPtr.Zero)
                {
                    PrintSpoolerApi.ClosePrinter(hPrinterAllAccessHandle);
                    hPrinterAllAccessHandle = IntPtr.Zero;
                }

                try
                {
                    // Each .xml file is deleted after its attempt, whether or not processing
                    // succeeded, so a file that fails is not retried on the next Run. A failed
                    // delete is only logged.
                    File.Delete(dataFile);
                }
                catch (Exception ex)
                {
                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Deleting data file, '" + dataFile + "': " + ex.Message);
                }
            }

            _AutoConfigLogger.Instance.LogMessage("...Done processing {0} XML data files from ObrefenBidiQuery", dataFiles.Count());

            // The count is the number of queues that reached the installable-option comparison,
            // not the number of files.
            return numPrintersUpdated;
        }


        /// <summary>
        /// There are some blocks of code that are not related to BiDi query responses, but are
        /// properly done in the context of the XML reader.    This method does code that applies to all files.
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="oGlobalPrintDriverManager"></param>
        /// <param name="queuePropertyBag"></param>
        /// <param name="obrefenQueuePropertiesReaderWriter"></param>
        /// <param name="fQueueIsShared"></param>
        public void DoPerXmlFileProcessingNotRelatedToBiDiData(string printerName, GlobalPrintDriverModelManager oGlobalPrintDriverManager, QueuePropertyBag queuePropertyBag, ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter, bool fQueueIsShared)
        {
            // V4 - GPD mode - check that Queue Property Bag flag is set consistently with the contents of the driver properties files.
            //
            bool fQueuePropertiesHaveChanged = FixUpGlobalPrintDriverFlagInQueuePropertyBagAfterManualDriverChange(oGlobalPrintDriverManager, queuePropertyBag, obrefenQueuePropertiesReaderWriter);
            if (fQueuePropertiesHaveChanged)
            {
                _AutoConfigLogger.Instance.LogMessage("==== Updated QPB GlobalPrintDriver flag for '{0}.", printerName);
            }


            // Enumeration of installed fonts for shared printers.
            {
                string strNewFonts = "";
                try
                {
                    // Only shared queues get a resident-font list. For unshared queues the stored
                    // list is left as it is.
                    if (fQueueIsShared == true)
                    {
                        if(strNewFonts == "")
                        {
                            // The font enumerator receives the logger wrapper itself, not its
                            // Instance.
                            PrintServerInstalledFontEnumerator psInstalledFonts = new PrintServerInstalledFontEnumerator(_AutoConfigLogger);
                            strNewFonts = psInstalledFonts.GetResidentTtfFontDataForThisPc();
                        }

                        string strCurrentFonts = obrefenQueuePropertiesReaderWriter.GetPrintServerResidentTtfFonts();
                        // The list is written only when the new text differs from the stored text,
                        // so an unchanged font set causes no property-bag write.
                        if (strCurrentFonts != strNewFonts)
                        {
                            obrefenQueuePropertiesReaderWriter.SetPrintServerResidentTtfFonts(strNewFonts);
                            _AutoConfigLogger.Instance.LogMessage("\tShared Printer: Updated Print Server Resident TTF Font list for '{0}.", printerName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Processing resident font list: " + ex.Message);
                }
            }

            // Port information
            //
            try
            {
                string strCurrentPortName, strCurrentMonitorName, strCurrentDescription, strCurrentProtocol;

                // When the port details cannot be retrieved nothing is stored, and the previous
                // value stays.
                bool fRetrievedPortInfo = PrintSpoolerApi.GetPortInfo(printerName, out strCurrentPortName, out strCurrentMonitorName, out strCurrentDescription, out strCurrentProtocol);
                if (fRetrievedPortInfo == true)
                {
                    // The four fields are packed as name,value pairs separated by semicolons. A
                    // port "P1" with monitor "M", description "D" and protocol "X" gives
                    // "Name,P1;MonitorName,M;Description,D;Protocol,X".
                    string strPortInfo = "Name," + strCurrentPortName + ";MonitorName," + strCurrentMonitorName + ";Description," + strCurrentDescription + ";Protocol," + strCurrentProtocol;
                    string strCurrentPortInfo = obrefenQueuePropertiesReaderWriter.GetPortInfo();
                    // Written only when the packed text differs, so identical port details never
                    // rewrite the property bag.
                    if (strCurrentPortInfo != strPortInfo)
                    {
                        obrefenQueuePropertiesReaderWriter.SetPortInfo(strPortInfo);
                        _AutoConfigLogger.Instance.LogMessage("\tShared Printer: Updated Port Info for '{0}.", printerName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Invalid printer name errors are expected here and are not logged.
                if (Marshal.GetHRForException(ex) != unchecked((int)0x80070709))
                {
                    _AutoConfigLogger.Instance.LogMessage("==== Exception! Processing Port Info: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Checks the SysObjectID and IP address returned by BiDi and syncs the Global Print Driver model selection.
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="acrdLast"></param>
        /// <param name="acrd"></param>
        /// <param name="xdocBiDiResponse"></param>
        /// <returns>Whether the driver configuration changed</returns>
        private bool DoGlobalPrintDriverAutoModelSelection(string printerName, AutoConfigRegData acrdLast, AutoConfigRegData acrd, XDocument xdocBiDiResponse, GlobalPrintDriverModelManager oGlobalPrintDriverManager, ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter, out bool fInstallableOptionsDataIsCompatibleOut)
        {
            // Returns whether the model switch changed the driver configuration. The out flag
            // reports whether the BiDi data fits the model lookup, and it starts true so that
            // paths which skip the lookup count as compatible.
            bool fConfigurationChanged = false;
            fInstallableOptionsDataIsCompatibleOut = true;

            _AutoConfigLogger.Instance.LogMessage("============================");

            // V3 auto-configuration model switch
            ObrefenBiDi oBidiUtility = new ObrefenBiDi(_sPackageName);
            // A fresh BiDi utility is created for this call. The SysObjectID text is taken from
            // the response document, and an empty result means the printer gave none.
            string sCurrentSysObjectID = oBidiUtility.GetSysObjectIDFromBelmerenResponse(xdocBiDiResponse);
            bool IpChanged = false;
            AutoConfigRegData previousAcrd = acrdLast;
            AutoConfigRegData nextAcrd = acrd;

            {
                // An IP change is only recognised when both the stored and the new address are
                // non-empty. A change from "" to "h" is not treated as a change, while "h1" to
                // "h2" is.
                if ((previousAcrd.IpOrHostName.Length > 0) && (nextAcrd.IpOrHostName.Length > 0))
                {
                    IpChanged = previousAcrd.IpOrHostName != nextAcrd.IpOrHostName;
                }

                // Even if no queue SysObjectID has been logged, we still need to detect initial driver selection when not already mapped.
                if ((sCurrentSysObjectID.Length > 0) || (IpChanged == true))
                {
                    // The current model is read only for the "did not change" log line below.
                    string strCurrentModelName = oGlobalPrintDriverManager.GetInfModelOfDriverInstalledOnQueue();
                    bool fBidiDataIsCompatible = false;
                    // The lookup is made without user interaction. Its model name is used only for
                    // logging, while its compatibility result is passed to the caller through the
                    // out flag.
                    string strBidiModelName = oGlobalPrintDriverManager.GetInfModelFromSysObjectID(printerName, sCurrentSysObjectID, out fBidiDataIsCompatible, GlobalPrintDriverModelManager.BidiDataFlag.BL_NO_USER_INTERACTION);

                    _AutoConfigLogger.Instance.LogMessage("==== X-GPD: '" + printerName + "': Checking INF model selection (BiDi returned: '" + strBidiModelName + "')");

                    // An incompatible result only clears the out flag here. The caller decides
                    // what that means for the installable options.
                    if (!fBidiDataIsCompatible)
                    {
                        fInstallableOptionsDataIsCompatibleOut = false;
                    }

                    // Known limitation: this will not fix up any customizations that are selected.
                    //

                    string strModelNameAfterModelSwitch = "";
                    bool fBidiNegativeMatch = false;
                    GlobalPrintDriverModelManager.BidiDataFlag eModelSelectionBidiFallback = default(GlobalPrintDriverModelManager.BidiDataFlag);
                    // The sync receives the new address, community name and the IP-change flag,
                    // and reports through out values whether it switched, the resulting model, a
                    // negative match and the fallback kind.
                    oGlobalPrintDriverManager.SyncAutoModelSelectionIfGlobalPrintDriver(_sPackageName, nextAcrd.IpOrHostName, nextAcrd.SnmpReadCommunityName, IpChanged, out fConfigurationChanged, out strModelNameAfterModelSwitch, out fBidiNegativeMatch, out eModelSelectionBidiFallback);


                    // If config changed
                    if (fConfigurationChanged == true)
                    {
                        _AutoConfigLogger.Instance.LogMessage("==== X-GPD: '" + printerName + "': Switched based on IP = '" + nextAcrd.IpOrHostName + "'' with SysObjectID = '" + sCurrentSysObjectID + "'");

                        // The manual override is cleared only after a switch, with a non-empty
                        // SysObjectID, when the lookup reported a negative match or one of the two
                        // enhanced fallbacks. For example, a switch with an empty SysObjectID
                        // keeps any override.
                        bool gpdHandlesSysObjectIDFallbackAutomatically = ((sCurrentSysObjectID.Length > 0) && (fBidiNegativeMatch || IsEnhancedFallback(eModelSelectionBidiFallback)));

                        if (gpdHandlesSysObjectIDFallbackAutomatically)
                        {
                            // The driver now handles the model selection automatically, so remove any manual override.
                            //
                            string oldManualOverrideBidModelName = obrefenQueuePropertiesReaderWriter.GetGlobalPrintDriverManualModelOverride("");
                            // The override is read and cleared under an empty key, matching the
                            // blank-SysObjectID case named in the log line.
                            if (oldManualOverrideBidModelName.Length > 0)
                            {
                                obrefenQueuePropertiesReaderWriter.SetGlobalPrintDriverManualModelOverride("", "");
                                _AutoConfigLogger.Instance.LogMessage("==== X-GPD: '" + printerName + "': Deleted manual override of '" + oldManualOverrideBidModelName + "' for blank SysObjectID.");
                            }
                        }
                    }
                    else
                    {
                        _AutoConfigLogger.Instance.LogMessage("==== X-GPD: '" + printerName + "': Did not change Model: '" + strCurrentModelName + "'. SysObjectID = '" + sCurrentSysObjectID + "'");
                    }
                }
                else
                {
                    // Continue to use the last-selected driver
                    _AutoConfigLogger.Instance.LogMessage("==== X-GPD: Failed to get SysObjectID. (Could be offline device, local port, etc.). Leaving current model unchanged.");
                }
            }
            return fConfigurationChanged;
        }

        #region Compare model-specific INF string in QPB to GPD registry - update if necessary

        /// <summary>
        /// The product data XML is treated as authoritative. When the flag stored in the queue
        /// properties differs from it, the stored flag is overwritten with the product data value.
        /// </summary>
        private bool FixUpGlobalPrintDriverFlagInQueuePropertyBagAfterManualDriverChange(GlobalPrintDriverModelManager oGlobalPrintDriverManager, QueuePropertyBag queuePropertyBag, ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter)
        {
            bool fQueuePropertiesHaveChanged = false;

            bool fGlobalPrintDriverAccordingToLoad = oGlobalPrintDriverManager.IsGlobalPrintDriverFlagSetInProductDataXml();

            bool fGlobalPrintDriverAccordingToRegistryValue = obrefenQueuePropertiesReaderWriter.GetGlobalPrintDriver();

            if (fGlobalPrintDriverAccordingToRegistryValue != fGlobalPrintDriverAccordingToLoad)
            {
                obrefenQueuePropertiesReaderWriter.SetGlobalPrintDriver(fGlobalPrintDriverAccordingToLoad);
            }

            return fQueuePropertiesHaveChanged;
        }

        // These two SysObjectID look-up models are acceptable fallbacks when there is no explicit match.
        private bool IsEnhancedFallback(GlobalPrintDriverModelManager.BidiDataFlag eBidiFlag)
        {
            return (eBidiFlag == GlobalPrintDriverModelManager.BidiDataFlag.BL_ENHANCED_MODE_FAMILIAL_MATCH || eBidiFlag == GlobalPrintDriverModelManager.BidiDataFlag.BL_ENHANCED_MODE_COLOR_FALLBACK);
        }

        #endregion

        /// <summary>
        /// For each HKEY_USERS subkey and each of the DevModePerUser and DevModes2 subkeys, this
        /// applies the queue's configuration to the user's stored DevMode for this printer. A
        /// DevMode is rewritten when the queue's configuration changed or when that user's tracker
        /// reports a creation or modification. With three hives that makes six trackers, each keyed
        /// by hive, printer and subkey.
        /// </summary>
        private void ApplyXmlConfigurationToAllUserDefaultDevmodesForThisLocalPrinter(
            string sPrinterName,
            bool fQueueConfigurationChangedForThisPrinter,
            QueueConfigurationData queueConfigurationData)
        {
            // One status object, built from the queue's configuration, is compared against every
            // user's tracker.
            XmlConfigurationStatus oXmlConfigurationStatus = new XmlConfigurationStatus(queueConfigurationData);

            // flip through all valid HKEY_USERS keys
            string[] userKeys = Registry.Users.GetSubKeyNames();
            foreach (string userRootKeyName in userKeys)
            {
                // The hive is opened writable and handed to the tracker, which reads and stores
                // the last applied status for this printer under it.
                RegistryKey userRootKey = Registry.Users.OpenSubKey(userRootKeyName, true);

                List<string> subKeys = new List<string>();
                subKeys.Add("DevModePerUser");
                subKeys.Add("DevModes2");

                foreach (string subKeyKeyName in subKeys)
                {
                    // The path is relative to HKEY_USERS. For a hive named X it becomes
                    // "X\Printers\DevModePerUser" and then "X\Printers\DevModes2".
                    string fullDevModesKeyForUser = userRootKeyName + @"\Printers\" + subKeyKeyName;


                    // Check whether this user has had changes applied

                    AutoConfigLastProcessedUserDevModeForLocalPrinterTracker oAutoConfigLastProcessedUserDevModeForLocalPrinterTracker =
                        new AutoConfigLastProcessedUserDevModeForLocalPrinterTracker(userRootKey, sPrinterName, subKeyKeyName, _AutoConfigLogger.Instance);
                    // The change status is computed before the DevMode is read, so the tracker
                    // decision does not depend on whether a DevMode exists.
                    XmlConfigurationStatus.XmlConfigurationStatusChangeEnum sameVersionLastTime =
                        oAutoConfigLastProcessedUserDevModeForLocalPrinterTracker.GetStatusChangeEnum(oXmlConfigurationStatus);

                    try
                    {
                        using (RegistryKey userPrintersDevModesKey = Registry.Users.OpenSubKey(fullDevModesKeyForUser, true))
                        {
                            if (userPrintersDevModesKey != null)
                            {
                                // The value is looked up by the printer name. A missing value, or
                                // one that is not binary, comes back null and leaves this subkey
                                // unchanged.
                                byte[] userDevModeForCurrentQueue = userPrintersDevModesKey.GetValue(sPrinterName) as byte[];
                                if (userDevModeForCurrentQueue != null)
                                {
                                    // A changed queue configuration forces the update even when
                                    // this user's tracker shows nothing new.
                                    bool ensureDevmodeIsApplied = ((fQueueConfigurationChangedForThisPrinter == true) || (XmlConfigurationStatus.IsChangeEitherCreationOrModification(sameVersionLastTime)));

                                    if (ensureDevmodeIsApplied == true)
                                    {
                                        ConfigurationFeatureSet configurationFeatures = queueConfigurationData.QueueConfigurationFeatures;
                                        // The printer name is passed twice: once to convert the
                                        // DevMode for that printer, and once as the registry value
                                        // name to write back.
                                        ApplyXMLConfigurationToUserDefaultDevMode(
                                            userPrintersDevModesKey,
                                            sPrinterName,
                                            sPrinterName,
                                            userDevModeForCurrentQueue,
                                            configurationFeatures);
                                    }
                                }
                                userPrintersDevModesKey.Close();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure here is logged with the full exception text, and the tracker
                        // update below still runs for this subkey.
                        _AutoConfigLogger.Instance.LogMessage("==== Exception! Failed to query user devmodes for the '{0}' local printer: {1}", sPrinterName, ex.ToString());
                    }

                    // Only update the tracked status if settings have been applied or the status has changed
                    if ((fQueueConfigurationChangedForThisPrinter == true) ||
                        (XmlConfigurationStatus.IsChangeInStatus(sameVersionLastTime)))
                    {
                        // Save the config so this doesn't get reapplied blindly
                        oAutoConfigLastProcessedUserDevModeForLocalPrinterTracker.UpdateDevModeTrackedStatus(oXmlConfigurationStatus);
                    }
                }
            }
        }

        private void ApplyXmlConfigurationToAllPrinterConnectionsForAllLoggedInUsers ()
        {
            // flip through all valid HKEY_USERS keys
            string[] userKeys = Registry.Users.GetSubKeyNames();
            // Every HKEY_USERS subkey is visited, with fRunningAsSystem true, so connection
            // DevModes that need changing cause a respawn into that user's session instead of
            // being edited here.
            foreach (string userRootKeyName in userKeys)
            {
                RegistryKey userRootKey = Registry.Users.OpenSubKey(userRootKeyName, true);

                {
                    // Make adjustments for any connected printers
                    ProcessXmlConfigurationForPrinterConnectionsForThisUser(userRootKey, userRootKeyName, true);
                }
            }
        }

        /// <summary>
        /// Applies the XML configuration to the printer connections of the current user.
        /// </summary>
        public int RunXmlConfigChange()
        {
            // Nothing increments this count, so the method returns 0 in every case.
            int iNumPrintersUpdated = 0;

            string strUserName = WindowsIdentity.GetCurrent().Name;

            _AutoConfigLogger.Instance.LogMessage("Applying XML Configuration to User Default DevModes for this user: {0}", strUserName);

            // The current user's hive is processed with fRunningAsSystem false, so changed
            // connection DevModes are edited directly. The hive name passed for logging is
            // "HKEY_CURRENT_USER".
            ProcessXmlConfigurationForPrinterConnectionsForThisUser(Registry.CurrentUser, Registry.CurrentUser.Name, false);
            return iNumPrintersUpdated;
        }


        /// <summary>
        /// Runs the callback while holding the inter-process mutex created for this queue name. The
        /// same mutex is used by the connection processing, so local-queue and connection work on
        /// one queue never overlap.
        /// </summary>
        private void ExecuteAsExclusiveWithGpdModelSwitchAndQueueConfigOperationsForThisQueue(string sQueueName,string sCallbackDescription, MutexProtectedCallback callbackToProtectWithMutex)
        {
            using (Mutex interProcessV4WriterQueueMutex = GlobalPrintDriverModelManager.CreateGlobalPrintDriverModelSwitchMutex(sQueueName))
            {
                try
                {
                    // Intentionally infinite timeout
                    try
                    {
                        // WaitOne without a timeout blocks until the mutex is free, however long
                        // that takes.
                        interProcessV4WriterQueueMutex.WaitOne();
                    }
                    catch (AbandonedMutexException)
                    {
                        // The mutex was abandoned by another process; ownership is still acquired.
                    }

                    // Any exception from the callback is logged with the description and rethrown,
                    // so the caller's own catch sees it as well.
                    callbackToProtectWithMutex();

                    return;

                }
                catch (Exception e)
                {
                    _AutoConfigLogger.Instance.LogMessage("==== Exception! While " + sCallbackDescription + ": " + e.Message);
                    throw;
                }
                finally
                {
                    // The mutex is released on every exit path, normal return or rethrow, before
                    // the using block disposes it.
                    interProcessV4WriterQueueMutex.ReleaseMutex();

                }
            }
        }

        /// <summary>
        /// Walks one user's Printers\Connections subkeys and processes each connection under the
        /// per-queue mutex. Connections that are not v4 and not tied to the latest
        /// printer-extension app are skipped. Afterwards, tracking data is purged for any
        /// connection not recorded in the list built during the walk, and any exception ends the
        /// walk for this user and skips that purge.
        /// </summary>
        private void ProcessXmlConfigurationForPrinterConnectionsForThisUser(RegistryKey userRootKey, string userRootKeyName, bool fRunningAsSystem)
        {
            List<string> allTrackedDevModesForPrinterConnections;

            // Printers\Connections is the root key for printer connections
            string fullConnectionsKeyForUser = @"Printers\Connections";
            try
            {
                // A user without a Connections key is skipped entirely, purge included.
                using (RegistryKey connectionRoot = userRootKey.OpenSubKey(fullConnectionsKeyForUser, true))
                {
                    if (connectionRoot != null)
                    {
                        string[] printerConnections = connectionRoot.GetSubKeyNames();
                        new Random().Shuffle(printerConnections);            // Scheduling is randomized to avoid perennial starvation.

                        // Purge data from non-existent printer connections here even if we don't end up
                        // applying any settings because nothing has changed.
                        allTrackedDevModesForPrinterConnections = new List<string>();

                        foreach (string sConnectionName in printerConnections)
                        {

                            using (RegistryKey connection = connectionRoot.OpenSubKey(sConnectionName, true))
                            {
                                if (connection != null)
                                {
                                    // Exclude non PE V4 connections
                                    if ((PrintSpoolerApi.IsV4CompatiblePrinterAssociatedWithLatestPrinterExtensionApp(_AutoConfigLogger.Instance, connection, sConnectionName)))
                                    {
                                        // The connection subkey name is turned into the printer
                                        // name used for the mutex, the property-bag lookup and the
                                        // DevModes2 value name.
                                        string sPrinterName = PrintSpoolerApi.MakePrinterNameFromConnectionName(sConnectionName);

                                        ExecuteAsExclusiveWithGpdModelSwitchAndQueueConfigOperationsForThisQueue(sPrinterName, "applying XML Config to user DevModes for printer, " + sPrinterName, () => {
                                            QueueConfigurationData queueConfigurationData = null;

                                            AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker autoConfigLastProcessedUserDevModeForConnectedPrinterTracker = null;
                                            AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker autoConfigLastProcessedUserDevModeForConnectedPrinterTracker_2DevModesPrinterName = null;

                                            // The connection name is recorded before its DevMode
                                            // is examined, so its tracking survives the purge even
                                            // when it has no DevMode value.
                                            allTrackedDevModesForPrinterConnections.Add (sConnectionName);

                                            byte[] userDevModeForConnected = connection.GetValue("DevMode") as byte[];

                                            if (userDevModeForConnected != null)
                                            {
                                                // A true result means the process was respawned for
                                                // this user. The callback then returns without
                                                // handling the DevModes2 copy or updating trackers
                                                // for this connection.
                                                if (ProcessXmlConfigurationForDevmodeDataForPrinterConnectionsForThisUser(userRootKey, userRootKeyName, fRunningAsSystem, connection, sConnectionName, sPrinterName, connection, "DevMode", sConnectionName, userDevModeForConnected, ref queueConfigurationData, ref autoConfigLastProcessedUserDevModeForConnectedPrinterTracker))
                                                {
                                                    return;
                                                }
                                            }

                                            // And the DevModes2 version if it exists
                                            string trackedPrinterConnectionName = "DevModes2" + sConnectionName;
                                            // The DevModes2 copy is tracked under the connection
                                            // name with a "DevModes2" prefix, so a connection
                                            // named C has trackers "C" and "DevModes2C".
                                            allTrackedDevModesForPrinterConnections.Add (trackedPrinterConnectionName);

                                            using (RegistryKey userPrinter2DevModesKey = userRootKey.OpenSubKey(@"Printers\DevModes2", true))
                                            {
                                                if (userPrinter2DevModesKey != null)
                                                {
                                                    {
                                                        // Under DevModes2 the value is named by the printer
                                                        // name, not the connection name. A missing or
                                                        // non-binary value is skipped.
                                                        byte[] connectedPrinterDevMode2 = userPrinter2DevModesKey.GetValue(sPrinterName) as byte[];

                                                        // If the value doesn't exist in this key, then just skip.
                                                        if (connectedPrinterDevMode2 != null)
                                                        {
                                                            if (ProcessXmlConfigurationForDevmodeDataForPrinterConnectionsForThisUser(userRootKey, userRootKeyName, fRunningAsSystem, connection, sConnectionName, sPrinterName, userPrinter2DevModesKey, sPrinterName, trackedPrinterConnectionName, connectedPrinterDevMode2, ref queueConfigurationData, ref autoConfigLastProcessedUserDevModeForConnectedPrinterTracker_2DevModesPrinterName))
                                                            {
                                                                return;
                                                            }

                                                        }
                                                        userPrinter2DevModesKey.Close();

                                                    }
                                                }
                                            }

                                            // Update tracked status for both devmodes
                                            EstablishOrUpdateDevModeTrackedStatusForConnectedPrinter(userRootKey, connection, sConnectionName, sConnectionName, ref autoConfigLastProcessedUserDevModeForConnectedPrinterTracker, ref queueConfigurationData);
                                            // Each call reuses the tracker created during
                                            // processing, or creates one. Both calls share one
                                            // configuration-data variable, so the property bag is
                                            // read again only while that data is still null.
                                            EstablishOrUpdateDevModeTrackedStatusForConnectedPrinter(userRootKey, connection, sConnectionName, trackedPrinterConnectionName, ref autoConfigLastProcessedUserDevModeForConnectedPrinterTracker_2DevModesPrinterName, ref queueConfigurationData);

                                        });
                                    }
                                    connection.Close();
                                }
                            }
                        }

                        _AutoConfigLogger.Instance.LogMessage("Purge XML Configuration tracking data for any printer connections that no longer exist for {0}...", userRootKeyName);
                        // Tracking entries for names not gathered in this walk are removed from
                        // this user's hive, whether or not any DevMode was changed.
                        AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker.PurgeTrackerStatusForNonExistentPrinters(userRootKey, allTrackedDevModesForPrinterConnections, _AutoConfigLogger.Instance);
                    }
                }

            }
            catch (Exception e)
            {
                // A Win32Exception from a failed respawn, rethrown by the mutex wrapper, lands
                // here and ends processing of this user's remaining connections.
                _AutoConfigLogger.Instance.LogMessage("==== Exception! Failed to query user devmodes for printer connections: {0}", e.ToString());
            }

            return;
        }

        /// <summary>
        /// Loads the queue configuration lazily through the ref argument, builds a fresh tracker
        /// for the tracked name, and acts only when the tracker reports a creation or modification.
        /// As system it respawns and returns true; as a user it edits the DevMode in place. The
        /// tracker is not updated here, which
        /// EstablishOrUpdateDevModeTrackedStatusForConnectedPrinter does afterwards.
        /// </summary>
        private bool ProcessXmlConfigurationForDevmodeDataForPrinterConnectionsForThisUser(RegistryKey userRootKey, string userRootKeyName, bool fRunningAsSystem, RegistryKey connection, string sConnectionName, string sPrinterName,  RegistryKey devModeParentKey, string sDevModeValueName, string sDevModeTrackedStatusName, byte[] devModeDataForConnected, ref QueueConfigurationData theQueueConfigurationData, ref AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker userDevModeForConnectedPrinterTracker)
        {

            if (theQueueConfigurationData == null)
            {
                // The data is loaded once per connection and shared between the DevMode and
                // DevModes2 calls through the ref parameter.
                theQueueConfigurationData = GetConnectedPrinterQueueConfigurationDataFromQueuePropertyBag(connection, sConnectionName);
            }

            if(theQueueConfigurationData != null)
            {

                #region Check whether this settings matches what was last applied

                // The new tracker is stored through ref so the later tracked-status update reuses
                // it instead of creating another.
                userDevModeForConnectedPrinterTracker = new AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker(userRootKey, sDevModeTrackedStatusName, _AutoConfigLogger.Instance);

                XmlConfigurationStatus.XmlConfigurationStatusChangeEnum sameVersionLastTime = userDevModeForConnectedPrinterTracker.GetStatusChangeEnum(new XmlConfigurationStatus(theQueueConfigurationData));
                if (XmlConfigurationStatus.IsChangeEitherCreationOrModification(sameVersionLastTime))
                {
                    if (fRunningAsSystem)
                    {
                        // If running as system, we need to respawn this whole thing
                        // as the user
                        _AutoConfigLogger.Instance.LogMessage("At least one connected printer has a user default DevMode. Respawn this process as this user: {0}", userRootKeyName);
                        // The respawned process runs as the user, and its own call of this method
                        // sees fRunningAsSystem false and edits the DevMode directly.
                        RespawnThisProcessAsThisSpecificUser(userRootKeyName);
                        return true;
                    }
                    else
                    {
                        // The edit reads the configuration again from the property bag rather than
                        // using theQueueConfigurationData.
                        ApplyXmlConfigurationToPrinterConnectionsForThisUser(userRootKey, devModeParentKey, sPrinterName, sDevModeValueName, devModeDataForConnected);
                    }
                }

                #endregion
            }
            // False is returned both when nothing needed changing and when no configuration data
            // exists for the connection.
            return false;
        }

        /// <summary>
        /// Makes sure a tracker exists for the given tracked name, loading configuration data first
        /// if needed. It then records the current status only when the tracker reports a change, so
        /// an unchanged configuration causes no registry write.
        /// </summary>
        void EstablishOrUpdateDevModeTrackedStatusForConnectedPrinter(RegistryKey userRootKey, RegistryKey connection, string sConnectionName, string sDevModeName, ref AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker userDevModeForConnectedPrinterTracker, ref QueueConfigurationData theQueueConfigurationData)
        {

            if (userDevModeForConnectedPrinterTracker == null)
            {
                if (theQueueConfigurationData == null)
                {
                    theQueueConfigurationData = GetConnectedPrinterQueueConfigurationDataFromQueuePropertyBag(connection, sConnectionName);
                }
                userDevModeForConnectedPrinterTracker = new AutoConfigLastProcessedUserDevModeForConnectedPrinterTracker(userRootKey, sDevModeName, _AutoConfigLogger.Instance);
            }

            if (userDevModeForConnectedPrinterTracker != null)
            {
                XmlConfigurationStatus.XmlConfigurationStatusChangeEnum sameVersionLastTime = userDevModeForConnectedPrinterTracker.GetStatusChangeEnum(new XmlConfigurationStatus(theQueueConfigurationData));
                if (XmlConfigurationStatus.IsChangeInStatus(sameVersionLastTime))
                {
                    userDevModeForConnectedPrinterTracker.UpdateDevModeTrackedStatus(theQueueConfigurationData);
                }
            }
        }

        /// <summary>
        /// For every active session whose second tuple item equals the HKEY_USERS subkey name, a
        /// copy of this executable is started with that session's token. The loop does not stop at
        /// the first match, so each matching session gets its own process.
        /// </summary>
        void RespawnThisProcessAsThisSpecificUser( string userRootKeyName)
        {
            List<Tuple<IntPtr, string, string, string>> loggedInUserSessions = TSManager.ListActiveSessionsByTokenSIDDomainAndUserName();
            foreach (Tuple<IntPtr, string, string, string> userSession in loggedInUserSessions)
            {
                if (userSession.Item2 == userRootKeyName)
                {
                    Process currentProcess = Process.GetCurrentProcess();
                    // The new process runs the same executable file as the current one, found
                    // through the main module's path.
                    string appName = currentProcess.MainModule.FileName;

                    // Spawn a new instance of the application running as the user
                    uint UTSResult = UTSManager.SpawnProcessAsUser(userSession.Item1, @"""" + appName + @""" -u -i ""CalvaRel(" + currentProcess.Id + ")|" + userRootKeyName + @"""");
                    // Only a non-zero result is treated as an error. It is logged and thrown as a
                    // Win32Exception carrying that code.
                    if (UTSResult != 0)
                    {
                        _AutoConfigLogger.Instance.LogMessage("==== Error! (last error = {0}) Failed to spawn a new instance of this application for the user, '{1}', using the application name, '{2}'", (int)UTSResult, userRootKeyName, appName);

                        throw new Win32Exception((int)UTSResult);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the queue's stored configuration XML to one DevMode value of a printer
        /// connection and writes the result back under devModeParentKey. An empty stored
        /// configuration leaves the DevMode unchanged, and any exception is logged rather than
        /// thrown.
        /// </summary>
        void ApplyXmlConfigurationToPrinterConnectionsForThisUser(RegistryKey userRootKey, RegistryKey devModeParentKey, string sPrinterName, string devModeValueName, byte[] devModeDataForConnected)
        {
            QueueConfigurationData queueConfigurationData = null;
            try
            {
                using (QueuePropertyBag oQueuePropertyBag = new QueuePropertyBag(sPrinterName))
                {
                    ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter = oQueuePropertyBag.ObrefenQueuePropertiesReaderWriter;

                    string queueConfigurationXml = obrefenQueuePropertiesReaderWriter.GetObrefenQueuePrePostConfiguration();
                    if (queueConfigurationXml.Length > 0)
                    {
                        // The stored XML string is turned back into UTF-8 bytes because
                        // QueueConfigurationData is constructed from a byte array.
                        byte[] commonConfigurationData = Encoding.UTF8.GetBytes(queueConfigurationXml);
                        queueConfigurationData = new QueueConfigurationData(commonConfigurationData);
                        ConfigurationFeatureSet configurationFeatures = queueConfigurationData.QueueConfigurationFeatures;

                        ApplyXMLConfigurationToUserDefaultDevMode(
                            devModeParentKey,
                            sPrinterName,
                            devModeValueName,
                            devModeDataForConnected,
                            configurationFeatures);
                    }
                }
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage("==== Exception! Failure while trying to apply Queue Configuration Data from the QPB to the DevMode, '{0}', for this connected printer '{1}'. Exception: {2}", devModeValueName, sPrinterName, ex.Message);
            }
        }

        /// <summary>
        /// Returns the queue's stored configuration for a connection, or null when the property bag
        /// has no reader, the stored XML is empty, or reading throws. Callers treat null as "no
        /// configuration".
        /// </summary>
        private QueueConfigurationData GetConnectedPrinterQueueConfigurationDataFromQueuePropertyBag(RegistryKey connection, string sConnectionName)
        {
            try
            {
                string sPrinterName = PrintSpoolerApi.MakePrinterNameFromConnectionName(sConnectionName);
                QueuePropertyBag oQueuePropertyBag = new QueuePropertyBag(sPrinterName);
                ObrefenQueuePropertiesReader obrefenQueuePropertiesReader = oQueuePropertyBag.ObrefenQueuePropertiesReader;

                // Check the XML configuration for this printer connection using the Queue Prop Bag
                if (obrefenQueuePropertiesReader != null)
                {
                    // The read-only reader is used here, while the DevMode edit path reads through
                    // the reader-writer.
                    string queueConfigurationXml = obrefenQueuePropertiesReader.GetObrefenQueuePrePostConfiguration();
                    if (queueConfigurationXml.Length > 0)
                    {
                        byte[] commonConfigurationData = Encoding.UTF8.GetBytes(queueConfigurationXml);
                        return new QueueConfigurationData(commonConfigurationData);
                    }
                }
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage("==== Exception! Failure while trying to retrieve Queue Configuration Data from the QPB for the connected printer '{0}'. Assume there isn't any. Exception: {1}", sConnectionName, ex.Message);
            }

            return null;
        }


        /// <summary>
        /// Converts one stored DevMode through the print-ticket path and writes it back only if
        /// some configured feature changed it. The changed fields are logged, and failures are
        /// logged instead of thrown.
        /// </summary>
        void ApplyXMLConfigurationToUserDefaultDevMode(
            RegistryKey devModeParentKey,
            string sPrinterName,
            string devModeValueName,
            byte[] initialDevModeData,
            ConfigurationFeatureSet configurationFeatures)
        {
            try
            {
                string sChangedFields = "";
                byte[] updatedDevModeData = ApplyXMLConfigurationToDevMode(
                    sPrinterName,
                    BaseDevModeType.UserDefault,
                    initialDevModeData,
                    configurationFeatures,
                    out sChangedFields);

                if (updatedDevModeData != null)
                {
                    // Writing a byte array through SetValue stores a binary registry value, the
                    // same kind the readers above expect.
                    devModeParentKey.SetValue(devModeValueName, updatedDevModeData);
                    _AutoConfigLogger.Instance.LogMessage(String.Format("Modified [{0}] in User Default DevMode for {1} in {2} with key name {3}", sChangedFields, sPrinterName, devModeParentKey.Name, devModeValueName));
                }
                else
                {
                    _AutoConfigLogger.Instance.LogMessage(String.Format("No changes to User Default DevMode for {0} in {1} with key name {2}", sPrinterName, devModeParentKey.Name, devModeValueName));
                }
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage(String.Format("==== Exception! Failed to modify User Default DevMode for {0} in {1} with key name {2}. Caught exception: {3}", sPrinterName, devModeParentKey.Name, devModeValueName, ex.ToString()));
            }
        }

        /// <summary>
        /// Translates five configuration features into string values and writes them into the
        /// per-user property-bag key of every HKEY_USERS hive. Absent features keep the defaults
        /// "on" for diagnostic sharing and "no" for the rest. Which values to write is decided only
        /// against the first hive reached; every hive from then on gets the flagged values written.
        /// </summary>
        void ApplyXMLConfigurationToUserPropertyBagSettings(QueueConfigurationDataBuilder queueConfigurationDataBuilder)
        {
            try
            {
                QueueConfigurationData queueConfigurationData = queueConfigurationDataBuilder.QueueConfigurationDataInstance;
                ConfigurationFeatureSet configurationFeatures = queueConfigurationData.QueueConfigurationFeatures;

                #region Share Diagnostic Data changed

                bool fShareDiagnosticDataUserSet = false;
                string sShareDiagnosticDataUser = "on";

                ConfigurationFeature shareDiagnosticDataFeature = configurationFeatures.TryGetFeature(FeatureEnum.ShareDiagnosticData);
                if (shareDiagnosticDataFeature != null)
                {
                    // The feature value is compared with one enum member. Any other value, not
                    // just the opposite one, gives "off".
                    sShareDiagnosticDataUser = ((int)(shareDiagnosticDataFeature.Value) == (int)ValueEnum.Share_diagnostic_data_on) ? "on" : "off";
                }
                #endregion

                #region Disable Install Printers changed

                bool fDisableInstallPrintersSet = false;
                string sDisableInstallPrinters = "no";

                ConfigurationFeature disableInstallPrintersFeature = configurationFeatures.TryGetFeature(FeatureEnum.DisableInstallPrinters);
                if (disableInstallPrintersFeature != null)
                {
                    sDisableInstallPrinters = ((int)(disableInstallPrintersFeature.Value) == (int)ValueEnum.Disable_Install_Printers_Yes) ? "yes" : "no";
                }
                #endregion

                #region Disable Obrefen Add-On Links changed

                bool fDisableObrefenAddOnLinksSet = false;
                string sDisableObrefenAddOnLinksDisable = "no";

                ConfigurationFeature disableAddonsFeature = configurationFeatures.TryGetFeature(FeatureEnum.DisableAddons);
                if (disableAddonsFeature != null)
                {
                    sDisableObrefenAddOnLinksDisable = ((int)(disableAddonsFeature.Value) == (int)ValueEnum.Disable_addons_handler_yes) ? "yes" : "no";
                }
                #endregion

                #region Disable Review and feedback changed

                bool fDisableReviewandFeedbackSet = false;
                string sDisableReviewandFeedback = "no";

                ConfigurationFeature disableReviewAndFeedbackFeature = configurationFeatures.TryGetFeature(FeatureEnum.DisableReviewAndFeedback);
                if (disableReviewAndFeedbackFeature != null)
                {
                    sDisableReviewandFeedback = (((int)(disableReviewAndFeedbackFeature.Value)==(int)ValueEnum.Disable_review_and_feedback_yes) ? "yes" : "no");
                }
                #endregion

                #region Disable Obrefen Workflow Central changed

                bool fDisableObrefenWorkflowCentralSet = false;
                string sDisableObrefenWorkflowCentralDisable = "no";

                ConfigurationFeature disablewofklowFeature = configurationFeatures.TryGetFeature(FeatureEnum.DisableWorkflow);
                if (disablewofklowFeature != null)
                {
                    sDisableObrefenWorkflowCentralDisable = ((int)(disablewofklowFeature.Value) == (int)ValueEnum.Disable_workflow_yes) ? "yes" : "no";
                }

                // Set 
                bool fUpdateIfThisIsFalse_thenForEveryDefaultUser = false;        // Has at least one change
                // Hives are processed in the order GetSubKeyNames returns them, which decides
                // which hive the comparison below is made against.
                string[] userKeys = Microsoft.Win32.Registry.Users.GetSubKeyNames();
                foreach (string userKeyName in userKeys)
                {
                    // CreateSubKey opens the hive, and the next call creates the property-bag path
                    // if it is missing, so visiting a hive can leave an empty key behind.
                    RegistryKey connectionRoot = Registry.Users.CreateSubKey(userKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (connectionRoot != null)
                    {
                        RegistryKey keyUiControlKey = connectionRoot.CreateSubKey(@"SOFTWARE\Classes\Local Settings\Printers\PropertyBags\Manufacturers\Obrefen", RegistryKeyPermissionCheck.ReadWriteSubTree);
                        if(keyUiControlKey != null)
                        {

                            // The comparison happens only for the first hive reached. Once a
                            // difference is found, the flags are fixed and each later hive only
                            // gets writes.
                            if (fUpdateIfThisIsFalse_thenForEveryDefaultUser == false)
                            {
                                string iPriorValueRead = keyUiControlKey.GetValue(@"ShareDiagnosticDataUser") as string;
                                // A missing value counts as the default. With
                                // ShareDiagnosticDataUser absent and "off" desired the flag is
                                // set, while with "on" desired it is not. A present value is
                                // compared case-insensitively, so "ON" matches "on".
                                if ((iPriorValueRead == null && sShareDiagnosticDataUser.Equals("off", StringComparison.OrdinalIgnoreCase)) ||
                                    (iPriorValueRead != null && !sShareDiagnosticDataUser.Equals(iPriorValueRead, StringComparison.OrdinalIgnoreCase)))
                                {
                                    fShareDiagnosticDataUserSet = true;
                                }

                                iPriorValueRead = keyUiControlKey.GetValue(@"DisableInstallPrinters") as string;
                                if ((iPriorValueRead == null && sDisableInstallPrinters.Equals("yes", StringComparison.OrdinalIgnoreCase)) ||
                                    (iPriorValueRead != null && !sDisableInstallPrinters.Equals(iPriorValueRead, StringComparison.OrdinalIgnoreCase)))
                                {
                                    fDisableInstallPrintersSet = true;
                                }

                                iPriorValueRead = keyUiControlKey.GetValue(@"DisableALHandler") as string;
                                if ((iPriorValueRead == null && sDisableObrefenAddOnLinksDisable.Equals("yes", StringComparison.OrdinalIgnoreCase)) ||
                                    (iPriorValueRead != null && !sDisableObrefenAddOnLinksDisable.Equals(iPriorValueRead, StringComparison.OrdinalIgnoreCase)))
                                {
                                    fDisableObrefenAddOnLinksSet = true;
                                }

                                iPriorValueRead = keyUiControlKey.GetValue(@"DisableReviewAndFeedback") as string;
                                if ((iPriorValueRead == null && sDisableReviewandFeedback.Equals("yes", StringComparison.OrdinalIgnoreCase)) ||
                                    (iPriorValueRead != null && !sDisableReviewandFeedback.Equals(iPriorValueRead, StringComparison.OrdinalIgnoreCase)))
                                {
                                    fDisableReviewandFeedbackSet = true;
                                }

                                iPriorValueRead = keyUiControlKey.GetValue(@"DisableObrefenWorkflowCentral") as string;
                                if ((iPriorValueRead == null && sDisableObrefenWorkflowCentralDisable.Equals("yes", StringComparison.OrdinalIgnoreCase)) ||
                                    (iPriorValueRead != null && !sDisableObrefenWorkflowCentralDisable.Equals(iPriorValueRead, StringComparison.OrdinalIgnoreCase)))
                                {
                                    fDisableObrefenWorkflowCentralSet = true;
                                }


                                // If the first hive already matches all five values, the loop ends
                                // here and no hive is written.
                                if (fShareDiagnosticDataUserSet ||
                                    fDisableReviewandFeedbackSet ||
                                    fDisableInstallPrintersSet ||
                                    fDisableObrefenWorkflowCentralSet ||
                                    fDisableObrefenAddOnLinksSet)
                                {
                                    fUpdateIfThisIsFalse_thenForEveryDefaultUser = true;
                                }
                                else
                                {
                                    // Nothing to see here - all overrides are as expected by the admin.
                                    break;
                                }
                            }

                            // Only flagged values are written, so a setting that already matched
                            // in the first hive is never pushed to other hives.
                            if (fShareDiagnosticDataUserSet)
                            {
                                keyUiControlKey.SetValue(@"ShareDiagnosticDataUser", sShareDiagnosticDataUser, RegistryValueKind.String);
                            }

                            if (fDisableInstallPrintersSet)
                            {
                                keyUiControlKey.SetValue(@"DisableInstallPrinters", sDisableInstallPrinters, RegistryValueKind.String);
                            }

                            if (fDisableObrefenAddOnLinksSet)
                            {
                                keyUiControlKey.SetValue(@"DisableALHandler", sDisableObrefenAddOnLinksDisable, RegistryValueKind.String);
                            }

                            if (fDisableReviewandFeedbackSet)
                            {
                                keyUiControlKey.SetValue(@"DisableReviewAndFeedback", sDisableReviewandFeedback, RegistryValueKind.String);
                            }

                            if (fDisableObrefenWorkflowCentralSet)
                            {
                                keyUiControlKey.SetValue(@"DisableObrefenWorkflowCentral", sDisableObrefenWorkflowCentralDisable, RegistryValueKind.String);
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage(String.Format("==== Exception! Failed to ApplyXMLConfigurationToUserPropertyBagSettings. Caught exception: {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// Copies the configured SNMP read community name into the queue properties when it differs
        /// from the stored one. It returns true only when a write happened. For example, stored "a"
        /// and configured "b" gives a write and true, while "b" and "b" only logs.
        /// </summary>
        bool ApplyXMLConfigurationSNMPToPropertyBag(QueueConfigurationDataBuilder queueConfigurationDataBuilder, ref ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter)
        {
            bool queueWasModified = false;
            try
            {
                QueueConfigurationData queueConfigurationData = queueConfigurationDataBuilder.QueueConfigurationDataInstance;
                ConfigurationFeatureSet configurationFeatures = queueConfigurationData.QueueConfigurationFeatures;

                ConfigurationFeature snmpCommunityFeature = configurationFeatures.TryGetFeature(FeatureEnum.SnmpReadCommunityName);
                if (snmpCommunityFeature != null)
                {
                    string oldValue = obrefenQueuePropertiesReaderWriter.GetSnmpReadCommunityName();
                    if (oldValue != snmpCommunityFeature.XmlConfigValue)
                    {
                        obrefenQueuePropertiesReaderWriter.SetSnmpReadCommunityName(snmpCommunityFeature.XmlConfigValue);
                        queueWasModified = true;
                        _AutoConfigLogger.Instance.LogMessage("\tSnmpReadCommunityName changed to: {0}.)", snmpCommunityFeature.XmlConfigValue);
                    }
                    else
                    {
                        _AutoConfigLogger.Instance.LogMessage("\tSnmpReadCommunityName, '{0}', unchanged.", snmpCommunityFeature.XmlConfigValue);
                    }
                }
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage(String.Format("==== Exception! Failed to set SNMP Read Community Name. Caught exception: {0}", ex.ToString()));
            }

            return queueWasModified;
        }

        /// <summary>
        /// Pushes up to seven configured features into the queue's installable options dictionary
        /// passed by ref. It returns whether any entry changed, and the caller writes the
        /// dictionary back only on true. If an exception interrupts the sequence, changes already
        /// made stay in the dictionary and in the return value.
        /// </summary>
        bool ApplyXMLConfigurationToPrinterInstallableOptions(
            IntPtr hPrinterAllAccessHandle,
            string sPrinterName,
            QueueConfigurationDataBuilder queueConfigurationDataBuilder,
            ref Dictionary<string, string> queueInstallableOptions)
        {
            bool queueWasModified = false;
            try
            {
                QueueConfigurationData queueConfigurationData = queueConfigurationDataBuilder.QueueConfigurationDataInstance;
                ConfigurationFeatureSet configurationFeatures = queueConfigurationData.QueueConfigurationFeatures;

                // One lookup table maps each feature and enum value to the CPSS option name that
                // the dictionary stores.
                XmlConfigCpssOptionValueDictionary cpssOptionValueDictionary = new XmlConfigCpssOptionValueDictionary();

                ConfigurationFeature paperMisfeedRecoveryFeature = configurationFeatures.TryGetFeature(FeatureEnum.PaperMisfeedRecovery);
                if (paperMisfeedRecoveryFeature != null)
                {
                    AddXmlConfigurationToInstallableOptions(paperMisfeedRecoveryFeature, cpssOptionValueDictionary, ref queueInstallableOptions, ref queueWasModified);
                }

                ConfigurationFeature tonerReclaimPercentageFeature = configurationFeatures.TryGetFeature(FeatureEnum.TonerReclaimPercentage);
                if (tonerReclaimPercentageFeature != null)
                {
                    AddXmlConfigurationToInstallableOptions(tonerReclaimPercentageFeature, cpssOptionValueDictionary, ref queueInstallableOptions, ref queueWasModified);
                }

                ConfigurationFeature trayServiceModeFeature = configurationFeatures.TryGetFeature(FeatureEnum.TrayServiceMode);
                if (trayServiceModeFeature != null)
                {
                    AddXmlConfigurationToInstallableOptions(trayServiceModeFeature, cpssOptionValueDictionary, ref queueInstallableOptions, ref queueWasModified);
                }

                ConfigurationFeature autoContinueModeFeature = configurationFeatures.TryGetFeature(FeatureEnum.AutoContinueMode);
                if (autoContinueModeFeature != null)
                {
                    AddXmlConfigurationToInstallableOptions(autoContinueModeFeature, cpssOptionValueDictionary, ref queueInstallableOptions, ref queueWasModified);
                }

                ConfigurationFeature disableFaxAndScanAppsFeature = configurationFeatures.TryGetFeature(FeatureEnum.DisableFaxAndScanApps);
                if (disableFaxAndScanAppsFeature != null)
                {
                    AddXmlConfigurationToInstallableOptions(disableFaxAndScanAppsFeature, cpssOptionValueDictionary, ref queueInstallableOptions, ref queueWasModified);
                }

                ConfigurationFeature disableCompanionAppFeature = configurationFeatures.TryGetFeature(FeatureEnum.DisableCompanionApp);
                if (disableCompanionAppFeature != null)
                {
                    AddXmlConfigurationToInstallableOptions(disableCompanionAppFeature, cpssOptionValueDictionary, ref queueInstallableOptions, ref queueWasModified);
                }

                ConfigurationFeature stapleModeFeature = configurationFeatures.TryGetFeature(FeatureEnum.StapleMode);
                if (stapleModeFeature != null)
                {
                    AddXmlConfigurationToInstallableOptions(stapleModeFeature, cpssOptionValueDictionary, ref queueInstallableOptions, ref queueWasModified);
                }
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage(String.Format("==== Exception! Failed to modify Printer Installable Options for printer: {0}. Caught exception: {1}", sPrinterName, ex.ToString()));
            }

            return queueWasModified;
        }

        /// <summary>
        /// Sets one installable option from a configuration feature, but only when that option
        /// already exists in the queue. For example, with {"F": "A"} and a feature mapping to "B",
        /// the entry becomes "B" and the ref flag turns true. If "F" is absent, nothing changes.
        /// </summary>
        private static void AddXmlConfigurationToInstallableOptions(ConfigurationFeature configurationFeature, XmlConfigCpssOptionValueDictionary cpssOptionValueDictionary, ref Dictionary<string, string> queueInstallableOptions, ref bool installableOptionsChanged)
        {
            if (queueInstallableOptions.ContainsKey(configurationFeature.GetCpssFeatName))      // Only update installable options that are installed.   Don't add any. 
            {
                string cpssFeatName = configurationFeature.GetCpssFeatName;
                // The option text is looked up by feature and enum value, so the stored value is
                // the CPSS name rather than the configuration's own text.
                string cpssOptionName = cpssOptionValueDictionary.GetEntryByFeatureAndValueEnum(configurationFeature.Feature, configurationFeature.Value).CpssName;
                bool installableOptionChanged = (queueInstallableOptions[cpssFeatName] != cpssOptionName);
                if (installableOptionChanged == true)
                {
                    queueInstallableOptions[cpssFeatName] = cpssOptionName;
                    installableOptionsChanged = true;
                }
            }
        }

        /// <summary>
        /// Updates the device-settings XML already stored in the queue properties from the
        /// configured features, then stores the serialized result once if anything changed. Only
        /// the features tested in the condition below open the update. Missing, empty or unparsable
        /// stored settings leave everything unchanged.
        /// </summary>
        bool ApplyXMLConfigurationToObrefenDeviceSettings(QueueConfigurationDataBuilder queueConfigurationDataBuilder, ref ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter)
        {
            bool queueWasModified = false;
            try
            {
                QueueConfigurationData queueConfigurationData = queueConfigurationDataBuilder.QueueConfigurationDataInstance;
                ConfigurationFeatureSet configurationFeatures = queueConfigurationData.QueueConfigurationFeatures;

                // Collect all the features which affect the ObrefenDevicesSettings
                ConfigurationFeature securePrintOnlyFeature = configurationFeatures.TryGetFeature(FeatureEnum.SecurePrintOnly);
                ConfigurationFeature biDiCommunicationFeature = configurationFeatures.TryGetFeature(FeatureEnum.BiDiCommunication);
                ConfigurationFeature enforceAccountingMaskUserIdFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingMaskUserId);
                ConfigurationFeature enforceAccountingMaskBillingIdFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingMaskBillingId);
                ConfigurationFeature enforceAccountingMaskAccountIdFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingMaskAccountId);
                ConfigurationFeature enforceAccountingPromptOptionFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingPromptOption);
                ConfigurationFeature enforceAccountingPrintTimePromptFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingPrintTimePrompt);
                ConfigurationFeature enforceAccountingSaveIdFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingSaveId);
                ConfigurationFeature enforceAccountingTypeFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingType);
                ConfigurationFeature disableAddonsFeature = configurationFeatures.TryGetFeature(FeatureEnum.DisableAddons);
                ConfigurationFeature enforceAccountingUserIdFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingUserId);
                ConfigurationFeature enforceAccountingUserIdPasscodeFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingUserIdPasscode);
                ConfigurationFeature enforceAccountingIdFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingId);
                ConfigurationFeature enforceAccountingBillingIdFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingBillingId);
                ConfigurationFeature enforceAccountingBillingIdPasscodeFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceAccountingBillingIdPasscode);
                ConfigurationFeature enforceBlackAndWhiteSynchronizationFeature = configurationFeatures.TryGetFeature(FeatureEnum.EnforceBlackAndWhiteSynchronization);

                ConfigurationFeature shareDiagnosticData = configurationFeatures.TryGetFeature(FeatureEnum.ShareDiagnosticData);

                // The update proceeds only when at least one of the features tested here is
                // configured. Otherwise the stored settings are not read at all.
                if (securePrintOnlyFeature != null || biDiCommunicationFeature != null ||
                    enforceBlackAndWhiteSynchronizationFeature != null || shareDiagnosticData != null ||
                    enforceAccountingMaskUserIdFeature != null || enforceAccountingMaskBillingIdFeature != null ||
                    enforceAccountingMaskAccountIdFeature != null || enforceAccountingPromptOptionFeature != null ||
                    enforceAccountingPrintTimePromptFeature != null || enforceAccountingSaveIdFeature != null || enforceAccountingTypeFeature != null ||
                    enforceAccountingUserIdFeature != null ||
                    enforceAccountingUserIdPasscodeFeature != null || enforceAccountingIdFeature != null ||
                    enforceAccountingBillingIdFeature != null || enforceAccountingBillingIdPasscodeFeature != null)
                {
                    // Let CpssPayloadWrapper do the heavy lifting
                    XmlConfigCpssPayloadWrapper cpssPayloadWrapper = null;

                    // Only update existing ObrefenDeviceSettings
                    string cpssPayloadXml = obrefenQueuePropertiesReaderWriter.GetObrefenDeviceSettings();
                    // Settings are updated only when some already exist. A null or empty value is
                    // never created from scratch.
                    if (cpssPayloadXml != null && cpssPayloadXml.Length > 0)
                    {
                        try
                        {
                            // A parse failure is logged and leaves the wrapper null, which skips
                            // every feature below.
                            cpssPayloadWrapper = new XmlConfigCpssPayloadWrapper(_AutoConfigLogger.Instance, cpssPayloadXml);
                        }
                        catch (Exception ex)
                        {
                            _AutoConfigLogger.Instance.LogMessage("==== Exception! Parsing {0} bytes of ObrefenDeviceSettings XML in the QueuePropertyBag ({1})! Ignoring ObrefenDeviceSettings.", cpssPayloadXml.Length, ex.Message);
                        }
                    }

                    if (cpssPayloadWrapper != null)
                    {
                        if (securePrintOnlyFeature != null)
                        {
                            // The code treats a true result as a real change. Only then is the
                            // modified flag set and the new value logged.
                            if (cpssPayloadWrapper.SetOptionValue(securePrintOnlyFeature.Feature, securePrintOnlyFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Secure Print Only changed to: {0}", securePrintOnlyFeature.XmlConfigValue);
                            }
                        }

                        if (enforceBlackAndWhiteSynchronizationFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(enforceBlackAndWhiteSynchronizationFeature.Feature, enforceBlackAndWhiteSynchronizationFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced Black and White Synchronization changed to: {0}", enforceBlackAndWhiteSynchronizationFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingMaskUserIdFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(enforceAccountingMaskUserIdFeature.Feature, enforceAccountingMaskUserIdFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced accounting Mask User Id  to: {0}", enforceAccountingMaskUserIdFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingMaskBillingIdFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(enforceAccountingMaskBillingIdFeature.Feature, enforceAccountingMaskBillingIdFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced accounting Mask Billing Id to: {0}", enforceAccountingMaskBillingIdFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingMaskAccountIdFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(enforceAccountingMaskAccountIdFeature.Feature, enforceAccountingMaskAccountIdFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced accounting Mask Account Id to: {0}", enforceAccountingMaskAccountIdFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingPromptOptionFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(enforceAccountingPromptOptionFeature.Feature, enforceAccountingPromptOptionFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced accounting Prompt Option to: {0}", enforceAccountingPromptOptionFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingPrintTimePromptFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(enforceAccountingPrintTimePromptFeature.Feature, enforceAccountingPrintTimePromptFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct Print Time Prompt changed to: {0}", enforceAccountingPrintTimePromptFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingSaveIdFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(enforceAccountingSaveIdFeature.Feature, enforceAccountingSaveIdFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct Save ID changed to: {0}", enforceAccountingSaveIdFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingTypeFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(enforceAccountingTypeFeature.Feature, enforceAccountingTypeFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct Type changed to: {0}", enforceAccountingTypeFeature.XmlConfigValue);
                            }
                        }

                        if (disableAddonsFeature != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(disableAddonsFeature.Feature, disableAddonsFeature.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct Type changed to: {0}", disableAddonsFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingUserIdFeature != null)
                        {
                            // Identifier and passcode features carry free text, so their
                            // XmlConfigValue is set as a string. The other features pass their
                            // enum Value.
                            if (cpssPayloadWrapper.SetStringValue(enforceAccountingUserIdFeature.Feature, enforceAccountingUserIdFeature.XmlConfigValue))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct User ID changed to: {0}", enforceAccountingUserIdFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingUserIdPasscodeFeature != null)
                        {
                            if (cpssPayloadWrapper.SetStringValue(enforceAccountingUserIdPasscodeFeature.Feature, enforceAccountingUserIdPasscodeFeature.XmlConfigValue))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct User ID Passcode changed to: {0}", enforceAccountingUserIdPasscodeFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingIdFeature != null)
                        {
                            if (cpssPayloadWrapper.SetStringValue(enforceAccountingIdFeature.Feature, enforceAccountingIdFeature.XmlConfigValue))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct ID changed to: {0}", enforceAccountingIdFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingBillingIdFeature != null)
                        {
                            if (cpssPayloadWrapper.SetStringValue(enforceAccountingBillingIdFeature.Feature, enforceAccountingBillingIdFeature.XmlConfigValue))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct Billing Id changed to: {0}", enforceAccountingBillingIdFeature.XmlConfigValue);
                            }
                        }

                        if (enforceAccountingBillingIdPasscodeFeature != null)
                        {
                            if (cpssPayloadWrapper.SetStringValue(enforceAccountingBillingIdPasscodeFeature.Feature, enforceAccountingBillingIdPasscodeFeature.XmlConfigValue))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Enforced acct Billing ID passcode changed to: {0}", enforceAccountingBillingIdPasscodeFeature.XmlConfigValue);
                            }
                        }

                        if (shareDiagnosticData != null)
                        {
                            if (cpssPayloadWrapper.SetOptionValue(shareDiagnosticData.Feature, shareDiagnosticData.Value))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Share Diagnostics Data changed to: {0}", shareDiagnosticData.XmlConfigValue);
                            }
                        }

                        // Bi-Di Communications is only ever applied when it is being disabled.
                        if (biDiCommunicationFeature != null && (int)(biDiCommunicationFeature.Value) == (int)ValueEnum.BiDiCommunication_disabled)
                        {
                            // Only the disabled value is ever written, whatever value the feature
                            // holds.
                            if (cpssPayloadWrapper.SetOptionValue(biDiCommunicationFeature.Feature, ValueEnum.BiDiCommunication_disabled))
                            {
                                queueWasModified = true;
                                _AutoConfigLogger.Instance.LogMessage("Bi-Di Communications changed to: {0}", biDiCommunicationFeature.XmlConfigValue);
                            }
                        }

                        // The payload is serialized once after all features have been applied, and
                        // stored only if at least one setter reported a change.
                        if (queueWasModified)
                        {
                            string strCpssPayloadXml = cpssPayloadWrapper.GetCpssPayloadAndResetChangeTracking();
                            obrefenQueuePropertiesReaderWriter.SetObrefenDeviceSettings(strCpssPayloadXml);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage(String.Format("==== Exception! Failed to get/set Obrefen Device Settings. Caught exception: {0}", ex.ToString()));
            }

            return queueWasModified;
        }

        /// <summary>
        /// Reads the queue's global default DevMode through PRINTER_INFO_8, applies the
        /// configuration to it, and writes it back with SetPrinter. It uses the usual two-call
        /// pattern: a sizing call with a null buffer, then a call with a buffer of the reported
        /// size. Every exception is logged here instead of being propagated to the caller.
        /// </summary>
        void ApplyXMLConfigurationToPrinterDefaultDevMode(
            IntPtr hPrinterAllAccessHandle,
            string sPrinterName,
            bool fQueueIsShared,
            QueueConfigurationDataBuilder queueConfigurationDataBuilder)
        {
            try
            {
                QueueConfigurationData queueConfigurationData = queueConfigurationDataBuilder.QueueConfigurationDataInstance;
                ConfigurationFeatureSet configurationFeatures = queueConfigurationData.QueueConfigurationFeatures;


                // Level 8 selects the PRINTER_INFO_8 structure, whose only member points to the
                // global default DEVMODE.
                uint dwPiLevel = 8;
                uint dwNeeded = 0;
                // The sizing call fails by design. Only the required byte count written to
                // dwNeeded is used.
                PrintSpoolerApi.GetPrinter(
                    hPrinterAllAccessHandle,
                    dwPiLevel,
                    IntPtr.Zero,
                    0,
                    ref dwNeeded);
                IntPtr preferenceBlock = Marshal.AllocHGlobal((int)dwNeeded);
                uint cbPiBuf = dwNeeded;
                try
                {
                    // The second call fills the buffer with the structure followed by the DEVMODE
                    // it points to.
                    bool results = PrintSpoolerApi.GetPrinter(
                        hPrinterAllAccessHandle,
                        dwPiLevel,
                        preferenceBlock,
                        cbPiBuf,
                        ref dwNeeded);

                    if (results)
                    {
                        PrintSpoolerApi.PRINTER_INFO_8 prtInfo8 = (PrintSpoolerApi.PRINTER_INFO_8)Marshal.PtrToStructure(preferenceBlock, typeof(PrintSpoolerApi.PRINTER_INFO_8));
                        

                        byte[] initialDevModeData = null;
                        int prePostConfigCachePreferenceLength = 0;
                        // A DEVMODE is present only when the spooler needed more bytes than the
                        // structure itself. Otherwise initialDevModeData stays null and the
                        // conversion starts from no ticket.
                        if (dwNeeded > Marshal.SizeOf(prtInfo8))
                        {
                            // Get the size of the DEVMODE object
                            PrintSpoolerApi.DEVMODE currentDevmodeInternals = (PrintSpoolerApi.DEVMODE)Marshal.PtrToStructure(prtInfo8.pDevMode, typeof(PrintSpoolerApi.DEVMODE));
                            // The full DEVMODE is the public part plus the driver's private data.
                            // For example, dmSize 220 with dmDriverExtra 1000 copies 1220 bytes.
                            prePostConfigCachePreferenceLength = currentDevmodeInternals.dmSize + currentDevmodeInternals.dmDriverExtra;
                            initialDevModeData = new byte[prePostConfigCachePreferenceLength];
                            Marshal.Copy(prtInfo8.pDevMode, initialDevModeData, 0, prePostConfigCachePreferenceLength);
                        }

                        string sChangedFields = "";
                        byte[] updatedDevModeData = ApplyXMLConfigurationToDevMode(
                            sPrinterName,
                            BaseDevModeType.PrinterDefault,
                            initialDevModeData,
                            configurationFeatures,
                            out sChangedFields);

                        if (updatedDevModeData != null)
                        {
                            // Without an initial DevMode, the buffer is replaced by a new
                            // allocation sized from the updated data, and nothing is written to
                            // the spooler. Only the log line records it.
                            if (prePostConfigCachePreferenceLength == 0)
                            {
                                Marshal.FreeHGlobal(preferenceBlock);
                                prePostConfigCachePreferenceLength = updatedDevModeData.Length +  Marshal.SizeOf(prtInfo8);
                                preferenceBlock = Marshal.AllocHGlobal(prePostConfigCachePreferenceLength);
                                _AutoConfigLogger.Instance.LogMessage("Can't update DevMode with XML Config changes because we could not get an initial Printer Default DevMode for this printer: {0}", sPrinterName);
                            }
                            else
                            {
                                // The converted devmode may be larger than the original, so it is
                                // copied into a buffer of its own size that pDevMode then points to.
                                IntPtr updatedDevMode = Marshal.AllocHGlobal(updatedDevModeData.Length);
                                // pDevMode is pointed at the new buffer and the structure is
                                // marshalled back into preferenceBlock before SetPrinter, which
                                // reads the DevMode through that pointer.
                                Marshal.Copy(updatedDevModeData, 0, updatedDevMode, updatedDevModeData.Length);
                                prtInfo8.pDevMode = updatedDevMode;
                                Marshal.StructureToPtr(prtInfo8, preferenceBlock, false);

                                // Command 0 applies the structure at this level. The temporary
                                // DevMode buffer is freed right after the call.
                                PrintSpoolerApi.SetPrinter(hPrinterAllAccessHandle, dwPiLevel, preferenceBlock, 0);
                                Marshal.FreeHGlobal(updatedDevMode);
                                _AutoConfigLogger.Instance.LogMessage(String.Format("Modified [{0}] in Printer Default DevMode for printer: {1}", sChangedFields, sPrinterName));
                            }
                        }
                        else if(fQueueIsShared == true)
                        {
                            // For a shared queue the unchanged DevMode is written back as read, so
                            // the spooler sees a write even though nothing changed.
                            PrintSpoolerApi.SetPrinter(hPrinterAllAccessHandle, dwPiLevel, preferenceBlock, 0);
                            _AutoConfigLogger.Instance.LogMessage(String.Format("No changes to the Printer Default DevMode, but wrote DevMode to force propagation of new QPB for this shared printer: {0}", sPrinterName));
                        }
                        else
                        {
                            _AutoConfigLogger.Instance.LogMessage(String.Format("No changes to Printer Default DevMode for this unshared printer: {0}", sPrinterName));
                        }

                    }
                    else
                    {
                        // A failure of the second call after the buffer was sized is thrown as a
                        // Win32Exception, which the inner catch turns into a free and rethrow.
                        int iLastError = Marshal.GetLastWin32Error();
                        throw new Win32Exception(iLastError, string.Format("Failed call to GetPrinter() after allocating enough memory ({0} bytes) for the PRINTER_INFO_{1} data", cbPiBuf, dwPiLevel));
                    }
                }
                catch (Exception)
                {
                    // The inner catch frees the buffer before rethrowing, and the normal path
                    // frees it after the try, so every path frees it exactly once.
                    Marshal.FreeHGlobal(preferenceBlock);
                    throw;
                }
                Marshal.FreeHGlobal(preferenceBlock);
            }
            catch (Exception ex)
            {
                _AutoConfigLogger.Instance.LogMessage(String.Format("==== Exception! Failed to modify Printer Default DevMode for printer: {0}. Caught exception: {1}", sPrinterName, ex.ToString()));
            }
        }

        /// <summary>
        /// Turns a DevMode into a print ticket, merges it with the queue's current ticket, and
        /// applies three groups of configured features in order: public ticket features, public
        /// document settings, then complete document settings. It returns the converted DevMode
        /// only when something changed. When nothing changed, it returns null and sets
        /// sChangedFields to empty.
        /// </summary>
        byte[] ApplyXMLConfigurationToDevMode(
            string sPrinterName,
            BaseDevModeType devModeType,
            byte[] initialDevModeData,
            ConfigurationFeatureSet configurationFeatures,
            out string sChangedFields)
        {
            // The converter targets this printer with print-schema version 1 and is used for both
            // directions of the conversion.
            PrintTicketConverter print = new PrintTicketConverter(sPrinterName, 1);

            // Get the DevMode as a PrintTicket
            PrintTicket oTicket=null;
            // With no initial DevMode the ticket stays null, and the merge step below starts from
            // the queue's own ticket.
            if (initialDevModeData != null)
            {
                oTicket = print.ConvertDevModeToPrintTicket(initialDevModeData);
            }
            

            // Merge this with the existing DevMode to preserve existing device/driver settings
            //
            VoyagerDesktopUtilities.PrintTicketUtilities.SystemPrintingPrintTicket currentPrintTicket = VoyagerDesktopUtilities.PrintTicketUtilities.SystemPrintingPrintTicket.GetSystemPrintingPrintTicketForQueueAndTicket(sPrinterName, oTicket, false);

            // The wrapper tracks every change made through it, which drives IsPrintTicketChanged
            // and ChangedFields below.
            using (XmlConfigPrintTicketWrapper xmlConfigPrintTicket = new XmlConfigPrintTicketWrapper(_AutoConfigLogger.Instance, currentPrintTicket))
            {
                ApplyXmlConfigurationToPublicPrintTicketFeatures(configurationFeatures, xmlConfigPrintTicket);
                ApplyXmlConfigurationToJobObrefenPublicDocSettings(configurationFeatures, xmlConfigPrintTicket);
                ApplyXmlConfigurationToJobObrefenCompleteDocSettings(configurationFeatures, xmlConfigPrintTicket);

                if (xmlConfigPrintTicket.IsPrintTicketChanged)
                {
                    sChangedFields = xmlConfigPrintTicket.ChangedFields;
                    // The conversion back uses the same converter and the requested DevMode kind,
                    // user default or printer default.
                    byte[] devmode = xmlConfigPrintTicket.ConvertPrintTicketToDevMode(print, devModeType);

                    return devmode;
                }

                sChangedFields = "";
                return null;
            }
        }

        /// <summary>
        /// Copies five configured public features into the ticket. Each one is set only when the
        /// feature is present, so absent features keep the ticket's current value.
        /// </summary>
        private static void ApplyXmlConfigurationToPublicPrintTicketFeatures(ConfigurationFeatureSet configurationFeatures, XmlConfigPrintTicketWrapper xmlConfigPrintTicket)
        {
            ConfigurationFeature twoSidedFeature = configurationFeatures.TryGetFeature(FeatureEnum.TwoSidedPrinting);
            if (twoSidedFeature != null)
            {
                xmlConfigPrintTicket.TwoSidedPrinting = twoSidedFeature.Value;
            }


            ConfigurationFeature outputColorFeature = configurationFeatures.TryGetFeature(FeatureEnum.OutputColor);
            if (outputColorFeature != null)
            {
                xmlConfigPrintTicket.OutputColor = outputColorFeature.Value;
            }

            ConfigurationFeature pagesPerSheetFeature = configurationFeatures.TryGetFeature(FeatureEnum.Obrefen_Imposition);
            if (pagesPerSheetFeature != null)
            {
                // Outlines are switched on only when the ticket currently has no imposition and
                // the configured imposition is anything else. Changing from one imposition to
                // another, or to none, leaves outlines as they are.
                if ((int)(pagesPerSheetFeature.Value) != (int)ValueEnum.ImpositionNone && (int)(xmlConfigPrintTicket.PagesPerSheet) == (int)ValueEnum.ImpositionNone)
                {
                    // Turn on outlines if turning on impositions
                    xmlConfigPrintTicket.Outlines = ValueEnum.Outlines_On;
                }

                // The pages-per-sheet value is set after the outline check, because that check
                // reads the ticket's previous value.
                xmlConfigPrintTicket.PagesPerSheet = pagesPerSheetFeature.Value;
            }

            ConfigurationFeature stapleFeature = configurationFeatures.TryGetFeature(FeatureEnum.Stapling);
            if (stapleFeature != null)
            {
                xmlConfigPrintTicket.Stapling = stapleFeature.Value;
            }

            ConfigurationFeature jobIdFeature = configurationFeatures.TryGetFeature(FeatureEnum.JobIdentifier);
            if (jobIdFeature != null)
            {
                xmlConfigPrintTicket.JobIdentification = jobIdFeature.Value;
            }
        }

        /// <summary>
        /// Sets print quality, then settles the job type. Secure Print Only forces the password job
        /// type. Otherwise an explicit configured job type is used, or the ticket's current one is
        /// kept, and a type that is not allowed is replaced by the first allowed fallback. Default
        /// means leave the ticket alone, and any non-password type also clears the password
        /// features.
        /// </summary>
        private void ApplyXmlConfigurationToJobObrefenPublicDocSettings(ConfigurationFeatureSet configurationFeatures, XmlConfigPrintTicketWrapper xmlConfigPrintTicket)
        {
            ConfigurationFeature printQualityFeature = configurationFeatures.TryGetFeature(FeatureEnum.PrintQuality);
            if (printQualityFeature != null)
            {
                xmlConfigPrintTicket.PrintQuality = printQualityFeature.Value;
            }

            // The ticket's current job type is read once, before any change, and is used only when
            // no job type is configured.
            ValueEnum jobType = xmlConfigPrintTicket.JobType;
            ValueEnum jobTypePassword = ValueEnum.Default;

            // Secure Print Only forces the password-protected job type
            ConfigurationFeature securePrintOnlyFeature = configurationFeatures.TryGetFeature(FeatureEnum.SecurePrintOnly);
            // When this branch is taken, the allowed-type check is skipped, so the password type
            // is set even if its own enable feature is false.
            if (securePrintOnlyFeature !=null && (int)(securePrintOnlyFeature.Value) == (int)ValueEnum.SecurePrintOnly_enabled)
            {
                jobTypePassword = ValueEnum.Apga_Print_Password;
            }
            else
            {
                // First try to get the explicit Job Type
                ConfigurationFeature jobTypeFeature = configurationFeatures.TryGetFeature(FeatureEnum.JobType);
                if (jobTypeFeature != null)
                {
                    jobTypePassword = jobTypeFeature.Value;
                }
                else
                {
                    // Respect the existing value
                    jobTypePassword = jobType;
                }

                // Confirm that the Job Type has been allowed by features
                if(jobTypePassword != ValueEnum.Default && !IsJobTypeValueAllowed(configurationFeatures, jobTypePassword))
                {
                    // For example, a ticket holding Hold_Print whose Hold_PrintEnabled feature is
                    // false gets the first type in the fallback list that passes the same check.
                    jobTypePassword = GetAllowableJobTypeFallbackValue(configurationFeatures);
                }
            }

            // Only set it if considered something meaningful
            if (jobTypePassword != ValueEnum.Default)
            {
                xmlConfigPrintTicket.JobType = jobTypePassword;
                // Any job type other than the password type strips the password features, so a
                // ticket moving off the password type loses them.
                if ( jobTypePassword != ValueEnum.Apga_Print_Password )
                {
                    // Take out the passwords if we're not using a password
                    xmlConfigPrintTicket.UnspecifyPasswordFeatures();
                }
            }
        }

        private static void ApplyXmlConfigurationToJobObrefenCompleteDocSettings(ConfigurationFeatureSet configurationFeatures, XmlConfigPrintTicketWrapper xmlConfigPrintTicket)
        {
            ConfigurationFeature tonerSaverFeature = configurationFeatures.TryGetFeature(FeatureEnum.TonerSaver);
            if (tonerSaverFeature != null)
            {
                xmlConfigPrintTicket.SetSpecificJobObrefenCompleteDocSettingsFeature(tonerSaverFeature.Feature, tonerSaverFeature.Value, "TonerSaver");
            }

            ConfigurationFeature intelligent180DegreeFeature = configurationFeatures.TryGetFeature(FeatureEnum.Intelligent180DegreeRotation);
            if (intelligent180DegreeFeature != null)
            {
                xmlConfigPrintTicket.SetSpecificJobObrefenCompleteDocSettingsFeature(intelligent180DegreeFeature.Feature, intelligent180DegreeFeature.Value, "Intelligent180DegreeRotation");
            }

            ConfigurationFeature subsequent180DegreeFeature = configurationFeatures.TryGetFeature(FeatureEnum.Subsequent180DegreeRotation);
            if (subsequent180DegreeFeature != null)
            {
                xmlConfigPrintTicket.SetSpecificJobObrefenCompleteDocSettingsFeature(subsequent180DegreeFeature.Feature, subsequent180DegreeFeature.Value, "Subsequent180DegreeRotation");
            }

            ConfigurationFeature sizesToRotateFeature = configurationFeatures.TryGetFeature(FeatureEnum.SizesToRotate);
            if (sizesToRotateFeature != null)
            {
                xmlConfigPrintTicket.SetSpecificJobObrefenCompleteDocSettingsFeature(sizesToRotateFeature.Feature, sizesToRotateFeature.Value, "SizesToRotate");
            }

            ConfigurationFeature orientationFor180DegreeFeature = configurationFeatures.TryGetFeature(FeatureEnum.OrientationForSubsequent180Rotation);
            if (orientationFor180DegreeFeature != null)
            {
                xmlConfigPrintTicket.SetSpecificJobObrefenCompleteDocSettingsFeature(orientationFor180DegreeFeature.Feature, orientationFor180DegreeFeature.Value, "OrientationForSubsequent180Rotation");
            }
        }

        /// <summary>
        /// Returns whether a job type may be used under the configuration.
        /// Client_Matching_Requested and Client_Side_Match are always refused. Other types are
        /// allowed unless they map to an enabling feature that is present, BOOLEAN and false. A
        /// present feature of another syntax is logged and allowed.
        /// </summary>
        private bool IsJobTypeValueAllowed(ConfigurationFeatureSet configurationFeatures, ValueEnum eJobTypeValue)
        {
            // Filter out job types that are never allowed
            if (eJobTypeValue == ValueEnum.Client_Matching_Requested || eJobTypeValue == ValueEnum.Client_Side_Match)
            {
                return false;
            }

            // Public, Normal_Print and unknown types map to no feature, so they are always
            // allowed.
            FeatureEnum? eFeatureAssociatedWithJobType = GetConfigurationFeatureCorrespondingToJobTypeValue(eJobTypeValue);
            if (eFeatureAssociatedWithJobType != null)
            {
                ConfigurationFeature configurationFeature = configurationFeatures.TryGetFeature(eFeatureAssociatedWithJobType.Value);
                if (configurationFeature != null)
                {
                    if (configurationFeature.Syntax == XmlConfigFeatureEntry.SyntaxEnum.BOOLEAN)
                    {
                        return configurationFeature.BooleanValue;
                    }
                    else
                    {
                        // Unexpected case, probably a misconfiguration
                        _AutoConfigLogger.Instance.LogMessage("Failed to get BOOLEAN ConfigurationFeature for Job Type '{0}'. Returned feature '{1}' is {2}", eJobTypeValue.ToString(), eFeatureAssociatedWithJobType.Value.ToString(), configurationFeature.Syntax.ToString());
                        return true;
                    }
                }
                
                return true;
            }
            else
            {
                // No relevant 'Enabled' feature to check for this kind of Job Type
                return true;
            }
        }

        private FeatureEnum? GetConfigurationFeatureCorrespondingToJobTypeValue(ValueEnum eJobTypeValue)
        {
            switch (eJobTypeValue)
            {
                case ValueEnum.Color_Secure_Sample_Print:
                    return FeatureEnum.Color_Secure_Sample_PrintEnabled;
                case ValueEnum.Apga_Print_Password:
                    return FeatureEnum.Apga_Print_PasswordEnabled;
                case ValueEnum.Saved_Job:
                    return FeatureEnum.Saved_JobEnabled;
                case ValueEnum.Color_Secure_Print:
                    return FeatureEnum.Color_Secure_PrintEnabled;
                case ValueEnum.Drive_Save_As_Match:
                    return FeatureEnum.Drive_Save_As_MatchEnabled;
                case ValueEnum.Hold_Print:
                    return FeatureEnum.Hold_PrintEnabled;
                case ValueEnum.Secure_Print:
                    return FeatureEnum.Secure_PrintEnabled;
                case ValueEnum.Personal_Print:
                    // Personal_Print shares Hold_PrintEnabled with Hold_Print, so one setting
                    // allows or refuses both.
                    return FeatureEnum.Hold_PrintEnabled;
                case ValueEnum.Sample_Print:
                    return FeatureEnum.Sample_PrintEnabled;
                case ValueEnum.Color_Authentication:
                    return FeatureEnum.Color_Authentication_Enabled;
                case ValueEnum.Delay_Print:
                    return FeatureEnum.Delay_PrintEnabled;
                case ValueEnum.Client_Side_Match:
                    return FeatureEnum.Client_Side_MatchEnabled;
                case ValueEnum.Public:
                    return null;
                case ValueEnum.Client_Matching_Requested:
                    return FeatureEnum.Client_Matching_RequestedEnabled;
                case ValueEnum.Normal_Print:
                    return null;
                default:
                    _AutoConfigLogger.Instance.LogMessage("Unrecognized/unhandled Job Type '{0}' in GetConfigurationFeatureCorrespondingToJobTypeValue()", eJobTypeValue.ToString());
                    return null;
            }
        }

        private ValueEnum GetAllowableJobTypeFallbackValue(ConfigurationFeatureSet configurationFeatures)
        {
            // The fallback order is fixed, and the first allowed type wins. Public has no enabling
            // feature and is always allowed, so the chain returns Public whenever every earlier
            // type is refused.
            if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Color_Secure_Sample_Print))
            {
                return ValueEnum.Color_Secure_Sample_Print;
            } 
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Drive_Save_As_Match))
            {
                return ValueEnum.Drive_Save_As_Match;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Saved_Job))
            {
                return ValueEnum.Saved_Job;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Color_Secure_Print))
            {
                return ValueEnum.Color_Secure_Print;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Hold_Print))
            {
                return ValueEnum.Hold_Print;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Secure_Print))
            {
                return ValueEnum.Secure_Print;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Personal_Print))
            {
                return ValueEnum.Personal_Print;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Sample_Print))
            {
                return ValueEnum.Sample_Print;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Color_Authentication))
            {
                return ValueEnum.Color_Authentication;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Apga_Print_Password))
            {
                return ValueEnum.Apga_Print_Password;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Delay_Print))
            {
                return ValueEnum.Delay_Print;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Client_Side_Match))
            {
                return ValueEnum.Client_Side_Match;
            }
            else if (IsJobTypeValueAllowed(configurationFeatures, ValueEnum.Public))
            {
                return ValueEnum.Public;
            }

            // If none of these then return the default value, ValueEnum.Default
            return ValueEnum.Default;
        }

        /// <summary>
        /// Loads the common configuration once and logs one of three states: present with its hash,
        /// named but missing, or not named at all. The object is returned in every case, so callers
        /// always receive one.
        /// </summary>
        private CommonConfigurationFile GetCommonConfigurationFileAndLogStatus()
        {
            // Common configuration is only logged once since it applies to all local queues.
            CommonConfigurationFile oXmlConfigFile = new CommonConfigurationFile(_AutoConfigLogger.Instance);

            if (oXmlConfigFile.ConfigurationFileExists)
            {
                _AutoConfigLogger.Instance.LogMessage("Common Configuration file specified and exists: {0} ({1})", oXmlConfigFile.ConfigurationFilePathAndFileName, oXmlConfigFile.CommonConfigurationHash);
            }
            else if(oXmlConfigFile.ConfigurationFilePathAndFileName.Length > 0)
            {
                _AutoConfigLogger.Instance.LogMessage("Common Configuration specified, but doesn't exist: {0}", oXmlConfigFile.ConfigurationFilePathAndFileName);
            }
            else
            {
                _AutoConfigLogger.Instance.LogMessage("Common Configuration file not specified");
            }


            return oXmlConfigFile;
        }

        private void PurgeTrackerStatusForNonExistentPrintersForAllUsers(List<string> allPrinters)
        {
            _AutoConfigLogger.Instance.LogMessage("Purge XML Configuration tracking data for all users for any local printers that no longer exist...");
            // flip through all valid HKEY_USERS keys
            string[] userKeys = Registry.Users.GetSubKeyNames();
            foreach (string userRootKeyName in userKeys)
            {
                RegistryKey userRootKey = Registry.Users.OpenSubKey(userRootKeyName, true);

                // Each hive's local-printer trackers are purged against the same list of printer
                // names collected from this Run's data files.
                AutoConfigLastProcessedUserDevModeForLocalPrinterTracker.PurgeTrackerStatusForNonExistentPrinters(userRootKey, allPrinters, _AutoConfigLogger.Instance);
            }
        }

        /// <summary>
        /// Builds the queue's configuration data and keeps the stored configuration in the property
        /// bag in step with it. Work is done only when the common configuration changed for this
        /// queue, the queue uses the global print driver, or its printer name changed. The ref flag
        /// is set only for Created or Modified configurations, and null is returned if the
        /// configuration cannot be read.
        /// </summary>
        private QueueConfigurationDataBuilder GetQueueConfigurationAndEnsurePropertyBagIsUpToDate(
            CommonConfigurationFile oXmlConfigFile,
            ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter,
            IntPtr hPrinterAdministerHandle,
            string sPrinterName,
            bool fIsGlobalPrintDriver,
            ref bool fApplyQueueConfigurationChangesToPrinter)
        {
            QueueConfigurationDataBuilder onDemandQueueConfigurationDataBuilder = null;

            try
            {
                string strQueueDriver;
                // The queue's driver name is read through the handle and, for
                // non-global-print-driver queues, used directly as the model to match.
                PrintSpoolerApi.GetPrinterDriverName(hPrinterAdministerHandle, out strQueueDriver);
                string strQueueModel = strQueueDriver;
                if (fIsGlobalPrintDriver == true)
                {
                    // The configuration for the Global Print Driver is matched by its display name, not by the model it is configured as.
                    strQueueModel = GlobalPrintDriverModelManager.GetGlobalPrintDriverDisplayNameForMatchingXmlConfig(sPrinterName, strQueueDriver);
                }

                // The tracker holds this queue's last processed configuration state. It is passed
                // to the builder and also answers the two change questions below.
                AutoConfigLastProcessedQueueConfigurationTracker trackedQueueConfigurationStatus = new AutoConfigLastProcessedQueueConfigurationTracker(sPrinterName, oXmlConfigFile, hPrinterAdministerHandle, _AutoConfigLogger.Instance);

                onDemandQueueConfigurationDataBuilder = new QueueConfigurationDataBuilder(oXmlConfigFile, strQueueModel, sPrinterName, trackedQueueConfigurationStatus, _AutoConfigLogger.Instance);

                // Check if common configuration has changed since last time.
                onDemandQueueConfigurationDataBuilder.CommonConfigurationStatusHasChangedForQueue = trackedQueueConfigurationStatus.HasCommonConfigurationStatusChangedForQueue(oXmlConfigFile);

                // Global-print-driver queues are always re-evaluated, while other queues are
                // re-evaluated only when the common configuration or the printer name changed.
                // Otherwise the builder is returned with its default flags.
                if (onDemandQueueConfigurationDataBuilder.CommonConfigurationStatusHasChangedForQueue == true ||
                    (fIsGlobalPrintDriver == true) || trackedQueueConfigurationStatus.HasCommonConfigurationPrinterNameChangedForQueue())
                {
                    QueueConfigurationData configurationDataNotAppliedToQueueProperties = onDemandQueueConfigurationDataBuilder.QueueConfigurationDataInstance;
                    if (configurationDataNotAppliedToQueueProperties == null)
                    {
                        // It could not be read (the parser logged why): the queue is skipped, and its
                        // stored configuration, hashes and trackers stay as they are.
                        return null;
                    }

                    // The status compares the new configuration against what the tracker last saw:
                    // Created, Modified, Deleted, Restored or one of the unchanged states.
                    XmlConfigurationStatus.XmlConfigurationStatusChangeEnum queueConfigurationChangeStatus = trackedQueueConfigurationStatus.GetStatusChangeEnum(configurationDataNotAppliedToQueueProperties);

                    onDemandQueueConfigurationDataBuilder.QueueConfigurationStatusHasChanged = XmlConfigurationStatus.IsChangeInStatus(queueConfigurationChangeStatus);

                    if (onDemandQueueConfigurationDataBuilder.QueueConfigurationStatusHasChanged == true)
                    {
                        _AutoConfigLogger.Instance.LogMessage("Queue Configuration XML changed ({0}) for '{1}' (model '{2}'/driver '{3}')", queueConfigurationChangeStatus.ToString(), sPrinterName, strQueueModel, strQueueDriver);

                        // Store the new queue configuration in the queue properties
                        obrefenQueuePropertiesReaderWriter.SetObrefenQueuePrePostConfiguration(configurationDataNotAppliedToQueueProperties.QueueConfigurationXmlString);

                        // Every changed status stores the new XML above, but only Created and
                        // Modified set the flag that pushes settings to the printer. Restored and
                        // Deleted leave the flag false.
                        switch (queueConfigurationChangeStatus)
                        {
                            case XmlConfigurationStatus.XmlConfigurationStatusChangeEnum.Restored:
                                {
                                    break;
                                }

                            case XmlConfigurationStatus.XmlConfigurationStatusChangeEnum.Deleted:
                                {
                                    break;
                                }
                            case XmlConfigurationStatus.XmlConfigurationStatusChangeEnum.Nonexistent_unchanged:
                            case XmlConfigurationStatus.XmlConfigurationStatusChangeEnum.Exists_Unchanged:
                            { break; }

                            case XmlConfigurationStatus.XmlConfigurationStatusChangeEnum.Created:
                            case XmlConfigurationStatus.XmlConfigurationStatusChangeEnum.Modified:
                                {
                                    fApplyQueueConfigurationChangesToPrinter = true;
                                    break;
                                }

                            default:
                                {
                                    _AutoConfigLogger.Instance.LogMessage("==== Error! Unhandled XmlConfigurationStatus.XmlConfigurationStatusChangeEnum value {0}", queueConfigurationChangeStatus);
                                    break;
                                }
                        }
                    }
                    else
                    {
                        bool fCleanUpStaleAutoConfigData = false;
                        if (fIsGlobalPrintDriver == true)
                        {
                            // Only global-print-driver queues with a Deleted or never-present
                            // configuration get stale stored XML cleared. The builder is then
                            // marked changed, while the ref flag stays false.
                            if (queueConfigurationChangeStatus == XmlConfigurationStatus.XmlConfigurationStatusChangeEnum.Deleted ||
                                queueConfigurationChangeStatus == XmlConfigurationStatus.XmlConfigurationStatusChangeEnum.Nonexistent_unchanged)
                            {
                                // Remove a stale QueuePrePostConfiguration so the BiDi defaults can apply again.
                                string st = obrefenQueuePropertiesReaderWriter.GetObrefenQueuePrePostConfiguration();
                                if (st.Length > 0)
                                {
                                    obrefenQueuePropertiesReaderWriter.SetObrefenQueuePrePostConfiguration("");
                                    fCleanUpStaleAutoConfigData = true;

                                    onDemandQueueConfigurationDataBuilder.QueueConfigurationStatusHasChanged = true;
                                }
                            }
                        }

                        if (fCleanUpStaleAutoConfigData == true)
                        {
                            _AutoConfigLogger.Instance.LogMessage("Removed stale Queue Configuration XML. CommonConfiguration.XML {0} and Queue Configuration XML should not ({1}) for this {2}printer '{3}' (model '{4}'/driver '{5}')",
                                onDemandQueueConfigurationDataBuilder.CommonConfigurationStatusHasChangedForQueue ? "changed" : "did not change",
                                queueConfigurationChangeStatus.ToString(),
                                fIsGlobalPrintDriver ? "GPD " : "",
                                sPrinterName,
                                strQueueModel,
                                strQueueDriver);
                        }
                        else
                        {
                            _AutoConfigLogger.Instance.LogMessage("CommonConfiguration.XML {0} and Queue Configuration XML did not ({1}) for this {2}printer '{3}' (model '{4}'/driver '{5}')",
                                onDemandQueueConfigurationDataBuilder.CommonConfigurationStatusHasChangedForQueue ? "changed" : "unchanged",
                                queueConfigurationChangeStatus.ToString(),
                                fIsGlobalPrintDriver ? "GPD " : "",
                                sPrinterName,
                                strQueueModel,
                                strQueueDriver);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The builder built before the exception is still returned, so the caller may get
                // a non-null builder whose change flags were never filled in.
                _AutoConfigLogger.Instance.LogMessage("==== Exception! Generating queue-specific configuration XML: " + ex.Message);
            }

            return onDemandQueueConfigurationDataBuilder;
        }

        /// <summary>
        /// Writes telemetry, fully qualified domain name, serial number and device name from a BiDi
        /// response into the queue properties, with the asset-tag flag false on every write. The
        /// telemetry string and the domain name are always written, while serial number and device
        /// name are written only when non-empty.
        /// </summary>
        public void SetTelemetryAndStoreAppValuesInObrefenQueueProperties(
            ObrefenQueuePropertiesReaderWriter obrefenQueuePropertiesReaderWriter,
            string printer,
            string sPackageName,
            XDocument xdocBiDiResponse)
        {
            bool bWriteAssetTag = false;

            // Root.Element returns null for a missing child, and the cast to string keeps that
            // null, so a missing element leaves the public field null.
            printerMakeAndModel= (string)xdocBiDiResponse.Root.Element(printerMakeAndModelValue_Name);
            sysObjId = (string)xdocBiDiResponse.Root.Element(sysObjId_Name);
            
            // The two values are joined with a pipe. "A" and "B" give "A|B", and null values
            // format as empty text, so two missing elements give "|".
            string strMakeAndModelTelemetryString = String.Format("{0}|{1}", printerMakeAndModel, sysObjId);

            _AutoConfigLogger.Instance.LogMessage("Writing telemetry data, FQDN, serial number, and device name for '{0}')", printer);
            obrefenQueuePropertiesReaderWriter.SetTelemetryData(strMakeAndModelTelemetryString, bWriteAssetTag);

            string sFqdnIpAddress = ObrefenBiDi.GetFullyQualifiedDomainNameFromBelmerenResponse(xdocBiDiResponse);
            obrefenQueuePropertiesReaderWriter.SetFullyQualifiedDomainName(sFqdnIpAddress, bWriteAssetTag);

            
            // Serial number and device name are skipped when the response yields null or an empty
            // string, so an earlier stored value is not erased.
            string sDeviceID = ObrefenBiDi.GetDeviceSerialNumberFromSNMPV2FromBiDiResponseXml(xdocBiDiResponse);
            if (null != sDeviceID && sDeviceID.Length > 0)
            {
                obrefenQueuePropertiesReaderWriter.SetDeviceSerialNumber(sDeviceID, bWriteAssetTag);
            }

            string sDeviceName = ObrefenBiDi.GetDeviceNameFromBELMERENOrSNMPFromBiDiResponseXml(xdocBiDiResponse);
            if (null != sDeviceName && sDeviceName.Length > 0)
            {
                obrefenQueuePropertiesReaderWriter.SetDeviceName(sDeviceName, bWriteAssetTag);
            }
        }
    }
}

#pragma warning restore CA1416 // Validate platform compatibility
